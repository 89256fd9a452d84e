/*
 * Reads, writes and deletes AMAMOLOLohndatenBasenNachAustritt rows of an AOMandantLohnContextCore
 * through static methods. Every method except InsertOderUpdate catches exceptions, logs them at
 * error level through AALGlobalLog and rethrows them. A row is identified by year, period, run
 * number and employee ID, with AMALNBasenLaufNr numbering rows inside that group; most write and
 * delete methods do nothing unless the first four parts are greater than zero. Insert numbers a
 * new row by asking SelectHoechsteLaufNr for the group's current maximum, and Update asks
 * SelectOne for the stored row so it can keep its creator fields. Before an entity object goes to
 * the repository, its four navigation properties are cleared on the caller's own instance, and
 * history fields are filled from ADBHistorie.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Has no state of its own: every method receives the context it works on, and builds a new
    /// AOMandantRepositoryCore on that context when it needs one.
    /// </summary>
    public class AMADBLOLohndatenBasenNachAustritt
    {
        #region  Select

        /// <summary>
        /// AMAMOLOLohndatenBasenNachAustritt anhand SchlüsselWert abfragen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pLohndatenBasenNachAustritt">AMAMOLOLohndatenBasenNachAustritt</param>
        /// <returns>AMAMOLOLohndatenBasenNachAustritt</returns>
        /// <exception cref="Exception"></exception>
        public static AMAMOLOLohndatenBasenNachAustritt SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasenNachAustritt pLohndatenBasenNachAustritt)
        {
            try
            {
                // A null context is not an error here: the method falls through and returns null.
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandantSelekt = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Filters on all five key parts, including AMALNBasenLaufNr. The result is
                    // materialised with ToList, and the loop returns its first element, so at most
                    // one row comes back even if several match.
                    foreach (AMAMOLOLohndatenBasenNachAustritt one in mandantSelekt.Select<AMAMOLOLohndatenBasenNachAustritt>(one => one.AMAKJJahr == pLohndatenBasenNachAustritt.AMAKJJahr 
                                                                                                                                    && one.AMAAPPeriodeID == pLohndatenBasenNachAustritt.AMAAPPeriodeID
                                                                                                                                    && one.AMALKLaufNr == pLohndatenBasenNachAustritt.AMALKLaufNr
                                                                                                                                    && one.AMAMIMitarbeiterID == pLohndatenBasenNachAustritt.AMAMIMitarbeiterID
                                                                                                                                    && one.AMALNBasenLaufNr == pLohndatenBasenNachAustritt.AMALNBasenLaufNr).ToList())
                    {
                        return one;
                    }
                }

                // Reached when the context is null or no row matches all five key values.
                return null;
            }
            catch(Exception ex)
            {
            // Logs the innermost exception at error level and then rethrows, so the caller still
            // sees the failure. Every catch block in this class follows the same pattern.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Alle AMAMOLOLohndatenBasenNachAustritt abfragen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <returns>ObservableCollection<AMAMOLOLohndatenBasenNachAustritt/></returns>
        /// <exception cref="Exception"></exception>
        public static ObservableCollection<AMAMOLOLohndatenBasenNachAustritt> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts as an empty collection, so callers get an empty list rather than null when
            // the context is missing or the table does not exist.
            ObservableCollection<AMAMOLOLohndatenBasenNachAustritt> listLohndatenBasenNachAustritt = new ObservableCollection<AMAMOLOLohndatenBasenNachAustritt>();

            try
            {
                // TableExist is checked first, so a database without this table yields the empty
                // collection instead of a query error.
                if ((pContextMandantLohn != null) && new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOLohndatenBasenNachAustritt>())
                {
                    // AsNoTracking loads every row of the table without the context tracking them,
                    // so changes to the returned objects are not saved by the context on their
                    // own.
                    listLohndatenBasenNachAustritt = new ObservableCollection<AMAMOLOLohndatenBasenNachAustritt>(pContextMandantLohn.AMAMOLOLohndatenBasenNachAustritt.AsNoTracking().ToList());
                }

                return listLohndatenBasenNachAustritt;
            }
            catch(Exception ex)
            {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Alle AMAMOLOLohndatenBasenNachAustritt ermitteln, auf Basis AMALohndatenMitarbeiter
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pLohndatenMitarbeiter">AMAMOLOLohndatenMitarbeiter</param>
        /// <returns>ObservableCollection<AMAMOLOLohndatenBasenNachAustritt></returns>
        /// <exception cref="Exception"></exception>
        public static ObservableCollection<AMAMOLOLohndatenBasenNachAustritt> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // Stays empty and is still returned when any precondition below fails.
            ObservableCollection<AMAMOLOLohndatenBasenNachAustritt> listLohndatenBasenNachAustritt = new ObservableCollection<AMAMOLOLohndatenBasenNachAustritt>();

            try
            {
                // All four group keys must be positive. A zero or negative year, period, run
                // number or employee ID gives an empty result without querying the database.
                if ((pContextMandantLohn != null) && (pLohndatenMitarbeiter != null) && (pLohndatenMitarbeiter.AMAKJJahr > 0) && (pLohndatenMitarbeiter.AMAAPPeriodeID > 0) && (pLohndatenMitarbeiter.AMALKLaufNr > 0) && (pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0))
                {
                    // Loads every row of one employee's run, with its LohndatenMitarbeiter,
                    // Lohnart, Versicherung and VersicherungDetail navigation properties filled
                    // in. OrderBy runs after ToList, so the sort by Lohnart.AMALALohnartNr happens
                    // in memory on the loaded list. Unlike the other catch blocks, this method
                    // passes true as the third argument to AALGlobalLog.Write.
                    foreach(AMAMOLOLohndatenBasenNachAustritt one in pContextMandantLohn.AMAMOLOLohndatenBasenNachAustritt.AsNoTracking()
                                                                             .Include(m => m.LohndatenMitarbeiter)
                                                                             .Include(l => l.Lohnart)
                                                                             .Include(v => v.Versicherung)
                                                                             .Include(vd => vd.VersicherungDetail)
                                                                             .Where(whereClause => whereClause.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                                                                                                && whereClause.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                                                                                                && whereClause.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr
                                                                                                && whereClause.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID)
                                                                             .ToList().OrderBy(orderBy => orderBy.Lohnart.AMALALohnartNr))
                    {
                        listLohndatenBasenNachAustritt.Add(one);
                    }
                }

                return listLohndatenBasenNachAustritt;
            }
            catch (Exception ex)
            {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Höchste LaufNr abfragen, für ein AMAMOLOLohndatenBasenNachAustritt
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pLohndatenBasenNachAustritt">AMAMOLOLohndatenBasenNachAustritt</param>
        /// <returns>int</returns>
        public static int SelectHoechsteLaufNr(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasenNachAustritt pLohndatenBasenNachAustritt)
        {
            // The result when the context or entity is null, or when the group has no rows yet.
            // Insert then numbers the first row 1.
            int hoechsteLaufNr = 0;

            try
            {
                if ((pContextMandantLohn != null) && (pLohndatenBasenNachAustritt != null))
                {
                    // The group is counted first because Max over an empty sequence of int throws
                    // in LINQ instead of returning zero.
                    if (pContextMandantLohn.AMAMOLOLohndatenBasenNachAustritt.AsNoTracking()
                                                                 .Where(_item => _item.AMAKJJahr == pLohndatenBasenNachAustritt.AMAKJJahr && _item.AMAAPPeriodeID == pLohndatenBasenNachAustritt.AMAAPPeriodeID 
                                                                                                                                    && _item.AMALKLaufNr == pLohndatenBasenNachAustritt.AMALKLaufNr && _item.AMAMIMitarbeiterID == pLohndatenBasenNachAustritt.AMAMIMitarbeiterID)
                                                                 .Select(_item => _item.AMALNBasenLaufNr).Count() > 0)
                    {
                        // Same filter as the count above, which runs a second query. Example:
                        // stored AMALNBasenLaufNr values 1, 2 and 5 in the group give 5, so Insert
                        // would use 6.
                        hoechsteLaufNr = pContextMandantLohn.AMAMOLOLohndatenBasenNachAustritt.AsNoTracking()
                                                                             .Where(_item => _item.AMAKJJahr == pLohndatenBasenNachAustritt.AMAKJJahr && _item.AMAAPPeriodeID == pLohndatenBasenNachAustritt.AMAAPPeriodeID
                                                                                                                                                && _item.AMALKLaufNr == pLohndatenBasenNachAustritt.AMALKLaufNr && _item.AMAMIMitarbeiterID == pLohndatenBasenNachAustritt.AMAMIMitarbeiterID)
                                                                             .Select(_item => _item.AMALNBasenLaufNr).Max();
                    }
                }

                return hoechsteLaufNr;
            }
            catch(Exception ex)
            {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
        #endregion

        #region  Insert / Update / InsertOderUpdate

        /// <summary>
        /// AMAMOLOLohndatenBasenNachAustritt updaten
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pLohndatenBasenNachAustritt">AMAMOLOLohndatenBasenNachAustritt</param>
        /// <param name="pAufrufAusMigrationDB">bool: true = Berücksichtigung von Prozessen bei Migration der DB</param>
        /// <exception cref="Exception"></exception>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasenNachAustritt pLohndatenBasenNachAustritt, bool pAufrufAusMigrationDB = false)
        {
            // A null context or entity returns without doing anything and without logging.
            if ((pContextMandantLohn != null) && (pLohndatenBasenNachAustritt != null))
            {
                try
                {
                    AOMandantRepositoryCore mandantUpdate = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The other four key parts must be positive. AMALNBasenLaufNr is not checked
                    // here, and if the check fails the method returns without any sign to the
                    // caller.
                    if (pLohndatenBasenNachAustritt.AMAKJJahr > 0 && pLohndatenBasenNachAustritt.AMAAPPeriodeID > 0 && pLohndatenBasenNachAustritt.AMALKLaufNr > 0 && pLohndatenBasenNachAustritt.AMAMIMitarbeiterID > 0)
                    {
                        // When the incoming object has no creator, the stored row is read so that
                        // the update does not write an empty creator and creation date over the
                        // existing ones.
                        if (string.IsNullOrEmpty(pLohndatenBasenNachAustritt.AHIErsteller))
                        {
                            // SelectOne matches on all five keys, so AMALNBasenLaufNr must already
                            // identify the stored row. If nothing is found, the creator fields
                            // stay empty.
                            AMAMOLOLohndatenBasenNachAustritt selektierteLohndatenBasenNachAustritt = SelectOne(pContextMandantLohn, pLohndatenBasenNachAustritt);
                            if (selektierteLohndatenBasenNachAustritt != null)
                            {
                                pLohndatenBasenNachAustritt.AHIErsteller = selektierteLohndatenBasenNachAustritt.AHIErsteller;
                                pLohndatenBasenNachAustritt.AHIErstellDatum = selektierteLohndatenBasenNachAustritt.AHIErstellDatum;
                                selektierteLohndatenBasenNachAustritt = null;
                            }
                        }

                        // A migration call leaves AHIAenderer and AHIAenderungsDatum as the caller
                        // supplied them. Otherwise they are set from ADBHistorie.
                        if (!pAufrufAusMigrationDB)
                        {
                            // Only the change fields are taken from this object, and only if the
                            // call returns one.
                            ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();
                            if (historie != null)
                            {
                                pLohndatenBasenNachAustritt.AHIAenderer = historie.AHIAenderer;
                                pLohndatenBasenNachAustritt.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                                historie = null;
                            }
                        }

                        // The related objects, which the employee-based SelectAll fills in, are
                        // removed before the repository sees the entity. The caller's object loses
                        // them too.
                        pLohndatenBasenNachAustritt.Lohnart = null;
                        pLohndatenBasenNachAustritt.LohndatenMitarbeiter = null;
                        pLohndatenBasenNachAustritt.Versicherung = null;
                        pLohndatenBasenNachAustritt.VersicherungDetail = null;
                        // Hands the entity, with its history fields and without navigation
                        // properties, to the repository update.
                        mandantUpdate.Update(pLohndatenBasenNachAustritt);
                    }
                }
                catch(Exception ex)
                {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// in AMAMOLOLohndatenBasenNachAustritt einfügen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pLohndatenBasenNachAustritt">AMAMOLOLohndatenBasenNachAustritt</param>
        /// <returns>AMAMOLOLohndatenBasenNachAustritt</returns>
        /// <exception cref="Exception"></exception>
        public static AMAMOLOLohndatenBasenNachAustritt Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasenNachAustritt pLohndatenBasenNachAustritt)
        {
            // Stays null, and is returned as null, when any precondition below fails.
            AMAMOLOLohndatenBasenNachAustritt lohndatenBasenNachAustritt = null;

            // Unlike Update, this check is outside the try block, so invalid input returns null
            // without being logged.
            if ((pContextMandantLohn != null) && (pLohndatenBasenNachAustritt != null) && (pLohndatenBasenNachAustritt.AMAKJJahr > 0) && (pLohndatenBasenNachAustritt.AMAAPPeriodeID > 0) && (pLohndatenBasenNachAustritt.AMALKLaufNr > 0) && (pLohndatenBasenNachAustritt.AMAMIMitarbeiterID > 0))
            {
                try
                {
                    AOMandantRepositoryCore mandantInsert = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Takes the group's highest AMALNBasenLaufNr plus one, overwriting any value
                    // the caller set. Example: highest 3 gives 4, and an empty group gives 0 + 1 =
                    // 1.
                    pLohndatenBasenNachAustritt.AMALNBasenLaufNr = SelectHoechsteLaufNr(pContextMandantLohn, pLohndatenBasenNachAustritt) + 1;

                    // Creator and change fields all come from this one object, so a new row starts
                    // with its creation and change data taken from the same values.
                    ADBHistorie historie = ADBHistorie.SetHistorieForInsert();
                    pLohndatenBasenNachAustritt.AHIErsteller = historie.AHIErsteller;
                    pLohndatenBasenNachAustritt.AHIErstellDatum = historie.AHIErstellDatum;
                    pLohndatenBasenNachAustritt.AHIAenderer = historie.AHIAenderer;
                    pLohndatenBasenNachAustritt.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    historie = null;

                    // Clears the navigation properties on the caller's object before insertion, as
                    // Update does.
                    pLohndatenBasenNachAustritt.Lohnart = null;
                    pLohndatenBasenNachAustritt.LohndatenMitarbeiter = null;
                    pLohndatenBasenNachAustritt.Versicherung = null;
                    pLohndatenBasenNachAustritt.VersicherungDetail = null;
                    // Whatever the repository's Insert returns is passed back to the caller.
                    lohndatenBasenNachAustritt = mandantInsert.Insert(pLohndatenBasenNachAustritt);
                }
                catch (Exception ex)
                {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }
            return lohndatenBasenNachAustritt;
        }

        /// <summary>
        /// AMAMOLOLohndatenBasenNachAustritt in LOList einfügen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pLohndatenBasenNachAustritt">List<AMAMOLOLohndatenBasenNachAustritt></param>
        /// <param name="pSetHistorieFelder">bool</param>
        /// <exception cref="Exception"></exception>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenBasenNachAustritt> pLohndatenBasenNachAustritt, bool pSetHistorieFelder = true)
        {
            try
            {
                // A null context, a null list or an empty list does nothing. No key values are
                // checked for the items.
                if ((pContextMandantLohn != null) && (pLohndatenBasenNachAustritt != null) && (pLohndatenBasenNachAustritt.Count > 0))
                {
                    //Historische Felder setzen
                    if (pSetHistorieFelder)
                    {
                        // One history object is shared by the whole list, so every item gets the
                        // same creator, creation date, changer and change date.
                        ADBHistorie historie = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOLohndatenBasenNachAustritt one in pLohndatenBasenNachAustritt)
                        {
                            one.Lohnart = null;
                            one.LohndatenMitarbeiter = null;
                            one.Versicherung = null;
                            one.VersicherungDetail = null;
                            one.AHIErsteller = historie.AHIErsteller;
                            one.AHIErstellDatum = historie.AHIErstellDatum;
                            one.AHIAenderer = historie.AHIAenderer;
                            one.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                        }
                        historie = null;
                    }
                    else
                    {
                        // With pSetHistorieFelder false, the history fields stay as the caller set
                        // them, and only the navigation properties are cleared.
                        foreach (AMAMOLOLohndatenBasenNachAustritt one in pLohndatenBasenNachAustritt)
                        {
                            one.Lohnart = null;
                            one.LohndatenMitarbeiter = null;
                            one.Versicherung = null;
                            one.VersicherungDetail = null;
                        }
                    }

                    AOMandantRepositoryCore mandantInsert = new AOMandantRepositoryCore(pContextMandantLohn);

                    // If the table does not exist, the prepared items are not written, but they
                    // keep the changes made above.
                    if (mandantInsert.TableExist<AMAMOLOLohndatenBasenNachAustritt>())
                    {
                        // AMALNBasenLaufNr is not assigned here, unlike in Insert, so each item
                        // must already carry its own sequence number.
                        mandantInsert.InsertList(pLohndatenBasenNachAustritt);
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
        /// AMAMOLOLohndatenBasenNachAustritt updaten oder einfügen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pLohndatenBasenNachAustritt">AMAMOLOLohndatenBasenNachAustritt</param>
        /// <param name="pNeuModus">bool</param>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasenNachAustritt pLohndatenBasenNachAustritt, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                // pNeuModus true goes to Insert, which gives the row a new AMALNBasenLaufNr. False
                // goes to Update, which needs the existing number to find the stored creator.
                if (pNeuModus)
                {
                    Insert(pContextMandantLohn, pLohndatenBasenNachAustritt);
                }
                else
                {
                    // The migration flag is left at its default of false, so the change fields are
                    // always set from ADBHistorie on this path.
                    Update(pContextMandantLohn, pLohndatenBasenNachAustritt);
                }
            }
        }
        #endregion

        #region  Delete

        /// <summary>
        /// AMAMOLOLohndatenBasenNachAustritt löschen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pLohndatenMitarbeiter">AMAMOLOLohndatenMitarbeiter</param>
        /// <exception cref="Exception"></exception>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            if ((pContextMandantLohn != null) && (pLohndatenMitarbeiter != null))
            {
                try
                {
                    if (pContextMandantLohn != null)
                    {
                        AOMandantRepositoryCore mandantDelete = new AOMandantRepositoryCore(pContextMandantLohn);

                        // Only the four group keys are used, so every row of that employee's run
                        // is deleted, whatever its AMALNBasenLaufNr.
                        if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                        {
                            // DeleteWhere takes the filter directly, so no entities are loaded or
                            // passed in by this method.
                            mandantDelete.DeleteWhere<AMAMOLOLohndatenBasenNachAustritt>(one => one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                                                                                             && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID);
                        }
                    }
                }
                catch(Exception ex)
                {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Liste von AMAMOLOLohndatenBasenNachAustritt löschen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pListLohndatenBasenNachAustritt">List<AMAMOLOLohndatenBasenNachAustritt></param>
        /// <exception cref="Exception"></exception>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenBasenNachAustritt> pListLohndatenBasenNachAustritt)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    // One repository serves the whole loop, and each list item is deleted on its
                    // own call.
                    AOMandantRepositoryCore mandantDelete = new AOMandantRepositoryCore(pContextMandantLohn);

                    // There is no key check: each item is handed to Delete as it stands, after its
                    // navigation properties are cleared.
                    foreach(AMAMOLOLohndatenBasenNachAustritt one in pListLohndatenBasenNachAustritt)
                    {
                        one.Lohnart = null;
                        one.LohndatenMitarbeiter = null;
                        one.Versicherung = null;
                        one.VersicherungDetail = null;
                        mandantDelete.Delete<AMAMOLOLohndatenBasenNachAustritt>(one);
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
        /// AMAMOLOLohndatenBasenNachAustritt löschen oder unwirksam setzen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pLohndatenBasenNachAustritt">AMAMOLOLohndatenBasenNachAustritt</param>
        /// <returns>AALStrukTest</returns>
        /// <exception cref="Exception"></exception>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenBasenNachAustritt pLohndatenBasenNachAustritt)
        {
            // Builds the result with Count null, Flag false and an empty Message. This method does
            // not change them afterwards.
            AALStrukTest strukTest = new AALStrukTest();
            strukTest.Count = null;
            strukTest.Flag = false;
            strukTest.Message = string.Empty;

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandantDelete = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All five key parts must be positive, including AMALNBasenLaufNr. If any is
                    // zero or negative, nothing is deleted and the result comes back as it was
                    // built.
                    if (pLohndatenBasenNachAustritt.AMAKJJahr > 0 && pLohndatenBasenNachAustritt.AMAAPPeriodeID > 0 && pLohndatenBasenNachAustritt.AMALKLaufNr > 0 && pLohndatenBasenNachAustritt.AMAMIMitarbeiterID > 0 && pLohndatenBasenNachAustritt.AMALNBasenLaufNr > 0)
                    {
                        pLohndatenBasenNachAustritt.Lohnart = null;
                        pLohndatenBasenNachAustritt.LohndatenMitarbeiter = null;
                        pLohndatenBasenNachAustritt.Versicherung = null;
                        pLohndatenBasenNachAustritt.VersicherungDetail = null;
                        // Deletes exactly the row the five keys identify, after clearing the
                        // navigation properties on the caller's object.
                        mandantDelete.Delete<AMAMOLOLohndatenBasenNachAustritt>(pLohndatenBasenNachAustritt);
                    }
                }
            }
            catch (Exception ex)
            {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
            return strukTest;
        }
        #endregion
    }
}
