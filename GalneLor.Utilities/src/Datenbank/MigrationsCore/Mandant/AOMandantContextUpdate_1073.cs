/*
 * Adds the nullable boolean column AMALMAHVPflichtigkeit to AMALOLohndatenMitarbeiter if it is
 * absent, then runs RunMigrationCore on the Mandant connection string.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <inheritdoc />
    internal class AOMandantContextUpdate_1073 : Microsoft.EntityFrameworkCore.Migrations.Migration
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
                // An earlier run that already created the column is skipped here;
                // AOMandantContextUpdate_1074 later changes this same column from bool to int.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenMitarbeiter", "AMALMAHVPflichtigkeit"))
                {
                    // neue Felder
                    pMigrationBuilder.AddColumn<bool?>("AMALMAHVPflichtigkeit", "AMALOLohndatenMitarbeiter", nullable: true);
                }

                // Comes after the AddColumn so the queued operation is already in the builder when
                // it is passed on.
                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        
    }
}
