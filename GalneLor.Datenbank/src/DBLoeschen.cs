/*
 * Empties whole tables of a client database and of the system database, one table at a time. Each
 * of the four delete routines builds a repository around the context it is given. It asks the
 * repository whether each entity's table exists, and only then deletes that table's rows. Deletion
 * happens either through a literal DELETE statement that runs at once, or through the Clear
 * extension, which marks every row of the matching set as Deleted in the context. The boolean
 * parameter picks one path for every table in a call. Three routines end with SaveChanges, and
 * each delete routine catches any exception, logs the innermost one and returns normally, so the
 * caller gets no result.
 */
using System.Diagnostics;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank;
/// <summary>
/// C# requires extension methods to live in a static, non-generic, top-level class, which is why
/// Clear sits here beside the routines that call it on their DbSet properties.
/// </summary>
public static class DBLoeschen
{
    /// <summary>
    /// Marks every row of the set as Deleted by enumerating the set itself, which loads all rows
    /// into the context first. Nothing is written until the context is saved. Any exception thrown
    /// while loading or marking rows is swallowed, so an empty or unreachable table is skipped
    /// without a trace.
    /// </summary>
    public static void Clear<T>(this DbSet<T> dbSet) where T : class
    {
        // Nothing is rethrown or returned, so Clear gives its caller no sign of how many rows it
        // marked or whether it failed; the TableExist check that every caller runs first is the
        // visible guard against a missing table.
        try
        {
            // Passing the set to RemoveRange runs a query for the whole table. A large table is
            // therefore fully loaded into memory before its rows are marked.
            dbSet.RemoveRange(dbSet);
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Empties the accounting tables of the client database, either with raw SQL
    /// (pLoeschenMitExecuteSQL true) or through change tracking followed by SaveChanges. The first
    /// failure stops the remaining steps and is only logged. Tables cleared before that failure
    /// stay cleared.
    /// </summary>
    public static void LoeschenMandantDBFibu(AOMandantLohnContextCore pContext, bool pLoeschenMitExecuteSQL)
    {
        // Everything after this point is one protected block, so the first exception ends the
        // routine. On the tracked path Clear swallows its own errors, so here only the repository
        // constructor, TableExist, ExecuteSqlRaw or SaveChanges can reach the catch below.
        try
        {
            // The repository wraps the same pContext, so the existence checks below look at the
            // same database that the deletes are sent to.
            AOMandantRepositoryCore lDBMandantRepository = new AOMandantRepositoryCore(pContext);
            // The existence check uses the entity type, while the SQL names the table as a
            // literal. Both have to be kept in step when a table is renamed.
            if (lDBMandantRepository.TableExist<AMAMOFIKontoplan>())
            {
                // The flag is read again for each table but cannot change during the call, so one
                // call uses a single path for every table. With true, nothing is marked in the
                // change tracker. With false, no DELETE is sent until SaveChanges.
                if (pLoeschenMitExecuteSQL)
                {
                    // ExecuteSqlRaw bypasses the change tracker and its affected-row count is
                    // discarded. Example: if pContext had already loaded 12 account rows, those 12
                    // entities stay tracked in their old state after the table is emptied.
                    pContext.Database.ExecuteSqlRaw("Delete from AMAFIKontoplan");
                }
                else
                {
                    // The type argument repeats the set's element type. Clear runs a SELECT for
                    // the whole set and marks each row as Deleted, and the matching DELETE
                    // statements are built only when SaveChanges runs below.
                    pContext.AMAMOFIKontoplan.Clear<AMAMOFIKontoplan>();
                }
            }
            // Each table is checked on its own, so if AMAMOFIKontoplan does not exist,
            // AMAMOFIPeriode is still checked and emptied.
            if (lDBMandantRepository.TableExist<AMAMOFIPeriode>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    // On this path, an exception from this statement leaves AMAFIKontoplan already
                    // emptied by the statement before it, and SaveChanges is skipped.
                    pContext.Database.ExecuteSqlRaw("Delete from AMAFIPeriode");
                }
                else
                {
                    // If the SaveChanges below throws, the Deleted marks for both sets stay
                    // pending in pContext, so a later SaveChanges on the same context would try
                    // these deletes again.
                    pContext.AMAMOFIPeriode.Clear<AMAMOFIPeriode>();
                }
            }
            // SaveChanges only matters on the tracked path, where Clear has marked rows as
            // Deleted. The raw delete statements have already run at this point. If saving throws,
            // the rows deleted by SQL stay deleted while the tracked removals are lost.
            pContext.SaveChanges();
        }
    	catch (Exception lException)
    	{
            // This is the only call here that passes true as the last argument to Write. The other
            // methods pass false.
            AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
    	}
    }
    /// <summary>
    /// Die gesamten Daten der Mandant-DB Lohn löschen
    /// </summary>
    public static void LoeschenMandantDBLohn(AOMandantLohnContextCore pContext, bool pLoeschenMitExecuteSQL)
    {
        // This method never calls SaveChanges, so on the tracked path the removals marked by Clear
        // stay pending in pContext. The caller has to save the context for them to reach the
        // database. Only the raw SQL deletes, including the parameter delete at the end, take
        // effect here.
        try
        {
            // Every block below follows one pattern: TableExist on the entity type, then either a
            // DELETE naming the table as a literal or Clear on the matching DbSet property. Adding
            // a table therefore means writing the entity type, the table literal and the set
            // property together.
            AOMandantRepositoryCore lDBMandantRepository = new AOMandantRepositoryCore(pContext);
            // A false result skips the block without any log entry, so a database that lacks some
            // of these tables still has all the others emptied.
            if (lDBMandantRepository.TableExist<AMAMOLOValidierungCancel>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    // With the flag true, the blocks run in the order written, so the block order
                    // is exactly the order of the DELETE statements the database receives. Moving
                    // a block changes which related rows still exist when its statement runs.
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOValidierungCancel");
                }
                else
                {
                    // On the tracked path, the order of the Clear calls only decides the order in
                    // which rows are marked. The DELETE statements themselves are built later, by
                    // whichever SaveChanges commits this context.
                    pContext.AMAMOLOValidierungCancel.Clear<AMAMOLOValidierungCancel>();
                }
            }
            // The transmitter job tables whose names extend AMALOTransmitterJobInstitution or
            // AMALOTransmitterJobKopf, meaning the Meldung, InstQSTResultPers and Detail tables,
            // are all emptied before those two tables further down.
            if (lDBMandantRepository.TableExist<AMAMOLOTransmitterJobInstitutionMeldung>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOTransmitterJobInstitutionMeldung");
                }
                else
                {
                    pContext.AMAMOLOTransmitterJobInstitutionMeldung.Clear<AMAMOLOTransmitterJobInstitutionMeldung>();
                }
            }
            // AMALOTransmitterJobKopfMeldung is emptied here, well before AMALOTransmitterJobKopf,
            // in keeping with the longer-name-first order of this group.
            if (lDBMandantRepository.TableExist<AMAMOLOTransmitterJobKopfMeldung>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOTransmitterJobKopfMeldung");
                }
                else
                {
                    pContext.AMAMOLOTransmitterJobKopfMeldung.Clear<AMAMOLOTransmitterJobKopfMeldung>();
                }
            }
            // Both paths empty AMALOTransmitterJobInstQSTResultPers, the table checked above.
            if (lDBMandantRepository.TableExist<AMAMOLOTransmitterJobInstQSTResultPers>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOTransmitterJobInstQSTResultPers");
                }
                else
                {
                    pContext.AMAMOLOTransmitterJobInstQSTResultPers.Clear<AMAMOLOTransmitterJobInstQSTResultPers>();
                }
            }
            // AMALOTransmitterJobDetail is the last job table emptied before the two job head
            // tables that follow.
            if (lDBMandantRepository.TableExist<AMAMOLOTransmitterJobDetail>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOTransmitterJobDetail");
                }
                else
                {
                    pContext.AMAMOLOTransmitterJobDetail.Clear<AMAMOLOTransmitterJobDetail>();
                }
            }
            // AMALOTransmitterJobInstitution comes after both of its Meldung and result tables
            // above and before AMALOTransmitterJobKopf.
            if (lDBMandantRepository.TableExist<AMAMOLOTransmitterJobInstitution>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOTransmitterJobInstitution");
                }
                else
                {
                    pContext.AMAMOLOTransmitterJobInstitution.Clear<AMAMOLOTransmitterJobInstitution>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOTransmitterJobKopf>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOTransmitterJobKopf");
                }
                else
                {
                    pContext.AMAMOLOTransmitterJobKopf.Clear<AMAMOLOTransmitterJobKopf>();
                }
            }
            // AMALOTransmitterKonfiguration closes the transmitter group and runs only after every
            // transmitter job table has been handled.
            if (lDBMandantRepository.TableExist<AMAMOLOTransmitterKonfiguration>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOTransmitterKonfiguration");
                }
                else
                {
                    pContext.AMAMOLOTransmitterKonfiguration.Clear<AMAMOLOTransmitterKonfiguration>();
                }
            }
            // The detail table is emptied before AMALOQSTKorrektur in the next block. The same
            // detail-before-head order recurs further down for the Versicherung, Arbeitsstaette,
            // Buchungsbeleg and FinanzInstitut tables.
            if (lDBMandantRepository.TableExist<AMAMOLOQSTKorrekturDetail>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOQSTKorrekturDetail");
                }
                else
                {
                    pContext.AMAMOLOQSTKorrekturDetail.Clear<AMAMOLOQSTKorrekturDetail>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOQSTKorrektur>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOQSTKorrektur");
                }
                else
                {
                    pContext.AMAMOLOQSTKorrektur.Clear<AMAMOLOQSTKorrektur>();
                }
            }
            // Three blocks run from the longest name to the shortest:
            // AMALOLohndatenBasenNachAustrittEroeffnung, then AMALOLohndatenBasenNachAustritt,
            // then AMALOLohndatenBasen.
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenBasenNachAustrittEroeffnung>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenBasenNachAustrittEroeffnung");
                }
                else
                {
                    pContext.AMAMOLOLohndatenBasenNachAustrittEroeffnung.Clear<AMAMOLOLohndatenBasenNachAustrittEroeffnung>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenBasenNachAustritt>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenBasenNachAustritt");
                }
                else
                {
                    pContext.AMAMOLOLohndatenBasenNachAustritt.Clear<AMAMOLOLohndatenBasenNachAustritt>();
                }
            }
            // AMALOLohndatenBasen is emptied only after both of its NachAustritt tables.
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenBasen>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenBasen");
                }
                else
                {
                    pContext.AMAMOLOLohndatenBasen.Clear<AMAMOLOLohndatenBasen>();
                }
            }
            // AMALOLohndatenLAVorschuss and AMALOLohndatenLAKind are emptied before
            // AMALOLohndatenLA. All AMALOLohndaten tables come before AMALOLohndatenKopf, which is
            // handled only after AMALOMitarbeiter.
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenLAVorschuss>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenLAVorschuss");
                }
                else
                {
                    pContext.AMAMOLOLohndatenLAVorschuss.Clear<AMAMOLOLohndatenLAVorschuss>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenLAKind>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenLAKind");
                }
                else
                {
                    pContext.AMAMOLOLohndatenLAKind.Clear<AMAMOLOLohndatenLAKind>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenQST>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenQST");
                }
                else
                {
                    pContext.AMAMOLOLohndatenQST.Clear<AMAMOLOLohndatenQST>();
                }
            }
            // AMALOLohndatenLA follows its Vorschuss and Kind tables, and AMALOLohndatenQST sits
            // between them and it.
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenLA>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenLA");
                }
                else
                {
                    pContext.AMAMOLOLohndatenLA.Clear<AMAMOLOLohndatenLA>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenVersicherungHL>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenVersicherungHL");
                }
                else
                {
                    pContext.AMAMOLOLohndatenVersicherungHL.Clear<AMAMOLOLohndatenVersicherungHL>();
                }
            }
            // AMALOLohndatenMitarbeiterAuszahlung and AMALOLohndatenMitarbeiterVersicherung are
            // emptied before AMALOLohndatenMitarbeiter two blocks later.
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenMitarbeiterAuszahlung>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenMitarbeiterAuszahlung");
                }
                else
                {
                    pContext.AMAMOLOLohndatenMitarbeiterAuszahlung.Clear<AMAMOLOLohndatenMitarbeiterAuszahlung>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenMitarbeiterVersicherung>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenMitarbeiterVersicherung");
                }
                else
                {
                    pContext.AMAMOLOLohndatenMitarbeiterVersicherung.Clear<AMAMOLOLohndatenMitarbeiterVersicherung>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenMitarbeiter>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenMitarbeiter");
                }
                else
                {
                    pContext.AMAMOLOLohndatenMitarbeiter.Clear<AMAMOLOLohndatenMitarbeiter>();
                }
            }
            // AMALOVorerfassungLA is a separate table from AMALOMandantVorerfassungLA, which gets
            // its own block further down in the Mandant group.
            if (lDBMandantRepository.TableExist<AMAMOLOVorerfassungLA>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOVorerfassungLA");
                }
                else
                {
                    pContext.AMAMOLOVorerfassungLA.Clear<AMAMOLOVorerfassungLA>();
                }
            }
            // AMALOAufgabe is handled between the Vorerfassung and ZahlungsAuftragStorno blocks.
            // The order around it only matters on the raw SQL path.
            if (lDBMandantRepository.TableExist<AMAMOLOAufgabe>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOAufgabe");
                }
                else
                {
                    pContext.AMAMOLOAufgabe.Clear<AMAMOLOAufgabe>();
                }
            }
            // The existence check and the SQL both name the ZahlungsAuftragStorno table. It is
            // emptied well before AMALOZahlungsAuftrag further down.
            if (lDBMandantRepository.TableExist<AMAMOLOZahlungsAuftragStorno>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOZahlungsAuftragStorno");
                }
                else
                {
                    // The set AMAMOLOAuszahlungStorno is cleared with type argument
                    // AMAMOLOZahlungsAuftragStorno, so the set's element type must be that type
                    // for this to compile.
                    pContext.AMAMOLOAuszahlungStorno.Clear<AMAMOLOZahlungsAuftragStorno>();
                }
            }
            // Every table from here to AMALOMitarbeiterLohnjahr has a name that extends
            // AMALOMitarbeiter, and all of them are emptied before AMALOMitarbeiter itself.
            if (lDBMandantRepository.TableExist<AMAMOLOMitarbeiterVorschuss>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMitarbeiterVorschuss");
                }
                else
                {
                    pContext.AMAMOLOMitarbeiterVorschuss.Clear<AMAMOLOMitarbeiterVorschuss>();
                }
            }
            // AMALOMitarbeiterAuszahlung and AMALOMitarbeiterVersicherung here are distinct from
            // the AMALOLohndatenMitarbeiter tables with the same endings above.
            if (lDBMandantRepository.TableExist<AMAMOLOMitarbeiterAuszahlung>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMitarbeiterAuszahlung");
                }
                else
                {
                    pContext.AMAMOLOMitarbeiterAuszahlung.Clear<AMAMOLOMitarbeiterAuszahlung>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOMitarbeiterVersicherung>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMitarbeiterVersicherung");
                }
                else
                {
                    pContext.AMAMOLOMitarbeiterVersicherung.Clear<AMAMOLOMitarbeiterVersicherung>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOMitarbeiterLA>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMitarbeiterLA");
                }
                else
                {
                    pContext.AMAMOLOMitarbeiterLA.Clear<AMAMOLOMitarbeiterLA>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOMitarbeiterQSTKind>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMitarbeiterQSTKind");
                }
                else
                {
                    pContext.AMAMOLOMitarbeiterQSTKind.Clear<AMAMOLOMitarbeiterQSTKind>();
                }
            }
            // AMALOMitarbeiterQSTKind runs in the block just before AMALOMitarbeiterQST, again the
            // longer name first.
            if (lDBMandantRepository.TableExist<AMAMOLOMitarbeiterQST>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMitarbeiterQST");
                }
                else
                {
                    pContext.AMAMOLOMitarbeiterQST.Clear<AMAMOLOMitarbeiterQST>();
                }
            }
            // Example: with the flag true, if the delete on AMALOMitarbeiterKind throws, every
            // table before it is already empty, while this table, every table after it and the
            // parameter rows stay untouched. Only the log shows where the run stopped.
            if (lDBMandantRepository.TableExist<AMAMOLOMitarbeiterKind>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMitarbeiterKind");
                }
                else
                {
                    pContext.AMAMOLOMitarbeiterKind.Clear<AMAMOLOMitarbeiterKind>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOMitarbeiterEinAustritt>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMitarbeiterEinAustritt");
                }
                else
                {
                    pContext.AMAMOLOMitarbeiterEinAustritt.Clear<AMAMOLOMitarbeiterEinAustritt>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOMitarbeiterLohnjahr>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMitarbeiterLohnjahr");
                }
                else
                {
                    pContext.AMAMOLOMitarbeiterLohnjahr.Clear<AMAMOLOMitarbeiterLohnjahr>();
                }
            }
            // AMALOZahlungsAuftrag runs after its Storno table and after the Mitarbeiter detail
            // tables, but before AMALOMitarbeiter.
            if (lDBMandantRepository.TableExist<AMAMOLOZahlungsAuftrag>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOZahlungsAuftrag");
                }
                else
                {
                    pContext.AMAMOLOZahlungsAuftrag.Clear<AMAMOLOZahlungsAuftrag>();
                }
            }
            // AMALOBuchungsbelegDetail is emptied here, while AMALOBuchungsbeleg follows only
            // after AMALOMitarbeiter and AMALOLohndatenKopf.
            if (lDBMandantRepository.TableExist<AMAMOLOBuchungsbelegDetail>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOBuchungsbelegDetail");
                }
                else
                {
                    pContext.AMAMOLOBuchungsbelegDetail.Clear<AMAMOLOBuchungsbelegDetail>();
                }
            }
            // AMALOMitarbeiter comes after every other table in this routine whose name starts
            // with AMALOMitarbeiter.
            if (lDBMandantRepository.TableExist<AMAMOLOMitarbeiter>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMitarbeiter");
                }
                else
                {
                    pContext.AMAMOLOMitarbeiter.Clear<AMAMOLOMitarbeiter>();
                }
            }
            // AMALOLohndatenKopf runs after every AMALOLohndaten table above has been handled.
            if (lDBMandantRepository.TableExist<AMAMOLOLohndatenKopf>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohndatenKopf");
                }
                else
                {
                    pContext.AMAMOLOLohndatenKopf.Clear<AMAMOLOLohndatenKopf>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOBuchungsbeleg>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOBuchungsbeleg");
                }
                else
                {
                    pContext.AMAMOLOBuchungsbeleg.Clear<AMAMOLOBuchungsbeleg>();
                }
            }
            // AMALOVersicherungFAKAnsatz, AMALOVersicherungDetailBVG and AMALOVersicherungDetail
            // are emptied in that order before AMALOVersicherung.
            if (lDBMandantRepository.TableExist<AMAMOLOVersicherungFAKAnsatz>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOVersicherungFAKAnsatz");
                }
                else
                {
                    pContext.AMAMOLOVersicherungFAKAnsatz.Clear<AMAMOLOVersicherungFAKAnsatz>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOVersicherungDetailBVG>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOVersicherungDetailBVG");
                }
                else
                {
                    pContext.AMAMOLOVersicherungDetailBVG.Clear<AMAMOLOVersicherungDetailBVG>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOVersicherungDetail>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOVersicherungDetail");
                }
                else
                {
                    pContext.AMAMOLOVersicherungDetail.Clear<AMAMOLOVersicherungDetail>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOVersicherung>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOVersicherung");
                }
                else
                {
                    pContext.AMAMOLOVersicherung.Clear<AMAMOLOVersicherung>();
                }
            }
            // The AMALOMandant tables from here through AMALOMandantArbeitsstaette are all emptied
            // before AMALOMandantLohn, and the Arbeitsstaette detail table comes before its head.
            if (lDBMandantRepository.TableExist<AMAMOLOMandantVorerfassungLA>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMandantVorerfassungLA");
                }
                else
                {
                    pContext.AMAMOLOMandantVorerfassungLA.Clear<AMAMOLOMandantVorerfassungLA>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOMandantQST>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMandantQST");
                }
                else
                {
                    pContext.AMAMOLOMandantQST.Clear<AMAMOLOMandantQST>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOMandantArbeitsstaetteDetail>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMandantArbeitsstaetteDetail");
                }
                else
                {
                    pContext.AMAMOLOMandantArbeitsstaetteDetail.Clear<AMAMOLOMandantArbeitsstaetteDetail>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOMandantArbeitsstaette>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMandantArbeitsstaette");
                }
                else
                {
                    pContext.AMAMOLOMandantArbeitsstaette.Clear<AMAMOLOMandantArbeitsstaette>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOMandantLohn>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOMandantLohn");
                }
                else
                {
                    pContext.AMAMOLOMandantLohn.Clear<AMAMOLOMandantLohn>();
                }
            }
            // AMALOLohnartSprache runs before AMALOLohnart. AMALOSprache is handled separately,
            // several blocks later.
            if (lDBMandantRepository.TableExist<AMAMOLOLohnartSprache>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohnartSprache");
                }
                else
                {
                    pContext.AMAMOLOLohnartSprache.Clear<AMAMOLOLohnartSprache>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOLohnart>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOLohnart");
                }
                else
                {
                    pContext.AMAMOLOLohnart.Clear<AMAMOLOLohnart>();
                }
            }
            // AMALOFinanzInstitutVertrag and AMALOFinanzInstitutKonto are emptied before
            // AMALOFinanzInstitut.
            if (lDBMandantRepository.TableExist<AMAMOLOFinanzInstitutVertrag>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOFinanzInstitutVertrag");
                }
                else
                {
                    pContext.AMAMOLOFinanzInstitutVertrag.Clear<AMAMOLOFinanzInstitutVertrag>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOFinanzInstitutKonto>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOFinanzInstitutKonto");
                }
                else
                {
                    pContext.AMAMOLOFinanzInstitutKonto.Clear<AMAMOLOFinanzInstitutKonto>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOFinanzInstitut>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOFinanzInstitut");
                }
                else
                {
                    pContext.AMAMOLOFinanzInstitut.Clear<AMAMOLOFinanzInstitut>();
                }
            }
            // The remaining blocks follow the same pattern for single tables.
            // AMALOAbrechnungsPeriode and AMALOKalenderjahr are the last two handled before the
            // parameter delete.
            if (lDBMandantRepository.TableExist<AMAMOLOReport>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOReport");
                }
                else
                {
                    pContext.AMAMOLOReport.Clear<AMAMOLOReport>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOUmrechnungsKurs>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOUmrechnungsKurs");
                }
                else
                {
                    pContext.AMAMOLOUmrechnungsKurs.Clear<AMAMOLOUmrechnungsKurs>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOGruppe>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOGruppe");
                }
                else
                {
                    pContext.AMAMOLOGruppe.Clear<AMAMOLOGruppe>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOAbteilung>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOAbteilung");
                }
                else
                {
                    pContext.AMAMOLOAbteilung.Clear<AMAMOLOAbteilung>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOSprache>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOSprache");
                }
                else
                {
                    pContext.AMAMOLOSprache.Clear<AMAMOLOSprache>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOKontoplanDritte>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOKontoplanDritte");
                }
                else
                {
                    pContext.AMAMOLOKontoplanDritte.Clear<AMAMOLOKontoplanDritte>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOLOAbrechnungsPeriode>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOAbrechnungsPeriode");
                }
                else
                {
                    pContext.AMAMOLOAbrechnungsPeriode.Clear<AMAMOLOAbrechnungsPeriode>();
                }
            }
            // Example on the tracked path: with 3 AMALOMitarbeiter rows and 40 AMALOLohndatenLA
            // rows, 43 entities are tracked as Deleted once this block has run, yet both tables
            // still hold all of their rows until the caller saves pContext.
            if (lDBMandantRepository.TableExist<AMAMOLOKalenderjahr>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMALOKalenderjahr");
                }
                else
                {
                    pContext.AMAMOLOKalenderjahr.Clear<AMAMOLOKalenderjahr>();
                }
            }
            // Parameter rows are removed by raw SQL whatever pLoeschenMitExecuteSQL says, and only
            // the row whose AMAPACode is 'MADBVE' is kept. This statement runs at once, so it is
            // committed even when the tracked removals before it are not.
            pContext.Database.ExecuteSqlRaw($"Delete from AMAALParameter where AMAPACode<>'MADBVE'");
        }
        catch (Exception lException)
        {
            // Any error is logged and swallowed, so a caller cannot tell whether the payroll
            // tables were emptied fully, partly, or not at all.
            AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), false);
        }
    }
    /// <summary>
    /// Empties the client database's e-mail address and template tables. It follows the same
    /// raw-SQL or tracked pattern as the accounting method and saves at the end.
    /// </summary>
    public static void LoeschenMandantDBAllgemein(AOMandantLohnContextCore pContext, bool pLoeschenMitExecuteSQL)
    {
        // Only two tables are handled, inside one protected block, so an exception in the first
        // table's existence check or SQL statement skips the second table as well.
        try
        {
            // Each routine builds its own repository on each call, and none is kept between calls.
            AOMandantRepositoryCore lDBMandantRepository = new AOMandantRepositoryCore(pContext);
            // The entity types here use the AMAMO prefix and the SQL literals use AMAAL, so type,
            // set and table name have to be matched by hand.
            if (lDBMandantRepository.TableExist<AMAMOMandantEMailAdresse>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMAALMandantEMailAdresse");
                }
                else
                { 
                    // Clear swallows its own errors, so a failure while loading the address rows
                    // goes unlogged, and the template table and SaveChanges still run.
                    pContext.AMAMOMandantEMailAdresse.Clear<AMAMOMandantEMailAdresse>();
                }
            }
            if (lDBMandantRepository.TableExist<AMAMOMandantEMailVorlage>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from AMAALMandantEMailVorlage");
                }
                else
                {
                    // After this Clear, the SaveChanges below sends the DELETE statements for both
                    // sets in one call.
                    pContext.AMAMOMandantEMailVorlage.Clear<AMAMOMandantEMailVorlage>();
                }
            }
            // Commits the removals marked by Clear. On the raw SQL path there is nothing tracked
            // left to save.
            pContext.SaveChanges();
        }
    	catch (Exception lException)
    	{
            // GetBaseException follows InnerException to the innermost exception. So when
            // SaveChanges wraps a database error in a DbUpdateException, the log gets the database
            // error's own message and stack trace from ToString.
            AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), false);
    	}
    }
    
    /// <summary>
    /// Empties the shared system tables through the system context. A failure in one table stops
    /// the rest and is only logged.
    /// </summary>
    public static void LoeschenSystemDB(AOSystemContextCore pContext, bool pLoeschenMitExecuteSQL)
    {
        // Works on AOSystemContextCore and AOSystemRepositoryCore instead of the client context.
        // The tables here are reached through the system context's sets and are not tied to any of
        // the three client routines.
        try
        {
            // The repository shares pContext, so TableExist checks the database that the system
            // deletes are sent to.
            AOSystemRepositoryCore lDBSystemRepository = new AOSystemRepositoryCore(pContext);
            if (lDBSystemRepository.TableExist<ASYMOBankenZusatzInfo>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    // This table name is spelled differently from the entity name
                    // ASYMOBankenZusatzInfo, so the SQL has to match the table as it exists in the
                    // database.
                    pContext.Database.ExecuteSqlRaw("Delete from ASYBankenZuastzInfo");
                }
                else
                {
                    pContext.ASYMOBankenZusatzInfo.Clear<ASYMOBankenZusatzInfo>();
                }
            }
            // ASYBCBankenstamm is emptied after the bank supplement table in the block before it.
            if (lDBSystemRepository.TableExist<ASYMOBCBankenstamm>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYBCBankenstamm");
                }
                else
                {
                    pContext.ASYMOBCBankenstamm.Clear<ASYMOBCBankenstamm>();
                }
            }
            if (lDBSystemRepository.TableExist<ASYMOIBANLand>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYIBANLand");
                }
                else
                {
                    pContext.ASYMOIBANLand.Clear<ASYMOIBANLand>();
                }
            }
            // ASYKantone and ASYIBANLand are single tables. On the SQL path each is emptied the
            // moment its block runs.
            if (lDBSystemRepository.TableExist<ASYMOKantone>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYKantone");
                }
                else
                {
                    pContext.ASYMOKantone.Clear<ASYMOKantone>();
                }
            }
            // License rows are deleted together with the reference tables. On the SQL path they
            // are gone before any table below is even checked.
            if (lDBSystemRepository.TableExist<ASYMOLizenz>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYLizenz");
                }
                else
                {
                    // The set used here is ASYLizenz, while the other branches use the
                    // ASYMO-prefixed set names.
                    pContext.ASYLizenz.Clear<ASYMOLizenz>();
                }
            }
            if (lDBSystemRepository.TableExist<ASYMOLogo>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYLogo");
                }
                else
                {
                    pContext.ASYMOLogo.Clear<ASYMOLogo>();
                }
            }
            // Here the ASYPartner block runs before the ASYPartnerDetail blocks, so on the SQL
            // path the partner rows are deleted while detail rows still exist.
            if (lDBSystemRepository.TableExist<ASYMOPartner>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYPartner");
                }
                else
                {
                    pContext.ASYMOPartner.Clear<ASYMOPartner>();
                }
            }
            // On the tracked path, Clear reloads ASYPartnerDetail through the same context, so
            // rows it already tracks are returned as the same tracked instances.
            if (lDBSystemRepository.TableExist<ASYMOPartnerDetail>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYPartnerDetail");
                }
                else
                {
                    pContext.ASYMOPartnerDetail.Clear<ASYMOPartnerDetail>();
                }
            }
            // This block repeats the ASYPartnerDetail step above. The second run finds the table
            // already empty on the SQL path, and on the tracked path it removes rows that are
            // already marked for deletion.
            if (lDBSystemRepository.TableExist<ASYMOPartnerDetail>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYPartnerDetail");
                }
                else
                {
                    pContext.ASYMOPartnerDetail.Clear<ASYMOPartnerDetail>();
                }
            }
            // ASYPlz is emptied two blocks before ASYUmwandlungPlzGemeinde.
            if (lDBSystemRepository.TableExist<ASYMOPlz>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYPlz");
                }
                else
                {
                    pContext.ASYMOPlz.Clear<ASYMOPlz>();
                }
            }
            if (lDBSystemRepository.TableExist<ASYMOStaaten>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYStaaten");
                }
                else
                {
                    pContext.ASYMOStaaten.Clear<ASYMOStaaten>();
                }
            }
            if (lDBSystemRepository.TableExist<ASYMOUmwandlungPlzGemeinde>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYUmwandlungPlzGemeinde");
                }
                else
                {
                    pContext.ASYMOUmwandlungPlzGemeinde.Clear<ASYMOUmwandlungPlzGemeinde>();
                }
            }
            // ASYVersicherung is a set of the system context, separate from the client context's
            // AMAMOLOVersicherung set.
            if (lDBSystemRepository.TableExist<ASYMOVersicherung>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYVersicherung");
                }
                else
                {
                    pContext.ASYMOVersicherung.Clear<ASYMOVersicherung>();
                }
            }
            // ASYWaehrung is the last table. After it, one SaveChanges commits the tracked
            // removals for every system set at once.
            if (lDBSystemRepository.TableExist<ASYMOWaehrung>())
            {
                if (pLoeschenMitExecuteSQL)
                {
                    pContext.Database.ExecuteSqlRaw("Delete from ASYWaehrung");
                }
                else
                {
                    pContext.ASYMOWaehrung.Clear<ASYMOWaehrung>();
                }
            }
            // If this save fails, tables emptied by raw SQL before it remain empty while the
            // tracked removals are discarded.
            pContext.SaveChanges();
        }
    	catch (Exception lException)
    	{
            // The exception is logged and not rethrown, so the caller carries on whether none,
            // some or all of the system tables were emptied.
            AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), false);
    	}
    }
}
