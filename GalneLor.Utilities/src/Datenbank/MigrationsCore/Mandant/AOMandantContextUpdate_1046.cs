/*
 * Adds ten nullable columns to the AMALOLohndatenQST table of the mandant database, then passes
 * the builder to AODBToolsCore.RunMigrationCore with a new AOMandantLohnContextCore. The
 * parameterless Up gets a MigrationBuilder from AODBToolsCore and forwards it to the override. The
 * override queues each column only when FieldExistMandantDB reports it missing. A database that
 * already has some or all of the columns therefore gets only the missing ones when the update runs
 * again.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1046 : Migration
    {
        /// <summary>
        /// Needs no builder from the caller: it takes one from
        /// AODBToolsCore.GetMigrationBuilderMandantDB and then runs the same steps as the override.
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
                // AddColumn only records an operation on the builder. Every existence check here
                // therefore reads the schema as it stood before any column of this update is
                // written.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTAnzahlStundenKum"))
                {
                    // The explicit store type decimal(18, 2) allows up to 16 digits before the
                    // point and 2 after, e.g. 1234567890123456.78.
                    pMigrationBuilder.AddColumn<decimal?>(name: "AMALAQSTAnzahlStundenKum", table: "AMALOLohndatenQST", type: "decimal(18, 2)", nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTSVTageJahr"))
                {
                    // With type null the store type comes from the provider's mapping for int?.
                    // Because the column is nullable and has no default, rows present before the
                    // update hold NULL here.
                    pMigrationBuilder.AddColumn<int?>(name: "AMALAQSTSVTageJahr", table: "AMALOLohndatenQST", type: null, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTSVTageVorJahr"))
                {
                    pMigrationBuilder.AddColumn<int?>(name: "AMALAQSTSVTageVorJahr", table: "AMALOLohndatenQST", type: null, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTSVTageAustritt"))
                {
                    pMigrationBuilder.AddColumn<int?>(name: "AMALAQSTSVTageAustritt", table: "AMALOLohndatenQST", type: null, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTLohnKum"))
                {
                    pMigrationBuilder.AddColumn<decimal?>(name: "AMALAQSTLohnKum", table: "AMALOLohndatenQST", type: "decimal(18, 2)", nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTSBLohnPeriodischKum"))
                {
                    pMigrationBuilder.AddColumn<decimal?>(name: "AMALAQSTSBLohnPeriodischKum", table: "AMALOLohndatenQST", type: "decimal(18, 2)", nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTSBLohnAperiodischKum"))
                {
                    pMigrationBuilder.AddColumn<decimal?>(name: "AMALAQSTSBLohnAperiodischKum", table: "AMALOLohndatenQST", type: "decimal(18, 2)", nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTSBLohnJahr"))
                {
                    pMigrationBuilder.AddColumn<decimal?>(name: "AMALAQSTSBLohnJahr", table: "AMALOLohndatenQST", type: "decimal(18, 2)", nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTDatumVon"))
                {
                    // The date columns also leave the store type to the provider's mapping for
                    // DateTime?.
                    pMigrationBuilder.AddColumn<DateTime?>(name: "AMALAQSTDatumVon", table: "AMALOLohndatenQST", type: null, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTDatumBis"))
                {
                    pMigrationBuilder.AddColumn<DateTime?>(name: "AMALAQSTDatumBis", table: "AMALOLohndatenQST", type: null, nullable: true, defaultValue: null);
                }

                // Runs once after all ten checks, even when none of the columns was queued. The
                // context is built from the mandant connection string held in AALGlobal.
                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception ex)
            {
                // Lets an exception from any check, builder call or run leave Up for the caller.
                throw ex;
            }
        }
    }
}
