using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using Microsoft.EntityFrameworkCore;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Static data access for wage types (table AMALOLohnart, key year and wage type number). Each
    /// method takes the client payroll context and does nothing when that context is null. Writes
    /// are only marked on the context; the caller runs SaveChanges.
    /// </summary>
    public class AMADBLOLohnart
    {
        /// <summary>
        /// Amount kinds of the child allowances summed per child (FAK allowance sub type of the
        /// wage type): 1 the recurring allowances, 2 the one-off (education) allowances.
        /// </summary>
        public enum LohnartKategorie
        {
            FAKSumme = 1,
            FAKAusbildungsZulageSumme = 2,
        }

        #region Select

        public static AMAMOLOLohnart SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnart pLohnart)
        {
            try
            {
                if (pContextMandantLohn != null && pLohnart != null)
                {
                    AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                    foreach (var item in lREPMandantLohn.Select<AMAMOLOLohnart>(one => one.AMAKJJahr == pLohnart.AMAKJJahr && one.AMALALohnartNr == pLohnart.AMALALohnartNr))
                    {
                        return item;
                    }
                }
                return null;
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Like SelectOne, but with the language texts of the wage type loaded.
        /// </summary>
        public static AMAMOLOLohnart SelectOneNEU(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnart pLohnart)
        {
            try
            {
                if (pContextMandantLohn != null && pLohnart != null)
                {
                    return pContextMandantLohn.AMAMOLOLohnart.AsNoTracking().Include(i => i.LohnartSprache)
                        .FirstOrDefault(one => one.AMAKJJahr == pLohnart.AMAKJJahr && one.AMALALohnartNr == pLohnart.AMALALohnartNr);
                }
                return null;
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// The total line (calculation type Totale) of the year with the given total sub type
        /// (1 gross wage, 2 net wage, 3 payout); null when there is none.
        /// </summary>
        public static AMAMOLOLohnart SelectOneTotalzeile(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pBerechnungsTotaleSubTyp)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    return pContextMandantLohn.AMAMOLOLohnart.AsNoTracking()
                        .Where(one => one.AMAKJJahr == pJahr
                                   && one.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Totale
                                   && one.AMALABerechnungsTotaleSubTyp == pBerechnungsTotaleSubTyp)
                        .OrderBy(o => o.AMALALohnartNr)
                        .FirstOrDefault();
                }
                return null;
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Number of gross wage types of the year; 0 means the payroll has none to work with.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                    return lREPMandantLohn.Count<AMAMOLOLohnart>(one => one.AMAKJJahr == pJahr && one.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn);
                }
                return 0;
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// All wage types of every year (backup, data upgrades).
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    return new ObservableCollection<AMAMOLOLohnart>(pContextMandantLohn.AMAMOLOLohnart.AsNoTracking()
                        .OrderBy(o => o.AMAKJJahr).ThenBy(o => o.AMALALohnartNr).ToList());
                }
                return new ObservableCollection<AMAMOLOLohnart>();
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        public static ObservableCollection<AMAMOLOLohnart> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            return new ObservableCollection<AMAMOLOLohnart>(SelectJahr(pContextMandantLohn, pJahr, false));
        }

        /// <summary>
        /// Active wage types of the year with the given wage type and calculation type. A sub type
        /// above zero also has to match the sub type column that belongs to the calculation type;
        /// a wage type number above zero is left out (the one being edited).
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pLohnartTyp, int pBerechnungsTyp, int pBerechnungsSubTyp, int pOhneLohnartNr)
        {
            return new ObservableCollection<AMAMOLOLohnart>(SelectJahr(pContextMandantLohn, pJahr, false)
                .Where(w => w.AMALAStatus
                         && w.AMALALohnartTyp == pLohnartTyp
                         && w.AMALABerechnungsTyp == pBerechnungsTyp
                         && (pBerechnungsSubTyp <= 0 || GetBerechnungsSubTyp(w) == pBerechnungsSubTyp)
                         && (pOhneLohnartNr <= 0 || w.AMALALohnartNr != pOhneLohnartNr)));
        }

        /// <summary>
        /// Automatic helper wage types (calculation type 4) of the given automatic sub type, e.g.
        /// the net/gross grossing-up lines.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllAutomHilfslohnart(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pLohnartTyp, int pBerechnungsTyp, int pBerechnungsAutomatischSubTyp)
        {
            return SelectAll(pContextMandantLohn, pJahr, pLohnartTyp, pBerechnungsTyp, pBerechnungsAutomatischSubTyp, 0);
        }

        /// <summary>
        /// Contribution wage types (deductions generated for an insurance) of one insurance kind.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllBeitraege(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pLohnartTyp, int pBerechnungsTyp, int pBerechnungsAutoGenSubTyp, int pOhneLohnartNr)
        {
            return SelectAll(pContextMandantLohn, pJahr, pLohnartTyp, pBerechnungsTyp, pBerechnungsAutoGenSubTyp, pOhneLohnartNr);
        }

        /// <summary>
        /// Contribution wage types that no other AHV/ALV insurance of the year uses yet; those of
        /// the given insurance stay selectable.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllBeitraegeNotInOtherVersicherung(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pLohnartTyp, int pBerechnungsTyp, int pBerechnungsAutoGenSubTyp, int pVersicherungID)
        {
            ObservableCollection<AMAMOLOLohnart> lListLohnart = SelectAllBeitraege(pContextMandantLohn, pJahr, pLohnartTyp, pBerechnungsTyp, pBerechnungsAutoGenSubTyp, 0);
            try
            {
                if (pContextMandantLohn != null && lListLohnart.Count > 0)
                {
                    HashSet<int> lBelegt = new HashSet<int>();
                    foreach (var v in pContextMandantLohn.AMAMOLOVersicherung.AsNoTracking().Where(w => w.AMAKJJahr == pJahr && w.AMAVEVersicherungID != pVersicherungID).ToList())
                    {
                        if (v.AMAVEAHVLANr.HasValue) lBelegt.Add(v.AMAVEAHVLANr.Value);
                        if (v.AMAVEALVLANr.HasValue) lBelegt.Add(v.AMAVEALVLANr.Value);
                        if (v.AMAVEALVZLANr.HasValue) lBelegt.Add(v.AMAVEALVZLANr.Value);
                    }
                    return new ObservableCollection<AMAMOLOLohnart>(lListLohnart.Where(w => !lBelegt.Contains(w.AMALALohnartNr)));
                }
                return lListLohnart;
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Contribution wage types that no other insurance detail of the year uses yet; the one of
        /// the given detail stays selectable.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllBeitraegeNotInOtherVersicherungDetail(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pLohnartTyp, int pBerechnungsTyp, int pBerechnungsAutoGenSubTyp, int pVersicherungID, int pVersicherungDetailID)
        {
            ObservableCollection<AMAMOLOLohnart> lListLohnart = SelectAllBeitraege(pContextMandantLohn, pJahr, pLohnartTyp, pBerechnungsTyp, pBerechnungsAutoGenSubTyp, 0);
            try
            {
                if (pContextMandantLohn != null && lListLohnart.Count > 0)
                {
                    List<int> lBelegt = pContextMandantLohn.AMAMOLOVersicherungDetail.AsNoTracking()
                        .Where(w => w.AMAKJJahr == pJahr && w.AMAVEDLANr != null
                                 && !(w.AMAVEVersicherungID == pVersicherungID && w.AMAVEDVersicherungDetailID == pVersicherungDetailID))
                        .Select(s => s.AMAVEDLANr.Value).ToList();
                    return new ObservableCollection<AMAMOLOLohnart>(lListLohnart.Where(w => !lBelegt.Contains(w.AMALALohnartNr)));
                }
                return lListLohnart;
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// All wage types of the year with their language texts, untracked, by number.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllIncludeNoTracking(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            return new ObservableCollection<AMAMOLOLohnart>(SelectJahr(pContextMandantLohn, pJahr, true));
        }

        /// <summary>
        /// Active withholding-tax wage types (generated QST deductions) of the year.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllQST(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            return new ObservableCollection<AMAMOLOLohnart>(SelectJahr(pContextMandantLohn, pJahr, false)
                .Where(w => w.AMALAStatus
                         && w.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST
                         && w.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.QST));
        }

        /// <summary>
        /// Active wage types of the year that may be pre-entered.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllFuerVorerfassungErlaubt(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            return new ObservableCollection<AMAMOLOLohnart>(SelectJahr(pContextMandantLohn, pJahr, false)
                .Where(w => w.AMALAStatus && w.AMALAVorerfassung == true));
        }

        /// <summary>
        /// Pre-entry wage types of the year that fall into the given pay period.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllAuswahl(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID)
        {
            return new ObservableCollection<AMAMOLOLohnart>(SelectAllFuerVorerfassungErlaubt(pContextMandantLohn, pJahr)
                .Where(w => AALGlobalLohn.IsLohnartInAbrechnungsperiode(w, pPeriodeID)));
        }

        /// <summary>
        /// Pre-entry wage types of the period that the employee's grid does not hold yet: not
        /// pre-entered there, no standing line of the employee in the year and no pre-entry wage
        /// type of the client in the year (the rule of AMADBLOMitarbeiter.SelectAllNotInVorerfassungNEU).
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllNotInVorerfassung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, int pJahr, int pPeriodeID)
        {
            ObservableCollection<AMAMOLOLohnart> lListLohnart = SelectAllAuswahl(pContextMandantLohn, pJahr, pPeriodeID);
            try
            {
                if (pContextMandantLohn != null && pMitarbeiter != null && lListLohnart.Count > 0)
                {
                    List<int> lBelegt = pContextMandantLohn.AMAMOLOVorerfassungLA.AsNoTracking()
                        .Where(w => w.AMAKJJahr == pJahr && w.AMAAPPeriodeID == pPeriodeID && w.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID)
                        .Select(s => s.AMALALohnartNr).ToList();
                    lBelegt.AddRange(pContextMandantLohn.AMAMOLOMitarbeiterLA.AsNoTracking()
                        .Where(w => w.AMAKJJahr == pJahr && w.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID).Select(s => s.AMALALohnartNr));
                    lBelegt.AddRange(pContextMandantLohn.AMAMOLOMandantVorerfassungLA.AsNoTracking()
                        .Where(w => w.AMAKJJahr == pJahr).Select(s => s.AMALALohnartNr));
                    return new ObservableCollection<AMAMOLOLohnart>(lListLohnart.Where(w => !lBelegt.Contains(w.AMALALohnartNr)));
                }
                return lListLohnart;
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Active wage types of the year not yet assigned to the employee (all of them when no
        /// employee is given, e.g. a new one).
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllNotInMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, int pJahr)
        {
            try
            {
                List<AMAMOLOLohnart> lListLohnart = SelectJahr(pContextMandantLohn, pJahr, false).Where(w => w.AMALAStatus).ToList();
                if (pContextMandantLohn != null && pMitarbeiter != null && lListLohnart.Count > 0)
                {
                    List<int> lBelegt = pContextMandantLohn.AMAMOLOMitarbeiterLA.AsNoTracking()
                        .Where(w => w.AMAKJJahr == pJahr && w.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID)
                        .Select(s => s.AMALALohnartNr).ToList();
                    lListLohnart = lListLohnart.Where(w => !lBelegt.Contains(w.AMALALohnartNr)).ToList();
                }
                return new ObservableCollection<AMAMOLOLohnart>(lListLohnart);
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Active wage types of the run's year that the employee has no line for in this run.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllNotInMitarbeiterLohndaten(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, int pMitarbeiterID)
        {
            try
            {
                if (pContextMandantLohn != null && pLohndatenKopf != null)
                {
                    List<int> lBelegt = pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking()
                        .Where(w => w.AMAKJJahr == pLohndatenKopf.AMAKJJahr && w.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID
                                 && w.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr && w.AMAMIMitarbeiterID == pMitarbeiterID)
                        .Select(s => s.AMALALohnartNr).ToList();
                    return new ObservableCollection<AMAMOLOLohnart>(SelectJahr(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, false)
                        .Where(w => w.AMALAStatus && !lBelegt.Contains(w.AMALALohnartNr)));
                }
                return new ObservableCollection<AMAMOLOLohnart>();
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Active wage types of the year not yet among the company-wide pre-entries.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohnart> SelectAllNotInUnternehmen(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    List<int> lBelegt = pContextMandantLohn.AMAMOLOMandantVorerfassungLA.AsNoTracking()
                        .Where(w => w.AMAKJJahr == pJahr).Select(s => s.AMALALohnartNr).ToList();
                    return new ObservableCollection<AMAMOLOLohnart>(SelectJahr(pContextMandantLohn, pJahr, false)
                        .Where(w => w.AMALAStatus && !lBelegt.Contains(w.AMALALohnartNr)));
                }
                return new ObservableCollection<AMAMOLOLohnart>();
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        private static List<AMAMOLOLohnart> SelectJahr(AOMandantLohnContextCore pContextMandantLohn, int pJahr, bool pMitSprache)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    IQueryable<AMAMOLOLohnart> lQuery = pContextMandantLohn.AMAMOLOLohnart.AsNoTracking();
                    if (pMitSprache)
                    {
                        lQuery = lQuery.Include(i => i.LohnartSprache);
                    }
                    return lQuery.Where(w => w.AMAKJJahr == pJahr).OrderBy(o => o.AMALALohnartNr).ToList();
                }
                return new List<AMAMOLOLohnart>();
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// The sub type column that goes with the wage type's calculation type.
        /// </summary>
        private static int? GetBerechnungsSubTyp(AMAMOLOLohnart pLohnart)
        {
            switch ((AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp)pLohnart.AMALABerechnungsTyp)
            {
                case AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz: return pLohnart.AMALABerechnungsMengeAnsatzSubTyp;
                case AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent: return pLohnart.AMALABerechnungsProzentSubTyp;
                case AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutomatischHilfslohnart: return pLohnart.AMALABerechnungsAutomatischSubTyp;
                case AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FAKZulage: return pLohnart.AMALABerechnungsFAKZulageSubTyp;
                case AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST: return pLohnart.AMALABerechnungsAutoGenSubTyp;
                case AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Totale: return pLohnart.AMALABerechnungsTotaleSubTyp;
                case AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Basen: return pLohnart.AMALABerechnungsBasenSubTyp;
                case AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.IndividuellOhneVerknuepfung: return pLohnart.AMALABerechnungsIndividuellSubTyp;
                default: return null;
            }
        }

        #endregion

        #region Insert / Update / Delete

        /// <summary>
        /// Marks a new wage type (with any language texts it carries) for insert; year and number
        /// must be above zero, else nothing happens and null is returned.
        /// </summary>
        public static AMAMOLOLohnart Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnart pLohnart)
        {
            AMAMOLOLohnart lLohnartInserted = null;

            if (pContextMandantLohn != null && pLohnart != null && pLohnart.AMAKJJahr > 0 && pLohnart.AMALALohnartNr > 0)
            {
                try
                {
                    AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                    ADBHistorie lHistorie = ADBHistorie.SetHistorieForInsert();
                    pLohnart.AHIErsteller = lHistorie.AHIErsteller;
                    pLohnart.AHIErstellDatum = lHistorie.AHIErstellDatum;
                    pLohnart.AHIAenderer = lHistorie.AHIAenderer;
                    pLohnart.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;

                    lLohnartInserted = lREPMandantLohn.Insert<AMAMOLOLohnart>(pLohnart);
                }
                catch (Exception lCodeEx)
                {
                    AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                    throw;
                }
            }
            return lLohnartInserted;
        }

        /// <summary>
        /// Marks a list of wage types (with their language texts) for insert. With
        /// pSetHistorieFelder false the stamps on the items are kept (restore of a backup).
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohnart> pListLohnart, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pListLohnart != null && pListLohnart.Count > 0)
                {
                    if (pSetHistorieFelder == true)
                    {
                        ADBHistorie lHistorie = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOLohnart lItem in pListLohnart)
                        {
                            lItem.AHIErsteller = lHistorie.AHIErsteller;
                            lItem.AHIErstellDatum = lHistorie.AHIErstellDatum;
                            lItem.AHIAenderer = lHistorie.AHIAenderer;
                            lItem.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;
                        }
                    }

                    AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                    lREPMandantLohn.InsertList<AMAMOLOLohnart>(pListLohnart);
                }
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Marks the wage type as changed. Creation stamps missing on the passed object are taken
        /// from the stored row; a call from a data migration keeps the change stamps as they are.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnart pLohnart, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pLohnart != null && pLohnart.AMAKJJahr > 0 && pLohnart.AMALALohnartNr > 0)
            {
                try
                {
                    AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (String.IsNullOrEmpty(pLohnart.AHIErsteller))
                    {
                        AMAMOLOLohnart lLohnartDB = SelectOne(pContextMandantLohn, pLohnart);
                        if (lLohnartDB != null)
                        {
                            pLohnart.AHIErsteller = lLohnartDB.AHIErsteller;
                            pLohnart.AHIErstellDatum = lLohnartDB.AHIErstellDatum;
                        }
                    }

                    if (pAufrufAusMigrationDB == false)
                    {
                        ADBHistorie lHistorie = ADBHistorie.SetHistorieForUpdate();
                        pLohnart.AHIAenderer = lHistorie.AHIAenderer;
                        pLohnart.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;
                    }

                    lREPMandantLohn.Update<AMAMOLOLohnart>(pLohnart);
                }
                catch (Exception lCodeEx)
                {
                    AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                    throw;
                }
            }
        }

        /// <summary>
        /// Marks the wage type and its language texts for delete. While the wage type is still in
        /// use (other wage types, employee master, pre-entry, payroll data, insurances) nothing is
        /// deleted and the reason is returned; an empty string means it was marked.
        /// </summary>
        public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnart pLohnart)
        {
            string lMeldung = string.Empty;

            if (pContextMandantLohn != null && pLohnart != null && pLohnart.AMAKJJahr > 0 && pLohnart.AMALALohnartNr > 0)
            {
                try
                {
                    lMeldung = GetLoeschenVerhindert(pContextMandantLohn, pLohnart.AMAKJJahr, pLohnart.AMALALohnartNr);

                    if (string.IsNullOrEmpty(lMeldung))
                    {
                        AMADBLOLohnartSprache.Loeschen(pContextMandantLohn, pLohnart);

                        AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                        lREPMandantLohn.DeleteWhere<AMAMOLOLohnart>(one => one.AMAKJJahr == pLohnart.AMAKJJahr && one.AMALALohnartNr == pLohnart.AMALALohnartNr);
                    }
                }
                catch (Exception lCodeEx)
                {
                    AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                    throw;
                }
            }
            return lMeldung;
        }

        private static string GetLoeschenVerhindert(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pNr)
        {
            var lLohnarten = pContextMandantLohn.AMAMOLOLohnart.AsNoTracking().Where(w => w.AMAKJJahr == pJahr && w.AMALALohnartNr != pNr);
            if (lLohnarten.Any(w => w.AMALAAuszahlungsrelevantLANr == pNr)) return AOResource.VAL_Lohnart_NichtLoeschen_LohnartAuszahlung;
            if (lLohnarten.Any(w => w.AMALABerechnungsBasisLANr == pNr)) return AOResource.VAL_Lohnart_NichtLoeschen_LohnartBasis;
            if (lLohnarten.Any(w => w.AMALABerechnungsProzentLANr == pNr)) return AOResource.VAL_Lohnart_NichtLoeschen_LohnartInProzent;
            if (lLohnarten.Any(w => w.AMALABerechnungsLohnLANr == pNr)) return AOResource.VAL_Lohnart_NichtLoeschen_LohnartLohn;
            if (lLohnarten.Any(w => w.AMALABruttoNettoLohnkomponenteLANr == pNr)) return AOResource.VAL_Lohnart_NichtLoeschen_LohnartLohnvereinbarung;
            if (lLohnarten.Any(w => w.AMALABerechnungsNichtPflichtigLANr == pNr)) return AOResource.VAL_Lohnart_NichtLoeschen_LohnartNichtPflichtig;
            if (pContextMandantLohn.AMAMOLOLohndatenLA.AsNoTracking().Any(w => w.AMAKJJahr == pJahr && w.AMALALohnartNr == pNr)) return AOResource.VAL_Lohnart_NichtLoeschen_Lohndaten;
            if (pContextMandantLohn.AMAMOLOMitarbeiterLA.AsNoTracking().Any(w => w.AMAKJJahr == pJahr && w.AMALALohnartNr == pNr)) return AOResource.VAL_Lohnart_NichtLoeschen_MitarbeiterStamm;
            if (pContextMandantLohn.AMAMOLOMandantVorerfassungLA.AsNoTracking().Any(w => w.AMAKJJahr == pJahr && w.AMALALohnartNr == pNr)) return AOResource.VAL_Lohnart_NichtLoeschen_UnternehmenVorerfassung;
            if (pContextMandantLohn.AMAMOLOVorerfassungLA.AsNoTracking().Any(w => w.AMAKJJahr == pJahr && w.AMALALohnartNr == pNr)) return AOResource.VAL_Lohnart_NichtLoeschen_Vorerfassung;
            if (pContextMandantLohn.AMAMOLOVersicherung.AsNoTracking().Any(w => w.AMAKJJahr == pJahr && (w.AMAVEAHVLANr == pNr || w.AMAVEALVLANr == pNr || w.AMAVEALVZLANr == pNr))) return AOResource.VAL_Lohnart_NichtLoeschen_VersicherungAHV;
            if (pContextMandantLohn.AMAMOLOVersicherungDetail.AsNoTracking().Any(w => w.AMAKJJahr == pJahr && w.AMAVEDLANr == pNr)) return AOResource.VAL_Lohnart_NichtLoeschen_VersicherungDetail;
            if (pContextMandantLohn.AMAMOLOVersicherungFAKAnsatz.AsNoTracking().Any(w => w.AMAKJJahr == pJahr
                    && (w.AMAVEFBeitragANLANr == pNr || w.AMAVEFKinderZulage1LANr == pNr || w.AMAVEFKinderZulage2LANr == pNr
                        || w.AMAVEFAusbildungsZulage1LANr == pNr || w.AMAVEFAusbildungsZulage2LANr == pNr))) return AOResource.VAL_Lohnart_NichtLoeschen_VersicherungFAK;
            return string.Empty;
        }

        #endregion
    }
}
