/*
 * Reads and writes e-mail address records for a mandant: one record by ID, all records sorted by
 * display name, the highest ID, and insert, update or delete. Most methods take a context owned by
 * the caller and wrap it in a new repository for each call. They do nothing when the context or
 * the record is null. SelectHoechsteID instead opens and disposes its own context from the global
 * connection string. Every catch block logs the base exception and then rethrows. Update can copy
 * the creator fields from the stored row through SelectOne, while Insert assigns the next ID
 * itself as the current maximum plus one.
 */
using GalneLor.Global;
using GalneLor.Resources;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace GalneLor.Datenbank
{
    public class AMADBMandantEMailAdresse
    {
        /// <summary>
        /// Matches only on AMAMEMailID, so every other field of the argument is ignored. Returns
        /// null when the context or the argument is null, or when no row has that ID.
        /// </summary>
        public static GalneLor.Model.AMAMOMandantEMailAdresse? SelectOne(AOMandantLohnContextCore? pContextMandantLohn, GalneLor.Model.AMAMOMandantEMailAdresse? pMandantEMailAdresse)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pMandantEMailAdresse != null)
                    {
                        AOMandantRepositoryCore _aomr = new AOMandantRepositoryCore(pContextMandantLohn);
                        IEnumerable<GalneLor.Model.AMAMOMandantEMailAdresse> _MandantEMailAdresse = _aomr.Select<GalneLor.Model.AMAMOMandantEMailAdresse>(one => one.AMAMEMailID == pMandantEMailAdresse.AMAMEMailID);
                        // The loop returns on its first element, so at most one matching row is
                        // ever read.
                        foreach (GalneLor.Model.AMAMOMandantEMailAdresse _item in _MandantEMailAdresse)
                        {
                            return _item;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Returns an empty collection instead of null when the context is null or the table is
        /// missing, so callers can bind the result without a null check.
        /// </summary>
        public static ObservableCollection<GalneLor.Model.AMAMOMandantEMailAdresse> SelectAll(AOMandantLohnContextCore? pContextMandantLohn)
        {
            ObservableCollection<GalneLor.Model.AMAMOMandantEMailAdresse> _ListCollection = new();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _aomr = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The table-existence check comes before the query, so a missing table gives
                    // an empty list rather than a query error.
                    if (_aomr.TableExist<GalneLor.Model.AMAMOMandantEMailAdresse>())
                    {
                        // Sorted ascending by display name; rows with the same name keep the order
                        // the repository returns them in.
                        var _MandantEMailAdresse = _aomr.Select<GalneLor.Model.AMAMOMandantEMailAdresse>().OrderBy(orderBy => orderBy.AMAMEEMailAnzeigename);
                        _ListCollection.Clear();

                        foreach (GalneLor.Model.AMAMOMandantEMailAdresse _item in _MandantEMailAdresse)
                        {
                            _ListCollection.Add(_item);
                        }
                    }
                }
                return _ListCollection;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Opens and disposes its own context from AALGlobal.GLDatenbankMandantConnectionString, so
        /// it does not see uncommitted changes in a caller's context. Example: stored IDs 3 and 7
        /// give 7, and an empty table gives 0.
        /// </summary>
        public static int SelectHoechsteID()
        {
            int _MaxId = 0;

            try
            {
                using AOMandantLohnContextCore _acfc = new(AALGlobal.GLDatenbankMandantConnectionString);

                // The count check is needed because Max over an empty sequence of non-nullable int
                // throws instead of returning 0.
                if (_acfc.AMAMOMandantEMailAdresse.Select(_item => _item.AMAMEMailID).Count() > 0)
                {
                    _MaxId = _acfc.AMAMOMandantEMailAdresse.Select(_item => _item.AMAMEMailID).Max();
                }

                return _MaxId;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Writes nothing and reports nothing when the ID is 0 or less or the address is empty.
        /// Example: a record with ID 0 is skipped without an error.
        /// </summary>
        public static void Update(AOMandantLohnContextCore? pContextMandantLohn, GalneLor.Model.AMAMOMandantEMailAdresse? pMandantEMailAdresse, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null)
            {
                if (pMandantEMailAdresse != null)
                {
                    try
                    {
                        AOMandantRepositoryCore _aomr = new(pContextMandantLohn);

                        if ((pMandantEMailAdresse.AMAMEMailID > 0) &&
                            (!string.IsNullOrEmpty(pMandantEMailAdresse.AMAMEEMailAdresse)))
                        {

                            // A record built without its creator would otherwise overwrite the
                            // stored creator and creation date with empty values. Those values are
                            // copied from the stored row before saving.
                            if (string.IsNullOrEmpty(pMandantEMailAdresse.AHIErsteller))
                            {
                                GalneLor.Model.AMAMOMandantEMailAdresse? _MandantEMailAdresse = SelectOne(pContextMandantLohn, pMandantEMailAdresse);
                                if (_MandantEMailAdresse != null)
                                {
                                    pMandantEMailAdresse.AHIErsteller = _MandantEMailAdresse.AHIErsteller;
                                    pMandantEMailAdresse.AHIErstellDatum = _MandantEMailAdresse.AHIErstellDatum;
                                    _MandantEMailAdresse = null;
                                }
                            }

                            // Migration calls keep the change user and change date already on the
                            // record instead of stamping new ones.
                            if (!pAufrufAusMigrationDB)
                            {
                                ADBHistorie? _Historie = ADBHistorie.SetHistorieForUpdate();

                                if (_Historie != null)
                                {
                                    pMandantEMailAdresse.AHIAenderer = _Historie.AHIAenderer;
                                    pMandantEMailAdresse.AHIAenderungsDatum = _Historie.AHIAenderungsDatum;
                                    _Historie = null;
                                }
                            }
                            // The repository update runs whether or not a stored row was found for
                            // the creator fields.
                            _aomr.Update<GalneLor.Model.AMAMOMandantEMailAdresse>(pMandantEMailAdresse);
                        }
                    }
                    catch (Exception ex)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                        throw ex;
                    }
                    finally
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Needs a non-empty address. Any ID already on the record is replaced before the insert.
        /// </summary>
        public static void Insert(AOMandantLohnContextCore? pContextMandantLohn, GalneLor.Model.AMAMOMandantEMailAdresse? pMandantEMailAdresse)
        {
            if (pContextMandantLohn != null)
            {
                if (pMandantEMailAdresse != null)
                {
                    if (!string.IsNullOrEmpty(pMandantEMailAdresse.AMAMEEMailAdresse))
                    {
                        try
                        {
                            AOMandantRepositoryCore _aomr = new(pContextMandantLohn);

                            // The cast to int? makes Max return null on an empty table, which
                            // becomes 0 and then ID 1. An existing maximum of 12 gives 13. The
                            // maximum is read through the context's table, not through the
                            // repository.
                            pMandantEMailAdresse.AMAMEMailID = (pContextMandantLohn.AMAMOMandantEMailAdresse.Select(_item => _item.AMAMEMailID).Max(_id => (int?)_id) ?? 0) + 1;

                            // All four history fields come from one insert stamp, so the creator
                            // and the change user start out the same.
                            ADBHistorie? _Historie = ADBHistorie.SetHistorieForInsert();

                            pMandantEMailAdresse.AHIErsteller = _Historie.AHIErsteller;
                            pMandantEMailAdresse.AHIErstellDatum = _Historie.AHIErstellDatum;
                            pMandantEMailAdresse.AHIAenderer = _Historie.AHIAenderer;
                            pMandantEMailAdresse.AHIAenderungsDatum = _Historie.AHIAenderungsDatum;
                            _Historie = null;
                            _aomr.Insert<GalneLor.Model.AMAMOMandantEMailAdresse>(pMandantEMailAdresse);
                        }
                        catch (Exception ex)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            throw ex;
                        }
                        finally
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses by flag only: true inserts with a new ID, false updates with the migration flag
        /// left at its default of false.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore? pContextMandantLohn, GalneLor.Model.AMAMOMandantEMailAdresse? pMandantEMailAdresse, bool pNeuModus)
        {
            if (pNeuModus == true)
            {
                Insert(pContextMandantLohn, pMandantEMailAdresse);
            }
            else
            {
                Update(pContextMandantLohn, pMandantEMailAdresse);
            }
        }

        /// <summary>
        /// A null or empty list does nothing. IDs are not assigned here, so every item is inserted
        /// with whatever AMAMEMailID it already has.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore? pContextMandantLohn, List<GalneLor.Model.AMAMOMandantEMailAdresse> pListMandantEMailAdresse)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pListMandantEMailAdresse != null)
                    {
                        if (pListMandantEMailAdresse.Count > 0)
                        {
                            // One stamp is taken for the whole list, so every item gets the same
                            // creator and timestamps.
                            ADBHistorie? _Historie = ADBHistorie.SetHistorieForInsert();

                            foreach (GalneLor.Model.AMAMOMandantEMailAdresse _item in pListMandantEMailAdresse)
                            {
                                _item.AHIErsteller = _Historie.AHIErsteller;
                                _item.AHIErstellDatum = _Historie.AHIErstellDatum;
                                _item.AHIAenderer = _Historie.AHIAenderer;
                                _item.AHIAenderungsDatum = _Historie.AHIAenderungsDatum;
                            }
                            _Historie = null;

                            AOMandantRepositoryCore _aomr = new(pContextMandantLohn);

                            // The items are stamped before this check, so they are changed even
                            // when the table is missing and nothing is inserted.
                            if (_aomr.TableExist<GalneLor.Model.AMAMOMandantEMailAdresse>())
                            {
                                _aomr.InsertList(pListMandantEMailAdresse);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// The returned object is never changed after it is created. Every path returns Count null,
        /// Flag false and an empty message, whether or not a row was deleted.
        /// </summary>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore? pContextMandantLohn, GalneLor.Model.AMAMOMandantEMailAdresse? pMandantEMailAdresse)
        {
            AALStrukTest _StrukTest = new()
            {
                Count = null,
                Flag = false,
                Message = string.Empty,
            };

            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pMandantEMailAdresse != null)
                    {
                        AOMandantRepositoryCore _aomr = new(pContextMandantLohn);

                        // Records with an ID of 0 or less are skipped, so a record that was never
                        // inserted causes no delete call.
                        if (pMandantEMailAdresse.AMAMEMailID > 0)
                        {
                            _aomr.Delete<GalneLor.Model.AMAMOMandantEMailAdresse>(pMandantEMailAdresse);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
            finally
            {
            }
            return _StrukTest;
        }
    }
}
