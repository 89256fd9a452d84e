/*
 * Provides static helpers for maintaining the database schema. RunMigrationCore turns a
 * MigrationBuilder's operations into provider-specific SQL and runs it through a given context.
 * The GetMigrationBuilder methods create builders whose active provider is read from a fresh
 * context for the mandant or application connection string, so the builder and the context passed
 * to RunMigrationCore should target the same provider. The FieldExist and ForeignKeyExistMandantDB
 * methods probe the live database and return false on any exception, while DoesForeignKeyExist
 * consults the EF model instead. The GetAnzahl methods return fixed entity counts that are used to
 * size a progress bar.
 */
using GalneLor.Global;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Internal;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace GalneLor.Datenbank
{
    public static class AODBToolsCore
    {
        /// <summary>
        /// Does nothing when either argument is null. Exceptions from generating or running the SQL
        /// reach the caller.
        /// </summary>
        public static void RunMigrationCore(DbContext pDbContext, MigrationBuilder pDbMigrationBuilder)
        {
            try
            {
                if (pDbContext != null && pDbMigrationBuilder != null)
                {
                    var operations = pDbMigrationBuilder.Operations;
                    // The SQL dialect comes from the context's provider, not from the builder's
                    // ActiveProvider, so a builder created for another provider yields operations
                    // rendered in this context's dialect.
                    var sqlGenerator = pDbContext.GetService<IMigrationsSqlGenerator>();

                    // Passing null as the model gives the generator no target model information,
                    // so only what is in the operations themselves shapes the SQL.
                    var lvSqlCommand = sqlGenerator.Generate(operations, null, MigrationsSqlGenerationOptions.Default);

                    if (lvSqlCommand != null && lvSqlCommand.Count > 0)
                    {
                        // Commands run one by one without a surrounding transaction; if one fails,
                        // the earlier ones stay applied. They share one open connection, so a
                        // PRAGMA foreign_keys = 0 holds until the last command.
                        pDbContext.Database.OpenConnection();
                        foreach (var sqlCommand in lvSqlCommand)
                        {
                            pDbContext.Database.ExecuteSqlRaw(sqlCommand.CommandText);
                        }
                        pDbContext.Database.CloseConnection();
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Setzt Startwerte für Migrationbuilder in Abhängigkeit der Datenbank
        /// </summary>
        /// <returns></returns>
        public static MigrationBuilder? GetMigrationBuilderMandantDB()
        {
           MigrationBuilder? lvMigrationBuilder = null;

            try
            {
                var lvDatenbankConnectionString   = AALGlobal.GLDatenbankMandantConnectionString;
                // The context is created only to read ProviderName, which the MigrationBuilder
                // keeps as its ActiveProvider. Any failure, such as a bad connection string, makes
                // the method return null, so callers must check for null.
                lvMigrationBuilder = new MigrationBuilder(new AOMandantLohnContextCore(lvDatenbankConnectionString).Database.ProviderName);
            }
            catch (Exception ex)
            {
                return null;
            }
            return lvMigrationBuilder;
        }

        /// <summary>
        /// Setzt Startwerte für Migrationbuilder in Abhängigkeit der Datenbank
        /// </summary>
        /// <returns></returns>
        public static MigrationBuilder? GetMigrationBuilderApplikationDB()
        {
            MigrationBuilder? lvMigrationBuilder = null;

            try
            {
                var lvDatenbankConnectionString = AALGlobal.GLDatenbankApplikationConnectionString;
                // For this context the provider name comes from the choice made in
                // AOApplikationContextCore.OnConfiguring, which depends on GLDatenbankSystemEnum.
                lvMigrationBuilder = new MigrationBuilder(new AOApplikationContextCore(lvDatenbankConnectionString).Database.ProviderName);
            }
            catch (Exception ex)
            {
                return null;
            }
            return lvMigrationBuilder;
        }

        /// <summary>
        /// Prüft, ob ein Tabellen- oder Feldname nur erlaubte Zeichen enthält
        /// </summary>
        /// <param name="pName"></param>
        /// <returns></returns>
        private static bool IsValidIdentifier(string pName)
        {
            // The name must start with a letter or underscore and may then contain letters,
            // digits, underscores and dots. For example, "dbo.Tabelle" and "_x1" pass, while
            // "1abc", "a b" and "a;b" fail.
            return Regex.IsMatch(pName, @"^[A-Za-z_][A-Za-z0-9_\.]*$");
        }


        /// <summary>
        /// Gibt es einen Field in der SystemDB
        /// </summary>
        /// <param name="pTabellenname"></param>
        /// <param name="pFieldname"></param>
        /// <returns></returns>
        public static bool FieldExistSystemDB(string pTabellenname, string pFieldname)
        {
            try
            {
                // Empty names, or names that fail the pattern, return false without touching the
                // database. This matters because both names are concatenated into the SQL text.
                if (!string.IsNullOrEmpty(pTabellenname) && !string.IsNullOrEmpty(pFieldname) && IsValidIdentifier(pTabellenname) && IsValidIdentifier(pFieldname))
                {
                    using (var lvRep = new AOSystemRepositoryCore(AALGlobal.GLDatenbankSystemConnectionString))
                    {
                        var lvDBArt = Convert.ToInt16(AALGlobal.GLDatenbankSystem);

                        // When lvDBArt is 3 or 5, the query uses the LIMIT form. Any other value
                        // uses TOP(1).
                        if (lvDBArt == 3 || lvDBArt == 5)
                        {
                            lvRep.ExecuteCommand("Select " + pFieldname + " from " + pTabellenname + " Limit 1", false);
                        }
                        else
                        {
                            lvRep.ExecuteCommand("Select Top(1) " + pFieldname + " from " + pTabellenname, false);
                        }

                        // Reaching this point means ExecuteCommand did not throw, and that alone
                        // is taken as proof that the field exists.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception returns false, whether it comes from a missing column, a missing
                // table or a failed connection, so false does not tell these cases apart.
                return false;
            }

            return false;
        }

        /// <summary>
        /// Gibt es einen Field in der ApplikationDB
        /// </summary>
        /// <param name="pTabellenname"></param>
        /// <param name="pFieldname"></param>
        /// <returns></returns>
        public static bool FieldExistApplikationDB(string pTabellenname, string pFieldname)
        {
            try
            {
                if (!string.IsNullOrEmpty(pTabellenname) && !string.IsNullOrEmpty(pFieldname) && IsValidIdentifier(pTabellenname) && IsValidIdentifier(pFieldname))
                {
                    using (var lvRep = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        // The database type is read from GLDatenbankSystem, the same setting that
                        // the system and mandant variants use.
                        var lvDBArt = Convert.ToInt16(AALGlobal.GLDatenbankSystem);

                        if (lvDBArt == 3 || lvDBArt == 5)
                        {
                            lvRep.ExecuteCommand("Select " + pFieldname + " from " + pTabellenname + " Limit 1", false);
                        }
                        else
                        {
                            lvRep.ExecuteCommand("Select Top(1) " + pFieldname + " from " + pTabellenname, false);
                        }

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            return false;
        }


        /// <summary>
        /// Gibt es einen Field in der MandantenDB
        /// </summary>
        /// <param name="pTabellenname"></param>
        /// <param name="pFieldname"></param>
        /// <returns></returns>
        public static bool FieldExistMandantDB(string pTabellenname, string pFieldname)
        {
            try
            {
                if (!string.IsNullOrEmpty(pTabellenname) && !string.IsNullOrEmpty(pFieldname) && IsValidIdentifier(pTabellenname) && IsValidIdentifier(pFieldname))
                {
                    // This works like FieldExistSystemDB but runs against the mandant database
                    // connection.
                    using (var lvRep = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        var lvDBArt = Convert.ToInt16(AALGlobal.GLDatenbankSystem);

                        if (lvDBArt == 3 || lvDBArt == 5)
                        {
                            lvRep.ExecuteCommand("Select " + pFieldname + " from " + pTabellenname + " Limit 1", false);
                        }
                        else
                        {
                            lvRep.ExecuteCommand("Select Top(1) " + pFieldname + " from " + pTabellenname, false);
                        }

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Gibt es eine Foreignkey
        /// </summary>
        /// <param name="pForeignKeyName"></param>
        public static bool ForeignKeyExistMandantDB(string pForeignKeyName)
        {
            // Only the default branch queries the database. Empty names and exceptions both return
            // false.
            try
            {
                if (!string.IsNullOrEmpty(pForeignKeyName))
                {
                    using (var lvRep = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        var lvDBArt = Convert.ToInt16(AALGlobal.GLDatenbankSystem);

                        switch (lvDBArt)
                        {
                            // When lvDBArt is 3 or 5, no query runs and the method returns false.
                            case 3:
                                {
                                    break;
                                }
                            case 5:
                                {
                                    break;
                                }
                            default:
                                {
                                    // Single quotes in the name are doubled before it is embedded
                                    // in the literal. For example, O'FK becomes 'O''FK'.
                                    var lvRes = lvRep.ExecuteCommandReturnValue("Select count(name) from sys.foreign_keys where name=" + "'" + pForeignKeyName.Replace("'", "''") + "'", false);

                                    // The result is a count, so only a count above zero returns
                                    // true.
                                    if (lvRes != null && Convert.ToInt32(lvRes) > 0)
                                    {
                                        return true;
                                    }

                                    break;
                                }
                        }

                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            return false;
        }


        /// <summary>
        /// This checks the EF model of AOMandantLohnContextCore, not the schema in the database. It
        /// has no try block, so exceptions reach the caller.
        /// </summary>
        public static bool DoesForeignKeyExist(string tableName, string foreignKeyName)
        {
      

                using (AOMandantLohnContextCore lvContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lvContext);

                    // FindEntityType looks up an entity type by its name in the model, so
                    // tableName must be that entity type name rather than a database table name.
                    // An unknown name returns false.
                    var lvtableName = lvContext.Model.FindEntityType(tableName);

                    if (lvtableName == null)
                    {
                        return false;
                    }
                    var lvhallo = lvtableName.GetForeignKeys().ToList();

                    // Constraint names come from the model mapping and are compared with ordinal
                    // string equality, so "FK_A" does not match "fk_a".
                    if (lvhallo.Any(fk => fk.GetConstraintName() == foreignKeyName))
                    {
                        return true;
                    }
                }

     
            return false;
        }


        /// <summary>
        /// Gibt die Anzahl der Entities für die SystemDB zurück in Abhängigkeit der anzugemeldeten Module
        /// Dient für die Anzeige der ProgressBar wärend des Updatetprozesses
        /// </summary>
        /// <returns></returns>
        public static int GetAnzahlEntitiesSystemDB()
        {
            int lvAnzahl = 0;

            try
            {
                // The result is a fixed 14, whatever modules are registered.
                lvAnzahl += 14;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return lvAnzahl;
        }

        /// <summary>
        /// Gibt die Anzahl der Entities für die MandantenDB zurück in Abhängigkeit der anzugemeldeten Module
        /// Dient für die Anzeige der ProgressBar wärend des Updatetprozesses
        /// </summary>
        /// <returns></returns>
        public static int GetAnzahlEntitiesMandantDB(AALGlobal.AALModul pModul)
        {
            int lvAnzahl = 0;

            try
            {
                // The two checks assign rather than add: Administration gives 2, Lohn gives 62,
                // and any other module gives 0.
                if (pModul == AALGlobal.AALModul.Administration)
                {
                    lvAnzahl = 2;
                }

                if (pModul == AALGlobal.AALModul.Lohn)
                {
                    lvAnzahl = 62;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return lvAnzahl;
        }
    }
}
