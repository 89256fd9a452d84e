/*
 * Static helpers that read and write AMAMOLOVorerfassungLA rows in an AOMandantLohnContextCore,
 * keyed by year (AMAKJJahr), period (AMAAPPeriodeID), employee (AMAMIMitarbeiterID) and Lohnart
 * number. The Count methods and SelectOne query the context's set directly with AsNoTracking. The
 * other reads, and every write and delete, go through an AOMandantRepositoryCore created per call
 * on the same context. Before a write, the audit fields (AHI...) are stamped from ADBHistorie and
 * the Mitarbeiter and Lohnart navigation properties are set to null, so the repository only
 * receives the row itself. Every method except InsertOderUpdate logs the base exception through
 * AALGlobalLog and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

using Microsoft.EntityFrameworkCore;

using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Holds no fields or state, so calls do not depend on each other apart from the data they
    /// leave in the database.
    /// </summary>
    public class AMADBLOVorerfassungLA
    {
        /// <summary>
        /// Counts the rows of one year and period in the database without tracking them. It returns
        /// 0 without running a query when the context is null or either number is zero or negative.
        /// </summary>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriode)
        {
            int anzahl = 0;
            try
            {
                if (pContextMandantLohn != null && pJahr > 0 && pPeriode > 0)
                {
                    // Select before Count does not change the result; the whole chain stays an
                    // IQueryable, so the count is computed by the database rather than in memory.
                    anzahl = pContextMandantLohn.AMAMOLOVorerfassungLA.AsNoTracking().Where(_vorerfassungLA => _vorerfassungLA.AMAKJJahr == pJahr && _vorerfassungLA.AMAAPPeriodeID == pPeriode).Select(_vorerfassungLA => _vorerfassungLA.AMAAPPeriodeID).Count();
                }
                return anzahl;
            }
            catch (Exception exception)
            {
                // Logs the innermost exception's text; the original exception object is then
                // rethrown, so callers still see the outer exception type.
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
                throw exception;
            }
        }

        /// <summary>
        /// Erweitert um <paramref name="pMitarbeiterID"/>
        /// </summary>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriode, int pMitarbeiterID)
        {
            int anzahl = 0;
            try
            {
                // The employee id must also be positive; for example, pMitarbeiterID 0 returns 0
                // rather than counting the whole period.
                if (pContextMandantLohn != null && pJahr > 0 && pPeriode > 0 && pMitarbeiterID > 0)
                {
                    anzahl = pContextMandantLohn.AMAMOLOVorerfassungLA.AsNoTracking().Where(_vorerfassungLA => _vorerfassungLA.AMAKJJahr == pJahr && _vorerfassungLA.AMAAPPeriodeID == pPeriode && _vorerfassungLA.AMAMIMitarbeiterID == pMitarbeiterID).Select(_vorerfassungLA => _vorerfassungLA.AMAMIMitarbeiterID).Count();
                }
                return anzahl;
            }
            catch (Exception exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
                throw exception;
            }
        }

        /// <summary>
        /// Looks up the stored row whose four key fields equal those of pObject and returns it
        /// untracked, or null when nothing matches or an argument is null. The result is a separate
        /// object from pObject, so changes to it are not written back by the context.
        /// </summary>
        public static AMAMOLOVorerfassungLA SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVorerfassungLA pObject)
        {
            try
            {
                if (pContextMandantLohn != null && pObject != null)
                {
                    AOMandantRepositoryCore RepoMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All matches are loaded and the first one is returned at once; if several
                    // rows share the same four keys, which one comes back depends on the order the
                    // database delivers.
                    foreach (AMAMOLOVorerfassungLA one in pContextMandantLohn.AMAMOLOVorerfassungLA.AsNoTracking().Where(one => one.AMAKJJahr == pObject.AMAKJJahr && one.AMAAPPeriodeID == pObject.AMAAPPeriodeID && one.AMAMIMitarbeiterID == pObject.AMAMIMitarbeiterID && one.AMALALohnartNr == pObject.AMALALohnartNr).ToList())
                    {
                        return one;
                    }
                }

                return null;
            }
            catch (Exception exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
                throw exception;
            }
        }

        /// <summary>
        /// Returns every row of the table through the repository. The collection is empty when the
        /// context is null or the table does not exist.
        /// </summary>
        public static ObservableCollection<AMAMOLOVorerfassungLA> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOVorerfassungLA> oElements = new ObservableCollection<AMAMOLOVorerfassungLA>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore RepoMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // When the table is missing from this database, nothing is queried and the
                    // empty collection is returned instead of an error.
                    if (RepoMandant.TableExist<AMAMOLOVorerfassungLA>())
                    {
                        List<AMAMOLOVorerfassungLA> oTmpElements = RepoMandant.Select<AMAMOLOVorerfassungLA>().ToList();

                        oElements.Clear();
                        foreach (AMAMOLOVorerfassungLA item in oTmpElements)
                        {
                            oElements.Add(item);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), false, "");
                throw exception;
            }
            return oElements;
        }

        /// <summary>
        /// Loads one employee's rows for a year and period, with Mitarbeiter and Lohnart included.
        /// Only the context and the year are checked; the period and employee ids go into the
        /// filter exactly as passed.
        /// </summary>
        public static ObservableCollection<AMAMOLOVorerfassungLA> SelectAllByMitarbeiterInclude(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID)
        {
            ObservableCollection<AMAMOLOVorerfassungLA> oElements = new ObservableCollection<AMAMOLOVorerfassungLA>();
            if (pContextMandantLohn != null && pJahr > 0)
            {
                try
                {
                    AOMandantRepositoryCore RepoMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Both navigation properties are loaded because the display amount below reads
                    // Lohnart, and callers receive the Mitarbeiter with each row.
                    IEnumerable<AMAMOLOVorerfassungLA> oTmpElements = RepoMandant.SelectInclude2<AMAMOLOVorerfassungLA>(includeEntity => includeEntity.Mitarbeiter,
                                                                                                                         includeEntity => includeEntity.Lohnart,
                                                                                                                         whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                                                                                        whereClause.AMAAPPeriodeID == pPeriodeID &&
                                                                                                                                        whereClause.AMAMIMitarbeiterID == pMitarbeiterID);

                    oElements.Clear();
                    foreach (AMAMOLOVorerfassungLA item in oTmpElements)
                    {
                        // DisplayBetrag is derived from the loaded Lohnart and the stored
                        // AMAVLBetrag by AALGlobalLohn.LohnartBerechnenVorzeichen. The stored
                        // amount itself is left unchanged.
                        item.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(item.Lohnart, item.AMAVLBetrag);
                        oElements.Add(item);
                    }
                }
                catch (Exception exception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
                    throw exception;
                }
            }
            return oElements;
        }

        /// <summary>
        /// Wg. Korrektur der MA-Selektion ist hier die Logik für den Stichtag noch zwingend, da hier nur definierte MAs bearbeitet werden sollen
        /// </summary>
        public static ObservableCollection<AMAMOLOVorerfassungLA> SelectAllByLohnartInclude(AOMandantLohnContextCore pContextMandantLohn, int pJahr, AMAMOLOAbrechnungsPeriode pPeriode, int pLohnartNr, int pAuswahlStatus, DateTime? pAuswahlPerDatum)
        {
            // Loads all rows of one Lohnart in the given period and then filters them in memory by
            // the employee's entry and exit records. Status 2 keeps employees employed on the
            // cutoff date, and status 3 keeps employees who had left by then. Any other status, or
            // a null date, keeps every row.
            ObservableCollection<AMAMOLOVorerfassungLA> oElements = new ObservableCollection<AMAMOLOVorerfassungLA>();
            // Set per row to true when the status filter rejects the row.
            bool bNichtZeigen = false;

            if (pContextMandantLohn != null && pJahr > 0)
            {
                try
                {
                    AOMandantRepositoryCore RepoMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Includes the employee's entry/exit list, because the status filters read it
                    // for every row.
                    IEnumerable<AMAMOLOVorerfassungLA> oTmpElements = RepoMandant.SelectInclude2<AMAMOLOVorerfassungLA>(includeEntity => includeEntity.Mitarbeiter.AMAMOListEinAustritt,
                                                                                                                         includeEntity => includeEntity.Lohnart,
                                                                                                                         whereClause => whereClause.AMAKJJahr == pJahr &&
                                                                                                                                        whereClause.AMAAPPeriodeID == pPeriode.AMAAPPeriodeID &&
                                                                                                                                        whereClause.AMALALohnartNr == pLohnartNr);

                    oElements.Clear();
                    foreach (AMAMOLOVorerfassungLA one in oTmpElements)
                    {
                        // Reset for each row so that a rejection of the previous row does not
                        // carry over.
                        bNichtZeigen = false;
                        // nicht eingetretene MA zeigen, wenn MA eingestellt ist UND Stichtagsdatum >= EIN-Datum
                        if (pAuswahlStatus == 2 && pAuswahlPerDatum != null)
                        {
                            bool bInRange = false;
                            // An employee with a null or empty entry/exit list is never rejected
                            // by status 2 and stays in the result.
                            if (one.Mitarbeiter.AMAMOListEinAustritt != null && one.Mitarbeiter.AMAMOListEinAustritt.Count > 0)
                            {
                                // The records are sorted newest entry first. For status 2, any
                                // covering record makes the row visible, so the order only decides
                                // where the loop stops.
                                List<AMAMOLOMitarbeiterEinAustritt> listOne = new List<AMAMOLOMitarbeiterEinAustritt>(one.Mitarbeiter.AMAMOListEinAustritt.OrderByDescending(orderBy => orderBy.AMAAEDatumEintritt));

                                bInRange = false;
                                foreach (AMAMOLOMitarbeiterEinAustritt eintritt in listOne)
                                {
                                    // An open-ended record covers the cutoff date once its entry
                                    // date is on or before it. Example: entry 2022-03-01 with
                                    // cutoff 2022-02-15 does not cover.
                                    if (eintritt.AMAAEDatumAustritt == null)
                                    {
                                        if (eintritt.AMAAEDatumEintritt <= pAuswahlPerDatum)
                                        {
                                            bInRange = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // A closed record covers the date only when the date lies
                                        // within entry and exit, both ends inclusive; for example,
                                        // entry 2020-01-01, exit 2021-06-30 covers 2021-06-30 but
                                        // not 2021-07-01.
                                        if (eintritt.AMAAEDatumEintritt <= pAuswahlPerDatum && eintritt.AMAAEDatumAustritt >= pAuswahlPerDatum)
                                        {
                                            bInRange = true;
                                            break;
                                        }
                                    }
                                }
                                // No record covered the cutoff date, so the employee is hidden.
                                if (!bInRange)
                                {
                                    bNichtZeigen = true;
                                }
                            }
                        }
                        // ausgetretene MA zeigen, wenn MA eingestellt ist UND Stichtagsdatum > AUS-Datum
                        if (pAuswahlStatus == 3 && pAuswahlPerDatum != null)
                        {
                            // Becomes true when the deciding record shows an exit before the
                            // cutoff date.
                            bool bOut = false;
                            // As with status 2, an employee without entry/exit records stays
                            // visible.
                            if (one.Mitarbeiter.AMAMOListEinAustritt != null && one.Mitarbeiter.AMAMOListEinAustritt.Count > 0)
                            {
                                // Here the order decides the result: the newest record that either
                                // is open and started by the cutoff, or closed before it, settles
                                // the case.
                                List<AMAMOLOMitarbeiterEinAustritt> listOne = new List<AMAMOLOMitarbeiterEinAustritt>(one.Mitarbeiter.AMAMOListEinAustritt.OrderByDescending(orderBy => orderBy.AMAAEDatumEintritt));

                                bOut = false;
                                foreach (AMAMOLOMitarbeiterEinAustritt eintritt in listOne)
                                {
                                    if (eintritt.AMAAEDatumAustritt == null)
                                    {
                                        if (eintritt.AMAAEDatumEintritt <= pAuswahlPerDatum)
                                        {
                                            // A current employment on the cutoff date ends the
                                            // search with bOut still false, so the row is hidden.
                                            // Example: an open record from 2021-09-01 with cutoff
                                            // 2022-01-01 outweighs an older exit on 2021-06-30.
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // An exit strictly before the cutoff marks the employee as
                                        // left. Exit on the cutoff day itself does not count, and
                                        // the search continues with older records.
                                        if (eintritt.AMAAEDatumAustritt < pAuswahlPerDatum)
                                        {
                                            bOut = true;
                                            break;
                                        }
                                    }
                                }
                                // Hidden when no record decided for "left", including when only
                                // open records starting after the cutoff exist.
                                if (!bOut)
                                {
                                    bNichtZeigen = true;
                                }
                            }
                        }
                        if (!bNichtZeigen)
                        {
                            // The display amount is computed only for rows that pass the filters,
                            // the same way as in SelectAllByMitarbeiterInclude.
                            one.DisplayBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(one.Lohnart, one.AMAVLBetrag);
                            oElements.Add(one);
                        }
                    }
                }
                catch (Exception exception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
                    throw exception;
                }
            }
            return oElements;
        }

        /// <summary>
        /// Writes pObject's changes when all four key fields are positive, and otherwise does
        /// nothing. pAufrufAusMigrationDB true keeps whatever change audit values pObject already
        /// carries instead of stamping new ones.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVorerfassungLA pObject, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pObject != null)
            {
                try
                {
                    AOMandantRepositoryCore RepoMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pObject.AMAKJJahr > 0 && pObject.AMAAPPeriodeID > 0 && pObject.AMAMIMitarbeiterID > 0 && pObject.AMALALohnartNr > 0)
                    {
                        // When pObject has no creator, the creator and creation date are taken
                        // from the stored row, so the update writes those stored values back
                        // instead of empty ones.
                        if (string.IsNullOrEmpty(pObject.AHIErsteller))
                        {
                            AMAMOLOVorerfassungLA vorerfassungLA = SelectOne(pContextMandantLohn, pObject);

                            if (vorerfassungLA != null)
                            {
                                pObject.AHIErsteller = vorerfassungLA.AHIErsteller;
                                pObject.AHIErstellDatum = vorerfassungLA.AHIErstellDatum;
                                // If no stored row exists, the creator fields stay empty and are
                                // written that way.
                                vorerfassungLA = null;
                            }
                        }

                        if (!pAufrufAusMigrationDB)
                        {
                            // ADBHistorie supplies the changer and change date; a null result
                            // leaves pObject's current values in place.
                            ADBHistorie Historie = ADBHistorie.SetHistorieForUpdate();
                            if (Historie != null)
                            {
                                pObject.AHIAenderer = Historie.AHIAenderer;
                                pObject.AHIAenderungsDatum = Historie.AHIAenderungsDatum;
                                Historie = null;
                            }
                        }

                        // The backup keeps the navigation values so they can be put back on
                        // pObject after the write.
                        AMAMOLOVorerfassungLA vorerfassungLA_Backup = pObject.DeepClone<AMAMOLOVorerfassungLA>();

                        // Cleared so the repository call receives only this row and not the
                        // related Mitarbeiter and Lohnart objects.
                        pObject.Mitarbeiter = null;
                        pObject.Lohnart = null;

                        RepoMandant.Update<AMAMOLOVorerfassungLA>(pObject);

                        // Restored from the backup, so the caller gets pObject back with
                        // navigation properties set, even though they were absent during the
                        // write.
                        pObject.Mitarbeiter = vorerfassungLA_Backup.Mitarbeiter;
                        pObject.Lohnart = vorerfassungLA_Backup.Lohnart;
                    }
                }
                catch (Exception exception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), false, "");
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Inserts pObject when the context and object are non-null and all four key fields are
        /// positive, and otherwise returns silently.
        /// </summary>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVorerfassungLA pObject)
        {
            if (pContextMandantLohn != null && pObject != null && pObject.AMAKJJahr > 0 && pObject.AMAAPPeriodeID > 0 && pObject.AMAMIMitarbeiterID > 0 && pObject.AMALALohnartNr > 0)
            {
                try
                {
                    AOMandantRepositoryCore RepoMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All four audit fields are filled from one ADBHistorie for inserts, so a new
                    // row starts with creator and changer values taken from the same object.
                    ADBHistorie Historie = ADBHistorie.SetHistorieForInsert();
                    pObject.AHIErsteller = Historie.AHIErsteller;
                    pObject.AHIErstellDatum = Historie.AHIErstellDatum;
                    pObject.AHIAenderer = Historie.AHIAenderer;
                    pObject.AHIAenderungsDatum = Historie.AHIAenderungsDatum;
                    Historie = null;

                    // Same backup, clear and restore sequence as in Update, so the insert sees no
                    // related entities and the caller keeps them afterwards.
                    AMAMOLOVorerfassungLA vorerfassungLA_Backup = pObject.DeepClone<AMAMOLOVorerfassungLA>();

                    pObject.Mitarbeiter = null;
                    pObject.Lohnart = null;

                    RepoMandant.Insert<AMAMOLOVorerfassungLA>(pObject);

                    pObject.Mitarbeiter = vorerfassungLA_Backup.Mitarbeiter;
                    pObject.Lohnart = vorerfassungLA_Backup.Lohnart;
                }
                catch (Exception exception)
                {
                    AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), false, "");
                    throw exception;
                }
            }
        }

        /// <summary>
        /// pNeuModus true inserts and false updates. Update runs with pAufrufAusMigrationDB false,
        /// so the change audit fields are always stamped, and the key checks are left to the called
        /// method.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVorerfassungLA pObject, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                if (pNeuModus)
                {
                    Insert(pContextMandantLohn, pObject);
                }
                else
                {
                    Update(pContextMandantLohn, pObject);
                }
            }
        }

        /// <summary>
        /// Inserts a batch of rows in one repository call. Unlike Insert, the navigation properties
        /// are cleared and not restored, so the caller's items keep Mitarbeiter and Lohnart null
        /// afterwards.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOVorerfassungLA> pListObject, bool pSetHistorieFelder = true)
        {
            try
            {
                // An empty list causes no work at all.
                if (pContextMandantLohn != null && pListObject.Count > 0)
                {
                    if (pSetHistorieFelder)
                    {
                        // One ADBHistorie is shared by the whole batch, so every item gets
                        // identical creator and change values.
                        ADBHistorie Historie = ADBHistorie.SetHistorieForInsert();

                        foreach (AMAMOLOVorerfassungLA item in pListObject)
                        {
                            item.Mitarbeiter = null;
                            item.Lohnart = null;
                            item.AHIErsteller = Historie.AHIErsteller;
                            item.AHIErstellDatum = Historie.AHIErstellDatum;
                            item.AHIAenderer = Historie.AHIAenderer;
                            item.AHIAenderungsDatum = Historie.AHIAenderungsDatum;
                        }
                        Historie = null;
                    }
                    else
                    {
                        // With pSetHistorieFelder false, the items keep the audit values they
                        // already carry, and only the navigation properties are cleared.
                        foreach (AMAMOLOVorerfassungLA item in pListObject)
                        {
                            item.Mitarbeiter = null;
                            item.Lohnart = null;
                        }
                    }
                    AOMandantRepositoryCore RepoMandant = new AOMandantRepositoryCore(pContextMandantLohn);
                    // When the table is missing, nothing is inserted and no error is raised,
                    // although the items have already been modified above.
                    if (RepoMandant.TableExist<AMAMOLOVorerfassungLA>())
                    {
                        RepoMandant.InsertList<AMAMOLOVorerfassungLA>(pListObject);
                    }
                }
            }
            catch (Exception exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), false, "");
                throw exception;
            }
        }

        /// <summary>
        /// Deletes every row of one year and period directly through DeleteWhere, without loading
        /// them first.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, int pJjahr, int pPeriodeID)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore RepoMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // A year or period of zero or less deletes nothing, so a whole table cannot be
                    // emptied by passing defaults.
                    if (pJjahr > 0 && pPeriodeID > 0)
                    {
                        RepoMandant.DeleteWhere<AMAMOLOVorerfassungLA>(one => one.AMAKJJahr == pJjahr && one.AMAAPPeriodeID == pPeriodeID);
                    }
                }
            }
            catch (Exception exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
                throw exception;
            }
        }

        /// <summary>
        /// Löscht direkt alle Vorerfassungen des Mitarbeiters in der Periode.
        /// </summary>
        public static void LoeschenByMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, int pJjahr, int pPeriodeID, int pMitarbeiterID)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore RepoMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All three ids must be positive, so the delete stays limited to a single
                    // employee.
                    if (pJjahr > 0 && pPeriodeID > 0 && pMitarbeiterID > 0)
                    {
                        RepoMandant.DeleteWhere<AMAMOLOVorerfassungLA>(one => one.AMAKJJahr == pJjahr && one.AMAAPPeriodeID == pPeriodeID && one.AMAMIMitarbeiterID == pMitarbeiterID);
                    }
                }
            }
            catch (Exception exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
                throw exception;
            }
        }

        /// <summary>
        /// Deletes every row of one Lohnart in the given year and period.
        /// </summary>
        public static void LoeschenByLohnart(AOMandantLohnContextCore pContextMandantLohn, int pJjahr, int pPeriodeID, int pLohnartNr)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore RepoMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All three numbers must be positive, otherwise nothing is deleted.
                    if (pJjahr > 0 && pPeriodeID > 0 && pLohnartNr > 0)
                    {
                        RepoMandant.DeleteWhere<AMAMOLOVorerfassungLA>(one => one.AMAKJJahr == pJjahr && one.AMAAPPeriodeID == pPeriodeID && one.AMALALohnartNr == pLohnartNr);
                    }
                }
            }
            catch (Exception exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
                throw exception;
            }
        }

        /// <summary>
        /// Deletes the row matching pObject's four key fields by a filtered delete, so pObject does
        /// not need to be tracked by the context.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVorerfassungLA pObject)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore RepoMandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pObject.AMAKJJahr > 0 && pObject.AMAAPPeriodeID > 0 && pObject.AMAMIMitarbeiterID > 0 && pObject.AMALALohnartNr > 0)
                    {
                        // These navigation properties are set to null and not restored, so pObject
                        // has neither Mitarbeiter nor Lohnart after the call.
                        pObject.Mitarbeiter = null;
                        pObject.Lohnart = null;

                        RepoMandant.DeleteWhere<AMAMOLOVorerfassungLA>(one => one.AMAKJJahr == pObject.AMAKJJahr && one.AMAAPPeriodeID == pObject.AMAAPPeriodeID
                                                                              && one.AMAMIMitarbeiterID == pObject.AMAMIMitarbeiterID && one.AMALALohnartNr == pObject.AMALALohnartNr);
                    }
                }
            }
            catch (Exception exception)
            {
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
                throw exception;
            }
        }
    }
}
