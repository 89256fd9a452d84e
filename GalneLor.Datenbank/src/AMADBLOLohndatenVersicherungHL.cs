/*
 * Static data-access helpers for insurance wage rows, each identified by year, period ID, run
 * number, employee ID and wage type number. Reads go either through AOMandantRepositoryCore or
 * straight through untracked DbSet queries. Two sum methods total one value per period over a
 * period range. Writes stamp the history fields from ADBHistorie and set navigation properties to
 * null before handing the entity to the repository. Update depends on SelectOne to recover creator
 * data the caller did not supply. Every method logs failures through AALGlobalLog and rethrows
 * them; a null context yields null, zero, an empty collection or no action.
 */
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
    // *******************************************************************************
    //
    // ***** Klasse enthält die Datenbankmethoden für die Tabelle LOH_LOHNDATEN_VERSICHERUNG
    //
    // *******************************************************************************
    public class AMADBLOLohndatenVersicherungHL
    {
        // *******************************************************************************
        // 
        // *** Daten aus der Datenbank lesen
        //
        // *******************************************************************************
        public static AMAMOLOLohndatenVersicherungHL SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenVersicherungHL pLohndatenVersicherungHL)
        {

            // Finds the row with the same five-part key as pLohndatenVersicherungHL; the key
            // values are read from that argument, so it must not be null.
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The matches are materialized and the loop returns on its first element, so
                    // with duplicate keys the first row the repository delivers wins; no ordering
                    // is applied.
                    foreach (AMAMOLOLohndatenVersicherungHL Versicherungsdaten in mandant.Select<AMAMOLOLohndatenVersicherungHL>(one =>
                                one.AMAKJJahr == pLohndatenVersicherungHL.AMAKJJahr &&
                                one.AMAAPPeriodeID == pLohndatenVersicherungHL.AMAAPPeriodeID &&
                                one.AMALKLaufNr == pLohndatenVersicherungHL.AMALKLaufNr &&
                                one.AMAMIMitarbeiterID == pLohndatenVersicherungHL.AMAMIMitarbeiterID &&
                                one.AMALALohnartNr == pLohndatenVersicherungHL.AMALALohnartNr).ToList())
                    {
                        return Versicherungsdaten;
                    }
                }
                // Reached when the context is null or no row matched the key.
                return null;
            }
            catch (Exception ex)
            {
                // Logs the innermost exception text before rethrowing, so callers still see the
                // failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        #region Maximallohn

        /// <summary>
        /// Totals AMALHHoechstlohn for one employee, year, wage type and insurance over periods
        /// pVonPeriodeID inclusive to pBisPeriodeID exclusive, counting each period once and only
        /// rows whose run header has the Normal run type. pUVGVersicherungsumfang picks the query:
        /// null with a detail filters by detail, null without a detail takes every detail, non-null
        /// filters by both detail and scope. pVersicherung must not be null, nor
        /// pVersicherungsDetail when a scope is given.
        /// </summary>
        public static decimal SumHoechstlohn(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungsDetail, int? pUVGVersicherungsumfang, int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pLohnartNr)
        {
            // Nullable accumulator; the final GetValueOrDefault turns a null sum into 0.
            decimal? sumMaximallohn = 0;
            List<AMAMOLOLohndatenVersicherungHL> listVersicherungDaten = null;

            try
            {
                // A null context or an employee ID of 0 or less skips every query and returns 0.
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    if (pUVGVersicherungsumfang == null)
                    {
                        if (pVersicherungsDetail != null)
                        {
                            // The Include loads the run header that the Normal run-type filter
                            // needs; filtering runs in the database, and the result is then sorted
                            // by period in memory so rows of the same period sit next to each
                            // other for the loop below.
                            listVersicherungDaten = pContextMandantLohn.AMAMOLOLohndatenVersicherungHL.AsNoTracking().Include(i => i.LohndatenMitarbeiter.LohndatenKopf).Where(whereClause =>
                               whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal &&   // Abrechnung berücksichtigen
                               whereClause.AMAKJJahr == pJahr &&
                               whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                               whereClause.AMAAPPeriodeID < pBisPeriodeID &&
                               whereClause.AMALALohnartNr == pLohnartNr && // die LohnartNr übergeben, bei der der Versicherungswert steht (Bruttolohn)
                               whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                               whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                               whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID).ToList().OrderBy(o => o.AMAAPPeriodeID).ToList();
                        }
                        else // pVersicherungsDetail == null
                        {
                            // Without a detail the rows of every detail of the insurance qualify;
                            // the per-period check below still counts only the first row of each
                            // period.
                            listVersicherungDaten = pContextMandantLohn.AMAMOLOLohndatenVersicherungHL.AsNoTracking().Include(i => i.LohndatenMitarbeiter.LohndatenKopf).Where(whereClause =>
                               whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal &&   // Abrechnung berücksichtigen
                               whereClause.AMAKJJahr == pJahr &&
                               whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                               whereClause.AMAAPPeriodeID < pBisPeriodeID &&
                               whereClause.AMALALohnartNr == pLohnartNr && // die LohnartNr übergeben, bei der der Versicherungswert steht (Bruttolohn)
                               whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                               whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID).ToList().OrderBy(o => o.AMAAPPeriodeID).ToList();
                        }
                    }
                    else
                    {
                        // wenn der Versicherungsumfang bei der Verischerung aus dem Alterzusatz genommen werden soll (UVG und BVG)...
                        listVersicherungDaten = pContextMandantLohn.AMAMOLOLohndatenVersicherungHL.AsNoTracking().Include(i => i.LohndatenMitarbeiter.LohndatenKopf).Where(whereClause =>
                               whereClause.LohndatenMitarbeiter.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal &&   // Abrechnung berücksichtigen
                               whereClause.AMAKJJahr == pJahr &&
                               whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                               whereClause.AMAAPPeriodeID < pBisPeriodeID &&
                               whereClause.AMALALohnartNr == pLohnartNr && // die LohnartNr übergeben, bei der der Versicherungswert steht (Bruttolohn)
                               whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                               whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                               whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                               whereClause.AMALHUVGVersicherungsumfang == pUVGVersicherungsumfang).ToList().OrderBy(o => o.AMAAPPeriodeID).ToList();
                    }

                    if (listVersicherungDaten != null)
                    {
                        // Holds the period of the last counted row; it starts at 0, so the first
                        // row with a nonzero period ID is always counted.
                        int periodeHoechstlohnStop = 0;                        

                        foreach (AMAMOLOLohndatenVersicherungHL evaluate in listVersicherungDaten)
                        {
                            // Only the first row of each period is added. Example: rows (period 1,
                            // 100), (period 1, 100), (period 2, 120), (period 3, 130), (period 3,
                            // 130) give 100 + 120 + 130 = 350.
                            if (periodeHoechstlohnStop != evaluate.AMAAPPeriodeID)
                            {
                                // Adds the maximum wage of the first row in a new period, then
                                // records that period so further rows of it are skipped.
                                sumMaximallohn = sumMaximallohn + evaluate.AMALHHoechstlohn;
                                periodeHoechstlohnStop = evaluate.AMAAPPeriodeID;
                            }
                        }
                    }
                }

                // Returns 0 when no rows matched or the guard above failed.
                return sumMaximallohn.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        #endregion

        #region UntereGrenze

        /// <summary>
        /// Same selection and per-period totalling as SumHoechstlohn, but sums AMALHUntereGrenze
        /// and applies no run-type filter, so rows of every run type in the range are counted.
        /// </summary>
        public static decimal SumUntereGrenze(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungsDetail, int? pUVGVersicherungsumfang , int pJahr, int pVonPeriodeID, int pBisPeriodeID, int pLohnartNr)
        {
            decimal? sumUntereGrenze = 0;
            List<AMAMOLOLohndatenVersicherungHL> listVersicherungDaten = null;

            try
            {
                // A null context or an employee ID of 0 or less returns 0 without querying.
                if (pContextMandantLohn != null && pMitarbeiterID > 0)
                {
                    if (pUVGVersicherungsumfang == null)
                    {
                        if (pVersicherungsDetail != null)
                        {
                            // Filters in the database, then sorts by period in memory so equal
                            // periods are adjacent for the loop below.
                            listVersicherungDaten = pContextMandantLohn.AMAMOLOLohndatenVersicherungHL.AsNoTracking().Where(whereClause =>
                                whereClause.AMAKJJahr == pJahr &&
                                whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                whereClause.AMAAPPeriodeID < pBisPeriodeID &&
                                whereClause.AMALALohnartNr == pLohnartNr && // die LohnartNr übergeben, bei der der Versicherungswert steht (Bruttolohn)
                                whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID).ToList().OrderBy(o => o.AMAAPPeriodeID).ToList();
                        }
                        else // pVersicherungsDetail == null
                        {
                            // Sorts in the database before materializing; the resulting period
                            // order is the same as in the other branches.
                            listVersicherungDaten = pContextMandantLohn.AMAMOLOLohndatenVersicherungHL.AsNoTracking().Where(whereClause =>
                                whereClause.AMAKJJahr == pJahr &&
                                whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                whereClause.AMAAPPeriodeID < pBisPeriodeID &&
                                whereClause.AMALALohnartNr == pLohnartNr && // die LohnartNr übergeben, bei der der Versicherungswert steht (Bruttolohn)
                                whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID).OrderBy(o=> o.AMAAPPeriodeID).ToList();
                        }
                    }
                    else
                    {
                        // wenn der Versicherungsumfang bei der Verischerung aus dem Alterzusatz genommen werden soll (UVG und BVG)...
                        listVersicherungDaten = pContextMandantLohn.AMAMOLOLohndatenVersicherungHL.AsNoTracking().Where(whereClause =>
                                whereClause.AMAKJJahr == pJahr &&
                                whereClause.AMAAPPeriodeID >= pVonPeriodeID &&
                                whereClause.AMAAPPeriodeID < pBisPeriodeID &&
                                whereClause.AMALALohnartNr == pLohnartNr && // die LohnartNr übergeben, bei der der Versicherungswert steht (Bruttolohn)
                                whereClause.AMAMIMitarbeiterID == pMitarbeiterID &&
                                whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID &&
                                whereClause.AMAVEDVersicherungDetailID == pVersicherungsDetail.AMAVEDVersicherungDetailID &&
                                whereClause.AMALHUVGVersicherungsumfang == pUVGVersicherungsumfang).ToList().
                                OrderBy(o => o.AMAAPPeriodeID).ToList();
                    }

                    if (listVersicherungDaten != null)
                    {
                        // Period of the last counted row; starting at 0 means the first nonzero
                        // period is always taken.
                        int periodeUntereGrenze = 0;

                        foreach (AMAMOLOLohndatenVersicherungHL evaluate in listVersicherungDaten)
                        {
                            // Counts the lower limit once per period. Example: rows (period 4,
                            // 50), (period 4, 50), (period 5, 60) give 110.
                            if (periodeUntereGrenze != evaluate.AMAAPPeriodeID)
                            {
                                sumUntereGrenze = sumUntereGrenze + evaluate.AMALHUntereGrenze;
                                periodeUntereGrenze = evaluate.AMAAPPeriodeID;
                            }
                        }
                    }
                }

                // Returns 0 if nothing matched or the guard failed.
                return sumUntereGrenze.GetValueOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// Returns every row of the table untracked; a null context or a missing table gives an
        /// empty collection instead of a query error.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohndatenVersicherungHL> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOLohndatenVersicherungHL> observableCollectionLohnartHL = new ObservableCollection<AMAMOLOLohndatenVersicherungHL>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandant = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Checks that the table exists before querying it.
                    if (mandant.TableExist<AMAMOLOLohndatenVersicherungHL>())
                    {
                        observableCollectionLohnartHL = new ObservableCollection<AMAMOLOLohndatenVersicherungHL>(pContextMandantLohn.AMAMOLOLohndatenVersicherungHL.AsNoTracking().ToList());
                    }
                }

                return observableCollectionLohnartHL;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the rows of one payroll run for one employee, matched on year, period, run
        /// number and employee, with wage type, insurance and insurance detail loaded and sorted in
        /// memory by wage type number. A null argument or any key part of 0 or less gives an empty
        /// collection.
        /// </summary>
        public static ObservableCollection<AMAMOLOLohndatenVersicherungHL> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            ObservableCollection<AMAMOLOLohndatenVersicherungHL> observableCollectionVersicherungHL = new ObservableCollection<AMAMOLOLohndatenVersicherungHL>();

            try
            {
                if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
                {
                    // All four key parts must be positive; otherwise no query runs.
                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        foreach (AMAMOLOLohndatenVersicherungHL moLOLohndatenVersicherungHL in pContextMandantLohn.AMAMOLOLohndatenVersicherungHL.AsNoTracking()
                                                                                                                        .Include(l => l.Lohnart)
                                                                                                                        .Include(v => v.Versicherung)
                                                                                                                        .Include(vd => vd.VersicherungDetail)
                                                                                                                        .AsNoTracking()
                                                                                                                        .Where(whereClause => whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr &&
                                                                                                                                              whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID &&
                                                                                                                                              whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr &&
                                                                                                                                              whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID)
                                                                                                                      .ToList().OrderBy(orderBy => orderBy.Lohnart.AMALALohnartNr)
                                                                                                                      .ToList())
                        {
                            // Copies the sorted rows one by one into the collection handed back to
                            // the caller.
                            observableCollectionVersicherungHL.Add(moLOLohndatenVersicherungHL);
                        }
                    }
                }
                return observableCollectionVersicherungHL;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Updates one row by its five-part key; a null argument or a non-positive key part makes
        /// it a silent no-op, and that guard sits outside the try, so nothing is logged then.
        /// Creator fields are restored from the stored row when missing, and changer fields are
        /// stamped unless pAufrufAusMigrationDB is set.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenVersicherungHL pLohndatenVersicherungHL, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pLohndatenVersicherungHL != null)
            {
                try
                {
                    AOMandantRepositoryCore mandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Every key part must be positive before the repository is called.
                    if (pLohndatenVersicherungHL.AMAKJJahr > 0 && pLohndatenVersicherungHL.AMAAPPeriodeID > 0 && pLohndatenVersicherungHL.AMALKLaufNr > 0 &&
                           pLohndatenVersicherungHL.AMAMIMitarbeiterID > 0 && pLohndatenVersicherungHL.AMALALohnartNr > 0 && pLohndatenVersicherungHL.AMALALohnartNr > 0)
                    {
                        // An empty creator means the caller did not carry over the creation stamp,
                        // so it is taken from the stored row to keep the update from blanking it.
                        if (string.IsNullOrEmpty(pLohndatenVersicherungHL.AHIErsteller))
                        {
                            // Loads the stored row with the same key; null means no such row
                            // exists, and the creator fields stay as they are.
                            AMAMOLOLohndatenVersicherungHL moLOLohndatenVersicherungBackUp = SelectOne(pContextMandantLohn, pLohndatenVersicherungHL);

                            if (moLOLohndatenVersicherungBackUp != null)
                            {
                                pLohndatenVersicherungHL.AHIErsteller = moLOLohndatenVersicherungBackUp.AHIErsteller;
                                pLohndatenVersicherungHL.AHIErstellDatum = moLOLohndatenVersicherungBackUp.AHIErstellDatum;

                                moLOLohndatenVersicherungBackUp = null;
                            }
                        }

                        // Migration calls keep whatever changer fields the entity already carries.
                        if (!pAufrufAusMigrationDB)
                        {
                            // The change stamp is applied only when ADBHistorie returns an object.
                            ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();

                            if (historie != null)
                            {
                                pLohndatenVersicherungHL.AHIAenderer = historie.AHIAenderer;
                                pLohndatenVersicherungHL.AHIAenderungsDatum = historie.AHIAenderungsDatum;

                                historie = null;
                            }
                        }

                        //Löschung der Navigationseigenschaft, teils mit Datenbankverweis unter EF6 ansonsten wird der NullExc. ausgelöst
                        pLohndatenVersicherungHL.Lohnart = null;
                        pLohndatenVersicherungHL.LohndatenMitarbeiter = null;

                        // Writes the entity through the repository after the history fields are
                        // set and the navigation properties are cleared.
                        mandant.Update<AMAMOLOLohndatenVersicherungHL>(pLohndatenVersicherungHL);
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
        /// Inserts one row and returns what the repository's Insert returns; a null argument or a
        /// non-positive key part skips the insert and returns null without logging.
        /// </summary>
        public static AMAMOLOLohndatenVersicherungHL Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenVersicherungHL pLohndatenVersicherungHL)
        {
            AMAMOLOLohndatenVersicherungHL lohndatenVersicherungHL = null;

            if (pContextMandantLohn != null && pLohndatenVersicherungHL != null &&
                pLohndatenVersicherungHL.AMAKJJahr > 0 && pLohndatenVersicherungHL.AMAAPPeriodeID > 0 && pLohndatenVersicherungHL.AMALKLaufNr > 0 &&
                pLohndatenVersicherungHL.AMAMIMitarbeiterID > 0 && pLohndatenVersicherungHL.AMALALohnartNr > 0)
            {
                try
                {
                    AOMandantRepositoryCore mandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Creator and changer fields are both filled from this one history object, so
                    // a new row starts with matching creation and change stamps.
                    ADBHistorie historie = ADBHistorie.SetHistorieForInsert();
                    pLohndatenVersicherungHL.AHIErsteller = historie.AHIErsteller;
                    pLohndatenVersicherungHL.AHIErstellDatum = historie.AHIErstellDatum;
                    pLohndatenVersicherungHL.AHIAenderer = historie.AHIAenderer;
                    pLohndatenVersicherungHL.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    historie = null;

                    //Löschung der Navigationseigenschaft, teils mit Datenbankverweis unter EF6 ansonsten wird eine Ausnahme geworfen ausgelöst
                    pLohndatenVersicherungHL.LohndatenMitarbeiter = null;
                    // Every navigation property is set to null so that only the key and value
                    // columns reach the repository.
                    pLohndatenVersicherungHL.Lohnart = null;
                    pLohndatenVersicherungHL.Versicherung = null;
                    pLohndatenVersicherungHL.VersicherungDetail = null;

                    // The repository's return value is handed back to the caller.
                    lohndatenVersicherungHL = mandant.Insert<AMAMOLOLohndatenVersicherungHL>(pLohndatenVersicherungHL);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
            // Null when the guard above failed.
            return lohndatenVersicherungHL;
        }

        /// <summary>
        /// Inserts a batch of rows. The list must not be null because Count is read first, and an
        /// empty list does nothing. With pSetHistorieFelder true every row gets the same history
        /// stamps; with false the rows keep the history fields the caller set.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenVersicherungHL> pListLohndatenVersicherungsHL, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pListLohndatenVersicherungsHL.Count > 0)
                {
                    if (pSetHistorieFelder)
                    {
                        // One history object is fetched for the whole batch, so all rows share the
                        // same creator and change values.
                        ADBHistorie historie = ADBHistorie.SetHistorieForInsert();

                        foreach (AMAMOLOLohndatenVersicherungHL lohndatenVersicherungHL in pListLohndatenVersicherungsHL)
                        {
                            lohndatenVersicherungHL.Lohnart = null;
                            lohndatenVersicherungHL.LohndatenMitarbeiter = null;
                            lohndatenVersicherungHL.Versicherung = null;
                            lohndatenVersicherungHL.VersicherungDetail = null;
                            lohndatenVersicherungHL.AHIErsteller = historie.AHIErsteller;
                            lohndatenVersicherungHL.AHIErstellDatum = historie.AHIErstellDatum;
                            lohndatenVersicherungHL.AHIAenderer = historie.AHIAenderer;
                            lohndatenVersicherungHL.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                        }

                        historie = null;
                    }
                    else
                    {
                        // Without stamping, only the navigation properties are cleared.
                        foreach (AMAMOLOLohndatenVersicherungHL lohndatenVersicherungHL in pListLohndatenVersicherungsHL)
                        {
                            lohndatenVersicherungHL.Lohnart = null;
                            lohndatenVersicherungHL.LohndatenMitarbeiter = null;
                            lohndatenVersicherungHL.Versicherung = null;
                            lohndatenVersicherungHL.VersicherungDetail = null;
                        }
                    }

                    // Stamping and clearing above have already changed the caller's entities even
                    // when the table check below fails and nothing is inserted.
                    AOMandantRepositoryCore mandant = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Inserts only when the table exists; otherwise the call quietly does nothing.
                    if (mandant.TableExist<AMAMOLOLohndatenVersicherungHL>())
                    {
                        mandant.InsertList<AMAMOLOLohndatenVersicherungHL>(pListLohndatenVersicherungsHL);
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
        /// Deletes every row of one run for one employee, across all wage types, with a single
        /// predicate delete. A null argument or a non-positive key part deletes nothing, without
        /// logging.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore mandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All four key parts must be positive; this prevents a predicate built from
                    // unset keys.
                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        mandant.DeleteWhere<AMAMOLOLohndatenVersicherungHL>(one =>
                                    one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr &&
                                    one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID &&
                                    one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr &&
                                    one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID);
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
        /// Deletes the given rows one at a time after clearing their navigation properties. A null
        /// list throws when it is enumerated, and the exception is logged and rethrown like any
        /// other failure.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenVersicherungHL> pListLohndatenVersicherungHL)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandant = new AOMandantRepositoryCore(pContextMandantLohn);
                    
                    foreach (AMAMOLOLohndatenVersicherungHL loLohndatenVersicherungHL in pListLohndatenVersicherungHL)
                    {
                        loLohndatenVersicherungHL.Lohnart = null;
                        loLohndatenVersicherungHL.LohndatenMitarbeiter = null;
                        loLohndatenVersicherungHL.Versicherung = null;
                        loLohndatenVersicherungHL.VersicherungDetail = null;

                        // Each row is deleted through the repository by its entity values.
                        mandant.Delete<AMAMOLOLohndatenVersicherungHL>(loLohndatenVersicherungHL);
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
        /// Deletes one row by its five-part key. The returned AALStrukTest keeps its initial values
        /// (Count null, Flag false, empty Message) on every path, so it does not tell whether a row
        /// was deleted. A null entity throws when its keys are read and is logged and rethrown.
        /// </summary>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenVersicherungHL pLohndatenVersicherungHL)
        {
            AALStrukTest aALStrukTest = new AALStrukTest();
            aALStrukTest.Count = null;
            aALStrukTest.Flag = false;
            aALStrukTest.Message = string.Empty;

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandant = new AOMandantRepositoryCore(pContextMandantLohn);

                    // A non-positive key part skips the delete; the default result is still
                    // returned.
                    if (pLohndatenVersicherungHL.AMAKJJahr > 0 && pLohndatenVersicherungHL.AMAAPPeriodeID > 0 && pLohndatenVersicherungHL.AMALKLaufNr > 0 &&
                            pLohndatenVersicherungHL.AMAMIMitarbeiterID > 0 && pLohndatenVersicherungHL.AMALALohnartNr > 0)
                    {
                        //Löschung der Navigationseigenschaft, teils mit Datenbankverweis unter EF6 ansonsten wird der NullExc. ausgelöst
                        pLohndatenVersicherungHL.Lohnart = null;
                        pLohndatenVersicherungHL.LohndatenMitarbeiter = null;
                        pLohndatenVersicherungHL.Versicherung = null;
                        pLohndatenVersicherungHL.VersicherungDetail = null;

                        // Deletes through the repository after the navigation properties have been
                        // cleared.
                        mandant.Delete<AMAMOLOLohndatenVersicherungHL>(pLohndatenVersicherungHL);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
            // Returned unchanged, whether or not a row was deleted.
            return aALStrukTest;
        }
    }
}
