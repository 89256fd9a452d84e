/*
 * Queues no schema change of its own. The override only passes the Mandant migration builder to
 * RunMigrationCore, along with a new AOMandantLohnContextCore built from
 * AALGlobal.GLDatenbankMandantConnectionString.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <inheritdoc />
    internal class AOMandantContextUpdate_XXXX : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Callers without a builder use this overload; it gets one from
        /// AODBToolsCore.GetMigrationBuilderMandantDB and calls the override.
        /// </summary>
        public void Up()
        {
            var migrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
            Up(migrationBuilder);
        }

        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            try
            {


                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        
    }
}
