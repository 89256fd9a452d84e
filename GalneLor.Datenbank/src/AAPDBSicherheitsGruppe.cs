/*
 * Manages security groups: reading one or all, writing changes, creating a group together with its
 * permission rows, and deleting a group that no user is assigned to. Insert takes the next ID from
 * SelectHoechsteMID, saves the group, then builds one link row per permission object and hands
 * them to AAPDBSicherheitsGrBerechtigungsObj.InsertList. Loeschen works the other way round and
 * removes the link rows through that class before the group. Update, Insert and InsertList fill
 * the creator and changer fields from ADBHistorie stamps. Errors are logged and rethrown to the
 * caller.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Statische CRUD-Klasse betreffend Sicherheitsgruppen
    /// </summary>
    public static class AAPDBSicherheitsGruppe
    {

        /// <summary>
        /// Looks up the group whose ID equals the passed group's ID and returns the first one the
        /// repository yields. It returns null when the context is null or no group has that ID.
        /// Update uses it to recover the stored creation stamp.
        /// </summary>
        public static AAPMOSicherheitsGruppe SelectOne(AOApplikationContextCore pContextApplikation,
            AAPMOSicherheitsGruppe pSicherheitsGruppe)
        {
           
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore appRepository = new AOApplikationRepositoryCore(pContextApplikation);
                    IEnumerable<AAPMOSicherheitsGruppe> qrySGruppe = appRepository.Select<AAPMOSicherheitsGruppe>(one => one.AAPSGSicherheitsGrID == pSicherheitsGruppe.AAPSGSicherheitsGrID);
                    foreach (AAPMOSicherheitsGruppe sgruppe in qrySGruppe)
                    {
                        return sgruppe;
                    }
                }

                return null;

            }
            catch (Exception ex)
            {
                // Unlike the link-row class, most methods here log only the exception message,
                // without the inner exception or stack trace.
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }

        }

        /// <summary>
        /// Returns a new collection on every call; with a null context it is empty. The repository
        /// is given AAPSGBezeichnung as key selector, and the rows are added in the order it yields
        /// them.
        /// </summary>
        public static ObservableCollection<AAPMOSicherheitsGruppe> SelectAll(AOApplikationContextCore pContextApplikation, bool pInklusivAdminSicherheitsGruppe = false)
        {
            ObservableCollection<AAPMOSicherheitsGruppe> observableListSicherheitsgruppe = new ObservableCollection<AAPMOSicherheitsGruppe>();
            try
            {
                if (pContextApplikation != null)
                {

                    AOApplikationRepositoryCore appRepository = new AOApplikationRepositoryCore(pContextApplikation);
                    IEnumerable<AAPMOSicherheitsGruppe> qrySGruppe = appRepository.Select<AAPMOSicherheitsGruppe>(orderBy => orderBy.AAPSGBezeichnung);
                    observableListSicherheitsgruppe.Clear();
                    foreach (AAPMOSicherheitsGruppe sgruppe in qrySGruppe)
                    {
                        // By default admin groups are skipped. A group with AAPSGAdmin true is
                        // added only when pInklusivAdminSicherheitsGruppe is true, while non-admin
                        // groups are added either way.
                        if(pInklusivAdminSicherheitsGruppe == false)
                        {
                            if(sgruppe.AAPSGAdmin == false)
                            {
                                observableListSicherheitsgruppe.Add(sgruppe);
                            }
                        }
                        else
                        {
                            observableListSicherheitsgruppe.Add(sgruppe);
                        }
                        
                    }
                }
                return observableListSicherheitsgruppe;

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }

        }

	    /// <summary>
	    /// Saves a changed group only when the context is present, the ID is above zero and the
	    /// name is not null or empty; otherwise it returns silently.
	    /// </summary>
	    public static void Update(AOApplikationContextCore pContextApplikation, AAPMOSicherheitsGruppe pSicherheitsGruppe)
        {

            if (pContextApplikation != null && pSicherheitsGruppe != null && pSicherheitsGruppe.AAPSGSicherheitsGrID > 0)
            {
                try
                {
                    if (pContextApplikation != null)
                    {
                        AOApplikationRepositoryCore appRepository = new AOApplikationRepositoryCore(pContextApplikation);

                        if (!string.IsNullOrEmpty(pSicherheitsGruppe.AAPSGBezeichnung))
                        {
                            AAPMOSicherheitsGruppe vorhandeneSicherheitsgruppe = SelectOne(pContextApplikation, pSicherheitsGruppe);
                            if (vorhandeneSicherheitsgruppe != null)
                            {
                                // Keeps the stored creator and creation date, so the caller's
                                // object cannot overwrite them.
                                pSicherheitsGruppe.AHIErsteller = vorhandeneSicherheitsgruppe.AHIErsteller;
                                pSicherheitsGruppe.AHIErstellDatum = vorhandeneSicherheitsgruppe.AHIErstellDatum;
                                vorhandeneSicherheitsgruppe = null;
                            }
                            // Changer and change date are set only when a stamp comes back;
                            // otherwise the values already on the object are written.
                            ADBHistorie historie = ADBHistorie.SetHistorieForUpdate();
                            if (historie != null)
                            {
                                pSicherheitsGruppe.AHIAenderer = historie.AHIAenderer;
                                pSicherheitsGruppe.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                                historie = null;
                            }
                            appRepository.Update<AAPMOSicherheitsGruppe>(pSicherheitsGruppe);

                        }
                    }

                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Um die Unterschiedlichkeit von Insert-, Update- und Delete-Vorgängen bei ConcurrencyDB-Statements zu wahren, wird hier die nächst höhere MID
        /// in der Tabelle AAPMOSicherheitsGruppe ermittelt, die bei einem Insert-Vorgang von der aufrufenden Funktion erhöht wird.
        /// </summary>
        /// <returns>Höchste MID aus der Tabelle AAPMOSicherheitsGruppe</returns>

        public static int SelectHoechsteMID(AOApplikationContextCore pContextApplikation)
        {
            // Starts at zero, so an empty table or a null context returns 0 and Insert gives the
            // first group ID 1.
            int liHoechsteMID = 0;

            try
            {
                if (pContextApplikation != null)
                {
                    
                    // The count check comes first because Max over an empty sequence of ints
                    // throws. With IDs 3 and 7 present, this returns 7 and Insert then assigns 8.
                    if (pContextApplikation.AAPMOSicherheitsGruppe.Select(_sicherheitsGruppe => _sicherheitsGruppe.AAPSGSicherheitsGrID).Count() > 0)
                    {
                        liHoechsteMID = pContextApplikation.AAPMOSicherheitsGruppe.Select(_sicherheitsGruppe => _sicherheitsGruppe.AAPSGSicherheitsGrID).Max();
                    }

                }
                return liHoechsteMID;

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }

        }

        /// <summary>
        /// Creates a group and a full set of permission rows for it. It returns the inserted group,
        /// or null when the context or group is null or the name is empty.
        /// </summary>
        public static AAPMOSicherheitsGruppe Insert(AOApplikationContextCore pContextApplikation, AAPMOSicherheitsGruppe pSicherheitsGruppe)
        {

            /// Rückgabewert. Der muss bezüglich der nachfolgenden Insert-Vorgänge mit dem Tracking-Flag geholt werden.
            AAPMOSicherheitsGruppe sicherheitsGruppeObj = new AAPMOSicherheitsGruppe();

            // The new object is dropped at once, so null is what the caller gets back whenever the
            // guard below fails.
            sicherheitsGruppeObj = null;
            if (pContextApplikation != null && pSicherheitsGruppe != null && !string.IsNullOrEmpty(pSicherheitsGruppe.AAPSGBezeichnung))
            {
                try
                {
                    
                    AOApplikationRepositoryCore appRepository = new AOApplikationRepositoryCore(pContextApplikation);
                    // Any ID set by the caller is replaced by the current highest ID plus one.
                    pSicherheitsGruppe.AAPSGSicherheitsGrID = SelectHoechsteMID(pContextApplikation) + 1;

                    ADBHistorie historie = ADBHistorie.SetHistorieForInsert();
                    pSicherheitsGruppe.AHIErsteller = historie.AHIErsteller;
                    pSicherheitsGruppe.AHIErstellDatum = historie.AHIErstellDatum;
                    pSicherheitsGruppe.AHIAenderer = historie.AHIAenderer;
                    pSicherheitsGruppe.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    historie = null;
                    sicherheitsGruppeObj = appRepository.Insert<AAPMOSicherheitsGruppe>(pSicherheitsGruppe);
                    // The group is saved before its link rows are built, so the new ID is in the
                    // database when the rows that refer to it are inserted.
                    pContextApplikation.SaveChanges();

                    if (sicherheitsGruppeObj != null)
                    {
                        List<AAPMOSicherheitsGrBerechtigungsObj> listBerechtigungsObjekt = new List<AAPMOSicherheitsGrBerechtigungsObj>();
                        // Every permission object read with the de-CH culture gets a link row
                        // carrying the new group's ID, the object's module, element and permission
                        // IDs, and activity code ID 1. All rows share one insert stamp.
                        ObservableCollection<AAPMOBerechtigungsObjekt> listBerechtigungsObjektAlle = AAPDBBerechtigungsObjekt.SelectAll(pContextApplikation, "de-CH");
                        ADBHistorie historieBerechtigungsObjekt = ADBHistorie.SetHistorieForInsert();

                        foreach (AAPMOBerechtigungsObjekt berechtigungsObjekt in listBerechtigungsObjektAlle)
                        {
                            AAPMOSicherheitsGrBerechtigungsObj sicherheitsgruppeBerechtigung = new AAPMOSicherheitsGrBerechtigungsObj
                            {
                                AAPSGSicherheitsGrID = sicherheitsGruppeObj.AAPSGSicherheitsGrID,
                                AAPMOModulID = berechtigungsObjekt.AAPMOModulID,
                                AAPMEModulElementID = berechtigungsObjekt.AAPMEModulElementID,
                                AAPBEBerechtigungsObjID = berechtigungsObjekt.AAPBEBerechtigungsObjID,
                                AAPACAktivitaetsCodeID = 1,
                                AHIErsteller = historieBerechtigungsObjekt.AHIErsteller,
                                AHIErstellDatum = historieBerechtigungsObjekt.AHIErstellDatum,
                                AHIAenderer = historieBerechtigungsObjekt.AHIAenderer,
                                AHIAenderungsDatum = historieBerechtigungsObjekt.AHIAenderungsDatum,
                            };
                            listBerechtigungsObjekt.Add(sicherheitsgruppeBerechtigung);
                        }

                        // When no permission objects exist, no link rows are inserted and the
                        // group stays on its own.
                        if (listBerechtigungsObjekt.Count > 0)
                        {
                            AAPDBSicherheitsGrBerechtigungsObj.InsertList(pContextApplikation, listBerechtigungsObjekt);
                        }

                    }

                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                    throw ex;
                }

            }
            return sicherheitsGruppeObj;
        }

        /// <summary>
        /// Chooses by ID: an ID above zero goes to Update, and zero or less goes to Insert, whose
        /// return value is discarded here.
        /// </summary>
        public static void InsertOderUpdate(AOApplikationContextCore pContextApplikation, AAPMOSicherheitsGruppe pSicherheitsGruppe)
        {
            if (pSicherheitsGruppe.AAPSGSicherheitsGrID > 0)
            {
                AAPDBSicherheitsGruppe.Update(pContextApplikation, pSicherheitsGruppe);
            }
            else
            {
                AAPDBSicherheitsGruppe.Insert(pContextApplikation, pSicherheitsGruppe);
            }
        }

        /// <summary>
        /// Gives every group in the list the same insert stamp, then passes the list to the
        /// repository in one call. IDs are left as set by the caller, and a null or empty list is
        /// ignored.
        /// </summary>
        public static void InsertList(AOApplikationContextCore pContextApplikation, List<AAPMOSicherheitsGruppe> pListSicherheitsgruppe)
        {
            try
            {
                if (pContextApplikation != null && pListSicherheitsgruppe != null && pListSicherheitsgruppe.Count > 0)
                {
                    ADBHistorie historie = ADBHistorie.SetHistorieForInsert();
                    foreach (AAPMOSicherheitsGruppe sg in pListSicherheitsgruppe)
                    {
                        sg.AHIErsteller = historie.AHIErsteller;
                        sg.AHIErstellDatum = historie.AHIErstellDatum;
                        sg.AHIAenderer = historie.AHIAenderer;
                        sg.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    }
                    historie = null;

                    AOApplikationRepositoryCore appRepository = new AOApplikationRepositoryCore(pContextApplikation);
                    appRepository.InsertList<AAPMOSicherheitsGruppe>(pListSicherheitsgruppe);

                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Returns an empty string when the group was deleted or the guard was not met. It returns
        /// the VAL_SicherheitsGruppe_loeschen resource text when users still belong to the group.
        /// </summary>
        public static string Loeschen(AOApplikationContextCore pContextApplikation, AAPMOSicherheitsGruppe pSicherheitsGruppe)
        {
            string lsMessage = "";
            if (pContextApplikation != null && pSicherheitsGruppe != null && pSicherheitsGruppe.AAPSGSicherheitsGrID > 0)
            {
                try
                {
                    AOApplikationRepositoryCore appRepository = new AOApplikationRepositoryCore(pContextApplikation);
                    // A group is deleted only when no AAPMOBenutzer row refers to its ID; one
                    // assigned user is enough to keep it.
                    int aiCountBen = appRepository.Count<AAPMOBenutzer>(one => one.AAPSGSicherheitsGrID == pSicherheitsGruppe.AAPSGSicherheitsGrID);
                    if (aiCountBen == 0)
                    {
                        // Link rows go first, so none are left referring to the ID of a group that
                        // no longer exists.
                        AAPDBSicherheitsGrBerechtigungsObj.Loeschen(pContextApplikation, pSicherheitsGruppe);
                        appRepository.Delete<AAPMOSicherheitsGruppe>(pSicherheitsGruppe);
                    }
                    else
                    {
                        lsMessage = AOResource.VAL_SicherheitsGruppe_loeschen;
                    }

                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                    throw ex;
                }

            }
            return lsMessage;
        }


    }
}
