/*
 * Adds the nullable int column AMAMQArbeitsstaetteDetailID to AMALOMitarbeiterQST in the mandant
 * database. The parameterless Up fetches a builder from AODBToolsCore for the override, which
 * queues the column only when it is missing and then runs the builder through RunMigrationCore.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    class AOMandantContextUpdate_1068 : Migration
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
                 // The existence check lets the update run again safely. If the column is already
                 // there, RunMigrationCore is still called, but with no column operation added.
                 if (!AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiterQST", "AMAMQArbeitsstaetteDetailID"))
                 {
                     pMigrationBuilder.AddColumn<int?>(name: "AMAMQArbeitsstaetteDetailID", table: "AMALOMitarbeiterQST", nullable: true);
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
