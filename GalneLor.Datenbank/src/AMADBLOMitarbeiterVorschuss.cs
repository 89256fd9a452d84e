/*
 * Reads and writes employee advance records of the AMAMOLOMitarbeiterVorschuss set on a payroll
 * client context: counts, balances up to a date, filtered lists, status and link changes, and
 * insert, update and delete. All members are static and take the context from the caller, so they
 * share no state. Most of them return 0, null or an empty collection without querying when the
 * context or a key argument is null. List methods often attach the linked payout and financial
 * account through the SelectOne methods of AMADBLOMitarbeiterAuszahlung and
 * AMADBLOFinanzInstitutKonto. Writes go through AOMandantRepositoryCore with navigation properties
 * cleared around the call and put back from a DeepClone, and the bulk status updates first load
 * their records through SelectAllVorschussEinesZahlauftrag or
 * SelectAllVorschussEinesBuchungsbeleg.
 */
using System;
using System.Collections.Generic;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using GalneLor.Global;
using System.Diagnostics;
using System.Collections.ObjectModel;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Has no fields and is never instantiated by its own code; every method is static and receives
    /// the context as its first argument, so the caller decides which client database is used and
    /// how long the context lives.
    /// </summary>
    public class AMADBLOMitarbeiterVorschuss
    {
        /// <summary>
        /// CheckExistUnternehmenAuszahlung -> AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pFinanzInstitutKontoID"></param>
        /// <param name="pVorschussTyp"></param>
        /// <returns></returns>
        public static int CheckExistUnternehmenAuszahlung(AOMandantLohnContextCore pContextMandantLohn, int pFinanzInstitutKontoID, AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp pVorschussTyp)
        {
            // Stays 0 when the context is null, so a call without a context and an account with no
            // advances of this type give the same answer.
            int iResult = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Counts advances of the given type paid from the given company account; 0
                    // means the account has none of this type.
                    iResult = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(w => w.AMAMVVorschussTyp == (int)pVorschussTyp && w.AMAFIKID == pFinanzInstitutKontoID).Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID).Count();
                }
            
                return iResult;
            }
            catch (Exception ex)
            {
                // GetBaseException follows InnerException down to the innermost exception, so the
                // log entry carries the root cause, such as a database error under an update
                // wrapper, while the exception rethrown below is still the outer one.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                // Rethrowing with throw ex resets the stack trace; the full base exception is
                // written to the log first.
                throw ex;
            }
        }

        /// <summary>
        /// CheckExistUnternehmenAuszahlung -> AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pFinanzInstitutKontoID"></param>
        /// <param name="pVorschussTyp"></param>
        /// <param name="pVorschussStatus"></param>
        /// <returns></returns>
        public static int CheckExistUnternehmenAuszahlung(AOMandantLohnContextCore pContextMandantLohn, int pFinanzInstitutKontoID, AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp pVorschussTyp, AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus pVorschussStatus)
        {
            int iResult = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Narrows the first overload by status: a row counts only if type, status and
                    // paying account all match. The projection to the employee ID does not make
                    // the count distinct, so one employee with three matching advances adds 3, not
                    // 1.
                    iResult = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(w => w.AMAMVVorschussTyp == (int)pVorschussTyp && w.AMAMVVorschussStatus == (int)pVorschussStatus && w.AMAFIKID == pFinanzInstitutKontoID).Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID).Count();
                }

                return iResult;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// CheckExistMitarbeiterAuszahlung -> AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiterAuszahlung"></param>
        /// <param name="pVorschussTyp"></param>
        /// <param name="pVorschussStatus"></param>
        /// <returns></returns>
        public static int CheckExistMitarbeiterAuszahlung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung, AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp pVorschussTyp, AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus pVorschussStatus)
        {
            int iResult = 0;

            try
            {
                // The payout object serves only as a key: both its employee ID and its payout ID
                // must match, so an advance of the same employee under another payout is not
                // counted, and an advance whose payout ID is null never matches.
                if (pContextMandantLohn != null && pMitarbeiterAuszahlung != null)
                {
                    // Counts advances of the given type and status that belong to this employee
                    // payout; a null payout gives 0.
                    iResult = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(w => w.AMAMIMitarbeiterID == pMitarbeiterAuszahlung.AMAMIMitarbeiterID && w.AMAMAAuszahlungsID == pMitarbeiterAuszahlung.AMAMAAuszahlungsID && w.AMAMVVorschussTyp == (int)pVorschussTyp && w.AMAMVVorschussStatus == (int)pVorschussStatus).Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID).Count();
                }

                return iResult;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// CheckExistMitarbeiterAuszahlung -> AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pAuszahlungsID"></param>
        /// <param name="pVorschussTyp"></param>
        /// <returns></returns>
        public static int CheckExistMitarbeiterAuszahlung(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pAuszahlungsID, AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp pVorschussTyp)
        {
            int iResult = 0;

            try
            {
                // Takes the key parts as plain integers and requires both to be positive, so a
                // call for a payout not yet saved, with ID 0, returns 0 without a query. There is
                // no status filter here: every status of the given type counts.
                if (pContextMandantLohn != null && pMitarbeiterID > 0 && pAuszahlungsID > 0)
                {
                    // Counts rows, not employees; for example two advances of the requested type
                    // under payout 4 of employee 12 give 2.
                    iResult = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(w => w.AMAMIMitarbeiterID == pMitarbeiterID && w.AMAMAAuszahlungsID == pAuszahlungsID && w.AMAMVVorschussTyp == (int)pVorschussTyp).Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID).Count();
                }

                return iResult;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// CountAnzahlZahlungImZahlungsauftrag - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftragID"></param>
        /// <returns></returns>
        public static int CountAnzahlZahlungImZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn, int pZahlungsauftragID)
        {
            int iResult = 0;

            try
            {
                if (pContextMandantLohn != null && pZahlungsauftragID > 0)
                {
                    // Counts advances in the payment order that are still entered and outstanding;
                    // a non-positive order ID gives 0.
                    iResult = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(whereClause => whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss && whereClause.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Erfasst_Ausstehend && whereClause.AMAZAZahlungsAuftragID == pZahlungsauftragID).Select(_lohndatenMitabietrAuszahlung => _lohndatenMitabietrAuszahlung.AMAMIMitarbeiterID).Count();
                }

                return iResult;
            }
            catch (Exception exA)
            {
                AALGlobalLog.Write(TraceLevel.Error, exA.GetBaseException().ToString());
                throw exA;
            }
        }

        /// <summary>
        /// SaldoPerDatum -> AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pSaldoPerDatum"></param>
        /// <returns></returns>
        public static decimal SaldoPerDatum(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, DateTime? pSaldoPerDatum)
        {
            decimal dcResult = 0;
            decimal? dcBruttoVorschuesse = 0;
            decimal? dcAbzuegeRueckzahlung = 0;
            decimal? dcAusRueckzahlung = 0;
           
            try
            {
                // Without a context, a positive employee ID and a date, the method returns 0 and
                // runs no query.
                if (pContextMandantLohn != null && pMitarbeiterID > 0 && pSaldoPerDatum.HasValue)
                {
                    // Sum over an empty selection yields null or zero depending on the provider,
                    // so each partial sum is nullable and read with GetValueOrDefault; an employee
                    // without records gives a balance of 0.
                    dcBruttoVorschuesse = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss && whereClause.AMAMVAusRueckZahlungdatum <= pSaldoPerDatum).Sum(s => s.AMAMVBetrag);
                    // Both repayment types, Rueckzahlung and AusserordentlicheRueckzahlung, go
                    // into one sum here that is subtracted as a whole;
                    // SaldoPerDatumNurVerarbeitete keeps them in two sums and subtracts each,
                    // which gives the same kind of total.
                    dcAbzuegeRueckzahlung = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiterID && (whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung || whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.AusserordentlicheRueckzahlung) && whereClause.AMAMVAusRueckZahlungdatum <= pSaldoPerDatum).Sum(s => s.AMAMVBetrag);
                    // Saldokorrektur amounts are added, not subtracted, so a negative stored
                    // amount lowers the balance and a positive one raises it. A row without a date
                    // fails the <= comparison in all three sums and is left out.
                    dcAusRueckzahlung = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Saldokorrektur && whereClause.AMAMVAusRueckZahlungdatum <= pSaldoPerDatum).Sum(s => s.AMAMVBetrag);
                    // Advance balance at the given date: gross advances (type 1) minus repayments
                    // (types 2 and 3) plus type 7 amounts, all with a payout or repayment date on
                    // or before the date. Example: advances 1000, repayments 300 and 200, type 7
                    // 50 gives 1000 - 500 + 50 = 550.
                    dcResult = dcBruttoVorschuesse.GetValueOrDefault() - dcAbzuegeRueckzahlung.GetValueOrDefault() + dcAusRueckzahlung.GetValueOrDefault();
                }

                // No status is filtered in any of the three sums, so records in every status,
                // including provisional ones, count toward this balance.
                return dcResult;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// SaldoPerDatumNurVerarbeitete -> AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <param name="pSaldoPerDatum"></param>
        /// <returns></returns>
        public static decimal SaldoPerDatumNurVerarbeitete(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, DateTime? pSaldoPerDatum)
        {
            decimal dcResult = 0;
            decimal? dcBruttoVorschuesse = 0;
            decimal? dcAbzuegeRueckzahlungAutomatisch = 0;
            decimal? dcAbzuegeRueckzahlungAusserordentlich = 0;
            decimal? dcAusRueckzahlung = 0;

            try
            {
                // Same guard as SaldoPerDatum: context, a positive employee ID and a date are all
                // required, otherwise 0 is returned without any query.
                if (pContextMandantLohn != null && pMitarbeiterID > 0 && pSaldoPerDatum.HasValue)
                {
                    // Advances count only in the Verarbeitet status, so a Vorschuss still in
                    // Erfasst_Provisorisch or Erfasst_Pendent is excluded even when its date lies
                    // before the cut-off.
                    dcBruttoVorschuesse = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss && whereClause.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Verarbeitet && whereClause.AMAMVAusRueckZahlungdatum <= pSaldoPerDatum).Sum(s => s.AMAMVBetrag);
                    // Status 21 is the value UpdateBeziehungZuLohndatenKopfUndStatus sets for
                    // automatic repayments when they are linked to a payroll run.
                    dcAbzuegeRueckzahlungAutomatisch = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung && whereClause.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Rueckzahlung_ImLohnlaufVerrechnet && whereClause.AMAMVAusRueckZahlungdatum <= pSaldoPerDatum).Sum(s => s.AMAMVBetrag);
                    // Extraordinary repayments count only while their status is
                    // Verarbeitet_Zugehoerig_Saldo_Einfluss; like the other three sums, this one
                    // is limited to the employee and to dates on or before the cut-off.
                    dcAbzuegeRueckzahlungAusserordentlich = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.AusserordentlicheRueckzahlung && whereClause.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Verarbeitet_Zugehoerig_Saldo_Einfluss && whereClause.AMAMVAusRueckZahlungdatum <= pSaldoPerDatum).Sum(s => s.AMAMVBetrag);
                    // Status 71 is the value UpdateBeziehungZuLohndatenKopfUndStatus sets for type
                    // 7 records when they are linked to a payroll run.
                    dcAusRueckzahlung = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiterID && whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Saldokorrektur && whereClause.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Saldokorrektur_InLohnabrechnungAvisiert && whereClause.AMAMVAusRueckZahlungdatum <= pSaldoPerDatum).Sum(s => s.AMAMVBetrag);
                    // Same balance as SaldoPerDatum, but each type only counts in its processed
                    // status (type 2 with status 21, type 7 with status 71), so records not yet
                    // linked to a payroll run stay out. Example: processed advance 800, processed
                    // repayments 100 and 50, processed type 7 amount 20 gives 800 - 100 - 50 + 20
                    // = 670.
                    dcResult = dcBruttoVorschuesse.GetValueOrDefault() - dcAbzuegeRueckzahlungAutomatisch.GetValueOrDefault() - dcAbzuegeRueckzahlungAusserordentlich.GetValueOrDefault() + dcAusRueckzahlung.GetValueOrDefault();
                }

                // For a valid call, the difference to SaldoPerDatum on the same date is made up of
                // the records whose status these four filters leave out.
                return dcResult;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// SelectOne - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiterVorschuss"></param>
        /// <returns></returns>
        public static AMAMOLOMitarbeiterVorschuss SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterVorschuss pMitarbeiterVorschuss)
        {
            try
            {
                // Only the probe's AMAMIMitarbeiterID and AMAMVVorschussID are read, so callers
                // can pass a freshly built object holding just those two values, as
                // UpdateBeziehungZuLohndatenKopfUndStatus and Update do with their incoming
                // record.
                if (pContextMandantLohn != null && pMitarbeiterVorschuss != null)
                {
                    // A new repository wraps the caller's context for this call; the payout and
                    // account lookups below receive the same context.
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // ToList loads the matches before the loop, and the loop returns on its first
                    // pass, so if several rows shared the key only the first in result order would
                    // be enriched and returned.
                    foreach (AMAMOLOMitarbeiterVorschuss one in mandantRepository.Select<AMAMOLOMitarbeiterVorschuss>(one => one.AMAMIMitarbeiterID == pMitarbeiterVorschuss.AMAMIMitarbeiterID && one.AMAMVVorschussID == pMitarbeiterVorschuss.AMAMVVorschussID).ToList())
                    {
                        // Display rate and foreign amount are set only for currencies other than
                        // CHF; for CHF they keep their previous values.
                        if (one.AMAMVKWrgISOCode != "CHF")
                        {
                            // DisplayKurs and DisplayBetragFW mirror the stored rate and
                            // foreign-currency amount; a null currency code is also unequal to
                            // "CHF" and so fills them in this method.
                            one.DisplayKurs = one.AMAMVKurs;
                            one.DisplayBetragFW = one.AMAMVBetragFW;
                        }

                        // The linked payout and account are attached as deep clones, so changing
                        // them does not affect the objects the lookup returned.
                        if (one.AMAMAAuszahlungsID != null && one.AMAMAAuszahlungsID > 0)
                        {
                            // The lookup key is an AMAMOLOMitarbeiterAuszahlung holding only
                            // employee and payout ID; GetValueOrDefault cannot yield the default
                            // here because the condition above already requires a positive value.
                            AMAMOLOMitarbeiterAuszahlung mitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung() { AMAMIMitarbeiterID = one.AMAMIMitarbeiterID, AMAMAAuszahlungsID = one.AMAMAAuszahlungsID.GetValueOrDefault() });

                            if (mitarbeiterAuszahlung != null)
                            {
                                // When the lookup returns null, MitarbeiterAuszahlung is left as
                                // the repository loaded it rather than set to null.
                                one.MitarbeiterAuszahlung = mitarbeiterAuszahlung.DeepClone<AMAMOLOMitarbeiterAuszahlung>();
                            }
                        }

                        if (one.AMAFIKID != null && one.AMAFIKID > 0)
                        {
                            // Accounts are looked up by AMAFIKID alone, without the employee ID,
                            // since the key object gets only that field.
                            AMAMOLOFinanzInstitutKonto finanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto() { AMAFIKID = one.AMAFIKID.GetValueOrDefault() });
                            
                            if (finanzInstitutKonto != null)
                            {
                                one.FinanzInstitutKonto = finanzInstitutKonto.DeepClone<AMAMOLOFinanzInstitutKonto>();
                            }
                        }

                        // Returns the first match for employee and advance ID, or null if none
                        // exists.
                        return one;
                    }
                }

                // Reached when an argument is null or no row matches the employee and advance ID.
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// SelectAll - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiterVorschuss> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Created before the try, so a null context yields an empty collection, never null.
            ObservableCollection<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuesse = new ObservableCollection<AMAMOLOMitarbeiterVorschuss>();
            
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // If the table does not exist, an empty collection is returned instead of a
                    // query error.
                    if (mandantRepository.TableExist<AMAMOLOMitarbeiterVorschuss>() == true)
                    {
                        // Loaded without any filter, and this method attaches no payout, account
                        // or display fields, unlike the employee-based overloads; callers get the
                        // rows as the repository returns them.
                        List<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuessList = mandantRepository.Select<AMAMOLOMitarbeiterVorschuss>().ToList();

                        mitarbeiterVorschuesse.Clear();

                        // Copying item by item into the ObservableCollection keeps the query
                        // order; each Add raises a collection change notification.
                        foreach (AMAMOLOMitarbeiterVorschuss one in mitarbeiterVorschuessList)
                        {
                            mitarbeiterVorschuesse.Add(one);
                        }
                    }
                }

                return mitarbeiterVorschuesse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// SelectAll - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiter"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiterVorschuss> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            ObservableCollection<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuesse = new ObservableCollection<AMAMOLOMitarbeiterVorschuss>();

            try
            {
                if (pContextMandantLohn != null && pMitarbeiter != null)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    
                    // Every type and status of the employee is returned, from provisional advances
                    // to processed repayments, in the order the repository delivers them; nothing
                    // is sorted.
                    List<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuessList = mandantRepository.Select<AMAMOLOMitarbeiterVorschuss>(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID).ToList();
                    
                    mitarbeiterVorschuesse.Clear();

                    foreach (AMAMOLOMitarbeiterVorschuss one in mitarbeiterVorschuessList)
                    {
                        // Unlike SelectOne, a null or empty currency code does not fill the
                        // display fields.
                        if (!String.IsNullOrEmpty(one.AMAMVKWrgISOCode) && one.AMAMVKWrgISOCode != "CHF")
                        {
                            one.DisplayKurs = one.AMAMVKurs;
                            one.DisplayBetragFW = one.AMAMVBetragFW;
                        }

                        // Each record with a positive payout ID triggers its own payout lookup,
                        // and likewise for the account below, so a long history means up to two
                        // further lookup calls per record.
                        if (one.AMAMAAuszahlungsID != null && one.AMAMAAuszahlungsID > 0)
                        {
                            AMAMOLOMitarbeiterAuszahlung mitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung() { AMAMIMitarbeiterID = one.AMAMIMitarbeiterID, AMAMAAuszahlungsID = one.AMAMAAuszahlungsID.GetValueOrDefault() });

                            if (mitarbeiterAuszahlung != null)
                            {
                                one.MitarbeiterAuszahlung = mitarbeiterAuszahlung.DeepClone<AMAMOLOMitarbeiterAuszahlung>();
                            }
                        }

                        if (one.AMAFIKID != null && one.AMAFIKID > 0)
                        {
                            AMAMOLOFinanzInstitutKonto finanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto() { AMAFIKID = one.AMAFIKID.GetValueOrDefault() });
                            
                            if (finanzInstitutKonto != null)
                            {
                                one.FinanzInstitutKonto = finanzInstitutKonto.DeepClone<AMAMOLOFinanzInstitutKonto>();
                            }
                        }

                        mitarbeiterVorschuesse.Add(one);
                    }
                }

                return mitarbeiterVorschuesse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// SelectAll - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenKopf"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <param name="pNurTypRueckzahlungen"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiterVorschuss> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, bool pNurTypRueckzahlungen)
        {
            IEnumerable<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschussList = null;
            ObservableCollection<AMAMOLOMitarbeiterVorschuss> lohndatenMitarbeiterAuszahlungen = new ObservableCollection<AMAMOLOMitarbeiterVorschuss>();
            
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // A given payroll head takes precedence: all records linked to that run are
                    // loaded for every employee and every type, and both pLohndatenMitarbeiter and
                    // pNurTypRueckzahlungen are ignored.
                    if (pLohndatenKopf != null)
                    {
                        // A record matches only when year, period and run number all equal those
                        // of the head; two runs of the same period differ only in AMALKLaufNr.
                        mitarbeiterVorschussList = mandantRepository.Select<AMAMOLOMitarbeiterVorschuss>(whereClause => whereClause.AMAKJJahr == pLohndatenKopf.AMAKJJahr && whereClause.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && whereClause.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr).ToList();
                    }
                    else if (pLohndatenMitarbeiter != null)
                    {
                        // With pNurTypRueckzahlungen only repayments (types 2 and 3) of the
                        // employee's run are loaded; the flag is ignored when a payroll head is
                        // given.
                        if (pNurTypRueckzahlungen == false)
                        {
                            // Same three-part run key as for the head, narrowed to the employee of
                            // pLohndatenMitarbeiter; all types are returned.
                            mitarbeiterVorschussList = mandantRepository.Select<AMAMOLOMitarbeiterVorschuss>(whereClause => whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr).ToList();
                        }
                        else
                        {
                            mitarbeiterVorschussList = mandantRepository.Select<AMAMOLOMitarbeiterVorschuss>(whereClause => whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID && whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && (whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung || whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.AusserordentlicheRueckzahlung)).ToList();
                        }
                    }

                    lohndatenMitarbeiterAuszahlungen.Clear();

                    // If neither payroll head nor employee payroll data is given, the list is
                    // still null here and the loop throws.
                    foreach (AMAMOLOMitarbeiterVorschuss one in mitarbeiterVorschussList)
                    {
                        lohndatenMitarbeiterAuszahlungen.Add(one);
                    }
                }

                // The returned records carry no attached payout, account or display fields from
                // this method.
                return lohndatenMitarbeiterAuszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// SelectAll - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiter"></param>
        /// <param name="pBisDatum"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiterVorschuss> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, DateTime pBisDatum)
        {
            ObservableCollection<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuesse = new ObservableCollection<AMAMOLOMitarbeiterVorschuss>();

            try
            {
                if (pContextMandantLohn != null && pMitarbeiter != null)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Open records up to the date: Erfasst_Pendent plus the unlinked statuses 20,
                    // 30 and 70 set when a payroll link is removed.
                    List<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuessList = mandantRepository.Select<AMAMOLOMitarbeiterVorschuss>(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID && whereClause.AMAMVAusRueckZahlungdatum <= pBisDatum && (whereClause.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Erfasst_Pendent || whereClause.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Rueckzahlung_VerrechnungAustehend || whereClause.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.AusserordentlicheRueckzahlung_AvisierungInLohnabrechnung || whereClause.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Saldokorrektur_AvisierungInLohnabrechnung)).ToList();

                    mitarbeiterVorschuesse.Clear();

                    // Records of every type are kept as long as their status is one of the four
                    // listed, so repayments and Saldokorrektur records appear next to advances;
                    // unlike the overload without a date, DisplayKurs and DisplayBetragFW are not
                    // filled here.
                    foreach (AMAMOLOMitarbeiterVorschuss one in mitarbeiterVorschuessList)
                    {
                        if (one.AMAMAAuszahlungsID != null && one.AMAMAAuszahlungsID > 0)
                        {
                            AMAMOLOMitarbeiterAuszahlung mitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung() { AMAMIMitarbeiterID = one.AMAMIMitarbeiterID, AMAMAAuszahlungsID = one.AMAMAAuszahlungsID.GetValueOrDefault() });

                            if (mitarbeiterAuszahlung != null)
                            {
                                one.MitarbeiterAuszahlung = mitarbeiterAuszahlung.DeepClone<AMAMOLOMitarbeiterAuszahlung>();
                            }
                        }

                        if (one.AMAFIKID != null && one.AMAFIKID > 0)
                        {
                            AMAMOLOFinanzInstitutKonto finanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto() { AMAFIKID = one.AMAFIKID.GetValueOrDefault() });

                            if (finanzInstitutKonto != null)
                            {
                                one.FinanzInstitutKonto = finanzInstitutKonto.DeepClone<AMAMOLOFinanzInstitutKonto>();
                            }
                        }

                        mitarbeiterVorschuesse.Add(one);
                    }
                }

                return mitarbeiterVorschuesse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// SelectAllVorschuesseAuszahlungAusstehend - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pMitarbeiter"></param>
        /// <param name="pBisDatum"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiterVorschuss> SelectAllVorschuesseAuszahlungAusstehend(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, DateTime pBisDatum)
        {
            ObservableCollection<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuesse = new ObservableCollection<AMAMOLOMitarbeiterVorschuss>();
            
            try
            {
                if (pContextMandantLohn != null && pMitarbeiter != null)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    
                    // Only advances (type 1) that are still provisional, that is, not yet paid
                    // out, up to the date.
                    List<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuessList = mandantRepository.Select<AMAMOLOMitarbeiterVorschuss>(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID && whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss && whereClause.AMAMVAusRueckZahlungdatum <= pBisDatum && whereClause.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Erfasst_Provisorisch).ToList();
                    
                    mitarbeiterVorschuesse.Clear();

                    // Records come back as loaded, without payout or account attached, in
                    // repository order.
                    foreach (AMAMOLOMitarbeiterVorschuss one in mitarbeiterVorschuessList)
                    {
                        mitarbeiterVorschuesse.Add(one);
                    }
                }

                return mitarbeiterVorschuesse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// SelectAllVorschussAuszahlungenPendent - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pAuszahlungsStatus"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiterVorschuss> SelectAllVorschussAuszahlungenPendent(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus pAuszahlungsStatus)
        {
            ObservableCollection<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuesse = new ObservableCollection<AMAMOLOMitarbeiterVorschuss>();
            
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The type filter runs in the database, the status filter and sort in memory
                    // on the loaded list.
                    IEnumerable<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschussList = mandantRepository.Select<AMAMOLOMitarbeiterVorschuss>(whereClause => whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss).ToList();
                    // For Erledigt_Ausbezahlt, every payout status at or above that value is
                    // taken, so deferred payouts are included; any other status must match
                    // exactly. This depends on the numeric order of the status enum.
                    if (pAuszahlungsStatus == AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Erledigt_Ausbezahlt)
                    {
                        //... zu übernehmm, wurde ausbezahlt oder zuruckgestellt
                        mitarbeiterVorschussList = mitarbeiterVorschussList.Where(w => w.AMAMVAuszahlungsStatus >= (int)pAuszahlungsStatus).ToList();
                    }
                    else
                    {
                        // Any status other than Erledigt_Ausbezahlt must match exactly; the stored
                        // payout status is compared with the numeric value of the enum passed in.
                        mitarbeiterVorschussList = mitarbeiterVorschussList.Where(w => w.AMAMVAuszahlungsStatus == (int)pAuszahlungsStatus).ToList();
                    }

                    // Sorted ascending by AMAMVAusRueckZahlungdatum in memory; OrderBy is stable,
                    // so records with the same date keep their loaded order.
                    mitarbeiterVorschussList = mitarbeiterVorschussList.OrderBy(o => o.AMAMVAusRueckZahlungdatum).ToList();

                    mitarbeiterVorschuesse.Clear();

                    //... FinanzinstitutKonto-Objekte alle Holen
                    List<AMAMOLOFinanzInstitut> finanzInstituteKonten = AMADBLOFinanzInstitut.SelectAll(pContextMandantLohn);
                    
                    foreach (AMAMOLOMitarbeiterVorschuss one in mitarbeiterVorschussList)
                    {
                        if (one.AMAMAAuszahlungsID != null && one.AMAMAAuszahlungsID > 0)
                        {
                            // The payout lookup still runs once per record with a positive payout
                            // ID.
                            AMAMOLOMitarbeiterAuszahlung mitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung() { AMAMIMitarbeiterID = one.AMAMIMitarbeiterID, AMAMAAuszahlungsID = one.AMAMAAuszahlungsID.GetValueOrDefault() });

                            if (mitarbeiterAuszahlung != null)
                            {
                                one.MitarbeiterAuszahlung = mitarbeiterAuszahlung.DeepClone<AMAMOLOMitarbeiterAuszahlung>();
                            }
                        }

                        if (one.AMAFIKID != null && one.AMAFIKID > 0)
                        {
                            AMAMOLOFinanzInstitutKonto finanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto() { AMAFIKID = one.AMAFIKID.GetValueOrDefault() }, finanzInstituteKonten);
                            
                            if (finanzInstitutKonto != null)
                            {
                                one.FinanzInstitutKonto = finanzInstitutKonto.DeepClone<AMAMOLOFinanzInstitutKonto>();
                            }
                        }

                        mitarbeiterVorschuesse.Add(one);
                    }
                }

                return mitarbeiterVorschuesse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// SelectAllVorschussAuszahlungenErledigt - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiterVorschuss> SelectAllVorschussAuszahlungenErledigt(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuesse = new ObservableCollection<AMAMOLOMitarbeiterVorschuss>();
            
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    
                    // Only the Vorschuss type with payout status Ausbezahlt or Zurueckgestellt is
                    // loaded; the first ToList runs the query, and the OrderBy by date then runs
                    // in memory.
                    List<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuessList = mandantRepository.Select<AMAMOLOMitarbeiterVorschuss>(whereClause => whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss && (whereClause.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Ausbezahlt || whereClause.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Zurueckgestellt)).ToList().OrderBy(o => o.AMAMVAusRueckZahlungdatum).ToList();

                    mitarbeiterVorschuesse.Clear();

                    foreach (AMAMOLOMitarbeiterVorschuss one in mitarbeiterVorschuessList)
                    {
                        if (one.AMAMAAuszahlungsID != null && one.AMAMAAuszahlungsID > 0)
                        {
                            AMAMOLOMitarbeiterAuszahlung mitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung() { AMAMIMitarbeiterID = one.AMAMIMitarbeiterID, AMAMAAuszahlungsID = one.AMAMAAuszahlungsID.GetValueOrDefault() });

                            if (mitarbeiterAuszahlung != null)
                            {
                                one.MitarbeiterAuszahlung = mitarbeiterAuszahlung.DeepClone<AMAMOLOMitarbeiterAuszahlung>();
                            }
                        }

                        if (one.AMAFIKID != null && one.AMAFIKID > 0)
                        {
                            AMAMOLOFinanzInstitutKonto finanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto()  { AMAFIKID = one.AMAFIKID.GetValueOrDefault() });
                            
                            if (finanzInstitutKonto != null)
                            {
                                one.FinanzInstitutKonto = finanzInstitutKonto.DeepClone<AMAMOLOFinanzInstitutKonto>();
                            }
                        }

                        // Of the list methods in this class, only this one also attaches the
                        // payment order, looked up by AMAZAZahlungsAuftragID and stored as a
                        // DeepClone in ZahlungsAuftrag.
                        if (one.AMAZAZahlungsAuftragID != null && one.AMAZAZahlungsAuftragID > 0)
                        {
                            AMAMOLOZahlungsAuftrag zahlungsAuftrag = AMADBLOZahlungsAuftrag.SelectOne(pContextMandantLohn, new AMAMOLOZahlungsAuftrag() { AMAZAZahlungsAuftragID = one.AMAZAZahlungsAuftragID.GetValueOrDefault() });

                            if (zahlungsAuftrag != null)
                            {
                                one.ZahlungsAuftrag = zahlungsAuftrag.DeepClone<AMAMOLOZahlungsAuftrag>();
                            }
                        }

                        mitarbeiterVorschuesse.Add(one);
                    }
                }

                return mitarbeiterVorschuesse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// SelectAllSonstigenAuszahlungenZumBuchen - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static List<AMAMOLOMitarbeiterVorschuss> SelectAllSonstigenAuszahlungenZumBuchen(AOMandantLohnContextCore pContextMandantLohn)
        {
            // A plain List rather than an ObservableCollection; it stays empty when the context is
            // null.
            List<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuesse = new List<AMAMOLOMitarbeiterVorschuss>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Only advances not yet in a payment order and waiting to be booked; sorted by
                    // date in memory after loading.
                    var mitarbeiterVorschuesseList = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Include(v => v.Mitarbeiter).AsNoTracking().
                        Where(whereClause => whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss &&
                         whereClause.AMAZAZahlungsAuftragID == null &&
                         whereClause.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Ausstehend_zum_Buchen).ToList().OrderBy(o => o.AMAMVAusRueckZahlungdatum).ToList();

                    mitarbeiterVorschuesse.Clear();

                    // Mitarbeiter comes from the Include above, while payout and account are
                    // attached per record through the lookups below.
                    foreach (AMAMOLOMitarbeiterVorschuss one in mitarbeiterVorschuesseList)
                    {
                        if (one.AMAMAAuszahlungsID != null && one.AMAMAAuszahlungsID > 0)
                        {
                            AMAMOLOMitarbeiterAuszahlung mitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung() { AMAMIMitarbeiterID = one.AMAMIMitarbeiterID, AMAMAAuszahlungsID = one.AMAMAAuszahlungsID.GetValueOrDefault() });

                            if (mitarbeiterAuszahlung != null)
                            {
                                one.MitarbeiterAuszahlung = mitarbeiterAuszahlung.DeepClone<AMAMOLOMitarbeiterAuszahlung>();
                            }
                        }

                        if (one.AMAFIKID != null && one.AMAFIKID > 0)
                        {
                            AMAMOLOFinanzInstitutKonto finanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto() { AMAFIKID = one.AMAFIKID.GetValueOrDefault() });

                            if (finanzInstitutKonto != null)
                            {
                                one.FinanzInstitutKonto = finanzInstitutKonto.DeepClone<AMAMOLOFinanzInstitutKonto>();
                            }
                        }

                        mitarbeiterVorschuesse.Add(one);
                    }
                }

                return mitarbeiterVorschuesse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// SelectAllAusserordentlicheRueckzahlungenZumBuchen - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static List<AMAMOLOMitarbeiterVorschuss> SelectAllAusserordentlicheRueckzahlungenZumBuchen(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Returns a List like SelectAllSonstigenAuszahlungenZumBuchen, with the same Include
            // of Mitarbeiter, the same date sort and the same per-record enrichment; only the type
            // and payout status filters differ.
            List<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuesse = new List<AMAMOLOMitarbeiterVorschuss>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Extraordinary repayments without a payment order and with an empty payout
                    // status are the ones not yet booked; UpdateStatusAndBuchungsbeleg resets them
                    // to this state.
                    var mitarbeiterVorschuesseList = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Include(v => v.Mitarbeiter).AsNoTracking().
                                                                         Where(whereClause => whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung_Ausserordentlich 
                                                                          && whereClause.AMAZAZahlungsAuftragID == null
                                                                          && whereClause.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.EMPTY).ToList().OrderBy(o => o.AMAMVAusRueckZahlungdatum).ToList();

                    mitarbeiterVorschuesse.Clear();

                    foreach (AMAMOLOMitarbeiterVorschuss one in mitarbeiterVorschuesseList)
                    {
                        if (one.AMAMAAuszahlungsID != null && one.AMAMAAuszahlungsID > 0)
                        {
                            AMAMOLOMitarbeiterAuszahlung mitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung() { AMAMIMitarbeiterID = one.AMAMIMitarbeiterID, AMAMAAuszahlungsID = one.AMAMAAuszahlungsID.GetValueOrDefault() });

                            if (mitarbeiterAuszahlung != null)
                            {
                                one.MitarbeiterAuszahlung = mitarbeiterAuszahlung.DeepClone<AMAMOLOMitarbeiterAuszahlung>();
                            }
                        }

                        if (one.AMAFIKID != null && one.AMAFIKID > 0)
                        {
                            AMAMOLOFinanzInstitutKonto finanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto() { AMAFIKID = one.AMAFIKID.GetValueOrDefault() });

                            if (finanzInstitutKonto != null)
                            {
                                one.FinanzInstitutKonto = finanzInstitutKonto.DeepClone<AMAMOLOFinanzInstitutKonto>();
                            }
                        }

                        mitarbeiterVorschuesse.Add(one);
                    }
                }

                return mitarbeiterVorschuesse;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Count - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftragID"></param>
        /// <param name="pAuszahlungsStatusyp"></param>
        /// <returns></returns>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pZahlungsauftragID, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus pAuszahlungsStatusyp)
        {
            int iResult = 0;

            try
            {
                // The order ID must be positive; unlike CountAnzahlZahlungImZahlungsauftrag the
                // payout status comes from the caller, so for example a Wartet_auf_Zahlung
                // argument counts only the advances of that order still in that status.
                if (pContextMandantLohn != null && pZahlungsauftragID > 0)
                {
                    // Counts advances in the payment order with the given payout status; the enum
                    // is the payroll payout status, compared by its numeric value.
                    iResult = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Where(whereClause => whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss && whereClause.AMAZAZahlungsAuftragID == pZahlungsauftragID && whereClause.AMAMVAuszahlungsStatus == (int)pAuszahlungsStatusyp).Count();
                }
            
                return iResult;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// SelectAllVorschussEinesZahlauftrag - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftragID"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiterVorschuss> SelectAllVorschussEinesZahlauftrag(AOMandantLohnContextCore pContextMandantLohn, int pZahlungsauftragID)
        {
            // Returns null rather than an empty collection when the context is null; the update
            // methods that wrap this result in a new List would then throw.
            ObservableCollection<AMAMOLOMitarbeiterVorschuss> lohndatenMitarbeiterAuszahlungen = null;
            
            try
            {
                // The order ID is not checked: 0 queries rows whose order ID is 0, and rows with a
                // null order ID never match. Mitarbeiter and MitarbeiterAuszahlung are loaded with
                // the records, and the update methods clone and put them back around each write.
                if (pContextMandantLohn != null)
                {
                    // Only advances (type 1) belong to a payment order here; other types are never
                    // returned.
                    lohndatenMitarbeiterAuszahlungen = new ObservableCollection<AMAMOLOMitarbeiterVorschuss>(pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Include(m => m.Mitarbeiter).Include(a => a.MitarbeiterAuszahlung).AsNoTracking().Where(whereClause => whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss && whereClause.AMAZAZahlungsAuftragID == pZahlungsauftragID).ToList().OrderBy(o => o.AMAMVAusRueckZahlungdatum));
                }

                return lohndatenMitarbeiterAuszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// SelectAllVorschussEinesBuchungsbeleg - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pBuchungsbelegID"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOMitarbeiterVorschuss> SelectAllVorschussEinesBuchungsbeleg(AOMandantLohnContextCore pContextMandantLohn, int pBuchungsbelegID)
        {
            ObservableCollection<AMAMOLOMitarbeiterVorschuss> lohndatenMitarbeiterAuszahlungen = null;

            try
            {
                // Same shape as SelectAllVorschussEinesZahlauftrag, keyed by AMABBBelegID and
                // returning null for a null context; the voucher ID it filters on is the one
                // UpdateStatusUndBelegIDEinesZahlungsauftrag writes.
                if (pContextMandantLohn != null)
                {
                    // A booking voucher holds both advances and extraordinary repayments.
                    lohndatenMitarbeiterAuszahlungen = new ObservableCollection<AMAMOLOMitarbeiterVorschuss>(pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.AsNoTracking().Include(m => m.Mitarbeiter).Include(a => a.MitarbeiterAuszahlung).AsNoTracking().Where(whereClause => (whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss || whereClause.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung_Ausserordentlich) && whereClause.AMABBBelegID == pBuchungsbelegID).ToList().OrderBy(o => o.AMAMVAusRueckZahlungdatum));
                }

                return lohndatenMitarbeiterAuszahlungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// SelectHoechsteVorschussID - AMADBLOMitarbeiterVorschuss
        /// </summary>
        public static int SelectHoechsteVorschussID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterVorschuss pMitarbeiterVorschuss)
        {
            int iResult = 0;
            
            try
            {
                // pMitarbeiterVorschuss is read only for its employee ID.
                if (pContextMandantLohn != null)
                {
                    // Max on an empty sequence of a non-nullable int throws, so the count is
                    // checked first; an employee without advances yields 0.
                    if (pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.Where(_mitarbeiterVorschuss => _mitarbeiterVorschuss.AMAMIMitarbeiterID == pMitarbeiterVorschuss.AMAMIMitarbeiterID).Select(_mitarbeiterVorschuss => _mitarbeiterVorschuss.AMAMVVorschussID).Count() > 0)
                    {
                        // The maximum spans every type and status of the employee, so IDs rise
                        // across all records: an employee holding IDs 1, 2 and 5 gets 5 here and
                        // Insert assigns 6. Only the maximum matters, so after deleting ID 5 the
                        // next insert gets 3.
                        iResult = pContextMandantLohn.AMAMOLOMitarbeiterVorschuss.Where(_mitarbeiterVorschuss => _mitarbeiterVorschuss.AMAMIMitarbeiterID == pMitarbeiterVorschuss.AMAMIMitarbeiterID).Select(_mitarbeiterVorschuss => _mitarbeiterVorschuss.AMAMVVorschussID).Max();
                    }
                }

                return iResult;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// InsertOderUpdate  - AMADBLOMitarbeiterVorschuss
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterVorschuss pMitarbeiterVorschuss, bool pNeuModus)
        {
            // There is no try block here: Insert and Update log and rethrow themselves. The record
            // Insert returns is discarded, so the caller keeps the object it passed in, which
            // Insert has given its new ID, GUID and history fields.
            if (pContextMandantLohn != null)
            {
                // Insert assigns the ID and the creation history; Update keeps the existing
                // creator.
                if (pNeuModus == true)
                {
                    Insert(pContextMandantLohn, pMitarbeiterVorschuss);
                }
                else
                {
                    // pAufrufAusMigrationDB is left at false, so the change fields are taken from
                    // SetHistorieForUpdate.
                    Update(pContextMandantLohn, pMitarbeiterVorschuss);
                }
            }
        }

        /// <summary>
        /// MitarbeiterVorschussUpdateBeziehungUndStatus - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pLohndatenKopf"></param>
        /// <param name="pLohndatenMitarbeiter"></param>
        /// <param name="pNurTypRueckzahlungen"></param>
        public static void MitarbeiterVorschussUpdateBeziehungUndStatus(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, bool pNurTypRueckzahlungen)
        {
            try
            {
                // SelectAll loads by payroll head if one is given, otherwise by the employee's
                // payroll data; if both are null it throws, and this method only logs the error.
                List<AMAMOLOMitarbeiterVorschuss> mitarbeiterVorschuesse = new List<AMAMOLOMitarbeiterVorschuss>(SelectAll(pContextMandantLohn, pLohndatenKopf, pLohndatenMitarbeiter, pNurTypRueckzahlungen));

                if (mitarbeiterVorschuesse != null)
                {
                    // Without a payroll head one is built from the employee's year, period and run
                    // number, because UpdateBeziehungZuLohndatenKopfUndStatus does nothing when
                    // the head is null.
                    if (pLohndatenKopf == null)
                    {
                        // Reaching this point without a head means SelectAll took the employee
                        // branch, so pLohndatenMitarbeiter is non-null; in the unlinking branch
                        // used below, the fields of this head are never read.
                        pLohndatenKopf = new AMAMOLOLohndatenKopf();
                        pLohndatenKopf.AMAKJJahr = pLohndatenMitarbeiter.AMAKJJahr;
                        pLohndatenKopf.AMAAPPeriodeID = pLohndatenMitarbeiter.AMAAPPeriodeID;
                        pLohndatenKopf.AMALKLaufNr = pLohndatenMitarbeiter.AMALKLaufNr;
                    }

                    // Records are processed one by one; an exception on one record ends the loop
                    // through the catch below, so earlier records have already gone to the
                    // repository and later ones are untouched.
                    foreach (AMAMOLOMitarbeiterVorschuss one in mitarbeiterVorschuesse)
                    {
                        // Always called with true, so this method only ever removes the link to
                        // the payroll run and resets the status.
                        UpdateBeziehungZuLohndatenKopfUndStatus(pContextMandantLohn, true, one, pLohndatenKopf);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
        }

        /// <summary>
        /// UpdateStatusAndZahlungsauftrag -  AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftrag"></param>
        public static void UpdateStatusAndZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftrag pZahlungsauftrag)
        {
            if (pContextMandantLohn != null && pZahlungsauftrag != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // SelectAllVorschussEinesZahlauftrag returns only the Vorschuss type, so other
                    // record types linked to the same order keep their values.
                    List<AMAMOLOMitarbeiterVorschuss> mitArbeiterVorschuessList = new List<AMAMOLOMitarbeiterVorschuss>(SelectAllVorschussEinesZahlauftrag(pContextMandantLohn, pZahlungsauftrag.AMAZAZahlungsAuftragID));

                    foreach (AMAMOLOMitarbeiterVorschuss one in mitArbeiterVorschuessList)
                    {
                        // Removing the payment order puts each advance back to
                        // Ausstehend_Zahlungsauftrag and clears the order ID, so it can be added
                        // to an order again.
                        one.AMAMVAuszahlungsStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Ausstehend_Zahlungsauftrag;
                        // With the order ID cleared, the record no longer appears in
                        // SelectAllVorschussEinesZahlauftrag or in either count by payment order.
                        one.AMAZAZahlungsAuftragID = null;

                        // SetHistorieForUpdate supplies changer and change date; if it returns
                        // null, the values loaded with the record are kept.
                        ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();

                        if (historie != null)
                        {
                            one.AHIAenderer = historie.AHIAenderer;
                            one.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                            historie = null;
                        }

                        // Navigation properties are detached for the update so only this row is
                        // written, then restored from the clone; this pattern repeats in every
                        // update below.
                        AMAMOLOMitarbeiterVorschuss clone = one.DeepClone<AMAMOLOMitarbeiterVorschuss>();
                        one.Mitarbeiter = null;
                        one.FinanzInstitutKonto = null;
                        one.MitarbeiterAuszahlung = null;
                        one.LohndatenKopf = null;
                        one.FinanzInstitutKonto = null;
                        // Each record is handed to the repository on its own inside the loop; an
                        // exception stops the loop, so records before it have already gone to
                        // Update while later ones keep their old status.
                        mandantRepository.Update<AMAMOLOMitarbeiterVorschuss>(one);

                        one.Mitarbeiter = clone.Mitarbeiter;
                        one.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                        one.MitarbeiterAuszahlung = clone.MitarbeiterAuszahlung;
                        one.LohndatenKopf = clone.LohndatenKopf;
                        one.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// UpdateStatusAndBuchungsbeleg -  AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pBuchungsbeleg"></param>
        public static void UpdateStatusAndBuchungsbeleg(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOBuchungsbeleg pBuchungsbeleg)
        {
            if (pContextMandantLohn != null && pBuchungsbeleg != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Both the Vorschuss and the Rueckzahlung_Ausserordentlich types are loaded
                    // for the voucher, matching the two branches below.
                    List<AMAMOLOMitarbeiterVorschuss> mitArbeiterVorschuessList = new List<AMAMOLOMitarbeiterVorschuss>(SelectAllVorschussEinesBuchungsbeleg(pContextMandantLohn, pBuchungsbeleg.AMABBBelegID));

                    foreach (AMAMOLOMitarbeiterVorschuss one in mitArbeiterVorschuessList)
                    {
                        // Removing the booking voucher restores the pre-booking state per type:
                        // advances go back to Ausstehend_zum_Buchen, extraordinary repayments to
                        // EMPTY, which are the filters the two ZumBuchen lists use. Other types
                        // keep their payout status.
                        if (one.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss)
                        {
                            one.AMAMVAuszahlungsStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Ausstehend_zum_Buchen;
                        }
                        else if (one.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung_Ausserordentlich)
                        {
                            one.AMAMVAuszahlungsStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.EMPTY;
                        }

                        // The voucher ID is cleared for every loaded record, so none is found by
                        // SelectAllVorschussEinesBuchungsbeleg afterwards. The payment order ID is
                        // kept, so an advance booked from a payment order does not appear in
                        // SelectAllSonstigenAuszahlungenZumBuchen, which needs a null order ID.
                        one.AMABBBelegID = null;

                        ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();

                        if (historie != null)
                        {
                            one.AHIAenderer = historie.AHIAenderer;
                            one.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                            historie = null;
                        }

                        AMAMOLOMitarbeiterVorschuss clone = one.DeepClone<AMAMOLOMitarbeiterVorschuss>();
                        one.Mitarbeiter = null;
                        one.FinanzInstitutKonto = null;
                        one.MitarbeiterAuszahlung = null;
                        one.LohndatenKopf = null;
                        one.FinanzInstitutKonto = null;
                        mandantRepository.Update<AMAMOLOMitarbeiterVorschuss>(one);

                        one.Mitarbeiter = clone.Mitarbeiter;
                        one.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                        one.MitarbeiterAuszahlung = clone.MitarbeiterAuszahlung;
                        one.LohndatenKopf = clone.LohndatenKopf;
                        one.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// UpdateStatusEinesZahlungsauftrag -  AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftrag"></param>
        /// <param name="pAuszahlungsStatus"></param>
        public static void UpdateStatusEinesZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftrag pZahlungsauftrag, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus pAuszahlungsStatus)
        {
            if (pContextMandantLohn != null && pZahlungsauftrag != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Only Vorschuss records of the order are loaded, so the advance status
                    // changes below apply to advances alone.
                    List<AMAMOLOMitarbeiterVorschuss> mitArbeiterVorschuessList = new List<AMAMOLOMitarbeiterVorschuss>(SelectAllVorschussEinesZahlauftrag(pContextMandantLohn, pZahlungsauftrag.AMAZAZahlungsAuftragID));

                    foreach (AMAMOLOMitarbeiterVorschuss one in mitArbeiterVorschuessList)
                    {
                        // The payout status is an int shared with the payroll payout status enum;
                        // the advance status follows it. A paid-out advance moves from provisional
                        // to pending, and one set back to waiting moves from pending to
                        // provisional.
                        one.AMAMVAuszahlungsStatus = (int)pAuszahlungsStatus;

                        // Worked example: with Erledigt_Ausbezahlt, a record in
                        // Erfasst_Provisorisch becomes Erfasst_Pendent, while one already in
                        // Verarbeitet keeps that status and only its payout status changes.
                        if (pAuszahlungsStatus == AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Erledigt_Ausbezahlt)
                        {
                            if (one.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Erfasst_Provisorisch)
                            {
                                one.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Erfasst_Pendent;
                            }
                        }
                        else if (pAuszahlungsStatus == AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Wartet_auf_Zahlung)
                        {
                            // Any payout status argument other than these two changes only
                            // AMAMVAuszahlungsStatus and leaves the advance status as it is.
                            if (one.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Erfasst_Pendent)
                            {
                                one.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Erfasst_Provisorisch;
                            }
                        }

                        ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();

                        if (historie != null)
                        {
                            one.AHIAenderer = historie.AHIAenderer;
                            one.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                            historie = null;
                        }

                        AMAMOLOMitarbeiterVorschuss clone = one.DeepClone<AMAMOLOMitarbeiterVorschuss>();
                        one.Mitarbeiter = null;
                        one.FinanzInstitutKonto = null;
                        one.MitarbeiterAuszahlung = null;
                        one.LohndatenKopf = null;
                        one.FinanzInstitutKonto = null;
                        mandantRepository.Update<AMAMOLOMitarbeiterVorschuss>(one);

                        one.Mitarbeiter = clone.Mitarbeiter;
                        one.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                        one.MitarbeiterAuszahlung = clone.MitarbeiterAuszahlung;
                        one.LohndatenKopf = clone.LohndatenKopf;
                        one.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// UpdateStatusUndBelegIDEinesZahlungsauftrag -  AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pZahlungsauftrag"></param>
        /// <param name="pBelegID"></param>
        /// <param name="pAuszahlungsStatus"></param>
        public static void UpdateStatusUndBelegIDEinesZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftrag pZahlungsauftrag, int pBelegID, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus pAuszahlungsStatus)
        {
            // A booking voucher ID must be positive, otherwise nothing is written.
            if (pContextMandantLohn != null && pZahlungsauftrag != null && pBelegID > 0)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The records come from the payment order, so only its Vorschuss records get
                    // the voucher ID; extraordinary repayments are not reached through this
                    // method.
                    List<AMAMOLOMitarbeiterVorschuss> mitArbeiterVorschuessList = new List<AMAMOLOMitarbeiterVorschuss>(SelectAllVorschussEinesZahlauftrag(pContextMandantLohn, pZahlungsauftrag.AMAZAZahlungsAuftragID));

                    foreach (AMAMOLOMitarbeiterVorschuss one in mitArbeiterVorschuessList)
                    {
                        // Unlike UpdateStatusEinesZahlungsauftrag, the advance status stays as it
                        // is; only payout status and voucher ID change, and the payment order ID
                        // is kept.
                        one.AMAMVAuszahlungsStatus = (int)pAuszahlungsStatus;
                        // This is the voucher ID that SelectAllVorschussEinesBuchungsbeleg later
                        // finds and UpdateStatusAndBuchungsbeleg clears again.
                        one.AMABBBelegID = pBelegID;

                        ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();

                        if (historie != null)
                        {
                            one.AHIAenderer = historie.AHIAenderer;
                            one.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                            historie = null;
                        }

                        AMAMOLOMitarbeiterVorschuss clone = one.DeepClone<AMAMOLOMitarbeiterVorschuss>();
                        one.Mitarbeiter = null;
                        one.FinanzInstitutKonto = null;
                        one.MitarbeiterAuszahlung = null;
                        one.LohndatenKopf = null;
                        one.FinanzInstitutKonto = null;
                        mandantRepository.Update<AMAMOLOMitarbeiterVorschuss>(one);

                        one.Mitarbeiter = clone.Mitarbeiter;
                        one.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                        one.MitarbeiterAuszahlung = clone.MitarbeiterAuszahlung;
                        one.LohndatenKopf = clone.LohndatenKopf;
                        one.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// UpdateBeziehungZuLohndatenKopfUndStatus - AMADBLOMitarbeiterVorschuss
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="UpdateBeziehungToNull"></param>
        /// <param name="pMitarbeiterVorschuss"></param>
        /// <param name="pLohndatenKopf"></param>
        public static void UpdateBeziehungZuLohndatenKopfUndStatus(AOMandantLohnContextCore pContextMandantLohn, bool UpdateBeziehungToNull, AMAMOLOMitarbeiterVorschuss pMitarbeiterVorschuss, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            // Nothing happens if any argument is null, including the payroll head, even when the
            // link is being removed.
            if (pContextMandantLohn != null && pMitarbeiterVorschuss != null && pLohndatenKopf != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    
                    // Only records with both key parts set are updated; others are skipped without
                    // an error.
                    if (pMitarbeiterVorschuss.AMAMIMitarbeiterID > 0 && pMitarbeiterVorschuss.AMAMVVorschussID > 0)
                    {
                        // UpdateBeziehungToNull chooses between unlinking, which resets the status
                        // and clears the run fields, and linking, which sets the processed status
                        // and copies the run key from pLohndatenKopf.
                        if (UpdateBeziehungToNull == true)
                        {
                            // A type not covered by any of the four branches keeps its status but
                            // still loses the run fields below.
                            if (pMitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss)
                            {
                               // When the link to a payroll run is removed, an advance whose
                               // payout is still open goes back to Erfasst_Provisorisch; any other
                               // payout status (paid, cancelled, deferred) goes to
                               // Erfasst_Pendent.
                               if (pMitarbeiterVorschuss.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Ausstehend_Zahlungsauftrag ||
                                    pMitarbeiterVorschuss.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Erfasst_Ausstehend)
                                {
                                    pMitarbeiterVorschuss.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Erfasst_Provisorisch; // zu übernehmen
                                }
                                else
                                {
                                    // For example, an unlinked Vorschuss with payout status
                                    // Ausbezahlt becomes Erfasst_Pendent, which SelectAll with a
                                    // cut-off date lists again as open.
                                    pMitarbeiterVorschuss.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Erfasst_Pendent; // Ausbezahlt, Storniert, Zurückgestellt
                                }
                            }
                            else if (pMitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung_Automatisch)
                            {
                                // 20, 30 and 70 are the unlinked statuses of repayment and type 7
                                // records; SelectAll with a cut-off date relies on exactly these
                                // values together with Erfasst_Pendent.
                                pMitarbeiterVorschuss.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Rueckzahlung_VerrechnungAustehend;
                            }
                            else if (pMitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung_Ausserordentlich)
                            {
                                pMitarbeiterVorschuss.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.AusserordentlicheRueckzahlung_AvisierungInLohnabrechnung;
                            }
                            else if (pMitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Sachbezuege)
                            {
                                pMitarbeiterVorschuss.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Saldokorrektur_AvisierungInLohnabrechnung;
                            }

                            // Removing the link clears year, period and run number, so the record
                            // no longer matches the payroll-run SelectAll.
                            pMitarbeiterVorschuss.AMAKJJahr = null;
                            pMitarbeiterVorschuss.AMAAPPeriodeID = null;
                            pMitarbeiterVorschuss.AMALKLaufNr = null;
                        }
                        else
                        {
                            if (pMitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss)
                            {
                                // When linking, each type gets its processed status;
                                // SaldoPerDatumNurVerarbeitete counts only these, so a change of
                                // these values has to be made there too.
                                pMitarbeiterVorschuss.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Verarbeitet;
                            }
                            else if (pMitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung_Automatisch)
                            {
                                pMitarbeiterVorschuss.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Rueckzahlung_ImLohnlaufVerrechnet;
                            }
                            else if (pMitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung_Ausserordentlich)
                            {
                                pMitarbeiterVorschuss.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Verarbeitet_Zugehoerig_Saldo_Einfluss;
                            }
                            else if (pMitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Sachbezuege)
                            {
                                pMitarbeiterVorschuss.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Saldokorrektur_InLohnabrechnungAvisiert;
                            }

                            // After the run key is copied, the record is found by SelectAll for
                            // this head; a type outside the four branches keeps its status but
                            // still gets the run key.
                            pMitarbeiterVorschuss.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
                            pMitarbeiterVorschuss.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
                            pMitarbeiterVorschuss.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
                        }

                        // The database row supplies creator and creation date, because the
                        // incoming object may not carry them and the update would otherwise
                        // overwrite them.
                        AMAMOLOMitarbeiterVorschuss vorschussDB = SelectOne(pContextMandantLohn, pMitarbeiterVorschuss);
                        
                        // SelectOne also attaches payout and account to vorschussDB, but only the
                        // two creator fields are taken from it; if no row is found, the incoming
                        // creator values stay.
                        if (vorschussDB != null)
                        {
                            pMitarbeiterVorschuss.AHIErsteller = vorschussDB.AHIErsteller;
                            pMitarbeiterVorschuss.AHIErstellDatum = vorschussDB.AHIErstellDatum;
                            vorschussDB = null;
                        }

                        // Unlike Update, there is no migration switch here: the change fields come
                        // from SetHistorieForUpdate whenever it returns a stamp.
                        ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();

                        if (historie != null)
                        {
                            pMitarbeiterVorschuss.AHIAenderer = historie.AHIAenderer;
                            pMitarbeiterVorschuss.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                            historie = null;
                        }

                        AMAMOLOMitarbeiterVorschuss clone = pMitarbeiterVorschuss.DeepClone<AMAMOLOMitarbeiterVorschuss>();
                        pMitarbeiterVorschuss.Mitarbeiter = null;
                        pMitarbeiterVorschuss.FinanzInstitutKonto = null;
                        pMitarbeiterVorschuss.MitarbeiterAuszahlung = null;
                        pMitarbeiterVorschuss.LohndatenKopf = null;
                        pMitarbeiterVorschuss.FinanzInstitutKonto = null;
                        mandantRepository.Update<AMAMOLOMitarbeiterVorschuss>(pMitarbeiterVorschuss);

                        pMitarbeiterVorschuss.Mitarbeiter = clone.Mitarbeiter;
                        pMitarbeiterVorschuss.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                        pMitarbeiterVorschuss.MitarbeiterAuszahlung = clone.MitarbeiterAuszahlung;
                        pMitarbeiterVorschuss.LohndatenKopf = clone.LohndatenKopf;
                        pMitarbeiterVorschuss.FinanzInstitutKonto = clone.FinanzInstitutKonto;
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
        /// Update - AMADBLOMitarbeiterVorschuss
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterVorschuss pMitarbeiterVorschuss, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pMitarbeiterVorschuss != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Records with a non-positive employee or advance ID are skipped without an
                    // error, so an object not yet inserted must go through Insert, not Update.
                    if (pMitarbeiterVorschuss.AMAMIMitarbeiterID > 0 && pMitarbeiterVorschuss.AMAMVVorschussID > 0)
                    {
                        // Creator fields are read from the database only when missing on the
                        // incoming object.
                        if (String.IsNullOrEmpty(pMitarbeiterVorschuss.AHIErsteller))
                        {
                            // SelectOne attaches payout and account to the loaded copy, which is
                            // dropped once the two creator fields are taken.
                            AMAMOLOMitarbeiterVorschuss vorschussDB = SelectOne(pContextMandantLohn, pMitarbeiterVorschuss);

                            if (vorschussDB != null)
                            {
                                pMitarbeiterVorschuss.AHIErsteller = vorschussDB.AHIErsteller;
                                pMitarbeiterVorschuss.AHIErstellDatum = vorschussDB.AHIErstellDatum;
                                vorschussDB = null;
                            }
                        }

                        // For migration calls the change fields are kept as given instead of set
                        // to the current user and time.
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();
                            
                            if (historie != null)
                            {
                                pMitarbeiterVorschuss.AHIAenderer = historie.AHIAenderer;
                                pMitarbeiterVorschuss.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                                historie = null;
                            }
                        }

                        AMAMOLOMitarbeiterVorschuss clone = pMitarbeiterVorschuss.DeepClone<AMAMOLOMitarbeiterVorschuss>();
                        pMitarbeiterVorschuss.Mitarbeiter = null;
                        pMitarbeiterVorschuss.FinanzInstitutKonto = null;
                        pMitarbeiterVorschuss.MitarbeiterAuszahlung = null;
                        pMitarbeiterVorschuss.LohndatenKopf = null;
                        // Here FinanzInstitutKonto is restored together with the other navigation
                        // properties after the update.
                        mandantRepository.Update<AMAMOLOMitarbeiterVorschuss>(pMitarbeiterVorschuss);

                        pMitarbeiterVorschuss.Mitarbeiter = clone.Mitarbeiter;
                        pMitarbeiterVorschuss.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                        pMitarbeiterVorschuss.MitarbeiterAuszahlung = clone.MitarbeiterAuszahlung;
                        pMitarbeiterVorschuss.LohndatenKopf = clone.LohndatenKopf;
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
        /// Insert - AMADBLOMitarbeiterVorschuss
        /// </summary>
        public static AMAMOLOMitarbeiterVorschuss Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterVorschuss pMitarbeiterVorschuss)
        {
            // Stays null when the context or the record is null; otherwise it receives the
            // repository's result.
            AMAMOLOMitarbeiterVorschuss itemForUpdate = null;
            
            if (pContextMandantLohn != null && pMitarbeiterVorschuss != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    
                    // The advance ID is per employee: the highest existing ID for that employee
                    // plus one, or 1 if the employee has none. Two inserts for the same employee
                    // between the read and the save can get the same ID.
                    pMitarbeiterVorschuss.AMAMVVorschussID = SelectHoechsteVorschussID(pContextMandantLohn, pMitarbeiterVorschuss) + 1;
                    // Each record gets a fresh 32-character hex GUID (format "N", no dashes) as
                    // its ISO 20022 end-to-end ID.
                    pMitarbeiterVorschuss.AMAMVISO20022GuidEndToEndID = Guid.NewGuid().ToString("N");

                    // All four history fields come from one insert stamp and overwrite any values
                    // the caller set on the record.
                    ADBHistorie historie = ADBHistorie.SetHistorieForInsert();
                    pMitarbeiterVorschuss.AHIErsteller = historie.AHIErsteller;
                    pMitarbeiterVorschuss.AHIErstellDatum = historie.AHIErstellDatum;
                    pMitarbeiterVorschuss.AHIAenderer = historie.AHIAenderer;
                    pMitarbeiterVorschuss.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    historie = null;

                    // The navigation properties are detached before the insert so that only this
                    // row is written and no related entity is inserted too; they are restored from
                    // the deep clone afterwards so the caller's object stays complete.
                    AMAMOLOMitarbeiterVorschuss clone = pMitarbeiterVorschuss.DeepClone<AMAMOLOMitarbeiterVorschuss>();
                    pMitarbeiterVorschuss.Mitarbeiter = null;
                    pMitarbeiterVorschuss.FinanzInstitutKonto = null;
                    pMitarbeiterVorschuss.MitarbeiterAuszahlung = null;
                    pMitarbeiterVorschuss.LohndatenKopf = null;
                    pMitarbeiterVorschuss.FinanzInstitutKonto = null;
                    // The returned object is the repository result, not pMitarbeiterVorschuss; the
                    // method returns null if the context or the record is null.
                    itemForUpdate = mandantRepository.Insert<AMAMOLOMitarbeiterVorschuss>(pMitarbeiterVorschuss);
                    pMitarbeiterVorschuss.Mitarbeiter = clone.Mitarbeiter;
                    pMitarbeiterVorschuss.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                    pMitarbeiterVorschuss.MitarbeiterAuszahlung = clone.MitarbeiterAuszahlung;
                    pMitarbeiterVorschuss.LohndatenKopf = clone.LohndatenKopf;
                    pMitarbeiterVorschuss.FinanzInstitutKonto = clone.FinanzInstitutKonto;
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
            
            return itemForUpdate;
        }

        /// <summary>
        /// InsertList - AMADBLOMitarbeiterVorschuss
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiterVorschuss> pListMitarbeiterVorschuss, bool pSetHistorieFelder = true)
        {
            // Unlike Insert, no AMAMVVorschussID is assigned here; each record of the list must
            // already carry its employee and advance ID.
            try
            {
                // A null or empty list does nothing.
                if (pContextMandantLohn != null && pListMitarbeiterVorschuss != null && pListMitarbeiterVorschuss.Count > 0)
                {
                    // All records in the list share one history stamp. Without pSetHistorieFelder
                    // neither history fields nor end-to-end IDs are set, so the caller must supply
                    // them.
                    if (pSetHistorieFelder == true)
                    {
                        ADBHistorie historie = ADBHistorie.SetHistorieForInsert();
                        
                        foreach (AMAMOLOMitarbeiterVorschuss one in pListMitarbeiterVorschuss)
                        {
                            // Each record still gets its own GUID inside the loop, while the
                            // history values come from the single stamp.
                            one.AMAMVISO20022GuidEndToEndID = Guid.NewGuid().ToString("N");
                            one.AHIErsteller = historie.AHIErsteller;
                            one.AHIErstellDatum = historie.AHIErstellDatum;
                            one.AHIAenderer = historie.AHIAenderer;
                            one.AHIAenderungsDatum = historie.AHIAenderungsDatum;

                            // Navigation properties are cleared and never restored, so the
                            // caller's objects lose them after the bulk insert.
                            one.Mitarbeiter = null;
                            one.FinanzInstitutKonto = null;
                            one.MitarbeiterAuszahlung = null;
                            one.LohndatenKopf = null;
                            one.FinanzInstitutKonto = null;
                        }
                        
                        historie = null;
                    }
                    else
                    {
                        foreach (AMAMOLOMitarbeiterVorschuss one in pListMitarbeiterVorschuss)
                        {
                            one.Mitarbeiter = null;
                            one.FinanzInstitutKonto = null;
                            one.MitarbeiterAuszahlung = null;
                            one.LohndatenKopf = null;
                            one.FinanzInstitutKonto = null;
                        }
                    }
                    
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // If the table does not exist, the list is silently not inserted.
                    if (mandantRepository.TableExist<AMAMOLOMitarbeiterVorschuss>() == true)
                    {
                        // The whole list goes to the repository in one call.
                        mandantRepository.InsertList(pListMitarbeiterVorschuss);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Löschen - AMADBLOMitarbeiterVorschuss
        /// </summary>
        public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterVorschuss pMitarbeiterVorschuss)
        {
            string strResult = String.Empty;
            int count = 0;

            try
            {
                // Nothing is deleted when the context or the record is null.
                if (pContextMandantLohn != null && pMitarbeiterVorschuss != null)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // count is always 0 here, so the check depends only on both key parts being
                    // positive.
                    if (pMitarbeiterVorschuss.AMAMIMitarbeiterID > 0 && pMitarbeiterVorschuss.AMAMVVorschussID > 0 && count == 0)
                    {
                        // Only Mitarbeiter is cleared before the delete and it is not put back, so
                        // the caller's object loses its employee reference; payout, account and
                        // payroll head stay attached.
                        pMitarbeiterVorschuss.Mitarbeiter = null;
                        // Delete receives the caller's object directly, not a copy reloaded from
                        // the database.
                        mandantRepository.Delete<AMAMOLOMitarbeiterVorschuss>(pMitarbeiterVorschuss);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }

            // Always returns an empty string; failures are thrown instead.
            return strResult;
        }
    }
}
