/*
 * Adds the nullable integer column AMAMLStandardSortierung to AMALOMandantLohn when
 * FieldExistMandantDB reports it missing, then hands the builder to RunMigrationCore with a fresh
 * AOMandantLohnContextCore.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1060 : Migration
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
                // Without this check, a second run would queue an add for a column that already
                // exists.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantLohn", "AMAMLStandardSortierung"))
                {
                    pMigrationBuilder.AddColumn<int?>(name: "AMAMLStandardSortierung", table: "AMALOMandantLohn", type: null, nullable: true, defaultValue: null);
                }

                // Called whether or not the column was queued.
                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
