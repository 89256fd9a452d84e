/*
 * Reads and writes AMAMOLOLohndatenLAKind rows through the AOMandantLohnContextCore that the
 * caller passes in. Reads query the context's AMAMOLOLohndatenLAKind set directly with
 * AsNoTracking. Writes and deletes go through a new AOMandantRepositoryCore built on that context.
 * Inserts and updates take the history fields from ADBHistorie and clear the navigation properties
 * before the row reaches the repository. Update relies on SelectOne to get the creator fields back
 * from the stored row. Every method except InsertOderUpdate logs the innermost exception through
 * AALGlobalLog and rethrows it.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Datenbankklasse für die Tabelle <see cref="AMAMOLOLohndatenLAKind"/>
    /// </summary>
    public class AMADBLOLohndatenLAKind
    {

        /// <summary>
        /// Selektiert den <see cref="AMAMOLOLohndatenLAKind"/> Datensatz anhand des übergebenen
        /// <see cref="AMAMOLOLohndatenLAKind"/> Arguments
        /// </summary>
        /// <param name="pContextMandantLohn">Übergebener <see cref="AOMandantLohnContextCore"/></param>
        /// <param name="pLohndatenLAKind">Übergebener <see cref="AMAMOLOLohndatenLAKind"/></param>
        public static AMAMOLOLohndatenLAKind SelectOne(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOLohndatenLAKind pLohndatenLAKind)
        {
            try
            {
                // A null context returns null without querying anything.
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore Repostitory =
                        new AOMandantRepositoryCore(pContextMandantLohn);

                    // The predicate compares all six fields AMAKJJahr, AMAAPPeriodeID,
                    // AMALKLaufNr, AMAMIMitarbeiterID, AMALALohnartNr and AMAMKKindID with the
                    // argument. ToList loads every match, and the loop returns the first element
                    // of that list. If several rows match, only the first one is returned.
                    foreach (AMAMOLOLohndatenLAKind one in Repostitory
                        .Select<AMAMOLOLohndatenLAKind>(one =>
                        one.AMAKJJahr == pLohndatenLAKind.AMAKJJahr
                        && one.AMAAPPeriodeID == pLohndatenLAKind.AMAAPPeriodeID
                        && one.AMALKLaufNr == pLohndatenLAKind.AMALKLaufNr
                        && one.AMAMIMitarbeiterID == pLohndatenLAKind.AMAMIMitarbeiterID
                        && one.AMALALohnartNr == pLohndatenLAKind.AMALALohnartNr
                        && one.AMAMKKindID == pLohndatenLAKind.AMAMKKindID).ToList())
                    {
                        return one;
                    }
                }

                // Reached when the context is null or no stored row matches the six fields.
                return null;
            }
            catch (Exception e)
            {
                // The base exception text is logged before the rethrow, so the failure shows up in
                // the log and the caller still receives it.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                throw e;
            }
        }

        /// <summary>
        /// Selektiert alle <see cref="AMAMOLOLohndatenLAKind"/> Datensätze aus dem kompletten Bestand
        /// </summary>
        /// <returns>Ein <see cref="ObservableCollection{AMAMOLOLohndatenLAKind}"/></returns>
        public static ObservableCollection<AMAMOLOLohndatenLAKind> SelectAll(AOMandantLohnContextCore
              pContextMandantLohn)
        {
            // The collection starts empty, so a null context or a missing table gives an empty
            // collection rather than null.
            ObservableCollection<AMAMOLOLohndatenLAKind> ListAMAMOLOLohndatenLAKind =
                new ObservableCollection<AMAMOLOLohndatenLAKind>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // A second repository is opened on
                    // AALGlobal.GLDatenbankMandantConnectionString only to check that the table
                    // exists. The rows themselves are read from pContextMandantLohn. The using
                    // block disposes this helper repository once the check and the load are done.
                    using (AOMandantRepositoryCore RepositoryHelp =
                        new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        //weil Sqlite kein Schema hat, Only Table "main"
                        if (RepositoryHelp.TableExist<AMAMOLOLohndatenLAKind>())
                        {
                            // The whole table is loaded without tracking, so changes made later to
                            // the returned objects are not seen by the context.
                            ListAMAMOLOLohndatenLAKind = new
                                ObservableCollection<AMAMOLOLohndatenLAKind>(pContextMandantLohn.AMAMOLOLohndatenLAKind
                                .AsNoTracking().ToList());
                        }
                    }
                }

                return ListAMAMOLOLohndatenLAKind;
            }
            catch (Exception e)
            {
                // The error is logged and rethrown; the empty collection is not returned in that
                // case.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }

        /// <summary>
        /// Selektiert alle <see cref="AMAMOLOLohndatenLAKind"/> Datensätze anhand des übergebenen
        /// <see cref="AMAMOLOLohndatenLA"/> Arguments
        /// </summary>
        /// <param name="pContextMandantLohn">Übergebener <see cref="AOMandantLohnContextCore"/></param>
        /// <param name="pLohndatenLA">Übergebener <see cref="AMAMOLOLohndatenLA"/></param>
        /// <returns>Ein <see cref="ObservableCollection{AMAMOLOLohndatenLAKind}"/></returns>
        public static ObservableCollection<AMAMOLOLohndatenLAKind> SelectAll(AOMandantLohnContextCore
              pContextMandantLohn, AMAMOLOLohndatenLA pLohndatenLA)
        {
            // This collection is returned as it is when the context or pLohndatenLA is null or a
            // field check fails.
            ObservableCollection<AMAMOLOLohndatenLAKind> ListAMAMOLOLohndatenLAKind =
                new ObservableCollection<AMAMOLOLohndatenLAKind>();

            try
            {
                if (pContextMandantLohn != null && pLohndatenLA != null)
                {
                    // If any of these five fields is zero or negative, the query is skipped and
                    // the collection stays empty. AMAMKKindID is not part of the filter, so every
                    // child row that belongs to the given AMAMOLOLohndatenLA is returned.
                    if (pLohndatenLA.AMAKJJahr > 0 && pLohndatenLA.AMAAPPeriodeID > 0
                        && pLohndatenLA.AMALKLaufNr > 0 && pLohndatenLA.AMAMIMitarbeiterID > 0
                        && pLohndatenLA.AMALALohnartNr > 0)
                    {
                        // Include loads LohndatenLA and Kind with each row. ToList runs the query
                        // first, and OrderBy then sorts in memory, where the null-conditional
                        // Kind?.AMAMKVorname is allowed. Rows without a Kind get a null key and
                        // sort ahead of the named ones.
                        foreach (AMAMOLOLohndatenLAKind one in pContextMandantLohn.AMAMOLOLohndatenLAKind
                                        .AsNoTracking()
                                        .Include(l => l.LohndatenLA)
                                        .Include(k => k.Kind)
                                        .Where(whereClause =>
                                        whereClause.AMAKJJahr == pLohndatenLA.AMAKJJahr
                                        && whereClause.AMAAPPeriodeID == pLohndatenLA.AMAAPPeriodeID
                                        && whereClause.AMALKLaufNr == pLohndatenLA.AMALKLaufNr
                                        && whereClause.AMAMIMitarbeiterID == pLohndatenLA.AMAMIMitarbeiterID
                                        && whereClause.AMALALohnartNr == pLohndatenLA.AMALALohnartNr)
                                        .ToList().OrderBy(orderBy => orderBy.Kind?.AMAMKVorname))
                        {
                            // DisplayText is set only when the Kind was loaded. For example,
                            // AMAMKVorname "A" and AMAMKName "B" give "A B". Because the rows are
                            // untracked, this assignment is never written back.
                            if (one.Kind != null)
                            {
                                one.DisplayText = one.Kind.AMAMKVorname + " " + one.Kind.AMAMKName;
                            }

                            // The rows are added in the first-name order produced by OrderBy.
                            ListAMAMOLOLohndatenLAKind.Add(one);
                        }
                    }
                }

                return ListAMAMOLOLohndatenLAKind;
            }
            catch (Exception e)
            {
                // Any query failure is logged and rethrown, and the partly filled collection is
                // discarded.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                throw e;
            }
        }

        /// <summary>
        /// Ermittelt alle LÖhnungssummen nach Berechnungsart und Berechnungssubtyp der Lohnarten für alle Kinder eines bestimmten Kindergeldfalls
        /// </summary>
        /// <param name="pContextMandantLohn">Übergebener <see cref="AOMandantLohnContextCore"/></param>
        /// <param name="pJahr">Abrechnungsjahr</param>
        /// <param name="pVonPeriodeID">Von Periode</param>
        /// <param name="pBisPeriodeID">Bis Periode</param>
        /// <param name="pMitarbeiterID">KindergeldberechtigterMitarbeiter</param>
        /// <param name="pKindID">das Kind</param>
        /// <param name="pBerechnungsFAKZulageSubTyp">Berechnungsart nach FAK Abrechnung aus Tab Lohnart</param>
        /// <returns></returns>
        public static decimal Sum(
           AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pVonPeriodeID, int pBisPeriodeID,
           int pMitarbeiterID, int pKindID, int pBerechnungsFAKZulageSubTyp)
        {
            // Holds the sum; it stays 0 whenever the query is skipped.
            decimal DisplayText = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Only pJahr and pMitarbeiterID must be positive. pKindID and the period
                    // bounds are not checked, so a pVonPeriodeID above pBisPeriodeID matches
                    // nothing and the result stays 0.
                    if (pJahr > 0 && pMitarbeiterID > 0)
                    {
                        // The period bounds are inclusive: pVonPeriodeID 1 and pBisPeriodeID 3 add
                        // up the rows of periods 1, 2 and 3. Besides year, employee and child, a
                        // row counts only if its Lohnart has AMALAFAKMitKindDetail set, has
                        // AMALABerechnungsTyp equal to FAKZulage, and has the given
                        // AMALABerechnungsFAKZulageSubTyp. GetValueOrDefault turns a null sum into
                        // 0.
                        DisplayText = pContextMandantLohn.AMAMOLOLohndatenLAKind
                            .AsNoTracking()
                            .Include(l => l.LohndatenLA.Lohnart)
                            .Where(whereClause =>
                            whereClause.AMAKJJahr == pJahr
                            && whereClause.AMAAPPeriodeID >= pVonPeriodeID
                            && whereClause.AMAAPPeriodeID <= pBisPeriodeID
                            && whereClause.AMAMIMitarbeiterID == pMitarbeiterID
                            && whereClause.AMAMKKindID == pKindID
                            && whereClause.LohndatenLA.Lohnart.AMALAFAKMitKindDetail == true
                            && whereClause.LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FAKZulage
                            && whereClause.LohndatenLA.Lohnart.AMALABerechnungsFAKZulageSubTyp == pBerechnungsFAKZulageSubTyp)
                            .Sum
                       (s => s.AMALKBetrag).GetValueOrDefault();
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged and rethrown, so no partial sum is ever returned.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }

            // Returns 0 for a null context, for a non-positive pJahr or pMitarbeiterID, or when no
            // row matches.
            return DisplayText;
        }

        /// <summary>
        /// Aktualisiert den Datensatz anhand des <see cref="AMAMOLOLohndatenLAKind"/> Arguments
        /// </summary>
        /// <param name="pContextMandantLohn">Übergebener <see cref="AOMandantLohnContextCore"/></param>
        /// <param name="pLohndatenLAKind">Übergebener<see cref="AMAMOLOLohndatenLAKind"/></param>
        /// <param name="pAufrufAusMigrationDB">Aufruf von DatenbankMigrationClass zum Migrieren der
        /// Datenbank aller Mandanten vom Admin Menu Punkt</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn,
           AMAMOLOLohndatenLAKind pLohndatenLAKind, Boolean pAufrufAusMigrationDB = false)
        {
            // A null context or a null row makes the call do nothing, with no error.
            if (pContextMandantLohn != null && pLohndatenLAKind != null)
            {
                try
                {
                    AOMandantRepositoryCore Repostitory =
                        new AOMandantRepositoryCore(pContextMandantLohn);

                    // All six fields must be positive. Otherwise nothing is written and no error
                    // is raised.
                    if (pLohndatenLAKind.AMAKJJahr > 0 && pLohndatenLAKind.AMAAPPeriodeID > 0
                        && pLohndatenLAKind.AMALKLaufNr > 0 && pLohndatenLAKind.AMAMIMitarbeiterID > 0
                        && pLohndatenLAKind.AMALALohnartNr > 0 && pLohndatenLAKind.AMAMKKindID > 0)
                    {
                        // A row without AHIErsteller would overwrite the stored creator. So the
                        // creator and creation date are copied from the stored row that SelectOne
                        // finds. If no stored row exists, both fields stay empty.
                        if (String.IsNullOrEmpty(pLohndatenLAKind.AHIErsteller))
                        {
                            AMAMOLOLohndatenLAKind AMAMOLOLohndatenLAKindHelp =
                            SelectOne(pContextMandantLohn, pLohndatenLAKind);

                            if (AMAMOLOLohndatenLAKindHelp != null)
                            {
                                pLohndatenLAKind.AHIErsteller = AMAMOLOLohndatenLAKindHelp.AHIErsteller;
                                pLohndatenLAKind.AHIErstellDatum = AMAMOLOLohndatenLAKindHelp.AHIErstellDatum;

                                AMAMOLOLohndatenLAKindHelp = null;
                            }
                        }

                        // Migration calls leave AHIAenderer and AHIAenderungsDatum unchanged.
                        // Normal calls set them from SetHistorieForUpdate, but only when that call
                        // returns an object.
                        if (pAufrufAusMigrationDB == false)
                        {
                            ADBHistorie DatenbankHistorieHelp = ADBHistorie.
                                SetHistorieForUpdate();

                            if (DatenbankHistorieHelp != null)
                            {
                                pLohndatenLAKind.AHIAenderer = DatenbankHistorieHelp.AHIAenderer;
                                pLohndatenLAKind.AHIAenderungsDatum = DatenbankHistorieHelp.AHIAenderungsDatum;

                                DatenbankHistorieHelp = null;
                            }
                        }

                        // The four navigation properties are cleared so that only the row itself
                        // reaches the repository, not the objects loaded with it, such as those
                        // from the Include calls in SelectAll. The caller's object is changed by
                        // this and loses those references.
                        pLohndatenLAKind.LohndatenLA = null;
                        pLohndatenLAKind.Kind = null;
                        pLohndatenLAKind.LohndatenMitarbeiter = null;
                        pLohndatenLAKind.LohndatenKopf = null;

                        // The repository's Update gets the row with its history fields already set
                        // as described above.
                        Repostitory.Update(pLohndatenLAKind);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Fügt den Datensatz anhand des <see cref="AMAMOLOLohndatenLAKind"/> Arguments ein
        /// </summary>
        /// <param name="pContextMandantLohn">Übergebener <see cref="AOMandantLohnContextCore"/></param>
        /// <param name="pLohndatenLAKind">Übergebener<see cref="AMAMOLOLohndatenLAKind"/></param>
        public static AMAMOLOLohndatenLAKind Insert(AOMandantLohnContextCore pContextMandantLohn,
           AMAMOLOLohndatenLAKind pLohndatenLAKind)
        {
            // Stays null when the insert is skipped, so the caller can tell a skipped insert from
            // a stored row.
            AMAMOLOLohndatenLAKind AMAMOLOLohndatenLAKindHelp = null;

            if (pContextMandantLohn != null && pLohndatenLAKind != null)
            {
                // The same six-field rule as in Update applies. A row that fails it is not
                // inserted and null is returned.
                if (pLohndatenLAKind.AMAKJJahr > 0 && pLohndatenLAKind.AMAAPPeriodeID > 0
                    && pLohndatenLAKind.AMALKLaufNr > 0 && pLohndatenLAKind.AMAMIMitarbeiterID > 0
                    && pLohndatenLAKind.AMALALohnartNr > 0 && pLohndatenLAKind.AMAMKKindID > 0)
                {
                    try
                    {
                        AOMandantRepositoryCore Repostitory =
                       new AOMandantRepositoryCore(pContextMandantLohn);

                        // All four history fields, for creator and changer alike, come from one
                        // SetHistorieForInsert result, so a new row starts with identical creation
                        // and change values.
                        ADBHistorie DatenbankHistorieHelp = ADBHistorie.
                               SetHistorieForInsert();

                        pLohndatenLAKind.AHIErsteller = DatenbankHistorieHelp.AHIErsteller;
                        pLohndatenLAKind.AHIErstellDatum = DatenbankHistorieHelp.AHIErstellDatum;
                        pLohndatenLAKind.AHIAenderer = DatenbankHistorieHelp.AHIAenderer;
                        pLohndatenLAKind.AHIAenderungsDatum = DatenbankHistorieHelp.AHIAenderungsDatum;

                        DatenbankHistorieHelp = null;

                        // As in Update, the navigation properties are cleared on the caller's
                        // object before the insert.
                        pLohndatenLAKind.LohndatenLA = null;
                        pLohndatenLAKind.Kind = null;
                        pLohndatenLAKind.LohndatenMitarbeiter = null;
                        pLohndatenLAKind.LohndatenKopf = null;

                        // Returns whatever the repository's Insert gives back for the row.
                        AMAMOLOLohndatenLAKindHelp =
                            Repostitory.Insert(pLohndatenLAKind);
                    }
                    catch (Exception e)
                    {
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                        throw e;
                    }
                }
            }

            return AMAMOLOLohndatenLAKindHelp;
        }

        /// <summary>
        /// Fügt eine Liste vom Typ <see cref="AMAMOLOLohndatenLAKind"/> ein
        /// </summary>
        /// <param name="pContextMandantLohn">Übergebener <see cref="AOMandantLohnContextCore"/></param>
        /// <param name="pListLohndatenLAKind">Übergebener<see cref="List{AMAMOLOLohndatenLAKind}"/></param>
        /// <param name="pSetHistorieFelder">True wenn die Historiefelder aktuell gesetzt werden
        /// sollen</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn,
           List<AMAMOLOLohndatenLAKind> pListLohndatenLAKind, Boolean pSetHistorieFelder = true)
        {
            try
            {
                // An empty list does nothing. Unlike Insert, the rows' fields are not checked for
                // positive values here.
                if (pContextMandantLohn != null && pListLohndatenLAKind.Count > 0)
                {
                    // With pSetHistorieFelder false, the rows keep the history values they already
                    // carry.
                    if (pSetHistorieFelder == true)
                    {
                        // One history snapshot is taken for the whole list, so every row gets the
                        // same creator, changer and timestamps.
                        ADBHistorie DatenbankHistorieHelp = ADBHistorie.
                               SetHistorieForInsert();

                        foreach (AMAMOLOLohndatenLAKind one in pListLohndatenLAKind)
                        {
                            // In both branches only LohndatenLA and Kind are cleared;
                            // LohndatenMitarbeiter and LohndatenKopf stay as they are.
                            one.LohndatenLA = null;
                            one.Kind = null;

                            one.AHIErsteller = DatenbankHistorieHelp.AHIErsteller;
                            one.AHIErstellDatum = DatenbankHistorieHelp.AHIErstellDatum;
                            one.AHIAenderer = DatenbankHistorieHelp.AHIAenderer;
                            one.AHIAenderungsDatum = DatenbankHistorieHelp.AHIAenderungsDatum;
                        }

                        DatenbankHistorieHelp = null;
                    }
                    else
                    {
                        foreach (AMAMOLOLohndatenLAKind one in pListLohndatenLAKind)
                        {
                            one.LohndatenLA = null;
                            one.Kind = null;
                        }
                    }

                    // Here the table check uses the repository on the passed context. If the table
                    // does not exist, the list is not inserted and no error is raised, although
                    // the history fields have already been changed on the objects.
                    AOMandantRepositoryCore Repostitory = new AOMandantRepositoryCore(pContextMandantLohn);

                    //weil Sqlite kein Schema hat, Only Table "main"
                    if (Repostitory.TableExist<AMAMOLOLohndatenLAKind>())
                    {
                        // The whole list is handed to the repository in a single call.
                        Repostitory.InsertList(pListLohndatenLAKind);
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }


        /// <summary>
        /// Chooses by pNeuModus: true calls Insert and discards the row it returns; false calls
        /// Update as a non-migration call, so the change history fields are set. A null context
        /// does nothing. The field checks and the error logging of Insert and Update still apply.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOLohndatenLAKind pLohndatenLAKind, Boolean pNeuModus)
        {
            if (pContextMandantLohn != null)
            {
                if (pNeuModus == true)
                {
                    Insert(pContextMandantLohn, pLohndatenLAKind);
                }
                else
                {
                    Update(pContextMandantLohn, pLohndatenLAKind, false);
                }
            }

        }


        /// <summary>
        /// Löschen aller Datensätze anhand von Key Kreterien
        /// </summary>
        /// <param name="pContextMandantLohn">Übergebener <see cref="AOMandantLohnContextCore"/></param>
        /// <param name="pLohndatenMitarbeiter">übergebener <see cref="AMAMOLOLohndatenMitarbeiter"/></param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // A null context or a null pLohndatenMitarbeiter makes the call do nothing.
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                try
                {
                    AOMandantRepositoryCore Repostitory =
                       new AOMandantRepositoryCore(pContextMandantLohn);

                    // Deletes every row of one employee within one AMAKJJahr, AMAAPPeriodeID and
                    // AMALKLaufNr, whatever their AMALALohnartNr and AMAMKKindID. If any of the
                    // four fields is non-positive, nothing is deleted.
                    if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0
                        && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                    {
                        Repostitory.DeleteWhere<AMAMOLOLohndatenLAKind>(one =>
                        one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                        && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                        && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr
                        && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Löschen aller Datensätze anhand von Key Kreterien
        /// </summary>
        /// <param name="pContextMandantLohn">Übergebener <see cref="AOMandantLohnContextCore"/></param>
        /// <param name="pLohndatenKopf">übergebener <see cref="AMAMOLOLohndatenKopf"/></param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            // A null context or a null pLohndatenKopf makes the call do nothing.
            if (pContextMandantLohn != null && pLohndatenKopf != null)
            {
                try
                {
                    AOMandantRepositoryCore Repostitory =
                       new AOMandantRepositoryCore(pContextMandantLohn);

                    // Only three fields are matched, so this removes the rows of all employees for
                    // that AMAKJJahr, AMAAPPeriodeID and AMALKLaufNr.
                    if (pLohndatenKopf.AMAKJJahr > 0 && pLohndatenKopf.AMAAPPeriodeID > 0
                        && pLohndatenKopf.AMALKLaufNr > 0)
                    {
                        Repostitory.DeleteWhere<AMAMOLOLohndatenLAKind>(one =>
                        one.AMAKJJahr == pLohndatenKopf.AMAKJJahr
                        && one.AMAAPPeriodeID == pLohndatenKopf.AMAAPPeriodeID
                        && one.AMALKLaufNr == pLohndatenKopf.AMALKLaufNr);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Löschen aller Datensätze anhand von Key Kreterien
        /// </summary>
        /// <param name="pContextMandantLohn">Übergebener <see cref="AOMandantLohnContextCore"/></param>
        /// <param name="pLohndatenLA">übergebener <see cref="AMAMOLOLohndatenLA"/></param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOLohndatenLA pLohndatenLA)
        {
            // A null context or a null pLohndatenLA makes the call do nothing.
            if (pContextMandantLohn != null && pLohndatenLA != null)
            {
                try
                {
                    AOMandantRepositoryCore Repostitory =
                       new AOMandantRepositoryCore(pContextMandantLohn);

                    // Five fields are matched, so this removes the rows of all children for one
                    // AMALALohnartNr of one employee. These are the same rows that SelectAll
                    // returns for this object.
                    if (pLohndatenLA.AMAKJJahr > 0 && pLohndatenLA.AMAAPPeriodeID > 0
                        && pLohndatenLA.AMALKLaufNr > 0 && pLohndatenLA.AMAMIMitarbeiterID > 0
                        && pLohndatenLA.AMALALohnartNr > 0)
                    {
                        Repostitory.DeleteWhere<AMAMOLOLohndatenLAKind>(one =>
                        one.AMAKJJahr == pLohndatenLA.AMAKJJahr
                        && one.AMAAPPeriodeID == pLohndatenLA.AMAAPPeriodeID
                        && one.AMALKLaufNr == pLohndatenLA.AMALKLaufNr
                        && one.AMAMIMitarbeiterID == pLohndatenLA.AMAMIMitarbeiterID
                        && one.AMALALohnartNr == pLohndatenLA.AMALALohnartNr);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Löscht alle Datensätze anhand von übergebenen <see cref="AMAMOLOLohndatenLAKind"/> Objekten
        /// </summary>
        /// <param name="pContextMandantLohn">Übergebener <see cref="AOMandantLohnContextCore"/></param>
        /// <param name="pListLohndatenLAKind">Übergebener <see cref="List{AMAMOLOLohndatenLAKind}"/></param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn,
           List<AMAMOLOLohndatenLAKind> pListLohndatenLAKind)
        {
            try
            {
                // The list's own fields are not checked; each object is handed to the repository
                // as it is.
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore Repostitory =
                       new AOMandantRepositoryCore(pContextMandantLohn);

                    // Each row is deleted one at a time through Delete, after LohndatenLA and Kind
                    // have been cleared on it.
                    foreach (AMAMOLOLohndatenLAKind one in pListLohndatenLAKind)
                    {
                        one.LohndatenLA = null;
                        one.Kind = null;
                        Repostitory.Delete(one);
                    }
                }
            }
            catch (Exception e)
            {
                // A failure on any row is logged and rethrown, and the remaining rows of the list
                // are not processed.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
                throw e;
            }
        }
    }
}
