/*
 * Adds six nullable columns to AMALOLohnart: the flag AMALALohnAusweisZiffer15Aktiv, the integer
 * AMALALohnAusweisZiffer15Art, and four text columns whose names end in DE, FR, IT and EN. Each is
 * queued only when FieldExistMandantDB reports it missing. The builder then goes to
 * RunMigrationCore with a fresh AOMandantLohnContextCore.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1051 : Migration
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
                // Checks run before anything is written, since AddColumn only records an operation
                // on the builder.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohnart", "AMALALohnAusweisZiffer15Aktiv"))
                {
                    pMigrationBuilder.AddColumn<bool?>(name: "AMALALohnAusweisZiffer15Aktiv", table: "AMALOLohnart", type: null, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohnart", "AMALALohnAusweisZiffer15Art"))
                {
                    // Integer column with no default, so existing rows get NULL.
                    pMigrationBuilder.AddColumn<int?>(name: "AMALALohnAusweisZiffer15Art", table: "AMALOLohnart", type: null, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohnart", "AMALALohnAusweisZiffer15BezDE"))
                {
                    // The store type and maxLength both give 80, so each of the four text columns
                    // has room for at most 80 characters.
                    pMigrationBuilder.AddColumn<string>(name: "AMALALohnAusweisZiffer15BezDE", table: "AMALOLohnart", type: "nvarchar(80)", maxLength: 80, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohnart", "AMALALohnAusweisZiffer15BezFR"))
                {
                    pMigrationBuilder.AddColumn<string>(name: "AMALALohnAusweisZiffer15BezFR", table: "AMALOLohnart", type: "nvarchar(80)", maxLength: 80, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohnart", "AMALALohnAusweisZiffer15BezIT"))
                {
                    pMigrationBuilder.AddColumn<string>(name: "AMALALohnAusweisZiffer15BezIT", table: "AMALOLohnart", type: "nvarchar(80)", maxLength: 80, nullable: true, defaultValue: null);
                }

                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohnart", "AMALALohnAusweisZiffer15BezEN"))
                {
                    pMigrationBuilder.AddColumn<string>(name: "AMALALohnAusweisZiffer15BezEN", table: "AMALOLohnart", type: "nvarchar(80)", maxLength: 80, nullable: true, defaultValue: null);
                }

                // Runs once after all six checks, even if none of the columns was queued.
                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception ex)
            {
                // An exception from any check, builder call or run leaves Up for the caller.
                throw ex;
            }
        }
    }
}
