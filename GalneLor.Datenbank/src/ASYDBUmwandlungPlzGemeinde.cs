/*
 * Reads and writes the ASYMOUmwandlungPlzGemeinde table, whose rows link a postal code and suffix
 * to a municipality number, short name and canton code. The read methods turn rows into
 * ASYMOStrukGemeinde objects with a display text of the form "number - name - canton".
 * SelectOneFromListOrDB checks the global list AALGlobal.GLListGemeinden first and queries the
 * database only when that list is missing or empty. Inserts go through AOSystemRepositoryCore, and
 * DoBulkCopy picks the load path from the configured database system. Every try block logs the
 * exception message through AALGlobalLog and throws the exception again.
 */
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Static helper class with no state of its own; the only shared data it reads are the
    /// AALGlobal settings and the cached municipality list.
    /// </summary>
    public class ASYDBUmwandlungPlzGemeinde
    {
        /// <summary>
        /// Returns the municipality whose number matches pGemeinde.GemeindeNr, or null when
        /// pGemeinde is null or no match is found.
        /// </summary>
        public static ASYMOStrukGemeinde SelectOneFromListOrDB(AOSystemContextCore pContextSystem, ASYMOStrukGemeinde pGemeinde)
        {
            ASYMOStrukGemeinde struktur = null;

            try
            {
                if (pGemeinde != null)
                {
                    // The cache is trusted whenever it holds any entries, so a number missing from
                    // a filled cache returns null without a database lookup.
                    if (AALGlobal.GLListGemeinden != null && AALGlobal.GLListGemeinden.Count > 0)
                    {
                        struktur = AALGlobal.GLListGemeinden.FirstOrDefault(f => f.GemeindeNr == pGemeinde.GemeindeNr);
                    }
                    else
                    {
                        // A caller's context is reused when given; otherwise a short-lived context
                        // is built from the global connection string.
                        if (pContextSystem != null)
                        {
                            struktur = SelectOne(pContextSystem, pGemeinde);
                        }
                        else
                        {
                            // The using block disposes the context it created here, so the result
                            // must not depend on that context after return.
                            using (AOSystemContextCore cx = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                            {
                                AOSystemContextCore.CheckDbConnectionOpen(cx);
                                struktur = SelectOne(cx, pGemeinde);
                            }
                        }
                    }
                }
                return struktur;
            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.Message, true);
                throw exp;
            }
        }

        /// <summary>
        /// Looks up one municipality by number in the mapping table and returns the first projected
        /// match, or null.
        /// </summary>
        public static ASYMOStrukGemeinde SelectOne(AOSystemContextCore pContextSystem, ASYMOStrukGemeinde pGemeinde)
        {
            try
            {
                if (pContextSystem != null && pGemeinde != null)
                {
                    // Only number, name and canton are projected, so Distinct merges rows that
                    // repeat the same triple under different postal codes into one candidate.
                    var query = pContextSystem.ASYMOUmwandlungPlzGemeinde.Select(s => new { ASYUMGemeindeNr = s.ASYUMGemeindeNr, ASYUMGemeindeNameK = s.ASYUMGemeindeNameK, ASYUMKantonCD = s.ASYUMKantonCD })
                                                                          .Distinct()
                                                                          .Where(w => w.ASYUMGemeindeNr == pGemeinde.GemeindeNr)
                                                                          .OrderBy(o => o.ASYUMGemeindeNr)
                                                                          .AsNoTracking()
                                                                          .ToList();

                    // The loop returns on its first pass, so at most one result is built; with
                    // ordering by number the earliest entry wins.
                    foreach (var item in query)
                    {
                        var struktur = new ASYMOStrukGemeinde();

                        struktur.GemeindeNr = item.ASYUMGemeindeNr;
                        struktur.GemeindeName = item.ASYUMGemeindeNameK;
                        struktur.KantonCD = item.ASYUMKantonCD;
                        // For number 12, name "A" and canton "B" this yields "12 - A - B".
                        struktur.DisplayText = struktur.GemeindeNr + " - " + struktur.GemeindeName + " - " + struktur.KantonCD;

                        return struktur;
                    }
                }
                // Reached when the context or pGemeinde is null, or when the query found no row.
                return null;

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.Message, true);
                throw exp;
            }
        }

        /// <summary>
        /// Builds a list of every distinct municipality in the mapping table, sorted by number;
        /// with a null context the list comes back empty.
        /// </summary>
        public static ObservableCollection<ASYMOStrukGemeinde> SelectAlleGemeinden(AOSystemContextCore pContextSystem)
        {
            var liste = new ObservableCollection<ASYMOStrukGemeinde>();

            try
            {
                if (pContextSystem != null)
                {

                    // Projection plus Distinct keeps one entry per number, name and canton
                    // combination, even when the table lists it under several postal codes.
                    var query = pContextSystem.ASYMOUmwandlungPlzGemeinde.Select(s => new { ASYUMGemeindeNr = s.ASYUMGemeindeNr, ASYUMGemeindeNameK = s.ASYUMGemeindeNameK, ASYUMKantonCD = s.ASYUMKantonCD })
                                                                          .Distinct()
                                                                          .OrderBy(o => o.ASYUMGemeindeNr)
                                                                          .AsNoTracking()
                                                                          .ToList();

                    liste.Clear();

                    foreach (var item in query)
                    {
                        var struktur = new ASYMOStrukGemeinde();

                        struktur.GemeindeNr = item.ASYUMGemeindeNr;
                        struktur.GemeindeName = item.ASYUMGemeindeNameK;
                        struktur.KantonCD = item.ASYUMKantonCD;
                        struktur.DisplayText = struktur.GemeindeNr + " - " + struktur.GemeindeName + " - " + struktur.KantonCD;

                        liste.Add(struktur);

                    }
                }
                return liste;

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.Message, true);
                throw exp;
            }
        }

        /// <summary>
        /// Returns the full, untracked table rows.
        /// </summary>
        public static List<ASYMOUmwandlungPlzGemeinde> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            var liste = new List<ASYMOUmwandlungPlzGemeinde>();

            try
            {
                if (pContextSystem != null)
                {
                    var tableRepo = new AOSystemRepositoryCore(pContextSystem);

                    // The table is checked first, so a missing table gives an empty list instead
                    // of a query error.
                    if (tableRepo.TableExist<ASYMOUmwandlungPlzGemeinde>() == true)
                    {
                        var query = (from data in pContextSystem.ASYMOUmwandlungPlzGemeinde select data).AsNoTracking().ToList();

                        foreach (var item in query)
                        {
                            liste.Add(item);
                        }
                    }
                }
                return liste;

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.Message, true);
                throw exp;
            }
        }

        /// <summary>
        /// Lists the municipalities mapped to one postal code and suffix, one entry per matching
        /// row, ordered by municipality number.
        /// </summary>
        public static ObservableCollection<ASYMOStrukGemeinde> SelectAlleAnhandPlz(AOSystemContextCore pContextSystem, ASYMOPlz pPlz)
        {
            var liste = new ObservableCollection<ASYMOStrukGemeinde>();

            try
            {
                // This method builds its own context from the global connection string and does
                // not use pContextSystem.
                using (var cx = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                {
                    AOSystemContextCore.CheckDbConnectionOpen(cx);

                    if (cx != null && pPlz != null)
                    {
                        // Both the postal code and its suffix must match, so the same code with a
                        // different suffix is not included.
                        var query = (from s in cx.ASYMOUmwandlungPlzGemeinde where s.ASYUMPlz == pPlz.ASYPZPlz && s.ASYUMPlzZusatz == pPlz.ASYPZPlzZusatz select s).OrderBy(o => o.ASYUMGemeindeNr).AsNoTracking().ToList();

                        liste.Clear();
                        foreach (var item in query)
                        {
                            var struktur = new ASYMOStrukGemeinde();

                            struktur.GemeindeNr = item.ASYUMGemeindeNr;
                            struktur.GemeindeName = item.ASYUMGemeindeNameK;
                            struktur.KantonCD = item.ASYUMKantonCD;
                            struktur.DisplayText = struktur.GemeindeNr + " - " + struktur.GemeindeName + " - " + struktur.KantonCD;

                            liste.Add(struktur);

                        }
                    }
                }
                return liste;

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.Message, true);
                throw exp;
            }
        }

        /// <summary>
        /// Adds one mapping row through the repository; a null context or null row does nothing.
        /// </summary>
        public static void Insert(AOSystemContextCore pContextSystem, ASYMOUmwandlungPlzGemeinde pUmwandlungPlzGemeinde)
        {
            if (pContextSystem != null && pUmwandlungPlzGemeinde != null)
            {
                try
                {
                    // Rows whose postal code is zero or negative are skipped silently.
                    if (pUmwandlungPlzGemeinde.ASYUMPlz > 0)
                    {
                        var tableRepo = new AOSystemRepositoryCore(pContextSystem);
                        tableRepo.Insert<ASYMOUmwandlungPlzGemeinde>(pUmwandlungPlzGemeinde);
                    }
                }
                catch (Exception exp)
                {
                    AALGlobalLog.Write(TraceLevel.Error, exp.Message, true);
                    throw exp;
                }
            }
        }

        /// <summary>
        /// Adds all rows at once through the repository; a null context, null list or empty list
        /// does nothing.
        /// </summary>
        public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOUmwandlungPlzGemeinde> pListUmwandlungPlzGemeinde)
        {
            try
            {
                if ((pContextSystem != null) && (pListUmwandlungPlzGemeinde != null && pListUmwandlungPlzGemeinde.Count > 0))
                {
                    var tableRepo = new AOSystemRepositoryCore(pContextSystem);
                    tableRepo.InsertList<ASYMOUmwandlungPlzGemeinde>(pListUmwandlungPlzGemeinde);
                }
            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.Message, true);
                throw exp;
            }
        }
        /// <summary>
        /// Loads a list of DB-model rows into the mapping table, using entity inserts or
        /// SqlBulkCopy depending on the configured database system.
        /// </summary>
        public static void DoBulkCopy(bool keepNulls, List<ASYMOUmwandlungPlzGemeindeDB> reader)
        {
            try
            {
                // The configured enum is converted to a number so it can be compared with the enum
                // members cast to int in the cases below.
                int i = Convert.ToInt16(AALGlobal.GLDatenbankSystemEnum);

                switch (i)
                {
                    // Each field, including ASYUMID, is copied into an entity, so the stored IDs
                    // come from the source list rather than being generated here.
                    case (int)AALGlobal.GLEnumDatenbankSystem.LOCAL:
                        var ls1 = reader.Select(x => new ASYMOUmwandlungPlzGemeinde
                        {
                            ASYUMID = x.ASYUMID,
                            ASYUMPlz = x.ASYUMPlz,
                            ASYUMPlzZusatz = x.ASYUMPlzZusatz,
                            ASYUMPlzNameK = x.ASYUMPlzNameK,
                            ASYUMProzentInGDE = x.ASYUMProzentInGDE,
                            ASYUMKantonCD = x.ASYUMKantonCD,
                            ASYUMGemeindeNr = x.ASYUMGemeindeNr,
                            ASYUMGemeindeNameK = x.ASYUMGemeindeNameK
                        }).ToList();

                        using (var cx = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            InsertList(cx, ls1);
                            // SaveChanges runs after InsertList on the same context, before that
                            // context is disposed.
                            cx.SaveChanges();
                        }
                        break;

                    // SqlBulkCopy writes straight to the server without Entity Framework.
                    case (int)AALGlobal.GLEnumDatenbankSystem.MSSD:
                        using (var bc = new SqlBulkCopy(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            // With no column mappings set, SqlBulkCopy matches columns by
                            // position, so the DataTable column order must match the table's
                            // column order.
                            bc.DestinationTableName = "ASYUmwandlungPlzGemeinde";
                            bc.WriteToServer(reader.Ext_ToDataTable());
                        }
                        break;

                    // Same entity copy and insert path as the LOCAL case.
                    case (int)AALGlobal.GLEnumDatenbankSystem.MYSQ:
                        var ls3 = reader.Select(x => new ASYMOUmwandlungPlzGemeinde
                        {
                            ASYUMID = x.ASYUMID,
                            ASYUMPlz = x.ASYUMPlz,
                            ASYUMPlzZusatz = x.ASYUMPlzZusatz,
                            ASYUMPlzNameK = x.ASYUMPlzNameK,
                            ASYUMProzentInGDE = x.ASYUMProzentInGDE,
                            ASYUMKantonCD = x.ASYUMKantonCD,
                            ASYUMGemeindeNr = x.ASYUMGemeindeNr,
                            ASYUMGemeindeNameK = x.ASYUMGemeindeNameK
                        }).ToList();

                        using (var cx = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            InsertList(cx, ls3);
                            cx.SaveChanges();
                        }
                        break;

                    // Same entity copy and insert path as the LOCAL case.
                    case (int)AALGlobal.GLEnumDatenbankSystem.SLTE:
                        var ls5 = reader.Select(x => new ASYMOUmwandlungPlzGemeinde
                        {
                            ASYUMID = x.ASYUMID,
                            ASYUMPlz = x.ASYUMPlz,
                            ASYUMPlzZusatz = x.ASYUMPlzZusatz,
                            ASYUMPlzNameK = x.ASYUMPlzNameK,
                            ASYUMProzentInGDE = x.ASYUMProzentInGDE,
                            ASYUMKantonCD = x.ASYUMKantonCD,
                            ASYUMGemeindeNr = x.ASYUMGemeindeNr,
                            ASYUMGemeindeNameK = x.ASYUMGemeindeNameK
                        }).ToList();

                        using (var cx = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            InsertList(cx, ls5);
                            cx.SaveChanges();
                        }
                        break;

                    // Any other configured value is handled the same way as MSSD, with
                    // SqlBulkCopy.
                    default:
                        using (var bc = new SqlBulkCopy(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            bc.DestinationTableName = "ASYUmwandlungPlzGemeinde";
                            bc.WriteToServer(reader.Ext_ToDataTable());
                        }
                        break;

                }
            }

            catch (Exception exp)
            {
                // Logged here, then passed on to the caller, so a failed load is never silent.
                AALGlobalLog.Write(TraceLevel.Error, exp.Message, true);
                throw exp;
            }
        }
    }
}
