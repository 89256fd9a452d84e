/*
 * Provides static database operations for AMAMOLOLohndatenLAVorschuss records in the context
 * passed in. It can look up one record by its six key fields, load all rows or only those under
 * one LohndatenLA record, update or insert a record, insert a list, and delete by three, four or
 * five key fields or by a list. Each method creates its own AOMandantRepositoryCore around the
 * given context, and no state is kept between calls. Before writing, the history fields are
 * stamped from ADBHistorie and the navigation properties are set to null, so only the record
 * itself reaches the repository. Update calls SelectOne to recover creator values,
 * InsertOderUpdate sends a record to Insert or Update, and every failure is logged through
 * AALGlobalLog and then rethrown.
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
    /// This class contains all methods to handle database entities of type 'AMAMOLOLohndatenLAVorschuss'
    /// </summary>
    public class AMADBLOLohndatenLAVorschuss
    {
        #region Select-Method
        /// <summary>
        /// Diese Funktion selektiert einen Datensatz anhand eines übergebenen PrimaryKeys aus der Tabelle: AMAMOLOLohndatenLAVorschuss
        /// </summary>      
        /// <param name="pContextMandantLohn">Übergibt den Context.</param>
        /// <param name="pLohndatenLAVorschuss">Übergibt einen Datensatz vom Typ: 'AMAMOLOLohndatenLAVorschuss' mit den PrimaryKey-Werten.
        /// <br>AMAKJJahr</br>
        /// <br>AMAAPPeriodeID</br>
        /// <br>AMALKLaufNr</br>
        /// <br>AMAMIMitarbeiterID</br>
        /// <br>AMALALohnartNr</br>
        /// <br>AMAMVVorschussID</br>
        /// </param>
        /// <returns>Gibt null oder einen Datensatz vom Typ: 'AMAMOLOLohndatenLAVorschuss' zurück.</returns>
        public static AMAMOLOLohndatenLAVorschuss? SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLAVorschuss pLohndatenLAVorschuss)
        {
            // Any exception from the repository query is logged with the text of its base
            // exception and then thrown again, so the caller still sees the failure.
            try
            {
                // With a null context no query runs and the method falls through to return null.
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lAOMandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The filter compares all six key fields of the passed record. The result is
                    // loaded with ToList, and the loop returns its first element, so the loop
                    // works as a first-or-null lookup. If several rows matched, only the first in
                    // the order the repository returns would come back.
                    foreach (AMAMOLOLohndatenLAVorschuss lLohndatenLAVorschuss in lAOMandantRepositoryCore.Select<AMAMOLOLohndatenLAVorschuss>(one => one.AMAKJJahr == pLohndatenLAVorschuss.AMAKJJahr &&
                        one.AMAAPPeriodeID == pLohndatenLAVorschuss.AMAAPPeriodeID &&
                        one.AMALKLaufNr == pLohndatenLAVorschuss.AMALKLaufNr &&
                        one.AMAMIMitarbeiterID == pLohndatenLAVorschuss.AMAMIMitarbeiterID &&
                        one.AMALALohnartNr == pLohndatenLAVorschuss.AMALALohnartNr &&
                        one.AMAMVVorschussID == pLohndatenLAVorschuss.AMAMVVorschussID).ToList())
                    {
                        return lLohndatenLAVorschuss;
                    }
                }

                // Reached when the context is null or when no row matched the key.
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        #endregion Select-Method

        #region SelectAll-Method
        /// <summary>
        /// Diese Methode liefert alle Datensätze aus der Tabelle: AMAMOLOLohndatenLAVorschuss
        /// </summary>      
        /// <param name="pContextMandantLohn">Übergibt den Context.</param>
        /// <returns>Gibt null oder 'ObservableCollection<AMAMOLOLohndatenLAVorschuss>' zurück.</returns>
        public static ObservableCollection<AMAMOLOLohndatenLAVorschuss> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts with an empty collection, so the caller gets an empty result rather than null
            // when the context is null or the table check fails.
            ObservableCollection<AMAMOLOLohndatenLAVorschuss> lObservableCollectionLohndatenLAVorschuss = new ObservableCollection<AMAMOLOLohndatenLAVorschuss>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lAOMandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Rows are read only when the repository reports that the table exists;
                    // otherwise the empty collection created above is returned.
                    if (lAOMandantRepositoryCore.TableExist<AMAMOLOLohndatenLAVorschuss>() == true)
                    {
                        // AsNoTracking loads the rows without this context tracking them, so
                        // changes made to the returned objects are not picked up unless they are
                        // passed back through Update.
                        lObservableCollectionLohndatenLAVorschuss = new ObservableCollection<AMAMOLOLohndatenLAVorschuss>(pContextMandantLohn.AMAMOLOLohndatenLAVorschuss.AsNoTracking().ToList());
                    }
                }

                return lObservableCollectionLohndatenLAVorschuss;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Diese Methode liefert alle Datensätze aus der Tabelle: AMAMOLOLohndatenLAVorschuss
        /// </summary>      
        /// <param name="pContextMandantLohn">Übergibt den Context.</param>
        /// <param name="pLohndatenLA">Leohndatenmodell</param>
        /// <returns>Gibt null oder 'ObservableCollection<AMAMOLOLohndatenLAVorschuss>' zurück.</returns>
        public static ObservableCollection<AMAMOLOLohndatenLAVorschuss> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLA pLohndatenLA)
        {
            // Uses the same empty default as the overload without a LohndatenLA record, so
            // rejected input gives an empty collection.
            ObservableCollection<AMAMOLOLohndatenLAVorschuss> lObservableCollectionLohndatenLAVorschuss = new ObservableCollection<AMAMOLOLohndatenLAVorschuss>();

            try
            {
                // All five key fields of the LohndatenLA record must be greater than zero. A zero
                // or negative value in any of them, for example AMALALohnartNr = 0, skips the
                // query and returns the empty collection.
                if (pContextMandantLohn != null &&
                   pLohndatenLA != null &&
                   pLohndatenLA.AMAKJJahr > 0 &&
                   pLohndatenLA.AMAAPPeriodeID > 0 &&
                   pLohndatenLA.AMALKLaufNr > 0 &&
                   pLohndatenLA.AMAMIMitarbeiterID > 0 &&
                   pLohndatenLA.AMALALohnartNr > 0)
                {
                    // Filters on five of the six key fields, so it returns every advance link
                    // under one LohndatenLA record, with LohndatenLA and Vorschuss loaded through
                    // Include. The sort by Vorschuss.AMAMVAusRueckZahlungdatum runs in memory
                    // after ToList, and because it is descending, the latest date comes first and
                    // rows without a date come last.
                    foreach (AMAMOLOLohndatenLAVorschuss lLohndatenLAVorschuss in pContextMandantLohn.AMAMOLOLohndatenLAVorschuss.AsNoTracking().Include(l => l.LohndatenLA).Include(v => v.Vorschuss).Where(whereClause => whereClause.AMAKJJahr == pLohndatenLA.AMAKJJahr &&
                        whereClause.AMAAPPeriodeID == pLohndatenLA.AMAAPPeriodeID &&
                        whereClause.AMALKLaufNr == pLohndatenLA.AMALKLaufNr &&
                        whereClause.AMAMIMitarbeiterID == pLohndatenLA.AMAMIMitarbeiterID &&
                        whereClause.AMALALohnartNr == pLohndatenLA.AMALALohnartNr).ToList().OrderByDescending(orderBy => orderBy.Vorschuss.AMAMVAusRueckZahlungdatum))
                    {
                        // DisplayText is set only for the two repayment types. A Vorschuss of any
                        // other type keeps the DisplayText value it had after loading.
                        if (lLohndatenLAVorschuss.Vorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung)// = Rückzahlung
                        {
                            lLohndatenLAVorschuss.DisplayText = AOResource.TXT_Rueckzahlung;
                        }

                        if (lLohndatenLAVorschuss.Vorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.AusserordentlicheRueckzahlung)// = Ausserordentliche Rückzahlung
                        {
                            // GetValueOrDefault turns a missing date into the default DateTime
                            // value, which is then formatted. For a date that has a time part,
                            // Date and the pattern drop the time and give day, month and
                            // four-digit year separated by dots.
                            string lDatumAusserordentlicheRueckzahlung = lLohndatenLAVorschuss.Vorschuss.AMAMVAusRueckZahlungdatum.GetValueOrDefault().Date.ToString("dd.MM.yyyy"); ;
                            // The formatted date is placed into the resource text as its only
                            // format argument.
                            lLohndatenLAVorschuss.DisplayText = string.Format(AOResource.TXT_Ausserordentliche_Rueckzahlung_am, lDatumAusserordentlicheRueckzahlung);
                        }

                        // Every matched row is added, whether or not its DisplayText was set
                        // above.
                        lObservableCollectionLohndatenLAVorschuss.Add(lLohndatenLAVorschuss);
                    }
                }

                return lObservableCollectionLohndatenLAVorschuss;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        #endregion SelectAll-Method

        #region Update-Method
        /// <summary>
        /// Mit dieser Methode können die Werte eines Datensatzes, vom Tabellentyp: 'AMAMOLOLohndatenLAVorschuss verändert werden.
        /// </summary>
        /// <param name="pContextMandantLohn">Übergibt den Context.</param>
        /// <param name="pLohndatenLAVorschuss">Übergibt den zu verändernden Datensatz vom Typ: 'AMAMOLOLohndatenLAVorschuss',
        /// <br>pAufrufAusMigrationDB == false;((pAufrufAusMigrationDB == false,Standard);</br>
        /// <br>pAufrufAusMigrationDB == true</br></param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLAVorschuss pLohndatenLAVorschuss, bool pAufrufAusMigrationDB = false)
        {
            // If the context or the record is null, the method returns without writing and without
            // raising an error.
            if (pContextMandantLohn != null && pLohndatenLAVorschuss != null)
            {
                try
                {
                    AOMandantRepositoryCore lAOMandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All six key fields must be greater than zero. If any of them is zero or
                    // negative, nothing is written and no error is raised.
                    if (pLohndatenLAVorschuss.AMAKJJahr > 0 &&
                        pLohndatenLAVorschuss.AMAAPPeriodeID > 0 &&
                        pLohndatenLAVorschuss.AMALKLaufNr > 0 &&
                        pLohndatenLAVorschuss.AMAMIMitarbeiterID > 0 &&
                        pLohndatenLAVorschuss.AMALALohnartNr > 0 &&
                        pLohndatenLAVorschuss.AMAMVVorschussID > 0)
                    {
                        {
                            /// AMADBLOLohndatenLAVorschuss-Modell aktualisieren den/die Ersteller, Erstellungsdatum
                            if (string.IsNullOrEmpty(pLohndatenLAVorschuss.AHIErsteller) == true)
                            {
                                // When the incoming record has no creator (AHIErsteller null or
                                // empty), the stored row is read by its key and its creator and
                                // creation date are copied over. This way an update from an object
                                // that never carried these values does not overwrite them with
                                // empty ones. If no stored row is found, the fields stay empty.
                                AMAMOLOLohndatenLAVorschuss? lLohndatenLAVorschuss = AMADBLOLohndatenLAVorschuss.SelectOne(pContextMandantLohn, pLohndatenLAVorschuss);

                                if (lLohndatenLAVorschuss != null)
                                {
                                    pLohndatenLAVorschuss.AHIErsteller = lLohndatenLAVorschuss.AHIErsteller;
                                    pLohndatenLAVorschuss.AHIErstellDatum = lLohndatenLAVorschuss.AHIErstellDatum;

                                    lLohndatenLAVorschuss = null;
                                }
                            }


                            // For migration calls, AHIAenderer and AHIAenderungsDatum keep
                            // whatever the record already holds. Normal calls stamp them from
                            // ADBHistorie.SetHistorieForUpdate, and if that returns null the
                            // existing values are kept.
                            if (pAufrufAusMigrationDB == false)
                            {
                                /// AMAMOLOLohndatenLAVorschuss-Modell aktualisieren mit den Werten Änderer, Änderungsdatum aus klasse ADBHistorie
                                ADBHistorie? lADBHistorie = ADBHistorie.SetHistorieForUpdate();

                                if (lADBHistorie != null)
                                {
                                    pLohndatenLAVorschuss.AHIAenderer = lADBHistorie.AHIAenderer;
                                    pLohndatenLAVorschuss.AHIAenderungsDatum = lADBHistorie.AHIAenderungsDatum;

                                    lADBHistorie = null;
                                }
                            }

                            // The four navigation properties are cleared before the repository
                            // call, so only this record is handed to Update and not its related
                            // LohndatenLA, Vorschuss, LohndatenMitarbeiter or LohndatenKopf
                            // objects. This changes the caller's object, which holds null in these
                            // properties afterwards.
                            pLohndatenLAVorschuss.LohndatenLA = null;
                            pLohndatenLAVorschuss.Vorschuss = null;
                            pLohndatenLAVorschuss.LohndatenMitarbeiter = null;
                            pLohndatenLAVorschuss.LohndatenKopf = null;

                            lAOMandantRepositoryCore.Update(pLohndatenLAVorschuss);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }
        #endregion Update-Method

        #region Insert-Method
        /// <summary> 
        /// Mit dieser Methode kann ein Datensatz vom Typ AMAMOLOLohndatenLAVorschuss eingefügt werden.
        /// </summary>
        /// <param name="pContextMandantLohn">Übergibt den Context.</param>
        /// <param name="pLohndatenLAVorschuss">Übergibt den zu speichernden Datensatz vom Typ: 'AMAMOLOLohndatenLAVorschuss'.</param>
        /// <returns>Gibt null oder 'AMAMOLOLohndatenLAVorschuss' zurück</returns>
        public static AMAMOLOLohndatenLAVorschuss? Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLAVorschuss pLohndatenLAVorschuss)
        {
            // Stays null when the guard below rejects the input, so a null return from this method
            // means nothing was inserted.
            AMAMOLOLohndatenLAVorschuss? lInsereDatensatz = null;

            // Requires the same six positive key fields as Update. For example, AMAMVVorschussID =
            // 0 returns null without touching the database.
            if (pContextMandantLohn != null &&
                pLohndatenLAVorschuss != null &&
                pLohndatenLAVorschuss.AMAKJJahr > 0 &&
                pLohndatenLAVorschuss.AMAAPPeriodeID > 0 &&
                pLohndatenLAVorschuss.AMALKLaufNr > 0 &&
                pLohndatenLAVorschuss.AMAMIMitarbeiterID > 0 &&
                pLohndatenLAVorschuss.AMALALohnartNr > 0 &&
                pLohndatenLAVorschuss.AMAMVVorschussID > 0)
            {
                try
                {
                    AOMandantRepositoryCore lAOMandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);

                    // AMAMOLOLohndatenLAVorschuss-Modell aktualisieren mit den Werten Ersteller, Erstellungsdatum, Änderer, Änderungsdatum aus klasse ADBHistorie
                    ADBHistorie lADBHistorie = ADBHistorie.SetHistorieForInsert();
                    // All four history fields are overwritten from
                    // ADBHistorie.SetHistorieForInsert, so any creator or changer values set by
                    // the caller are replaced.
                    pLohndatenLAVorschuss.AHIErsteller = lADBHistorie.AHIErsteller;
                    pLohndatenLAVorschuss.AHIErstellDatum = lADBHistorie.AHIErstellDatum;
                    pLohndatenLAVorschuss.AHIAenderer = lADBHistorie.AHIAenderer;
                    pLohndatenLAVorschuss.AHIAenderungsDatum = lADBHistorie.AHIAenderungsDatum;
                    lADBHistorie = null;

                    // As in Update, the navigation properties are cleared on the caller's object
                    // before the insert.
                    pLohndatenLAVorschuss.LohndatenLA = null;
                    pLohndatenLAVorschuss.Vorschuss = null;
                    pLohndatenLAVorschuss.LohndatenMitarbeiter = null;
                    pLohndatenLAVorschuss.LohndatenKopf = null;

                    // The return value is whatever the repository's Insert gives back.
                    lInsereDatensatz = lAOMandantRepositoryCore.Insert(pLohndatenLAVorschuss);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }

            return lInsereDatensatz;
        }

        /// <summary>
        /// Ein Datensatz vom Typ: AMAMOLOLohndatenLAVorschuss  in die Datenbank speichern.
        /// </summary>
        /// <param name="pContextMandantLohn">Übergibt den Context.</param>
        /// <param name="pListLohndatenLAVorschuss">Liste zu Speichernder Datensätze</param>
        /// <param name ="pSetHistorieFelder">Historiefelder Aktualisieren</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenLAVorschuss> pListLohndatenLAVorschuss, bool pSetHistorieFelder = true)
        {
            try
            {
                // A null context, or a list that is null or empty, leaves the method without doing
                // anything.
                if (pContextMandantLohn != null &&
                    pListLohndatenLAVorschuss != null && pListLohndatenLAVorschuss.Count > 0)
                {
                    // One ADBHistorie value is fetched and shared across the whole list, so every
                    // record in the batch gets the same creator, changer and timestamps.
                    if (pSetHistorieFelder == true)
                    {
                        // AMAMOLOLohndatenLAVorschuss-Modell aktualisieren mit den Werten Ersteller, Erstellungsdatum, Änderer, Änderungsdatum aus klasse ADBHistorie
                        ADBHistorie lADBHistorie = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOLohndatenLAVorschuss lLohndatenLAVorschuss in pListLohndatenLAVorschuss)
                        {
                            // Only LohndatenLA and Vorschuss are cleared here.
                            // LohndatenMitarbeiter and LohndatenKopf stay as they are, unlike in
                            // the single Insert.
                            lLohndatenLAVorschuss.LohndatenLA = null;
                            lLohndatenLAVorschuss.Vorschuss = null;

                            lLohndatenLAVorschuss.AHIErsteller = lADBHistorie.AHIErsteller;
                            lLohndatenLAVorschuss.AHIErstellDatum = lADBHistorie.AHIErstellDatum;
                            lLohndatenLAVorschuss.AHIAenderer = lADBHistorie.AHIAenderer;
                            lLohndatenLAVorschuss.AHIAenderungsDatum = lADBHistorie.AHIAenderungsDatum;
                        }
                        lADBHistorie = null;
                    }
                    else
                    {
                        // When pSetHistorieFelder is false, the history fields are kept exactly as
                        // the caller supplied them, and only the two navigation properties are
                        // cleared.
                        foreach (AMAMOLOLohndatenLAVorschuss lLohndatenLAVorschuss in pListLohndatenLAVorschuss)
                        {
                            lLohndatenLAVorschuss.LohndatenLA = null;
                            lLohndatenLAVorschuss.Vorschuss = null;
                        }
                    }

                    AOMandantRepositoryCore lAOMandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The table check comes after the list items have been changed. If it fails,
                    // the records have still lost their navigation properties and may have new
                    // history fields, but nothing is written.
                    if (lAOMandantRepositoryCore.TableExist<AMAMOLOLohndatenLAVorschuss>() == true)
                    {
                        // The key fields of the list items are not checked here, unlike in the
                        // single Insert.
                        lAOMandantRepositoryCore.InsertList(pListLohndatenLAVorschuss);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }
        #endregion Insert-Method

        #region InsertOrUpdate-Method
        /// <summary>
        /// Die InserOderUpdate-Methode ermittelt, ob die Daten für die Datenbank zu speichern sind oder ein Datenbankeintrag aktualisiert wird.
        /// </summary>
        /// <param name="pContextMandantLohn">Übergibt den Context.</param>
        /// <param name="pLohndatenLAVorschuss">Übergibt den zu speichernden/aktualisierenden Datensatz vom Typ: 'AMAMOLOLohndatenLAVorschuss'.</param>
        /// <param name="pNeuModus">Wenn pNeuModus = true, dann wird ein Datensatz gespeichert
        /// <br>pNeuModus = Insert</br>
        /// <br>pNeuModus = Update</br>
        /// </param>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLAVorschuss pLohndatenLAVorschuss, bool pNeuModus)
        {
            // With a null context nothing happens. A true pNeuModus goes to Insert and a false one
            // to Update, and the record returned by Insert is discarded.
            if (pContextMandantLohn != null)
            {
                if (pNeuModus == true)
                {
                    AMADBLOLohndatenLAVorschuss.Insert(pContextMandantLohn, pLohndatenLAVorschuss);
                }
                else
                {
                    AMADBLOLohndatenLAVorschuss.Update(pContextMandantLohn, pLohndatenLAVorschuss);
                }
            }
        }
        #endregion InsertOrUpdate-Method 

        #region Delete-Methoden

        /// <summary>
        /// Mit diesem Methode können alle Datensätze die durch den übergebenen Primary Key,der aus drei Feldern besteht,
        /// gelöscht werden.
        /// </summary>
        /// <param name="pContextMandantLohn">
        /// Übergibt den Context.
        /// </param>
        /// <param name="pLohndatenKopf"> 
        /// Löscht alle Einträge anhand des Primary keys: 
        /// <br>pLohndatenKopf.AMAKJJahr</br>
        /// <br>pLohndatenKopf.AMAAPPeriodeID</br>
        /// <br>pLohndatenKopf.AMALKLaufNr</br>
        /// </param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            // If the context or the LohndatenKopf record is null, the method does nothing.
            if (pContextMandantLohn != null && pLohndatenKopf != null)
            {
                try
                {
                    AOMandantRepositoryCore lAOMandantRepositoryContext = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Any key value that is zero or negative means nothing is deleted and no error
                    // is raised.
                    if (pLohndatenKopf.AMAKJJahr > 0 && pLohndatenKopf.AMAAPPeriodeID > 0 && pLohndatenKopf.AMALKLaufNr > 0)
                    {
                        // Deletes every row sharing these three key fields, which covers all
                        // AMAMIMitarbeiterID, AMALALohnartNr and AMAMVVorschussID values under
                        // that LohndatenKopf record.
                        lAOMandantRepositoryContext.DeleteWhere<AMAMOLOLohndatenLAVorschuss>(one => one.AMAKJJahr == pLohndatenKopf.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Mit diesem Methode können alle Datensätze die durch den übergebenen Primary Key,der aus vier Feldern besteht,
        /// gelöscht werden.
        /// </summary>
        /// <param name="pContextMandantLohn">
        /// Übergibt den Context.
        /// </param>
        /// <param name="pLohndatenMitarbeiter"> 
        /// Löscht alle Datensätze anhand des Primary keys: 
        /// <br>pLohndatenMitarbeiter.AMAKJJahr</br>
        /// <br>pLohndatenMitarbeiter.AMAAPPeriodeID</br>
        /// <br>pLohndatenMitarbeiter.AMALKLaufNr</br>
        /// <br>pLohndatenMitarbeiter.AMAMIMitarbeiterID</br>
        /// </param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore lAOMandantRepositoryContext = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All four key fields must be greater than zero; otherwise the call silently
                    // deletes nothing.
                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        // Removes the rows of one AMAMIMitarbeiterID within the given AMAKJJahr,
                        // AMAAPPeriodeID and AMALKLaufNr, across all of that employee's Lohnart
                        // and Vorschuss entries.
                        lAOMandantRepositoryContext.DeleteWhere<AMAMOLOLohndatenLAVorschuss>(one => one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Mit diesem Methode können alle Datensätze die durch den übergebenen Primary Key,der aus fünf Feldern besteht,
        /// gelöscht werden.
        /// </summary>
        /// <param name="pContextMandantLohn">
        /// Übergibt den Context.
        /// </param>
        /// <param name="pLohndatenLA"> 
        /// Löscht alle Datensätze anhand des Primary keys: 
        /// <br>pLohndatenLA.AMAKJJahr</br>
        /// <br>pLohndatenLA.AMAAPPeriodeID</br>
        /// <br>pLohndatenLA.AMALKLaufNr</br>
        /// <br>pLohndatenLA.AMAMIMitarbeiterID</br>
        /// <br>pLohndatenLA.AMALALohnartNr</br>
        /// </param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLA pLohndatenLA)
        {
            if (pContextMandantLohn != null && pLohndatenLA != null)
            {
                try
                {
                    AOMandantRepositoryCore lAOMandantRepositoryContext = new AOMandantRepositoryCore(pContextMandantLohn);

                    // All five key fields must be greater than zero; otherwise the call silently
                    // deletes nothing.
                    if (pLohndatenLA.AMAKJJahr > 0 && pLohndatenLA.AMAAPPeriodeID > 0 && pLohndatenLA.AMALKLaufNr > 0 && pLohndatenLA.AMAMIMitarbeiterID > 0 && pLohndatenLA.AMALALohnartNr > 0)
                    {
                        // Removes every advance link of one LohndatenLA record. This is the same
                        // set of rows that SelectAll returns for that record.
                        lAOMandantRepositoryContext.DeleteWhere<AMAMOLOLohndatenLAVorschuss>(one => one.AMAKJJahr == pLohndatenLA.AMAKJJahr && one.AMAAPPeriodeID == pLohndatenLA.AMAAPPeriodeID && one.AMALKLaufNr == pLohndatenLA.AMALKLaufNr && one.AMAMIMitarbeiterID == pLohndatenLA.AMAMIMitarbeiterID && one.AMALALohnartNr == pLohndatenLA.AMALALohnartNr);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Löscht ein Datensatz anhand des Datensatzes vom Typ: AMAMOLOLohndatenLAVorschuss
        /// </summary>  
        /// <param name="pContextMandantLohn">Übergibt den Context.</param>
        /// <param name="pListLohndatenLAVorschuss">übergibt ein Datensatz vom Typ: AMAMOLOLohndatenLAVorschuss</param>

        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenLAVorschuss> pListLohndatenLAVorschuss)
        {
            try
            {
                // Only the context is checked; the list is used as given.
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lAOMandantRepositoryContext = new AOMandantRepositoryCore(pContextMandantLohn);


                    foreach (AMAMOLOLohndatenLAVorschuss lAMAMOLOLohndatenLAVorschuss in pListLohndatenLAVorschuss)
                    { 
                        // The navigation properties are cleared on each item before its Delete, so
                        // only the record itself is passed on. The items are deleted one at a
                        // time, each through its own repository call.
                        lAMAMOLOLohndatenLAVorschuss.LohndatenLA = null;
                        lAMAMOLOLohndatenLAVorschuss.Vorschuss = null;

                        lAOMandantRepositoryContext.Delete(lAMAMOLOLohndatenLAVorschuss);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with false as the third argument, as in SelectAll without a LohndatenLA
                // record and in InsertList, while the other methods pass true.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        #endregion Löschen

    }
}
