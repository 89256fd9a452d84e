/*
 * Static data-access helpers for the AMAMOLOQSTKorrektur rows of an AOMandantLohnContextCore:
 * counting, loading single rows and lists, summing Alt and Neu amounts over period ranges,
 * inserting, updating, linking rows to a Lohnabrechnung or unlinking them, and deleting. Row
 * queries use AsNoTracking, so returned entities are detached, and each write goes through a new
 * AOMandantRepositoryCore built on the caller's context. A row counts as linked when AMAKJJahr,
 * AMAAPPeriodeID and AMALKLaufNr are all set. Most sums only include linked rows, and an
 * AMAQKKorrekturErstellTyp of 10 separates rows that some methods include and others exclude.
 * Several readers open a separate AOSystemContextCore to fill QSTKantonNeu and QSTKantonAlt from
 * the stored Kanton codes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Stateless: every member is static and takes the context as its first argument, so the caller
    /// owns the context's lifetime and any transaction around it.
    /// </summary>
    public class AMADBLOQSTKorrektur
    {
        /// <summary>
        /// Counts the rows of one AMAQKKorrekturJahr whose Kanton code matches pQSTKantonCD on
        /// either the Neu or the Alt side. A row with the same code on both sides is counted once,
        /// because the OR is evaluated per row.
        /// </summary>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pQSTKantonCD)
        {
            var defaultReturnValue = 0;

            try
            {
                // When the context is null, pJahr is zero or negative, or the Kanton code is null
                // or empty, no query runs and 0 is returned.
                if (pContextMandantLohn != null && pJahr > 0 && !string.IsNullOrEmpty(pQSTKantonCD))
                {
                    // The projection to the key column before Count does not change the result; it
                    // only narrows what the query selects.
                    defaultReturnValue = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking()
                        .Where(whereKlausel => whereKlausel.AMAQKKorrekturJahr == pJahr && (whereKlausel.AMAAQQSTKantonCDNeu == pQSTKantonCD || whereKlausel.AMAAQQSTKantonCDAlt == pQSTKantonCD))
                        .Select(_qstKorrektur => _qstKorrektur.AMAQKKorrekturID).Count();
                }
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception's text, which for database errors
                // is usually the provider message rather than a wrapper. The exception is then
                // passed on to the caller, so nothing is swallowed here.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            return defaultReturnValue;
        }

        /// <summary>
        /// Counts the unlinked rows for one Mitarbeiter, AMAQKKorrekturJahr and
        /// AMAQKKorrekturPeriodeID. A row that already carries any of AMAKJJahr, AMAAPPeriodeID or
        /// AMALKLaufNr is not counted. A null context gives 0.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pKorrekturJahr, int pKorrekturPeriodeID)
        {
            int retVal = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // All three link columns must be null together. A row with only some of them
                    // set is also left out, because each column is tested separately.
                    retVal = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereKlausel => whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID && whereKlausel.AMAQKKorrekturJahr == pKorrekturJahr && whereKlausel.AMAQKKorrekturPeriodeID == pKorrekturPeriodeID && whereKlausel.AMAKJJahr == null && whereKlausel.AMAAPPeriodeID == null && whereKlausel.AMALKLaufNr == null).Select(_qstKorrektur => _qstKorrektur.AMAQKKorrekturID).Count();
                }

                return retVal;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Counts rows for one Mitarbeiter and correction period that are linked to the given
        /// AMAKJJahr and AMAAPPeriodeID. AMALKLaufNr is not filtered, so rows from several runs of
        /// the same period add up: two matching rows with LaufNr 1 and 2 give 2.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pKorrekturJahr, int pKorrekturPeriodeID, int pJahr, int pPeriodeID)
        {
            int retVal = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    retVal = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereKlausel => whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID && whereKlausel.AMAQKKorrekturJahr == pKorrekturJahr && whereKlausel.AMAQKKorrekturPeriodeID == pKorrekturPeriodeID && whereKlausel.AMAKJJahr == pJahr && whereKlausel.AMAAPPeriodeID == pPeriodeID).Select(_qstKorrektur => _qstKorrektur.AMAQKKorrekturID).Count();
                }

                return retVal;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Reloads a row by the AMAQKKorrekturID of pQSTKorrektur, together with its detail list,
        /// and fills both Kanton objects. pQSTKorrektur must not be null, because its key is read
        /// while the query is built. Returns null when the context is null or no row has that key.
        /// </summary>
        public static AMAMOLOQSTKorrektur SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrektur pQSTKorrektur)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The key is unique, so OrderByDescending followed by FirstOrDefault yields
                    // either that single row or null.
                    AMAMOLOQSTKorrektur retValQSTKorrektur = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(w => w.AMAQKKorrekturID == pQSTKorrektur.AMAQKKorrekturID).Include(i => i.ListQSTKorrekturenDetail).OrderByDescending(o => o.AMAQKKorrekturID).FirstOrDefault();

                    using AOSystemContextCore systemContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                    // The system context is opened before the null check, so it is opened even
                    // when no row was found. The using declaration disposes it when the method
                    // returns.
                    AOSystemContextCore.CheckDbConnectionOpen(systemContext);

                    if (retValQSTKorrektur != null)
                    {
                        // Each side is looked up only when its code is set. When the lookup in the
                        // user's language (GLBenutzerKonfigurationen.Sprache) returns null, the
                        // Kanton property stays unset.
                        if (retValQSTKorrektur.AMAAQQSTKantonCDNeu != null)
                        {
                            ASYMOKantone kantonNeu = ASYDBKantone.SelectOneFromListOrDB(systemContext, new ASYMOKantone { ASYKAKantonCode = retValQSTKorrektur.AMAAQQSTKantonCDNeu }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                            if (kantonNeu != null)
                            {
                                // The DeepClone result is stored instead of the instance that
                                // SelectOneFromListOrDB returned, so later edits to this row's
                                // Kanton object stay with the row.
                                retValQSTKorrektur.QSTKantonNeu = kantonNeu.DeepClone<ASYMOKantone>();
                            }
                        }

                        if (retValQSTKorrektur.AMAAQQSTKantonCDAlt != null)
                        {
                            ASYMOKantone kantonAlt = ASYDBKantone.SelectOneFromListOrDB(systemContext, new ASYMOKantone { ASYKAKantonCode = retValQSTKorrektur.AMAAQQSTKantonCDAlt }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                            if (kantonAlt != null)
                            {
                                retValQSTKorrektur.QSTKantonAlt = kantonAlt.DeepClone<ASYMOKantone>();
                            }
                        }
                    }

                    return retValQSTKorrektur;
                }

                return null;
            }
            catch (Exception ex)
            {
                // This overload, like the other row loaders and writers, passes an extra true flag
                // to AALGlobalLog.Write. The sum and count methods call Write without it.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Loads the newest row (highest AMAQKKorrekturID) for one Mitarbeiter and correction
        /// period among rows whose AMAQKKorrekturJahr, AMAAPPeriodeID and AMALKLaufNr are all set.
        /// The detail list is included and both Kanton objects are filled. Returns null when the
        /// context is null or nothing matches.
        /// </summary>
        public static AMAMOLOQSTKorrektur SelectOne(AOMandantLohnContextCore pContextMandantLohn, int pKorrekturJahr, int pKorrekturPeriodeID, int pMitarbeiterID)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    // The null tests are on AMAQKKorrekturJahr, AMAAPPeriodeID and AMALKLaufNr,
                    // not on AMAKJJahr. If several rows match, OrderByDescending on the key picks
                    // the one created last by Insert's max-plus-one numbering.
                    AMAMOLOQSTKorrektur retValQSTKorrektur = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(w => w.AMAQKKorrekturJahr == pKorrekturJahr && w.AMAQKKorrekturPeriodeID == pKorrekturPeriodeID && w.AMAMIMitarbeiterID == pMitarbeiterID && w.AMAQKKorrekturJahr != null && w.AMAAPPeriodeID != null && w.AMALKLaufNr != null).Include(i => i.ListQSTKorrekturenDetail).OrderByDescending(o => o.AMAQKKorrekturID).FirstOrDefault();

                    // Unlike the key-based overload, the system context here is opened only after
                    // a row has been found.
                    if (retValQSTKorrektur != null)
                    {
                        using AOSystemContextCore systemContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                        AOSystemContextCore.CheckDbConnectionOpen(systemContext);

                        if (retValQSTKorrektur.AMAAQQSTKantonCDNeu != null)
                        {
                            ASYMOKantone kantonNeu = ASYDBKantone.SelectOneFromListOrDB(systemContext, new ASYMOKantone { ASYKAKantonCode = retValQSTKorrektur.AMAAQQSTKantonCDNeu }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                            if (kantonNeu != null)
                            {
                                retValQSTKorrektur.QSTKantonNeu = kantonNeu.DeepClone<ASYMOKantone>();
                            }
                        }

                        if (retValQSTKorrektur.AMAAQQSTKantonCDAlt != null)
                        {
                            ASYMOKantone kantonAlt = ASYDBKantone.SelectOneFromListOrDB(systemContext, new ASYMOKantone { ASYKAKantonCode = retValQSTKorrektur.AMAAQQSTKantonCDAlt }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                            if (kantonAlt != null)
                            {
                                retValQSTKorrektur.QSTKantonAlt = kantonAlt.DeepClone<ASYMOKantone>();
                            }
                        }

                        return retValQSTKorrektur;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Builds five sums for one Mitarbeiter, Kanton and QST code over the linked rows of
        /// AMAQKKorrekturJahr pJahr whose AMAQKKorrekturPeriodeID lies in the inclusive range
        /// pVonPeriodeID to pBisPeriodeID. Each sum is a separate query, and each `?? 0` turns a
        /// null sum into 0.
        /// </summary>
        public static AALStrukQSTSummenKorrekturenOUT SumQSTKorrekturen(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pKantonCD, string pQSTCode, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID)
        {
            AALStrukQSTSummenKorrekturenOUT qStSummenKorrekturenOut = new AALStrukQSTSummenKorrekturenOUT();

            try
            {
                // When the context is null or pMitarbeiterID is zero or negative, the freshly
                // created result object is returned with its default values and no query runs.
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // The Lohn sums exclude rows with AMAQKKorrekturErstellTyp 10, while the three
                    // Betrag sums below include them. With a range of 1 to 3, rows in periods 1, 2
                    // and 3 are counted and a row in period 4 is not.
                    qStSummenKorrekturenOut.QSTLohnNeu = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAQKQSTCodeNeu == pQSTCode && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp != 10).Sum(s => s.AMAQKQSTLohnNeu) ?? 0;
                    // The Alt side matches the Alt Kanton and Alt QST code columns. A row whose
                    // Kanton changed from A to B adds its Lohn to QSTLohnAlt only when the call is
                    // for A, and to QSTLohnNeu only when the call is for B.
                    qStSummenKorrekturenOut.QSTLohnAlt = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAQKQSTCodeAlt == pQSTCode && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp != 10).Sum(s => s.AMAQKQSTLohnAlt) ?? 0;
                    // Same period and link filter as above, but with no AMAQKKorrekturErstellTyp
                    // condition, so every type of row contributes to the Betrag sums.
                    qStSummenKorrekturenOut.QSTBetragNeu = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAQKQSTCodeNeu == pQSTCode && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKQSTBetragNeu) ?? 0;
                    qStSummenKorrekturenOut.QSTBetragAlt = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAQKQSTCodeAlt == pQSTCode && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKQSTBetragAlt) ?? 0;
                    // The stored AMAQKQSTBetragDifferenz is summed directly rather than computed
                    // from the two sums above, and it is selected on the Alt Kanton and Alt QST
                    // code. A row is therefore counted under its old Kanton.
                    qStSummenKorrekturenOut.QSTBetragDifferenz = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAQKQSTCodeAlt == pQSTCode && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKQSTBetragDifferenz) ?? 0;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            // The result object is returned even when the guard skipped all queries, so callers
            // never receive null from this method.
            return qStSummenKorrekturenOut;
        }

        /// <summary>
        /// Returns the sum of AMAQKQSTLohnNeu minus the sum of AMAQKQSTLohnAlt for one Mitarbeiter
        /// and Kanton over the linked rows in a correction-period range, without rows of
        /// AMAQKKorrekturErstellTyp 10. There is no QST code filter. Example: Neu rows for the
        /// Kanton sum to 5000 and Alt rows to 4800, which gives 200.
        /// </summary>
        public static decimal DiffLohn(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pKantonCD, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, int pLohnartNr)
        {
            // returnValue stays null when the guard fails, and the final `?? 0` then reports 0.
            decimal? returnValue = null;

            decimal? lohnAlt = 0;
            decimal? lohnNeu = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // The Alt and Neu sums select rows by different Kanton columns. A row moved
                    // from Kanton A (Lohn 4000) to Kanton B (Lohn 4200) gives -4000 when called
                    // for A and +4200 when called for B.
                    lohnAlt = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp != 10).Sum(s => s.AMAQKQSTLohnAlt);
                    lohnNeu = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp != 10).Sum(s => s.AMAQKQSTLohnNeu);

                    // GetValueOrDefault treats a null sum as 0, so an empty side does not null the
                    // difference.
                    returnValue = lohnNeu.GetValueOrDefault() - lohnAlt.GetValueOrDefault();
                }

                return returnValue ?? 0;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Returns Neu minus Alt Lohn for one Mitarbeiter and Kanton, but only over rows with
        /// AMAQKKorrekturErstellTyp 10. It filters on the link columns AMAKJJahr and a single
        /// AMAAPPeriodeID, not on the correction year and period.
        /// </summary>
        public static decimal DiffLohnNachzahlung(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pKantonCD, int pPeriodeID, int pMitarbeiterID)
        {
            decimal? returnValue = null;

            decimal? lohnAlt = 0;
            decimal? lohnNeu = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Only rows linked to the period pPeriodeID of year pJahr count, whatever
                    // their AMAQKKorrekturPeriodeID. A row with correction period 2 linked to
                    // period 5 is found by pPeriodeID 5.
                    lohnAlt = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAKJJahr == pJahr && whereClause.AMAAPPeriodeID == pPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp == 10).Sum(s => s.AMAQKQSTLohnAlt);
                    lohnNeu = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAKJJahr == pJahr && whereClause.AMAAPPeriodeID == pPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp == 10).Sum(s => s.AMAQKQSTLohnNeu);

                    returnValue = lohnNeu.GetValueOrDefault() - lohnAlt.GetValueOrDefault();
                }

                return returnValue ?? 0;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Returns the sum of AMAQKQSTBetragNeu minus the sum of AMAQKQSTBetragAlt over the same
        /// rows DiffLohn uses: linked, correction-period range, Kanton matched per side,
        /// AMAQKKorrekturErstellTyp 10 excluded. The variables named lohnAlt and lohnNeu hold
        /// Betrag sums here.
        /// </summary>
        public static decimal DiffBetrag(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pKantonCD, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID)
        {
            decimal? returnValue = null;

            decimal? lohnAlt = 0;
            decimal? lohnNeu = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Example: Betrag Alt 300 and Betrag Neu 250 for the Kanton give -50, because
                    // this method subtracts Alt from Neu.
                    lohnAlt = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp != 10).Sum(s => s.AMAQKQSTBetragAlt);
                    lohnNeu = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp != 10).Sum(s => s.AMAQKQSTBetragNeu);

                    returnValue = lohnNeu.GetValueOrDefault() - lohnAlt.GetValueOrDefault();
                }

                return returnValue ?? 0;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Differs from DiffBetrag in two ways. The period range applies to the link columns
        /// AMAKJJahr and AMAAPPeriodeID instead of the correction year and period, and the result
        /// is Alt minus Neu, so the sign is reversed.
        /// </summary>
        public static decimal DiffBetragNEU(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pKantonCD, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID)
        {
            decimal? returnValue = null;

            decimal? lohnAlt = 0;
            decimal? lohnNeu = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // The AMAKJJahr and AMAAPPeriodeID not-null tests are implied by the equality
                    // and range tests that follow, but are kept alongside the AMALKLaufNr test.
                    lohnAlt = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAKJJahr == pJahr && whereClause.AMAAPPeriodeID >= pVonPeriodeID && whereClause.AMAAPPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp != 10).Sum(s => s.AMAQKQSTBetragAlt);
                    lohnNeu = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAKJJahr == pJahr && whereClause.AMAAPPeriodeID >= pVonPeriodeID && whereClause.AMAAPPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp != 10).Sum(s => s.AMAQKQSTBetragNeu);

                    // With Alt 300 and Neu 250 this returns 50, while DiffBetrag over the same
                    // rows would return -50.
                    returnValue = lohnAlt.GetValueOrDefault() - lohnNeu.GetValueOrDefault();
                }

                return returnValue ?? 0;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Same link-period selection and Alt-minus-Neu sign as DiffBetragNEU, but restricted to
        /// rows with AMAQKKorrekturErstellTyp 10. Together the two methods split the rows of a
        /// link-period range between them.
        /// </summary>
        public static decimal DiffBetragNachzahlung(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pKantonCD, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID)
        {
            decimal? returnValue = null;

            decimal? lohnAlt = 0;
            decimal? lohnNeu = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // No other condition separates the rows of this method from those of
                    // DiffBetragNEU; only the equality to 10 versus inequality to 10 differs.
                    lohnAlt = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAKJJahr == pJahr && whereClause.AMAAPPeriodeID >= pVonPeriodeID && whereClause.AMAAPPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp == 10).Sum(s => s.AMAQKQSTBetragAlt);
                    lohnNeu = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAKJJahr == pJahr && whereClause.AMAAPPeriodeID >= pVonPeriodeID && whereClause.AMAAPPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAQKKorrekturErstellTyp == 10).Sum(s => s.AMAQKQSTBetragNeu);

                    returnValue = lohnAlt.GetValueOrDefault() - lohnNeu.GetValueOrDefault();
                }

                return returnValue ?? 0;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Sums nine detail amounts for one Mitarbeiter over the linked rows of a correction year
        /// and correction-period range whose Alt Kanton equals pKantonCD. No
        /// AMAQKKorrekturErstellTyp filter applies, so every type of row contributes. Returns the
        /// empty struct when the context is null or pMitarbeiterID is not positive.
        /// </summary>
        public static AALStrukQSTKorrekturQSTDetailBetraege GetQSTDetailBetraegeALT(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pKantonCD, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID)
        {
            AALStrukQSTKorrekturQSTDetailBetraege detailBetraege = new AALStrukQSTKorrekturQSTDetailBetraege();

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Apart from the working-days field, the summed columns have no Alt or Neu
                    // suffix. A row whose Kanton did not change therefore adds the same amounts to
                    // both the ALT and the NEU result for that Kanton.
                    detailBetraege.Kirchensteuer = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKKirchensteuer);
                    detailBetraege.Abgangsentschaedigung = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKAbgangsentschaedigung);
                    detailBetraege.UnregelmaessigeLeistungen = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKUnregelmaessigeLeistung);
                    detailBetraege.BeteiligungsRechte = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKBeteiligungsrechte);
                    detailBetraege.VerwaltungsratsEntschaedigungen = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKVerwaltungsratEntschaedigung);
                    detailBetraege.FAKFamilienzulage = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKFAKFamilienzulage);
                    detailBetraege.EffektiveSpesen = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKEffektiveSpesen);
                    detailBetraege.PauschalSpesen = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKPauschalSpesen);
                    // The only field that switches columns between the ALT and NEU variants: the
                    // Alt working-days column here, the Neu column in GetQSTDetailBetraegeNEU.
                    detailBetraege.AnzahlEffArbeitstage = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDAlt == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKQSTAnzahlEffArbeitstageAlt);
                }

                return detailBetraege;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Mirrors GetQSTDetailBetraegeALT, except that rows are selected by their Neu Kanton and
        /// the working days come from the Neu column. The other eight sums read the same columns.
        /// </summary>
        public static AALStrukQSTKorrekturQSTDetailBetraege GetQSTDetailBetraegeNEU(AOMandantLohnContextCore pContextMandantLohn, int pJahr, string pKantonCD, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID)
        {
            AALStrukQSTKorrekturQSTDetailBetraege detailBetraege = new AALStrukQSTKorrekturQSTDetailBetraege();

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Each of the nine sums is a separate database query over the same filter, so
                    // one call sends nine queries.
                    detailBetraege.Kirchensteuer = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKKirchensteuer);
                    detailBetraege.Abgangsentschaedigung = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKAbgangsentschaedigung);
                    detailBetraege.UnregelmaessigeLeistungen = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKUnregelmaessigeLeistung);
                    detailBetraege.BeteiligungsRechte = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKBeteiligungsrechte);
                    detailBetraege.VerwaltungsratsEntschaedigungen = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKVerwaltungsratEntschaedigung);
                    detailBetraege.FAKFamilienzulage = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKFAKFamilienzulage);
                    detailBetraege.EffektiveSpesen = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKEffektiveSpesen);
                    detailBetraege.PauschalSpesen = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKPauschalSpesen);
                    // Summed from AMAQKQSTAnzahlEffArbeitstageNeu, so a Kanton change makes the
                    // days count toward the new Kanton here and toward the old one in the ALT
                    // variant.
                    detailBetraege.AnzahlEffArbeitstage = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(whereClause => whereClause.AMAKJJahr != null && whereClause.AMAAPPeriodeID != null && whereClause.AMALKLaufNr != null && whereClause.AMAQKKorrekturJahr == pJahr && whereClause.AMAQKKorrekturPeriodeID >= pVonPeriodeID && whereClause.AMAQKKorrekturPeriodeID <= pBisPeriodeID && whereClause.AMAAQQSTKantonCDNeu == pKantonCD && whereClause.AMAMIMitarbeiterID == pMitarbeiterID).Sum(s => s.AMAQKQSTAnzahlEffArbeitstageNeu);
                }

                return detailBetraege;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Returns every AMAMOLOQSTKorrektur row untracked, without includes and without Kanton
        /// lookups. Returns an empty collection when the context is null or the table does not
        /// exist.
        /// </summary>
        public static ObservableCollection<AMAMOLOQSTKorrektur> SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOQSTKorrektur> retValQSTKorrektur = new ObservableCollection<AMAMOLOQSTKorrektur>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The TableExist check lets this run against a database that lacks the table,
                    // returning an empty collection instead of failing the query.
                    if (repository.TableExist<AMAMOLOQSTKorrektur>())
                    {
                        retValQSTKorrektur = new ObservableCollection<AMAMOLOQSTKorrektur>(pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().ToList());
                    }
                }

                return retValQSTKorrektur;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Loads rows for display, including Mitarbeiter and details, and fills both Kanton objects
        /// on each row. pAnsichtfilter 1 selects unlinked rows, 2 selects rows linked to calendar
        /// year pKalenderjahr, and any other value selects every row.
        /// </summary>
        public static ObservableCollection<AMAMOLOQSTKorrektur> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pAnsichtfilter, int pKalenderjahr)
        {
            ObservableCollection<AMAMOLOQSTKorrektur> retValQSTKorrektur = new ObservableCollection<AMAMOLOQSTKorrektur>();

            // Starts empty, so filter 2 with a pKalenderjahr of zero or less returns an empty
            // collection rather than all rows.
            IEnumerable<AMAMOLOQSTKorrektur> selItems = Enumerable.Empty<AMAMOLOQSTKorrektur>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    using AOSystemContextCore systemContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                    AOSystemContextCore.CheckDbConnectionOpen(systemContext);

                    if (pAnsichtfilter == 1)
                    {
                        // ToList runs the query first, then OrderBy sorts in memory by
                        // AMAMIMitarbeiterID. The sort is stable, so rows of the same Mitarbeiter
                        // keep the order in which the database returned them.
                        selItems = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(w => w.AMAKJJahr == null && w.AMAAPPeriodeID == null && w.AMALKLaufNr == null).Include(i => i.Mitarbeiter).Include(i => i.ListQSTKorrekturenDetail).ToList().OrderBy(o => o.AMAMIMitarbeiterID);
                    }
                    else if (pAnsichtfilter == 2)
                    {
                        if (pKalenderjahr > 0)
                        {
                            // Filters on the link column AMAKJJahr, so only rows already linked to
                            // a Lohnabrechnung of that year appear; unlinked rows never match.
                            selItems = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(w => w.AMAKJJahr == pKalenderjahr).Include(i => i.Mitarbeiter).Include(i => i.ListQSTKorrekturenDetail).ToList().OrderBy(o => o.AMAMIMitarbeiterID);
                        }
                    }
                    else
                    {
                        selItems = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Include(i => i.Mitarbeiter).Include(i => i.ListQSTKorrekturenDetail).ToList().OrderBy(o => o.AMAMIMitarbeiterID);
                    }

                    retValQSTKorrektur.Clear();

                    // Each row triggers up to two Kanton lookups through the shared system
                    // context, which stays open until the method returns.
                    foreach (AMAMOLOQSTKorrektur qstKorrektur in selItems)
                    {
                        if (qstKorrektur.AMAAQQSTKantonCDNeu != null)
                        {
                            ASYMOKantone kantonNeu = ASYDBKantone.SelectOneFromListOrDB(systemContext, new ASYMOKantone { ASYKAKantonCode = qstKorrektur.AMAAQQSTKantonCDNeu }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                            if (kantonNeu != null)
                            {
                                qstKorrektur.QSTKantonNeu = kantonNeu.DeepClone<ASYMOKantone>();
                            }
                        }

                        if (qstKorrektur.AMAAQQSTKantonCDAlt != null)
                        {
                            ASYMOKantone kantonAlt = ASYDBKantone.SelectOneFromListOrDB(systemContext, new ASYMOKantone { ASYKAKantonCode = qstKorrektur.AMAAQQSTKantonCDAlt }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                            if (kantonAlt != null)
                            {
                                qstKorrektur.QSTKantonAlt = kantonAlt.DeepClone<ASYMOKantone>();
                            }
                        }

                        retValQSTKorrektur.Add(qstKorrektur);
                    }
                }

                return retValQSTKorrektur;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the rows linked to exactly one Lohnabrechnung, identified by AMAKJJahr,
        /// AMAAPPeriodeID, AMALKLaufNr and Mitarbeiter, including rows of AMAQKKorrekturErstellTyp
        /// 10. Ordered by AMAQKKorrekturJahr, then by key. Details and Kanton objects are not
        /// loaded.
        /// </summary>
        public static ObservableCollection<AMAMOLOQSTKorrektur> SelectAllEinerLohnabrechnung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            ObservableCollection<AMAMOLOQSTKorrektur> retValQSTKorrektur = new ObservableCollection<AMAMOLOQSTKorrektur>();

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    using AOSystemContextCore systemContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                    AOSystemContextCore.CheckDbConnectionOpen(systemContext);

                    // Matching on the exact link values means unlinked rows (null link columns)
                    // never appear here.
                    IEnumerable<AMAMOLOQSTKorrektur> selItems = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(w => w.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && w.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && w.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && w.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID).ToList().OrderBy(o => o.AMAQKKorrekturJahr).ThenBy(o => o.AMAQKKorrekturID);

                    retValQSTKorrektur.Clear();

                    foreach (AMAMOLOQSTKorrektur qstKorrektur in selItems)
                    {
                        retValQSTKorrektur.Add(qstKorrektur);
                    }
                }

                return retValQSTKorrektur;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Wraps the rows of one Lohnabrechnung, without those of AMAQKKorrekturErstellTyp 10, in
        /// AALStrukQSTKorrektur entries, ordered by AMAQKKorrekturJahr and key. Returns an empty
        /// list when any argument is null.
        /// </summary>
        public static List<AALStrukQSTKorrektur> SelectAllQSTKorrekturenEinerLohnabrechnung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            List<AALStrukQSTKorrektur> retValStrukQSTKorrektur = new List<AALStrukQSTKorrektur>();

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null && pMitarbeiter != null)
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    using AOSystemContextCore systemContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                    AOSystemContextCore.CheckDbConnectionOpen(systemContext);

                    IEnumerable<AMAMOLOQSTKorrektur> selItems = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(w => w.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && w.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && w.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && w.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && w.AMAQKKorrekturErstellTyp != 10).ToList().OrderBy(o => o.AMAQKKorrekturJahr).ThenBy(o => o.AMAQKKorrekturID);

                    retValStrukQSTKorrektur.Clear();

                    foreach (AMAMOLOQSTKorrektur qstKorrektur in selItems)
                    {
                        AALStrukQSTKorrektur strukQSTKorrektur = new AALStrukQSTKorrektur();

                        // Every entry starts selected, and its Mitarbeiter is the pMitarbeiter
                        // passed in rather than one loaded from the row.
                        strukQSTKorrektur.Selektiert = true;
                        strukQSTKorrektur.QSTKorrekturID = qstKorrektur.AMAQKKorrekturID;
                        strukQSTKorrektur.Mitarbeiter = pMitarbeiter;
                        strukQSTKorrektur.QSTKorrektur = qstKorrektur;

                        retValStrukQSTKorrektur.Add(strukQSTKorrektur);
                    }
                }

                return retValStrukQSTKorrektur;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the rows of one Mitarbeiter linked to a year and period across all runs
        /// (AMALKLaufNr is not filtered), with their details, ordered by AMALKLaufNr and then
        /// AMAQKKorrekturPeriodeID.
        /// </summary>
        public static ObservableCollection<AMAMOLOQSTKorrektur> SelectAllEinerPeriodeUndMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            ObservableCollection<AMAMOLOQSTKorrektur> retValQSTKorrektur = new ObservableCollection<AMAMOLOQSTKorrektur>();

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    using AOSystemContextCore systemContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                    AOSystemContextCore.CheckDbConnectionOpen(systemContext);

                    IEnumerable<AMAMOLOQSTKorrektur> selItems = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(w => w.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && w.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && w.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID).Include(i => i.ListQSTKorrekturenDetail).ToList().OrderBy(o => o.AMALKLaufNr).ThenBy(o => o.AMAQKKorrekturPeriodeID);

                    retValQSTKorrektur.Clear();

                    foreach (AMAMOLOQSTKorrektur qstKorrektur in selItems)
                    {
                        retValQSTKorrektur.Add(qstKorrektur);
                    }
                }

                return retValQSTKorrektur;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the rows linked to one run (year, period, AMALKLaufNr) for all Mitarbeiter,
        /// ordered by AMAMIMitarbeiterID. Used by UpdateBeziehungZuLohnlauf to find the rows to
        /// relink.
        /// </summary>
        public static ObservableCollection<AMAMOLOQSTKorrektur> SelectAllEinesLohnlaufes(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            ObservableCollection<AMAMOLOQSTKorrektur> retValQSTKorrektur = new ObservableCollection<AMAMOLOQSTKorrektur>();

            try
            {
                if (pContextMandantLohn != null && pLohndatenKopf != null)
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    using AOSystemContextCore systemContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                    AOSystemContextCore.CheckDbConnectionOpen(systemContext);

                    IEnumerable<AMAMOLOQSTKorrektur> selItems = pContextMandantLohn.AMAMOLOQSTKorrektur.AsNoTracking().Where(w => w.AMAKJJahr == pLohndatenKopf.AMAKJJahr && w.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && w.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr).ToList().OrderBy(o => o.AMAMIMitarbeiterID);

                    retValQSTKorrektur.Clear();

                    foreach (AMAMOLOQSTKorrektur qstKorrektur in selItems)
                    {
                        retValQSTKorrektur.Add(qstKorrektur);
                    }
                }

                return retValQSTKorrektur;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Writes changes of an existing row through the repository. Nothing happens when the
        /// context or entity is null or when AMAQKKorrekturID is not positive. A row without an ID
        /// is not inserted here; InsertOderUpdate or Insert handles new rows.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrektur pQSTKorrektur, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pQSTKorrektur != null)
            {
                try
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pQSTKorrektur.AMAQKKorrekturID > 0)
                    {
                        // When the caller's object has no creator, the creator name and date are
                        // copied from the stored row so the update does not blank them. This
                        // reload goes through SelectOne, which also opens the system context for
                        // the Kanton lookups.
                        if (string.IsNullOrEmpty(pQSTKorrektur.AHIErsteller))
                        {
                            AMAMOLOQSTKorrektur retValQSTKorrektur = SelectOne(pContextMandantLohn, pQSTKorrektur);

                            if (retValQSTKorrektur != null)
                            {
                                pQSTKorrektur.AHIErsteller = retValQSTKorrektur.AHIErsteller;
                                pQSTKorrektur.AHIErstellDatum = retValQSTKorrektur.AHIErstellDatum;
                            }
                        }

                        // Migration calls keep the change fields they bring; every other call
                        // stamps the current changer and date.
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie historieTable = ADBHistorie.SetHistorieForUpdate();
                            // If SetHistorieForUpdate returns null, the change fields keep
                            // whatever values the caller's object already had.
                            if (historieTable != null)
                            {
                                pQSTKorrektur.AHIAenderer = historieTable.AHIAenderer;
                                pQSTKorrektur.AHIAenderungsDatum = historieTable.AHIAenderungsDatum;
                            }
                        }

                        repository.Update(pQSTKorrektur);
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
        /// Sets the three link columns to the Lohnabrechnung's AMAKJJahr, AMAAPPeriodeID and
        /// AMALKLaufNr, or sets all three to null when UpdateBeziehungToNull is true, then saves
        /// the row. The row's Mitarbeiter ID is not changed. pLohndatenMitarbeiter must be non-null
        /// even when clearing, or nothing is done.
        /// </summary>
        public static void UpdateBeziehungZuLohnabrechnung(AOMandantLohnContextCore pContextMandantLohn, bool UpdateBeziehungToNull, AMAMOLOQSTKorrektur pQSTKorrektur, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            if (pContextMandantLohn != null && pQSTKorrektur != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (UpdateBeziehungToNull)
                    {
                        pQSTKorrektur.AMAKJJahr = null;
                        pQSTKorrektur.AMAAPPeriodeID = null;
                        pQSTKorrektur.AMALKLaufNr = null;
                    }
                    else
                    {
                        pQSTKorrektur.AMAKJJahr = pLohndatenMitarbeiter.AMAKJJahr;
                        pQSTKorrektur.AMAAPPeriodeID = pLohndatenMitarbeiter.AMAAPPeriodeID;
                        pQSTKorrektur.AMALKLaufNr = pLohndatenMitarbeiter.AMALKLaufNr;
                    }

                    // Unlike Update, the creator fields are always copied from the stored row
                    // here, overwriting any values on the caller's object whenever the row exists.
                    AMAMOLOQSTKorrektur retValQSTKorrektur = SelectOne(pContextMandantLohn, pQSTKorrektur);

                    if (retValQSTKorrektur != null)
                    {
                        pQSTKorrektur.AHIErsteller = retValQSTKorrektur.AHIErsteller;
                        pQSTKorrektur.AHIErstellDatum = retValQSTKorrektur.AHIErstellDatum;
                    }

                    ADBHistorie historieTable = ADBHistorie.SetHistorieForUpdate();
                    if (historieTable != null)
                    {
                        pQSTKorrektur.AHIAenderer = historieTable.AHIAenderer;
                        pQSTKorrektur.AHIAenderungsDatum = historieTable.AHIAenderungsDatum;
                    }

                    // The navigation references are cleared on the caller's object before saving,
                    // so repository.Update receives the row without its related objects. The
                    // caller's object keeps these nulls afterwards.
                    pQSTKorrektur.LohndatenMitarbeiter = null;
                    pQSTKorrektur.Mitarbeiter = null;

                    repository.Update(pQSTKorrektur);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Links or unlinks every row of one Lohnabrechnung by calling the single-row overload. The
        /// rows are found by their current link values, so with UpdateBeziehungToNull false they
        /// receive the same values again and only their change fields are refreshed.
        /// </summary>
        public static void UpdateBeziehungZuLohnabrechnung(AOMandantLohnContextCore pContextMandantLohn, bool UpdateBeziehungToNull, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The rows are copied into a List before the loop, so each save inside the
                    // loop does not affect the collection being iterated.
                    List<AMAMOLOQSTKorrektur> qstKorrekturen = new List<AMAMOLOQSTKorrektur>(SelectAllEinerLohnabrechnung(pContextMandantLohn, pLohndatenMitarbeiter));

                    if (qstKorrekturen != null)
                    {
                        foreach (AMAMOLOQSTKorrektur item in qstKorrekturen)
                        {
                            // Rows of AMAQKKorrekturErstellTyp 10 are skipped and stay linked. The
                            // Loeschen overloads for a Lohnlauf or Lohnabrechnung delete exactly
                            // those rows.
                            if (item.AMAQKKorrekturErstellTyp != 10)
                            {
                                UpdateBeziehungZuLohnabrechnung(pContextMandantLohn, UpdateBeziehungToNull, item, pLohndatenMitarbeiter);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Links or unlinks the rows of a whole run, for all Mitarbeiter, by calling the single-row
        /// overload for each row except those of AMAQKKorrekturErstellTyp 10.
        /// </summary>
        public static void UpdateBeziehungZuLohnlauf(AOMandantLohnContextCore pContextMandantLohn, bool UpdateBeziehungToNull, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            if (pContextMandantLohn != null && pLohndatenKopf != null)
            {
                try
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    List<AMAMOLOQSTKorrektur> qstKorrekturen = new List<AMAMOLOQSTKorrektur>(SelectAllEinesLohnlaufes(pContextMandantLohn, pLohndatenKopf));

                    if (qstKorrekturen != null)
                    {
                        foreach (AMAMOLOQSTKorrektur item in qstKorrekturen)
                        {
                            // A temporary AMAMOLOLohndatenMitarbeiter only carries the key values
                            // the single-row overload reads. A row without a Mitarbeiter ID gets
                            // 0, which that overload does not check.
                            AMAMOLOLohndatenMitarbeiter mitarbeiter = new AMAMOLOLohndatenMitarbeiter
                            {
                                AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                                AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                                AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                                AMAMIMitarbeiterID = item.AMAMIMitarbeiterID ?? 0
                            };

                            if (item.AMAQKKorrekturErstellTyp != 10)
                            {
                                UpdateBeziehungZuLohnabrechnung(pContextMandantLohn, UpdateBeziehungToNull, item, mitarbeiter);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Returns the largest AMAQKKorrekturID, or 0 for an empty table or a null context. Insert
        /// adds one to this value to number new rows.
        /// </summary>
        public static int SelectHoechsteID(AOMandantLohnContextCore pContextMandantLohn)
        {
            int hoechsteID = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The Count check runs first because Max over an empty sequence of
                    // non-nullable int throws InvalidOperationException. This costs two queries
                    // when rows exist.
                    if (pContextMandantLohn.AMAMOLOQSTKorrektur.Select(_item => _item.AMAQKKorrekturID).Count() > 0)
                        hoechsteID = pContextMandantLohn.AMAMOLOQSTKorrektur.Select(_item => _item.AMAQKKorrekturID).Max();
                }

                return hoechsteID;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Numbers the new row as the highest existing ID plus one (41 becomes 42, an empty table
        /// gives 1), stamps all four history fields and inserts it. Does nothing when the context
        /// or entity is null.
        /// </summary>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrektur pQSTKorrektur)
        {
            if (pContextMandantLohn != null && pQSTKorrektur != null)
            {
                try
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Any AMAQKKorrekturID the caller set is overwritten, so this method always
                    // creates a new key.
                    pQSTKorrektur.AMAQKKorrekturID = SelectHoechsteID(pContextMandantLohn) + 1;

                    ADBHistorie historieTable = ADBHistorie.SetHistorieForInsert();
                    pQSTKorrektur.AHIErsteller = historieTable.AHIErsteller;
                    pQSTKorrektur.AHIErstellDatum = historieTable.AHIErstellDatum;
                    pQSTKorrektur.AHIAenderer = historieTable.AHIAenderer;
                    pQSTKorrektur.AHIAenderungsDatum = historieTable.AHIAenderungsDatum;

                    // The navigation references are cleared so only the row itself is handed to
                    // repository.Insert. The caller's object keeps these nulls.
                    pQSTKorrektur.LohndatenMitarbeiter = null;
                    pQSTKorrektur.Mitarbeiter = null;

                    repository.Insert(pQSTKorrektur);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Dispatches to Insert when pNeuModus is true and to Update otherwise. A null entity
        /// reaches the callee, whose own guard then skips the work. Update is called without the
        /// migration flag, so the change fields are always stamped.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrektur pQSTKorrektur, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                if (pNeuModus)
                {
                    Insert(pContextMandantLohn, pQSTKorrektur);
                }
                else
                {
                    Update(pContextMandantLohn, pQSTKorrektur);
                }
            }
        }

        /// <summary>
        /// Inserts a list in one repository call. Unlike Insert, no IDs are assigned, so each item
        /// must already carry its AMAQKKorrekturID. An empty or null list does nothing.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOQSTKorrektur> pList, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pList != null && pList.Count > 0)
                {
                    // All items receive the values of one SetHistorieForInsert call, so they share
                    // the same creator and timestamp. With pSetHistorieFelder false, the history
                    // fields are inserted exactly as the items carry them.
                    if (pSetHistorieFelder)
                    {
                        ADBHistorie historieTable = ADBHistorie.SetHistorieForInsert();

                        foreach (AMAMOLOQSTKorrektur item in pList)
                        {
                            item.AHIErsteller = historieTable.AHIErsteller;
                            item.AHIErstellDatum = historieTable.AHIErstellDatum;
                            item.AHIAenderer = historieTable.AHIAenderer;
                            item.AHIAenderungsDatum = historieTable.AHIAenderungsDatum;
                        }
                    }

                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // When the table is missing, the items have still had their history fields
                    // set, but nothing is inserted and no error is raised.
                    if (repository.TableExist<AMAMOLOQSTKorrektur>())
                    {
                        repository.InsertList(pList);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Deletes one unlinked row together with its details. For a linked row, nothing is deleted
        /// and Message is filled with a formatted text naming year, period, LaufNr and Mitarbeiter.
        /// An empty Message therefore means the row was deleted or the input was skipped (null
        /// arguments or non-positive ID).
        /// </summary>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrektur pQSTKorrektur)
        {
            // Flag stays false and Count stays null on every path; only Message is changed, and
            // only for a linked row.
            AALStrukTest loeschen = new AALStrukTest
            {
                Count = null,
                Flag = false,
                Message = string.Empty
            };

            try
            {
                if (pContextMandantLohn != null && pQSTKorrektur != null)
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pQSTKorrektur.AMAQKKorrekturID > 0)
                    {
                        // A row counts as linked only when all three link columns are set. With
                        // any of them null, the delete branch runs.
                        if (pQSTKorrektur.AMAKJJahr != null && pQSTKorrektur.AMAAPPeriodeID != null && pQSTKorrektur.AMALKLaufNr != null)
                        {
                            string periodenBez = string.Empty;
                            string qstKorrekturJahr = string.Empty;
                            string mitarbeiterName = string.Empty;

                            // The `?? 0` fallbacks cannot take effect here, because the condition
                            // above has already ensured both values are non-null.
                            AMAMOLOAbrechnungsPeriode abrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pQSTKorrektur.AMAKJJahr ?? 0, AMAAPPeriodeID = pQSTKorrektur.AMAAPPeriodeID ?? 0 }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                            if (abrechnungsPeriode != null)
                            {
                                periodenBez = abrechnungsPeriode.Bezeichnung;
                            }

                            // The Mitarbeiter part of the text is filled only when the caller's
                            // object has its Mitarbeiter navigation loaded, as SelectAll provides;
                            // otherwise that part stays empty.
                            if (pQSTKorrektur.Mitarbeiter != null)
                            {
                                mitarbeiterName = pQSTKorrektur.Mitarbeiter.AMAMIPersonalnummer.ToString() + " - " + pQSTKorrektur.Mitarbeiter.AMAMIName + " " + pQSTKorrektur.Mitarbeiter.AMAMIVorname;
                            }

                            string infoTxt = pQSTKorrektur.AMAKJJahr.ToString() + " - " + periodenBez + ", " + AOResource.TXT_LaufNr + ": " + pQSTKorrektur.AMALKLaufNr.ToString() + " " + AOResource.TXT_Mitarbeiter + ": " + mitarbeiterName;
                            // The text has the form "Jahr - period name, LaufNr label: n
                            // Mitarbeiter label: Personalnummer - Name Vorname", with the labels
                            // taken from AOResource, inserted into the VAL_QSTKorrektur_loeschen
                            // message.
                            loeschen.Message = string.Format(AOResource.VAL_QSTKorrektur_loeschen, infoTxt);
                        }
                        else
                        {
                            // The details are removed first, then the row itself, so no detail
                            // rows of this correction remain after the parent row is gone.
                            AMADBLOQSTKorrekturDetail.Loeschen(pContextMandantLohn, pQSTKorrektur);

                            pQSTKorrektur.LohndatenMitarbeiter = null;
                            pQSTKorrektur.Mitarbeiter = null;
                            pQSTKorrektur.QSTKantonAlt = null;
                            pQSTKorrektur.QSTKantonNeu = null;
                            pQSTKorrektur.ListQSTKorrekturenDetail = null;

                            // All navigation and Kanton references were cleared just before, so
                            // the delete receives only the row itself.
                            repository.Delete(pQSTKorrektur);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }

            return loeschen;
        }

        /// <summary>
        /// Deletes the rows of AMAQKKorrekturErstellTyp 10 linked to one run, for all Mitarbeiter.
        /// Rows of other types are not touched; UpdateBeziehungZuLohnlauf is the method that
        /// unlinks them.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            if (pContextMandantLohn != null && pLohndatenKopf != null)
            {
                try
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All three run keys must be positive. A zero in any of them deletes nothing,
                    // so a partly filled header cannot match more rows than intended.
                    if (pLohndatenKopf.AMAKJJahr > 0 && pLohndatenKopf.AMAAPPeriodeID > 0 && pLohndatenKopf.AMALKLaufNr > 0)
                    {
                        repository.DeleteWhere<AMAMOLOQSTKorrektur>(one => one.AMAKJJahr == pLohndatenKopf.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr && one.AMAQKKorrekturErstellTyp == 10);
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
        /// Deletes the rows of AMAQKKorrekturErstellTyp 10 linked to one Lohnabrechnung, meaning
        /// one run and one Mitarbeiter. All four key values must be positive, otherwise nothing is
        /// deleted.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        repository.DeleteWhere<AMAMOLOQSTKorrektur>(one => one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && one.AMAQKKorrekturErstellTyp == 10);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }
    }
}
