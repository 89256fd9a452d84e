/*
 * Adds two nullable decimal columns, AMALAQSTSBLohnPeriodischVH and AMALAQSTSBLohnPeriodischVHKum,
 * to AMALOLohndatenQST when they are missing, then passes the builder to RunMigrationCore with a
 * new AOMandantLohnContextCore.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1048 : Migration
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
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTSBLohnPeriodischVH"))
                {
                    // Instead of a store type string, precision 18 and scale 2 let the provider
                    // build the decimal type. It holds up to 16 integer digits and 2 decimals,
                    // e.g. 1234.56.
                    pMigrationBuilder.AddColumn<decimal?>(name: "AMALAQSTSBLohnPeriodischVH", table: "AMALOLohndatenQST", type: null, nullable: true, defaultValue: null, precision: 18, scale: 2);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTSBLohnPeriodischVHKum"))
                {
                    pMigrationBuilder.AddColumn<decimal?>(name: "AMALAQSTSBLohnPeriodischVHKum", table: "AMALOLohndatenQST", type: null, nullable: true, defaultValue: null, precision: 18, scale: 2);
                }

                // Called even when both columns already existed and nothing was queued.
                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
