/*
 * Reads and writes the per-employee, per-year records of AMAMOLOMitarbeiterLohnjahr through an
 * AOMandantLohnContextCore, with static helpers and no shared state. Reads query the DbSet
 * directly with AsNoTracking. Writes go through AOMandantRepositoryCore and first fill the AHI
 * history fields from ADBHistorie. InsertOderUpdate picks Insert or Update; Update calls SelectOne
 * to keep the stored creator fields; InsertFuerAlleLohnjahre builds one record per calendar year
 * and passes them to InsertList. Every method that has a catch block writes the base exception to
 * AALGlobalLog and then rethrows, so callers still see the failure.
 */
using GalneLor.Global;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GalneLor.Model;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Records are identified by the pair AMAKJJahr and AMAMIMitarbeiterID, which every
    /// single-record lookup here filters on. Invalid or null arguments do nothing (for writes) or
    /// give null or empty results (for reads); none of these methods reports them as errors.
    /// </summary>
    public class AMADBLOMitarbeiterLohnjahr
    {
        #region SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterLohnjahr pObject)

        /// <summary>
        /// Returns the first record whose year and employee ID match those of pObject, with its
        /// Mitarbeiter navigation loaded. It returns null when no row matches or when either
        /// argument is null. Only the two key fields of pObject are read, so a partly filled object
        /// works as a search key.
        /// </summary>
        public static AMAMOLOMitarbeiterLohnjahr SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterLohnjahr pObject)
        {
            try
            {
                if (pContextMandantLohn != null && pObject != null)
                {
                    // ToList loads every matching row before the loop returns the first one. There
                    // is no OrderBy, so if duplicate key pairs exist, the row returned is
                    // whichever the database yields first.
                    foreach (AMAMOLOMitarbeiterLohnjahr mitarbeiterLohn in pContextMandantLohn.AMAMOLOMitarbeiterLohnjahr.AsNoTracking().Include(i => i.Mitarbeiter).Where(w => (w.AMAKJJahr == pObject.AMAKJJahr) && (w.AMAMIMitarbeiterID == pObject.AMAMIMitarbeiterID)).ToList())
                    {
                        return mitarbeiterLohn;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception, which for EF Core failures is
                // usually the database error rather than the wrapper.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        #endregion

        #region SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)

        /// <summary>
        /// Returns every stored record of this type, regardless of year or employee, as a detached
        /// collection.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterLohnjahr> SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOMitarbeiterLohnjahr> vListMitarbeiterjahr = new ObservableCollection<AMAMOLOMitarbeiterLohnjahr>();
            try
            {
                // If the table does not exist in this database, the method returns an empty
                // collection instead of querying, so a database without the table does not throw
                // here.
                if ((pContextMandantLohn != null) && (new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOMitarbeiterLohnjahr>()))
                {
                    vListMitarbeiterjahr = new ObservableCollection<AMAMOLOMitarbeiterLohnjahr>(pContextMandantLohn.AMAMOLOMitarbeiterLohnjahr.AsNoTracking().ToList());
                }
                return vListMitarbeiterjahr;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        #endregion

        #region SelectAlleLohnjahr(AOMandantLohnContextCore pContextMandantLohn, int pLohnjahr)

        /// <summary>
        /// Returns all records of one year, for all employees.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterLohnjahr> SelectAlleLohnjahr(AOMandantLohnContextCore pContextMandantLohn, int pLohnjahr)
        {
            ObservableCollection<AMAMOLOMitarbeiterLohnjahr> vListMitarbeiterLohnjahr = new ObservableCollection<AMAMOLOMitarbeiterLohnjahr>();
            try
            {
                // A year of zero or below skips the query, so for example 0 or -1 gives an empty
                // collection rather than an error.
                if ((pContextMandantLohn != null) && (pLohnjahr > 0) && (new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOMitarbeiterLohnjahr>()))
                {
                    vListMitarbeiterLohnjahr = new ObservableCollection<AMAMOLOMitarbeiterLohnjahr>(pContextMandantLohn.AMAMOLOMitarbeiterLohnjahr.Where(w => w.AMAKJJahr == pLohnjahr).AsNoTracking().ToList());
                }
                return vListMitarbeiterLohnjahr;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        #endregion

        #region SelectEinLohnjahr(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pLohnjahr)

        /// <summary>
        /// Returns a collection for a single employee and year instead of one object. Callers get
        /// zero elements when nothing matches, or when the ID or year is zero or below, and more
        /// than one element only if duplicate key pairs are stored.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterLohnjahr> SelectEinLohnjahr(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pLohnjahr)
        {
            ObservableCollection<AMAMOLOMitarbeiterLohnjahr> vListMitarbeiterLohnjahr = new ObservableCollection<AMAMOLOMitarbeiterLohnjahr>();
            try
            {
                if ((pContextMandantLohn != null) && (pMitarbeiterID > 0) && (pLohnjahr > 0) && (new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOMitarbeiterLohnjahr>()))
                {
                    vListMitarbeiterLohnjahr = new ObservableCollection<AMAMOLOMitarbeiterLohnjahr>(pContextMandantLohn.AMAMOLOMitarbeiterLohnjahr.Where(w => (w.AMAKJJahr == pLohnjahr) && (w.AMAMIMitarbeiterID == pMitarbeiterID)).AsNoTracking().ToList());
                }
                return vListMitarbeiterLohnjahr;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        #endregion

        #region InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterLohnjahr pMitarbeiterLohnjahr, bool pNeuModus)

        /// <summary>
        /// With pNeuModus true the record is inserted and the inserted entity that Insert returns
        /// is discarded. Otherwise Update runs with its migration flag left at false, so the
        /// modifier fields are stamped. A null context or record does nothing.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterLohnjahr pMitarbeiterLohnjahr, bool pNeuModus)
        {
            if ((pContextMandantLohn != null) && (pMitarbeiterLohnjahr != null))
            {
                if (pNeuModus == true)
                {
                    Insert(pContextMandantLohn, pMitarbeiterLohnjahr);
                }
                else
                {
                    Update(pContextMandantLohn, pMitarbeiterLohnjahr);
                }
            }
        }

        #endregion

        #region Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterLohnjahr pMitarbeiterLohnjahr)

        /// <summary>
        /// Updates an existing record after filling in the history fields. Both AMAKJJahr and
        /// AMAMIMitarbeiterID must be above zero; otherwise nothing is written and no error is
        /// raised.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterLohnjahr pMitarbeiterLohnjahr, bool pAufrufAusMigrationDB = false)
        {
            if ((pContextMandantLohn != null) && (pMitarbeiterLohnjahr != null))
            {
                try
                {
                    AOMandantRepositoryCore vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if ((pMitarbeiterLohnjahr.AMAKJJahr > 0) && (pMitarbeiterLohnjahr.AMAMIMitarbeiterID > 0))
                    {
                        // When the incoming object has no creator, the creator and creation date
                        // are copied from the stored row so the update does not blank them. If the
                        // creator is set but the date is not, the date is left as it is. SelectOne
                        // reads without tracking, so the copy it loads is not attached to the
                        // context.
                        if (String.IsNullOrEmpty(pMitarbeiterLohnjahr.AHIErsteller) == true)
                        {
                            AMAMOLOMitarbeiterLohnjahr vMitarbeiterLohnjahr = SelectOne(pContextMandantLohn, pMitarbeiterLohnjahr);
                            if (vMitarbeiterLohnjahr != null)
                            {
                                pMitarbeiterLohnjahr.AHIErsteller = vMitarbeiterLohnjahr.AHIErsteller;
                                pMitarbeiterLohnjahr.AHIErstellDatum = vMitarbeiterLohnjahr.AHIErstellDatum;
                                vMitarbeiterLohnjahr = null;
                            }
                        }

                        // Historie setzen
                        if (pAufrufAusMigrationDB == false)
                        {
                            ADBHistorie vHistorie = ADBHistorie.SetHistorieForUpdate();
                            if (vHistorie != null)
                            {
                                pMitarbeiterLohnjahr.AHIAenderer = vHistorie.AHIAenderer;
                                pMitarbeiterLohnjahr.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;
                                vHistorie = null;
                            }
                        }

                        vRepository.Update<AMAMOLOMitarbeiterLohnjahr>(pMitarbeiterLohnjahr);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        #endregion

        #region Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterLohnjahr pMitarbeiterLohnjahr)

        /// <summary>
        /// Stamps all four history fields from one ADBHistorie object, so a new row starts with the
        /// same person and time as both creator and last modifier. Returns the entity the
        /// repository gives back, or null when either argument is null. Unlike Update, it does not
        /// check the key fields.
        /// </summary>
        public static AMAMOLOMitarbeiterLohnjahr Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterLohnjahr pMitarbeiterLohnjahr)
        {
            AMAMOLOMitarbeiterLohnjahr vMitarbeiterLohnjahr = null;
            if ((pContextMandantLohn != null) && (pMitarbeiterLohnjahr != null))
            {
                try
                {
                    AOMandantRepositoryCore vRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Historie setzen
                    ADBHistorie vHistorie = ADBHistorie.SetHistorieForInsert();
                    pMitarbeiterLohnjahr.AHIErsteller = vHistorie.AHIErsteller;
                    pMitarbeiterLohnjahr.AHIErstellDatum = vHistorie.AHIErstellDatum;
                    pMitarbeiterLohnjahr.AHIAenderer = vHistorie.AHIAenderer;
                    pMitarbeiterLohnjahr.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;
                    vHistorie = null;

                    vMitarbeiterLohnjahr = vRepository.Insert<AMAMOLOMitarbeiterLohnjahr>(pMitarbeiterLohnjahr);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
            return vMitarbeiterLohnjahr;
        }

        #endregion

        #region InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiterLohnjahr> pListMitarbeitzerLohnjahr, bool pSetHistorieFelder = true)

        /// <summary>
        /// Inserts a batch in one repository call. A null or empty list does nothing.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiterLohnjahr> pListMitarbeitzerLohnjahr, bool pSetHistorieFelder = true)
        {
            try
            {
                if ((pContextMandantLohn != null) && (pListMitarbeitzerLohnjahr != null) && (pListMitarbeitzerLohnjahr.Count > 0))
                {
                    // A single ADBHistorie object is used for the whole batch, so all rows get
                    // identical creator, modifier and timestamp values. With pSetHistorieFelder
                    // false, the callers' existing history values are kept.
                    if (pSetHistorieFelder == true)
                    {
                        // Historie setzen
                        ADBHistorie vHistorie = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOMitarbeiterLohnjahr vOneMitarbeiterLohnjahr in pListMitarbeitzerLohnjahr)
                        {
                            vOneMitarbeiterLohnjahr.AHIErsteller = vHistorie.AHIErsteller;
                            vOneMitarbeiterLohnjahr.AHIErstellDatum = vHistorie.AHIErstellDatum;
                            vOneMitarbeiterLohnjahr.AHIAenderer = vHistorie.AHIAenderer;
                            vOneMitarbeiterLohnjahr.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;
                            vOneMitarbeiterLohnjahr.Mitarbeiter = null; // wird nicht mitgespeichert
                        }
                        vHistorie = null;
                    }
                    else
                    {
                        // Mitarbeiter is cleared in both branches, so after the call every object
                        // in the caller's list has a null Mitarbeiter.
                        foreach (AMAMOLOMitarbeiterLohnjahr vOneMitarbeiterLohnjahr in pListMitarbeitzerLohnjahr)
                        {
                            vOneMitarbeiterLohnjahr.Mitarbeiter = null; // wird nicht mitgespeichert
                        }
                    }

                    AOMandantRepositoryCore vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The table check comes after the objects have been changed. If the table is
                    // missing, the list stays modified but nothing is inserted.
                    if (vRepository.TableExist<AMAMOLOMitarbeiterLohnjahr>() == true)
                    {
                        vRepository.InsertList<AMAMOLOMitarbeiterLohnjahr>(pListMitarbeitzerLohnjahr);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        #endregion

        #region InsertFuerAlleLohnjahre(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterLohnjahr pMitarbeiterLohnjahr)

        /// <summary>
        /// Creates one record for this employee in each year returned by
        /// AMADBLOKalenderjahr.SelectAll. Only the employee ID and the four AMAMLJ flags are taken
        /// from pMitarbeiterLohnjahr; the template's own year and other fields are not copied. For
        /// example, three stored calendar years produce three new rows that differ only in
        /// AMAKJJahr.
        /// </summary>
        public static AMAMOLOMitarbeiterLohnjahr InsertFuerAlleLohnjahre(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterLohnjahr pMitarbeiterLohnjahr)
        {
            AMAMOLOMitarbeiterLohnjahr vMitarbeiterLohnjahr = null;
            List<AMAMOLOMitarbeiterLohnjahr> vListMitarbeiterLohnjahr = new List<AMAMOLOMitarbeiterLohnjahr>();
            if ((pContextMandantLohn != null) && (pMitarbeiterLohnjahr != null))
            {
                try
                {
                    AOMandantRepositoryCore vRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    List<AMAMOLOKalenderjahr> vListKalenderjahr = new List<AMAMOLOKalenderjahr>(AMADBLOKalenderjahr.SelectAll(pContextMandantLohn));
                    if (vListKalenderjahr != null)
                    {
                        // With no calendar years stored, InsertList is never called and no rows
                        // are inserted.
                        if (vListKalenderjahr.Count > 0)
                        {
                            foreach (AMAMOLOKalenderjahr vKalenderjahr in vListKalenderjahr)
                            {
                                AMAMOLOMitarbeiterLohnjahr vOneMitarbeiterLohnjahr = new AMAMOLOMitarbeiterLohnjahr();
                                vOneMitarbeiterLohnjahr.AMAKJJahr = vKalenderjahr.AMAKJJahr;
                                vOneMitarbeiterLohnjahr.AMAMIMitarbeiterID = pMitarbeiterLohnjahr.AMAMIMitarbeiterID;
                                vOneMitarbeiterLohnjahr.AMAMLJAHVSonderfall = pMitarbeiterLohnjahr.AMAMLJAHVSonderfall;
                                vOneMitarbeiterLohnjahr.AMAMLJALVSonderfall = pMitarbeiterLohnjahr.AMAMLJALVSonderfall;
                                vOneMitarbeiterLohnjahr.AMAMLJAHVFreibetragVerzicht = pMitarbeiterLohnjahr.AMAMLJAHVFreibetragVerzicht;
                                vOneMitarbeiterLohnjahr.AMAMLJFAKBefreitePerson = pMitarbeiterLohnjahr.AMAMLJFAKBefreitePerson;
                                vListMitarbeiterLohnjahr.Add(vOneMitarbeiterLohnjahr);
                            }
                            // InsertList runs with its default pSetHistorieFelder value of true,
                            // so the history fields of the new rows are stamped there rather than
                            // in this method.
                            InsertList(pContextMandantLohn, vListMitarbeiterLohnjahr);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
            return vMitarbeiterLohnjahr;
        }

        #endregion

        #region Loeschen(AOMandantLohnContextCore pContextMandantLohn, int pJahr)

        /// <summary>
        /// Deletes the records of the given year for every employee, not just one. A year of zero
        /// or below, or a null context, does nothing.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            if ((pContextMandantLohn != null) && (pJahr > 0))
            {
                try
                {
                    AOMandantRepositoryCore vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The filter is passed to the repository as a lambda, so which rows are
                    // removed depends only on the AMAKJJahr match.
                    vRepository.DeleteWhere<AMAMOLOMitarbeiterLohnjahr>(one => one.AMAKJJahr == pJahr);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        #endregion

    }
}
