using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Die Klasse <see cref="AMADBLOLohndatenQST" /> erlaubt Datenbankzugriffe auf das Model <see cref="AMAMOLOLohndatenQST" />.
    /// </summary>
    public class AMADBLOLohndatenQST
    {
        /// <summary>
        /// Zeilentyp für den ersten QST-Abzug.
        /// </summary>
        private const int cZeilenTypQSTErsterAbzug = 10;

        /// <summary>
        /// Zeilentyp für den QST-Ausgleich.
        /// </summary>
        private const int cZeilenTypQSTAusgleich = 20;

        /// <summary>
        /// Zeilentyp für die QST-Nachzahlung.
        /// </summary>
        private const int cZeilenTypQSTNachzahlung = 30;

        #region öffentliche Methoden

        /// <summary>
        /// Gibt den letzten gültigen gemittelten Stundenansatz eines Mitarbeiters als decimal wert zurück.
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext der Mandantendatanbank.</param>
        /// <param name="pLohndatenMitarbeiter">Model für Lohndaten Mitarbeiter.</param>
        /// <returns>Decimal wert.</returns>
        public static decimal GetLastGemittelterStundenansatz(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            decimal vReturnValue = 0;

            try
            {
                // If the context or the employee data is missing, or any key part is zero or
                // negative, no query runs and the result is 0.
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null && pLohndatenMitarbeiter.AMAKJJahr > 0
                    && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                {
                    // Only earlier rows of the same year count: the same period with a smaller pay
                    // run number, or any earlier period. Types 10 and 30 qualify and type 20 never
                    // does. Example: for period 5, run 2, period 5 run 1 and period 4 run 3 match,
                    // but period 5 run 2 itself does not.
                    AMAMOLOLohndatenQST? vLohndatenQST = pContextMandantLohn.AMAMOLOLohndatenQST
                                                                            .AsNoTracking()
                                                                            .Where(whereClause => (whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                                                                                                    && (whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && whereClause.AMALKLaufNr < pLohndatenMitarbeiter.AMALKLaufNr
                                                                                                        || whereClause.AMAAPPeriodeID < pLohndatenMitarbeiter.AMAAPPeriodeID)
                                                                                                    && whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID
                                                                                                    && (whereClause.AMALAZeilenTyp == cZeilenTypQSTErsterAbzug || whereClause.AMALAZeilenTyp == cZeilenTypQSTNachzahlung)))
                                                                             .ToList()
                                                                             .OrderByDescending(o => o.AMAAPPeriodeID)
                                                                             .ThenByDescending(o => o.AMALKLaufNr)
                                                                             .FirstOrDefault();
                    if (vLohndatenQST != null)
                    {
                        // A row that exists but has no rate gives 0, the same value as when no
                        // earlier row exists at all.
                        vReturnValue = vLohndatenQST.AMALAQSTGemittelterStundenansatz ?? 0;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                // throw ex rethrows with the stack trace reset to this line. The original origin
                // is kept only in the log entry written above.
                throw ex;
            }

            return vReturnValue;
        }

        /// <summary>
        /// Gibt die Summe der Spalte <see cref="AMAMOLOLohndatenQST.AMALAQSTBetrag" /> der separat vorher bereits bezahlten QST als decimal wert zurück.
        /// AMAMOLOLohndatenQST.AMALAZeilenTyp = cZeilenTypQSTErsterAbzug (10)
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext der Mandantendatanbank.</param>
        /// <param name="pJahr">Lohnjahr.</param>
        /// <param name="pPeriodeID">Lohnperiode.</param>
        /// <param name="pLohnlaufNr">Lohnlaufnummer.</param>
        /// <param name="pMitarbeiterID">Mitarbeiter ID.</param>
        /// <returns>Decimal wert.</returns>
        public static decimal SumQSTBetragBereitsAbgezogen(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pLohnlaufNr, int pMitarbeiterID)
        {
            decimal vRetrunValue = 0;

            try
            {
                if (pContextMandantLohn != null && pJahr > 0 && pPeriodeID > 0 && pLohnlaufNr > 0 && pMitarbeiterID > 0)
                {
                    // The pay run filter is strict (<), so only runs before the current one in the
                    // same period are summed. SumQSTBetragGeschuldet uses <= and also counts the
                    // current run.
                    vRetrunValue = pContextMandantLohn.AMAMOLOLohndatenQST
                                                      .AsNoTracking()
                                                      .Where(whereClause => (whereClause.AMAKJJahr == pJahr
                                                                              && whereClause.AMAAPPeriodeID == pPeriodeID
                                                                              && whereClause.AMALKLaufNr < pLohnlaufNr
                                                                              && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                              && whereClause.AMALAZeilenTyp == cZeilenTypQSTErsterAbzug)).Sum(s => s.AMALAQSTBetrag) ?? 0;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            return vRetrunValue;
        }

        /// <summary>
        /// Gibt die Summe der Spalte <see cref="AMAMOLOLohndatenQST.AMALAQSTBetrag" /> der im akutellen Lohnlauf geschuldeten QST als decimal wert zurück.
        /// AMAMOLOLohndatenQST.AMALAZeilenTyp = cZeilenTypQSTErsterAbzug (10)
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext der Mandantendatanbank.</param>
        /// <param name="pJahr">Lohnjahr.</param>
        /// <param name="pPeriodeID">Lohnperiode.</param>
        /// <param name="pLohnlaufNr">Lohnlaufnummer.</param>
        /// <param name="pMitarbeiterID">Mitarbeiter ID.</param>
        /// <returns>Decimal wert.</returns>
        public static decimal SumQSTBetragGeschuldet(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pLohnlaufNr, int pMitarbeiterID)
        {
            decimal vRetrunValue = 0;

            try
            {
                if (pContextMandantLohn != null && pJahr > 0 && pPeriodeID > 0 && pLohnlaufNr > 0 && pMitarbeiterID > 0)
                {
                    // Same filter as SumQSTBetragBereitsAbgezogen except that the current pay run
                    // is included (<=). Example: run 3 sums runs 1 to 3 here, but only runs 1 and
                    // 2 there.
                    vRetrunValue = pContextMandantLohn.AMAMOLOLohndatenQST
                                                      .AsNoTracking()
                                                      .Where(whereClause => (whereClause.AMAKJJahr == pJahr
                                                                              && whereClause.AMAAPPeriodeID == pPeriodeID
                                                                              && whereClause.AMALKLaufNr <= pLohnlaufNr
                                                                              && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                              && whereClause.AMALAZeilenTyp == cZeilenTypQSTErsterAbzug)).Sum(s => s.AMALAQSTBetrag) ?? 0;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            return vRetrunValue;
        }

        /// <summary>
        /// Gibt die Summe der Spalte <see cref="AMAMOLOLohndatenQST.AMALAQSTBetragTotal" /> als decimal wert zurück.
        /// AMAMOLOLohndatenQST.AMALAZeilenTyp = cZeilenTypQSTErsterAbzug (10)
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext der Mandantendatanbank.</param>
        /// <param name="pJahr">Lohnjahr.</param>
        /// <param name="pVonPeriodeID">VonLohnperiode.</param>
        /// <param name="pBisPeriodeID">BisLohnperiode.</param>
        /// <param name="pMitarbeiterID">Mitarbeiter ID.</param>
        /// <param name="pQSTKantonCD">Massgeblicher Kanton.</param>
        /// <param name="pQSTCode">Aktueller QST Code.</param>
        /// <returns>Decimal wert.</returns>
        public static decimal SumQSTBetragKum(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, string pQSTKantonCD, string pQSTCode)
        {
            decimal vRetrunValue = 0;

            try
            {
                // Year, period range, canton and code are not checked here. A range where the
                // start is after the end, or a null code, simply matches no rows and gives 0.
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // The canton filter goes through the navigation path
                    // LohndatenMitarbeiter.MitarbeiterQST, so only rows that have this linked data
                    // can match. Both period bounds are inclusive.
                    vRetrunValue = pContextMandantLohn.AMAMOLOLohndatenQST
                                                      .AsNoTracking()
                                                      .Include(i => i.LohndatenMitarbeiter.MitarbeiterQST)
                                                      .Where(whereClause => (whereClause.AMAKJJahr == pJahr
                                                                              && whereClause.AMALAQSTCode == pQSTCode
                                                                              && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                              && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                              && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                              && whereClause.AMALAZeilenTyp == cZeilenTypQSTErsterAbzug
                                                                              && whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD)).Sum(s => s.AMALAQSTBetragTotal) ?? 0;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            return vRetrunValue;
        }

        /// <summary>
        /// Gibt die Summe der Spalte <see cref="AMAMOLOLohndatenQST.AMALAQSTSBLohnPeriodischVH" /> als decimal wert zurück.
        /// AMAMOLOLohndatenQST.AMALAZeilenTyp = cZeilenTypQSTErsterAbzug (10)
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext der Mandantendatanbank.</param>
        /// <param name="pJahr">Lohnjahr.</param>
        /// <param name="pVonPeriodeID">VonLohnperiode.</param>
        /// <param name="pBisPeriodeID">BisLohnperiode.</param>
        /// <param name="pMitarbeiterID">Mitarbeiter ID.</param>
        /// <param name="pQSTKantonCD">Massgeblicher Kanton.</param>
        /// <param name="pQSTCode">Aktueller QST Code.</param>
        /// <returns>Decimal wert.</returns>
        public static decimal SumQSTSBLohnPeriodischVHKum(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, string pQSTKantonCD, string pQSTCode)
        {
            decimal vRetrunValue = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Same filter as SumQSTBetragKum, but this sums AMALAQSTSBLohnPeriodischVH
                    // instead of the tax total.
                    vRetrunValue = pContextMandantLohn.AMAMOLOLohndatenQST
                                                      .AsNoTracking()
                                                      .Include(i => i.LohndatenMitarbeiter.MitarbeiterQST)
                                                      .Where(whereClause => (whereClause.AMAKJJahr == pJahr
                                                                              && whereClause.AMALAQSTCode == pQSTCode
                                                                              && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                              && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                              && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                              && whereClause.AMALAZeilenTyp == cZeilenTypQSTErsterAbzug
                                                                              && whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD)).Sum(s => s.AMALAQSTSBLohnPeriodischVH) ?? 0;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            return vRetrunValue;
        }

        /// <summary>
        /// Gibt die Summe der Spalte <see cref="AMAMOLOLohndatenQST.AMALAQSTAusgleich" /> als decimal wert zurück.
        /// AMAMOLOLohndatenQST.AMALAZeilenTyp = cZeilenTypQSTAusgleich (20)
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext der Mandantendatanbank.</param>
        /// <param name="pJahr">Lohnjahr.</param>
        /// <param name="pVonPeriodeID">VonLohnperiode.</param>
        /// <param name="pBisPeriodeID">BisLohnperiode.</param>
        /// <param name="pMitarbeiterID">Mitarbeiter ID.</param>
        /// <param name="pQSTCode">Aktueller QST Code.</param>
        /// <returns>Decimal wert.</returns>
        public static decimal SumQSTAusgleichKum(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, string pQSTCode)
        {
            decimal vRetrunValue = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Unlike the other cumulative sums, this one has no canton filter and selects
                    // type 20 rows, so the Include is not used by the filter.
                    vRetrunValue = pContextMandantLohn.AMAMOLOLohndatenQST
                                                      .AsNoTracking()
                                                      .Include(i => i.LohndatenMitarbeiter.MitarbeiterQST)
                                                      .Where(whereClause => (whereClause.AMAKJJahr == pJahr
                                                                              && whereClause.AMALAQSTCode == pQSTCode
                                                                              && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                              && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                              && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                              && whereClause.AMALAZeilenTyp == cZeilenTypQSTAusgleich)).Sum(s => s.AMALAQSTAusgleich) ?? 0;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            return vRetrunValue;
        }

        /// <summary>
        /// Gibt die Summe der Spalte <see cref="AMAMOLOLohndatenQST.AMALAQSTLohnAktuellesJahrCHTage" /> als decimal wert zurück.
        /// AMAMOLOLohndatenQST.AMALAZeilenTyp = cZeilenTypQSTErsterAbzug (10)
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext der Mandantendatanbank.</param>
        /// <param name="pJahr">Lohnjahr.</param>
        /// <param name="pVonPeriodeID">VonLohnperiode.</param>
        /// <param name="pBisPeriodeID">BisLohnperiode.</param>
        /// <param name="pMitarbeiterID">Mitarbeiter ID.</param>
        /// <param name="pQSTKantonCD">Massgeblicher Kanton.</param>
        /// <param name="pQSTCode">Aktueller QST Code.</param>
        /// <returns>Decimal wert.</returns>
        public static decimal SumQSTLohnAktuellesJahr(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pMitarbeiterID, string pQSTKantonCD, string pQSTCode)
        {
            decimal vRetrunValue = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    // Same filter as SumQSTBetragKum, but this sums
                    // AMALAQSTLohnAktuellesJahrCHTage.
                    vRetrunValue = pContextMandantLohn.AMAMOLOLohndatenQST
                                                      .AsNoTracking()
                                                      .Include(i => i.LohndatenMitarbeiter.MitarbeiterQST)
                                                      .Where(whereClause => (whereClause.AMAKJJahr == pJahr
                                                                              && whereClause.AMALAQSTCode == pQSTCode
                                                                              && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                                                                              && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                                                                              && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                                                                              && whereClause.AMALAZeilenTyp == cZeilenTypQSTErsterAbzug
                                                                              && whereClause.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD == pQSTKantonCD)).Sum(s => s.AMALAQSTLohnAktuellesJahrCHTage) ?? 0;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }

            return vRetrunValue;
        }

        /// <summary>
        /// Gibt eine <see cref="AMAMOLOLohndatenQST" />-Instanz, die einer vorhandenen Zeile in der Tabelle AMALOLohndatenQST aus dem Input übergeben wird, zurück. 
        /// Falls in der Datenbank kein Datensatz zu den übergebenen Parametern vorhanden ist, wird null zurückgegeben.
        /// </summary>
        /// <param name="pContextMandantLohn"><see cref="AOMandantLohnContextCore" />-Instanz.</param>
        /// <param name="pLohndatenQSTAusgleich">Basiert auf der <see cref="AMAMOLOLohndatenQST" />-Klasse, bei der neben der eigentlichen Entity noch Informationen zur Navigation enthalten sind.</param>
        public static AMAMOLOLohndatenQST? SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenQST pLohndatenQSTAusgleich)
        {
            try
            {
                // pLohndatenQSTAusgleich is not checked for null. A null argument causes an
                // exception, which is then logged and rethrown.
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore repository = new(pContextMandantLohn); // Wird hier direkt gebraucht

                    // The five key fields, including AMALAQSTLaufNr, are expected to identify one
                    // row. The loop returns the first element of the materialized list, or null if
                    // the list is empty.
                    foreach (AMAMOLOLohndatenQST item in repository.Select<AMAMOLOLohndatenQST>(one =>
                                                                           one.AMAKJJahr == pLohndatenQSTAusgleich.AMAKJJahr
                                                                               && one.AMAAPPeriodeID == pLohndatenQSTAusgleich.AMAAPPeriodeID
                                                                               && one.AMALKLaufNr == pLohndatenQSTAusgleich.AMALKLaufNr
                                                                               && one.AMAMIMitarbeiterID == pLohndatenQSTAusgleich.AMAMIMitarbeiterID
                                                                               && one.AMALAQSTLaufNr == pLohndatenQSTAusgleich.AMALAQSTLaufNr)
                                                                           .ToList().AsEnumerable())
                    {
                        return item;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Gibt die erste <see cref="AMAMOLOLohndatenQST" />-Instanz, die einer vorhandenen Zeile in der Tabelle AMAMOLOLohndatenQST aus dem Input-Models übergeben wird, zurück.
        /// Falls in der Datenbank kein Datensatz zu den übergebenen Parametern vorhanden ist, wird null zurückgegeben.
        /// </summary>
        /// <param name="pContextMandantLohn"><see cref="AOMandantLohnContextCore" />-Instanz.</param>
        /// <param name="pLohndatenMitarbeiter">Passendes <see cref="AMAMOLOLohndatenMitarbeiter">LohndatenMitarbeiter</see>-Model.</param>
        /// <returns><see cref="AMAMOLOLohndatenQST" /></returns>
        public static AMAMOLOLohndatenQST? SelectOneNormalOderNachzahlung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    AOMandantRepositoryCore repository = new(pContextMandantLohn); //Wird hier direkt gebraucht

                    // No QST run number is used in the filter, so several type 10 or 30 rows can
                    // match. The list has no ordering, so which matching row is returned is not
                    // fixed.
                    foreach (AMAMOLOLohndatenQST item in repository.Select<AMAMOLOLohndatenQST>(one =>
                                                                           one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                                                                               && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                                                                               && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr
                                                                               && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID
                                                                              && (one.AMALAZeilenTyp == cZeilenTypQSTErsterAbzug || one.AMALAZeilenTyp == cZeilenTypQSTNachzahlung
                                                                                  )).ToList().AsEnumerable())
                    {
                        return item;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion

        #region öffentliche Methoden - Datenzugriff

        /// <summary>
        /// Gibt den bereits abgezogenen QST-Betrag als decimal Wert aus der Liste der vorhandenen QST Codes zurück.
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext der Mandantendatanbank.</param>
        /// <param name="pLohndatenMitarbeiter">Ausgewählter Lohndatensatz Mitarbeiter.</param>
        /// <param name="pListLohndatenQST">Liste der ausgewälten QST. Kann null sein.</param>
        /// <returns>Decimal Wert.</returns>
        public static decimal CalcBereitsAbgezogenerQSTBetrag(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, ObservableCollection<AMAMOLOLohndatenQST>? pListLohndatenQST)
        {
            decimal vReturnValue = 0;

            var vListQST = new ObservableCollection<AMAMOLOLohndatenQST>();

            try
            {
                // When no list is passed in, the rows are loaded for the employee's year, period
                // and pay run. If any of these key parts is 0, SelectAll returns an empty list and
                // the result is 0.
                if (pListLohndatenQST == null)
                {
                    vListQST = AMADBLOLohndatenQST.SelectAll(pContextMandantLohn, new AMAMOLOLohndatenMitarbeiter()
                    {
                        AMAKJJahr = pLohndatenMitarbeiter.AMAKJJahr,
                        AMAAPPeriodeID = pLohndatenMitarbeiter.AMAAPPeriodeID,
                        AMALKLaufNr = pLohndatenMitarbeiter.AMALKLaufNr,
                        AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID
                    });
                }
                else
                {
                    vListQST = pListLohndatenQST;
                }

                if (vListQST != null && vListQST.Count > 0)
                {
                    decimal vQSTBetragCalc = 0;

                    foreach (AMAMOLOLohndatenQST item in vListQST)
                    {
                        // Type 10 adds Betrag minus BetragTotal, type 20 adds Betrag plus
                        // Ausgleich, and type 30 rows are ignored. Example: a type 10 row with 100
                        // and 80 plus a type 20 row with 0 and 15 gives 20 + 15 = 35.
                        if (item.AMALAZeilenTyp == cZeilenTypQSTErsterAbzug)
                        {
                            // A null amount counts as 0, so a row with missing values cannot make
                            // the whole sum null.
                            vQSTBetragCalc += (item.AMALAQSTBetrag ?? 0) - (item.AMALAQSTBetragTotal ?? 0);
                        }
                        else if (item.AMALAZeilenTyp == cZeilenTypQSTAusgleich)
                        {
                            vQSTBetragCalc += (item.AMALAQSTBetrag ?? 0) + (item.AMALAQSTAusgleich ?? 0);
                        }
                    }

                    vReturnValue = vQSTBetragCalc;
                }
            }
            catch (Exception ex)
            {
                // This log call passes an extra true flag that the other methods in this class do
                // not pass.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }

            return vReturnValue;
        }

        /// <summary>
        /// Gibt eine Liste mit <see cref="AMAMOLOLohndatenQST" />-Instanzen, die vorhandenen Zeilen in der Tabelle AMALOLohndatenQST aus der Datenbank zurück.
        /// Falls die Tabelle AMALOLohndatenQST in der Datenbank nicht vorhanden ist oder die Tabelle keine Zeilen enthält, wird eine leere Liste zurückgegeben.
        /// </summary>
        /// <param name="pContextMandantLohn"><see cref="AOMandantLohnContextCore" />-Instanz.</param>
        public static ObservableCollection<AMAMOLOLohndatenQST> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            var vModels = new ObservableCollection<AMAMOLOLohndatenQST>();

            try
            {
                // If the table does not exist, the result is an empty list instead of an exception
                // from the query.
                if (pContextMandantLohn != null && new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOLohndatenQST>())
                {
                    vModels = new ObservableCollection<AMAMOLOLohndatenQST>(pContextMandantLohn.AMAMOLOLohndatenQST.AsNoTracking().ToList());
                }

                return vModels;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Gibt die höchste LaufNr der vorhandenen Datensätze gehend von den übergebenen Parametern zurück. 0 wenn keine Datensätze vorhanden sind.
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankcontext der Mandantendatanbank.</param>
        /// <param name="pLohndatenQSTAusgleich">Model für Lohndaten QST Ausgleich.</param>
        /// <returns>Integer wert.</returns>
        public static int SelectHoechsteLaufNr(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenQST pLohndatenQSTAusgleich)
        {
            var vReturnValue = 0;

            try
            {
                if (pContextMandantLohn != null && pLohndatenQSTAusgleich != null)
                {
                    // The count check runs first because Max on an empty set of non-nullable ints
                    // throws. The two queries must keep the same filter for this to hold.
                    if (pContextMandantLohn.AMAMOLOLohndatenQST.AsNoTracking().Where(_item => _item.AMAKJJahr == pLohndatenQSTAusgleich.AMAKJJahr
                                                                                   && _item.AMAAPPeriodeID == pLohndatenQSTAusgleich.AMAAPPeriodeID
                                                                                   && _item.AMALKLaufNr == pLohndatenQSTAusgleich.AMALKLaufNr
                                                                                   && _item.AMAMIMitarbeiterID == pLohndatenQSTAusgleich.AMAMIMitarbeiterID)
                                                                                  .Select(_item => _item.AMALAQSTLaufNr).Count() > 0)
                    {
                        // The maximum is taken per year, period, pay run and employee across all
                        // row types. Insert adds 1 to this value to get the next run number, for
                        // example 3 becomes 4, and 0 becomes 1 when there are no rows yet.
                        vReturnValue = pContextMandantLohn.AMAMOLOLohndatenQST.AsNoTracking().Where(_item => _item.AMAKJJahr == pLohndatenQSTAusgleich.AMAKJJahr
                                                                                                       && _item.AMAAPPeriodeID == pLohndatenQSTAusgleich.AMAAPPeriodeID
                                                                                                       && _item.AMALKLaufNr == pLohndatenQSTAusgleich.AMALKLaufNr
                                                                                                       && _item.AMAMIMitarbeiterID == pLohndatenQSTAusgleich.AMAMIMitarbeiterID).Select(_item => _item.AMALAQSTLaufNr).Max();
                    }
                }

                return vReturnValue;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Gibt eine Liste mit <see cref="AMAMOLOLohndatenQST" />-Instanzen, die vorhandenen Zeilen in der Tabelle AMAMOLOLohndatenQST aus der Datenbank zurückübergebenen Parametern zurück. Das von der Datenbank zurückgegebene Ergebnis ist nicht nachverfolgbar (siehe: <see cref="EntityFrameworkQueryableExtensions.AsNoTracking{TEntity}(IQueryable{TEntity})" />).
        /// Falls in der Datenbank kein Datensatz zu den übergebenen Parametern vorhanden ist, wird eine leere Liste zurückgegeben.
        /// </summary>
        /// <param name="pContextMandantLohn"><see cref="AOMandantLohnContextCore" />-Instanz.</param>
        /// <param name="pLohndatenMitarbeiter">Passendes <see cref="AMAMOLOLohndatenMitarbeiter">LohndatenMitarbeiter</see>-Model.</param>
        /// <returns>ObservableCollection</returns>
        public static ObservableCollection<AMAMOLOLohndatenQST> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            var vListLohndatenQST = new ObservableCollection<AMAMOLOLohndatenQST>();

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null && pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                {
                    // The sorting by AMALAQSTLaufNr runs in memory after ToList. The null check
                    // below always passes because OrderBy never returns null.
                    var vQuery = pContextMandantLohn.AMAMOLOLohndatenQST
                                                    .AsNoTracking()
                                                    .Where(whereClause => (whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                                                                           && whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                                                                           && whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr
                                                                           && whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID)).ToList().OrderBy(orderBy => orderBy.AMALAQSTLaufNr);

                    if (vQuery != null)
                    {
                        vListLohndatenQST = new ObservableCollection<AMAMOLOLohndatenQST>(vQuery);
                    }
                }

                return vListLohndatenQST;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Aktualisiert einen bestehenden Datensatz in der Datenbank. Die Änderungen werden dabei nicht gespeichert.
        /// </summary>
        /// <param name="pContextMandantLohn"><see cref="AOMandantLohnContextCore" />-Instanz.</param>
        /// <param name="pLohndatenQSTAusgleich">Basiert auf der <see cref="AMAMOLOLohndatenQST" />-Klasse, bei der neben der eigentlichen Entity noch Informationen zur Navigation enthalten sind.</param>
        /// <param name="pAufrufAusMigrationDB">Bool, ob es sich um einen Aufruf aus der MigrationDB handelt oder nicht. Defaultwert ist false.</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenQST pLohndatenQSTAusgleich, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pLohndatenQSTAusgleich != null)
            {
                try
                {
                    AOMandantRepositoryCore repository = new(pContextMandantLohn);

                    // If any key part is zero or negative, nothing happens, and the caller gets no
                    // exception or other signal.
                    if (pLohndatenQSTAusgleich.AMAKJJahr > 0 && pLohndatenQSTAusgleich.AMAAPPeriodeID > 0 && pLohndatenQSTAusgleich.AMALKLaufNr > 0 && pLohndatenQSTAusgleich.AMAMIMitarbeiterID > 0)
                    {
                        //Fehlende HistorieDaten ergänzen.
                        if (string.IsNullOrEmpty(pLohndatenQSTAusgleich.AHIErsteller))
                        {
                            //HistorieDaten sind nicht vorhanden. Die bereits gespeicherten HistorieDaten im Datensatz
                            //werden beibehalten.
                            AMAMOLOLohndatenQST? vLohndatenQSTDBModel = AMADBLOLohndatenQST.SelectOne(pContextMandantLohn, pLohndatenQSTAusgleich);
                            if (vLohndatenQSTDBModel != null)
                            {
                                pLohndatenQSTAusgleich.AHIErsteller = vLohndatenQSTDBModel.AHIErsteller;
                                pLohndatenQSTAusgleich.AHIErstellDatum = vLohndatenQSTDBModel.AHIErstellDatum;

                                vLohndatenQSTDBModel = null;
                            }
                        }

                        // Calls from the migration database keep the incoming change fields as
                        // they are, so the migrated audit data is not replaced with the current
                        // user and time.
                        if (pAufrufAusMigrationDB == false)
                        {
                            ADBHistorie? vHistorieClone = ADBHistorie.SetHistorieForUpdate();
                            if (vHistorieClone != null)
                            {
                                pLohndatenQSTAusgleich.AHIAenderer = vHistorieClone.AHIAenderer;
                                pLohndatenQSTAusgleich.AHIAenderungsDatum = vHistorieClone.AHIAenderungsDatum;

                                vHistorieClone = null;
                            }
                        }

                        //Nav-Eigenschaften für Update auf null setzen.
                        pLohndatenQSTAusgleich.LohndatenMitarbeiter = null;

                        repository.Update(pLohndatenQSTAusgleich);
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
        /// Fügt einen neuen Datensatz in die Datenbank ein. Die Änderungen werden dabei nicht gespeichert.
        /// </summary>
        /// <param name="pContextMandantLohn"><see cref="AOMandantLohnContextCore" />-Instanz.</param>
        /// <param name="pLohndatenQSTAusgleich">Basiert auf der <see cref="AMAMOLOLohndatenQST" />-Klasse, bei der neben der eigentlichen Entity noch Informationen zur Navigation enthalten sind.</param>
        public static AMAMOLOLohndatenQST? Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenQST pLohndatenQSTAusgleich)
        {
            AMAMOLOLohndatenQST? vModelAfterInsert = null;

            // If the input fails a check, the method returns null without writing anything.
            // Otherwise it returns what repository.Insert returns.
            if (pContextMandantLohn != null && pLohndatenQSTAusgleich != null && pLohndatenQSTAusgleich.AMAKJJahr > 0 && pLohndatenQSTAusgleich.AMAAPPeriodeID > 0 && pLohndatenQSTAusgleich.AMALKLaufNr > 0 && pLohndatenQSTAusgleich.AMAMIMitarbeiterID > 0)
            {
                try
                {
                    AOMandantRepositoryCore repository = new(pContextMandantLohn);

                    // The run number is assigned from a read of the current maximum. Two inserts
                    // with the same key prefix that run before either saves get the same number.
                    pLohndatenQSTAusgleich.AMALAQSTLaufNr = SelectHoechsteLaufNr(pContextMandantLohn, pLohndatenQSTAusgleich) + 1;

                    // A new row gets the same user and timestamp for both the creator and the
                    // changer fields.
                    ADBHistorie vHistorieClone = ADBHistorie.SetHistorieForInsert();
                    pLohndatenQSTAusgleich.AHIErsteller = vHistorieClone.AHIErsteller;
                    pLohndatenQSTAusgleich.AHIErstellDatum = vHistorieClone.AHIErstellDatum;
                    pLohndatenQSTAusgleich.AHIAenderer = vHistorieClone.AHIAenderer;
                    pLohndatenQSTAusgleich.AHIAenderungsDatum = vHistorieClone.AHIAenderungsDatum;

                    vHistorieClone = null;

                    //Nav-Eigenschaften für Insert auf null setzen.
                    pLohndatenQSTAusgleich.LohndatenMitarbeiter = null;

                    vModelAfterInsert = repository.Insert(pLohndatenQSTAusgleich);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }

            return vModelAfterInsert;
        }

        /// <summary>
        /// Fügt eine Liste von  <see cref="AMAMOLOLohndatenQST" />-Instanz in die DB ein.
        /// </summary>
        /// <param name="pContextMandantLohn"><see cref="AOMandantLohnContextCore" />-Instanz.</param>
        /// <param name="pListLohndatenQST">Liste mit dem Model <see cref="AMAMOLOLohndatenQST" />.</param>
        /// <param name="pSetHistorieFelder">Historie-Felder beim Einfügen setzen oder nicht.</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenQST> pListLohndatenQST, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pListLohndatenQST != null && pListLohndatenQST.Count > 0)
                {
                    if (pSetHistorieFelder)
                    {
                        // One history object is fetched and used for all items, so every row in
                        // the batch gets the same timestamp.
                        ADBHistorie vHistorieClone = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOLohndatenQST item in pListLohndatenQST)
                        {
                            //Nav-Eigenschaften für Insert auf null setzen.
                            item.LohndatenMitarbeiter = null;

                            item.AHIErsteller = vHistorieClone.AHIErsteller;
                            item.AHIErstellDatum = vHistorieClone.AHIErstellDatum;
                            item.AHIAenderer = vHistorieClone.AHIAenderer;
                            item.AHIAenderungsDatum = vHistorieClone.AHIAenderungsDatum;
                        }

                        vHistorieClone = null;
                    }
                    else
                    {
                        foreach (AMAMOLOLohndatenQST item in pListLohndatenQST)
                        {
                            //Nav-Eigenschaften für Insert auf null setzen.
                            item.LohndatenMitarbeiter = null;
                        }
                    }

                    AOMandantRepositoryCore repository = new(pContextMandantLohn);

                    // If the table does not exist, the items are still changed in place
                    // (navigation cleared and history set when requested), but nothing is
                    // inserted.
                    if (repository.TableExist<AMAMOLOLohndatenQST>())
                    {
                        repository.InsertList(pListLohndatenQST);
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
        /// Aktualisiert einzelnen Datensatz mit übergebener Instanz von <see cref="AMAMOLOLohndatenQST" />, falls im Input die Variable pNeuModus false ist.
        /// Hat die Variable pNeuModus den Wert true, wird ein Insert in dne Datenbanksatz durchgeführt.
        /// </summary>
        /// <param name="pContextMandantLohn"><see cref="AOMandantLohnContextCore" />-Instanz.</param>
        /// <param name="pLohndatenQSTAusgleich">Model AMAMOLOLohndatenQST.</param>
        /// <param name="pNeuModus">Boolenischer Wert für eine Neuanlage.</param>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenQST pLohndatenQSTAusgleich, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                if (pNeuModus)
                {
                    // The return value of Insert is discarded. Update takes its default path, so
                    // the change fields are always set here.
                    Insert(pContextMandantLohn, pLohndatenQSTAusgleich);
                }
                else
                {
                    Update(pContextMandantLohn, pLohndatenQSTAusgleich);
                }
            }
        }

        /// <summary>
        /// Löschen einzelne Datensatz die Zeilen in der Tabelle AMAMOLOLohndatenQST aus der Datenbank.
        /// </summary>
        /// <param name="pContextMandantLohn"><see cref="AOMandantLohnContextCore" />-Instanz.</param>
        /// <param name="pLohndatenMitarbeiter">Passendes <see cref="AMAMOLOLohndatenMitarbeiter">LohndatenMitarbeiter</see>-Model.</param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore repository = new(pContextMandantLohn);

                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // All QST rows of this employee's year, period and pay run are deleted,
                        // whatever their type or run number.
                        repository.DeleteWhere<AMAMOLOLohndatenQST>(one =>
                                                                   one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                                                                   && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                                                                   && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr
                                                                   && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        #endregion
    }
}
