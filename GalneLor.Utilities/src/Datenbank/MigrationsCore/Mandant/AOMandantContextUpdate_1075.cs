/*
 * Adds two nullable integer columns, AMAVEFKinderZulageAnsatzArt and
 * AMAVEFAusbildungsZulageAnsatzArt, to AMALOVersicherungFAKAnsatz, each only if it is missing,
 * then passes the builder to RunMigrationCore.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <inheritdoc />
    internal class AOMandantContextUpdate_1075 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Entry point for callers that hold no builder: it gets the Mandant builder from
        /// AODBToolsCore and calls the override.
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
                // Each column has its own check, so a database that already holds one of the two
                // still receives the other. If both exist, nothing is queued and only
                // RunMigrationCore runs.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOVersicherungFAKAnsatz", "AMAVEFKinderZulageAnsatzArt"))
                {
                    pMigrationBuilder.AddColumn<int?>("AMAVEFKinderZulageAnsatzArt", "AMALOVersicherungFAKAnsatz", nullable: true);
                }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOVersicherungFAKAnsatz", "AMAVEFAusbildungsZulageAnsatzArt"))
                {
                    pMigrationBuilder.AddColumn<int?>("AMAVEFAusbildungsZulageAnsatzArt", "AMALOVersicherungFAKAnsatz", nullable: true);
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
