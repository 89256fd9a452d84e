/*
 * Reads and writes AMAMOLOMandantLohn rows through an AOMandantRepositoryCore built on the
 * caller's AOMandantLohnContextCore. SelectOne also opens a separate AOSystemContextCore to attach
 * up to three ASYMOKantone objects, looked up by the canton codes stored on the row. Update and
 * Insert fill the AHI history fields from ADBHistorie before writing, and Update calls SelectOne
 * to recover creator fields the caller left empty. InsertOderUpdate only chooses between Insert
 * and Update from a flag. Exceptions raised inside the try blocks are logged through
 * AALGlobalLog.Write with their base exception text and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Holds no state: every method is static and builds its own repository over the context it is
    /// given, so calls share only that context.
    /// </summary>
    public class AMADBLOMandantLohn
    {
        /// <summary>
        /// Returns the stored row whose AMAMLMandantLohnID equals pObject's, without resolving any
        /// Kanton objects; pObject is used only for its ID.
        /// </summary>
        public static AMAMOLOMandantLohn SelectOneLight(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantLohn pObject)
        {
            try
            {
                if (pContextMandantLohn != null  &&  pObject != null)
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The loop returns on the first element it enumerates, so only the first match
                    // is returned and any further matches are never read.
                    foreach (var one in vRepository.Select<AMAMOLOMandantLohn>(one => one.AMAMLMandantLohnID == pObject.AMAMLMandantLohnID))
                    {
                        return one;                        
                    }
                }
                // Reached when either argument is null or no row has the given ID.
                return null;
            }
            catch (Exception eException)
            {
                AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString(), true);
                throw eException;
            }
        }

        /// <summary>
        /// Like SelectOneLight, but the returned row also carries its Kanton objects, resolved from
        /// the system database in the language from AALGlobal.GLBenutzerKonfigurationen.Sprache.
        /// </summary>
        public static AMAMOLOMandantLohn SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantLohn pObject)
        {
            try
            {
                if (pContextMandantLohn != null  &&  pObject != null)
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // ToList loads the matches before the system context is opened, so the mandant
                    // query has finished before the canton lookups start.
                    var vContent = vRepository.Select<AMAMOLOMandantLohn>(one => one.AMAMLMandantLohnID == pObject.AMAMLMandantLohnID).ToList();

                    // The system context comes from the global connection string and is disposed
                    // by the using block, including when the loop returns early.
                    using (var vContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                    {
                        AOSystemContextCore.CheckDbConnectionOpen(vContextSystem);

                        foreach (var vObject in vContent)
                        {
                            // All three Kanton objects are cleared first, so a value already on
                            // the loaded row never survives when its mode does not qualify or its
                            // lookup finds nothing.
                            vObject.ASYMOSpesenreglementKanton = null;
                            vObject.ASYMOGeschaeftswagenKanton = null;
                            vObject.ASYMOMitarbeiterbeteiligungKanton = null;

                            // Only the values 2 and 3 take a canton; for example,
                            // AMAMLSpesenreglement 1 with a KantonCD set still leaves
                            // ASYMOSpesenreglementKanton null.
                            if (vObject.AMAMLSpesenreglement == 3  ||  vObject.AMAMLSpesenreglement == 2)
                            {
                                if (vObject.AMAMLSpesenreglementKantonCD != null)
                                {
                                    // The probe ASYMOKantone carries only the canton code, which
                                    // is the lookup key.
                                    var vItemTemp = ASYDBKantone.SelectOneFromListOrDB(vContextSystem, new ASYMOKantone { ASYKAKantonCode = vObject.AMAMLSpesenreglementKantonCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                    if (vItemTemp != null)
                                    {
                                        // The row gets a DeepClone of the lookup result rather
                                        // than the returned instance itself.
                                        vObject.ASYMOSpesenreglementKanton = vItemTemp.DeepClone<ASYMOKantone>();
                                    }
                                }
                            }

                            // Same rule as for Spesenreglement: only values 2 and 3 with a code
                            // set lead to a lookup.
                            if (vObject.AMAMLPrivatGeschaeftswagen == 3  ||  vObject.AMAMLPrivatGeschaeftswagen == 2)
                            {
                                if (vObject.AMAMLPrivatGeschaeftswagenKantonCD != null)
                                {
                                    var vItemTemp = ASYDBKantone.SelectOneFromListOrDB(vContextSystem, new ASYMOKantone { ASYKAKantonCode = vObject.AMAMLPrivatGeschaeftswagenKantonCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                    if (vItemTemp != null)
                                    {
                                        vObject.ASYMOGeschaeftswagenKanton = vItemTemp.DeepClone<ASYMOKantone>();
                                    }
                                }
                            }

                            // Same rule again for Mitarbeiterbeteiligung.
                            if (vObject.AMAMLMitarbeiterbeteiligung == 3  ||  vObject.AMAMLMitarbeiterbeteiligung == 2)
                            {
                                if (vObject.AMAMLMitarbeiterbeteiligungKantonCD != null)
                                {
                                    var vItemTemp = ASYDBKantone.SelectOneFromListOrDB(vContextSystem, new ASYMOKantone { ASYKAKantonCode = vObject.AMAMLMitarbeiterbeteiligungKantonCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                    if (vItemTemp != null)
                                    {
                                        vObject.ASYMOMitarbeiterbeteiligungKanton = vItemTemp.DeepClone<ASYMOKantone>();
                                    }
                                }
                            }

                            // Returns the first row after its three Kanton objects are resolved.
                            return vObject;
                        }
                    }

                }
                // Reached when either argument is null or no row has the given ID.
                return null;
            }
            catch (Exception eException)
            {
                AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString(), true);
                throw eException;
            }
        }

        /// <summary>
        /// Never returns null: a null context or a missing table gives an empty collection, and the
        /// rows are otherwise added in the order the repository yields them.
        /// </summary>
        public static ObservableCollection<AMAMOLOMandantLohn> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            var vListResult = new ObservableCollection<AMAMOLOMandantLohn>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (vRepository.TableExist<AMAMOLOMandantLohn>())
                    {
                        var vListContent = vRepository.Select<AMAMOLOMandantLohn>();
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
        /// Does nothing when the context or object is null or AMAMLMandantLohnID is 0 or less, so a
        /// row without an ID is skipped without any error.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantLohn pObject, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null  &&  pObject != null)
            {
                try
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pObject.AMAMLMandantLohnID > 0)
                    {
                        // An empty creator means the caller did not carry the creation fields, so
                        // they are copied from the stored row; without this the update would write
                        // back the empty creator and its date.
                        if (String.IsNullOrEmpty(pObject.AHIErsteller))
                        {
                            // SelectOne also opens the system database and resolves Kanton
                            // objects, although only the two creation fields are used here.
                            var vObject = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, pObject);
                            if (vObject != null)
                            {
                                pObject.AHIErsteller = vObject.AHIErsteller;
                                pObject.AHIErstellDatum = vObject.AHIErstellDatum;
                                vObject = null;
                            }
                        }

                        // When called from the database migration, AHIAenderer and
                        // AHIAenderungsDatum keep the values the caller supplied.
                        if (pAufrufAusMigrationDB == false)
                        {
                            var vModusHistorie = ADBHistorie.SetHistorieForUpdate();
                            // If SetHistorieForUpdate returns null, the change fields stay as they
                            // were.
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
        /// Requires the caller to set AMAMLMandantLohnID above 0 beforehand; otherwise nothing is
        /// inserted and no error is raised.
        /// </summary>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantLohn pObject)
        {
            if (pContextMandantLohn != null  &&  pObject != null  &&  pObject.AMAMLMandantLohnID > 0)
            {
                try
                {
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All four history fields are overwritten, so any creator or change values
                    // already on pObject are replaced.
                    var vModusHistorie = ADBHistorie.SetHistorieForInsert();
                    pObject.AHIErsteller = vModusHistorie.AHIErsteller;
                    pObject.AHIErstellDatum = vModusHistorie.AHIErstellDatum;
                    pObject.AHIAenderer = vModusHistorie.AHIAenderer;
                    pObject.AHIAenderungsDatum = vModusHistorie.AHIAenderungsDatum;
                    vModusHistorie = null;

                    vRepository.Insert<AMAMOLOMandantLohn>(pObject);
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
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantLohn pObject, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                if (pNeuModus == true)
                {
                    AMADBLOMandantLohn.Insert(pContextMandantLohn, pObject);
                }
                else
                {
                    AMADBLOMandantLohn.Update(pContextMandantLohn, pObject);
                }
            }
        }

        /// <summary>
        /// Inserts the whole list in one repository call; a null or empty list does nothing.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMandantLohn> pListObjects, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null  &&  pListObjects != null  &&  pListObjects.Count > 0)
                {
                    if (pSetHistorieFelder)
                    {
                        // One history stamp is taken for the whole list, so every object gets
                        // identical creator and change values.
                        var vModusHistorie = ADBHistorie.SetHistorieForInsert();
                        foreach (var vObject in pListObjects)
                        {
                            vObject.AHIErsteller = vModusHistorie.AHIErsteller;
                            vObject.AHIErstellDatum = vModusHistorie.AHIErstellDatum;
                            vObject.AHIAenderer = vModusHistorie.AHIAenderer;
                            vObject.AHIAenderungsDatum = vModusHistorie.AHIAenderungsDatum;
                        }
                        vModusHistorie = null;
                    }

                    // The stamps above are set before the table check, so when the table does not
                    // exist the objects come back stamped but nothing is inserted.
                    var vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (vRepository.TableExist<AMAMOLOMandantLohn>())
                    {
                        vRepository.InsertList(pListObjects);
                    }
                }
            }
            catch (Exception eException)
            {
                AALGlobalLog.Write(TraceLevel.Error, eException.GetBaseException().ToString());
                throw eException;
            }
        }
    }
}
