/*
 * Static helpers that read and write country records (ASYMOStaaten) through AOSystemContextCore,
 * or through the global lists in AALGlobal when those are filled. The ...FromListOrDB methods
 * check the matching global list first and call SelectOne or SelectAll only when that list is null
 * or empty. The database reads attach a display name picked from the user's language code. Inserts
 * and deletes go through AOSystemRepositoryCore, while DoBulkCopy chooses Entity Framework or
 * SqlBulkCopy according to the configured database engine. Every method writes the exception
 * message to AALGlobalLog and then throws it again to the caller.
 */
#region Import

using GalneLor.Global;
using GalneLor.Model;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;

#endregion Import

namespace GalneLor.Datenbank
{
    /// <summary>
    /// The class has no fields; the only shared state it reads is the country lists and connection
    /// settings held in AALGlobal.
    /// </summary>
    public class ASYDBStaaten
    {
        /// <summary>
        /// Get One Country by code.
        /// Use list if populated,otherwise query it from database.
        /// </summary>
        public static ASYMOStaaten SelectOneFromListOrDB(AOSystemContextCore pContextSystem, ASYMOStaaten pStaat, string pBenutzerSprache)
        {
            // Stays null when pStaat is null, or when no row or list entry has the requested code.
            ASYMOStaaten lStaat = null;

            try
            {
                if (pStaat != null)
                {
                    // An empty list counts as not loaded, so lookups fall through to the database
                    // until GLListStaaten holds at least one entry.
                    if (AALGlobal.GLListStaaten != null && AALGlobal.GLListStaaten.Count > 0)
                    {
                        // Matches on the code only and ignores pBenutzerSprache, so the entry
                        // keeps whatever ASYSTBezeichnung it already had; if the list is filled
                        // but lacks the code, null is returned and the database is not queried.
                        lStaat = AALGlobal.GLListStaaten.FirstOrDefault(f => f.ASYSTStaatCode == pStaat.ASYSTStaatCode);
                    }
                    else
                    {
                        if (pContextSystem != null)
                        {
                            lStaat = SelectOne(pContextSystem, pStaat, pBenutzerSprache);
                        }
                        else
                        {
                            // Without a caller context, a short-lived one is built from the global
                            // connection string, opened, used for one query and disposed at the
                            // end of the using block.
                            using (AOSystemContextCore lContextSystem = new(AALGlobal.GLDatenbankSystemConnectionString))
                            {
                                AOSystemContextCore.CheckDbConnectionOpen(lContextSystem);
                                lStaat = SelectOne(lContextSystem, pStaat, pBenutzerSprache);
                            }
                        }
                    }
                }

                return lStaat;
            }
            catch (Exception e)
            {
                // The third argument is false here, while every other method in this class passes
                // true.
                AALGlobalLog.Write(TraceLevel.Error, e.Message, false);
                throw e;
            }
        }

        /// <summary>
        /// Get one Country by code.
        /// </summary>
        public static ASYMOStaaten SelectOne(AOSystemContextCore pContextSystem, ASYMOStaaten pStaat, string pBenutzerSprache)
        {
            try
            {
                if (pContextSystem != null)
                {
                    // AsNoTracking means that setting ASYSTBezeichnung below changes only the
                    // returned object and never marks the row for saving; all rows with the code
                    // are loaded, but the loop returns on the first one.
                    foreach (ASYMOStaaten? one in pContextSystem.ASYMOStaaten.AsNoTracking().Where(one => one.ASYSTStaatCode == pStaat.ASYSTStaatCode).ToList())
                    {
                        // "fr-CH" picks the French name, "it-CH" the Italian and "en-US" the
                        // English; any other value, including null, "de-CH" or "fr-FR", falls to
                        // the German name.
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH":
                                one.ASYSTBezeichnung = one.ASYSTBezeichnungFR;
                                break;

                            case "it-CH":
                                one.ASYSTBezeichnung = one.ASYSTBezeichnungIT;
                                break;

                            case "en-US":
                                one.ASYSTBezeichnung = one.ASYSTBezeichnungEN;
                                break;

                            default:
                                one.ASYSTBezeichnung = one.ASYSTBezeichnungDE;
                                break;
                        }

                        return one;
                    }
                }

                // Reached when the context is null or no row has the code, because the loop body
                // never runs.
                return null;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true);
                throw e;
            }
        }

        /// <summary>
        /// Get all available Countries from Database
        /// </summary>
        public static ObservableCollection<ASYMOStaaten> SelectAllFromListOrDB(AOSystemContextCore pContextSystem, string pBenutzerSprache, bool pInklusivCode11_22 = false)
        {
            ObservableCollection<ASYMOStaaten> lListStaaten = new();
            try
            {
                // The flag picks the list: true returns GLListStaaten, false returns GLListLand;
                // the shared collection object itself is handed out, so changes made by the caller
                // reach the global list.
                if (pInklusivCode11_22)
                {
                    if (AALGlobal.GLListStaaten != null && AALGlobal.GLListStaaten.Count > 0)
                    {
                        return AALGlobal.GLListStaaten;
                    }
                }
                else
                {
                    if (AALGlobal.GLListLand != null && AALGlobal.GLListLand.Count > 0)
                    {
                        return AALGlobal.GLListLand;
                    }
                }

                // The result of SelectAll is not stored in either global list, so each call with
                // an empty list queries the database again.
                return SelectAll(pContextSystem, pBenutzerSprache, pInklusivCode11_22);
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true);
                throw e;
            }
        }

        /// <summary>
        /// Get all available Countries from database prepared for XML Serializing.
        /// </summary>
        public static List<ASYMOStaaten> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            List<ASYMOStaaten> lListStaaten = new();
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore lRepositorySystem = new(pContextSystem);
                    // If the context is null or the table does not exist, an empty list is
                    // returned and no query runs.
                    if (lRepositorySystem.TableExist<ASYMOStaaten>())
                    {
                        // Rows are returned as stored: no language name is chosen and DisplayText
                        // is not set.
                        foreach (ASYMOStaaten staat in pContextSystem.ASYMOStaaten.AsNoTracking().ToList())
                        {
                            lListStaaten.Add(staat);
                        }
                    }
                }

                return lListStaaten;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true);
                throw e;
            }
        }

        /// <summary>
        /// Get all available Countries from database.
        /// </summary>
        public static ObservableCollection<ASYMOStaaten> SelectAll(AOSystemContextCore pContextSystem, string pBenutzerSprache, bool pInklusivCode11_22 = false)
        {
            ObservableCollection<ASYMOStaaten> lListStaaten = new();
            // Despite its name, true means the current row is left out of the result.
            bool lAdd = false;
            try
            {
                if (pContextSystem != null)
                {
                    foreach (ASYMOStaaten? one in pContextSystem.ASYMOStaaten.AsNoTracking().ToList())
                    {
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH":
                                one.ASYSTBezeichnung = one.ASYSTBezeichnungFR;
                                break;

                            case "it-CH":
                                one.ASYSTBezeichnung = one.ASYSTBezeichnungIT;
                                break;

                            case "en-US":
                                one.ASYSTBezeichnung = one.ASYSTBezeichnungEN;
                                break;

                            default:
                                one.ASYSTBezeichnung = one.ASYSTBezeichnungDE;
                                break;
                        }

                        // The display text joins code and chosen name, e.g. code "05" with name
                        // "Beispiel" gives "05 - Beispiel".
                        one.DisplayText = one.ASYSTStaatCode + " - " + one.ASYSTBezeichnung;

                        // Reset for every row so that an exclusion never carries over to the next
                        // one.
                        lAdd = false;
                        if (!pInklusivCode11_22)
                        {
                            // Only exact strings "11" and "22" are excluded, so values such as
                            // "011" or " 11" are kept.
                            if (one.ASYSTStaatCode == "11" || one.ASYSTStaatCode == "22")
                            {
                                lAdd = true;
                            }
                        }

                        if (!lAdd)
                        {
                            lListStaaten.Add(one);
                        }
                    }
                }

                return lListStaaten;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true);
                throw e;
            }
        }

        /// <summary>
        /// Add a country to Database and save it.
        /// </summary>
        public static void Insert(AOSystemContextCore pContextSystem, ASYMOStaaten pStaat)
        {
            if (pContextSystem != null && pStaat != null)
            {
                try
                {
                    // A record with a null or empty code is ignored without error and nothing is
                    // inserted.
                    if (!string.IsNullOrEmpty(pStaat.ASYSTStaatCode))
                    {
                        AOSystemRepositoryCore lRepositorySystem = new(pContextSystem);
                        lRepositorySystem.Insert(pStaat);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.Message, true);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Add a countrie-list to Database and save it.
        /// </summary>
        public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOStaaten> pListStaaten)
        {
            try
            {
                // An empty list does nothing; a null list throws at Count, and that exception is
                // logged and thrown again like any other.
                if (pContextSystem != null && pListStaaten.Count > 0)
                {
                    AOSystemRepositoryCore lRepositorySystem = new(pContextSystem);
                    lRepositorySystem.InsertList(pListStaaten);
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true);
                throw e;
            }
        }

        /// <summary>
        /// Add a list of countries to database using SQLCopy.
        /// </summary>
        public static void DoBulkCopy(bool keepNulls, List<ASYMOStaatenDB> reader)
        {
            try
            {
                // The configured engine chooses the import path. SQLite and MariaDB/MySQL go
                // through Entity Framework, while MSSQL and any unknown value use SqlBulkCopy.
                int lDBTyp = Convert.ToInt16(AALGlobal.GLDatenbankSystemEnum);

                switch (lDBTyp)
                {
                    // The SQLite path copies only the code and the four language names into new
                    // ASYMOStaaten objects, so ASYSTBezeichnung and DisplayText keep their default
                    // values.
                    case (int)AALGlobal.GLEnumDatenbankSystem.SLTE:

                        //ohne BUlkICopyemn füllen
                        List<ASYMOStaaten> lListStaatenSQLite = reader.Select(x => new ASYMOStaaten
                        {
                            ASYSTStaatCode = x.ASYSTStaatCode,
                            ASYSTBezeichnungDE = x.ASYSTBezeichnungDE,
                            ASYSTBezeichnungFR = x.ASYSTBezeichnungFR,
                            ASYSTBezeichnungIT = x.ASYSTBezeichnungIT,
                            ASYSTBezeichnungEN = x.ASYSTBezeichnungEN,
                        }).ToList();

                        using (AOSystemContextCore lContextSystemSQLite = new(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            InsertList(lContextSystemSQLite, lListStaatenSQLite);
                            // Calling SaveChanges on the same context before it is disposed
                            // commits anything InsertList left pending.
                            lContextSystemSQLite.SaveChanges();
                        }
                        break;

                    // SqlBulkCopy writes straight to the table "ASYStaaten" and bypasses the
                    // context; with no ColumnMappings set it maps columns by position, so the
                    // column order of the DataTable from Ext_ToDataTable must match the table.
                    case (int)AALGlobal.GLEnumDatenbankSystem.MSSD:
                        using (SqlBulkCopy bulkCopy = new(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            bulkCopy.DestinationTableName = "ASYStaaten";
                            bulkCopy.WriteToServer(reader.Ext_ToDataTable());
                        }
                        break;

                    // Same conversion and save as the SQLite path, using a fresh context built
                    // from the global connection string.
                    case (int)AALGlobal.GLEnumDatenbankSystem.MYSQ:

                        //ohne BUlkICopyemn füllen
                        List<ASYMOStaaten> lListStaatenMariaDB = reader.Select(x => new ASYMOStaaten
                        {
                            ASYSTStaatCode = x.ASYSTStaatCode,
                            ASYSTBezeichnungDE = x.ASYSTBezeichnungDE,
                            ASYSTBezeichnungFR = x.ASYSTBezeichnungFR,
                            ASYSTBezeichnungIT = x.ASYSTBezeichnungIT,
                            ASYSTBezeichnungEN = x.ASYSTBezeichnungEN,
                        }).ToList();

                        using (AOSystemContextCore lContextSystemMariaDB = new(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            InsertList(lContextSystemMariaDB, lListStaatenMariaDB);
                            lContextSystemMariaDB.SaveChanges();
                        }
                        break;

                    default:

                        // This path needs a SQL Server connection string, as SqlBulkCopy only
                        // connects to SQL Server.
                        using (SqlBulkCopy bulkCopy = new(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            bulkCopy.DestinationTableName = "ASYStaaten";
                            bulkCopy.WriteToServer(reader.Ext_ToDataTable());
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.Message, true);
                throw e;
            }
        }

        /// <summary>
        /// Delete one Country from database.
        /// </summary>
        public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOStaaten pStaat)
        {
            if (pContextSystem != null && pStaat != null)
            {
                try
                {
                    AOSystemRepositoryCore lRepositorySystem = new(pContextSystem);
                    // The repository is built first, but a record with a null or empty code is
                    // skipped without error, so nothing is deleted.
                    if (!string.IsNullOrEmpty(pStaat.ASYSTStaatCode))
                    {
                        lRepositorySystem.Delete(pStaat);
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.Message, true);
                    throw e;
                }
            }
        }
    }
}
