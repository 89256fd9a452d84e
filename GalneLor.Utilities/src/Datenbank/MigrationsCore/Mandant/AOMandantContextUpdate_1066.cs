/*
 * Adds the nullable integer column AMALMArbeitsstaetteDetailID to AMALOLohndatenMitarbeiter when
 * the Mandant database check finds it missing. It then passes the builder to RunMigrationCore with
 * a new AOMandantLohnContextCore. The parameterless Up gets its builder from AODBToolsCore and
 * delegates to the override.
 */
using System;
using GalneLor.Datenbank;
using Microsoft.EntityFrameworkCore.Migrations;
namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1066 : Migration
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
              
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenMitarbeiter", "AMALMArbeitsstaetteDetailID"))
                {
                    // The column is nullable with no default, so existing rows get NULL and the
                    // add works on a table that already holds data.
                    pMigrationBuilder.AddColumn<int?>("AMALMArbeitsstaetteDetailID", "AMALOLohndatenMitarbeiter", null, null, null, false, null, true, null, null, null, null, null, null, null, null, null);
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
