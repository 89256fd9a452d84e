/*
 * Adds the nullable decimal column AMALAQSTMindeststeuerBetrag to AMALOLohndatenQST when it is
 * missing, then passes the builder to RunMigrationCore with a new AOMandantLohnContextCore.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1053 : Migration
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
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTMindeststeuerBetrag"))
                {
                    // Precision 18 and scale 2, given instead of a type string, make the provider
                    // create a decimal with 16 integer and 2 fractional digits. Rows already
                    // present get NULL.
                    pMigrationBuilder.AddColumn<decimal?>(name: "AMALAQSTMindeststeuerBetrag", table: "AMALOLohndatenQST", type: null, nullable: true, defaultValue: null, precision: 18, scale: 2);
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
