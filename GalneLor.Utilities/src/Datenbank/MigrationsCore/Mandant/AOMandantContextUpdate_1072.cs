/*
 * Queues a nullable AMAMLBuchungsbelegBeitragssteuerung integer column on AMALOMandantLohn if the
 * Mandant database lacks it, then passes the builder to RunMigrationCore together with a new
 * AOMandantLohnContextCore.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <inheritdoc />
    internal class AOMandantContextUpdate_1072 : Microsoft.EntityFrameworkCore.Migrations.Migration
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
                // The CLR type is int, but nullable: true lets the column accept NULL. Rows that
                // exist before the step therefore get NULL and need no default value.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantLohn", "AMAMLBuchungsbelegBeitragssteuerung"))
                {
                    // Buchungsbeleg Beitragssteuerung
                    pMigrationBuilder.AddColumn<int>("AMAMLBuchungsbelegBeitragssteuerung", "AMALOMandantLohn", nullable: true);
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
