/*
 * Reads, counts, inserts, updates and deletes employee payout entries in the tenant payroll
 * database through an Entity Framework Core context and a repository wrapper, and builds their
 * display text. Insert numbers each new entry from the employee's current highest payout ID and
 * active sort value, and stamps the creation and change fields from a history helper. Deleting a
 * single entry chooses between removing the row and setting it inactive, depending on whether
 * payroll data or advances still refer to it. GetTextZahlstelleMitarbeiter and the collection
 * overload of Loeschen open their own database access from the global tenant connection string
 * instead of using a caller's context. Most methods log any exception and then rethrow it.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Holds only static methods and keeps no state of its own, so each call works on the context
    /// passed in or on a connection it opens itself.
    /// </summary>
    public class AMADBLOMitarbeiterAuszahlung
    {
        /// <summary>
        /// Überprüfen ob ein FinanzInstitutKonto in der Applikation verwendet wird.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pFinanzInstitutKontoID)
        {
            // Stays 0 when the context is null or the account ID is not positive, so such input
            // reads as "not in use" without a query.
            int _returnValue = 0;

            try
            {
                if (pContextMandantLohn != null && pFinanzInstitutKontoID > 0)
                {
                    // Counts only active payouts of type Bar that point at the given account;
                    // inactive entries and entries of any other payout type referencing the same
                    // account are not counted. The Select before Count does not change the result,
                    // because one row yields one ID.
                    _returnValue = pContextMandantLohn.AMAMOLOMitarbeiterAuszahlung
                                                      .AsNoTracking()
                                                      .Where(w => w.AMAMAAuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Bar
                                                               && w.AMAMAStatusAktiv == true
                                                               && w.AMAFIKID == pFinanzInstitutKontoID)
                                                      .Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID)
                                                      .Count();
                }

                return _returnValue;
            }
            catch (Exception _ex)
            {
                // Fehlermeldung, wenn ein Fehler auftritt.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                // The full base exception is logged first, so the failure is recorded even when
                // the caller handles the rethrown exception itself.
                throw _ex;
            }
        }

        /// <summary>
        /// Überprüfen ob ein Währungscode in der Applikation verwendet wird.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, string pWrgISOCode)
        {
            // Stays 0 when the context is null or the code is null or empty.
            int _returnValue = 0;

            try
            {
                if (pContextMandantLohn != null && string.IsNullOrEmpty(pWrgISOCode) == false)
                {
                    // Unlike the account check, this count includes inactive entries and every
                    // payout type, so any stored payout with the code, for example two old
                    // inactive EUR entries, makes the result non-zero.
                    _returnValue = pContextMandantLohn.AMAMOLOMitarbeiterAuszahlung
                                                      .AsNoTracking()
                                                      .Where(w => w.AMAMAWrgISOCode == pWrgISOCode)
                                                      .Select(_mitarbeiter => _mitarbeiter.AMAMIMitarbeiterID)
                                                      .Count();                    
                }

                return _returnValue;
            }
            catch (Exception _ex)
            {
                // Fehlermeldung, wenn ein Fehler auftritt.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                throw _ex;
            }
        }

        /// <summary>
        /// Lese einen MitarbeiterAuszahlung anhand der ID's aus.
        /// </summary>
        public static AMAMOLOMitarbeiterAuszahlung SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung)
        {
            try
            {
                // With a null context the method returns null, the same as when no row matches.
                if (pContextMandantLohn != null)
                {
                    // Matching uses the pair employee ID and payout ID together, so the argument
                    // only needs those two values set. Its other fields are ignored.
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The loop returns on its first pass, so it yields the first matching row or
                    // falls through to null when there is none.
                    foreach (AMAMOLOMitarbeiterAuszahlung _item in _repository.Select<AMAMOLOMitarbeiterAuszahlung>(one => one.AMAMIMitarbeiterID == pMitarbeiterAuszahlung.AMAMIMitarbeiterID && one.AMAMAAuszahlungsID == pMitarbeiterAuszahlung.AMAMAAuszahlungsID).ToList())
                    {
                        // Display text is filled in before the entry is handed back, which can
                        // open a separate connection for Bar entries that have an account.
                        _item.DisplayText = GetTextZahlstelleMitarbeiter(_item);
                        return _item;
                    }
                }

                return null;
            }
            catch (Exception _ex)
            {
                // Fehlermeldung, wenn ein Fehler auftritt.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                throw _ex;
            }
        }

        /// <summary>
        /// Liest alle aktiven Zahlstellen eines Mitarbeiters aus und füllt eine Liste mit Währungsdaten auf.
        /// 
        /// Falls die Zahlstelle eine Banknoten mit FiKo-Währung ist, dann wird die FiKo-Währung anhand der ID ausgelesen.
        /// </summary>
        /// <remarks>Die Methoden wird zum Holen der aktuellen Tageskurse der Zahlstellewährung verwendet.</remarks>
        public static List<AALStrukKursFW> SelectAllWaehrung(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiter> pListMitarbeiter)
        {
            // Reassigned for each employee, while the currency list below collects results across
            // all employees in the input.
            List<AMAMOLOMitarbeiterAuszahlung> _listZahlstelle = new List<AMAMOLOMitarbeiterAuszahlung>();
            List<AALStrukKursFW> _listWaehrung = new List<AALStrukKursFW>();
            string _wrgISOCode = string.Empty;

            try
            {
                // A null context or a null or empty employee list returns an empty list.
                if (pContextMandantLohn != null && pListMitarbeiter != null && pListMitarbeiter.Count > 0)
                {
                    foreach (AMAMOLOMitarbeiter _itemMitarbeiter in pListMitarbeiter)
                    {
                        // Only active payouts of the employee are read, in sort order, and any
                        // whose own currency code is "CHF" are skipped before their account is
                        // looked at.
                        _listZahlstelle = pContextMandantLohn.AMAMOLOMitarbeiterAuszahlung
                                                             .AsNoTracking()
                                                             .Where(whereClause => whereClause.AMAMIMitarbeiterID == _itemMitarbeiter.AMAMIMitarbeiterID && whereClause.AMAMAStatusAktiv == true && whereClause.AMAMAWrgISOCode != "CHF")
                                                             .OrderBy(orderby => orderby.AMAMASort)
                                                             .ToList();

                        if (_listZahlstelle != null && _listZahlstelle.Count > 0)
                        {                            
                            foreach (AMAMOLOMitarbeiterAuszahlung _itemZahlstelle in _listZahlstelle)
                            {
                                // Reset per payout so that a payout whose account is missing or
                                // uses CHF contributes nothing instead of repeating the previous
                                // currency.
                                _wrgISOCode = string.Empty;

                                // Fall:
                                // FinanzInstitutKonto in MA-Zahlstelle nicht vorhanden.
                                if (_itemZahlstelle.AMAFIKID.HasValue == false)
                                {
                                    // Without an account, the currency stored on the payout itself
                                    // is used.
                                    _wrgISOCode = _itemZahlstelle.AMAMAWrgISOCode;
                                }
                                // Fall:
                                // FinanzInstitutKonto in MA-Zahlstelle vorhanden.
                                else
                                {
                                    // With an account, the account's currency takes precedence
                                    // over the payout's own code, and a second query is made for
                                    // every such payout.
                                    AMAMOLOFinanzInstitutKonto _finanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto { AMAFIKID = _itemZahlstelle.AMAFIKID.GetValueOrDefault() }, null);

                                    // An account ID that no longer resolves leaves the currency
                                    // empty, so that payout is skipped.
                                    if (_finanzInstitutKonto != null)
                                    {
                                        // CHF accounts are left out, matching the CHF filter on
                                        // the payout query, so the result holds only foreign
                                        // currencies.
                                        if (_finanzInstitutKonto.AMAFIKWrgISOCode != "CHF")
                                        {
                                            _wrgISOCode = _finanzInstitutKonto.AMAFIKWrgISOCode;
                                        }
                                    }
                                }

                                // Empty codes come from the skipped cases above and never create
                                // an entry.
                                if (string.IsNullOrEmpty(_wrgISOCode) == false)
                                {
                                    // Each ISO code is added once across all employees. If two
                                    // employees both pay out in EUR, the result holds one EUR
                                    // entry.
                                    if (_listWaehrung.Where(w => w.WrgISOCode == _wrgISOCode).FirstOrDefault() == null)
                                    {
                                        AALStrukKursFW _waehrung = new AALStrukKursFW();
                                        _waehrung.WrgISOCode = _wrgISOCode;
                                        // The rate stays null here, for callers that fetch the
                                        // current daily rate per currency.
                                        _waehrung.Kurs = null;
                                        _waehrung.Validierung = true;

                                        ASYMOWaehrung _myWaehrung = null;

                                        // When the global currency list is loaded it is the only
                                        // source. A code missing from it leaves the description
                                        // unset and does not fall back to the database.
                                        if (AALGlobal.GLListWaehrung != null)
                                        {
                                            _myWaehrung = AALGlobal.GLListWaehrung.FirstOrDefault(f => f.ASYWRISOCode == _wrgISOCode);
                                        }
                                        else
                                        {
                                            // Without the global list, a system database context
                                            // is opened and disposed for each new currency code.
                                            using (AOSystemContextCore _contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                                            {
                                                AOSystemContextCore.CheckDbConnectionOpen(_contextSystem);

                                                // The description is read in the language of the
                                                // current user configuration.
                                                _myWaehrung = ASYDBWaehrung.SelectOne(_contextSystem, new ASYMOWaehrung { ASYWRISOCode = _wrgISOCode }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                            }
                                        }

                                        // If no currency record is found, the entry is still
                                        // added, only without a description.
                                        if (_myWaehrung != null)
                                        {
                                            _waehrung.Bezeichnung = _myWaehrung.ASYWRBezeichnung;
                                        }

                                        _listWaehrung.Add(_waehrung);
                                    }
                                }
                            }
                        }
                    }
                }

                return _listWaehrung;
            }
            catch (Exception _ex)
            {
                // Fehlermeldung, wenn ein Fehler auftritt.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                throw _ex;
            }
        }

        /// <summary>
        /// Alle MitarbeiterAuszahlung auslesen.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterAuszahlung> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // A new collection is returned on every call, so callers never share it.
            ObservableCollection<AMAMOLOMitarbeiterAuszahlung> _returnValue = new ObservableCollection<AMAMOLOMitarbeiterAuszahlung>();
            List<AMAMOLOMitarbeiterAuszahlung> _listDBMitarbeiterAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // If the payout table does not exist, the empty collection is returned instead
                    // of running the query.
                    if (new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOMitarbeiterAuszahlung>())
                    {
                        // All rows of every employee are read untracked. Unlike the per-employee
                        // overload, no display text is filled in here.
                        ObservableCollection<AMAMOLOMitarbeiterAuszahlung> _collDBMitarbeiterAuszahlung = new ObservableCollection<AMAMOLOMitarbeiterAuszahlung>(pContextMandantLohn.AMAMOLOMitarbeiterAuszahlung.AsNoTracking().ToList());

                        _returnValue.Clear();
                        
                        foreach (AMAMOLOMitarbeiterAuszahlung _item in _collDBMitarbeiterAuszahlung)
                        {
                            _returnValue.Add(_item);
                        }
                    }
                }

                return _returnValue;
            }
            catch (Exception _ex)
            {
                // Fehlermeldung, wenn ein Fehler auftritt.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false, "");
                throw _ex;
            }            
        }

        /// <summary>
        /// Liest die Zahlstellen des Mitarbeiters aus.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterAuszahlung> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, bool pNurAktive)
        {
            // Returns an empty collection for a null context. pMitarbeiter is used without a null
            // check, so only its ID has to be set.
            ObservableCollection<AMAMOLOMitarbeiterAuszahlung> _returnValue = new ObservableCollection<AMAMOLOMitarbeiterAuszahlung>();
            List<AMAMOLOMitarbeiterAuszahlung> _listDBMitarbeiterZahlstelle = new List<AMAMOLOMitarbeiterAuszahlung>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // With pNurAktive set, inactive entries are left out. Both branches sort by
                    // the sort field, so the order is the same either way.
                    if (pNurAktive == true)
                    {
                        _listDBMitarbeiterZahlstelle = pContextMandantLohn.AMAMOLOMitarbeiterAuszahlung
                                                                          .AsNoTracking()
                                                                          .Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID && whereClause.AMAMAStatusAktiv == true)
                                                                          .OrderBy(orderby => orderby.AMAMASort)
                                                                          .ToList();
                    }
                    else
                    {
                        _listDBMitarbeiterZahlstelle = pContextMandantLohn.AMAMOLOMitarbeiterAuszahlung
                                                                          .AsNoTracking()
                                                                          .Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID)
                                                                          .OrderBy(orderby => orderby.AMAMASort)
                                                                          .ToList();
                    }
                    
                    // The rows are copied into an intermediate collection, and the loop below adds
                    // each item to the returned one.
                    ObservableCollection<AMAMOLOMitarbeiterAuszahlung> _collDBZahlstelle = new ObservableCollection<AMAMOLOMitarbeiterAuszahlung>(_listDBMitarbeiterZahlstelle);

                    _returnValue.Clear();

                    foreach (AMAMOLOMitarbeiterAuszahlung _item in _collDBZahlstelle)
                    {
                        // Each entry gets its display text, and each Bar entry with an account
                        // opens a separate connection for it, so the cost grows with the number of
                        // such entries.
                        _item.DisplayText = GetTextZahlstelleMitarbeiter( _item);
                        _returnValue.Add(_item);
                    }
                }

                return _returnValue;
            }
            catch (Exception _ex)
            {
                // Fehlermeldung, wenn ein Fehler auftritt.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                throw _ex;
            }
        }

        /// <summary>
        /// Liest den höchsten Wert von AMAMAAuszahlungsID & AMAMIMitarbeiterID aus.
        /// </summary>
        public static int SelectHoechsteAuszahlungID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung)
        {
            // Returns 0 when the context is null or the employee has no payouts, so Insert then
            // assigns 1.
            int _returnValue = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The existence check comes first because Max over an empty integer sequence
                    // raises an exception instead of returning 0.
                    if (pContextMandantLohn.AMAMOLOMitarbeiterAuszahlung.Where(_mitarbeiterAuszahlung => _mitarbeiterAuszahlung.AMAMIMitarbeiterID == pMitarbeiterAuszahlung.AMAMIMitarbeiterID)
                                                                        .Select(_mitarbeiterAuszahlung => _mitarbeiterAuszahlung.AMAMAAuszahlungsID)
                                                                        .Count() > 0)
                    {
                        // Inactive entries count too, so the IDs of deactivated payouts stay
                        // reserved. With IDs 1, 2 and 5 the result is 5, and Insert assigns 6.
                        _returnValue = pContextMandantLohn.AMAMOLOMitarbeiterAuszahlung.Where(_mitarbeiterAuszahlung => _mitarbeiterAuszahlung.AMAMIMitarbeiterID == pMitarbeiterAuszahlung.AMAMIMitarbeiterID)
                                                                                  .Select(_mitarbeiterAuszahlung => _mitarbeiterAuszahlung.AMAMAAuszahlungsID)
                                                                                  .Max();
                    }
                }

                return _returnValue;
            }
            catch (Exception _ex)
            {
                // Fehlermeldung, wenn ein Fehler auftritt.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                throw _ex;
            }
        }

        /// <summary>
        /// Liest den höchsten Wert von AMAMASortID & AMAMIMitarbeiterID aus.
        /// 
        /// Vorgabebedingungen:
        /// 1) AMAMAStatusAktiv muss auf 'true' gesetzt sein.
        /// </summary>
        public static int SelectHoechsteAuszahlungSort(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung)
        {
            // Returns 0 when the context is null or the employee has no active payouts.
            int _returnValue = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Only active entries are considered, unlike SelectHoechsteAuszahlungID, and
                    // the same empty check avoids Max over no rows.
                    if (pContextMandantLohn.AMAMOLOMitarbeiterAuszahlung.Where(_mitarbeiterAuszahlung => _mitarbeiterAuszahlung.AMAMIMitarbeiterID == pMitarbeiterAuszahlung.AMAMIMitarbeiterID && _mitarbeiterAuszahlung.AMAMAStatusAktiv == true)
                                                                        .Select(_mitarbeiterAuszahlung => _mitarbeiterAuszahlung.AMAMASort)
                                                                        .Count() > 0)
                    {
                        // Inactive sort values are ignored. With active sorts 1 and 2 and an
                        // inactive entry at 3, the result is 2, and a new entry gets sort 3 again.
                        _returnValue = pContextMandantLohn.AMAMOLOMitarbeiterAuszahlung.Where(_mitarbeiterAuszahlung => _mitarbeiterAuszahlung.AMAMIMitarbeiterID == pMitarbeiterAuszahlung.AMAMIMitarbeiterID && _mitarbeiterAuszahlung.AMAMAStatusAktiv == true)
                                                                                                .Select(_mitarbeiterAuszahlung => _mitarbeiterAuszahlung.AMAMASort)
                                                                                                .Max();
                    }
                }

                return _returnValue;
            }
            catch (Exception _ex)
            {
                // Fehlermeldung, wenn ein Fehler auftritt.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                throw _ex;
            }
        }

        /// <summary>
        /// Ein neuen MitarbeiterAuszahlung in die SQL-Datenbank einfügen oder einen vorhandenen MitarbeiterAuszahlung in der SQL-Datenbank aktualisieren.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung, bool pNeuModus)
        {
            // A null context does nothing, and the null check on the entry is left to Insert and
            // Update.
            if (pContextMandantLohn != null)
            {
                // pNeuModus alone picks the path. An entry marked new gets a fresh payout ID even
                // if it already carries one.
                if (pNeuModus == true)
                {
                    Insert(pContextMandantLohn, pMitarbeiterAuszahlung);
                }
                else
                {
                    Update(pContextMandantLohn, pMitarbeiterAuszahlung);
                }
            }
        }

        /// <summary>
        /// Einen vorhandenen Mitarbeiterzahlstelle in der SQL-Datenbank aktualisieren.
        /// </summary>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung, bool pAufrufAusMigrationDB = false)
        {
            // Does nothing for a null context or entry, and the later ID check ends silently as
            // well.
            if (pContextMandantLohn != null && pMitarbeiterAuszahlung != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Both parts of the key must be positive, otherwise no update is made and no
                    // error is raised.
                    if (pMitarbeiterAuszahlung.AMAMIMitarbeiterID > 0 && pMitarbeiterAuszahlung.AMAMAAuszahlungsID > 0)
                    {
                        // If the incoming object has no creator, the stored creator and creation
                        // date are copied onto it so the update does not overwrite them with empty
                        // values.
                        if (string.IsNullOrEmpty(pMitarbeiterAuszahlung.AHIErsteller))
                        {
                            // This read runs through the same context and also fills in the
                            // display text of the stored row, which is then dropped.
                            AMAMOLOMitarbeiterAuszahlung _itemRead = SelectOne(pContextMandantLohn, pMitarbeiterAuszahlung);

                            if (_itemRead != null)
                            {
                                pMitarbeiterAuszahlung.AHIErsteller = _itemRead.AHIErsteller;
                                pMitarbeiterAuszahlung.AHIErstellDatum = _itemRead.AHIErstellDatum;

                                _itemRead = null;
                            }
                        }

                        // Calls from a database migration keep the existing change fields instead
                        // of stamping the current user and time.
                        if (pAufrufAusMigrationDB == false)
                        {
                            // A null history result leaves the change fields as they came in.
                            ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();

                            if (_historie != null)
                            {
                                pMitarbeiterAuszahlung.AHIAenderer = _historie.AHIAenderer;
                                pMitarbeiterAuszahlung.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                                _historie = null;
                            }
                        }

                        // The whole object is written, so every field on it, including
                        // AMAMAStatusAktiv, replaces the stored values.
                        _repository.Update(pMitarbeiterAuszahlung);
                    }
                }
                catch (Exception _ex)
                {
                    // Fehlermeldung, wenn ein Fehler auftritt.
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                    throw _ex;
                }
            }
        }

        /// <summary>
        /// MitarbeiterAuszahlung in der SQL-Datenbank aktualisieren.
        /// </summary>
        public static void UpdateList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiterAuszahlung> pListMitarbeiterAuszahlung)
        {
            // A null or empty list, or a null context, does nothing.
            if (pContextMandantLohn != null && pListMitarbeiterAuszahlung != null && pListMitarbeiterAuszahlung.Count > 0)
            {
                try
                {
                    // The history helper is called once for each item, so each item gets its own
                    // change stamp. The creation fields and the key are not checked or set here.
                    foreach (AMAMOLOMitarbeiterAuszahlung _item in pListMitarbeiterAuszahlung)
                    { 
                        ADBHistorie _historie = ADBHistorie.SetHistorieForUpdate();

                        if (_historie != null)
                        {
                            _item.AHIAenderer = _historie.AHIAenderer;
                            _item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                            _historie = null;
                        }
                    }

                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // All items are handed to the repository in one call after the stamping loop.
                    _repository.UpdateList(pListMitarbeiterAuszahlung);
                }
                catch (Exception _ex)
                {
                    // Fehlermeldung, wenn ein Fehler auftritt.
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                    throw _ex;
                }
            }

        }

        /// <summary>
        /// Neuen MitarbeiterAuszahlung in der SQL-Datenbank anlegen.
        /// </summary>
        public static AMAMOLOMitarbeiterAuszahlung Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung)
        {
            // Stays null for a null context or entry, so the caller cannot tell that case apart
            // from a failed insert by the return value alone.
            AMAMOLOMitarbeiterAuszahlung _result = null;

            if (pContextMandantLohn != null && pMitarbeiterAuszahlung != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The new payout ID is one above the employee's highest existing ID. It is set
                    // on the passed object itself, so the caller sees it too.
                    pMitarbeiterAuszahlung.AMAMAAuszahlungsID = AMADBLOMitarbeiterAuszahlung.SelectHoechsteAuszahlungID(pContextMandantLohn, pMitarbeiterAuszahlung) + 1;
                    // The sort value is one above the highest active sort, so a new entry goes to
                    // the end of the active list.
                    pMitarbeiterAuszahlung.AMAMASort = AMADBLOMitarbeiterAuszahlung.SelectHoechsteAuszahlungSort(pContextMandantLohn, pMitarbeiterAuszahlung) + 1;
                    
                    // Insert sets both creation and change fields from one history result. Unlike
                    // Update, it does not check that result for null.
                    ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();
                    pMitarbeiterAuszahlung.AHIErsteller = _historie.AHIErsteller;
                    pMitarbeiterAuszahlung.AHIErstellDatum = _historie.AHIErstellDatum;
                    pMitarbeiterAuszahlung.AHIAenderer = _historie.AHIAenderer;
                    pMitarbeiterAuszahlung.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                    _historie = null;

                    // The repository's return value becomes the method's result.
                    _result = _repository.Insert(pMitarbeiterAuszahlung);
                }
                catch (Exception _ex)
                {
                    // Fehlermeldung, wenn ein Fehler auftritt.
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                    throw _ex;
                }
            }

            return _result;
        }

        /// <summary>
        /// Liste mit neuen MitarbeiterAuszahlung in der SQL-Datenbank anlegen.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiterAuszahlung> pListMitarbeiterAuszahlung, bool pSetHistorieFelder = true)
        {
            // Unlike Insert, this method does not assign payout IDs or sort values, so each item
            // must already carry its key.
            try
            {
                if (pContextMandantLohn != null && pListMitarbeiterAuszahlung != null && pListMitarbeiterAuszahlung.Count > 0)
                {
                    // With pSetHistorieFelder off, the stamps present on the items are kept.
                    if (pSetHistorieFelder == true)
                    {
                        // A single history result is shared by all items, so the whole batch
                        // carries the same creator and time.
                        ADBHistorie _historie = ADBHistorie.SetHistorieForInsert();

                        foreach (AMAMOLOMitarbeiterAuszahlung _item in pListMitarbeiterAuszahlung)
                        {
                            _item.AHIErsteller = _historie.AHIErsteller;
                            _item.AHIErstellDatum = _historie.AHIErstellDatum;
                            _item.AHIAenderer = _historie.AHIAenderer;
                            _item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;

                            // The linked employee and account objects are cleared so that only the
                            // payout rows are handed to the repository and not the objects they
                            // point to. Both branches do this.
                            _item.Mitarbeiter = null;
                            _item.FinanzInstitutKonto = null;
                        }

                        _historie = null;
                    }
                    else
                    {
                        foreach (AMAMOLOMitarbeiterAuszahlung _item in pListMitarbeiterAuszahlung)
                        {
                            _item.Mitarbeiter = null;
                            _item.FinanzInstitutKonto = null;
                        }
                    }

                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // If the table does not exist, the list is silently not inserted.
                    if (_repository.TableExist<AMAMOLOMitarbeiterAuszahlung>() == true)
                    {
                        _repository.InsertList(pListMitarbeiterAuszahlung);
                    }
                }
            }
            catch (Exception _ex)
            {
                // Fehlermeldung, wenn ein Fehler auftritt.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false, "");
                throw _ex;
            }
        }

        /// <summary>
        /// Alle die im Datagrid markierten, vorhandenen MitarbeiterAuszahlung-Datensätze in der SQL-Datenbank löschen.
        /// </summary>
        public static void Loeschen(ObservableCollection<AMAMOLOMitarbeiterAuszahlung> pListMitarbeiterAuszahlung)
        {
            // Works without a passed context. A null collection fails in the loop and takes the
            // log-and-rethrow path.
            try
            {
                foreach (AMAMOLOMitarbeiterAuszahlung _MitarbeiterAuszahlung in pListMitarbeiterAuszahlung)
                {
                    // A repository is opened from the global tenant connection string and disposed
                    // for each item, so every delete runs on its own connection.
                    using (AOMandantRepositoryCore _repositoryMandant = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // Items without a positive employee ID are skipped. The payout ID is not
                        // checked, and no references or status are looked at before deleting.
                        if (_MitarbeiterAuszahlung.AMAMIMitarbeiterID > 0)
                        {
                            _repositoryMandant.Delete(_MitarbeiterAuszahlung);
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                // Fehlermeldung, wenn ein Fehler auftritt.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                throw _ex;
            }
        }

        /// <summary>
        /// Die MitarbeiterAuszahlungen auf Mitarbeiter löschen.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // Does nothing for a null context or employee.
            if (pContextMandantLohn != null && pMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // An employee ID of zero or less skips the delete.
                    if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // Every payout of the employee is deleted, active or not, with no check
                        // for payroll data or advances that refer to it.
                        _repository.DeleteWhere<AMAMOLOMitarbeiterAuszahlung>(one => one.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID);
                    }
                }
                catch (Exception _ex)
                {
                    // Fehlermeldung, wenn ein Fehler auftritt.
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                    throw _ex;
                }
            }
        }

        /// <summary>
        /// Überprüfen, ob der MitarbeiterAuszahlung in der Datenbank gelöscht werden kann.
        /// </summary>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung)
        {
            // Both counters start at 0, so a Vorschuss count that is never queried does not block
            // the delete.
            int _countDBLohnDatenMitarbeiterAuszahlung = 0;
            int _countDBMitarbeiterVorschuss = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterAuszahlung != null)
                {
                    AOMandantRepositoryCore _repository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Prüfung, ob
                    // das Löschen von der MA-Zahlstelle zahlungsrelevant ist.

                    if (pMitarbeiterAuszahlung.AMAMIMitarbeiterID > 0 && pMitarbeiterAuszahlung.AMAMAAuszahlungsID > 0)
                    {
                        // Counts payroll data rows that refer to this exact payout through the
                        // employee and payout ID pair.
                        _countDBLohnDatenMitarbeiterAuszahlung = _repository.Count<AMAMOLOLohndatenMitarbeiterAuszahlung>(one => one.AMAMIMitarbeiterID == pMitarbeiterAuszahlung.AMAMIMitarbeiterID && one.AMAMAAuszahlungsID == pMitarbeiterAuszahlung.AMAMAAuszahlungsID);

                        // The advances are only queried when no payroll data refers to the payout,
                        // since any payroll reference already prevents removal.
                        if (_countDBLohnDatenMitarbeiterAuszahlung == 0)
                        {
                            // Only advances paid to this payout (type Vorschuss) block deletion; advances of other
                            // types referencing this payout ID do not keep the entry alive.
                            _countDBMitarbeiterVorschuss = _repository.Count<AMAMOLOMitarbeiterVorschuss>(one => one.AMAMIMitarbeiterID == pMitarbeiterAuszahlung.AMAMIMitarbeiterID && one.AMAMAAuszahlungsID == pMitarbeiterAuszahlung.AMAMAAuszahlungsID && one.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss);
                        }

                        // The row is removed only when neither count is above zero. For example,
                        // two payroll rows referencing the payout lead to deactivation instead.
                        if (_countDBLohnDatenMitarbeiterAuszahlung == 0 && _countDBMitarbeiterVorschuss == 0)
                        {
                            // The linked objects are cleared before the delete so that only the
                            // payout row itself is passed to the repository.
                            pMitarbeiterAuszahlung.Mitarbeiter = null;
                            pMitarbeiterAuszahlung.FinanzInstitutKonto = null;
                            
                            _repository.Delete(pMitarbeiterAuszahlung);
                        }
                        else
                        {
                            // Referenced payouts are kept and only marked inactive, so the payroll
                            // data and advances still point at an existing row.
                            pMitarbeiterAuszahlung.AMAMAStatusAktiv = false;
                            // The deactivation goes through Update, which also stamps the change
                            // fields and needs both key parts to be positive, already checked
                            // above.
                            AMADBLOMitarbeiterAuszahlung.Update(pContextMandantLohn, pMitarbeiterAuszahlung);
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                // Fehlermeldung, wenn ein Fehler auftritt.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
                throw _ex;
            }
        }


        /// <summary>
        /// Generiert den Zahlstellentext.
        /// </summary>
        public static string GetTextZahlstelleMitarbeiter(AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung)
        {
            // A null entry, or a Bar entry without an account, returns an empty string.
            string _returnValue = string.Empty;

            if (pMitarbeiterAuszahlung != null)
            {
                // =================================================================================================================================================================
                // Zahlstelle.
                if (pMitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Bar)
                {
                    // The text for a Bar entry comes from its account, so without an account ID
                    // nothing is looked up.
                    if (pMitarbeiterAuszahlung.AMAFIKID.HasValue == true)
                    {
                        // A separate context is opened from the global tenant connection string
                        // and disposed for every call, so the method needs no context from the
                        // caller.
                        using (AOMandantLohnContextCore _contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AMAMOLOFinanzInstitutKonto _item = AMADBLOFinanzInstitutKonto.SelectOne(_contextMandantLohn, new AMAMOLOFinanzInstitutKonto { AMAFIKID = pMitarbeiterAuszahlung.AMAFIKID.GetValueOrDefault() }, null);

                            if (_item != null)
                            {
                                // An account label is used as is when it has one. Otherwise the
                                // text is built from two resource strings.
                                if (string.IsNullOrEmpty(_item.AMAFIKKontoBezeichnung) == false)
                                {
                                    _returnValue = _item.AMAFIKKontoBezeichnung;
                                }
                                else
                                {
                                    // A missing account label falls back to the resource texts for
                                    // "in" and the Bar account type, joined by a space.
                                    _returnValue = AOResource.TXT_in + " " + AOResource.COM_FinanzInstitutKontoArt_Bar;
                                }

                                // The account's currency is appended, not the payout's, and an
                                // account ID that no longer resolves leaves the text empty.
                                _returnValue = _returnValue + " - " + _item.AMAFIKWrgISOCode;
                            }
                        }
                    }


                }
                else if (pMitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.SontigesAusland)
                {
                    // Foreign payouts of type SontigesAusland always show account number, bank
                    // name, place and BIC in fixed order, even when a part is empty, followed by
                    // the payout's currency.
                    _returnValue = AOResource.TXT_Konto + " " + pMitarbeiterAuszahlung.AMAMAKontoNr + ", " + pMitarbeiterAuszahlung.AMAMABankName + ", " + pMitarbeiterAuszahlung.AMAMABankLandPlzOrt + " (BIC: " + pMitarbeiterAuszahlung.AMAMASWIFTAdresse + ") - " + pMitarbeiterAuszahlung.AMAMAWrgISOCode;
                }
                else
                {
                    // Every other type is treated as an IBAN payout. For IBAN X, bank name B and
                    // an empty place, the result is the IBAN label, " X, B - " and the currency
                    // code.
                    _returnValue = AOResource.TXT_IBAN + " " + pMitarbeiterAuszahlung.AMAMAIBAN;

                    // Bank name and place are each added only when they are not empty, so no stray
                    // separators appear.
                    if (string.IsNullOrEmpty(pMitarbeiterAuszahlung.AMAMABankName) == false)
                    {
                        _returnValue = _returnValue + ", " + pMitarbeiterAuszahlung.AMAMABankName;
                    }

                    if (string.IsNullOrEmpty(pMitarbeiterAuszahlung.AMAMABankLandPlzOrt) == false)
                    {
                        _returnValue = _returnValue + ", " + pMitarbeiterAuszahlung.AMAMABankLandPlzOrt;
                    }

                    // The payout's own currency code always ends the text for IBAN payouts.
                    _returnValue = _returnValue + " - " + pMitarbeiterAuszahlung.AMAMAWrgISOCode;
                }
            }

            // The text is returned without touching the entry, and callers assign it to
            // DisplayText themselves.
            return _returnValue;
        }
    }
}
