/*
 * Reads and writes the AMAMOLOKalenderjahr records of a tenant database, keyed by AMAKJJahr,
 * through a new AOMandantRepositoryCore built on the caller's context in each call. Reads return
 * the first match, all years newest first, or the highest or lowest year. They return null, an
 * empty collection or 0 when the context is null or nothing is found. Writes set the history
 * fields from ADBHistorie before passing the record to the repository, and Update calls SelectOne
 * to keep the stored creator. Deleting a single year is refused while payroll header data exists
 * for it; otherwise dependent data in the application database and the tenant tables is removed
 * before the year itself. Each catch block logs the base exception through AALGlobalLog and
 * rethrows.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System.Collections.ObjectModel;

namespace GalneLor.Datenbank
{
    public class AMADBLOKalenderjahr
    {
        #region LA-Kalenderjahr

        /// <summary>
        /// Only AMAKJJahr of pKJJahr is read. The loop returns its first element, so if the key
        /// appears more than once, the first row the repository yields wins. No match, or a null
        /// context, gives null.
        /// </summary>
        public static AMAMOLOKalenderjahr? SelectOne(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOKalenderjahr pKJJahr)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    var mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    foreach (var kjJahr in mandantRepository.Select<AMAMOLOKalenderjahr>(one => one.AMAKJJahr == pKJJahr.AMAKJJahr))
                    {
                        return kjJahr;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }


        /// <summary>
        /// Always returns a new collection, never null. It stays empty when the context is null or
        /// the table does not exist.
        /// </summary>
        public static ObservableCollection<AMAMOLOKalenderjahr> SelectAll(AOMandantLohnContextCore? pContextMandantLohn)
        {
            var motlKalenderjahrList = new ObservableCollection<AMAMOLOKalenderjahr>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    var mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (mandantRepository.TableExist<AMAMOLOKalenderjahr>() == true)
                    {
                        // Sorted descending in memory after ToList, so years 21, 23, 22 come back
                        // as 23, 22, 21.
                        var kjJahrList = mandantRepository.Select<AMAMOLOKalenderjahr>().ToList().OrderByDescending(orderby => orderby.AMAKJJahr);

                        motlKalenderjahrList.Clear();

                        foreach (var item in kjJahrList)
                        {
                            motlKalenderjahrList.Add(item);
                        }
                    }
                }
                return motlKalenderjahrList;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }


        /// <summary>
        /// Returns the largest AMAKJJahr, or 0 when the context is null or the table has no rows.
        /// </summary>
        public static int SelectHoechsteGeschaeftsJahr(AOMandantLohnContextCore? pContextMandantLohn)
        {
            int geschaeftsJahr = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The Count check comes first because Max over an empty sequence of int throws
                    // InvalidOperationException.
                    if (pContextMandantLohn.AMAMOLOKalenderjahr.Select(_geschaeftsJahr => _geschaeftsJahr.AMAKJJahr).Count() > 0)
                    {
                        geschaeftsJahr = pContextMandantLohn.AMAMOLOKalenderjahr.Select(_geschaeftsJahr => _geschaeftsJahr.AMAKJJahr).Max();
                    }
                }
                return geschaeftsJahr;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }


        /// <summary>
        /// Mirror of SelectHoechsteGeschaeftsJahr using Min: for years 21, 22, 23 it returns 21,
        /// and it returns 0 for an empty table or a null context.
        /// </summary>
        public static int SelectTiefstesGeschaeftsJahr(AOMandantLohnContextCore? pContextMandantLohn)
        {
            int geschaeftsJahr = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pContextMandantLohn.AMAMOLOKalenderjahr.Select(_geschaeftsJahr => _geschaeftsJahr.AMAKJJahr).Count() > 0)
                    {
                        geschaeftsJahr = pContextMandantLohn.AMAMOLOKalenderjahr.Select(_geschaeftsJahr => _geschaeftsJahr.AMAKJJahr).Min();
                    }
                }
                return geschaeftsJahr;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }


        /// <summary>
        /// true goes to Insert, whose result is discarded; false goes to Update. Nothing happens
        /// when the context is null.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOKalenderjahr pKJJahr, bool pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                if (pNeuModus == true)
                {
                    Insert(pContextMandantLohn, pKJJahr);
                }
                else
                {
                    Update(pContextMandantLohn, pKJJahr);
                }
            }
        }


        /// <summary>
        /// Writes an existing year back. A record with AMAKJJahr of 0 or less is skipped without
        /// error, as is a null context or record.
        /// </summary>
        public static void Update(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOKalenderjahr pKJJahr, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pKJJahr != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pKJJahr.AMAKJJahr > 0)
                    {
                        // A caller-built object often has no creator. The creator and creation
                        // date are then copied from the stored row so the update does not blank
                        // them. If no stored row exists, they stay empty.
                        if (string.IsNullOrEmpty(pKJJahr.AHIErsteller) == true)
                        {
                            AMAMOLOKalenderjahr? kalenderjahr = SelectOne(pContextMandantLohn, pKJJahr);

                            if (kalenderjahr != null)
                            {
                                pKJJahr.AHIErsteller = kalenderjahr.AHIErsteller;
                                pKJJahr.AHIErstellDatum = kalenderjahr.AHIErstellDatum;
                                kalenderjahr = null;
                            }
                        }
                        
                        // Migration calls keep the change user and date the record already
                        // carries. All other calls overwrite them with current values from
                        // ADBHistorie.
                        if (pAufrufAusMigrationDB == false)
                        {
                            ADBHistorie? historie = ADBHistorie.SetHistorieForUpdate();
                            if (historie != null)
                            {
                                pKJJahr.AHIAenderer = historie.AHIAenderer;
                                pKJJahr.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                                historie = null;
                            }
                        }
                        mandantRepository.Update<AMAMOLOKalenderjahr>(pKJJahr);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                    throw ex;
                }
            }
        }


        /// <summary>
        /// All four history fields come from one ADBHistorie snapshot, so at creation the creator
        /// and the last changer are the same. Returns the repository's Insert result, or null when
        /// the context or record is null.
        /// </summary>
        public static AMAMOLOKalenderjahr? Insert(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOKalenderjahr pKJJahr)
        {
            AMAMOLOKalenderjahr? returnObject = null;

            if (pContextMandantLohn != null && pKJJahr != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    ADBHistorie? historie = ADBHistorie.SetHistorieForInsert();

                    pKJJahr.AHIErsteller = historie.AHIErsteller;
                    pKJJahr.AHIErstellDatum = historie.AHIErstellDatum;
                    pKJJahr.AHIAenderer = historie.AHIAenderer;
                    pKJJahr.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    historie = null;

                    returnObject = mandantRepository.Insert<AMAMOLOKalenderjahr>(pKJJahr);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                    throw ex;
                }
            }
            return returnObject;

        }


        /// <summary>
        /// An empty list does nothing. With pSetHistorieFelder false, the items keep their own
        /// history values, which suits copying existing data.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore? pContextMandantLohn, List<AMAMOLOKalenderjahr> pListKalenderJahr, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pListKalenderJahr.Count > 0)
                {
                    if (pSetHistorieFelder == true)
                    {
                        // One snapshot is applied to every item, so all rows of the batch share
                        // the same user and timestamps.
                        ADBHistorie? historie = ADBHistorie.SetHistorieForInsert();
                        foreach (var item in pListKalenderJahr)
                        {
                            item.AHIErsteller = historie.AHIErsteller;
                            item.AHIErstellDatum = historie.AHIErstellDatum;
                            item.AHIAenderer = historie.AHIAenderer;
                            item.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                        }
                        historie = null;
                    }

                    var mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The items are stamped before this check, so a missing table leaves them
                    // modified but not inserted, without an error.
                    if (mandantRepository.TableExist<AMAMOLOKalenderjahr>() == true)
                    {
                        mandantRepository.InsertList(pListKalenderJahr);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }


        /// <summary>
        /// Calls Delete once for each year whose key is above 0. Unlike the single-year overload,
        /// it checks no payroll data and removes no dependent records.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore? pContextMandantLohn, ObservableCollection<AMAMOLOKalenderjahr> pKalenderJahrList)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    var mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    foreach (var item in pKalenderJahrList)
                    {
                        if (item.AMAKJJahr > 0)
                        {
                            mandantRepository.Delete<AMAMOLOKalenderjahr>(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }


        /// <summary>
        /// Flag stays false and Count stays null in every outcome; only Message varies. Message is
        /// empty after a completed deletion or rejected input, and holds VAL_Kalenderjahr_loeschen
        /// when payroll header rows exist for the year.
        /// </summary>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOKalenderjahr pKJJahr)
        {
            var result = new AALStrukTest();
            result.Count = null;
            result.Flag = false;
            result.Message = string.Empty;

            try
            {
                if (pContextMandantLohn != null && pKJJahr != null && pKJJahr.AMAKJJahr > 0)
                {
                    AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Any AMADBLOLohndatenKopf rows for the year block the whole deletion, so
                    // nothing at all is removed.
                    if (AMADBLOLohndatenKopf.Count(pContextMandantLohn, pKJJahr.AMAKJJahr) > 0)
                    {
                        result.Message = GalneLor.Resources.Resources.AOResource.VAL_Kalenderjahr_loeschen;
                    }
                    else
                    {
                        // The AAPDBQuellensteuerTarife rows of the year are in the application
                        // database. That database gets its own context from the global connection
                        // string and is saved on its own before any tenant data is touched. If a
                        // later step throws, this deletion is already committed.
                        using (var applikationContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                        {
                            AOApplikationContextCore.CheckDbConnectionOpen(applikationContext);

                            AAPDBQuellensteuerTarife.LoeschenExecute(applikationContext, pKJJahr.AMAKJJahr);

                            applikationContext.SaveChanges();
                        }
                        // The dependent tenant records of the year are removed by these calls and
                        // committed by one SaveChanges. Only after that is the year row itself
                        // deleted through the repository.
                        AMADBLOMandantVorerfassungLA.Loeschen(pContextMandantLohn, pKJJahr.AMAKJJahr);
                        AMADBLOMitarbeiterLohnjahr.Loeschen(pContextMandantLohn, pKJJahr.AMAKJJahr);
                        AMADBLOMitarbeiterLA.Loeschen(pContextMandantLohn, pKJJahr.AMAKJJahr);
                        AMADBLOMitarbeiterVersicherung.Loeschen(pContextMandantLohn, pKJJahr.AMAKJJahr);
                        AMADBLOMandantQST.Loeschen(pContextMandantLohn, pKJJahr.AMAKJJahr);
                        AMADBLOLohndatenKopf.Loeschen(pContextMandantLohn, pKJJahr.AMAKJJahr);
                        pContextMandantLohn.SaveChanges();
                        mandantRepository.Delete<AMAMOLOKalenderjahr>(pKJJahr);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
            return result;
        }
        #endregion
    }
}
