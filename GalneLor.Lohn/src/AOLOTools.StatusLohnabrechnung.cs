/*
 * Moves payroll settlements between status values at three levels: an employee's normal payout
 * rows, the employee's payroll record and the payroll run header. SetStatusLohnlauf loads a run's
 * employees, keeps those one step before the target status and hands them to
 * SetStatusLohnabrechungNEU. That method works in its own context and transaction, calls one of
 * the two payout helpers per employee, writes changed employees back and then derives the run's
 * processing status. The payout helpers only mark rows and call UpdateList, so the caller's
 * SaveChanges persists them. Further helpers set a single employee's status in a caller-owned
 * context, tell single from multiple payments, set a marker and assemble payment-route choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using static GalneLor.Model.AMAMOLOLohndatenMitarbeiter;


namespace GalneLor.Lohn
{
    public static partial class AOLOTools
    {

        #region Methoden LOhn

        /// <summary>
        /// Moves an employee's normal payout rows that are still NichtAbgerechnet to pStatus,
        /// stamps them with pAuszahzlungsDatum and reports whether the employee may take the new
        /// status. SetStatusLohnabrechungNEU calls it when the target is control pending, and
        /// SetStatusLohnabrechung calls it for any target. A null context or employee returns false
        /// without touching anything.
        /// </summary>
        public static bool SetStatusKontrolleAusstehendLohnabrechungAuszahlung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AMAMOEnumLohnabrechnungStatus pStatus, DateTime pAuszahzlungsDatum)
        {
            bool result = false;
            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    // Only rows of type NormaleAuszahlung are loaded, so the employee's other
                    // payout types are neither read nor changed.
                    var tmpListAuszahlungen = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(
                        AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, pLohndatenMitarbeiter, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.NormaleAuszahlung));

                    // When the employee has payouts, the result is true even if none of them is
                    // still NichtAbgerechnet; the filtered list is then empty and UpdateList
                    // receives an empty list.
                    if (tmpListAuszahlungen != null && tmpListAuszahlungen.Count > 0)
                    {
                        var tmpListAuszahlungenNurAusstehende = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(
                             tmpListAuszahlungen.Where(w => w.AMALMAStatus == (int)AMAMOEnumLohnabrechnungStatus.NichtAbgerechnet));

                        // Every pending row gets the same payout date and the target status; rows
                        // already in another status keep theirs.
                        foreach (var tmpAuszahlung in tmpListAuszahlungenNurAusstehende)
                        {
                            tmpAuszahlung.AMALMAAuszahlungsDatum = pAuszahzlungsDatum;
                            tmpAuszahlung.AMALMAStatus = (int)pStatus;
                        }
                        // No SaveChanges here; the marked rows are written by the caller's next
                        // SaveChanges.
                        AMADBLOLohndatenMitarbeiterAuszahlung.UpdateList(pContextMandantLohn, tmpListAuszahlungenNurAusstehende);
                        result = true;
                    }
                    else
                    {
                        // With no normal payouts at all, success depends only on the employee
                        // record itself still being NichtAbgerechnet.
                        if (pLohndatenMitarbeiter.AMALMLohnabrechnungStatus == (int)AMAMOEnumLohnabrechnungStatus.NichtAbgerechnet)
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions go back to the caller; inside SetStatusLohnabrechungNEU this leads to
                // the transaction rollback.
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Used by SetStatusLohnabrechungNEU to reset payout rows awaiting control (status
        /// KontrolleAusgabstet) to pStatus. It returns true when at least one row was changed. If
        /// the employee has no normal payouts, it returns true when the employee record itself
        /// awaits control. Null arguments return false.
        /// </summary>
        public static bool SetStatusKontrolliertZahlungsfreigabeLohnabrechungAuszahlung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AMAMOEnumLohnabrechnungStatus pStatus, DateTime pAuszahzlungsDatum)
        {
            DateTime? tmpHoechstesAuszahlungsdatum = null;
            bool result = false;
            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    var tmpListAuszahlungen = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(
                        AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, pLohndatenMitarbeiter, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.NormaleAuszahlung));

                    if (tmpListAuszahlungen != null && tmpListAuszahlungen.Count > 0)
                    {
                        // Only rows awaiting control are candidates. If payouts exist but none
                        // awaits control, the result stays false, whereas the first helper returns
                        // true in that case.
                        var tmpQuery = tmpListAuszahlungen.Where(w => w.AMALMAStatus == (int)AMAMOEnumLohnabrechnungStatus.KontrolleAusgabstet);
                        if (tmpQuery != null && tmpQuery.Count() > 0)
                        {
                            var tmpListAuszahlungenNurKontrolleAusstehende = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(tmpQuery);
                            // For a multiple-payment settlement, only the rows on the latest
                            // payout date awaiting control are reset. Example: rows on dates D1 <
                            // D2 both awaiting control give D2 as the highest date, so only the D2
                            // row changes and the D1 row keeps awaiting control.
                            if (pLohndatenMitarbeiter.AMALMLohnabrechnungTyp == (int)AMAMOEnumLohnabrechnungTyp.Mehrfachzahlung)
                            {
                                // Descending order plus FirstOrDefault picks the greatest payout
                                // date. The Where on the next line then keeps every row sharing
                                // that date, so several rows on D2 are all changed.
                                tmpHoechstesAuszahlungsdatum = tmpListAuszahlungenNurKontrolleAusstehende.OrderByDescending(o => o.AMALMAAuszahlungsDatum).Select(s => s.AMALMAAuszahlungsDatum).FirstOrDefault();
                                tmpListAuszahlungenNurKontrolleAusstehende = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(tmpListAuszahlungenNurKontrolleAusstehende.Where(w => w.AMALMAAuszahlungsDatum == tmpHoechstesAuszahlungsdatum));
                            }
                            if (tmpListAuszahlungenNurKontrolleAusstehende != null && tmpListAuszahlungenNurKontrolleAusstehende.Count > 0)
                            {
                                foreach (var tmpAuszahlung in tmpListAuszahlungenNurKontrolleAusstehende)
                                {
                                    // In SetStatusLohnabrechungNEU the passed date is the
                                    // employee's payout date, or the default DateTime when that is
                                    // null, and it overwrites the row's own date.
                                    tmpAuszahlung.AMALMAAuszahlungsDatum = pAuszahzlungsDatum;
                                    tmpAuszahlung.AMALMAStatus = (int)pStatus;
                                }
                                AMADBLOLohndatenMitarbeiterAuszahlung.UpdateList(pContextMandantLohn, tmpListAuszahlungenNurKontrolleAusstehende);
                                result = true;
                            }
                        }
                    }
                    else
                    {
                        // Without payouts, this returns true only when the employee record is
                        // awaiting control.
                        if (pLohndatenMitarbeiter.AMALMLohnabrechnungStatus == (int)AMAMOEnumLohnabrechnungStatus.KontrolleAusgabstet)
                        {
                            result = true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Classifies a settlement as Einfachzahlung or Mehrfachzahlung by how many distinct payout
        /// dates its normal payout rows have. Null arguments, no rows or a single date give
        /// Einfachzahlung.
        /// </summary>
        public static AMAMOEnumLohnabrechnungTyp GetTypLohnabrechung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            AMAMOEnumLohnabrechnungTyp result = AMAMOEnumLohnabrechnungTyp.Einfachzahlung;
            var tmpListAuszahlungen = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
            var tmpListAuszahlungenGruppiert = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    tmpListAuszahlungen = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(
                    AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, pLohndatenMitarbeiter, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.NormaleAuszahlung));

                    if (tmpListAuszahlungen != null && tmpListAuszahlungen.Count > 0)
                    {
                        // The Where keeps NormaleAuszahlung rows, the same type SelectAll was
                        // asked for. Grouping by payout date and keeping only the keys makes the
                        // count equal the number of distinct dates. Example: dates D1, D1, D2 give
                        // two groups, so Mehrfachzahlung; dates D1, D1 give one group, so
                        // Einfachzahlung. The OrderBy does not affect the count.
                        var tmpQuery = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(tmpListAuszahlungen.Where(w => w.AMALMATyp == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.NormaleAuszahlung)).GroupBy(g => new { g.AMALMAAuszahlungsDatum }).Select(s => new { s.Key }).OrderBy(o => o.Key.AMALMAAuszahlungsDatum).ToList();
                        if (tmpQuery != null && tmpQuery.Count > 1)
                        {
                            result = AMAMOEnumLohnabrechnungTyp.Mehrfachzahlung;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged, not thrown. The caller then receives Einfachzahlung and
                // cannot tell it from a genuine single-date result.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }


            return result;

        }

        /// <summary>
        /// Sets one employee's status inside a context the caller owns and saves after the employee
        /// update and again after any run update. Unlike SetStatusLohnabrechungNEU, it opens no
        /// transaction and does not look at the employee's current status.
        /// </summary>
        public static void SetStatusLohnabrechung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AMAMOEnumLohnabrechnungStatus pStatus)
        {
            try
            {
                if (pLohndatenMitarbeiter != null)
                {
                    // The helper's result is ignored. Payout rows still NichtAbgerechnet move to
                    // pStatus whatever pStatus is, and the employee status below is written even
                    // when the helper returns false.
                    SetStatusKontrolleAusstehendLohnabrechungAuszahlung(pContextMandantLohn, pLohndatenMitarbeiter, pStatus, pLohndatenMitarbeiter.AMALMAuszahlungsdatum.GetValueOrDefault());

                    pLohndatenMitarbeiter.AMALMLohnabrechnungStatus = (int)pStatus;
                    AMADBLOLohndatenMitarbeiter.Update(pContextMandantLohn, pLohndatenMitarbeiter, false);
                    // The helper does not save, so this SaveChanges also persists the payout rows
                    // it marked.
                    pContextMandantLohn.SaveChanges();

                    //kontrolle Status Lohnlauf 
                    if (pStatus == AMAMOEnumLohnabrechnungStatus.KontrolleAusgabstet && (AMADBLOLohndatenMitarbeiterAuszahlung.CountAnzahlKontrolleAusstehend(pContextMandantLohn, pLohndatenKopf) == 0))
                    {
                        // The run becomes Abgerechnet only when the target is control pending and
                        // CountAnzahlKontrolleAusstehend returns zero for the run; otherwise the
                        // run status is left unchanged.
                        pLohndatenKopf.AMALKVerarbeitungsStatus = (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.Abgerechnet;
                        AMADBLOLohndatenKopf.Update(pContextMandantLohn, pLohndatenKopf, false);
                        pContextMandantLohn.SaveChanges();
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and not passed on, including those rethrown by the helper.
                // Changes already stored by an earlier SaveChanges stay, because no transaction is
                // opened here.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }
        }

        /// <summary>
        /// Sets the status of a batch of employees and then the run header's processing status in
        /// one transaction. Only the targets KontrolleAusgabstet and NichtAbgerechnet lead to
        /// changes. A null or empty list returns without opening a database connection.
        /// </summary>
        public static void SetStatusLohnabrechungNEU(AMAMOLOLohndatenKopf pLohndatenKopf, List<AMAMOLOLohndatenMitarbeiter> pListLohndatenMitarbeiter, AMAMOEnumLohnabrechnungStatus pStatus)
        {
            bool tmpStatusAenderung = false;
            var tmpListUpdateLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>();

            try
            {
                if (pListLohndatenMitarbeiter != null && pListLohndatenMitarbeiter.Count > 0)
                {
                    // The method builds its own context from the global connection string, and
                    // everything up to Commit runs in one database transaction.
                    using (AOMandantLohnContextCore pContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(pContextMandantLohn);
                        using (var transaction = pContextMandantLohn.Database.BeginTransaction())
                        {
                            try
                            {
                                #region Status Lohnabrechnung

                                foreach (var tmpLohndatenMitarbeiter in pListLohndatenMitarbeiter)
                                {
                                    // Reset on each pass so that a true from the previous employee
                                    // is not carried over.
                                    tmpStatusAenderung = false;
                                    if (pStatus == AMAMOEnumLohnabrechnungStatus.KontrolleAusgabstet)
                                    {
                                        // Target KontrolleAusgabstet moves the employee's
                                        // NichtAbgerechnet payout rows forward.
                                        tmpStatusAenderung = SetStatusKontrolleAusstehendLohnabrechungAuszahlung(pContextMandantLohn, tmpLohndatenMitarbeiter, pStatus, tmpLohndatenMitarbeiter.AMALMAuszahlungsdatum.GetValueOrDefault());

                                    }
                                    else if (pStatus == AMAMOEnumLohnabrechnungStatus.NichtAbgerechnet && AMADBLOLohndatenMitarbeiter.Count(pContextMandantLohn, tmpLohndatenMitarbeiter) == 0)
                                    {
                                        // Target NichtAbgerechnet resets payout rows awaiting
                                        // control, but only for employees for whom
                                        // AMADBLOLohndatenMitarbeiter.Count returns zero; Count is
                                        // queried only for this target. Any other target leaves
                                        // tmpStatusAenderung false, so such employees are skipped.
                                        tmpStatusAenderung = SetStatusKontrolliertZahlungsfreigabeLohnabrechungAuszahlung(pContextMandantLohn, tmpLohndatenMitarbeiter, pStatus, tmpLohndatenMitarbeiter.AMALMAuszahlungsdatum.GetValueOrDefault());
                                    }
                                    // Only employees whose helper returned true get the new status
                                    // and join the batch update.
                                    if (tmpStatusAenderung)
                                    {
                                        tmpLohndatenMitarbeiter.AMALMLohnabrechnungStatus = (int)pStatus;
                                        tmpListUpdateLohndatenMitarbeiter.Add(tmpLohndatenMitarbeiter);
                                    }
                                }

                                #endregion

                                // When no employee changed, the run header is left unchanged as
                                // well.
                                if (tmpListUpdateLohndatenMitarbeiter != null && tmpListUpdateLohndatenMitarbeiter.Count > 0)
                                {
                                    AMADBLOLohndatenMitarbeiter.UpdateList(pContextMandantLohn, tmpListUpdateLohndatenMitarbeiter);
                                    pContextMandantLohn.SaveChanges();

                                    #region Status Lohnlauf setzen
                                    //kontrolle Status Lohnlauf 

                                    if (pStatus == AMAMOEnumLohnabrechnungStatus.NichtAbgerechnet)
                                    {
                                        // A reset always puts the run back to InBearbeitung,
                                        // whatever its previous status.
                                        pLohndatenKopf.AMALKVerarbeitungsStatus = (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.InBearbeitung;
                                        AMADBLOLohndatenKopf.Update(pContextMandantLohn, pLohndatenKopf, false);
                                    }
                                    else if (pStatus == AMAMOEnumLohnabrechnungStatus.KontrolleAusgabstet)
                                    {
                                        // This count runs after the SaveChanges above, inside the
                                        // same transaction. Zero makes the run Abgerechnet; any
                                        // other value makes it InBearbeitung.
                                        if (AMADBLOLohndatenMitarbeiterAuszahlung.CountAnzahlKontrolleAusstehend(pContextMandantLohn, pLohndatenKopf) == 0)
                                        {
                                            pLohndatenKopf.AMALKVerarbeitungsStatus = (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.Abgerechnet;
                                        }
                                        else
                                        {
                                            pLohndatenKopf.AMALKVerarbeitungsStatus = (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.InBearbeitung;
                                        }
                                        AMADBLOLohndatenKopf.Update(pContextMandantLohn, pLohndatenKopf, false);
                                    }
    
                                    #endregion
                                }

                                // Persists the run header update made after the previous
                                // SaveChanges.
                                pContextMandantLohn.SaveChanges();

                                // Commit happens only after both saves succeed. An exception
                                // anywhere in the loop or the saves rolls back payouts, employees
                                // and header together.
                                transaction.Commit();
                            }
                            catch (Exception ex)
                            {
                                transaction.Rollback();
                                // The rollback happens before the rethrow; SetStatusLohnlauf
                                // catches the exception and logs it.
                                throw ex;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Entry point for a run-wide status change: loads the run's employees, keeps those one
        /// step before the target and passes them to SetStatusLohnabrechungNEU. Failures are
        /// reported in the returned AALStrukError.
        /// </summary>
        public static AALStrukError SetStatusLohnlauf(AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOEnumLohnabrechnungStatus pStatus, bool pNurHinzugefuegte = false)
        {
            AALStrukError tmpResult = new AALStrukError();
            try
            {
                if (pLohndatenKopf != null)
                {
                    List<AMAMOLOLohndatenMitarbeiter> tmplistLohndatenMitarbeiter = null;

                    // This context serves only for loading and is disposed before the status
                    // change, which opens its own context and transaction.
                    using (AOMandantLohnContextCore pContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(pContextMandantLohn);

                        // With pNurHinzugefuegte true, only employees that
                        // SelectAllNurTmpHinzugefuegt returns for the run are considered; the
                        // default false takes all of the run's employees.
                        if (!pNurHinzugefuegte)
                        {
                            tmplistLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>(
                                   AMADBLOLohndatenMitarbeiter.SelectAll(pContextMandantLohn, pLohndatenKopf));
                        }
                        else
                        {
                            tmplistLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>(
                                 AMADBLOLohndatenMitarbeiter.SelectAllNurTmpHinzugefuegt(pContextMandantLohn, pLohndatenKopf));
                        }
                    }

                    if (tmplistLohndatenMitarbeiter != null && tmplistLohndatenMitarbeiter.Count > 0)
                    {
                        // Only employees in the preceding status are passed on: not yet settled
                        // ones for control, those awaiting control for a reset. Released ones are
                        // never touched by a run-wide change.
                        var tmpStatusFilter = pStatus == AMAMOEnumLohnabrechnungStatus.NichtAbgerechnet ? AMAMOEnumLohnabrechnungStatus.KontrolleAusgabstet : AMAMOEnumLohnabrechnungStatus.NichtAbgerechnet;
                        // Example: target KontrolleAusgabstet with employees in NichtAbgerechnet,
                        // KontrolleAusgabstet and NichtAbgerechnet passes only the first and
                        // third.
                        var tmpLohndatenMitarbeiterAusstehend = tmplistLohndatenMitarbeiter.Where(w => w.AMALMLohnabrechnungStatus == (int)tmpStatusFilter);

                        // The lazy Where is materialized into a new list here. An empty result
                        // makes SetStatusLohnabrechungNEU return without any change.
                        SetStatusLohnabrechungNEU(pLohndatenKopf, new List<AMAMOLOLohndatenMitarbeiter>(tmpLohndatenMitarbeiterAusstehend), pStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from loading or from the transaction are logged and returned in the
                // result instead of being thrown. A null run or a run without employees returns
                // the freshly created result unchanged.
                tmpResult.Error = true;
                tmpResult.Message = ex.GetBaseException().ToString();
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }

            return tmpResult;

        }

        /// <summary>
        /// Writes pKennzeichnung to every employee that SelectAllNurTmpHinzugefuegt returns for the
        /// run, using a context of its own, and reports failures through AALStrukError.
        /// </summary>
        public static AALStrukError SetLohnabrechungKennzeichnung(AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOEnumLohnabrechnungKennzeichnung pKennzeichnung)
        {
            AALStrukError tmpResult = new AALStrukError();
            try
            {
                if (pLohndatenKopf != null)
                {
                    List<AMAMOLOLohndatenMitarbeiter> tmplistUpdateLohndatenMitarbeiter = null;

                    using (AOMandantLohnContextCore pContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(pContextMandantLohn);
                        tmplistUpdateLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>(
                                   AMADBLOLohndatenMitarbeiter.SelectAllNurTmpHinzugefuegt(pContextMandantLohn, pLohndatenKopf));

                        if (tmplistUpdateLohndatenMitarbeiter != null && tmplistUpdateLohndatenMitarbeiter.Count > 0)
                        {
                            // All selected employees receive the same marker; employees not
                            // returned by the selection keep theirs.
                            tmplistUpdateLohndatenMitarbeiter.ToList().ForEach(c => c.AMALMLohnabrechnungKennzeichnung = (int)pKennzeichnung);
                            AMADBLOLohndatenMitarbeiter.UpdateList(pContextMandantLohn, tmplistUpdateLohndatenMitarbeiter);
                            // There is no transaction here, only UpdateList followed by a single
                            // SaveChanges.
                            pContextMandantLohn.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // As in SetStatusLohnlauf, errors are logged and returned in the result rather
                // than thrown.
                tmpResult.Error = true;
                tmpResult.Message = ex.GetBaseException().ToString();
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }

            return tmpResult;

        }

        /// <summary>
        /// Builds ID/label pairs of payout routes for a payout, chosen by pAuszahlung.Herkunft.
        /// Herkunft 1 lists the employee's payout routes; Herkunft 2 lists, for debt advances only,
        /// active bank accounts and the employee's non-cash routes. It uses the caller's context
        /// and always returns a list.
        /// </summary>
        public static List<AALStrukIDBezeichung> GetListZahlweg(AOMandantLohnContextCore pContextMandantLohn, AALStrukAuszahlung pAuszahlung)
        {
            List<AALStrukIDBezeichung> tmpIDBezeichungList = new List<AALStrukIDBezeichung>();
            List<AMAMOLOMitarbeiterAuszahlung> tmpListMitarbeiterAuszahlung = null;
            List<AMAMOLOFinanzInstitutKonto> tmpListIban = null;
            bool tmpError = false;
            try
            {
                if (pAuszahlung == null)
                {
                    // A null payout only sets tmpError, which skips all lookups. tmpError is not
                    // returned, so callers see an empty list.
                    tmpError = true;
                }

                if (!tmpError)
                {
                    if (pAuszahlung.Herkunft == 1)
                    {
                        // The employee ID comes from the payout's LohndatenMitarbeiterAuszahlung,
                        // passed as a new AMAMOLOMitarbeiter with only AMAMIMitarbeiterID set.
                        tmpListMitarbeiterAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>(
                       AMADBLOMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pAuszahlung.LohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID }, true));

                        if (tmpListMitarbeiterAuszahlung != null)
                        {
                            foreach (var item in tmpListMitarbeiterAuszahlung)
                            {
                                AALStrukIDBezeichung tmpIDBezeichnung = new AALStrukIDBezeichung();
                                tmpIDBezeichnung.ID = item.AMAMAAuszahlungsID;
                                tmpIDBezeichnung.Bezeichnung = item.DisplayText;
                                tmpIDBezeichungList.Add(tmpIDBezeichnung);
                            }
                        }
                    }
                    else if (pAuszahlung.Herkunft == 2)
                    {
                        // Herkunft 2 yields entries only for an advance of type Schulden; a
                        // missing advance or any other type returns an empty list.
                        if (pAuszahlung.MitarbeiterVorschuss != null && pAuszahlung.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Schulden)
                        {
                            tmpListMitarbeiterAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>(
                                                  AMADBLOMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pAuszahlung.MitarbeiterVorschuss.AMAMIMitarbeiterID }, true));

                            // Routes of type Bar are removed, so only non-cash routes remain for
                            // this case.
                            tmpListMitarbeiterAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>(tmpListMitarbeiterAuszahlung.Where(w => w.AMAMAAuszahlungsTyp != (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Bar));

                            tmpListIban = new List<AMAMOLOFinanzInstitutKonto>(AMADBLOFinanzInstitutKonto.SelectAllAktiven(pContextMandantLohn));

                            // Only active institution accounts of kind Konto are offered.
                            tmpListIban = new List<AMAMOLOFinanzInstitutKonto>(tmpListIban.Where(w => w.AMAFIKArtFinanzInstitutKonto == (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Konto));


                            if (tmpListIban != null)
                            {
                                // Accounts are added before the employee's routes, so they come
                                // first in the result. Account entries take their ID from AMAFIKID
                                // and route entries from AMAMAAuszahlungsID, both in the same ID
                                // property.
                                foreach (AMAMOLOFinanzInstitutKonto item in tmpListIban)
                                {
                                    AALStrukIDBezeichung tmpIDBezeichnung = new AALStrukIDBezeichung();
                                    tmpIDBezeichnung.ID = item.AMAFIKID;
                                    tmpIDBezeichnung.Bezeichnung = item.DisplayText;
                                    tmpIDBezeichungList.Add(tmpIDBezeichnung);
                                }
                            }

                            if (tmpListMitarbeiterAuszahlung != null)
                            {
                                foreach (var item in tmpListMitarbeiterAuszahlung)
                                {
                                    AALStrukIDBezeichung tmpIDBezeichnung = new AALStrukIDBezeichung();
                                    tmpIDBezeichnung.ID = item.AMAMAAuszahlungsID;
                                    tmpIDBezeichnung.Bezeichnung = item.DisplayText;
                                    tmpIDBezeichungList.Add(tmpIDBezeichnung);
                                }
                            }

                        }

                    }
                    else
                    {
                        // Any Herkunft other than 1 or 2 returns an empty list.
                        tmpError = true;
                    }
                }
            }
            catch(Exception ex)
            {
                // Errors are logged, and the entries collected so far are returned, so a failure
                // can yield a partial list.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");

            }
            return tmpIDBezeichungList;
        }

        #endregion

    }
}
