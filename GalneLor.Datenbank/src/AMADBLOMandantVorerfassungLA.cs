/*
 * Reads and writes AMAMOLOMandantVorerfassungLA rows, which are keyed by year (AMAKJJahr) and
 * Lohnart number (AMALALohnartNr) and point to a Lohnart navigation object. The selection methods
 * load that Lohnart with EF Core Include, and the period variants keep only rows whose Lohnart
 * passes AALGlobalLohn.IsLohnartInAbrechnungsperiode. Insert switches on AMALAVorerfassung on the
 * linked Lohnart through AMADBLOLohnart.Update, stamps history fields from ADBHistorie, and
 * detaches the Lohnart before writing. Update calls SelectOne to recover creation fields the
 * caller left empty, and Loeschen removes all rows of one year. Exceptions inside the try blocks
 * are logged with their base exception text and rethrown.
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
    /// Holds no state: all methods are static and work only on the context passed in.
    /// </summary>
    public class AMADBLOMandantVorerfassungLA
    {
        /// <summary>
        /// Looks up a row by year and Lohnart number and returns it with its Lohnart loaded, or
        /// null when an argument is null or nothing matches.
        /// </summary>
        public static AMAMOLOMandantVorerfassungLA SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantVorerfassungLA pObject)
        {
            try
            {
                if (pContextMandantLohn != null  &&  pObject != null)
                {
                    // AsNoTracking means the returned entity is not tracked by
                    // pContextMandantLohn's change tracker; ToList loads every match, but only the
                    // first is used.
                    var vListResult = pContextMandantLohn.AMAMOLOMandantVorerfassungLA.AsNoTracking().Where(w => w.AMAKJJahr == pObject.AMAKJJahr  &&  w.AMALALohnartNr == pObject.AMALALohnartNr).Include(i => i.Lohnart).ToList();
                    return vListResult.FirstOrDefault();
                }
                return null;
            }
            catch (Exception eException)
            {
                AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString(), true); 
                throw eException;
            }
        }

        /// <summary>
        /// Returns the row for a year and Lohnart only when its Lohnart has AMALAVorerfassung
        /// switched on and belongs to the given period; any of the three numbers at 0 or below
        /// gives null.
        /// </summary>
        public static AMAMOLOMandantVorerfassungLA SelectOneNurAktivInclude(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pLohnartNr, int pPeriodeID)
        {
            // Starts as false, so a row whose Lohnart is null leads to a null result.
            var vLohnartInPeriode = false;

            if (pContextMandantLohn != null  &&  pJahr > 0  &&  pLohnartNr > 0  &&  pPeriodeID > 0)
            {
                try
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The condition AMALAVorerfassung == true runs in the query, so rows whose
                    // Lohnart has the flag false or null are never loaded.
                    var vListResult = pContextMandantLohn.AMAMOLOMandantVorerfassungLA.AsNoTracking().Include(i => i.Lohnart).AsNoTracking().Where(whereClause => whereClause.AMAKJJahr == pJahr  &&  whereClause.AMALALohnartNr == pLohnartNr && whereClause.Lohnart.AMALAVorerfassung == true).ToList();
                    // The first row alone decides the result: it is returned if its Lohnart is in
                    // the period, otherwise null, and later rows are not examined.
                    foreach (var vMandantenVorerfassungLA in vListResult)
                    {
                        if (vMandantenVorerfassungLA.Lohnart != null)
                        {
                            // For example, a Lohnart outside period pPeriodeID makes this false,
                            // so the call returns null even though the row exists.
                            vLohnartInPeriode = AALGlobalLohn.IsLohnartInAbrechnungsperiode(vMandantenVorerfassungLA.Lohnart, pPeriodeID);
                        }

                        if (vLohnartInPeriode == true)
                        {
                            return vMandantenVorerfassungLA;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                catch (Exception eException)
                {
                    AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString(), true);
                    throw eException;
                }
            }
            // Reached for invalid arguments or when the query finds no row.
            return null;
        }


        /// <summary>
        /// Returns all rows of the table; a null context or a missing table gives an empty
        /// collection, never null.
        /// </summary>
        public static ObservableCollection<AMAMOLOMandantVorerfassungLA> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            var vListResult = new ObservableCollection<AMAMOLOMandantVorerfassungLA>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (vRepository.TableExist<AMAMOLOMandantVorerfassungLA>())
                    {
                        var vListContent = vRepository.Select<AMAMOLOMandantVorerfassungLA>().ToList();
                        vListResult.Clear();
                        foreach (var vContent in vListContent)
                        {
                            vListResult.Add(vContent);
                        }
                    }
                }
            }
            catch (Exception eException)
            {
                AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString());
                throw eException;
            }
            return vListResult;
        }

        /// <summary>
        /// Loads every row of pJahr with its Lohnart through SelectInclude1; this overload filters
        /// only by year and checks neither AMALAVorerfassung nor a period.
        /// </summary>
        public static ObservableCollection<AMAMOLOMandantVorerfassungLA> SelectAllNurAktivInclude(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            var vListResult = new ObservableCollection<AMAMOLOMandantVorerfassungLA>();

            if (pContextMandantLohn != null  &&  pJahr > 0)
            {
                try
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    var vListContent = vRepository.SelectInclude1<AMAMOLOMandantVorerfassungLA>(i => i.Lohnart, whereClause => whereClause.AMAKJJahr == pJahr);

                    vListResult.Clear();
                    foreach (var vObject in vListContent)
                    {
                        vListResult.Add(vObject);
                    }
                }
                catch (Exception eException)
                {
                    AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString(), true);
                    throw eException;
                }
            }

            return vListResult;
        }

        /// <summary>
        /// Same query as the year-only overload, then keeps only rows whose Lohnart is loaded and
        /// lies in pPeriodeID; for example, five rows of which two have no Lohnart and one is
        /// outside the period give two results.
        /// </summary>
        public static ObservableCollection<AMAMOLOMandantVorerfassungLA> SelectAllNurAktivInclude(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pPeriodeID)
        {
            var vListResult = new ObservableCollection<AMAMOLOMandantVorerfassungLA>();

            // pPeriodeID is not range-checked here and is passed as it is to
            // IsLohnartInAbrechnungsperiode.
            if (pContextMandantLohn != null  &&  pJahr > 0)
            {
                try
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    var vListContent = vRepository.SelectInclude1<AMAMOLOMandantVorerfassungLA>(i => i.Lohnart, whereClause => whereClause.AMAKJJahr == pJahr);
                                      
                    vListResult.Clear();
                    foreach (var vObject in vListContent)
                    {
                        // Rows without a Lohnart are dropped, because the period cannot be checked
                        // without it.
                        if (vObject.Lohnart != null)
		                {
                            if (AALGlobalLohn.IsLohnartInAbrechnungsperiode(vObject.Lohnart, pPeriodeID) == true)
			                {
                                vListResult.Add(vObject);
			                }
		                }
                    }
                }
                catch (Exception eException)
                {
                    AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString(), true);
                    throw eException;
                }
            }

            return vListResult;
        }

        /// <summary>
        /// Updates only when both key parts, year and Lohnart number, are above 0; otherwise
        /// nothing happens and no error is raised.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantVorerfassungLA pObject, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null  &&  pObject != null)
            {
                try
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pObject.AMAKJJahr > 0  &&  pObject.AMALALohnartNr > 0)
                    {
                        // When the caller did not carry the creation fields, they are copied from
                        // the stored row so the update does not write back an empty creator.
                        if (String.IsNullOrEmpty(pObject.AHIErsteller))
                        {
                            var vObject = AMADBLOMandantVorerfassungLA.SelectOne(pContextMandantLohn, pObject);
                            if (vObject != null)
                            {
                                pObject.AHIErsteller = vObject.AHIErsteller;
                                pObject.AHIErstellDatum = vObject.AHIErstellDatum;
                                vObject = null;
                            }
                        }

                        // When called from the migration, the caller's change fields are kept.
                        if (pAufrufAusMigrationDB == false)
                        {
                            var vModusHistorie = ADBHistorie.SetHistorieForUpdate();
                            if (vModusHistorie != null)
                            {
                                pObject.AHIAenderer = vModusHistorie.AHIAenderer;
                                pObject.AHIAenderungsDatum = vModusHistorie.AHIAenderungsDatum;
                                vModusHistorie = null;
                            }
                        }

                        vRepository.Update(pObject);
                    }
                }
                catch (Exception eException)
                {
                    AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString(), true);
                    throw eException;
                }
            }
        }

        /// <summary>
        /// Inserts only when both key parts are above 0.
        /// </summary>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantVorerfassungLA pObject)
        {
            if (pContextMandantLohn != null  &&  pObject != null  &&  pObject.AMAKJJahr > 0  &&  pObject.AMALALohnartNr > 0)
            {
                try
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    
                    //------------------------------------------------------------------
                    //-- ist die Vorerfassung für die Lohnart nicht aktiviert, so wird sie eingeschaltet

                    if (pObject.Lohnart != null)
                    {
                        // A null flag counts as switched off; the Lohnart is saved with the flag
                        // set before the row is inserted, so the new row is then found by
                        // SelectOneNurAktivInclude, which filters on that flag.
                        if (pObject.Lohnart.AMALAVorerfassung.GetValueOrDefault() == false)
                        {
                            pObject.Lohnart.AMALAVorerfassung = true;
                            AMADBLOLohnart.Update(pContextMandantLohn, pObject.Lohnart);
                        }
                    }

                    //------------------------------------------------------------------

                    var vModusHistorie = ADBHistorie.SetHistorieForInsert();
                    // All four history fields are overwritten with one fresh insert stamp.
                    pObject.AHIErsteller = vModusHistorie.AHIErsteller;
                    pObject.AHIErstellDatum = vModusHistorie.AHIErstellDatum;
                    pObject.AHIAenderer = vModusHistorie.AHIAenderer;
                    pObject.AHIAenderungsDatum = vModusHistorie.AHIAenderungsDatum;
                    vModusHistorie = null;

                    //-- weil es sonst beim INSERT Fehler gibt
                    pObject.Lohnart = null;

                    // By this point pObject.Lohnart has been set to null, so the caller's object
                    // no longer holds its Lohnart after the call.
                    vRepository.Insert<AMAMOLOMandantVorerfassungLA>(pObject);
                }
                catch (Exception eException)
                {
                    AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString(), true);
                    throw eException;
                }
            }
        }

        /// <summary>
        /// pNeuModus true routes to Insert, false to Update; a null pObject passes through and is
        /// then ignored by either method.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantVorerfassungLA pObject, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                if (pNeuModus == true)
                {
                    AMADBLOMandantVorerfassungLA.Insert(pContextMandantLohn, pObject);
                }
                else
                {
                    AMADBLOMandantVorerfassungLA.Update(pContextMandantLohn, pObject);
                }
            }
        }

        /// <summary>
        /// Inserts the list in one repository call; a null or empty list does nothing.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMandantVorerfassungLA> pListObject, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null  &&  pListObject != null  &&  pListObject.Count > 0)
                {
                    // With pSetHistorieFelder false, both the history fields and the Lohnart
                    // references are left as the caller set them.
                    if (pSetHistorieFelder)
                    {
                        var vModusHistorie = ADBHistorie.SetHistorieForInsert();
                        foreach (var vObject in pListObject)
                        {
                            // The Lohnart reference is cleared for the same reason as in Insert,
                            // so the caller's objects lose it.
                            vObject.Lohnart = null;

                            vObject.AHIErsteller = vModusHistorie.AHIErsteller;
                            vObject.AHIErstellDatum = vModusHistorie.AHIErstellDatum;
                            vObject.AHIAenderer = vModusHistorie.AHIAenderer;
                            vObject.AHIAenderungsDatum = vModusHistorie.AHIAenderungsDatum;
                        }
                        vModusHistorie = null;
                    }

                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The objects are already changed above even when the table does not exist and
                    // nothing is inserted.
                    if (vRepository.TableExist<AMAMOLOMandantVorerfassungLA>())
                    {
                        vRepository.InsertList(pListObject);
                    }
                }
            }
            catch (Exception eException)
            {
                AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString());
                throw eException;
            }
        }

        /// <summary>
        /// Deletes every row of pJahr in one DeleteWhere call, across all Lohnart numbers; pJahr 0
        /// or below deletes nothing, and no history fields are written.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pJahr > 0)
                    {
                        vRepository.DeleteWhere<AMAMOLOMandantVorerfassungLA>(one => one.AMAKJJahr == pJahr);
                    }
                }
            }
            catch (Exception eException)
            {
                AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString(), true);
                throw eException;
            }
        }
    }
}
