/*
 * Static data-access helpers for the payout rows of a payroll run, held in the
 * AMAMOLOLohndatenMitarbeiterAuszahlung set of an AOMandantLohnContextCore. A row is addressed by
 * year, period, run number and employee ID, and AMALMAID numbers the payouts inside that group.
 * Most queries also narrow to the Lohn type and to chosen status integers. Reads query the set
 * untracked or go through AOMandantRepositoryCore.Select. Writes stamp change fields from
 * ADBHistorie and clear six navigation properties before handing the row to the repository. Each
 * method logs the innermost exception to AALGlobalLog and rethrows it.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using static GalneLor.Model.AMAMOLOLohndatenMitarbeiterAuszahlung;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Has no fields and keeps no state: every method takes the context as its first argument, so
    /// the caller decides which database and which unit of work a call belongs to. Most methods
    /// test the context for null and then return 0, null or an empty collection, or write nothing.
    /// </summary>
    public class AMADBLOLohndatenMitarbeiterAuszahlung
    {
        /// <summary>
        /// Anzahl Auszahlungen eines Mitarbeiters von einem Auszahlungstyp
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <param name="pLohndatenMitarbeiterAuszahlungTyp"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AMAMOEnumLohndatenMitarbeierAuszahlungsTyp pLohndatenMitarbeiterAuszahlungTyp)
        {
            // Stays 0 when the context or the employee row is null. The key fields of the employee
            // row are not range-checked in this overload, so a row whose key parts are 0 is still
            // queried.
            int _count = 0;

            try
            {
                if ((pContextMandantLohn != null) && (pLohndatenMitarbeiter != null))
                {
                    // Counts the employee's rows in this run that have the given type, in every
                    // status. The enum is cast to int because AMALMATyp is compared as an integer.
                    // Projecting to AMALMAID before Count does not change the number, only the
                    // column that is selected.
                    _count = pContextMandantLohn.
                                AMAMOLOLohndatenMitarbeiterAuszahlung.
                                Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereKlausel.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && whereKlausel.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr &&
                                                      whereKlausel.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && whereKlausel.AMALMATyp == (int)pLohndatenMitarbeiterAuszahlungTyp).
                                AsNoTracking().
                                Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMALMAID).
                                Count();
                }
            }
            catch (Exception ex)
            {
                // GetBaseException walks down to the innermost exception, so the log shows the
                // root cause, such as the database error beneath a provider wrapper. The exception
                // is then thrown on, so callers still see the failure. Every catch block below
                // follows this pattern.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            // A null argument and an employee without rows of this type both return 0.
            return _count;
        }

        /// <summary>
        /// Hole die Summe von einem Mitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <returns></returns>
        public static decimal Sum(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // Stays 0 when either argument is null, so a caller cannot tell a missing employee
            // from one whose payouts total zero.
            decimal _betrag = 0;

            try
            {
                if (pLohndatenMitarbeiter != null && pContextMandantLohn != null)
                {
                    // Sums the employee's Lohn payouts in this run whose status is
                    // ErstelltVomBenutzer, Fakturiert, Ausgezahlt or AusgezahltKontrolle. Rows in
                    // any other status, such as ErstelltVomComputer, are left out. Example:
                    // amounts 100 (Ausgezahlt), 50 (Fakturiert) and 30 (ErstelltVomComputer) give
                    // 150. The amount property is nullable, so Sum returns a nullable decimal, and
                    // ?? 0 turns a null result into 0.
                    _betrag = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.
                                    AsNoTracking().
                                    Where(whereClause => whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr &&
                                                        whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID &&
                                                        whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr &&
                                                        whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID &&
                                                        whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn &&
                                                       (whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer ||
                                                        whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Fakturiert ||
                                                        whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausgezahlt ||
                                                        whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.AusgezahltKontrolle)).
                                        Sum(s => s.AMALMAAuszahlungsBetrag) ?? 0;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            // Returns 0 when an argument is null or nothing matches.
            return _betrag;
        }


        /// <summary>
        /// Hole die Summe von einem Mitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <param name="pAuszahlungID"></param>
        /// <returns></returns>
        public static decimal Sum(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, int? pAuszahlungID)
        {
            // Uses the same type and status rules as the overload above, narrowed further to one
            // AMAMAAuszahlungsID.
            decimal _betrag = 0;

            try
            {
                if (pLohndatenMitarbeiter != null && pContextMandantLohn != null)
                {
                    // The AuszahlungsID test is written with C# equality. EF Core translates it
                    // with its default null compensation, so a null pAuszahlungID sums the rows
                    // that have no AMAMAAuszahlungsID rather than matching nothing. Example: rows
                    // with IDs null, 7 and 7 holding 40, 60 and 25 give 85 for 7 and 40 for null.
                    _betrag = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.
                                    AsNoTracking().
                                    Where(whereClause => whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr &&
                                                        whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID &&
                                                        whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr &&
                                                        whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID &&
                                                        whereClause.AMAMAAuszahlungsID == pAuszahlungID &&
                                            whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn &&
                                            (whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer ||
                                           whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Fakturiert ||
                                           whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausgezahlt ||
                                           whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.AusgezahltKontrolle)).
                                        Sum(s => s.AMALMAAuszahlungsBetrag) ?? 0;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            // Returns 0 when an argument is null or no row passes the filter.
            return _betrag;
        }

        /// <summary>
        /// Hole das letzte Auszahlungsdatum von einem Mitarbeiter 
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <returns></returns>
        public static DateTime? GetLetztesAuszahlungsdatum(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            try
            {
                // All four key parts of the employee row must be positive. Otherwise no query runs
                // and null is returned.
                if ((pContextMandantLohn != null) && (pLohndatenMitarbeiter != null) && (pLohndatenMitarbeiter.AMAKJJahr > 0) && (pLohndatenMitarbeiter.AMAAPPeriodeID > 0) && (pLohndatenMitarbeiter.AMALKLaufNr > 0) && (pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0))
                {
                    // A new repository is built over the caller's context on each call, so it
                    // shares that context's connection and state.
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Loads every matching Lohn row in the four counted statuses into memory and
                    // orders it by payout date, newest first. The loop returns on its first
                    // element, so the result is the latest payout date. Example: rows dated D1 <
                    // D2 < D3 come back as D3, D2, D1, and D3 is returned.
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung _item in _repository.Select<AMAMOLOLohndatenMitarbeiterAuszahlung>(one => one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && one.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && (one.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer || one.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Fakturiert || one.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausgezahlt || one.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.AusgezahltKontrolle)).ToList().OrderByDescending(o => o.AMALMAAuszahlungsDatum))
                        return _item.AMALMAAuszahlungsDatum;
                }

                // Reached when the preconditions fail or no row matches.
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole das höchste Auszahlungsdatum von einer Lohnsatzabrechnung
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenKopf"></param>
        /// <returns></returns>
        public static DateTime? GetHoechstesAuszahlungsdatum(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            try
            {
                // The run key of the header must be positive in all three parts. The employee is
                // not part of this filter.
                if ((pContextMandantLohn != null) && (pLohndatenKopf != null) && (pLohndatenKopf.AMAKJJahr > 0) && (pLohndatenKopf.AMAAPPeriodeID > 0) && (pLohndatenKopf.AMALKLaufNr > 0))
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Looks at the whole run across all employees, but only at Lohn rows still in
                    // ErstelltVomBenutzer, newest payout date first.
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung _item in _repository.Select<AMAMOLOLohndatenMitarbeiterAuszahlung>(one => one.AMAKJJahr == pLohndatenKopf.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr && one.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && one.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer).ToList().OrderByDescending(o => o.AMALMAAuszahlungsDatum))
                    {
                        // For each candidate the employee's payroll row is loaded with a separate
                        // SelectOne call built from the payout's key. That costs one database
                        // round trip per row until a match is found.
                        AMAMOLOLohndatenMitarbeiter _lohndatenMitarbeiter = AMADBLOLohndatenMitarbeiter.SelectOne(pContextMandantLohn, new AMAMOLOLohndatenMitarbeiter() { AMAKJJahr = _item.AMAKJJahr, AMAAPPeriodeID = _item.AMAAPPeriodeID, AMALKLaufNr = _item.AMALKLaufNr, AMAMIMitarbeiterID = _item.AMAMIMitarbeiterID });

                        // The first row in date order whose employee payroll is in
                        // KontrolliertZahlungsfreigabe decides the result. Rows of employees in
                        // any other state, or without a payroll row, are passed over. Example:
                        // dates D3 > D2 > D1, with the employee of D3 not released and the
                        // employee of D2 released, gives D2.
                        if (_lohndatenMitarbeiter != null && _lohndatenMitarbeiter.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolliertZahlungsfreigabe)
                            return _item.AMALMAAuszahlungsDatum;
                    }
                }

                // Null when the run key is incomplete or no row of a released employee exists.
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Übeprüft ob schon ein Datensatz in der Tabelle existiert
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pAuszahlungsID"></param>
        /// <returns></returns>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pAuszahlungsID)
        {
            int _count = 0;
            try
            {
                // Only the employee ID is range-checked. pAuszahlungsID may be any value,
                // including 0.
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Counts the employee's payouts in all years, periods and runs that carry this
                    // AuszahlungsID, so the result reaches beyond one run. It is a count rather
                    // than a flag, and callers compare it against 0. Example: two runs each
                    // holding one row with this ID give 2.
                    _count = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.
                                    AsNoTracking().
                                    Where(w => w.AMAMIMitarbeiterID == pMitarbeiterID && w.AMAMAAuszahlungsID == pAuszahlungsID).
                                    Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID).
                                    Count();
                }

                return _count;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Anzahl der Auszahlungen
        ///  (1) -> eine Lohnabrechnung von einem Mitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            int _count = 0;

            try
            {
                // Every part of the employee key must be positive. Otherwise the result stays 0
                // without a query.
                if ((pContextMandantLohn != null) && (pLohndatenMitarbeiter != null) && (pLohndatenMitarbeiter.AMAKJJahr > 0) && (pLohndatenMitarbeiter.AMAAPPeriodeID > 0) && (pLohndatenMitarbeiter.AMALKLaufNr > 0) && (pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0))
                {
                    // Counts only Lohn rows whose status integer is greater than
                    // ErstelltVomBenutzer, so the result depends on the numeric order of the
                    // status enum. ErstelltVomBenutzer itself and any status with a lower value
                    // are not counted.
                    _count = pContextMandantLohn.
                                AMAMOLOLohndatenMitarbeiterAuszahlung.
                                Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereKlausel.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && whereKlausel.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && whereKlausel.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && whereKlausel.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereKlausel.AMALMAStatus > (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer).
                                AsNoTracking().
                                Select(_lohndatenMitabietrAuszahlung => _lohndatenMitabietrAuszahlung.AMAMIMitarbeiterID).
                                Count();
                }

                return _count;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Anzahl der Auszahlungen
        ///  (n) -> eine Lohnabrechnung von allen Mitarbeitern
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenKopf"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            int _count = 0;

            try
            {
                // All three parts of the run key in the header must be positive. The employee is
                // not part of the filter.
                if ((pLohndatenKopf != null) && (pLohndatenKopf.AMAKJJahr > 0) && (pLohndatenKopf.AMAAPPeriodeID > 0) && (pLohndatenKopf.AMALKLaufNr > 0))
                {
                    // Applies the same status rule as the employee overload, summed over every
                    // employee of the run. Example: one employee with two rows past
                    // ErstelltVomBenutzer and another with one give 3.
                    _count = pContextMandantLohn.
                                AMAMOLOLohndatenMitarbeiterAuszahlung.
                                Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenKopf.AMAKJJahr && whereKlausel.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && whereKlausel.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr && whereKlausel.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereKlausel.AMALMAStatus > (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer).
                                AsNoTracking().
                                Select(_lohndatenMitabietrAuszahlung => _lohndatenMitabietrAuszahlung.AMAMIMitarbeiterID).
                                Count();
                }

                return _count;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }


        /// <summary>
        /// Hole die Daten vom Lohndatenkopf
        ///  Anzahl von Mitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenKopf"></param>
        /// <returns></returns>
        public static int CountAnzahlKontrolleAusstehend(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            int _count = 0;

            try
            {
                // Checks only the header's run key. A key part of 0 or below gives 0 without a
                // query.
                if ((pLohndatenKopf != null) && (pLohndatenKopf.AMAKJJahr > 0) && (pLohndatenKopf.AMAAPPeriodeID > 0) && (pLohndatenKopf.AMALKLaufNr > 0))
                {
                    // Counts the run's Lohn rows whose status is exactly ErstelltVomComputer, over
                    // all employees. Each row counts once, so an employee with two such rows adds
                    // 2.
                    _count = pContextMandantLohn.
                                AMAMOLOLohndatenMitarbeiterAuszahlung.
                                Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenKopf.AMAKJJahr && whereKlausel.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && whereKlausel.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr && whereKlausel.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereKlausel.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomComputer).
                                AsNoTracking().
                                Select(_lohndatenMitabietrAuszahlung => _lohndatenMitabietrAuszahlung.AMAMIMitarbeiterID).
                                Count();
                }

                return _count;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole die Anzahl Auszahlungen bei einem Zahlungsauftrag
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftragID"></param>
        /// <returns></returns>
        public static int CountAnzahlZahlungImZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn, int pZahlungsauftragID)
        {
            int _count = 0;

            try
            {
                // An order ID below 1 gives 0 without a query.
                if (pZahlungsauftragID > 0 && pContextMandantLohn != null)
                {
                    // Counts only Fakturiert rows attached to the order. Rows of the same order
                    // already in another status, such as Ausgezahlt, are not counted. The Count
                    // overload taking an order ID and a status lets the caller choose the status
                    // instead.
                    _count = pContextMandantLohn.
                                AMAMOLOLohndatenMitarbeiterAuszahlung.
                                Where(whereClause => whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Fakturiert && whereClause.AMAZAZahlungsAuftragID == pZahlungsauftragID).
                                AsNoTracking().
                                Select(_lohndatenMitabietrAuszahlung => _lohndatenMitabietrAuszahlung.AMAMIMitarbeiterID).
                                Count();
                }

                return _count;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole die Daten der Mitarbeiterdaten
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiterAuszahlung"></param>
        /// <returns></returns>
        public static AMAMOLOLohndatenMitarbeiterAuszahlung SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung pLohndatenMitarbeiterAuszahlung)
        {
            try
            {
                // All five key parts, AMALMAID included, must be positive. Otherwise null is
                // returned without a query.
                if ((pContextMandantLohn != null) && (pLohndatenMitarbeiterAuszahlung != null) && (pLohndatenMitarbeiterAuszahlung.AMAKJJahr > 0) && (pLohndatenMitarbeiterAuszahlung.AMAAPPeriodeID > 0) && (pLohndatenMitarbeiterAuszahlung.AMALKLaufNr > 0) && (pLohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID > 0) && (pLohndatenMitarbeiterAuszahlung.AMALMAID > 0))
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The repository's Select result is copied to a list and its first element is
                    // returned. If several rows matched, only the first is seen.
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung _item in _repository.Select<AMAMOLOLohndatenMitarbeiterAuszahlung>(one => one.AMAKJJahr == pLohndatenMitarbeiterAuszahlung.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenMitarbeiterAuszahlung.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenMitarbeiterAuszahlung.AMALKLaufNr && one.AMAMIMitarbeiterID == pLohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID && one.AMALMAID == pLohndatenMitarbeiterAuszahlung.AMALMAID).ToList())
                    {
                        _item.LohndatenMitarbeiter = _item.LohndatenMitarbeiter;

                        return _item;
                    }
                }

                // Null when the key is incomplete or no row has this key.
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole von allen Mitarbeiter die Auszahlungsdaten
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>    
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts as an empty collection. This overload therefore returns empty rather than
            // null when the context is null or the table does not exist, while the other select
            // methods return null when their preconditions fail.
            ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> _auszahlungen = new ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung>();

            try
            {
                // TableExist is checked first, so a database lacking this table is not queried at
                // all.
                if (pContextMandantLohn != null && new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOLohndatenMitarbeiterAuszahlung>())
                {
                    // Loads the whole table untracked, with no filter on run, type or status and
                    // no related objects.
                    _auszahlungen = new ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.AsNoTracking().ToList());
                }

                return _auszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole die Daten einer Lohnabrechnung
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <param name="pAuszahlungsTyp"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AMAMOEnumLohndatenMitarbeierAuszahlungsTyp pAuszahlungsTyp)
        {
            // Null rather than empty when the preconditions fail, so callers must test for null
            // before iterating.
            ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> _auszahlung = null;

            try
            {
                // The employee ID is not range-checked here. It is still part of the filter below,
                // so an ID of 0 matches only rows stored with employee ID 0.
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null && pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0)
                {
                    // Loads the employee's rows of the requested type with MitarbeiterAuszahlung
                    // included and materializes them. It then sorts them by payout date, oldest
                    // first, in memory before wrapping them in an ObservableCollection.
                    _auszahlung = new ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.AsNoTracking().Include(v => v.MitarbeiterAuszahlung).Where(whereClause => whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && whereClause.AMALMATyp == (int)pAuszahlungsTyp).ToList().OrderBy(o => o.AMALMAAuszahlungsDatum));
                }

                return _auszahlung;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole die Anzahl der Mitarbeiter Auszahlungen ohne Zahlweg
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static int CountAllAuszahlungenOhneZahlweg(AOMandantLohnContextCore pContextMandantLohn)
        {
            int _count = 0;

            try
            {
                // Only a null context skips the query, and the result then stays 0.
                if (pContextMandantLohn != null)
                {
                    // Counts Lohn rows in ErstelltVomBenutzer that have no AMAMAAuszahlungsID,
                    // over all runs and employees. SelectAllAuszahlungenOhneZahlweg with the
                    // ErstelltVomBenutzer status returns the matching rows themselves.
                    _count = pContextMandantLohn.
                                AMAMOLOLohndatenMitarbeiterAuszahlung.
                                Where(whereClause => whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer && whereClause.AMAMAAuszahlungsID == null).
                                AsNoTracking().
                                Select(_lohndatenMitabietrAuszahlung => _lohndatenMitabietrAuszahlung.AMAMIMitarbeiterID).
                                Count();
                }

                return _count;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole alle Mitarbeiter Auszahlungsdaten
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pAuszahlungsStatus"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> SelectAllAuszahlungenOhneZahlweg(AOMandantLohnContextCore pContextMandantLohn, AMAMOEnumLohndatenMitarbeierAuszahlungsStatus pAuszahlungsStatus)
        {
            // Returned as null when the context is null.
            ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> _auszahlungen = null;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The database filters only on type and a missing AuszahlungsID, with
                    // LohndatenMitarbeiter included. The status filter below runs in memory on
                    // this loaded list, so every status of these rows is read from the database
                    // first.
                    List<AMAMOLOLohndatenMitarbeiterAuszahlung> _listAuszahlungen = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.AsNoTracking().Include(v => v.LohndatenMitarbeiter).Where(whereClause => whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereClause.AMAMAAuszahlungsID == null).ToList();

                    // Ausgezahlt is special-cased with >=, so any status whose integer is at least
                    // that of Ausgezahlt comes back with it. Every other status argument must
                    // match exactly. Example: asking for Fakturiert returns only Fakturiert rows,
                    // while asking for Ausgezahlt also returns rows whose status value is higher.
                    if (pAuszahlungsStatus == AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausgezahlt)
                        _listAuszahlungen = _listAuszahlungen.Where(w => w.AMALMAStatus >= (int)pAuszahlungsStatus).ToList();
                    else
                        _listAuszahlungen = _listAuszahlungen.Where(w => w.AMALMAStatus == (int)pAuszahlungsStatus).ToList();

                    // Sorting by payout date, oldest first, happens after the status filter and
                    // before the rows are wrapped for binding.
                    _listAuszahlungen = _listAuszahlungen.OrderBy(o => o.AMALMAAuszahlungsDatum).ToList();

                    _auszahlungen = new ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung>(_listAuszahlungen);
                }

                return _auszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole die Anzahl Auszahlungen eines Zahlungsauftrags mit einem Status
        /// 
        /// - fakturiert -> Auszahlung wurde an ein Zahlungsauftrag angehängt
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftragID"></param>
        /// <param name="pAuszahlungsStatusyp"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pZahlungsauftragID, AMAMOEnumLohndatenMitarbeierAuszahlungsStatus pAuszahlungsStatusyp)
        {
            int _count = 0;

            try
            {
                if (pContextMandantLohn != null && pZahlungsauftragID > 0)
                {
                    // Counts Lohn rows of the order in exactly the given status. There is no >=
                    // rule for Ausgezahlt here, unlike the select methods.
                    _count = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.AsNoTracking().Where(whereClause => whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereClause.AMAZAZahlungsAuftragID == pZahlungsauftragID && whereClause.AMALMAStatus == (int)pAuszahlungsStatusyp).Count();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            // Returns 0 for a null context, an order ID below 1 or no match.
            return _count;
        }

        /// <summary>
        /// Hole alle Mitarbeiter Auszahlungsdaten
        /// Prüfung 
        /// - ZahlungsAuftrag != null -> Auszahlung wurde an ein Zahlungsauftrag angehängt
        /// - ZahlungsAuftrag == null -> Auszahlung wurde noch nicht an ein Zahlungsauftrag angehängt
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pAuszahlungsStatus"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> SelectAllAuszahlungenPendent(AOMandantLohnContextCore pContextMandantLohn, AMAMOEnumLohndatenMitarbeierAuszahlungsStatus pAuszahlungsStatus)
        {
            // Returned as null when the context is null.
            ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> _auszahlungen = null;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Uses the opposite AuszahlungsID test to SelectAllAuszahlungenOhneZahlweg:
                    // only rows that have an AMAMAAuszahlungsID are loaded. MitarbeiterAuszahlung
                    // is included alongside LohndatenMitarbeiter.
                    List<AMAMOLOLohndatenMitarbeiterAuszahlung> _listAuszahlungen = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.AsNoTracking().Include(v => v.LohndatenMitarbeiter).Include(a => a.MitarbeiterAuszahlung).Where(whereClause => whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereClause.AMAMAAuszahlungsID != null).ToList();

                    // Uses the same in-memory status rule: >= for Ausgezahlt and an exact match
                    // for every other status.
                    if (pAuszahlungsStatus == AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausgezahlt)
                        _listAuszahlungen = _listAuszahlungen.Where(w => w.AMALMAStatus >= (int)pAuszahlungsStatus).ToList();
                    else
                        _listAuszahlungen = _listAuszahlungen.Where(w => w.AMALMAStatus == (int)pAuszahlungsStatus).ToList();

                    // Sorted by payout date, oldest first, after filtering.
                    _listAuszahlungen = _listAuszahlungen.OrderBy(o => o.AMALMAAuszahlungsDatum).ToList();

                    _auszahlungen = new ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung>(_listAuszahlungen);
                }

                return _auszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole alle Auszahlungen aus einem Zahlungsauftrag
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftragID"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> SelectAllAuszahlungenEinesZahlauftrag(AOMandantLohnContextCore pContextMandantLohn, int pZahlungsauftragID)
        {
            ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> _auszahlungen = null;

            try
            {
                // pZahlungsauftragID is not range-checked, so any ID is queried once the context
                // is present.
                if (pContextMandantLohn != null)
                {
                    // Returns every Lohn row of the order, whatever its status, sorted by payout
                    // date. The three Update methods that work per order use this list to choose
                    // the rows they change.
                    _auszahlungen = new ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.AsNoTracking().Include(v => v.LohndatenMitarbeiter).Include(a => a.MitarbeiterAuszahlung).Where(whereClause => whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereClause.AMAZAZahlungsAuftragID == pZahlungsauftragID).ToList().OrderBy(o => o.AMALMAAuszahlungsDatum));
                }

                return _auszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole alle Auszahlungen aus einem Buchungsbeleg
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pBuchungsbelegID"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> SelectAllAuszahlungenEinesBuchungsbeleg(AOMandantLohnContextCore pContextMandantLohn, int pBuchungsbelegID)
        {
            ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> _auszahlungen = null;

            try
            {
                // Only a null context yields null. Any document ID is queried.
                if (pContextMandantLohn != null)
                {
                    // Has the same shape as the order lookup, keyed by AMABBBelegID.
                    // UpdateStatusAndBuchungsbeleg uses it to find the rows it resets.
                    _auszahlungen = new ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.AsNoTracking().Include(v => v.LohndatenMitarbeiter).Include(a => a.MitarbeiterAuszahlung).Where(whereClause => whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereClause.AMABBBelegID == pBuchungsbelegID).ToList().OrderBy(o => o.AMALMAAuszahlungsDatum));
                }

                return _auszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole alle erledigten Mitarbeiter Auszahlungsdaten
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> SelectAllAuszahlungenErledigt(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung> _auszahlungen = null;

            try
            {
                // A null context yields null.
                if (pContextMandantLohn != null)
                {
                    // Treats rows in Ausgezahlt or AusgezahltKontrolle as finished.
                    // ZahlungsAuftrag is included so each row's order can be reached from the
                    // result without another query.
                    _auszahlungen = new ObservableCollection<AMAMOLOLohndatenMitarbeiterAuszahlung>(pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.AsNoTracking().Include(v => v.LohndatenMitarbeiter).Include(z => z.ZahlungsAuftrag).Where(whereClause => whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && (whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausgezahlt || whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.AusgezahltKontrolle)).ToList().OrderBy(o => o.AMALMAAuszahlungsDatum));
                }

                return _auszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Hole alle ausgezahlten Auszahlungen ohne Zahlungsauftrag zum Buchen
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static List<AMAMOLOLohndatenMitarbeiterAuszahlung> SelectAllSonstigenAuszahlungenZumBuchen(AOMandantLohnContextCore pContextMandantLohn)
        {
            List<AMAMOLOLohndatenMitarbeiterAuszahlung> _auszahlungen = null;

            try
            {
                // A null context yields null.
                if (pContextMandantLohn != null)
                {
                    // Takes only rows whose status is exactly Ausgezahlt, not AusgezahltKontrolle,
                    // and that are attached to no order. They are sorted by payout date; the
                    // second ToList turns the sorted sequence back into a List.
                    _auszahlungen = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.AsNoTracking().Include(v => v.LohndatenMitarbeiter).Where(whereClause => whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereClause.AMAZAZahlungsAuftragID == null && whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausgezahlt).ToList().OrderBy(o => o.AMALMAAuszahlungsDatum).ToList();
                }

                return _auszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Returns the employee's Lohn rows in ErstelltVomComputer with MitarbeiterAuszahlung
        /// included, sorted by payout date, oldest first. Returns null when the context, the
        /// employee or a part of the run key is missing. LoeschenNurProvisorische deletes rows by
        /// the same filter.
        /// </summary>
        public static List<AMAMOLOLohndatenMitarbeiterAuszahlung> SelectAllProvisorische(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            List<AMAMOLOLohndatenMitarbeiterAuszahlung> _auszahlungen = null;

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null && pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0)
                {
                    _auszahlungen = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.AsNoTracking().Include(v => v.MitarbeiterAuszahlung).Where(whereClause => whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomComputer).ToList().OrderBy(o => o.AMALMAAuszahlungsDatum).ToList();
                }

                return _auszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Returns the employee's Lohn rows in ErstelltVomBenutzer whose payout date equals
        /// pAuszahlungsdatum. The comparison is exact DateTime equality, so a stored value with
        /// another time of day does not match. The result is not sorted. LoeschenAuszahlung deletes
        /// rows by the same filter.
        /// </summary>
        public static List<AMAMOLOLohndatenMitarbeiterAuszahlung> SelectAllAuszahlungsDatum(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, DateTime pAuszahlungsdatum)
        {
            List<AMAMOLOLohndatenMitarbeiterAuszahlung> _auszahlungen = null;

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null && pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0)
                {
                    _auszahlungen = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.AsNoTracking().Include(v => v.MitarbeiterAuszahlung).Where(whereClause => whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && whereClause.AMALMAAuszahlungsDatum == pAuszahlungsdatum && whereClause.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && whereClause.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer).ToList();
                }

                return _auszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Returns the highest AMALMAID among rows with the same year, period, run and employee as
        /// the argument, or 0 when there are none. Insert adds 1 to this value to number a new row.
        /// Example: existing IDs 1, 2 and 5 give 5, so the next row gets 6; with no rows the result
        /// is 0 and the first row gets 1.
        /// </summary>
        public static int SelectHoechsteLaufNr(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung pLohndatenMitarbeiterAuszahlung)
        {
            int _laufnr = 0;

            try
            {
                // The Count guard runs first because Max over an empty sequence of non-nullable
                // int throws instead of returning 0. When the guard is false, the result stays 0.
                if ((pContextMandantLohn != null) && (pLohndatenMitarbeiterAuszahlung != null) && (pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.
                          AsNoTracking().
                          Where(_item => _item.AMAKJJahr == pLohndatenMitarbeiterAuszahlung.AMAKJJahr && _item.AMAAPPeriodeID == pLohndatenMitarbeiterAuszahlung.AMAAPPeriodeID && _item.AMALKLaufNr == pLohndatenMitarbeiterAuszahlung.AMALKLaufNr && _item.AMAMIMitarbeiterID == pLohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID).
                          Select(_item => _item.AMALMAID).
                          Count() > 0))
                {
                    // Uses the same filter as the guard above, so Max only runs when at least one
                    // row exists.
                    _laufnr = pContextMandantLohn.AMAMOLOLohndatenMitarbeiterAuszahlung.
                                    AsNoTracking().
                                    Where(_item => _item.AMAKJJahr == pLohndatenMitarbeiterAuszahlung.AMAKJJahr && _item.AMAAPPeriodeID == pLohndatenMitarbeiterAuszahlung.AMAAPPeriodeID && _item.AMALKLaufNr == pLohndatenMitarbeiterAuszahlung.AMALKLaufNr && _item.AMAMIMitarbeiterID == pLohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID).
                                    Select(_item => _item.AMALMAID).
                                    Max();
                }

                return _laufnr;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Writes one existing row through the repository. Nothing happens when the context or the
        /// row is null or any of the five key parts is not positive. Passing pAufrufAusMigrationDB
        /// as true keeps the change fields the caller set instead of stamping new ones.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung pLohndatenMitarbeiterAuszahlung, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pLohndatenMitarbeiterAuszahlung != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if ((pLohndatenMitarbeiterAuszahlung.AMAKJJahr > 0) && (pLohndatenMitarbeiterAuszahlung.AMAAPPeriodeID > 0) && (pLohndatenMitarbeiterAuszahlung.AMALKLaufNr > 0) && (pLohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID > 0) && (pLohndatenMitarbeiterAuszahlung.AMALMAID > 0))
                    {
                        // von der DB die Feldern holen welche nicht von der Library geliefert wird
                        if (String.IsNullOrEmpty(pLohndatenMitarbeiterAuszahlung.AHIErsteller))
                        {
                            // When the incoming row has no creator, the stored row is read back
                            // through SelectOne so that AHIErsteller and AHIErstellDatum survive
                            // the update. If no stored row is found, both stay as supplied.
                            AMAMOLOLohndatenMitarbeiterAuszahlung _lohndatenMitarbeiterAuszahlung = AMADBLOLohndatenMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, pLohndatenMitarbeiterAuszahlung);

                            if (_lohndatenMitarbeiterAuszahlung != null)
                            {
                                pLohndatenMitarbeiterAuszahlung.AHIErsteller = _lohndatenMitarbeiterAuszahlung.AHIErsteller;
                                pLohndatenMitarbeiterAuszahlung.AHIErstellDatum = _lohndatenMitarbeiterAuszahlung.AHIErstellDatum;

                                _lohndatenMitarbeiterAuszahlung = null;
                            }
                        }

                        // Migration calls skip this block, so their changer and change time are
                        // written unchanged.
                        if (!pAufrufAusMigrationDB)
                        {
                            // SetHistorieForUpdate supplies the changer and change time. A null
                            // result leaves the change fields as they were.
                            ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();

                            if (_historie != null)
                            {
                                pLohndatenMitarbeiterAuszahlung.AHIAenderer = _historie.AHIAenderer;
                                pLohndatenMitarbeiterAuszahlung.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                                _historie = null;
                            }
                        }

                        // While the navigation properties are cleared for the write, the clone is
                        // the only place their values are kept.
                        AMAMOLOLohndatenMitarbeiterAuszahlung _parameterClone = pLohndatenMitarbeiterAuszahlung.DeepClone<AMAMOLOLohndatenMitarbeiterAuszahlung>();

                        // All six navigation properties are cleared so the object handed to the
                        // repository carries this row's own columns and no related objects.
                        pLohndatenMitarbeiterAuszahlung.LohndatenKopf = null;
                        pLohndatenMitarbeiterAuszahlung.LohndatenMitarbeiter = null;
                        pLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung = null;
                        pLohndatenMitarbeiterAuszahlung.MitarbeiterVorschuss = null;
                        pLohndatenMitarbeiterAuszahlung.FinanzInstitutKonto = null;
                        pLohndatenMitarbeiterAuszahlung.ZahlungsAuftrag = null;

                        // If this call throws, the restore lines below are skipped and the
                        // caller's object keeps its navigation properties null.
                        _repository.Update(pLohndatenMitarbeiterAuszahlung);

                        // Each navigation property is put back from the clone, so the caller's
                        // object has related objects again after the write.
                        pLohndatenMitarbeiterAuszahlung.LohndatenKopf = _parameterClone.LohndatenKopf;
                        pLohndatenMitarbeiterAuszahlung.LohndatenMitarbeiter = _parameterClone.LohndatenMitarbeiter;
                        pLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung = _parameterClone.MitarbeiterAuszahlung;
                        pLohndatenMitarbeiterAuszahlung.MitarbeiterVorschuss = _parameterClone.MitarbeiterVorschuss;
                        pLohndatenMitarbeiterAuszahlung.FinanzInstitutKonto = _parameterClone.FinanzInstitutKonto;
                        pLohndatenMitarbeiterAuszahlung.ZahlungsAuftrag = _parameterClone.ZahlungsAuftrag;
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Update Datenbank Tabelle Lohndatenmitarbeiterauszahlung
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pListLohndatenMitarbeiterAuszahlung"></param>
        public static void UpdateList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenMitarbeiterAuszahlung> pListLohndatenMitarbeiterAuszahlung)
        {
            // A null or empty list, or a null context, makes this a no-op.
            if (pContextMandantLohn != null && pListLohndatenMitarbeiterAuszahlung != null && pListLohndatenMitarbeiterAuszahlung.Count > 0)
            {
                try
                {
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung _item in pListLohndatenMitarbeiterAuszahlung)
                    {
                        // Each item gets its own SetHistorieForUpdate result, so change times can
                        // differ slightly within one list. Unlike Update, this method neither
                        // reloads creator fields nor clears navigation properties.
                        ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();

                        if (_historie != null)
                        {
                            _item.AHIAenderer = _historie.AHIAenderer;
                            _item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                            _historie = null;
                        }
                    }

                    // The list is written in one repository call after every item has been
                    // stamped.
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    _repository.UpdateList(pListLohndatenMitarbeiterAuszahlung);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Update Status -> und entferne die Bindung zum Zahlungsauftrag
        /// 
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftrag"></param>
        public static void UpdateStatusAndZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftrag pZahlungsauftrag)
        {
            if ((pContextMandantLohn != null) && (pZahlungsauftrag != null))
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Iterates over a List copy of the order's rows, so every Lohn row of the
                    // order is reset whatever its status.
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung _item in new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesZahlauftrag(pContextMandantLohn, pZahlungsauftrag.AMAZAZahlungsAuftragID)))
                    {
                        // Puts each row back to ErstelltVomBenutzer and detaches it from the
                        // order. It therefore drops out of the lookups and counts above that
                        // filter on this order ID.
                        _item.AMALMAStatus = (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer;
                        _item.AMAZAZahlungsAuftragID = null;
                        // LohndatenMitarbeiter is cleared before the clone is taken, so the
                        // restore step below leaves it null on every item.
                        _item.LohndatenMitarbeiter = null;

                        // Each row gets its own change stamp. A null history leaves the change
                        // fields as loaded.
                        ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();

                        if (_historie != null)
                        {
                            _item.AHIAenderer = _historie.AHIAenderer;
                            _item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                            _historie = null;
                        }

                        // Runs the same clear, update and restore sequence as Update, one
                        // repository Update call per row. A failure partway leaves the rows
                        // already written changed and stops the loop.
                        AMAMOLOLohndatenMitarbeiterAuszahlung _parameterClone = _item.DeepClone<AMAMOLOLohndatenMitarbeiterAuszahlung>();

                        _item.LohndatenKopf = null;
                        _item.LohndatenMitarbeiter = null;
                        _item.MitarbeiterAuszahlung = null;
                        _item.MitarbeiterVorschuss = null;
                        _item.FinanzInstitutKonto = null;
                        _item.ZahlungsAuftrag = null;

                        _repository.Update(_item);

                        _item.LohndatenKopf = _parameterClone.LohndatenKopf;
                        _item.LohndatenMitarbeiter = _parameterClone.LohndatenMitarbeiter;
                        _item.MitarbeiterAuszahlung = _parameterClone.MitarbeiterAuszahlung;
                        _item.MitarbeiterVorschuss = _parameterClone.MitarbeiterVorschuss;
                        _item.FinanzInstitutKonto = _parameterClone.FinanzInstitutKonto;
                        _item.ZahlungsAuftrag = _parameterClone.ZahlungsAuftrag;
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Update Status von einem Zahlungsauftrag
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftrag"></param>
        /// <param name="pAuszahlungsStatus"></param>
        public static void UpdateStatusEinesZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftrag pZahlungsauftrag, AMAMOEnumLohndatenMitarbeierAuszahlungsStatus pAuszahlungsStatus)
        {
            if ((pContextMandantLohn != null) && (pZahlungsauftrag != null))
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Sets the given status on every Lohn row of the order and keeps the order
                    // link.
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung _item in new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesZahlauftrag(pContextMandantLohn, pZahlungsauftrag.AMAZAZahlungsAuftragID)))
                    {
                        // The status is stored as its integer, and no check is made on the row's
                        // current status first.
                        _item.AMALMAStatus = (int)pAuszahlungsStatus;
                        _item.LohndatenMitarbeiter = null;

                        ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();

                        if (_historie != null)
                        {
                            _item.AHIAenderer = _historie.AHIAenderer;
                            _item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                            _historie = null;
                        }

                        // The clone holds the related objects while they are cleared for the
                        // write. LohndatenMitarbeiter is already null at this point, so it stays
                        // null.
                        AMAMOLOLohndatenMitarbeiterAuszahlung _parameterClone = _item.DeepClone<AMAMOLOLohndatenMitarbeiterAuszahlung>();

                        _item.LohndatenKopf = null;
                        _item.LohndatenMitarbeiter = null;
                        _item.MitarbeiterAuszahlung = null;
                        _item.MitarbeiterVorschuss = null;
                        _item.FinanzInstitutKonto = null;
                        _item.ZahlungsAuftrag = null;

                        _repository.Update(_item);

                        _item.LohndatenKopf = _parameterClone.LohndatenKopf;
                        _item.LohndatenMitarbeiter = _parameterClone.LohndatenMitarbeiter;
                        _item.MitarbeiterAuszahlung = _parameterClone.MitarbeiterAuszahlung;
                        _item.MitarbeiterVorschuss = _parameterClone.MitarbeiterVorschuss;
                        _item.FinanzInstitutKonto = _parameterClone.FinanzInstitutKonto;
                        _item.ZahlungsAuftrag = _parameterClone.ZahlungsAuftrag;
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Update Status  und den Buchungsbeleg
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pBuchungsbeleg"></param>
        public static void UpdateStatusAndBuchungsbeleg(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOBuchungsbeleg pBuchungsbeleg)
        {
            if ((pContextMandantLohn != null) && (pBuchungsbeleg != null))
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Finds the rows through the document's AMABBBelegID, over every Lohn row
                    // linked to that document.
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung _item in new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesBuchungsbeleg(pContextMandantLohn, pBuchungsbeleg.AMABBBelegID)))
                    {
                        // Each row is set to Ausgezahlt and loses its document link.
                        // SelectAllSonstigenAuszahlungenZumBuchen returns the ones that also have
                        // no order.
                        _item.AMALMAStatus = (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausgezahlt;
                        _item.AMABBBelegID = null;
                        _item.LohndatenMitarbeiter = null;

                        ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();

                        if (_historie != null)
                        {
                            _item.AHIAenderer = _historie.AHIAenderer;
                            _item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                            _historie = null;
                        }

                        // Runs the same clone, clear, write and restore sequence as the other
                        // per-row updates.
                        AMAMOLOLohndatenMitarbeiterAuszahlung _parameterClone = _item.DeepClone<AMAMOLOLohndatenMitarbeiterAuszahlung>();

                        _item.LohndatenKopf = null;
                        _item.LohndatenMitarbeiter = null;
                        _item.MitarbeiterAuszahlung = null;
                        _item.MitarbeiterVorschuss = null;
                        _item.FinanzInstitutKonto = null;
                        _item.ZahlungsAuftrag = null;

                        _repository.Update(_item);

                        _item.LohndatenKopf = _parameterClone.LohndatenKopf;
                        _item.LohndatenMitarbeiter = _parameterClone.LohndatenMitarbeiter;
                        _item.MitarbeiterAuszahlung = _parameterClone.MitarbeiterAuszahlung;
                        _item.MitarbeiterVorschuss = _parameterClone.MitarbeiterVorschuss;
                        _item.FinanzInstitutKonto = _parameterClone.FinanzInstitutKonto;
                        _item.ZahlungsAuftrag = _parameterClone.ZahlungsAuftrag;
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Update Status un der Beleg_ID von einem Zahlungsauftrag
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftrag"></param>
        /// <param name="pBelegID"></param>
        /// <param name="pAuszahlungsStatus"></param>
        public static void UpdateStatusUndBelegIDEinesZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftrag pZahlungsauftrag, int pBelegID, AMAMOEnumLohndatenMitarbeierAuszahlungsStatus pAuszahlungsStatus)
        {
            // pBelegID must be positive. Otherwise no row is changed.
            if ((pContextMandantLohn != null) && (pZahlungsauftrag != null) && (pBelegID > 0))
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung _item in new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesZahlauftrag(pContextMandantLohn, pZahlungsauftrag.AMAZAZahlungsAuftragID)))
                    {
                        // Status and document ID are set together on every Lohn row of the order,
                        // so later lookups by either value find the same rows.
                        _item.AMALMAStatus = (int)pAuszahlungsStatus;
                        _item.AMABBBelegID = pBelegID;
                        _item.LohndatenMitarbeiter = null;

                        ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();

                        if (_historie != null)
                        {
                            _item.AHIAenderer = _historie.AHIAenderer;
                            _item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                            _historie = null;
                        }

                        // Runs the same clone, clear, write and restore sequence as the other
                        // per-row updates, one repository call per row.
                        AMAMOLOLohndatenMitarbeiterAuszahlung _parameterClone = _item.DeepClone<AMAMOLOLohndatenMitarbeiterAuszahlung>();

                        _item.LohndatenKopf = null;
                        _item.LohndatenMitarbeiter = null;
                        _item.MitarbeiterAuszahlung = null;
                        _item.MitarbeiterVorschuss = null;
                        _item.FinanzInstitutKonto = null;
                        _item.ZahlungsAuftrag = null;

                        _repository.Update(_item);

                        _item.LohndatenKopf = _parameterClone.LohndatenKopf;
                        _item.LohndatenMitarbeiter = _parameterClone.LohndatenMitarbeiter;
                        _item.MitarbeiterAuszahlung = _parameterClone.MitarbeiterAuszahlung;
                        _item.MitarbeiterVorschuss = _parameterClone.MitarbeiterVorschuss;
                        _item.FinanzInstitutKonto = _parameterClone.FinanzInstitutKonto;
                        _item.ZahlungsAuftrag = _parameterClone.ZahlungsAuftrag;
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Adds one row and returns what the repository's Insert returns. Returns null when the
        /// context, the row or a part of the four-part key is missing. AMALMAID is assigned here,
        /// so any value the caller set is overwritten.
        /// </summary>
        public static AMAMOLOLohndatenMitarbeiterAuszahlung Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung pLohndatenMitarbeiterAuszahlung)
        {
            AMAMOLOLohndatenMitarbeiterAuszahlung _lohndatenMitarbeiterAuszahlungInsert = null;

            if ((pContextMandantLohn != null) && (pLohndatenMitarbeiterAuszahlung != null) && (pLohndatenMitarbeiterAuszahlung.AMAKJJahr > 0) && (pLohndatenMitarbeiterAuszahlung.AMAAPPeriodeID > 0) && (pLohndatenMitarbeiterAuszahlung.AMALKLaufNr > 0) && (pLohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID > 0))
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Numbering runs per year, period, run and employee as the highest existing
                    // AMALMAID plus one. Example: rows numbered 1, 2 and 3 give 4.
                    pLohndatenMitarbeiterAuszahlung.AMALMAID = SelectHoechsteLaufNr(pContextMandantLohn, pLohndatenMitarbeiterAuszahlung) + 1;
                    // Each inserted row gets a fresh GUID as its end-to-end ID. The N format
                    // yields 32 hexadecimal digits without hyphens.
                    pLohndatenMitarbeiterAuszahlung.AMALMAISO20022GuidEndToEndID = Guid.NewGuid().ToString("N");

                    // Creator and changer fields are stamped from one history object, so both
                    // pairs start equal.
                    ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();

                    pLohndatenMitarbeiterAuszahlung.AHIErsteller = _historie.AHIErsteller;
                    pLohndatenMitarbeiterAuszahlung.AHIErstellDatum = _historie.AHIErstellDatum;
                    pLohndatenMitarbeiterAuszahlung.AHIAenderer = _historie.AHIAenderer;
                    pLohndatenMitarbeiterAuszahlung.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                    _historie = null;

                    // The navigation properties are cleared and, unlike in Update, not restored,
                    // so the caller's object keeps them null after the insert.
                    pLohndatenMitarbeiterAuszahlung.LohndatenKopf = null;
                    pLohndatenMitarbeiterAuszahlung.LohndatenMitarbeiter = null;
                    pLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung = null;
                    pLohndatenMitarbeiterAuszahlung.MitarbeiterVorschuss = null;
                    pLohndatenMitarbeiterAuszahlung.FinanzInstitutKonto = null;
                    pLohndatenMitarbeiterAuszahlung.ZahlungsAuftrag = null;

                    _lohndatenMitarbeiterAuszahlungInsert = _repository.Insert(pLohndatenMitarbeiterAuszahlung);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }

            // Null unless the insert ran.
            return _lohndatenMitarbeiterAuszahlungInsert;
        }

        /// <summary>
        /// Insert LohndatenmitarbeiterAuszahlung
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pListLohndatenMitarbeiterAuszahlung"></param>
        /// <param name="pSetHistorieFelder">History gleich setzen</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenMitarbeiterAuszahlung> pListLohndatenMitarbeiterAuszahlung, bool pSetHistorieFelder = true)
        {
            try
            {
                if ((pContextMandantLohn != null) && (pListLohndatenMitarbeiterAuszahlung != null) && (pListLohndatenMitarbeiterAuszahlung.Count > 0))
                {
                    AOMandantRepositoryCore _repository;

                    // When true, every item is stamped from a single SetHistorieForInsert result,
                    // so all rows in the list get the same creator and timestamps. Each item also
                    // gets a new end-to-end GUID. When false, the history fields and the GUID stay
                    // as the caller supplied them.
                    if (pSetHistorieFelder == true)
                    {
                        ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();

                        foreach (AMAMOLOLohndatenMitarbeiterAuszahlung _item in pListLohndatenMitarbeiterAuszahlung)
                        {
                            _item.AMALMAISO20022GuidEndToEndID = Guid.NewGuid().ToString("N");

                            _item.LohndatenKopf = null;
                            _item.LohndatenMitarbeiter = null;
                            _item.MitarbeiterAuszahlung = null;
                            _item.MitarbeiterVorschuss = null;
                            _item.FinanzInstitutKonto = null;
                            _item.ZahlungsAuftrag = null;

                            _item.AHIErsteller = _historie.AHIErsteller;
                            _item.AHIErstellDatum = _historie.AHIErstellDatum;
                            _item.AHIAenderer = _historie.AHIAenderer;
                            _item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                        }

                        _historie = null;
                    }
                    else
                    {
                        // Navigation properties are cleared in both branches before the repository
                        // sees the items.
                        foreach (AMAMOLOLohndatenMitarbeiterAuszahlung _item in pListLohndatenMitarbeiterAuszahlung)
                        {
                            _item.LohndatenKopf = null;
                            _item.LohndatenMitarbeiter = null;
                            _item.MitarbeiterAuszahlung = null;
                            _item.MitarbeiterVorschuss = null;
                            _item.FinanzInstitutKonto = null;
                            _item.ZahlungsAuftrag = null;
                        }
                    }

                    // AMALMAID is not computed in this method. Each item is written with whatever
                    // AMALMAID it carries.
                    _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // When the table does not exist, the list is not written and no error is
                    // raised.
                    if (_repository.TableExist<AMAMOLOLohndatenMitarbeiterAuszahlung>())
                    {
                        _repository.InsertList(pListLohndatenMitarbeiterAuszahlung);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Deletes every row of a payroll run across all employees, types and statuses. Nothing is
        /// deleted unless all three run key parts are positive.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            if (pContextMandantLohn != null && pLohndatenKopf != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pLohndatenKopf.AMAKJJahr > 0 && pLohndatenKopf.AMAAPPeriodeID > 0 && pLohndatenKopf.AMALKLaufNr > 0)
                    {
                        _repository.DeleteWhere<AMAMOLOLohndatenMitarbeiterAuszahlung>(one => one.AMAKJJahr == pLohndatenKopf.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Deletes every row of one employee in one run, of any type and status. All four key parts
        /// must be positive.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        _repository.DeleteWhere<AMAMOLOLohndatenMitarbeiterAuszahlung>(one => one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Lösche alle Daten, welche vom Status ErstelltVomComputer sind
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        public static void LoeschenNurProvisorische(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // Removes only the employee's Lohn rows in ErstelltVomComputer and leaves rows in
            // every other status in place.
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        _repository.DeleteWhere<AMAMOLOLohndatenMitarbeiterAuszahlung>(one => one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && one.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && one.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomComputer);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Lösche alle Daten eines Auszahlungsdatums, welche vom Status ErstelltVomBenutzer sind
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <param name="pAuszahlungsdatum"></param>
        public static void LoeschenAuszahlung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, DateTime pAuszahlungsdatum)
        {
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // Removes only the employee's ErstelltVomBenutzer Lohn rows whose payout
                        // date equals pAuszahlungsdatum exactly.
                        _repository.DeleteWhere<AMAMOLOLohndatenMitarbeiterAuszahlung>(one => one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && one.AMALMAAuszahlungsDatum == pAuszahlungsdatum && one.AMALMATyp == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn && one.AMALMAStatus == (int)AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Lösche nur einen Datesatz
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenMitarbeiterAuszahlung"></param>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung pLohndatenMitarbeiterAuszahlung)
        {
            AALStrukTest _result = new AALStrukTest();
            _result.Count = null;
            _result.Flag = false;
            _result.Message = string.Empty;

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All five key parts must be positive. Otherwise no row is deleted and the
                    // method still returns normally.
                    if ((pLohndatenMitarbeiterAuszahlung.AMAKJJahr > 0) && (pLohndatenMitarbeiterAuszahlung.AMAAPPeriodeID > 0) && (pLohndatenMitarbeiterAuszahlung.AMALKLaufNr > 0) && (pLohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID > 0) && (pLohndatenMitarbeiterAuszahlung.AMALMAID > 0))
                    {
                        // Navigation properties are cleared before the delete and not restored
                        // afterwards.
                        pLohndatenMitarbeiterAuszahlung.LohndatenKopf = null;
                        pLohndatenMitarbeiterAuszahlung.LohndatenMitarbeiter = null;
                        pLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung = null;
                        pLohndatenMitarbeiterAuszahlung.MitarbeiterVorschuss = null;
                        pLohndatenMitarbeiterAuszahlung.FinanzInstitutKonto = null;
                        pLohndatenMitarbeiterAuszahlung.ZahlungsAuftrag = null;

                        // Deletes by the object passed in, not by a filter as the other Loeschen
                        // overloads do.
                        _repository.Delete(pLohndatenMitarbeiterAuszahlung);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            return _result;
        }
    }
}
