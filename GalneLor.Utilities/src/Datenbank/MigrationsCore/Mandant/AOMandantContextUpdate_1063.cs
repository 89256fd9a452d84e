/*
 * Recreates the AMALOMandantArbeitsstaetteDetail table in the Mandant database as an EF Core
 * migration. The parameterless Up gets a MigrationBuilder from AODBToolsCore and passes it to the
 * overridden Up. That method asks a repository whether the table exists and drops it if so. It
 * then queues a CreateTable whose decimal column types depend on the active provider, and hands
 * the builder to AODBToolsCore.RunMigrationCore. Any exception is rethrown unchanged.
 */
using System;
using GalneLor.Global;
using GalneLor.Datenbank;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using GalneLor.Model;

#nullable disable

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <inheritdoc />
    internal class AOMandantContextUpdate_1063 : Migration
    {
        /// <summary>
        /// Lets this migration run outside the EF migrations runtime, using a builder that
        /// AODBToolsCore supplies for the Mandant database.
        /// </summary>
        public void Up()
        {
            MigrationBuilder MigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
            Up(MigrationBuilder);
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            // Stays false unless the repository reports the table, so the drop below runs only
            // when there is something to drop.
            bool BTableExist = false;
            try
            {
                // The repository is disposed before any schema operation is queued, so it holds no
                // connection while the migration runs.
                using (AOMandantRepositoryCore RepositoryCore = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    BTableExist = RepositoryCore.TableExist<AMAMOLOMandantArbeitsstaetteDetail>();
                }
                if (BTableExist)
                {
                    // Dropping before creating lets the table be rebuilt with the layout below;
                    // any rows it held are lost.
                    pMigrationBuilder.DropTable(name: "AMALOMandantArbeitsstaetteDetail");
                }


                AMAMOLOMandantArbeitsstaette tab = new AMAMOLOMandantArbeitsstaette();
                // The two branches differ only in the decimal columns: on SQLite they are given
                // the REAL type, while other providers use their default decimal mapping.
                if (pMigrationBuilder.ActiveProvider == "Microsoft.EntityFrameworkCore.Sqlite")
                {
                    pMigrationBuilder.CreateTable(
                        name: "AMALOMandantArbeitsstaetteDetail",
                        columns: table => new
                        {
                            AMAASArbeitsstaetteID = table.Column<int>(nullable: false),
                            AMAADDetailID = table.Column<int>(nullable: false),
                            AMAAD_Stundenbedarf = table.Column<decimal?>(type: "REAL", nullable: true),
                            AMAAD_Zeitaufwand = table.Column<decimal?>(type: "REAL", nullable: true),
                            AMAAD_Sonstiges = table.Column<string>(maxLength: 20, nullable: true),
                            AMAAD_LetzteAenderung = table.Column<DateTime>(nullable: true),
                            AMAAD_ImportCSVKennung = table.Column<string>(maxLength: 20, nullable: true),
                            AMAAD_CreatedAt = table.Column<DateTime>(nullable: true)
                        },
                        constraints: table =>
                        {
                            // Composite key: the same AMAADDetailID may appear under different
                            // AMAASArbeitsstaetteID values, but not twice under one.
                            table.PrimaryKey("PK_AMALOMandantArbeitsstaetteDetail", x => new { x.AMAASArbeitsstaetteID, x.AMAADDetailID });
                            // Cascade delete: removing a row from AMALOMandantArbeitsstaette also
                            // removes all of its detail rows.
                            table.ForeignKey(
                                name: "FK_AMALOMandantArbeitsstaetteDetail_AMALOMandantArbeitsstaette_AMAASArbeitsstaetteID",
                                column: x => x.AMAASArbeitsstaetteID,
                                principalTable: "AMALOMandantArbeitsstaette",
                                principalColumn: "AMAASArbeitsstaetteID",
                                onDelete: ReferentialAction.Cascade);
                        });
                }
                else
                {
                    pMigrationBuilder.CreateTable(
                        name: "AMALOMandantArbeitsstaetteDetail",
                        columns: table => new
                        {
                            AMAASArbeitsstaetteID = table.Column<int>(nullable: false),
                            AMAADDetailID = table.Column<int>(nullable: false),
                            AMAAD_Stundenbedarf = table.Column<decimal?>(nullable: true),
                            AMAAD_Zeitaufwand = table.Column<decimal?>(nullable: true),
                            AMAAD_Sonstiges = table.Column<string>(maxLength: 20, nullable: true),
                            AMAAD_LetzteAenderung = table.Column<DateTime>(nullable: true),
                            AMAAD_ImportCSVKennung = table.Column<string>(maxLength: 20, nullable: true),
                            AMAAD_CreatedAt = table.Column<DateTime>(nullable: true)
                        },
                        constraints: table =>
                        {
                            table.PrimaryKey("PK_AMALOMandantArbeitsstaetteDetail", x => new { x.AMAASArbeitsstaetteID, x.AMAADDetailID });
                            table.ForeignKey(
                                name: "FK_AMALOMandantArbeitsstaetteDetail_AMALOMandantArbeitsstaette_AMAASArbeitsstaetteID",
                                column: x => x.AMAASArbeitsstaetteID,
                                principalTable: "AMALOMandantArbeitsstaette",
                                principalColumn: "AMAASArbeitsstaetteID",
                                onDelete: ReferentialAction.Cascade);
                        });

                }

                // The CreateTable and DropTable calls above only record operations on the builder;
                // this call passes them, with a new AOMandantLohnContextCore on the same
                // connection string, to RunMigrationCore.
                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception)
            {
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }



        }
    }
}
