/*
 * Reads and writes the e-mail templates of the mandant database through static methods. Each
 * method takes an existing AOMandantLohnContextCore, except SelectHoechsteID, which opens its own
 * context from the global mandant connection string. The module-filtered SelectAll overloads also
 * fill DisplayTextAbsenderEmailAdresse on each row, taking the text from either the user
 * configuration or the mandant address table. Insert takes the next ID from SelectHoechsteID and
 * stamps all four history fields. Update restores the creator fields from the stored row when they
 * are empty and then stamps the change fields, and SetAbsenderIDToNull and SetReportIDToNull push
 * every row they change back through Update.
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
    /// <summary> eMail-Vorlagen DB-Zugriff. Abk: DBMandantEMailVorlage. </summary>
    public class AMADBMandantEMailVorlage
    {
        /// <summary>
        /// Counts the templates that match both module and template type. Without querying, it
        /// returns 0 when the context is null or either ID is zero or negative, so Count(ctx, 3, 0)
        /// gives 0.
        /// </summary>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, int pModulID, int pVorlagentyp)
        {
            int _anzahl = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    if ((pModulID > 0) && (pVorlagentyp > 0))
                    {
                        // Nicht getrackte Abfrage, da diese in dieser Instanz nicht verändert wird.
                        _anzahl = pContextMandantLohn.AMAMOMandantEMailVorlage.AsNoTracking().Where(whereKlausel => whereKlausel.AMAMEVModulID == pModulID && whereKlausel.AMAMEVVorlagenTyp == pVorlagentyp).Select(_mandantEMailVorlage => _mandantEMailVorlage.AMAMVEVorlageID).Count();
                    }
                }
            }
            catch (Exception _ex)
            {
                // GetBaseException writes the innermost exception's text to the log. The exception
                // is then rethrown, so the caller still sees the failure; every method but
                // InsertOderUpdate follows this pattern.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }

            return _anzahl;
        }

        /// <summary>
        /// Looks the template up by pMandantEMailVorlage.AMAMVEVorlageID alone and ignores the
        /// argument's other fields, so callers can pass a new object that carries only the ID.
        /// Returns the first match, or null when nothing matches or either argument is null.
        /// </summary>
        public static AMAMOMandantEMailVorlage SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOMandantEMailVorlage pMandantEMailVorlage)
        {
            try
            {
                if ((pContextMandantLohn != null) && (pMandantEMailVorlage != null))
                {
                    AOMandantRepositoryCore _db = new AOMandantRepositoryCore(pContextMandantLohn);

                    List<AMAMOMandantEMailVorlage> _listAMandantEMailVorlage = _db.Select<AMAMOMandantEMailVorlage>(one => one.AMAMVEVorlageID == pMandantEMailVorlage.AMAMVEVorlageID).ToList();

                    if (_listAMandantEMailVorlage != null)
                    {
                        // The loop returns on its first element, so it behaves like FirstOrDefault
                        // over the list.
                        foreach (AMAMOMandantEMailVorlage _mandantEMailVorlage in _listAMandantEMailVorlage)
                        {
                            return _mandantEMailVorlage;
                        }
                    }
                }

                return null;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
                throw _ex;
            }
        }

        /// <summary>
        /// Returns every template ordered by module ID, without resolving the sender display text.
        /// The result is an empty collection, never null, when the context is null or the table is
        /// not found. SetAbsenderIDToNull and SetReportIDToNull build their work lists from this
        /// overload.
        /// </summary>
        public static ObservableCollection<AMAMOMandantEMailVorlage> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOMandantEMailVorlage> _collection = new ObservableCollection<AMAMOMandantEMailVorlage>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _db = new AOMandantRepositoryCore(pContextMandantLohn);

                    // When the repository reports that the table is missing, the empty collection
                    // created above is returned.
                    if (_db.TableExist<AMAMOMandantEMailVorlage>())
                    {
                        IOrderedEnumerable<AMAMOMandantEMailVorlage> _listAMandantEMailVorlage = _db.Select<AMAMOMandantEMailVorlage>().OrderBy(orderBy => orderBy.AMAMEVModulID);

                        _collection.Clear();
                        foreach (AMAMOMandantEMailVorlage _mandantEMailVorlage in _listAMandantEMailVorlage)
                        {
                            _collection.Add(_mandantEMailVorlage);
                        }
                    }
                }

                return _collection;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }
        /// <summary>
        /// Returns the templates of one module ordered by template ID, each with
        /// DisplayTextAbsenderEmailAdresse resolved. A module ID of zero or less gives an empty
        /// collection.
        /// </summary>
        public static ObservableCollection<AMAMOMandantEMailVorlage> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pModulID)
        {
            ObservableCollection<AMAMOMandantEMailVorlage> _collection = new ObservableCollection<AMAMOMandantEMailVorlage>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pModulID > 0)
                    {
                        AOMandantRepositoryCore _db = new AOMandantRepositoryCore(pContextMandantLohn);

                        if (_db.TableExist<AMAMOMandantEMailVorlage>())
                        {
                            IOrderedEnumerable<AMAMOMandantEMailVorlage> _listAMandantEMailVorlage = _db.Select<AMAMOMandantEMailVorlage>().Where(w => (w.AMAMEVModulID == pModulID)).OrderBy(orderBy => orderBy.AMAMVEVorlageID);

                            _collection.Clear();
                            foreach (AMAMOMandantEMailVorlage _mandantEMailVorlage in _listAMandantEMailVorlage)
                            {
                                AMAMOMandantEMailVorlage _item = _mandantEMailVorlage;  // Reconnector

                                // The text is reset first, so a row with no sender, a non-positive
                                // sender ID or an unresolved ID shows an empty text rather than a
                                // previously set value.
                                _item.DisplayTextAbsenderEmailAdresse = string.Empty;
                                if (_item.AMAMEVAbsenderID != null)
                                {
                                    if ((int)_item.AMAMEVAbsenderID > 0)
                                    {
                                        // Sender IDs of 10000 or more are looked up in the global
                                        // user configuration list, and smaller ones in the mandant
                                        // e-mail address table. For example, ID 12000 is matched
                                        // against AbsenderEMailAdresseID, while ID 37 is loaded
                                        // through AMADBMandantEMailAdresse.SelectOne.
                                        if (_item.AMAMEVAbsenderID >= 10000)
                                        {
                                            // A null or empty configuration list leaves the text
                                            // empty.
                                            if ((AALGlobal.GLBenutzerKonfigurationen.ListAbsenderEMailAdresse != null) && (AALGlobal.GLBenutzerKonfigurationen.ListAbsenderEMailAdresse.Count > 0))
                                            {
                                                AALStrukBenutzerAbsenderEMailAdressen? _emailAdresse = AALGlobal.GLBenutzerKonfigurationen.ListAbsenderEMailAdresse.Where(w => w.AbsenderEMailAdresseID == _item.AMAMEVAbsenderID).FirstOrDefault();
                                                if (_emailAdresse != null)
                                                {
                                                    _item.DisplayTextAbsenderEmailAdresse = _emailAdresse.EMailAdresse;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // This makes one extra SelectOne call on the same
                                            // context for each template whose sender ID is between
                                            // 1 and 9999.
                                            AMAMOMandantEMailAdresse? _emailAdresse = AMADBMandantEMailAdresse.SelectOne(pContextMandantLohn, new AMAMOMandantEMailAdresse { AMAMEMailID = (int)_item.AMAMEVAbsenderID });
                                            if (_emailAdresse != null)
                                            {
                                                _item.DisplayTextAbsenderEmailAdresse = _emailAdresse.AMAMEEMailAdresse;
                                            }
                                        }
                                    }
                                }

                                _collection.Add(_item);
                            }
                        }
                    }
                }

                return _collection;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }
        /// <summary>
        /// Works like the module overload but also filters on template type. Unlike Count, a
        /// template type of zero or less is not rejected; it simply matches rows stored with that
        /// value.
        /// </summary>
        public static ObservableCollection<AMAMOMandantEMailVorlage> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pModulID, int pVorlagenTyp)
        {
            ObservableCollection<AMAMOMandantEMailVorlage> _collection = new ObservableCollection<AMAMOMandantEMailVorlage>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pModulID > 0)
                    {
                        AOMandantRepositoryCore _db = new AOMandantRepositoryCore(pContextMandantLohn);

                        if (_db.TableExist<AMAMOMandantEMailVorlage>())
                        {
                            IOrderedEnumerable<AMAMOMandantEMailVorlage> _listAMandantEMailVorlage = _db.Select<AMAMOMandantEMailVorlage>().Where(w => ((w.AMAMEVModulID == pModulID) && (w.AMAMEVVorlagenTyp == pVorlagenTyp))).OrderBy(orderBy => orderBy.AMAMVEVorlageID);

                            _collection.Clear();
                            foreach (AMAMOMandantEMailVorlage _mandantEMailVorlage in _listAMandantEMailVorlage)
                            {
                                AMAMOMandantEMailVorlage _item = _mandantEMailVorlage;  // Reconnector

                                _item.DisplayTextAbsenderEmailAdresse = string.Empty;
                                if (_item.AMAMEVAbsenderID != null)
                                {
                                    if ((int)_item.AMAMEVAbsenderID > 0)
                                    {
                                        // The same split at 10000 as in the module-only overload:
                                        // high IDs come from the user configuration, low IDs from
                                        // the mandant address table.
                                        if (_item.AMAMEVAbsenderID >= 10000)
                                        {
                                            if ((AALGlobal.GLBenutzerKonfigurationen.ListAbsenderEMailAdresse != null) && (AALGlobal.GLBenutzerKonfigurationen.ListAbsenderEMailAdresse.Count > 0))
                                            {
                                                AALStrukBenutzerAbsenderEMailAdressen? _emailAdresse = AALGlobal.GLBenutzerKonfigurationen.ListAbsenderEMailAdresse.Where(w => w.AbsenderEMailAdresseID == _item.AMAMEVAbsenderID).FirstOrDefault();
                                                if (_emailAdresse != null)
                                                {
                                                    _item.DisplayTextAbsenderEmailAdresse = _emailAdresse.EMailAdresse;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            AMAMOMandantEMailAdresse? _emailAdresse = AMADBMandantEMailAdresse.SelectOne(pContextMandantLohn, new AMAMOMandantEMailAdresse { AMAMEMailID = (int)_item.AMAMEVAbsenderID });
                                            if (_emailAdresse != null)
                                            {
                                                _item.DisplayTextAbsenderEmailAdresse = _emailAdresse.AMAMEEMailAdresse;
                                            }
                                        }
                                    }
                                }

                                _collection.Add(_item);
                            }
                        }
                    }
                }

                return _collection;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }

        /// <summary>
        /// Returns the largest template ID, or 0 when the table is empty; for example, IDs 4, 9 and
        /// 7 give 9. The method opens and disposes its own context built from
        /// AALGlobal.GLDatenbankMandantConnectionString, so changes still pending in a caller's
        /// context are not seen.
        /// </summary>
        public static int SelectHoechsteID()
        {
            int _ret = 0;

            try
            {
                using AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);

                // The Count check comes first because Max over an empty sequence of non-nullable
                // int throws in EF Core.
                if (_context.AMAMOMandantEMailVorlage.Select(_item => _item.AMAMVEVorlageID).Count() > 0)
                {
                    _ret = _context.AMAMOMandantEMailVorlage.Select(_item => _item.AMAMVEVorlageID).Max();
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
                throw _ex;
            }

            return _ret;
        }

        /// <summary>
        /// Writes the template only when its ID is positive; a null context or template, or an ID
        /// of 0, does nothing. Passing pAufrufAusMigrationDB as true keeps the change fields as the
        /// caller supplied them, instead of stamping the current change history.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOMandantEMailVorlage pMandantEMailVorlage, bool pAufrufAusMigrationDB = false)
        {
            if ((pContextMandantLohn != null) && (pMandantEMailVorlage != null))
            {
                try
                {
                    AOMandantRepositoryCore _db = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pMandantEMailVorlage.AMAMVEVorlageID > 0)
                    {
                        // When the creator is empty, the creator and creation date are copied from
                        // the stored row, so the update does not overwrite them with empty values.
                        // This costs one extra SelectOne lookup.
                        if (string.IsNullOrEmpty(pMandantEMailVorlage.AHIErsteller))
                        {
                            AMAMOMandantEMailVorlage? _db_MandantEMailVorlage = SelectOne(pContextMandantLohn, pMandantEMailVorlage);
                            if (_db_MandantEMailVorlage != null)
                            {
                                pMandantEMailVorlage.AHIErsteller = _db_MandantEMailVorlage.AHIErsteller;
                                pMandantEMailVorlage.AHIErstellDatum = _db_MandantEMailVorlage.AHIErstellDatum;
                                _db_MandantEMailVorlage = null;
                            }
                        }

                        if (!pAufrufAusMigrationDB)
                        {
                            // If SetHistorieForUpdate returns null, the change fields keep
                            // whatever the caller set.
                            ADBHistorie? _historie = ADBHistorie.SetHistorieForUpdate();
                            if (_historie != null)
                            {
                                pMandantEMailVorlage.AHIAenderer = _historie.AHIAenderer;
                                pMandantEMailVorlage.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                                _historie = null;
                            }
                        }

                        // All fields of the passed object, including the restored creator fields,
                        // go to the repository in a single update.
                        _db.Update(pMandantEMailVorlage);
                    }
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
                    throw _ex;
                }
            }
        }

        /// <summary>
        /// Overwrites any ID set by the caller with the highest saved ID plus one, so a highest ID
        /// of 9 gives 10. It then stamps the creator and change fields from a single insert history
        /// before handing the object to the repository.
        /// </summary>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOMandantEMailVorlage pMandantEMailVorlage)
        {
            if ((pContextMandantLohn != null) && (pMandantEMailVorlage != null))
            {
                try
                {
                    AOMandantRepositoryCore _db = new AOMandantRepositoryCore(pContextMandantLohn);

                    pMandantEMailVorlage.AMAMVEVorlageID = SelectHoechsteID() + 1;

                    // The creator and change fields come from the same history object, so a new
                    // row starts with identical creator and changer values.
                    ADBHistorie? _historie = ADBHistorie.SetHistorieForInsert();
                    pMandantEMailVorlage.AHIErsteller = _historie.AHIErsteller;
                    pMandantEMailVorlage.AHIErstellDatum = _historie.AHIErstellDatum;
                    pMandantEMailVorlage.AHIAenderer = _historie.AHIAenderer;
                    pMandantEMailVorlage.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                    _historie = null;

                    _db.Insert(pMandantEMailVorlage);
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
                    throw _ex;
                }
            }
        }

        /// <summary>
        /// When pNeuModus is true, the template is inserted with a freshly assigned ID. When it is
        /// false, Update runs with the migration flag left at false, so the change history is
        /// stamped.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOMandantEMailVorlage pMandantEMailVorlage, bool pNeuModus)
        {
            if (pNeuModus)
            {
                Insert(pContextMandantLohn, pMandantEMailVorlage);
            }
            else
            {
                Update(pContextMandantLohn, pMandantEMailVorlage);
            }
        }

        /// <summary>
        /// Stamps every item with the same insert history and then makes one repository InsertList
        /// call. Unlike Insert, it keeps the IDs on the items as supplied. A null or empty list, or
        /// a null context, does nothing.
        /// </summary>
        public static void InsertList (AOMandantLohnContextCore pContextMandantLohn, List<AMAMOMandantEMailVorlage> pListMandantEMailVorlage)
        {
            try
            {
                if ((pContextMandantLohn != null) && (pListMandantEMailVorlage != null) && (pListMandantEMailVorlage.Count > 0))
                {
                    // A single history is fetched for the whole list, so all items share one
                    // creator and one timestamp.
                    ADBHistorie? _historie = ADBHistorie.SetHistorieForInsert();
                    foreach (AMAMOMandantEMailVorlage _item in pListMandantEMailVorlage)
                    {
                        _item.AHIErsteller = _historie.AHIErsteller;
                        _item.AHIErstellDatum = _historie.AHIErstellDatum;
                        _item.AHIAenderer = _historie.AHIAenderer;
                        _item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                    }
                    _historie = null;

                    AOMandantRepositoryCore _db = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (_db.TableExist<AMAMOMandantEMailAdresse>())
                    {
                        _db.InsertList(pListMandantEMailVorlage);
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }

        /// <summary>
        /// Deletes the given template through the repository when its ID is positive. A null
        /// argument or an ID of 0 deletes nothing.
        /// </summary>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOMandantEMailVorlage pMandantEMailVorlage)
        {
            AALStrukTest _return = new AALStrukTest { Count = null, Flag = false, Message = string.Empty };

            try
            {
                if ((pContextMandantLohn != null) && (pMandantEMailVorlage != null))
                {
                    AOMandantRepositoryCore _db = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pMandantEMailVorlage.AMAMVEVorlageID > 0)
                    {
                        _db.Delete(pMandantEMailVorlage);
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
                throw _ex;
            }

            return _return;
        }

        /// <summary>
        /// Clears the sender reference on every template that uses pAbsenderID and saves each such
        /// template through Update, so the change history is stamped row by row. A sender ID of
        /// zero or less does nothing.
        /// </summary>
        public static void SetAbsenderIDToNull(AOMandantLohnContextCore pContextMandantLohn, int pAbsenderID)
        {
            try
            {
                if ((pContextMandantLohn != null) && (pAbsenderID > 0))
                {
                    // Copies the unfiltered, unresolved collection from the context-only SelectAll
                    // into a List; matching rows are then found in memory rather than by a query.
                    List<AMAMOMandantEMailVorlage> _listDB_MandantEMailVorlage = new(SelectAll(pContextMandantLohn));
                    if (_listDB_MandantEMailVorlage != null)
                    {
                        if (_listDB_MandantEMailVorlage.Count > 0)
                        {
                            foreach (AMAMOMandantEMailVorlage _mandantEMailVorlage in _listDB_MandantEMailVorlage)
                            {
                                if (_mandantEMailVorlage.AMAMEVAbsenderID == pAbsenderID)
                                {
                                    _mandantEMailVorlage.AMAMEVAbsenderID = null;
                                    // Each call to Update also restores empty creator fields from
                                    // the stored row before writing.
                                    Update(pContextMandantLohn, _mandantEMailVorlage);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }
        /// <summary>
        /// Clears the report reference on every template that uses pReportID and saves each such
        /// template through Update. This mirrors SetAbsenderIDToNull, and a report ID of zero or
        /// less does nothing.
        /// </summary>
        public static void SetReportIDToNull(AOMandantLohnContextCore pContextMandantLohn, int pReportID)
        {
            try
            {
                if ((pContextMandantLohn != null) && (pReportID > 0))
                {
                    // Loads all templates of all modules, so every template that references this
                    // report is cleared, whichever module it belongs to.
                    List<AMAMOMandantEMailVorlage> _listDB_MandantEMailVorlage = new(SelectAll(pContextMandantLohn));
                    if (_listDB_MandantEMailVorlage != null)
                    {
                        if (_listDB_MandantEMailVorlage.Count > 0)
                        {
                            foreach (AMAMOMandantEMailVorlage _mandantEMailVorlage in _listDB_MandantEMailVorlage)
                            {
                                if (_mandantEMailVorlage.AMAMEVReportID == pReportID)
                                {
                                    _mandantEMailVorlage.AMAMEVReportID = null;
                                    Update(pContextMandantLohn, _mandantEMailVorlage);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }
    }
}
