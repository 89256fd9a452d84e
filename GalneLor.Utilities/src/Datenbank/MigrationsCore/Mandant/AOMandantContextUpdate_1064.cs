/*
 * Adds the nullable integer column AMAMIArbeitsstaetteDetailID to AMALOMitarbeiter in the Mandant
 * database when the column check reports it missing. It then passes the builder to
 * RunMigrationCore with a new AOMandantLohnContextCore. The parameterless Up gets its builder from
 * AODBToolsCore and delegates to the override.
 */
using System;
using GalneLor.Datenbank;
using Microsoft.EntityFrameworkCore.Migrations;
namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1064 : Migration
    {
        public void Up()
        {
            MigrationBuilder lMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
            Up(lMigrationBuilder);
        }

        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            try
            {
              
                if (!AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiter", "AMAMIArbeitsstaetteDetailID"))
                {
                    // The column is nullable with no default, so existing rows get NULL.
                    // AOMandantContextUpdate_1065 copies this column and uses it in its composite
                    // foreign key, so this migration has to run before it.
                    pMigrationBuilder.AddColumn<int?>("AMAMIArbeitsstaetteDetailID", "AMALOMitarbeiter", null, null, null, false, null, true, null, null, null, null, null, null, null, null, null);
                }

                AODBToolsCore.RunMigrationCore(new GalneLor.Datenbank.AOMandantLohnContextCore(Global.AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
