/*
 * Adds the AMAMLQSTDetailAusgabeAktiv column to AMALOMandantLohn in the mandant database when
 * FieldExistMandantDB reports it missing, then hands the builder to RunMigrationCore with a fresh
 * AOMandantLohnContextCore. The parameterless Up obtains the builder itself.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1047 : Migration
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
                // Skipping a column that is already present keeps the update repeatable on
                // databases that have it.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantLohn", "AMAMLQSTDetailAusgabeAktiv"))
                {
                    pMigrationBuilder.AddColumn<bool>(name: "AMAMLQSTDetailAusgabeAktiv", table: "AMALOMandantLohn", type: null, nullable: true, defaultValue: null);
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
