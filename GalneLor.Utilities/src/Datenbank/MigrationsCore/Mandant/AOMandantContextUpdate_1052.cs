/*
 * Adds the nullable integer column AMALAProRataMethodeTyp to AMALOLohnart if FieldExistMandantDB
 * says it is absent. It then calls RunMigrationCore with the builder and a context on the mandant
 * connection string.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1052 : Migration
    {
        /// <summary>
        /// Fetches the builder from AODBToolsCore, so the update can run without one from the
        /// caller.
        /// </summary>
        public void Up()
        {
            MigrationBuilder migrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();

            Up(migrationBuilder);
        }

        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            try
            {
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohnart", "AMALAProRataMethodeTyp"))
                {
                    pMigrationBuilder.AddColumn<int?>(name: "AMALAProRataMethodeTyp", table: "AMALOLohnart", type: null, nullable: true, defaultValue: null);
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
