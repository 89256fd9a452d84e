/*
 * The parameterless Up takes a builder from AODBToolsCore.GetMigrationBuilderMandantDB and passes
 * it to the override. The override's empty body queues no column and does not call
 * RunMigrationCore.
 */
using GalneLor.Datenbank;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1054 : Migration
    {
        public void Up()
        {
            MigrationBuilder migrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();

            Up(migrationBuilder);
        }

        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
        }
    }
}
