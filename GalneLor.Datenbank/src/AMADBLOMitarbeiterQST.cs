/*
 * Reads and writes the withholding-tax (QST) rows of employees kept in the AMAMOLOMitarbeiterQST
 * set of the tenant payroll context. The rows are ordered by year, then period, then a QST ID that
 * counts up per employee. Most lookups accept a null context; in that case they open a short-lived
 * context from the global connection string and dispose it after the query, otherwise they wrap
 * the caller's context in a repository. Several readers look up the transmitter job header named
 * by a row's monthly-report year and job ID, and hide rows reported in another period. Insert
 * takes its ID from SelectHoechsteID, Update reads the stored row through SelectOne to keep its
 * creation fields, and the single-row delete refuses rows still referenced by payroll data.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Static helpers with no fields of their own. Each call works on the context it receives, or
    /// on one it opens itself when handed null, so writes land only in the context the caller
    /// passes in.
    /// </summary>
    public class AMADBLOMitarbeiterQST
    {
        /// <summary>
        /// Liefert die Anzahl der Datensätze von MitarbeiterQST anhand vom Mitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbank-Context</param>
        /// <param name="pMitarbeiterID">MitarbeiterID</param>
        /// <returns>Anzahl der Datensätze</returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID)
        {
            // Stays 0 when the context is null or the employee ID is zero or negative, so the
            // result cannot tell a rejected call apart from an employee without rows.
            int _anzahl = 0;
            try
            {
                if (pContextMandantLohn is not null && pMitarbeiterID > 0)
                {
                    // Count ends the query, so the database returns only the row count;
                    // AsNoTracking and the projection to the employee ID load no entities.
                    _anzahl = pContextMandantLohn.AMAMOLOMitarbeiterQST.Where(whereKlausel => whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID).AsNoTracking().Select(_mitarbeiterQST => _mitarbeiterQST.AMAMIMitarbeiterID).Count();
                }
            }
            catch (Exception ex)
            {
                // GetBaseException writes the innermost exception, such as a database error
                // wrapped by an outer exception, before the exception is rethrown to the caller.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }

            return _anzahl;
        }

        /// <summary>
        /// Liefert die Anzahl der Datensätze von MitarbeiterQST anhand vom Mitarbeiter und dem Jahr
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbank-Context</param>
        /// <param name="pJahr">Abrechnungsarbeitsjahr</param>
        /// <param name="pMitarbeiterID">MitarbeiterID</param>
        /// <returns>Anzahl der Datensätze</returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID)
        {
            // Same guards as the first Count: a null context or an employee ID that is not
            // positive returns 0 without touching the database.
            int _anzahl = 0;
            try
            {
                if (pContextMandantLohn is not null && pMitarbeiterID > 0)
                {
                    // The year test is "greater or equal", not "equal": with pJahr 2023 the count
                    // includes rows from 2023, 2024 and any later year for this employee.
                    _anzahl = pContextMandantLohn.AMAMOLOMitarbeiterQST.Where(whereKlausel => whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID
                                                                                           && whereKlausel.AMAMQJJahr >= pJahr).AsNoTracking().Select(_mitarbeiterQST => _mitarbeiterQST.AMAMIMitarbeiterID).Count();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }

            return _anzahl;
        }

        /// <summary>
        /// Diese Methode holt den Datensatz von MitarbeiterQST.
        /// </summary>
        /// <param name="pContextMandantLohn">DB-ContextMandantLohn Objekt</param>
        /// <param name="pMitarbeiterQST">MitarbeiterQST mit MitarbeiterID und QSTID</param>
        /// <returns>Object MitarbeiterQST aus der Datenbank</returns>
        public static AMAMOLOMitarbeiterQST SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            // Stays null when pMitarbeiterQST is null, so a missing probe and a missing row look
            // the same to the caller.
            AMAMOLOMitarbeiterQST _MitarbeiterQST = null;
            try
            {
                if (pMitarbeiterQST is not null)
                {
                    if (pContextMandantLohn is null)
                    {
                        // Without a caller context a new one is built from the global connection
                        // string; the using block disposes it after the query, so the returned
                        // entity is not attached to any live context.
                        using (var cx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // The open check runs on the fresh context before the repository wraps
                            // it and the query is sent.
                            AOMandantLohnContextCore.CheckDbConnectionOpen(cx);
                            var _MandantDatabase = new AOMandantRepositoryCore(cx);

                            // Employee ID together with QST ID identifies one row; FirstOrDefault
                            // yields null when no stored row has this pair.
                            _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => one.AMAMIMitarbeiterID == pMitarbeiterQST.AMAMIMitarbeiterID && one.AMAMQQSTID == pMitarbeiterQST.AMAMQQSTID).FirstOrDefault();
                        }
                    }
                    else
                    {
                        // The caller's context is used as it is, with no open check, so the lookup
                        // shares whatever that context already holds.
                        var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                        _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => one.AMAMIMitarbeiterID == pMitarbeiterQST.AMAMIMitarbeiterID && one.AMAMQQSTID == pMitarbeiterQST.AMAMQQSTID).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }

            return _MitarbeiterQST;
        }

        /// <summary>
        /// Returns the newest row at or before pAbrechnungsPeriode. Example: for period 2024/3 with
        /// rows (2023,12,ID 5), (2024,3,ID 6), (2024,3,ID 7) and (2024,4,ID 8), row (2024,3,ID 7)
        /// wins, since the later-period row is filtered out and the higher QST ID breaks the tie. A
        /// null period returns null in both branches.
        /// </summary>
        public static AMAMOLOMitarbeiterQST SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, int pMitarbeiterID, bool pMuatationNachAustrittBeruecksichtigen = false)
        {
            AMAMOLOMitarbeiterQST _MitarbeiterQST = null;

            try
            {
                if (pContextMandantLohn is null)
                {
                    if (pAbrechnungsPeriode is not null)
                    {
                        using (var cx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(cx);
                            var _MandantDatabase = new AOMandantRepositoryCore(cx);

                            // When the flag is true, rows of category MutationNachAustritt take
                            // part; when false, they are skipped and an older row of another
                            // category can be returned instead.
                            if (pMuatationNachAustrittBeruecksichtigen)
                            {
                                // The pair test "year earlier, or same year and period not later"
                                // compares year and period as one value, so period 12 of 2023
                                // counts as before period 1 of 2024.
                                _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => (one.AMAMQJJahr < pAbrechnungsPeriode.AMAKJJahr || (one.AMAMQJJahr == pAbrechnungsPeriode.AMAKJJahr && one.AMAMQPeriodeID <= pAbrechnungsPeriode.AMAAPPeriodeID)) && one.AMAMIMitarbeiterID == pMitarbeiterID).OrderByDescending(o => o.AMAMQJJahr).ThenByDescending(o => o.AMAMQPeriodeID).ThenByDescending(o => o.AMAMQQSTID).FirstOrDefault();
                            }
                            else
                            {
                                // The enum value is cast to short to match the category column in
                                // the comparison.
                                _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => (one.AMAMQJJahr < pAbrechnungsPeriode.AMAKJJahr || (one.AMAMQJJahr == pAbrechnungsPeriode.AMAKJJahr && one.AMAMQPeriodeID <= pAbrechnungsPeriode.AMAAPPeriodeID)) && one.AMAMIMitarbeiterID == pMitarbeiterID && one.AMAMQSTDeklarationsKategorie != (short)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.MutationNachAustritt).OrderByDescending(o => o.AMAMQJJahr).ThenByDescending(o => o.AMAMQPeriodeID).ThenByDescending(o => o.AMAMQQSTID).FirstOrDefault();
                            }
                        }
                    }
                }
                else
                {
                    // Same two queries as the null-context branch, run on the caller's context
                    // instead of a new one.
                    if (pAbrechnungsPeriode is not null)
                    {
                        var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                        if (pMuatationNachAustrittBeruecksichtigen)
                        {
                            _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => (one.AMAMQJJahr < pAbrechnungsPeriode.AMAKJJahr || (one.AMAMQJJahr == pAbrechnungsPeriode.AMAKJJahr && one.AMAMQPeriodeID <= pAbrechnungsPeriode.AMAAPPeriodeID)) && one.AMAMIMitarbeiterID == pMitarbeiterID).OrderByDescending(o => o.AMAMQJJahr).ThenByDescending(o => o.AMAMQPeriodeID).ThenByDescending(o => o.AMAMQQSTID).FirstOrDefault();
                        }
                        else
                        {
                            _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => (one.AMAMQJJahr < pAbrechnungsPeriode.AMAKJJahr || (one.AMAMQJJahr == pAbrechnungsPeriode.AMAKJJahr && one.AMAMQPeriodeID <= pAbrechnungsPeriode.AMAAPPeriodeID)) && one.AMAMIMitarbeiterID == pMitarbeiterID && one.AMAMQSTDeklarationsKategorie != (short)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.MutationNachAustritt).OrderByDescending(o => o.AMAMQJJahr).ThenByDescending(o => o.AMAMQPeriodeID).ThenByDescending(o => o.AMAMQQSTID).FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }

            return _MitarbeiterQST;
        }

        /// <summary>
        /// Diese Methode holt den Datensatz von MitarbeiterQST.
        /// </summary>
        /// <param name="pContextMandantLohn">DB-ContextMandantLohn Objekt</param>
        /// <param name="pAbrechnungsPeriode">Abrechnungsperiode</param>
        /// <param name="pMitarbeiterID">int</param>
        /// <returns>Object MitarbeiterQST aus der Datenbank</returns>
        public static AMAMOLOMitarbeiterQST SelectOneNaechsterEintrag(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, int pMitarbeiterID)
        {
            // Stays null when the period is null; the search looks forward in time, unlike the
            // SelectOne overloads, which look backward.
            AMAMOLOMitarbeiterQST _MitarbeiterQST = null;

            try
            {
                if (pContextMandantLohn is null)
                {
                    if (pAbrechnungsPeriode is not null)
                    {
                        using (var cx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(cx);
                            var _MandantDatabase = new AOMandantRepositoryCore(cx);

                            // Takes rows strictly after the period and sorts ascending, so the
                            // earliest later row wins. Example: for period 2024/3 with rows
                            // (2024,3), (2024,5,ID 9) and (2025,1), the result is (2024,5,ID 9).
                            // No category is filtered here.
                            _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => (one.AMAMQJJahr > pAbrechnungsPeriode.AMAKJJahr || (one.AMAMQJJahr == pAbrechnungsPeriode.AMAKJJahr && one.AMAMQPeriodeID > pAbrechnungsPeriode.AMAAPPeriodeID)) && one.AMAMIMitarbeiterID == pMitarbeiterID).OrderBy(o => o.AMAMQJJahr).ThenBy(o => o.AMAMQPeriodeID).ThenBy(o => o.AMAMQQSTID).FirstOrDefault();
                        }
                    }
                }
                else
                {
                    if (pAbrechnungsPeriode is not null)
                    {
                        var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                        // Same forward search as above on the caller's context.
                        _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => (one.AMAMQJJahr > pAbrechnungsPeriode.AMAKJJahr || (one.AMAMQJJahr == pAbrechnungsPeriode.AMAKJJahr && one.AMAMQPeriodeID > pAbrechnungsPeriode.AMAAPPeriodeID)) && one.AMAMIMitarbeiterID == pMitarbeiterID).OrderBy(o => o.AMAMQJJahr).ThenBy(o => o.AMAMQPeriodeID).ThenBy(o => o.AMAMQQSTID).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }

            return _MitarbeiterQST;
        }

        /// <summary>
        /// Diese Methode holt den Datensatz von MitarbeiterQST.
        /// </summary>
        /// <param name="pContextMandantLohn">DB-ContextMandantLohn Objekt</param>
        /// <param name="pJahr">int</param>
        /// <param name="pPeriodeID">int</param>
        /// <param name="pMitarbeiterID">int</param>
        /// <returns>Object MitarbeiterQST aus der Datenbank</returns>
        public static AMAMOLOMitarbeiterQST SelectOne(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID)
        {
            // Stays null unless year, period and employee ID are all positive, in either branch.
            AMAMOLOMitarbeiterQST _MitarbeiterQST = null;

            try
            {
                if (pContextMandantLohn is null)
                {
                    // All three inputs must be positive; zero or a negative value skips the
                    // database query and returns null.
                    if (pJahr > 0 && pPeriodeID > 0 && pMitarbeiterID > 0)
                    {
                        using (var cx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(cx);
                            var _MandantDatabase = new AOMandantRepositoryCore(cx);

                            // Uses "period less than", not "less or equal": for 2024 and period 3
                            // the row stored in 2024/3 itself is skipped, and the newest row from
                            // 2024/2 or earlier is returned.
                            _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => (one.AMAMQJJahr < pJahr || (one.AMAMQJJahr == pJahr && one.AMAMQPeriodeID < pPeriodeID)) && one.AMAMIMitarbeiterID == pMitarbeiterID).OrderByDescending(o => o.AMAMQJJahr).ThenByDescending(o => o.AMAMQPeriodeID).ThenByDescending(o => o.AMAMQQSTID).FirstOrDefault();
                        }
                    }
                }
                else
                {
                    if (pJahr > 0 && pPeriodeID > 0 && pMitarbeiterID > 0)
                    {
                        var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                        // Same strictly-before search as above on the caller's context.
                        _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => (one.AMAMQJJahr < pJahr || (one.AMAMQJJahr == pJahr && one.AMAMQPeriodeID < pPeriodeID)) && one.AMAMIMitarbeiterID == pMitarbeiterID).OrderByDescending(o => o.AMAMQJJahr).ThenByDescending(o => o.AMAMQPeriodeID).ThenByDescending(o => o.AMAMQQSTID).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }

            return _MitarbeiterQST;
        }

        /// <summary>
        /// Diese Methode holt den Datensatz von MitarbeiterQST wo in der passenden Abrechnungsperiode kein Austritt ist.
        /// Es wird in der letzten nicht ausgetretenen Eintrag im MitarbeiterQST geliefert
        /// </summary>
        /// <param name="pContextMandantLohn">DB-ContextMandantLohn Objekt</param>
        /// <param name="pAbrechnungsPeriode">Abrechnungsperiode</param>
        /// <param name="pMitarbeiterID">int</param>
        /// <returns>Object MitarbeiterQST aus der Datenbank</returns>
        public static AMAMOLOMitarbeiterQST SelectNeusteKeinAustritt(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, int pMitarbeiterID)
        {
            // Stays null when the period is null; otherwise the newest row up to the period that
            // is not of category Austritt.
            AMAMOLOMitarbeiterQST _MitarbeiterQST = null;

            try
            {
                if (pContextMandantLohn is null)
                {
                    if (pAbrechnungsPeriode is not null)
                    {
                        using (var cx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(cx);
                            var _MandantDatabase = new AOMandantRepositoryCore(cx);

                            // Only the Austritt category is excluded, and MutationNachAustritt
                            // rows still count. Example: with period 2024/3, a normal row in
                            // 2024/2 and an Austritt row in 2024/3, the 2024/2 row is returned.
                            _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => (one.AMAMQJJahr < pAbrechnungsPeriode.AMAKJJahr || (one.AMAMQJJahr == pAbrechnungsPeriode.AMAKJJahr && one.AMAMQPeriodeID <= pAbrechnungsPeriode.AMAAPPeriodeID)) && one.AMAMIMitarbeiterID == pMitarbeiterID && one.AMAMQSTDeklarationsKategorie != (short)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt).OrderByDescending(o => o.AMAMQJJahr).ThenByDescending(o => o.AMAMQPeriodeID).ThenByDescending(o => o.AMAMQQSTID).FirstOrDefault();
                        }
                    }
                }
                else
                {
                    if (pAbrechnungsPeriode is not null)
                    {
                        var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                        // Same Austritt-excluding search on the caller's context.
                        _MitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => (one.AMAMQJJahr < pAbrechnungsPeriode.AMAKJJahr || (one.AMAMQJJahr == pAbrechnungsPeriode.AMAKJJahr && one.AMAMQPeriodeID <= pAbrechnungsPeriode.AMAAPPeriodeID)) && one.AMAMIMitarbeiterID == pMitarbeiterID && one.AMAMQSTDeklarationsKategorie != (short)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt).OrderByDescending(o => o.AMAMQJJahr).ThenByDescending(o => o.AMAMQPeriodeID).ThenByDescending(o => o.AMAMQQSTID).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }

            return _MitarbeiterQST;
        }

        /// <summary>
        /// In diese Methode wird der aktuelle Eintrag von QST eines Mitarbeiters zurückgegeben
        /// </summary>
        public static AMAMOLOMitarbeiterQST SelectOne(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID)
        {
            // Stays null for a non-positive employee ID; otherwise the newest row of the employee
            // with no period bound, so rows dated in future periods are also candidates.
            AMAMOLOMitarbeiterQST _AktuelleMitarbeiterQST = null;

            try
            {
                if (pContextMandantLohn is null)
                {
                    if (pMitarbeiterID > 0)
                    {
                        using (var cx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(cx);
                            var _MandantDatabase = new AOMandantRepositoryCore(cx);

                            // Newest first by year, period and QST ID; FirstOrDefault returns null
                            // when the employee has no rows.
                            _AktuelleMitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => one.AMAMIMitarbeiterID == pMitarbeiterID).OrderByDescending(o => o.AMAMQJJahr).ThenByDescending(o => o.AMAMQPeriodeID).ThenByDescending(o => o.AMAMQQSTID).FirstOrDefault();
                        }
                    }
                }
                else
                {
                    if (pMitarbeiterID > 0)
                    {
                        var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                        // Same unbounded newest-row search on the caller's context.
                        _AktuelleMitarbeiterQST = _MandantDatabase.Select<AMAMOLOMitarbeiterQST>(one => one.AMAMIMitarbeiterID == pMitarbeiterID).OrderByDescending(o => o.AMAMQJJahr).ThenByDescending(o => o.AMAMQPeriodeID).ThenByDescending(o => o.AMAMQQSTID).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }

            return _AktuelleMitarbeiterQST;
        }

        /// <summary>
        /// Dies ist für die Anzeige wenn eine neue QST Deklaration gemacht worden ist für das ansitehende Jahr am Anfang
        /// </summary>
        public static AMAMOLOMitarbeiterQST SelectOne(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode)
        {
            // This overload needs a caller context; with a null context, a non-positive ID or a
            // null period it returns null and opens no context of its own.
            AMAMOLOMitarbeiterQST _AktuelleMitarbeiterQST = null;

            try
            {
                if (pContextMandantLohn is not null && pMitarbeiterID > 0 && pAbrechnungsPeriode is not null)
                {
                    var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Newest row at or before the period, read untracked and with the employee
                    // loaded through Include.
                    _AktuelleMitarbeiterQST = pContextMandantLohn.AMAMOLOMitarbeiterQST.AsNoTracking()
                                                                                  .Include(d => d.Mitarbeiter)
                                                                                  .Where(w => (w.AMAMQJJahr < pAbrechnungsPeriode.AMAKJJahr || (w.AMAMQJJahr == pAbrechnungsPeriode.AMAKJJahr && w.AMAMQPeriodeID <= pAbrechnungsPeriode.AMAAPPeriodeID)) && w.AMAMIMitarbeiterID == pMitarbeiterID)
                                                                                  .OrderByDescending(o => o.AMAMQJJahr)
                                                                                  .ThenByDescending(o => o.AMAMQPeriodeID)
                                                                                  .ThenByDescending(o => o.AMAMQQSTID).FirstOrDefault();

                    if(_AktuelleMitarbeiterQST is not null)
                    {
                        // Only rows that carry both a monthly-report year and a job ID go through
                        // the job check; a row lacking either value is returned unchanged.
                        if(_AktuelleMitarbeiterQST.AMAMQSTMonatsmeldungJahr is not null && _AktuelleMitarbeiterQST.AMAMQSTMonatsmeldungJobID is not null)
                        {
                            // The probe carries the report year and job ID; the casts cannot fail
                            // because both nullable values were checked just above.
                            AMAMOLOTransmitterJobKopf _searchTransmitterJobKopf = new()
                            {
                                AMAKJJahr = (int)_AktuelleMitarbeiterQST.AMAMQSTMonatsmeldungJahr,
                                AMATKJobID = (int)_AktuelleMitarbeiterQST.AMAMQSTMonatsmeldungJobID,
                            };

                            var _TransmitterJobKopf = AMADBLOTransmitterJobKopf.SelectOne(pContextMandantLohn, _searchTransmitterJobKopf);

                            if (_TransmitterJobKopf is not null)
                            {
                                // A header from another year or period hides the row. Example: the
                                // row was reported by a job whose header says 2024/2 while 2024/3
                                // is asked for, so the result is null; no older row is tried
                                // instead.
                                if (_TransmitterJobKopf.AMAKJJahr != pAbrechnungsPeriode.AMAKJJahr || _TransmitterJobKopf.AMATKPeriodeID != pAbrechnungsPeriode.AMAAPPeriodeID)
                                {
                                    _AktuelleMitarbeiterQST = null;
                                }
                            }
                            else
                            {
                                // A header that cannot be found also hides the row, so the method
                                // returns null.
                                _AktuelleMitarbeiterQST = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw ex;
            }

            return _AktuelleMitarbeiterQST;
        }

        /// <summary>
        /// Diese Methode holt den Datensatz von MitarbeiterQST welcher nach einem Kantonswechsel liegt.
        /// </summary>
        /// <param name="pContextMandantLohn">DB-ContextMandantLohn Objekt</param>
        /// <param name="pMitarbeiterQST">Der letzte Datensatz der Qst</param>
        /// <returns>Object MitarbeiterQST aus der Datenbank welcher der letze Kantonswechsel ist</returns>
        public static AMAMOLOMitarbeiterQST SelectKantonswechsel(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // Stays null unless context and row are given and the payroll year holds rows of more
            // than one canton.
            AMAMOLOMitarbeiterQST _QSTKantonswechsel = null;
            try
            {
                if (pContextMandantLohn is not null && pMitarbeiterQST is not null)
                {
                    //wenn in der Aktuellen Abrechung ein Kantonswechsel ist dann mach nichts
                    //"<" da wenn es = ist also bei der Aktuellen Abrechnung ist ein Kanonswechsel
                    if (!(pMitarbeiterQST?.AMAMQJJahr < pLohndatenMitarbeiter.AMAKJJahr))
                    {
                        // Loads every row of the payroll year up to the payroll period for the
                        // employee named in pLohndatenMitarbeiter and groups them in memory by
                        // canton code, so the group count is the number of distinct cantons.
                        var _QSTeintraege = pContextMandantLohn.AMAMOLOMitarbeiterQST.AsNoTracking()
                                                                     .Where(w => w.AMAMQJJahr == pLohndatenMitarbeiter.AMAKJJahr
                                                                            && w.AMAMQPeriodeID <= pLohndatenMitarbeiter.AMAAPPeriodeID
                                                                            && w.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID).ToList()
                                                                     .GroupBy(g => new { g.AMAMQSTKantonCD });

                        // Example: periods 1 to 4 have canton A, periods 5 and 6 have canton B,
                        // the payroll period is 6, and the given row has canton B. That makes two
                        // groups, so the search runs and returns the period-5 row, the first B
                        // row. With one canton, the result stays null.
                        if (_QSTeintraege.Count() > 1)
                        {
                            // Reads the same window again, filtered to the given row's canton, and
                            // sorts ascending in memory after ToList, so the earliest row of that
                            // canton within the year wins.
                            _QSTKantonswechsel = pContextMandantLohn.AMAMOLOMitarbeiterQST.AsNoTracking()
                                                                        .Where(w => w.AMAMQJJahr == pLohndatenMitarbeiter.AMAKJJahr
                                                                               && w.AMAMQPeriodeID <= pLohndatenMitarbeiter.AMAAPPeriodeID
                                                                               && w.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID
                                                                               && w.AMAMQSTKantonCD == pMitarbeiterQST.AMAMQSTKantonCD).ToList()
                                                                        .OrderBy(o => o.AMAMQJJahr)
                                                                        .ThenBy(o => o.AMAMQPeriodeID)
                                                                        .ThenBy(o => o.AMAMQQSTID)
                                                                        .FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw ex;
            }

            return _QSTKantonswechsel;
        }

        /// <summary>
        /// Diese Methode holt alle Datensätze von MitarbeiterQST anhand des MitarebiterID bis zur pAbrechungsPeriode
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbank-Context</param>
        /// <param name="pMitarbeiterID">MitarbeiterID</param>
        /// <returns>Observable von Typen MitarbeiterQST</returns>
        public static ObservableCollection<AMAMOLOMitarbeiterQST> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode)
        {
            // Empty, never null, when the context or period is missing; otherwise rows up to the
            // period, newest first, with the employee loaded.
            ObservableCollection<AMAMOLOMitarbeiterQST> _MitarbeiterQSTs = new();
            // The flag marks a row that is to be left out of the result.
            bool _Found = false;

            try
            {
                if (pContextMandantLohn is not null && pAbrechnungsPeriode is not null)
                {
                    var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                    // ToList loads the filtered rows first, so the three-level sort runs in memory
                    // on the loaded list.
                    var _Where = pContextMandantLohn.AMAMOLOMitarbeiterQST.AsNoTracking()
                                                            .Include(d => d.Mitarbeiter)
                                                            .Where(w => (w.AMAMQJJahr < pAbrechnungsPeriode.AMAKJJahr || (w.AMAMQJJahr == pAbrechnungsPeriode.AMAKJJahr && w.AMAMQPeriodeID <= pAbrechnungsPeriode.AMAAPPeriodeID)) && w.AMAMIMitarbeiterID == pMitarbeiterID).ToList()
                                                            .OrderByDescending(o => o.AMAMQJJahr)
                                                            .ThenByDescending(o => o.AMAMQPeriodeID)
                                                            .ThenByDescending(o => o.AMAMQQSTID);

                    _MitarbeiterQSTs.Clear();

                    foreach (AMAMOLOMitarbeiterQST _MitarbeiterQST in _Where)
                    {
                        // Reset for each row so the decision for one row cannot carry over to the
                        // next.
                        _Found = false;

                        // Rows without both report fields skip the job check and are always added.
                        if (_MitarbeiterQST.AMAMQSTMonatsmeldungJahr is not null && _MitarbeiterQST.AMAMQSTMonatsmeldungJobID is not null)
                        {
                            var _searchTransmitterJobKopf = new AMAMOLOTransmitterJobKopf
                            {
                                AMAKJJahr = (int)_MitarbeiterQST.AMAMQSTMonatsmeldungJahr,
                                AMATKJobID = (int)_MitarbeiterQST.AMAMQSTMonatsmeldungJobID
                            };

                            var _TransmitterJobKopf = AMADBLOTransmitterJobKopf.SelectOne(pContextMandantLohn, _searchTransmitterJobKopf);

                            if (_TransmitterJobKopf is not null)
                            {
                                // A header from another year or period marks the row to be left
                                // out. Unlike the single-row overload above, a row whose header is
                                // not found stays in the list, because the flag stays false.
                                if (_TransmitterJobKopf.AMAKJJahr != pAbrechnungsPeriode.AMAKJJahr || _TransmitterJobKopf.AMATKPeriodeID != pAbrechnungsPeriode.AMAAPPeriodeID)
                                {
                                    _Found = true;
                                }
                            }
                        }
                        // Added here are rows without report fields, rows whose header is missing,
                        // and rows reported in the requested period.
                        if (!_Found)
                        {
                            _MitarbeiterQSTs.Add(_MitarbeiterQST);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw ex;
            }

            return _MitarbeiterQSTs;
        }

        /// <summary>
        /// Diese Methode holt alle Datensätze von MitarbeiterQST anhand welche nach der pAbrechungsPeriode mit Austirtt sind
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbank-Context</param>
        /// <returns>Observable von Typen MitarbeiterQST</returns>
        public static ObservableCollection<AMAMOLOMitarbeiterQST> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode)
        {
            // Austritt rows of every employee at or before the period, ordered by personnel
            // number; an employee with several such rows appears several times.
            ObservableCollection<AMAMOLOMitarbeiterQST> _AustrittAbAbrechnungsPeriode = new();
            bool _Found = false;

            try
            {
                if (pContextMandantLohn is not null && pAbrechnungsPeriode is not null)
                {
                    var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Include loads each row's employee, which the in-memory OrderBy on the
                    // personnel number reads after ToList; without it that navigation would not be
                    // filled for the sort.
                    var _Where = pContextMandantLohn.AMAMOLOMitarbeiterQST.AsNoTracking()
                                                            .Include(d => d.Mitarbeiter)
                                                            .Where(w => (w.AMAMQJJahr < pAbrechnungsPeriode.AMAKJJahr || (w.AMAMQJJahr == pAbrechnungsPeriode.AMAKJJahr && w.AMAMQPeriodeID <= pAbrechnungsPeriode.AMAAPPeriodeID)) && w.AMAMQSTDeklarationsKategorie == (short)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt).ToList()
                                                            .OrderBy(o => o.Mitarbeiter.AMAMIPersonalnummer);

                    _AustrittAbAbrechnungsPeriode.Clear();

                    foreach (AMAMOLOMitarbeiterQST _MitarbeiterQST in _Where)
                    {
                        _Found = false;

                        // Same job-header test as the per-employee SelectAll: only a header found
                        // in another year or period drops the row.
                        if (_MitarbeiterQST.AMAMQSTMonatsmeldungJahr is not null && _MitarbeiterQST.AMAMQSTMonatsmeldungJobID is not null)
                        {
                            var _searchTransmitterJobKopf = new AMAMOLOTransmitterJobKopf
                            {
                                AMAKJJahr = (int)_MitarbeiterQST.AMAMQSTMonatsmeldungJahr,
                                AMATKJobID = (int)_MitarbeiterQST.AMAMQSTMonatsmeldungJobID
                            };

                            var _TransmitterJobKopf = AMADBLOTransmitterJobKopf.SelectOne(pContextMandantLohn, _searchTransmitterJobKopf);

                            if (_TransmitterJobKopf is not null)
                            {
                                if (_TransmitterJobKopf.AMAKJJahr != pAbrechnungsPeriode.AMAKJJahr || _TransmitterJobKopf.AMATKPeriodeID != pAbrechnungsPeriode.AMAAPPeriodeID)
                                {
                                    _Found = true;
                                }
                            }
                        }
                        // Rows that passed the test are added in personnel-number order, the order
                        // of the sorted query.
                        if (!_Found)
                        {
                            _AustrittAbAbrechnungsPeriode.Add(_MitarbeiterQST);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw ex;
            }

            return _AustrittAbAbrechnungsPeriode;
        }

        /// <summary>
        /// Diese Methode holt alle Datensätze von MitarbeiterQST im zusammenhang mit dem Mitarberiter
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbank-Context</param>
        /// <param name="pMitarbeiter">Mitarbeiter</param>
        /// <returns>Observable von Typen MitarbeiterQST</returns>
        public static ObservableCollection<AMAMOLOMitarbeiterQST> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // Empty when the context or employee is null; otherwise every row of the employee,
            // newest first, with child rows loaded and no period or job filter.
            ObservableCollection<AMAMOLOMitarbeiterQST> _MitarbeiterQST = new();

            try
            {
                if (pContextMandantLohn is not null && pMitarbeiter is not null)
                {
                    var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Include loads ListMitarbeiterQSTKind so callers get each row with its child
                    // entries; sorting happens in memory after ToList.
                    var _Where = pContextMandantLohn.AMAMOLOMitarbeiterQST.AsNoTracking()
                                                                          .Include(d => d.ListMitarbeiterQSTKind)
                                                                          .Where(w => w.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID).ToList()
                                                                          .OrderByDescending(o => o.AMAMQJJahr)
                                                                          .ThenByDescending(o => o.AMAMQPeriodeID)
                                                                          .ThenByDescending(o => o.AMAMQQSTID);

                    _MitarbeiterQST.Clear();

                    foreach (var _MitarbeiterQSTStufe in _Where)
                    {
                        _MitarbeiterQST.Add(_MitarbeiterQSTStufe);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw ex;
            }

            return _MitarbeiterQST;
        }

        /// <summary>
        /// Diese Methode fragt alle MitarbeiterQST Datensätze aus der Tabelle AMAMOLOMitarbeiterQST ab.
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbank-Context</param>
        /// <returns>Observable von Typen AMAMOLOMitarbeiterQST Entitäten</returns>
        public static ObservableCollection<AMAMOLOMitarbeiterQST> SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Returns an empty collection when the context is null or the table does not exist, so
            // callers never receive null.
            ObservableCollection<AMAMOLOMitarbeiterQST> _MitarbeiterQSTs = new();

            try
            {
                if (pContextMandantLohn is not null)
                {
                    var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The existence check comes before the query, so a database without this table
                    // yields an empty result instead of a query error.
                    if (_MandantDatabase.TableExist<AMAMOLOMitarbeiterQST>())
                    {
                        // Loads every row of all employees untracked, in no set order.
                        _MitarbeiterQSTs = new ObservableCollection<AMAMOLOMitarbeiterQST>(pContextMandantLohn.AMAMOLOMitarbeiterQST.AsNoTracking().ToList());
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }

            return _MitarbeiterQSTs;
        }

        /// <summary>
        /// Funktion welche die höchste ID von QST zurück gibt
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbank-Context</param>
        /// <param name="pMitarbeiterQST">MitarbeiterQST</param>
        /// <returns>höchste ID von QST</returns>
        public static int SelectHoechsteID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            // Returns 0 when the employee has no rows, so Insert then assigns QST ID 1.
            // pMitarbeiterQST must not be null, since its employee ID is read for both queries.
            int _wert = 0;

            try
            {
                if (pContextMandantLohn is not null)
                {
                    // Max on an empty set of non-nullable ints raises InvalidOperationException,
                    // so the row count is checked first and 0 is kept for an employee with no
                    // rows.
                    if (pContextMandantLohn.AMAMOLOMitarbeiterQST.Where(_mitarbeiterQST => _mitarbeiterQST.AMAMIMitarbeiterID == pMitarbeiterQST.AMAMIMitarbeiterID)
                        .Select(_mitarbeiterQST => _mitarbeiterQST.AMAMQQSTID).Count() > 0)
                    {
                        // IDs are counted per employee, not across the table. Example: an employee
                        // with QST IDs 1, 2 and 5 gives 5, and Insert assigns 6.
                        _wert = pContextMandantLohn.AMAMOLOMitarbeiterQST
                                                    .Where(_mitarbeiterQST => _mitarbeiterQST.AMAMIMitarbeiterID == pMitarbeiterQST.AMAMIMitarbeiterID)
                                                    .Select(_mitarbeiterQST => _mitarbeiterQST.AMAMQQSTID).Max();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw ex;
            }

            return _wert;
        }

        /// <summary>
        /// Diese Methode aktualisiert einen Datensatz in MitarbeiterQSTs.
        /// </summary>
        /// <param name="pContextMandantLohn">DB-ContextMandantLohn Objekt</param>
        /// <param name="pMitarbeiterQST">MitarbeiterQST Entität</param>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST, bool pNeuModus)
        {
            // A null context does nothing. Insert's return value is dropped, but Insert writes the
            // new QST ID into the passed object, so the caller still sees it.
            if (pContextMandantLohn is not null)
            {
                if (pNeuModus)
                {
                    Insert(pContextMandantLohn, pMitarbeiterQST);
                }
                else
                {
                    // The migration flag keeps its default of false here, so the update always
                    // stamps the changer and change date.
                    Update(pContextMandantLohn, pMitarbeiterQST);
                }
            }
        }

        /// <summary>
        /// Diese Methode aktualisiert einen Datensatz in MitarbeiterQSTs.
        /// </summary>
        /// <param name="pContextMandantLohn">DB-ContextMandantLohn Objekt</param>
        /// <param name="pMitarbeiterQST">MitarbeiterQST Entität</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST, bool pAufrufAusMigrationDB = false)
        {
            // Does nothing when the context or entity is null, and also when either key part is
            // not positive.
            if (pContextMandantLohn is not null && pMitarbeiterQST is not null)
            {
                try
                {
                    var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pMitarbeiterQST.AMAMIMitarbeiterID > 0 && pMitarbeiterQST.AMAMQQSTID > 0)
                    {
                        //wenn nicht im Wirkungsbereich, ursprünglichen Datensatz holen
                        if (string.IsNullOrEmpty(pMitarbeiterQST.AHIErsteller))
                        {
                            // Reads the stored row by employee and QST ID from the same context,
                            // so the creator and creation date are carried over and are not
                            // replaced by empty values.
                            AMAMOLOMitarbeiterQST _QST = SelectOne(pContextMandantLohn, pMitarbeiterQST);
                            if (_QST is not null)
                            {
                                pMitarbeiterQST.AHIErsteller = _QST.AHIErsteller;
                                pMitarbeiterQST.AHIErstellDatum = _QST.AHIErstellDatum;
                                _QST = null;
                            }
                        }

                        //fixfertige Daten nicht historisieren
                        if (!pAufrufAusMigrationDB)
                        {
                            // The changer and change date come from the update history; when
                            // called from migration the passed values stay as they are.
                            ADBHistorie _history = ADBHistorie.SetHistorieForUpdate();
                            if (_history is not null)
                            {
                                pMitarbeiterQST.AHIAenderer = _history.AHIAenderer;
                                pMitarbeiterQST.AHIAenderungsDatum = _history.AHIAenderungsDatum;
                                _history = null;
                            }
                        }

                        // The deep clone keeps the navigation data; both navigations are set to
                        // null so only the row's own fields are handed to the repository update.
                        var _MitarbeiterQST = pMitarbeiterQST.DeepClone<AMAMOLOMitarbeiterQST>();
                        pMitarbeiterQST.ListMitarbeiterQSTKind = null;
                        pMitarbeiterQST.Mitarbeiter = null;
                        _MandantDatabase.Update(pMitarbeiterQST);
                        // Restoring the navigations from the clone leaves the caller's object with
                        // the same related data it had before the call.
                        pMitarbeiterQST.ListMitarbeiterQSTKind = _MitarbeiterQST.ListMitarbeiterQSTKind;
                        pMitarbeiterQST.Mitarbeiter = _MitarbeiterQST.Mitarbeiter;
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
        /// Diese Methode erzeugt einen neuen Datensatz in MitarbeiterQSTs.
        /// </summary>
        /// <param name="pContextMandantLohn">DB-ContextMandantLohn Objekt</param>
        /// <param name="pMitarbeiterQST">MitarbeiterQST Entität</param>
        public static AMAMOLOMitarbeiterQST Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            // Stays null when the context or entity is null or the employee ID is not positive; in
            // those cases nothing is written.
            AMAMOLOMitarbeiterQST _MitarbeiterQST = null;

            if (pContextMandantLohn is not null && pMitarbeiterQST is not null)
            {
                //ist eine neue Mitarbeiterqst
                if (pMitarbeiterQST.AMAMIMitarbeiterID > 0)
                {
                    try
                    {
                        var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                        // The new QST ID is one above the employee's highest stored ID and is
                        // written into the passed object. Example: highest 5 gives 6; no rows
                        // gives 1.
                        pMitarbeiterQST.AMAMQQSTID = AMADBLOMitarbeiterQST.SelectHoechsteID(pContextMandantLohn, pMitarbeiterQST) + 1;

                        // One insert history fills both the creation and the change fields, so a
                        // new row starts with creator equal to changer.
                        ADBHistorie _history = ADBHistorie.SetHistorieForInsert();
                        pMitarbeiterQST.AHIErsteller = _history.AHIErsteller;
                        pMitarbeiterQST.AHIErstellDatum = _history.AHIErstellDatum;
                        pMitarbeiterQST.AHIAenderer = _history.AHIAenderer;
                        pMitarbeiterQST.AHIAenderungsDatum = _history.AHIAenderungsDatum;
                        _history = null;

                        // Same clone, strip and restore steps as in Update: navigations are
                        // removed for the repository insert and put back afterwards.
                        AMAMOLOMitarbeiterQST _QSTNeu = pMitarbeiterQST.DeepClone<AMAMOLOMitarbeiterQST>();
                        pMitarbeiterQST.ListMitarbeiterQSTKind = null;
                        pMitarbeiterQST.Mitarbeiter = null;
                        // The repository's result is returned; the caller's object keeps its
                        // restored navigations.
                        _MitarbeiterQST = _MandantDatabase.Insert(pMitarbeiterQST);
                        pMitarbeiterQST.ListMitarbeiterQSTKind = _QSTNeu.ListMitarbeiterQSTKind;
                        pMitarbeiterQST.Mitarbeiter = _QSTNeu.Mitarbeiter;
                    }
                    catch (Exception ex)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                        throw ex;
                    }
                }
            }

            return _MitarbeiterQST;
        }

        /// <summary>
        /// Does nothing for a null context, a null list or an empty list. QST IDs are not assigned
        /// here, so each row must already carry its key.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiterQST> pListMitarbeiterQST, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn is not null && pListMitarbeiterQST is not null && pListMitarbeiterQST.Count > 0)
                {
                    // With the flag set, one shared history object stamps every row, so all rows
                    // get the same creator, changer and timestamps. With the flag cleared, the
                    // fields are kept as supplied.
                    if (pSetHistorieFelder)
                    {
                        ADBHistorie _history = ADBHistorie.SetHistorieForInsert();
                        foreach (var _listMitarbeiterQST in pListMitarbeiterQST)
                        {
                            _listMitarbeiterQST.AHIErsteller = _history.AHIErsteller;
                            _listMitarbeiterQST.AHIErstellDatum = _history.AHIErstellDatum;
                            _listMitarbeiterQST.AHIAenderer = _history.AHIAenderer;
                            _listMitarbeiterQST.AHIAenderungsDatum = _history.AHIAenderungsDatum;
                        }

                        _history = null;
                    }

                    var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Unlike Insert, navigations are not stripped, and when the table does not
                    // exist nothing is inserted and no error is raised.
                    if (_MandantDatabase.TableExist<AMAMOLOMitarbeiterQST>())
                    {
                        _MandantDatabase.InsertList(pListMitarbeiterQST);
                    }
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }
        }

        /// <summary>
        /// Methode, welche alle datenbankrelevanten Informationen zu einer MitarbeiterQST löscht
        /// </summary>
        /// <param name="pContextMandantLohn">DB-ContextMandantLohn Objekt</param>
        /// <param name="pMitarbeiter">pMitarbeiter Entität</param>
        public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // Always returns an empty string; deletes all QST rows and child rows of the employee,
            // with no check for payroll references.
            string _Meldung = string.Empty;

            try
            {
                if (pContextMandantLohn is not null && pMitarbeiter is not null)
                {
                    try
                    {
                        // A non-positive employee ID skips both deletes without error.
                        if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                        {
                            var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                            if (_MandantDatabase is not null)
                            {
                                // Child rows are removed before QST rows, so no child row is left
                                // pointing at a QST row that is already gone.
                                _MandantDatabase.DeleteWhere<AMAMOLOMitarbeiterQSTKind>(one => one.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID);
                                _MandantDatabase.DeleteWhere<AMAMOLOMitarbeiterQST>(one => one.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The inner handler logs and rethrows, and the outer handler then logs the
                        // same error again before rethrowing it.
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw ex;
            }

            return _Meldung;
        }

        /// <summary>
        /// Methode, welche alle datenbankrelevanten Informationen zu einer MitarbeiterQST löscht
        /// </summary>
        /// <param name="pContextMandantLohn">DB-ContextMandantLohn Objekt</param>
        /// <param name="pMitarbeiterQST">pMitarbeiterQST Entität</param>
        public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            // An empty result means deleted or skipped (null input or non-positive keys); a
            // non-empty result is the resource message for rows still used by payroll.
            string _Meldung = string.Empty;

            try
            {
                if (pContextMandantLohn is not null && pMitarbeiterQST is not null)
                {
                    var _MandantDatabase = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pMitarbeiterQST.AMAMIMitarbeiterID > 0 && pMitarbeiterQST.AMAMQQSTID > 0)
                    {
                        // Counts payroll rows that point at this exact employee and QST ID pair;
                        // any such reference blocks the delete.
                        int _Anzahl = _MandantDatabase.Count<AMAMOLOLohndatenMitarbeiter>(one => one.AMAMIMitarbeiterID == pMitarbeiterQST.AMAMIMitarbeiterID && one.AMAMQQSTID == pMitarbeiterQST.AMAMQQSTID);

                        // The two checks exclude each other: a count above zero sets the message
                        // and nothing is deleted.
                        if (_Anzahl > 0)
                        {
                            _Meldung = AOResource.VAL_Mitarbeiter_QSTAngaben_InLohnabrechnnung_loeschen;
                        }

                        if (_Anzahl == 0)
                        {
                            // The navigations are cleared so only the row itself is deleted. They
                            // are not restored afterwards, so the caller's object stays without
                            // them.
                            pMitarbeiterQST.Mitarbeiter = null;
                            pMitarbeiterQST.ListMitarbeiterQSTKind = null;
                            //jetzt wird der Eintrag geloescht 
                            AMADBLOMitarbeiterQSTKind.Loeschen(pContextMandantLohn, pMitarbeiterQST);

                            // Child rows are deleted first through AMADBLOMitarbeiterQSTKind, then
                            // the QST row itself, in that order.
                            _MandantDatabase.Delete(pMitarbeiterQST);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw ex;
            }

            return _Meldung;
        }
    }
}
