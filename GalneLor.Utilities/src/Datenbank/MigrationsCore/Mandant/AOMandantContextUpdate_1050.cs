/*
 * Adds the nullable integer column AMAVEDBVGProRataMethode to AMALOVersicherungDetail when it is
 * missing, then hands the builder to RunMigrationCore with a new AOMandantLohnContextCore.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1050 : Migration
    {
        public void Up()
        {
            MigrationBuilder migrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();

            Up(migrationBuilder);
        }

        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            try
            {
                if (!AODBToolsCore.FieldExistMandantDB("AMALOVersicherungDetail", "AMAVEDBVGProRataMethode"))
                {
                    // Type null leaves the store type to the provider's mapping for int?, and
                    // existing rows get NULL.
                    pMigrationBuilder.AddColumn<int?>(name: "AMAVEDBVGProRataMethode", table: "AMALOVersicherungDetail", type: null, nullable: true, defaultValue: null);
                }

                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception ex)
            {
                // Failures reach the caller of Up with their original exception type.
                throw ex;
            }
        }
    }
}
