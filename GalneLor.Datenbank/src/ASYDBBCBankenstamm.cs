/*
 * Reads and writes bank master rows (ASYMOBCBankenstamm) through a context the caller passes in,
 * either through an AOSystemRepositoryCore built new in each method or through the context's
 * ASYMOBCBankenstamm set directly. Three SelectOne overloads look a row up by ID, by BC number
 * plus branch, or by BC number alone. SelectNachbearbeitung uses the BC-number overload to attach
 * a copy of the head-office row to a financial institute. DoBulkCopy loads ASYMOBCBankenstammDB
 * rows and picks its path from the global database-system setting: SqlBulkCopy for MSSD and any
 * value not listed, otherwise mapping the rows to entities and calling InsertList on a context of
 * its own. Every method logs an exception at error level and rethrows it.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using Microsoft.Data.SqlClient;
using EFCore.BulkExtensions;


namespace GalneLor.Datenbank
{
    /// <summary>
    /// Datenbankklasse für BCBankenstamm
    /// Alle Statements mit LINQ (Language Integrated Query)
    /// Als ORM-Mapper Entity Framework Core 6
    /// </summary>
    public class ASYDBBCBankenstamm
    {
        /// <summary>
        /// BCBankenstamm aufgrund Schlüssel ASYBCBID auswählen
        /// </summary>
        public static ASYMOBCBankenstamm SelectOne(AOSystemContextCore pContextSystem, ASYMOBCBankenstamm pBCBankenstamm)
        {
            // Only ASYBCBID of the passed object is read; the result is the first row the
            // repository yields for that ID, or null when either argument is null or no row
            // matches.
            try
            {
                if (pContextSystem != null && pBCBankenstamm != null)
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    foreach (ASYMOBCBankenstamm one in lSystemRepository.Select<ASYMOBCBankenstamm>(one => one.ASYBCBID == pBCBankenstamm.ASYBCBID))
                    {
                        // Returning inside the loop ends the enumeration at the first element, so
                        // any further matches are ignored.
                        return one;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                // Only the message is logged, then the same exception is rethrown, so callers
                // still see the failure.
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }

        /// <summary>
        /// FinanzInstitut nachbearbeiten aufgrund Unterdatensätze
        /// </summary>
        public static void SelectNachbearbeitung(AOSystemContextCore pContextSystem, AMAMOLOFinanzInstitut pFinanzInstitut)
        {
            try
            {
                // Nothing happens for a null institute or a head-office BC number of zero or
                // below; ClearingBankenstamm then keeps whatever value it already had.
                if (pFinanzInstitut != null && pFinanzInstitut.AMAFIBCNrHauptsitz > 0)
                {
                    // This looks up by BC number alone, so if several branches share that number,
                    // the first row yielded wins. A null pContextSystem makes SelectOne return
                    // null rather than throw, which leaves the institute unchanged.
                    ASYMOBCBankenstamm lBankenstamm = ASYDBBCBankenstamm.SelectOne(pContextSystem, pFinanzInstitut.AMAFIBCNrHauptsitz);
                    // On a match, the institute receives the result of DeepClone, not the instance
                    // the query returned.
                    if (lBankenstamm != null)
                        pFinanzInstitut.ClearingBankenstamm = lBankenstamm.DeepClone<ASYMOBCBankenstamm>();
                }
            }
            catch (Exception e)
            {
                // Unlike the other methods, this logs GetBaseException().ToString(), which is the
                // innermost exception with its type and stack trace.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true, "");
                throw e;
            }
        }

        /// <summary>
        /// BCBankenstamm aufgrund BC-Nummer und Filiale auswählen
        /// </summary>
        public static ASYMOBCBankenstamm SelectOne(AOSystemContextCore pContextSystem, int pBCNr, string pFiliale)
        {
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    // Both the BC number and the branch ID must match; the first matching row is
                    // returned, or null when the context is null or no row matches.
                    foreach (ASYMOBCBankenstamm one in lSystemRepository.Select<ASYMOBCBankenstamm>(one => one.ASYBCBBCNr == pBCNr && one.ASYBCBFilialID == pFiliale))
                    {
                        return one;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }

        /// <summary>
        /// BCBankenstamm aufgrund BC-Nr auswählen
        /// </summary>
        public static ASYMOBCBankenstamm SelectOne(AOSystemContextCore pContextSystem, int pBCNr)
        {
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    // This matches on BC number only and ignores the branch, so with several
                    // branches per number the result is whichever row the repository yields first.
                    foreach (ASYMOBCBankenstamm one in lSystemRepository.Select<ASYMOBCBankenstamm>(one => one.ASYBCBBCNr == pBCNr))
                    {
                        return one;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }
        /// <summary>
        /// Alle BCBankenstamm auswählen
        /// </summary>
        public static ObservableCollection<ASYMOBCBankenstamm> SelectAll(AOSystemContextCore pContextSystem)
        {
            ObservableCollection<ASYMOBCBankenstamm> lReturn = new ObservableCollection<ASYMOBCBankenstamm>();
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    // When the table does not exist, an empty collection is returned and no query
                    // is run.
                    if (lSystemRepository.TableExist<ASYMOBCBankenstamm>())
                    {
                        // Only rows with ASYBCBGruppe above 1 are included. No AsNoTracking is
                        // used, so the returned entities are tracked by pContextSystem, and the
                        // DisplayText assignments below happen on those tracked instances.
                        IQueryable<ASYMOBCBankenstamm> lBankenstamm = pContextSystem.ASYMOBCBankenstamm.Where(w => w.ASYBCBGruppe > 1);
                        lReturn.Clear();
                        foreach (ASYMOBCBankenstamm lBank in lBankenstamm)
                        {
                            // Builds the list text from number, name, postcode and town; for BC
                            // number 100, name "A", Plz "8000" and Ort "B", it reads "100 - A,
                            // 8000 - B".
                            lBank.DisplayText = lBank.ASYBCBBCNr.ToString() + " - " + lBank.ASYBCBName + ", " + lBank.ASYBCBPlz + " - " + lBank.ASYBCBOrt;
                            lReturn.Add(lBank);
                        }
                    }
                }
                return lReturn;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }

        /// <summary>
        /// Alle BCBankenstamm auswählen
        /// </summary>
        public static List<ASYMOBCBankenstamm> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            List<ASYMOBCBankenstamm> lReturn = new List<ASYMOBCBankenstamm>();
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    // Unlike SelectAll, every row is returned whatever its ASYBCBGruppe,
                    // untracked, and without DisplayText being set; a missing table yields an
                    // empty list.
                    if (lSystemRepository.TableExist<ASYMOBCBankenstamm>())
                    {
                        List<ASYMOBCBankenstamm> lMOBankenstamm = pContextSystem.ASYMOBCBankenstamm.AsNoTracking().ToList();
                        lReturn.Clear();
                        foreach (ASYMOBCBankenstamm one in lMOBankenstamm)
                        {
                            lReturn.Add(one);
                        }
                    }
                }
                return lReturn;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }

        /// <summary>
        /// BCBankenstamm einfügen
        /// </summary>
        public static void Insert(AOSystemContextCore pContextSystem, ASYMOBCBankenstamm pBCBankenstamm)
        {
            if (pContextSystem != null && pBCBankenstamm != null)
            {
                try
                {
                    // Rows with a BC number of zero or below are skipped without an error, so the
                    // caller gets no sign that nothing was inserted.
                    if (pBCBankenstamm.ASYBCBBCNr > 0)
                    {
                        AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                        lSystemRepository.Insert(pBCBankenstamm);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                    throw e;
                }
            }
        }

        /// <summary>
        /// Liste BCBankenstamm einfügen
        /// </summary>
        public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOBCBankenstamm> pListBCBankenstamm)
        {
            try
            {
                // A null or empty list does nothing. The whole list goes to the repository in one
                // call with no per-row BC-number check, unlike Insert; DoBulkCopy calls
                // SaveChanges on its own context afterwards.
                if (pContextSystem != null && pListBCBankenstamm != null && pListBCBankenstamm.Count > 0)
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    lSystemRepository.InsertList(pListBCBankenstamm);
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }

        /// <summary>
        /// Do BulkCopy für Bankenstamm
        /// </summary>
        public static void DoBulkCopy(bool keepNulls, List<ASYMOBCBankenstammDB> reader)
        {
            try
            {
                // The global setting is converted to a short and compared with enum values cast to
                // int; a value outside the listed cases falls to the default branch, which behaves
                // like MSSD.
                int lGLDatenbankSystemEnum = Convert.ToInt16(AALGlobal.GLDatenbankSystemEnum);
                switch (lGLDatenbankSystemEnum)
                {
                    case (int)AALGlobal.GLEnumDatenbankSystem.LOCAL:
                        // Copies each of the 24 columns from the DB row type into the entity type,
                        // ASYBCBID included, so keys come from the input. The same mapping is
                        // repeated for MYSQ and SLTE, so a new column has to be added in all three
                        // places. A null reader makes Select throw ArgumentNullException, which is
                        // logged and rethrown.
                        List<ASYMOBCBankenstamm> lBankenstamm = reader.Select(x => new ASYMOBCBankenstamm
                        {
                            ASYBCBID = x.ASYBCBID,
                            ASYBCBGruppe = x.ASYBCBGruppe,
                            ASYBCBBCNr = x.ASYBCBBCNr,
                            ASYBCBFilialID = x.ASYBCBFilialID,
                            ASYBCBBCNrNeu = x.ASYBCBBCNrNeu,
                            ASYBCBSICNr = x.ASYBCBSICNr,
                            ASYBCBHauptsitz = x.ASYBCBHauptsitz,
                            ASYBCBBCArt = x.ASYBCBBCArt,
                            ASYBCGueltigAb = x.ASYBCGueltigAb,
                            ASYBCBSIC = x.ASYBCBSIC,
                            ASYBCBEuroSIC = x.ASYBCBEuroSIC,
                            ASYBCBSprache = x.ASYBCBSprache,
                            ASYBCBKurzBez = x.ASYBCBKurzBez,
                            ASYBCBName = x.ASYBCBName,
                            ASYBCBStrasse = x.ASYBCBStrasse,
                            ASYBCBPostfach = x.ASYBCBPostfach,
                            ASYBCBPlz = x.ASYBCBPlz,
                            ASYBCBOrt = x.ASYBCBOrt,
                            ASYBCBTelefon = x.ASYBCBTelefon,
                            ASYBCBFax = x.ASYBCBFax,
                            ASYBCBVorwahl = x.ASYBCBVorwahl,
                            ASYBCBLandcode = x.ASYBCBLandcode,
                            ASYBCBPostkonto = x.ASYBCBPostkonto,
                            ASYBCBSWIFT = x.ASYBCBSWIFT,
                        }).ToList();
                        // A separate context is opened on the global connection string and
                        // disposed after SaveChanges, so the caller's contexts are not involved.
                        // With an empty reader, InsertList does nothing and SaveChanges has
                        // nothing to write.
                        using (AOSystemContextCore lSystemCoreSQLite = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            ASYDBBCBankenstamm.InsertList(lSystemCoreSQLite, lBankenstamm);
                            lSystemCoreSQLite.SaveChanges();
                        }
                        break;
                    case (int)AALGlobal.GLEnumDatenbankSystem.MSSD: // MS SQL
                        // Writes straight to table ASYBCBankenstamm from the DataTable built by
                        // Ext_ToDataTable, without Entity Framework. Without ColumnMappings,
                        // SqlBulkCopy matches columns by ordinal position, so the DataTable's
                        // column order must line up with the table's.
                        using (SqlBulkCopy sqlBulk = new SqlBulkCopy(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            sqlBulk.DestinationTableName = "ASYBCBankenstamm";
                            sqlBulk.WriteToServer(reader.Ext_ToDataTable());
                        }
                        break;
                    case (int)AALGlobal.GLEnumDatenbankSystem.MYSQ:
                        List<ASYMOBCBankenstamm> lBankenstamm2 = reader.Select(x => new ASYMOBCBankenstamm
                        {
                            ASYBCBID = x.ASYBCBID,
                            ASYBCBGruppe = x.ASYBCBGruppe,
                            ASYBCBBCNr = x.ASYBCBBCNr,
                            ASYBCBFilialID = x.ASYBCBFilialID,
                            ASYBCBBCNrNeu = x.ASYBCBBCNrNeu,
                            ASYBCBSICNr = x.ASYBCBSICNr,
                            ASYBCBHauptsitz = x.ASYBCBHauptsitz,
                            ASYBCBBCArt = x.ASYBCBBCArt,
                            ASYBCGueltigAb = x.ASYBCGueltigAb,
                            ASYBCBSIC = x.ASYBCBSIC,
                            ASYBCBEuroSIC = x.ASYBCBEuroSIC,
                            ASYBCBSprache = x.ASYBCBSprache,
                            ASYBCBKurzBez = x.ASYBCBKurzBez,
                            ASYBCBName = x.ASYBCBName,
                            ASYBCBStrasse = x.ASYBCBStrasse,
                            ASYBCBPostfach = x.ASYBCBPostfach,
                            ASYBCBPlz = x.ASYBCBPlz,
                            ASYBCBOrt = x.ASYBCBOrt,
                            ASYBCBTelefon = x.ASYBCBTelefon,
                            ASYBCBFax = x.ASYBCBFax,
                            ASYBCBVorwahl = x.ASYBCBVorwahl,
                            ASYBCBLandcode = x.ASYBCBLandcode,
                            ASYBCBPostkonto = x.ASYBCBPostkonto,
                            ASYBCBSWIFT = x.ASYBCBSWIFT,
                        }).ToList();
                        // Same insert-then-save sequence as the LOCAL branch, on a new context
                        // opened from the global connection string.
                        using (AOSystemContextCore lSystemCore2PostgreSQL = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            ASYDBBCBankenstamm.InsertList(lSystemCore2PostgreSQL, lBankenstamm2);
                            lSystemCore2PostgreSQL.SaveChanges();
                        }
                        break;
                    case (int)AALGlobal.GLEnumDatenbankSystem.SLTE:
                        List<ASYMOBCBankenstamm> lBankenstamm5 = reader.Select(x => new ASYMOBCBankenstamm
                        {
                            ASYBCBID = x.ASYBCBID,
                            ASYBCBGruppe = x.ASYBCBGruppe,
                            ASYBCBBCNr = x.ASYBCBBCNr,
                            ASYBCBFilialID = x.ASYBCBFilialID,
                            ASYBCBBCNrNeu = x.ASYBCBBCNrNeu,
                            ASYBCBSICNr = x.ASYBCBSICNr,
                            ASYBCBHauptsitz = x.ASYBCBHauptsitz,
                            ASYBCBBCArt = x.ASYBCBBCArt,
                            ASYBCGueltigAb = x.ASYBCGueltigAb,
                            ASYBCBSIC = x.ASYBCBSIC,
                            ASYBCBEuroSIC = x.ASYBCBEuroSIC,
                            ASYBCBSprache = x.ASYBCBSprache,
                            ASYBCBKurzBez = x.ASYBCBKurzBez,
                            ASYBCBName = x.ASYBCBName,
                            ASYBCBStrasse = x.ASYBCBStrasse,
                            ASYBCBPostfach = x.ASYBCBPostfach,
                            ASYBCBPlz = x.ASYBCBPlz,
                            ASYBCBOrt = x.ASYBCBOrt,
                            ASYBCBTelefon = x.ASYBCBTelefon,
                            ASYBCBFax = x.ASYBCBFax,
                            ASYBCBVorwahl = x.ASYBCBVorwahl,
                            ASYBCBLandcode = x.ASYBCBLandcode,
                            ASYBCBPostkonto = x.ASYBCBPostkonto,
                            ASYBCBSWIFT = x.ASYBCBSWIFT,
                        }).ToList();
                        // Same insert-then-save sequence as the LOCAL branch; the context is
                        // disposed when the using block ends.
                        using (AOSystemContextCore lSystemCore2SQLCloud = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            ASYDBBCBankenstamm.InsertList(lSystemCore2SQLCloud, lBankenstamm5);
                            lSystemCore2SQLCloud.SaveChanges();
                        }
                        break;
                    default:
                        // Identical to the MSSD branch, so any setting not listed above is written
                        // through SqlBulkCopy.
                        using (SqlBulkCopy sqlBulk = new SqlBulkCopy(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            sqlBulk.DestinationTableName = "ASYBCBankenstamm";
                            sqlBulk.WriteToServer(reader.Ext_ToDataTable());
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                throw e;
            }
        }

        /// <summary>
        /// BCBankenstamm löschen
        /// </summary>
        public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOBCBankenstamm pBCBankenstamm)
        {
            // A null argument or a BC number of zero or below skips the delete without any error.
            if (pContextSystem != null && pBCBankenstamm != null && pBCBankenstamm.ASYBCBBCNr > 0)
            {
                try
                {
                    AOSystemRepositoryCore lSystemRepository = new AOSystemRepositoryCore(pContextSystem);
                    lSystemRepository.Delete(pBCBankenstamm);
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.Message, true, "");
                    throw e;
                }
            }
        }


    }
}
