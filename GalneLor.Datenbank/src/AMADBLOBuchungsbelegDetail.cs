/*
 * Reads, inserts, updates, bulk-loads and deletes booking-document detail rows
 * (AMAMOLOBuchungsbelegDetail), which are keyed by the pair AMABBBelegID and AMABBDID. Entity
 * reads run directly on the passed EF Core context with AsNoTracking, while writes go through an
 * AOMandantRepositoryCore. Insert, Update, InsertList and the single-row delete first clear the
 * four navigation properties, and the insert and update paths stamp history fields from
 * ADBHistorie. Insert derives the next detail ID from SelectHoechsteID, and Update reads the
 * stored row through SelectOne to keep its creator fields. DoBulkCopy chooses its write path from
 * the global database-system setting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank;

/// <summary>
/// Stateless static helper: each method receives the context it works on, and the class keeps no
/// data between calls.
/// </summary>
public class AMADBLOBuchungsbelegDetail
{
    /// <summary>
    /// Looks up one detail by its composite key (AMABBBelegID plus AMABBDID) and returns it
    /// detached from the context; returns null when the context is null or no row matches.
    /// </summary>
    public static AMAMOLOBuchungsbelegDetail? SelectOne(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOBuchungsbelegDetail pBuchungsbelegDetail)
    {
        try
        {
            // The query is materialised with ToList and the loop returns its first element, so
            // with a unique key this is the single matching row.
            if (pContextMandantLohn != null)
                foreach (var result in pContextMandantLohn.AMAMOLOBuchungsbelegDetail.AsNoTracking().Where(one =>
                         one.AMABBBelegID == pBuchungsbelegDetail.AMABBBelegID &&
                         one.AMABBDID == pBuchungsbelegDetail.AMABBDID).ToList()) return result;
            return null;
        }
        catch (Exception ex)
        {
            // Logs the full text of the innermost exception before rethrowing, so the caller still
            // receives the failure.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Returns every detail row of the mandant as a detached collection, or an empty collection
    /// when the context is null or the table check fails.
    /// </summary>
    public static ObservableCollection<AMAMOLOBuchungsbelegDetail> SelectAll(
        AOMandantLohnContextCore pContextMandantLohn)
    {
        var Osc = new ObservableCollection<AMAMOLOBuchungsbelegDetail>();

        try
        {
            // The table check uses a separate repository opened on the global mandant connection
            // string, not the passed context; only the data itself is read through
            // pContextMandantLohn.
            if (pContextMandantLohn != null)
                using (var repo = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    if (repo.TableExist<AMAMOLOBuchungsbelegDetail>())
                        Osc = new ObservableCollection<AMAMOLOBuchungsbelegDetail>(pContextMandantLohn
                            .AMAMOLOBuchungsbelegDetail.AsNoTracking().ToList());
                }

            return Osc;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }


    /// <summary>
    /// Returns all details of one booking document, ordered by employee ID and then by Lohnart
    /// number; an empty collection comes back when the context is null.
    /// </summary>
    public static ObservableCollection<AMAMOLOBuchungsbelegDetail> SelectAllBuchungsbelegDetail(
        AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOBuchungsbeleg pBuchungsbeleg)
    {
        var Result = new ObservableCollection<AMAMOLOBuchungsbelegDetail>();
        try
        {
            // Only the BelegID filter is sent to the database; the sorting runs in memory after
            // ToList. pBuchungsbeleg must not be null.
            if (pContextMandantLohn != null)
                foreach (var bbDetail in pContextMandantLohn.AMAMOLOBuchungsbelegDetail.AsNoTracking()
                             .Where(whereClause => whereClause.AMABBBelegID == pBuchungsbeleg.AMABBBelegID).ToList()
                             .OrderBy(o => o.AMAMIMitarbeiterID)
                             .ThenBy(orderby => orderby.AMALALohnartNr))
                    Result.Add(bbDetail);
            return Result;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Returns the largest AMABBDID within one booking document, or 0 when the context or document
    /// is null or the document has no details yet.
    /// </summary>
    public static int SelectHoechsteID(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOBuchungsbeleg pBuchungsbeleg)
    {
        var Result = 0;

        try
        {
            // The Count check comes first because Max over an empty int sequence throws instead of
            // returning 0. Example: details 1, 2 and 5 give 5, and a document with no details
            // keeps Result at 0.
            if (pContextMandantLohn != null && pBuchungsbeleg != null)
                if (pContextMandantLohn.AMAMOLOBuchungsbelegDetail
                        .Where(_buchungsbelegDetail =>
                            _buchungsbelegDetail.AMABBBelegID == pBuchungsbeleg.AMABBBelegID)
                        .Select(_buchungsbelegDetail => _buchungsbelegDetail.AMABBDID).Count() > 0)
                    Result = pContextMandantLohn.AMAMOLOBuchungsbelegDetail
                        .Where(_buchungsbelegDetail => _buchungsbelegDetail.AMABBBelegID == pBuchungsbeleg.AMABBBelegID)
                        .Select(_buchungsbelegDetail => _buchungsbelegDetail.AMABBDID).Max();
            return Result;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Writes changes to an existing detail. Nothing happens unless the detail is non-null, the
    /// context is non-null and both key parts are greater than 0. The passed object is modified in
    /// place before it is handed to the repository.
    /// </summary>
    public static void Update(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOBuchungsbelegDetail pBuchungsbelegDetail, bool pAufrufAusMigrationDB = false)
    {
        if (pBuchungsbelegDetail != null)
            try
            {
                var repo = new AOMandantRepositoryCore(pContextMandantLohn);

                if (pContextMandantLohn != null && pBuchungsbelegDetail.AMABBBelegID > 0 &&
                    pBuchungsbelegDetail.AMABBDID > 0)
                {
                    #region Ersteller und ErstellDatum in Buchungsbeleg-Detail nicht setzen, das ist korrekt vorhanden

                    // When the caller's object has no creator, the creator and creation date are
                    // copied from the stored row, so the object given to the repository does not
                    // carry empty creation data.
                    if (string.IsNullOrEmpty(pBuchungsbelegDetail.AHIErsteller))
                    {
                        var objekt = SelectOne(pContextMandantLohn, pBuchungsbelegDetail);

                        if (objekt != null)
                        {
                            pBuchungsbelegDetail.AHIErsteller = objekt.AHIErsteller;
                            pBuchungsbelegDetail.AHIErstellDatum = objekt.AHIErstellDatum;
                            objekt = null;
                        }
                    }

                    #endregion

                    // When called from a database migration, the changer fields are left as
                    // supplied instead of being stamped with the current user and time.
                    if (!pAufrufAusMigrationDB)
                    {
                        #region Aenderer in Buchungsbeleg-Detail setzen und anschliessend aktualisieren

                        var historie = ADBHistorie.SetHistorieForUpdate();
                        if (historie != null)
                        {
                            pBuchungsbelegDetail.AHIAenderer = historie.AHIAenderer;
                            pBuchungsbelegDetail.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                            historie = null;
                        }

                        #endregion
                    }

                    // The related objects are cleared so that only the detail row itself, without
                    // Beleg, Lohnart, LohndatenKopf or Mitarbeiter objects, reaches the
                    // repository.
                    pBuchungsbelegDetail.Buchungsbeleg = null;
                    pBuchungsbelegDetail.Lohnart = null;
                    pBuchungsbelegDetail.LohndatenKopf = null;
                    pBuchungsbelegDetail.Mitarbeiter = null;

                    repo.Update<AMAMOLOBuchungsbelegDetail>(pBuchungsbelegDetail);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
    }


    /// <summary>
    /// Adds one detail to an existing booking document and returns what repo.Insert returns; the
    /// result is null when the context or detail is null or the BelegID is not greater than 0.
    /// </summary>
    public static AMAMOLOBuchungsbelegDetail? Insert(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOBuchungsbelegDetail pBuchungsbelegDetail)
    {
        AMAMOLOBuchungsbelegDetail? _result = null;

        if (pContextMandantLohn != null && pBuchungsbelegDetail != null && pBuchungsbelegDetail.AMABBBelegID > 0)
            try
            {
                var repo = new AOMandantRepositoryCore(pContextMandantLohn);

                // Any AMABBDID already set by the caller is overwritten with the document's
                // current highest ID plus one. Example: existing IDs 1, 2 and 5 give 6, and the
                // first detail of a document gets 1.
                pBuchungsbelegDetail.AMABBDID =
                    SelectHoechsteID(pContextMandantLohn, new AMAMOLOBuchungsbeleg
                    {
                        AMABBBelegID = pBuchungsbelegDetail.AMABBBelegID
                    }) + 1;

                // All four history fields are set from a single insert stamp, so creator and
                // changer start out identical.
                var historie = ADBHistorie.SetHistorieForInsert();
                pBuchungsbelegDetail.AHIErsteller = historie.AHIErsteller;
                pBuchungsbelegDetail.AHIErstellDatum = historie.AHIErstellDatum;
                pBuchungsbelegDetail.AHIAenderer = historie.AHIAenderer;
                pBuchungsbelegDetail.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                historie = null;

                pBuchungsbelegDetail.Buchungsbeleg = null;
                pBuchungsbelegDetail.Lohnart = null;
                pBuchungsbelegDetail.LohndatenKopf = null;
                pBuchungsbelegDetail.Mitarbeiter = null;

                _result = repo.Insert<AMAMOLOBuchungsbelegDetail>(pBuchungsbelegDetail);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }

        return _result;
    }

    /// <summary>
    /// Inserts many details in one repository call. Unlike Insert, it assigns no AMABBDID, so each
    /// row must already carry its key. Nothing is written when the context is null or the list is
    /// empty.
    /// </summary>
    public static void InsertList(AOMandantLohnContextCore pContextMandantLohn,
        List<AMAMOLOBuchungsbelegDetail> pListBuchungsbelegDetail, bool pSetHistorieFelder = true)
    {
        try
        {
            if (pContextMandantLohn != null && pListBuchungsbelegDetail.Count > 0)
            {
                if (pSetHistorieFelder)
                    //Setzen der Historiefelder für bessere Performance
                {
                    // One history stamp is shared by all rows, so every inserted row gets the same
                    // creator, changer and timestamps.
                    var historie = ADBHistorie.SetHistorieForInsert();

                    foreach (var satz in pListBuchungsbelegDetail)
                    {
                        satz.Buchungsbeleg = null;
                        satz.Lohnart = null;
                        satz.LohndatenKopf = null;
                        satz.Mitarbeiter = null;

                        satz.AHIErsteller = historie.AHIErsteller;
                        satz.AHIErstellDatum = historie.AHIErstellDatum;
                        satz.AHIAenderer = historie.AHIAenderer;
                        satz.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    }

                    historie = null;
                }
                else
                {
                    // With pSetHistorieFelder false, the history values already on the rows are
                    // kept and only the related objects are cleared.
                    foreach (var satz in pListBuchungsbelegDetail)
                    {
                        satz.Buchungsbeleg = null;
                        satz.Lohnart = null;
                        satz.LohndatenKopf = null;
                        satz.Mitarbeiter = null;
                    }
                }

                var repo = new AOMandantRepositoryCore(pContextMandantLohn);

                // When the table check fails, the list is skipped without an error.
                if (repo.TableExist<AMAMOLOBuchungsbelegDetail>())
                    repo.InsertList<AMAMOLOBuchungsbelegDetail>(pListBuchungsbelegDetail);
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Writes a batch of detail rows using the method that matches the configured database system.
    /// The keepNulls parameter is not read anywhere in the method body.
    /// </summary>
    public static void DoBulkCopy(bool keepNulls, List<AMAMOBuchungsbelegDetailDB> reader)
    {
        try
        {
            // The enum value is converted to a short and then compared with each case cast to int;
            // C# widens the short to int, so the comparison is numeric.
            var buchungsbelegDatenbankSystem =
                Convert.ToInt16(AALGlobal.GLDatenbankSystemEnum);

            switch (buchungsbelegDatenbankSystem)
            {
                #region SqLite

                case (int)AALGlobal.GLEnumDatenbankSystem.LOCAL:
                    // On this path the source rows are mapped field by field to the EF entity and
                    // inserted through InsertList on a new context. Because InsertList runs with
                    // its default pSetHistorieFelder, the copied history values are replaced by a
                    // fresh insert stamp.
                    var results = reader.Select(x => new AMAMOLOBuchungsbelegDetail
                    {
                        AMABBBelegID = x.AMABBBelegID,
                        AMABBDID = x.AMABBDID,
                        AMAMIMitarbeiterID = x.AMAMIMitarbeiterID,
                        AMAKJJahr = x.AMAKJJahr,
                        AMALALohnartNr = x.AMALALohnartNr,
                        AMALAFibuKontoSoll = x.AMALAFibuKontoSoll,
                        AMALAFibuKontoHaben = x.AMALAFibuKontoHaben,
                        AMABBDDurchlaufKontoSteuerung = x.AMABBDDurchlaufKontoSteuerung,
                        AMABBDBetrag = x.AMABBDBetrag,
                        AMABBDKurs = x.AMABBDKurs,
                        AMABBDBetragFW = x.AMABBDBetragFW,
                        AMABBDKWrgISOCode = x.AMABBDKWrgISOCode,
                        AMABBDBuchungstext = x.AMABBDBuchungstext,
                        AMABBDBelegdatum = x.AMABBDBelegdatum,
                        AMABBDTyp = x.AMABBDTyp,
                        AMAAPPeriodeID = x.AMAAPPeriodeID,
                        AMALKLaufNr = x.AMALKLaufNr,
                        AHIErsteller = x.AHIErsteller,
                        AHIErstellDatum = x.AHIErstellDatum,
                        AHIAenderer = x.AHIAenderer,
                        AHIAenderungsDatum = x.AHIAenderungsDatum
                    }).ToList();

                    // Open new connection
                    using (var db = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // The rows are passed to InsertList on a context owned by this block, and
                        // SaveChanges is then called on that same context before it is disposed.
                        InsertList(db, results);
                        db.SaveChanges();
                    }

                    break;

                #endregion

                #region SqlServer

                // On this path EF is bypassed and the rows go through SqlBulkCopy into the named
                // table, so the history values from the source rows are written unchanged.
                case (int)AALGlobal.GLEnumDatenbankSystem.MSSD:
                    // Configure the SqlBulkCopy object
                    using (var sqlBulk = new SqlBulkCopy(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        sqlBulk.DestinationTableName = "AMALOBuchungsbelegDetail";
                        sqlBulk.WriteToServer(reader.Ext_ToDataTable());
                    }

                    break;

                #endregion

                #region MySql/MariaDB

                case (int)AALGlobal.GLEnumDatenbankSystem.MYSQ:
                    // This mapping, including the replacement of the history fields inside
                    // InsertList, is the same as in the first EF-based case.
                    var results1 = reader.Select(x => new AMAMOLOBuchungsbelegDetail
                    {
                        AMABBBelegID = x.AMABBBelegID,
                        AMABBDID = x.AMABBDID,
                        AMAMIMitarbeiterID = x.AMAMIMitarbeiterID,
                        AMAKJJahr = x.AMAKJJahr,
                        AMALALohnartNr = x.AMALALohnartNr,
                        AMALAFibuKontoSoll = x.AMALAFibuKontoSoll,
                        AMALAFibuKontoHaben = x.AMALAFibuKontoHaben,
                        AMABBDDurchlaufKontoSteuerung = x.AMABBDDurchlaufKontoSteuerung,
                        AMABBDBetrag = x.AMABBDBetrag,
                        AMABBDKurs = x.AMABBDKurs,
                        AMABBDBetragFW = x.AMABBDBetragFW,
                        AMABBDKWrgISOCode = x.AMABBDKWrgISOCode,
                        AMABBDBuchungstext = x.AMABBDBuchungstext,
                        AMABBDBelegdatum = x.AMABBDBelegdatum,
                        AMABBDTyp = x.AMABBDTyp,
                        AMAAPPeriodeID = x.AMAAPPeriodeID,
                        AMALKLaufNr = x.AMALKLaufNr,
                        AHIErsteller = x.AHIErsteller,
                        AHIErstellDatum = x.AHIErstellDatum,
                        AHIAenderer = x.AHIAenderer,
                        AHIAenderungsDatum = x.AHIAenderungsDatum
                    }).ToList();
                    // Open new connection
                    using (var db = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        InsertList(db, results1);
                        db.SaveChanges();
                    }

                    break;

                #endregion

                #region MariaDB

                case (int)AALGlobal.GLEnumDatenbankSystem.SLTE:
                    // This is the third copy of the same mapping and InsertList path. Any new
                    // column has to be added to all three mappings.
                    var results2 = reader.Select(x => new AMAMOLOBuchungsbelegDetail
                    {
                        AMABBBelegID = x.AMABBBelegID,
                        AMABBDID = x.AMABBDID,
                        AMAMIMitarbeiterID = x.AMAMIMitarbeiterID,
                        AMAKJJahr = x.AMAKJJahr,
                        AMALALohnartNr = x.AMALALohnartNr,
                        AMALAFibuKontoSoll = x.AMALAFibuKontoSoll,
                        AMALAFibuKontoHaben = x.AMALAFibuKontoHaben,
                        AMABBDDurchlaufKontoSteuerung = x.AMABBDDurchlaufKontoSteuerung,
                        AMABBDBetrag = x.AMABBDBetrag,
                        AMABBDKurs = x.AMABBDKurs,
                        AMABBDBetragFW = x.AMABBDBetragFW,
                        AMABBDKWrgISOCode = x.AMABBDKWrgISOCode,
                        AMABBDBuchungstext = x.AMABBDBuchungstext,
                        AMABBDBelegdatum = x.AMABBDBelegdatum,
                        AMABBDTyp = x.AMABBDTyp,
                        AMAAPPeriodeID = x.AMAAPPeriodeID,
                        AMALKLaufNr = x.AMALKLaufNr,
                        AHIErsteller = x.AHIErsteller,
                        AHIErstellDatum = x.AHIErstellDatum,
                        AHIAenderer = x.AHIAenderer,
                        AHIAenderungsDatum = x.AHIAenderungsDatum
                    }).ToList();
                    // Open new connection
                    using (var db = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        InsertList(db, results2);
                        db.SaveChanges();
                    }

                    break;

                #endregion

                // Any database-system value not listed above uses the same SqlBulkCopy path as the
                // MSSD case.
                default:
                {
                    using (var sqlBulk = new SqlBulkCopy(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        sqlBulk.DestinationTableName = "AMALOBuchungsbelegDetail";
                        sqlBulk.WriteToServer(reader.Ext_ToDataTable());
                    }

                    break;
                }
            }
        }
        catch (Exception ex)
        {
            // Unlike the other methods, only the exception message is logged here, not the full
            // text of the innermost exception.
            AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
            throw ex;
        }
    }

    /// <summary>
    /// Deletes all details of one booking document with a single DeleteWhere on its BelegID. A
    /// BelegID of 0 or less, or a null context, deletes nothing.
    /// </summary>
    public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOBuchungsbeleg pBuchungsbeleg)
    {
        try
        {
            if (pContextMandantLohn != null)
            {
                var repo = new AOMandantRepositoryCore(pContextMandantLohn);

                // pBuchungsbeleg must not be null, because its BelegID is read before the delete.
                if (pBuchungsbeleg.AMABBBelegID > 0)
                    repo.DeleteWhere<AMAMOLOBuchungsbelegDetail>(w =>
                        w.AMABBBelegID == pBuchungsbeleg.AMABBBelegID);
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Deletes a single detail row, identified by both key parts. Nothing is deleted unless both
    /// parts are greater than 0.
    /// </summary>
    public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOBuchungsbelegDetail pBuchungsbelegDetail)
    {
        try
        {
            if (pContextMandantLohn != null)
            {
                var repo = new AOMandantRepositoryCore(pContextMandantLohn);

                if (pBuchungsbelegDetail.AMABBBelegID > 0 && pBuchungsbelegDetail.AMABBDID > 0)
                {
                    // As in Update and Insert, the related objects are cleared so that only the
                    // detail row is handed to repo.Delete; the caller's object loses these
                    // references.
                    pBuchungsbelegDetail.Buchungsbeleg = null;
                    pBuchungsbelegDetail.Lohnart = null;
                    pBuchungsbelegDetail.LohndatenKopf = null;
                    pBuchungsbelegDetail.Mitarbeiter = null;

                    repo.Delete<AMAMOLOBuchungsbelegDetail>(pBuchungsbelegDetail);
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
