/*
 * Changes AMALMAHVPflichtigkeit on AMALOLohndatenMitarbeiter from bool to a nullable int, then
 * runs RunMigrationCore. AOMandantContextUpdate_1073 adds this column as bool.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <inheritdoc />
    internal class AOMandantContextUpdate_1074 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        public void Up()
        {
            var migrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
            Up(migrationBuilder);
        }

        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            try
            {

                // ActiveProvider holds the provider's assembly name. On SQLite the type change is
                // never queued, the column stays bool there, and only the RunMigrationCore call
                // happens.
                if (pMigrationBuilder.ActiveProvider != "Microsoft.EntityFrameworkCore.Sqlite")
                {
                    // A database without the column has nothing to alter, so the change is skipped
                    // for it.
                    if (AODBToolsCore.FieldExistMandantDB("AMALOLohndatenMitarbeiter", "AMALMAHVPflichtigkeit"))
                    {
                        // Änderung
                        pMigrationBuilder.AlterColumn<int?>("AMALMAHVPflichtigkeit", "AMALOLohndatenMitarbeiter", nullable: true, oldClrType: typeof(bool), oldType: "bool");
                    }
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
