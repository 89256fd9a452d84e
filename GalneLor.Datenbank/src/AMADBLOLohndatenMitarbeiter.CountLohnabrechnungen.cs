/*
 * Counts employee payroll records (AMAMOLOLohndatenMitarbeiter) in a mandant payroll context. The
 * queries cover withholding-tax liability, the control status of a payroll run, later runs of the
 * same period, and period ranges. Every method is static, takes its context from the caller and
 * only reads, and most queries use AsNoTracking and leave the counting to the database. Each
 * method first checks its inputs and, when a required one is null or (where checked) not positive,
 * returns its default without querying. Any query exception is logged with its base exception text
 * and thrown again, so database failures still reach the caller. Run-related methods identify a
 * run by year, period and run number taken from an AMAMOLOLohndatenKopf, while per-record methods
 * match on year, period, employee and entry/exit ID of a given record.
 */
using GalneLor.Model;
using GalneLor.Global;
using GalneLor.Resources;
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank
{
   public partial class AMADBLOLohndatenMitarbeiter
    {

           /// <summary>
           /// Counts withholding-tax-liable rows (AMALMQSTPlichtig true) of one calendar year, and
           /// the optional pMitarbeiterID picks the mode: 0, the default, counts over all
           /// employees, and any other value filters on that employee ID. Rows are counted, not
           /// distinct employees, because selecting the employee ID keeps duplicates: an employee
           /// with three liable rows in the year adds 3. A null context or a year of 0 or less
           /// returns 0 without a query.
           /// </summary>
           public static int CountAlleQSTPflichtig(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, int pMitarbeiterID = 0)
        {
            // Stays 0 when the guard fails, so a caller cannot tell missing input apart from a
            // year with no matching rows.
            int returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null && pKalenderjahr > 0)
                {
                    if (pMitarbeiterID == 0)
                    {
                        returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                            .Where(whereKlausel => whereKlausel.AMAKJJahr == pKalenderjahr && whereKlausel.AMALMQSTPlichtig == true)
                            .AsNoTracking()
                            .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                            .Count();
                    }
                    else
                    {
                        returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                            .Where(whereKlausel => whereKlausel.AMAKJJahr == pKalenderjahr && whereKlausel.AMAMIMitarbeiterID==pMitarbeiterID && whereKlausel.AMALMQSTPlichtig == true)
                            .AsNoTracking()
                            .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                            .Count();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Logs the innermost exception text at error level and rethrows, so the failure
                // still reaches the caller; every method in this class closes with the same
                // pattern.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }

        /// <summary>
        /// Counts withholding-tax-liable records of one employee and year that have a
        /// withholding-tax record that is not under the special agreement: records settled by
        /// predefined category still count unless that category is the special agreement. Rows
        /// without a QST record are never counted.
        /// </summary>
        public static int CountAlleQSTPflichtigAndNotSondervereinbarung(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, int pMitarbeiterID)
        {
            int returnAnzahl = default;
            try
            {
                // Unlike CountAlleQSTPflichtig there is no all-employees mode: an employee ID of 0
                // or less returns 0 without querying.
                if (pContextMandantLohn != null && pKalenderjahr > 0 && pMitarbeiterID >0 && pKalenderjahr > 0)
                {
                        // Trace of the filter on the linked MitarbeiterQST: a procedure other than
                        // QSTVordefinierteKategorie counts whatever the category is; procedure
                        // QSTVordefinierteKategorie with category Sondervereinbarung is dropped;
                        // the same procedure with any other category counts.
                        returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter.Include(i=>i.MitarbeiterQST)
                            .Where(whereKlausel => whereKlausel.AMAKJJahr == pKalenderjahr && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID && whereKlausel.AMALMQSTPlichtig == true 
                            && whereKlausel.MitarbeiterQST!=null && (whereKlausel.MitarbeiterQST.AMAMQSTAbrechnungsverfahren!= (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie
                            || (whereKlausel.MitarbeiterQST.AMAMQSTAbrechnungsverfahren== (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie  && whereKlausel.MitarbeiterQST.AMAMQSTVordefinierteKategorie!= (int)AMAMOLOMitarbeiter.AMAMOEnumQSTKategorie.Sondervereinbarung)))
                            .AsNoTracking()
                            .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                            .Count();
                   
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }

    

        /// <summary>
        /// Counts every employee row of one payroll run, whatever its status, matching year, period
        /// and run number taken from pLohndatenKopf; each row adds one. A null context or header
        /// returns 0 without a query.
        /// </summary>
        public static int CountAlleLohnabrechnungenEinesLohnlaufes(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            int returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null && pLohndatenKopf != null)
                {

                    returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenKopf.AMAKJJahr && whereKlausel.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID 
                        && whereKlausel.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }
        
        /// <summary>
        /// Counts records still waiting for control (KontrolleAusstehend) for a year. A positive period takes
        /// precedence and counts all employees in that period, and the employee filter is then
        /// ignored. Otherwise a positive employee counts that employee's records across the year,
        /// and with neither all records of the year are counted.
        /// </summary>
        public static int CountNochNichtKontrollierteLohnabrechnungen(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int? pPeriodeID, int? pMitarbeiterID)
        {
            int returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null && pJahr > 0)
                {

                    // Branch order sets the precedence, and a null or non-positive period falls
                    // through to the employee test: pPeriodeID 0 with pMitarbeiterID 12 counts
                    // employee 12 over the whole year.
                    if (pPeriodeID != null && pPeriodeID > 0)
                    {
                        // ToList loads every matching row into memory without AsNoTracking, so the
                        // rows are also tracked by the context and Count runs on the list; the
                        // other two branches do the same.
                        returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(w => w.AMAKJJahr == pJahr && w.AMAAPPeriodeID == pPeriodeID && w.AMALMLohnabrechnungStatus == ((int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolleAusstehend)).ToList().Count();
                    }
                    else if (pMitarbeiterID != null && pMitarbeiterID > 0)
                    {
                        returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(w => w.AMAKJJahr == pJahr && w.AMAMIMitarbeiterID == pMitarbeiterID && w.AMALMLohnabrechnungStatus == ((int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolleAusstehend)).ToList().Count();

                    }
                    else
                    {
                        returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(w => w.AMAKJJahr == pJahr && w.AMALMLohnabrechnungStatus == ((int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolleAusstehend)).ToList().Count();

                    }
                    
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }
        
        /// <summary>
        /// Counts records of the run identified by year, period and run number of pLohndatenKopf
        /// whose status is anything other than waiting for control.
        /// </summary>
        public static int CountBereitsKontrollierteLohnabrechnungen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            int returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null && pLohndatenKopf != null)
                {

                    // Any status except KontrolleAusstehend counts. A row whose status is neither
                    // KontrolleAusstehend nor KontrolliertZahlungsfreigabe is therefore counted
                    // both here and by the header overload of
                    // CountNochNichtKontrollierteLohnabrechnungen.
                    returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenKopf.AMAKJJahr && whereKlausel.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && whereKlausel.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr 
                        && whereKlausel.AMALMLohnabrechnungStatus != (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolleAusstehend)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }

        /// <summary>
        /// Counts records of the run whose status is not checked and released (KontrolliertZahlungsfreigabe). Unlike the overload
        /// taking year and period, any status other than released counts here, not only waiting for
        /// control.
        /// </summary>
        public static int CountNochNichtKontrollierteLohnabrechnungen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            int returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null && pLohndatenKopf != null)
                {

                    // Only the released status is excluded, so a run whose rows are all
                    // KontrolliertZahlungsfreigabe returns 0.
                    returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenKopf.AMAKJJahr && whereKlausel.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && whereKlausel.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr
                        && whereKlausel.AMALMLohnabrechnungStatus != (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolliertZahlungsfreigabe)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }
        /// <summary>
        /// Counts records still waiting for control for the same year, period, employee and
        /// entry/exit as the given record. The given record itself is included if it is stored with
        /// that status.
        /// </summary>
        public static int CountNochNichtKontrollierteLohnabrechnungen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            int returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    // The run number is not part of the filter, so waiting rows from every run of
                    // that period for this employee and entry/exit count: one waiting row in run 1
                    // and another in run 2 give 2.
                    returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(whereKlausel =>whereKlausel.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr &&whereKlausel.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && whereKlausel.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID 
                        && whereKlausel.AMALMEinAustrittID == pLohndatenMitarbeiter.AMALMEinAustrittID  
                        && whereKlausel.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolleAusstehend)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }

        /// <summary>
        /// Counts rows of the same year, period, employee and entry/exit as pLohndatenMitarbeiter
        /// whose run number is strictly higher, that is, later runs of the same period. Example: a
        /// record in run 2 with siblings in runs 1, 3 and 4 gives 2, and 0 means no later run
        /// exists. The record itself never counts, because its run number is not greater than its
        /// own.
        /// </summary>
        public static int CountLohnabrechnungGleichenPeriode(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            int returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereKlausel.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && whereKlausel.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID 
                        && whereKlausel.AMALMEinAustrittID == pLohndatenMitarbeiter.AMALMEinAustrittID && whereKlausel.AMALKLaufNr>pLohndatenMitarbeiter.AMALKLaufNr)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }

        /// <summary>
        /// Returns null rather than 0 when an argument is null or the employee has no rows at all
        /// for the year and entry/exit. Otherwise it returns the count of those rows sharing the
        /// record's AMALMArtDerLohnzahlung, which can be 0. Example: four rows in the year, three
        /// with the same payment type, gives 3. Period and run number are not filtered.
        /// </summary>
        public static int? CountLohnabrechnungenMitArtDerLohnzahlung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // The default of int? is null, and that is what a failed guard returns.
            int? returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereKlausel.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && whereKlausel.AMALMEinAustrittID == pLohndatenMitarbeiter.AMALMEinAustrittID)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                    // The first query only establishes whether any row exists; its count is
                    // overwritten in both branches.
                    if (returnAnzahl > 0)
                    {
                        returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereKlausel.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID 
                        && whereKlausel.AMALMEinAustrittID == pLohndatenMitarbeiter.AMALMEinAustrittID 
                        && whereKlausel.AMALMArtDerLohnzahlung== pLohndatenMitarbeiter.AMALMArtDerLohnzahlung)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                    }
                    else
                    {
                        returnAnzahl = default;
                    }
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }

    

      

        /// <summary>
        /// Counts an employee's rows in one year whose period lies in the inclusive range
        /// pPeriodeIDVon to pPeriodeIDBis; 2 to 4 takes periods 2, 3 and 4. With Von greater than
        /// Bis no period satisfies both bounds and the result is 0. Year, employee and both bounds
        /// must each be positive, or 0 is returned without a query.
        /// </summary>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID, int pPeriodeIDVon, int pPeriodeIDBis)
        {
            int returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null && pJahr > 0 && pMitarbeiterID > 0 && pPeriodeIDVon > 0 && pPeriodeIDBis>0)
                {

                    returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID && whereKlausel.AMAAPPeriodeID >= pPeriodeIDVon && whereKlausel.AMAAPPeriodeID <= pPeriodeIDBis)
                                       .AsNoTracking()
                                       .Count();
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }

        /// <summary>
        /// Uses the same range filter as Count, further limited to withholding-tax-liable rows, so
        /// on the same data its result never exceeds Count for the same arguments.
        /// </summary>
        public static int CountQSTLohndaten(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID, int pPeriodeIDVon, int pPeriodeIDBis)
        {
            int returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null && pJahr > 0 && pMitarbeiterID > 0 && pPeriodeIDVon > 0 && pPeriodeIDBis > 0)
                {

                    returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(whereKlausel => whereKlausel.AMAKJJahr == pJahr && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID && whereKlausel.AMAAPPeriodeID >= pPeriodeIDVon && whereKlausel.AMAAPPeriodeID <= pPeriodeIDBis
                        && whereKlausel.AMALMQSTPlichtig == true)
                        .AsNoTracking()
                        .Count();
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }

        
        /// <summary>
        /// Counts the employee's rows strictly after the given year and period that carry a QST ID
        /// differing from pQSTID. "After" is ordered by year, then period: for year J and period 5,
        /// rows of J with period 6 or higher and rows of any later year in any period qualify,
        /// while period 5 itself does not. Rows with no QST ID are excluded by the null test, so
        /// they never count as different. All four numeric inputs must be positive.
        /// </summary>
        public static int CountQSTLohndatenMitNeuerQSTAngaben(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID, int pPeriodeID, int pQSTID)
        {
            int returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null && pJahr > 0 && pMitarbeiterID > 0 && pPeriodeID > 0 && pQSTID>0)
                {

                    returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Where(whereKlausel =>(whereKlausel.AMAKJJahr > pJahr || (whereKlausel.AMAKJJahr== pJahr && whereKlausel.AMAAPPeriodeID>pPeriodeID)) 
                        && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID && whereKlausel.AMAMQQSTID!=null && whereKlausel.AMAMQQSTID!= pQSTID)
                        .AsNoTracking()
                        .Count();
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return returnAnzahl;
        }
        /// <summary>
        /// Returns a count, despite the name, of the employee's rows in one year whose linked run
        /// header has AMALKLohnlaufTyp 20. Only the context is checked, so year and employee reach
        /// the query as given. The return sits inside the try, so the method either returns the
        /// count or the catch rethrows.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pMitarbeiterID)
        {
            int returnAnzahl = default;
            try
            {
                if (pContextMandantLohn != null)
                {
                    returnAnzahl = pContextMandantLohn.AMAMOLOLohndatenMitarbeiter
                        .Include(i => i.LohndatenKopf)
                        .Where(whereKlausel => whereKlausel.LohndatenKopf.AMALKLohnlaufTyp == 20 && whereKlausel.AMAKJJahr == pJahr && whereKlausel.AMAMIMitarbeiterID == pMitarbeiterID)
                        .AsNoTracking()
                        .Select(_lohndatenMitarbeiter => _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                        .Count();
                }

                return returnAnzahl;
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }
    }
}
