using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <summary>Erstellt eine Dateimigration TimeCardPunch mit folgenden Änderungen zur Stand 17.08.2023:
    /// - Tabelle AMALOMitarbeiterLohnjahr löschen und erstellen. Enthält Probleme bei der Integration in Datenbank</summary>
    internal class AOMandantContextUpdate_1070 : Migration
    {
        /// <summary>Subroutine für die Listenmigration Mandant für TimeCardPunch auf Stand 17.08.2023.
        /// Erstellt eine Dateimigration TimeCardPunch austgehend von der Listenmigration auf Stand 17.08.2023 mit folgenden Änderungen:
        /// - Tabelle AMALOMitarbeiterLohnjahr löschen und erstellen. Enthält Probleme bei der Integration in Datenbank</summary>
        public void Up()
        {
            // The public overload builds its own builder for the client database, so callers need
            // not supply one.
            MigrationBuilder migrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
            Up(migrationBuilder);
        }

        /// <summary>Subroutine für die Listenmigration Mandant für TimeCardPunch auf Stand 17.08.2023.
        /// Erstellt eine Dateimigration TimeCardPunch austgehend von der Listenmigration auf Stand 17.08.2023 mit folgenden Änderungen:
        /// - Tabelle AMALOMitarbeiterLohnjahr löschen und erstellen. Enthält Probleme bei der Integration in Datenbank</summary>
        /// <param name="pMigrationBuilder">MigrationBuilder für DB-Mandanten-Migration</param>
        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            bool lTableExist = false;
            try
            {
                // The existence check opens its own connection to the client database, separately
                // from the migration builder, and the repository is disposed right after the
                // check.
                using (AOMandantRepositoryCore lLohnMaRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    lTableExist = lLohnMaRepository.TableExist<AMAMOLOMitarbeiterLohnjahr>();
                }
                if (lTableExist == true)
                {
                    // The table is dropped only if it exists, so the step also runs on a database
                    // where the table was never created. Any rows already in it are lost.
                    pMigrationBuilder.DropTable(name: "AMALOMitarbeiterLohnjahr");
                }
                new AMAMOLOMitarbeiter();
                // Every column except the two key columns is nullable, so recreated rows need only
                // employee and year.
                pMigrationBuilder.CreateTable(
                    name: "AMALOMitarbeiterLohnjahr",
                    columns: table => new
                    {
                        AMAMIMitarbeiterID = table.Column<int>(nullable: false),
                        AMAKJJahr = table.Column<int>(nullable: false),
                        GeloeschtYN = table.Column<bool?>(nullable: true),
                        AktivYN = table.Column<bool?>(nullable: true),
                        GesperrtYN = table.Column<bool?>(nullable: true),
                        AbgeschlossenYN = table.Column<bool?>(nullable: true),
                        PCName = table.Column<string>(maxLength: 20, nullable: true),
                        AenderungDatum = table.Column<DateTime>(nullable: true),
                        AenderungZeit = table.Column<string>(maxLength: 20, nullable: true),
                        AnlageDatum = table.Column<DateTime>(nullable: true),
                    },
                    constraints: table =>
                    {
                        // Key order is year first, then employee; the table holds at most one row
                        // per employee and year.
                        table.PrimaryKey("PK_AMALOMitarbeiterLohnjahr", x => new { x.AMAKJJahr, x.AMAMIMitarbeiterID });
                        // Deleting an employee also deletes all of that employee's pay-year rows.
                        table.ForeignKey(
                            name: "FK_AMALOMitarbeiterLohnjahr_AMALOMitarbeiter_AMAMIMitarbeiterID",
                            column: x => x.AMAMIMitarbeiterID,
                            principalTable: "AMALOMitarbeiter",
                            principalColumn: "AMAMIMitarbeiterID",
                            onDelete: ReferentialAction.Cascade);
                    });
                // The drop and create operations are only collected in the builder up to this
                // point; this call applies them to the database through the pay context.
                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this line.
                throw ex;
            }
        }
    }
}
