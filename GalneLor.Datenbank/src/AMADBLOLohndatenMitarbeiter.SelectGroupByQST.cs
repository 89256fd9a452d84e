/*
 * Reads an employee's payroll rows from the mandant payroll context without change tracking. It
 * either reduces them to distinct year, period and key combinations or picks out a single row. The
 * two grouping methods return lists of small structures, one per distinct group, sorted in memory
 * after the database query has run. The other three return one row or null. Every method returns
 * an empty list or null without querying when its guard fails, and logs the innermost exception at
 * error level before rethrowing.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    public partial class AMADBLOLohndatenMitarbeiter 
    {
        /// <summary>
        /// Produces one entry per distinct combination of year, period and canton code, taken from
        /// the employee's rows in pKalenderjahr up to and including pBisPeriodeID. Only rows with
        /// AMAMQQSTID above zero and AMALMQSTPlichtig set take part. Example: rows in periods 1, 1
        /// and 2 with canton codes A, B and A yield the three entries (1,A), (1,B) and (2,A).
        /// </summary>
        public static List<AALStrukMonatQSTKanton> SelectAlleLohnabrechnungGroupByQSTKanton(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pKalenderjahr, int pBisPeriodeID)
        {
            // Returned unchanged, and so empty, when the guard below fails, so callers get an
            // empty list rather than null.
            List<AALStrukMonatQSTKanton> mTranspMonatLohnDaten = new List<AALStrukMonatQSTKanton>();
            try
            {
                // pMitarbeiterID and pBisPeriodeID are not range-checked; they only narrow the
                // filter.
                if (pContextMandantLohn != null && pKalenderjahr > 0 )
                {
                    // The canton code in the grouping key is read through the MitarbeiterQST
                    // navigation, so the query joins that table. Only the group key leaves the
                    // database, so the Include calls add nothing to the result.
                    var groups = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                    .AsNoTracking()
                    .Include(m => m.MitarbeiterQST)
                    .AsNoTracking()
                    .Include(k => k.LohndatenKopf)
                    .AsNoTracking()
                    .Where(whereClause => whereClause.AMAKJJahr == pKalenderjahr
                                       && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                       && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                       && whereClause.AMAMQQSTID > 0
                                       && whereClause.AMALMQSTPlichtig == true)
                                       .GroupBy(g => new { g.AMAKJJahr, g.AMAAPPeriodeID, g.MitarbeiterQST.AMAMQSTKantonCD });
                                                          

                    // Keeps only the key of each group; no counts or sums are computed.
                    var query = from s in groups
                                select new
                                {
                                    Key = s.Key,
                                };

                    // ToList executes the query, and sorting by year, period and then canton code
                    // happens afterwards in memory.
                    var result = query
                                        .ToList()
                                        .OrderBy(o => o.Key.AMAKJJahr)
                                        .ThenBy(o => o.Key.AMAAPPeriodeID)
                                        .ThenBy(o => o.Key.AMAMQSTKantonCD);

                    foreach (var row in result)
                    {
                        // A new structure per group, so each list entry is a distinct object.
                        AALStrukMonatQSTKanton mStrukMonatLohnJahr = new AALStrukMonatQSTKanton();                       
                        mStrukMonatLohnJahr.Lohnjahr = row.Key.AMAKJJahr;
                        mStrukMonatLohnJahr.PeriodeID = row.Key.AMAAPPeriodeID;
                        mStrukMonatLohnJahr.QSTKanton = row.Key.AMAMQSTKantonCD;                        
                        mTranspMonatLohnDaten.Add(mStrukMonatLohnJahr);                        
                        mStrukMonatLohnJahr = null;
                    }
                }
                // Reached both after filling the list and when the guard skipped the query.
                return mTranspMonatLohnDaten;
            }
            catch (Exception ex)
            {
                // Logs the base exception text and then rethrows, so the caller still sees the
                // failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }

        /// <summary>
        /// Works like the canton grouping, but limits periods to the inclusive range pVonPeriodeID
        /// to pBisPeriodeID and to the single canton pQSTKantonCD. It also keeps only rows whose
        /// LohndatenKopf has AMALKLohnlaufTyp 10, and it groups by QST code instead of canton.
        /// </summary>
        public static List<AALStrukMonatQSTCode> SelectAlleLohnabrechnungGroupByQSTCode(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pKalenderjahr, int pVonPeriodeID, int pBisPeriodeID, string pQSTKantonCD)
        {
            List<AALStrukMonatQSTCode> mTranspMonatLohnDaten = new List<AALStrukMonatQSTCode>();
            try
            {
                if (pContextMandantLohn != null && pKalenderjahr > 0)
                {
                    // The filter reads properties of both LohndatenKopf and MitarbeiterQST, so
                    // both joins are part of the query.
                    var groups = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                    .AsNoTracking()
                    .Include(m => m.MitarbeiterQST)
                    .AsNoTracking()
                    .Include(k => k.LohndatenKopf)
                    .AsNoTracking()
                    .Where(whereClause => whereClause.AMAKJJahr == pKalenderjahr
                                       && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                       && whereClause.LohndatenKopf.AMALKLohnlaufTyp == 10
                                       && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                       && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                       && whereClause.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD
                                       && whereClause.AMAMQQSTID > 0
                                       && whereClause.AMALMQSTPlichtig == true)
                                       .GroupBy(g => new { g.AMAKJJahr, g.AMAAPPeriodeID, g.MitarbeiterQST.AMAMQSTCode });


                    var query = from s in groups
                                select new
                                {
                                    Key = s.Key,
                                };

                    // Sorting uses only year and period. Entries in the same period with different
                    // codes keep the order the query returned, which is not specified.
                    var result = query
                                        .ToList()
                                        .OrderBy(o => o.Key.AMAKJJahr)
                                        .ThenBy(o => o.Key.AMAAPPeriodeID);

                    foreach (var row in result)
                    {
                        // QSTCode comes from the group key, so each code appears once per period.
                        AALStrukMonatQSTCode mStrukMonatLohnJahr = new AALStrukMonatQSTCode();                        
                        mStrukMonatLohnJahr.Lohnjahr = row.Key.AMAKJJahr;
                        mStrukMonatLohnJahr.PeriodeID = row.Key.AMAAPPeriodeID;
                        mStrukMonatLohnJahr.QSTCode = row.Key.AMAMQSTCode;                        
                        mTranspMonatLohnDaten.Add(mStrukMonatLohnJahr);                        
                        mStrukMonatLohnJahr = null;
                    }
                }
                // An empty list is returned when nothing matches or when the guard failed.
                return mTranspMonatLohnDaten;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the earliest row with the same year and employee as plohndatenMitarbeiter whose
        /// QST code equals pQSTCode and whose period lies strictly between pPeriodeVon and
        /// pPeriodeBis. Example: bounds 3 and 7 consider only periods 4, 5 and 6. The period of the
        /// given row itself is not used.
        /// </summary>
        public static AMAMOLOLohndatenMitarbeiter SelecLohnabrechnungtMitGleichemQSTCode(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter plohndatenMitarbeiter, int pPeriodeVon, int pPeriodeBis, string pQSTCode)
        {
            AMAMOLOLohndatenMitarbeiter mAMAMOLOLohndatenMitarbeiter = null;
            try
            {
                // When either argument is null, null is returned without a query.
                if (pContextMandantLohn != null && plohndatenMitarbeiter != null && pContextMandantLohn != null)
                {
                    // All matches are loaded and then ordered in memory by year, period and
                    // AMALKLaufNr, ascending. FirstOrDefault yields null when no row matches.
                    mAMAMOLOLohndatenMitarbeiter =
                                            pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                                            .AsNoTracking()
                                            .Include(i => i.MitarbeiterQST)
                                            .AsNoTracking()
                                            .Where(whereClause => whereClause.AMAKJJahr == plohndatenMitarbeiter.AMAKJJahr
                                            && whereClause.AMAAPPeriodeID > pPeriodeVon
                                            && whereClause.AMAAPPeriodeID < pPeriodeBis
                                            && whereClause.AMAMIMitarbeiterID == plohndatenMitarbeiter.AMAMIMitarbeiterID
                                            && whereClause.MitarbeiterQST.AMAMQSTCode == pQSTCode)
                                            .ToList()
                                            .OrderBy(orderBy => orderBy.AMAKJJahr)
                                            .ThenBy(o => o.AMAAPPeriodeID)
                                            .ThenBy(o => o.AMALKLaufNr)
                                            .FirstOrDefault();                                             
                }
                return mAMAMOLOLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }

        /// <summary>
        /// Finds the row in the same year, period and employee as the given row that has the
        /// highest AMALKLaufNr. Example: with runs 1, 2 and 3 stored, a given run number of 3
        /// returns run 2, and a given run number of 0 returns run 3.
        /// </summary>
        public static AMAMOLOLohndatenMitarbeiter SelectNeusteLohnabrechnungInPeriode(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter plohndatenMitarbeiter)
        {
            AMAMOLOLohndatenMitarbeiter mAMAMOLOLohndatenMitarbeiter = null;
            try
            {
                if (pContextMandantLohn != null && plohndatenMitarbeiter != null && pContextMandantLohn != null)
                {
                    // A nonzero run number is excluded from the candidates, so the result is the
                    // newest other run. Zero puts no such restriction on the candidates.
                    if (plohndatenMitarbeiter.AMALKLaufNr!=0)
                    {
                        // Rows stored with AMALKLaufNr 0 remain candidates here, but they sort
                        // last.
                        mAMAMOLOLohndatenMitarbeiter =
                                            pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                                            .AsNoTracking()
                                            .Include(i => i.MitarbeiterQST)
                                            .AsNoTracking()
                                            .Where(whereClause => whereClause.AMAKJJahr == plohndatenMitarbeiter.AMAKJJahr
                                            && whereClause.AMAAPPeriodeID == plohndatenMitarbeiter.AMAAPPeriodeID
                                            && whereClause.AMAMIMitarbeiterID == plohndatenMitarbeiter.AMAMIMitarbeiterID
                                            && whereClause.AMALKLaufNr != plohndatenMitarbeiter.AMALKLaufNr)
                                            .ToList()
                                            .OrderByDescending(orderBy => orderBy.AMALKLaufNr)
                                            .FirstOrDefault(); 

                    }
                    else
                    {
                        // Without exclusion, the given row itself can be the result if it holds
                        // the highest run number.
                        mAMAMOLOLohndatenMitarbeiter =
                                            pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                                            .AsNoTracking()
                                            .Include(i => i.MitarbeiterQST)
                                            .AsNoTracking()
                                            .Where(whereClause => whereClause.AMAKJJahr == plohndatenMitarbeiter.AMAKJJahr
                                            && whereClause.AMAAPPeriodeID == plohndatenMitarbeiter.AMAAPPeriodeID
                                            && whereClause.AMAMIMitarbeiterID == plohndatenMitarbeiter.AMAMIMitarbeiterID)
                                            .ToList()
                                            .OrderByDescending(orderBy => orderBy.AMALKLaufNr)
                                            .FirstOrDefault();

                    }

                }
                // Null when the guard failed or no row matched.
                return mAMAMOLOLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

        }

        /// <summary>
        /// Looks the row up by plain key values instead of an existing row, and additionally
        /// requires AMALMEinAustrittID to equal pEinAustrittID. Returns the row with the highest
        /// AMALKLaufNr, or null.
        /// </summary>
        public static AMAMOLOLohndatenMitarbeiter SelectNeusteLohnabrechnungInPeriod(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID, int pEinAustrittID)
        {
            AMAMOLOLohndatenMitarbeiter mAMAMOLOLohndatenMitarbeiter = null;
            try
            {
                // pJahr and pPeriodeID must both be positive; zero or negative values return null
                // without querying.
                if (pContextMandantLohn != null && pJahr>0 && pPeriodeID>0 && pContextMandantLohn != null)
                {                    
                    // Unlike the other lookups, this query has no Include of MitarbeiterQST.
                    mAMAMOLOLohndatenMitarbeiter =
                                            pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                                            .Where(whereClause => whereClause.AMAKJJahr == pJahr
                                            && whereClause.AMAAPPeriodeID == pPeriodeID
                                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                            && whereClause.AMALMEinAustrittID == pEinAustrittID)
                                            .ToList()
                                            .OrderByDescending(orderBy => orderBy.AMALKLaufNr)
                                            .FirstOrDefault();

                    
                }
                return mAMAMOLOLohndatenMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

        }

    }

}
