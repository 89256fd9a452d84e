/*
 * Mandant database migration step: the parameterless Up fetches a builder from AODBToolsCore and
 * runs the override, which queues nothing.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant;
internal class AOMandantContextUpdate_1040 : Migration
{
    public void Up()
    {
        MigrationBuilder updateBuilder = GalneLor.Datenbank.AODBToolsCore.GetMigrationBuilderMandantDB();
        Up(updateBuilder);

    }

    protected override void Up(MigrationBuilder pMigrationBuilder)
    {
    }
}
