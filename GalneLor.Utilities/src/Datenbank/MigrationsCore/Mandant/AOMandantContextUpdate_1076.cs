/*
 * Adds to AMALOMitarbeiterKind a nullable integer AMAMKZulageModusAusbildung and a nullable
 * decimal AMAMKZulageWertAusbildung, each guarded by its own existence check, then runs
 * RunMigrationCore on the Mandant connection.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <inheritdoc />
    internal class AOMandantContextUpdate_1076 : Microsoft.EntityFrameworkCore.Migrations.Migration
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
                if (!AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiterKind", "AMAMKZulageModusAusbildung"))
                {
                    pMigrationBuilder.AddColumn<int?>("AMAMKZulageModusAusbildung", "AMALOMitarbeiterKind", nullable: true);
                }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiterKind", "AMAMKZulageWertAusbildung"))
                {
                    // Precision 18 with scale 2 leaves 16 digits before the decimal point and two
                    // after. A value such as 1234.56 fits exactly, and magnitudes stay below
                    // 10^16.
                    pMigrationBuilder.AddColumn<decimal?>("AMAMKZulageWertAusbildung", "AMALOMitarbeiterKind", precision: 18, scale: 2, nullable: true);
                }


                // Gets the builder only after both AddColumn calls, so it receives whichever of
                // the two operations were queued.
                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        
    }
}
