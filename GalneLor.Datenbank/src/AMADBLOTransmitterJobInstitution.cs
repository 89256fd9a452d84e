/*
 * Reads and writes transmitter job institution rows in the client payroll database context. A row
 * is keyed by year, job ID and institution ID, and can also be looked up by insurance ID, by
 * canton with insurance type, or by the statistics insurance type. Each method builds an
 * AOMandantRepositoryCore on the context it is given, so every call uses that caller's context. On
 * any exception, each method logs the base exception through AALGlobalLog and rethrows it. Insert
 * takes its institution ID from SelectHoechsteMID, and Update uses the key-based SelectOne to keep
 * the stored creator fields.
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
    /// <summary>
    /// Only static methods and no fields, so nothing is shared between calls except the context the
    /// caller passes in.
    /// </summary>
    public class AMADBLOTransmitterJobInstitution
    {
        /// <summary>
        /// Eine Institution eines Meldeinstitut-Kopf laden, der anhand des PK's gefunden wird
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohn Datenbank-Context</param>
        /// <param name="pTransmitterJobInstitution">AMAMOLOTransmitterJobInstitution</param>
        /// <returns></returns>
        public static AMAMOLOTransmitterJobInstitution SelectOne(
            AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            // A null context skips the query and returns null; a query failure is logged and
            // rethrown.
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _LocalAORepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Matches on the full key of year, job ID and institution ID, so at most one
                    // row is expected; the loop returns the first row it finds.
                    foreach (AMAMOLOTransmitterJobInstitution _transmitterJobInstitution in _LocalAORepository.Select<AMAMOLOTransmitterJobInstitution>(
                        _one => _one.AMAKJJahr == pTransmitterJobInstitution.AMAKJJahr
                            && _one.AMATKJobID == pTransmitterJobInstitution.AMATKJobID
                            && _one.AMATIJobInstitutionID == pTransmitterJobInstitution.AMATIJobInstitutionID)
                               .ToList())
                    {
                        return _transmitterJobInstitution;
                    }
                }

                // Reached when the context is null or no row has that key.
                return null;
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception, which for database errors is
                // usually the provider message rather than a wrapper.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Eine Institution eines Meldeinstitut laden, der auf eine bestimmte Versicherungs-ID gesetzt ist
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohn Datenbank-Context</param>
        /// <param name="pKalenderjahr">Kalenderjahr</param>
        /// <param name="pJobID">Versendungsart des Meldeinstituts-Header</param>
        /// <param name="pVersicherungsID">VersicherungsID, die dem Meldeinstitut zugeodnet werden soll</param>
        /// <returns>AMAMOLOTransmitterJobInstitution</returns>
        public static AMAMOLOTransmitterJobInstitution SelectOne(
            AOMandantLohnContextCore pContextMandantLohn, Int32 pKalenderjahr, Int32 pJobID, Int32 pVersicherungsID)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    // A zero or negative year, job ID or insurance ID never matches a stored row,
                    // so the method returns null without querying.
                    if (pKalenderjahr > 0 && pJobID > 0 && pVersicherungsID > 0)
                    {
                        AOMandantRepositoryCore _LocalAORepository = new AOMandantRepositoryCore(pContextMandantLohn);

                        // Selects by insurance ID inside one year and job; if several rows share
                        // that insurance, the first one returned by the query wins.
                        foreach (AMAMOLOTransmitterJobInstitution _transmitterJobInstitution in _LocalAORepository.Select<AMAMOLOTransmitterJobInstitution>(
                            _one => _one.AMAKJJahr == pKalenderjahr
                                && _one.AMATKJobID == pJobID
                                && _one.AMAVEVersicherungID == pVersicherungsID)
                                   .ToList())
                        {
                            return _transmitterJobInstitution;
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
        }

        /// <summary>
        /// Eine Institution eines Meldeinstitut laden, der auf eine bestimmte Versicherungs-ID gesetzt ist
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohn Datenbank-Context</param>
        /// <param name="pKalenderjahr">Kalenderjahr</param>
        /// <param name="pJobID">Versendungsart des Meldeinstituts-Header</param>
        /// <param name="pKantonCD">Kanton, der dem Meldeinstitut zugeodnet werden soll</param>
        /// <returns>AMAMOLOTransmitterJobInstitution</returns>
        public static AMAMOLOTransmitterJobInstitution SelectOne(
            AOMandantLohnContextCore pContextMandantLohn, Int32 pKalenderjahr, Int32 pJobID, String pKantonCD, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsart)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    // A null or empty canton code returns null without querying, because a canton
                    // lookup without a canton has no meaning here.
                    if (pKalenderjahr > 0 && pJobID > 0 && !String.IsNullOrEmpty(pKantonCD))
                    {
                        AOMandantRepositoryCore _LocalAORepository = new AOMandantRepositoryCore(pContextMandantLohn);

                        // The insurance type is compared as its Int32 value, because the column
                        // stores the enum's underlying number rather than the enum itself.
                        foreach (AMAMOLOTransmitterJobInstitution _transmitterJobInstitution in _LocalAORepository.Select<AMAMOLOTransmitterJobInstitution>(
                            _one => _one.AMAKJJahr == pKalenderjahr
                                && _one.AMATKJobID == pJobID
                                && _one.AMATIKanton == pKantonCD
                                && _one.AMATIVersicherungsArt == (Int32)pVersicherungsart))
                        {
                            return _transmitterJobInstitution;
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
        }

        /// <summary>
        /// Eine Institution eines Meldeinstitutes für die Bundesverwaltung laden
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohn Datenbank-Context</param>
        /// <param name="pKalenderjahr">Kalenderjahr</param>
        /// <param name="pJobID">Versendungsart des Meldeinstituts-Header</param>
        /// <returns>AMAMOLOTransmitterJobInstitution</returns>
        public static AMAMOLOTransmitterJobInstitution SelectOneBundesamtStatistik(
            AOMandantLohnContextCore pContextMandantLohn, Int32 pKalenderjahr, Int32 pJobID)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pKalenderjahr > 0 && pJobID > 0)
                    {
                        AOMandantRepositoryCore _LocalAORepository = new AOMandantRepositoryCore(pContextMandantLohn);

                        // No canton or insurance ID is used: within a year and job, the row whose
                        // insurance type equals STATISTIC is taken as the federal statistics
                        // institution.
                        foreach (AMAMOLOTransmitterJobInstitution _transmitterJobInstitution in _LocalAORepository.Select<AMAMOLOTransmitterJobInstitution>(
                            _one => _one.AMAKJJahr == pKalenderjahr
                                && _one.AMATKJobID == pJobID
                                && _one.AMATIVersicherungsArt == (Int32)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.STATISTIC))
                        {
                            return _transmitterJobInstitution;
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
        }

        /// <summary>
        /// Alle Institutionen eines Meldeinstitut-Kopf laden
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohn Datenbank-Context</param>
        /// <returns>AMAMOLOTransmitterJobInstitution</returns>
        public static ObservableCollection<AMAMOLOTransmitterJobInstitution> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts as an empty collection, so callers get an empty list rather than null when
            // the context is null or the table is missing.
            ObservableCollection<AMAMOLOTransmitterJobInstitution> _LocalObservableCollection = new ObservableCollection<AMAMOLOTransmitterJobInstitution>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _LocalAORepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Checking that the table exists first avoids a query error on a database
                    // where this table has not been created.
                    if (_LocalAORepository.TableExist<AMAMOLOTransmitterJobInstitution>() == true)
                    {
                        // AsNoTracking returns entities that the context does not watch, so
                        // changes to them are saved only through an explicit call such as Update.
                        _LocalObservableCollection = new ObservableCollection<AMAMOLOTransmitterJobInstitution>(
                            pContextMandantLohn.AMAMOLOTransmitterJobInstitution.AsNoTracking().ToList());
                    }
                }

                return _LocalObservableCollection;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Alle Einträge aus der Tabelle 'AMATIJobInstitution' mit den jeweils dazugehörigen Versicherungsanstalten laden.
        /// Alle Daten einer Versicherungsanstalt erhält man mit Aufruf an: AJobInstitution.Versicherung.Tabelle_involviert.Property
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohn Datenbank-Context</param>
        /// <param name="pTransmitterJobKopf">AMAMOLOTransmitterJobKopf mit Keys</param>
        /// <returns>ObservableCollection<AMAMOLOTransmitterJobInstitution></returns>
        public static ObservableCollection<AMAMOLOTransmitterJobInstitution> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf)
        {
            // Stays empty when the context or the header is null.
            ObservableCollection<AMAMOLOTransmitterJobInstitution> _LocalObservableCollection = new ObservableCollection<AMAMOLOTransmitterJobInstitution>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _LocalAORepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pTransmitterJobKopf != null)
                    {
                        // Filters on the header's year and job ID, so the result holds only the
                        // institutions of that one transmitter job.
                        List<AMAMOLOTransmitterJobInstitution> _ListTransmitterJobInstitution = _LocalAORepository.Select<AMAMOLOTransmitterJobInstitution>().Where(w => w.AMAKJJahr == pTransmitterJobKopf.AMAKJJahr && w.AMATKJobID == pTransmitterJobKopf.AMATKJobID).ToList();
                        _LocalObservableCollection.Clear();

                        foreach (AMAMOLOTransmitterJobInstitution _transmitterJobInstitution in _ListTransmitterJobInstitution)
                        {
                            // A null or non-positive insurance ID means the row has no insurance
                            // to load.
                            if (_transmitterJobInstitution.AMAVEVersicherungID != null && _transmitterJobInstitution.AMAVEVersicherungID > 0)
                            {
                                // Loads one insurance per row, keyed by the row's own year and
                                // insurance ID. For example, a row with year Y and insurance ID 12
                                // gets the insurance for (Y, 12). The cast to Int32 is safe here
                                // because the check above rules out null.
                                _transmitterJobInstitution.Versicherung = AMADBLOVersicherung.SelectOneEinfach(pContextMandantLohn,
                                    new AMAMOLOVersicherung() { AMAKJJahr = _transmitterJobInstitution.AMAKJJahr, AMAVEVersicherungID = (Int32)_transmitterJobInstitution.AMAVEVersicherungID });
                            }
                            else // eine Meldung an das Statistikamt ... Bundesverwaltung ... brauch keine Versicherung
                            {
                                // Cleared explicitly, so a stale Versicherung left from an earlier
                                // use of the same entity does not remain.
                                _transmitterJobInstitution.Versicherung = null;
                            }

                            // Der Kopf bleibt an der Institution (die Resultatsabfrage wählt die ELM-Version nach ihm).
                            _transmitterJobInstitution.JobHeader = pTransmitterJobKopf;

                            // Rows keep the order in which the query returned them.
                            _LocalObservableCollection.Add(_transmitterJobInstitution);
                        }
                    }
                }

                return _LocalObservableCollection;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// höchste MID aus der Istabelle lesen
        /// </summary>
        /// <returns>Integer</returns>
        public static Int32 SelectHoechsteMID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            // Stays 0 when the context is null or the job has no institutions yet, so Insert then
            // starts numbering at 1.
            int _LocalHighestMID = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The Count check must come first: Max over an empty sequence of non-nullable
                    // Int32 throws InvalidOperationException instead of returning 0.
                    if (pContextMandantLohn.AMAMOLOTransmitterJobInstitution
                        .Where(_transmitterJobInstitution => _transmitterJobInstitution.AMAKJJahr == pTransmitterJobInstitution.AMAKJJahr
                            && _transmitterJobInstitution.AMATKJobID == pTransmitterJobInstitution.AMATKJobID)
                        .Select(_transmitterJobInstitution => _transmitterJobInstitution.AMATIJobInstitutionID).Count() > 0)
                    {
                        // Takes the maximum institution ID within one year and job, so numbering
                        // restarts for each job. For example, existing IDs 1, 2 and 5 give 5, and
                        // Insert assigns 6.
                        _LocalHighestMID =
                            pContextMandantLohn.AMAMOLOTransmitterJobInstitution
                            .Where(_transmitterJobInstitution => _transmitterJobInstitution.AMAKJJahr == pTransmitterJobInstitution.AMAKJJahr
                                && _transmitterJobInstitution.AMATKJobID == pTransmitterJobInstitution.AMATKJobID)
                            .Select(_transmitterJobInstitution => _transmitterJobInstitution.AMATIJobInstitutionID).Max();
                    }
                }

                return _LocalHighestMID;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// einen neuen Meldeinstitut-Kopf einfügen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohn Datenbank-Context</param>
        /// <param name="pTransmitterJobInstitution">AMAMOLOTransmitterJobInstitution</param>
        /// <returns>AMAMOLOTransmitterJobInstitution</returns>
        public static AMAMOLOTransmitterJobInstitution Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            // Stays null when the context or the entity is null; in that case nothing is inserted
            // and nothing is logged.
            AMAMOLOTransmitterJobInstitution _LocalResult = null;

            if (pContextMandantLohn != null && pTransmitterJobInstitution != null)
            {
                try
                {
                    AOMandantRepositoryCore _LocalAORepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Overwrites any ID the caller set with the highest ID for this year and job
                    // plus one. The ID is computed with a separate query just before the insert.
                    pTransmitterJobInstitution.AMATIJobInstitutionID = SelectHoechsteMID(pContextMandantLohn, pTransmitterJobInstitution) + 1;

                    // Both error texts are passed through AALGlobal.TextAbschneiden with the limit
                    // 250 before they are stored.
                    pTransmitterJobInstitution.AMATIFehlermeldung = AALGlobal.TextAbschneiden(pTransmitterJobInstitution.AMATIFehlermeldung, 250);
                    pTransmitterJobInstitution.AMATIFehlermeldungDetail = AALGlobal.TextAbschneiden(pTransmitterJobInstitution.AMATIFehlermeldungDetail, 250);

                    // All four history fields come from one insert snapshot, so a new row starts
                    // with the same creator and modifier values.
                    ADBHistorie _LocalHistorie = ADBHistorie.SetHistorieForInsert();
                    pTransmitterJobInstitution.AHIErsteller = _LocalHistorie.AHIErsteller;
                    pTransmitterJobInstitution.AHIErstellDatum = _LocalHistorie.AHIErstellDatum;
                    pTransmitterJobInstitution.AHIAenderer = _LocalHistorie.AHIAenderer;
                    pTransmitterJobInstitution.AHIAenderungsDatum = _LocalHistorie.AHIAenderungsDatum;
                    _LocalHistorie = null;

                    // The result is whatever the repository insert returns for the prepared
                    // entity.
                    _LocalResult = _LocalAORepository.Insert<AMAMOLOTransmitterJobInstitution>(pTransmitterJobInstitution);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }

            // Any exception has already been logged and rethrown in the catch block, so this line
            // runs only on success or when an input was null.
            return _LocalResult;
        }

        /// <summary>
        /// neue Meldeinstitut-Kopf-Datensätze werden per Liste in die Datenbank gespeichert
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohn Datenbank-Context</param>
        /// <param name="pList">List<AMAMOLOTransmitterJobInstitution></param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOTransmitterJobInstitution> pList, Boolean pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    // A null or empty list does nothing; unlike Insert, this method assigns no
                    // institution IDs, so each item keeps the ID it already carries.
                    if (pList != null && pList.Count > 0)
                    {
                        // With pSetHistorieFelder false, the history values already on the items
                        // are stored unchanged.
                        if (pSetHistorieFelder == true)
                        {
                            // One snapshot is used for the whole list, so every item gets the same
                            // creator, modifier and timestamps.
                            ADBHistorie _LocalHistorie = ADBHistorie.SetHistorieForInsert();
                            foreach (AMAMOLOTransmitterJobInstitution _transmitterJobInstitution in pList)
                            {
                                _transmitterJobInstitution.AHIErsteller = _LocalHistorie.AHIErsteller;
                                _transmitterJobInstitution.AHIErstellDatum = _LocalHistorie.AHIErstellDatum;
                                _transmitterJobInstitution.AHIAenderer = _LocalHistorie.AHIAenderer;
                                _transmitterJobInstitution.AHIAenderungsDatum = _LocalHistorie.AHIAenderungsDatum;
                            }
                            _LocalHistorie = null;
                        }

                        AOMandantRepositoryCore _LocalAORepository = new AOMandantRepositoryCore(pContextMandantLohn);
                        // If the table does not exist, the list is silently not inserted, even
                        // though the history fields may already have been changed on the items.
                        if (_LocalAORepository.TableExist<AMAMOLOTransmitterJobInstitution>() == true)
                        {
                            _LocalAORepository.InsertList<AMAMOLOTransmitterJobInstitution>(pList);
                        }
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
        /// einen vorhandenen Meldeinstitut-Kopf ändern
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohn Datenbank-Context</param>
        /// <param name="pTransmitterJobInstitution">AMAMOLOTransmitterJobInstitution</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution, Boolean pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pTransmitterJobInstitution != null)
            {
                try
                {
                    AOMandantRepositoryCore _LocalAORepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All three key parts must be positive; otherwise the method returns without
                    // updating and without logging.
                    if (pTransmitterJobInstitution.AMAKJJahr > 0 && pTransmitterJobInstitution.AMATKJobID > 0 && pTransmitterJobInstitution.AMATIJobInstitutionID > 0)
                    {
                        // A caller that lost the creator fields, for example from a freshly built
                        // object, gets them back from the stored row, so the update does not blank
                        // them.
                        if (String.IsNullOrEmpty(pTransmitterJobInstitution.AHIErsteller) == true)
                        {
                            // Uses the key-based SelectOne overload. If no stored row exists, the
                            // creator fields stay empty.
                            AMAMOLOTransmitterJobInstitution _TransmitterJobInstitution = SelectOne(pContextMandantLohn, pTransmitterJobInstitution);
                            if (_TransmitterJobInstitution != null)
                            {
                                pTransmitterJobInstitution.AHIErsteller = _TransmitterJobInstitution.AHIErsteller;
                                pTransmitterJobInstitution.AHIErstellDatum = _TransmitterJobInstitution.AHIErstellDatum;
                                _TransmitterJobInstitution = null;
                            }
                        }

                        // A call from database migration keeps the incoming modifier and
                        // modification date instead of stamping the current ones.
                        if (pAufrufAusMigrationDB == false)
                        {
                            ADBHistorie _LocalHistorie = ADBHistorie.SetHistorieForUpdate();
                            // If SetHistorieForUpdate returns null, the modifier fields stay as
                            // the caller supplied them.
                            if (_LocalHistorie != null)
                            {
                                pTransmitterJobInstitution.AHIAenderer = _LocalHistorie.AHIAenderer;
                                pTransmitterJobInstitution.AHIAenderungsDatum = _LocalHistorie.AHIAenderungsDatum;
                                _LocalHistorie = null;
                            }
                        }

                        // Clone auf pTransmitterJobInstitution erstellen...
                        AMAMOLOTransmitterJobInstitution _LocalTransmitterJobInstitution = pTransmitterJobInstitution.DeepClone<AMAMOLOTransmitterJobInstitution>();

                        // Zuerst die involvierten Tabellen entfernen...
                        pTransmitterJobInstitution.Versicherung = null;
                        // Versicherung and JobHeader are both removed before the update, so the
                        // repository receives only this row and not its related objects.
                        pTransmitterJobInstitution.JobHeader = null;

                        // The update runs on the caller's own instance, so the history values set
                        // above end up in the database.
                        _LocalAORepository.Update<AMAMOLOTransmitterJobInstitution>(pTransmitterJobInstitution);

                        // involvierten Tabellen wieder setzen...
                        pTransmitterJobInstitution.Versicherung = _LocalTransmitterJobInstitution.Versicherung;
                        // The related objects are restored from the clone taken before, so the
                        // caller's instance still has its insurance and header after the update.
                        pTransmitterJobInstitution.JobHeader = _LocalTransmitterJobInstitution.JobHeader;
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }
    }
}
