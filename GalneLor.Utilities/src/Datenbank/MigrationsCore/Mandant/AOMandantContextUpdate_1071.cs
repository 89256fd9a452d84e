/*
 * Adds the nullable boolean column AMALMAHVFreibetragVerzicht to table AMALOLohndatenMitarbeiter
 * if the Mandant database lacks it, then hands the builder to RunMigrationCore. Callers outside a
 * migrator use the public Up, which fetches the builder first.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <inheritdoc />
    internal class AOMandantContextUpdate_1071 : Microsoft.EntityFrameworkCore.Migrations.Migration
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
                // The check looks at the database itself, so running the step again where the
                // column already exists does not queue a second AddColumn.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenMitarbeiter", "AMALMAHVFreibetragVerzicht"))
                {
                    pMigrationBuilder.AddColumn<bool?>("AMALMAHVFreibetragVerzicht", "AMALOLohndatenMitarbeiter", nullable: true);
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
