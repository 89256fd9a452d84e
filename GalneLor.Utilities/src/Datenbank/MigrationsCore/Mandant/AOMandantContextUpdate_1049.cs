/*
 * Adds four nullable boolean flags to AMALOMandantQST in the mandant database, each only when
 * FieldExistMandantDB reports it absent. It then runs RunMigrationCore with the builder and a
 * context built from the mandant connection string. The parameterless Up fetches the builder and
 * delegates to the override.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1049 : Migration
    {
        /// <summary>
        /// Lets callers apply the update without supplying a MigrationBuilder.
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
                // Each flag is checked and queued on its own, so a database missing only some of
                // the four gets just those.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantQST", "AMAMQEvangReformierteKircheAktiv"))
                {
                    // With nullable set and no default, rows that exist before the update hold
                    // NULL in the new flag, not false.
                    pMigrationBuilder.AddColumn<bool?>(name: "AMAMQEvangReformierteKircheAktiv", table: "AMALOMandantQST", type: null, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantQST", "AMAMQRoemischKatholischeKircheAktiv"))
                {
                    pMigrationBuilder.AddColumn<bool?>(name: "AMAMQRoemischKatholischeKircheAktiv", table: "AMALOMandantQST", type: null, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantQST", "AMAMQChristKatholischeKircheAktiv"))
                {
                    pMigrationBuilder.AddColumn<bool?>(name: "AMAMQChristKatholischeKircheAktiv", table: "AMALOMandantQST", type: null, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantQST", "AMAMQIsraelitischeKultusgemeindeAktiv"))
                {
                    pMigrationBuilder.AddColumn<bool?>(name: "AMAMQIsraelitischeKultusgemeindeAktiv", table: "AMALOMandantQST", type: null, nullable: true, defaultValue: null);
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
