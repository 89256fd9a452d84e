/*
 * Reads and writes AMAMOLOKontoplanDritte records of a tenant database, identified by AMAKJJahr
 * together with AMAKPDKontoNr, through a new AOMandantRepositoryCore in each call. Reads return
 * the first match or all rows, optionally of one year, and give null or an empty collection when
 * the context is null or the table is missing. Insert and Update set the history fields from
 * ADBHistorie and skip entries with an empty AMAKPDBezeichnung; Update also needs an account
 * number. InsertList and the Loeschen method pass rows to the repository unchanged. Errors are
 * logged through AALGlobalLog and rethrown.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace GalneLor.Datenbank
{
    public class AMADBLOKontenplanDritte
    {
        #region Fibu-Konto

        /// <summary>
        /// Matches on both AMAKJJahr and AMAKPDKontoNr of pObject, so the same account number in
        /// another year is a separate record. ToList loads all matches and the first is returned.
        /// It returns null when there is no match or when the context or argument is null.
        /// </summary>
        public static AMAMOLOKontoplanDritte? SelectOne(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOKontoplanDritte pObject)
        {
            try
            {
                if (pContextMandantLohn != null && pObject != null)
                {
                    var mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    foreach (var konto in mandantRepository.Select<AMAMOLOKontoplanDritte>(one => one.AMAKJJahr == pObject.AMAKJJahr && one.AMAKPDKontoNr == pObject.AMAKPDKontoNr).ToList())
                    {
                        return konto;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }


        /// <summary>
        /// Returns the rows of every year in repository order, without sorting. The collection is
        /// new and stays empty when the context is null or the table is missing.
        /// </summary>
        public static ObservableCollection<AMAMOLOKontoplanDritte> SelectAll(AOMandantLohnContextCore? pContextMandantLohn)
        {
            var motlFibuKontoList = new ObservableCollection<AMAMOLOKontoplanDritte>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    var mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (mandantRepository.TableExist<AMAMOLOKontoplanDritte>() == true)
                    {
                        var fibuKontoList = mandantRepository.Select<AMAMOLOKontoplanDritte>().ToList();

                        motlFibuKontoList.Clear();

                        foreach (var item in fibuKontoList)
                        {
                            motlFibuKontoList.Add(item);
                        }
                    }
                }
                return motlFibuKontoList;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }


        /// <summary>
        /// Like the overload above, but filtered on AMAKJJahr == pKalenderJahr. A year without
        /// accounts yields an empty collection, not null.
        /// </summary>
        public static ObservableCollection<AMAMOLOKontoplanDritte> SelectAll(AOMandantLohnContextCore? pContextMandantLohn, int pKalenderJahr)
        {
            var motlFibuKontoList = new ObservableCollection<AMAMOLOKontoplanDritte>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    var mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (mandantRepository.TableExist<AMAMOLOKontoplanDritte>() == true)
                    {
                        var fibuKontoList = mandantRepository.Select<AMAMOLOKontoplanDritte>(w => w.AMAKJJahr == pKalenderJahr).ToList();

                        motlFibuKontoList.Clear();

                        foreach (var item in fibuKontoList)
                        {
                            motlFibuKontoList.Add(item);
                        }
                    }
                }
                return motlFibuKontoList;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }


        /// <summary>
        /// Only entries whose account number and AMAKPDBezeichnung are both non-empty are written.
        /// Others are skipped without error, as is a null context or entry.
        /// </summary>
        public static void Update(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOKontoplanDritte pKontoDritte, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pKontoDritte != null)
            {
                try
                {
                    var mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (string.IsNullOrEmpty(pKontoDritte.AMAKPDKontoNr) == false && string.IsNullOrEmpty(pKontoDritte.AMAKPDBezeichnung) == false)
                    {
                        // A caller-built object without a creator gets the creator and creation
                        // date from the stored row found by year and account number. If none is
                        // found, they stay empty.
                        if (string.IsNullOrEmpty(pKontoDritte.AHIErsteller) == true)
                        {
                            AMAMOLOKontoplanDritte? kontoplanDritte = SelectOne(pContextMandantLohn, pKontoDritte);

                            if (kontoplanDritte != null)
                            {
                                pKontoDritte.AHIErsteller = kontoplanDritte.AHIErsteller;
                                pKontoDritte.AHIErstellDatum = kontoplanDritte.AHIErstellDatum;
                                kontoplanDritte = null;
                            }
                        }

                        // Migration calls keep the entry's existing change user and date.
                        // Otherwise they are replaced with the current values from ADBHistorie.
                        if (pAufrufAusMigrationDB == false)
                        {
                            ADBHistorie? historie = ADBHistorie.SetHistorieForUpdate();
                            if (historie != null)
                            {
                                pKontoDritte.AHIAenderer = historie.AHIAenderer;
                                pKontoDritte.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                                historie = null;
                            }
                        }

                        mandantRepository.Update(pKontoDritte);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Requires a non-empty AMAKPDBezeichnung but does not test the account number, unlike
        /// Update. All four history fields come from one snapshot, so creator and changer match at
        /// creation. Nothing is returned, so callers cannot see whether the entry was skipped.
        /// </summary>
        public static void Insert(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOKontoplanDritte pFibuKonto)
        {
            if (pContextMandantLohn != null && pFibuKonto != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(pFibuKonto.AMAKPDBezeichnung) == false)
                    {
                        var mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                        ADBHistorie? historie = ADBHistorie.SetHistorieForInsert();

                        pFibuKonto.AHIErsteller = historie.AHIErsteller;
                        pFibuKonto.AHIErstellDatum = historie.AHIErstellDatum;
                        pFibuKonto.AHIAenderer = historie.AHIAenderer;
                        pFibuKonto.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                        historie = null;

                        mandantRepository.Insert(pFibuKonto);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Passes the arguments through unchecked. Insert and Update each do nothing on a null
        /// context or entry.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOKontoplanDritte pKontoDritte, bool pNeuModus)
        {
            if (pNeuModus == true)
            {
                Insert(pContextMandantLohn, pKontoDritte);
            }
            else
            {
                Update(pContextMandantLohn, pKontoDritte);
            }
        }


        /// <summary>
        /// Bulk insert without history stamping: the items are stored with whatever history values
        /// they already hold. A null or empty list or a missing table leaves the database
        /// unchanged, without error.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore? pContextMandantLohn, List<AMAMOLOKontoplanDritte> pListFibuKonten)
        {
            try
            {
                if (pContextMandantLohn != null && pListFibuKonten != null && pListFibuKonten.Count > 0)
                {
                    var mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (mandantRepository.TableExist<AMAMOLOKontoplanDritte>() == true)
                    {
                        mandantRepository.InsertList(pListFibuKonten);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }


        /// <summary>
        /// Deletes the given entry with no check of its key or related data. On failure, only the
        /// exception message is logged, not the base exception as in the other methods.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOKontoplanDritte pFibuKonto)
        {
            if (pContextMandantLohn != null && pFibuKonto != null)
            {
                try
                {
                    var mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    mandantRepository.Delete(pFibuKonto);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, false, "");
                    throw ex;
                }
            }
        }

        #endregion
    }
}
