/*
 * Adds the nullable integer column AMAMLDarstellungNameVorname to AMALOMandantLohn in the mandant
 * database if it is not there yet. It then runs RunMigrationCore with the builder and a context on
 * the mandant connection string.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1061 : Migration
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
                if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantLohn", "AMAMLDarstellungNameVorname"))
                {
                    // Type null lets the provider map int? to its store type, and existing rows
                    // get NULL because no default is set.
                    pMigrationBuilder.AddColumn<int?>(name: "AMAMLDarstellungNameVorname", table: "AMALOMandantLohn", type: null, nullable: true, defaultValue: null);
                }

                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
