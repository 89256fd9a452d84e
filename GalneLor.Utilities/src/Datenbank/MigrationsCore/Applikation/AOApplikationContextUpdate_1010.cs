/*
 * Adds the nullable boolean column AAPMAUIDBFSUnbekannt to the AAPMandant table in the application
 * database when it is missing. The public Up() gets a builder from AODBToolsCore and delegates to
 * the override. The override queues the column only if it is absent, then runs the builder through
 * RunMigrationCore with a new application context.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using System;


#nullable disable

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Applikation
{
    internal class AOApplikationContextUpdate_1010 : Migration
    {
        #region Method

        /// <summary>
        /// Methode für die Migrationsklasse für die Anpassung der DBContext-Erzeugung für die Applikation        
        /// Version 1 von 2027-11-24
        /// <see cref="AOApplikationContextCore"/>        
        /// </summary>
        public void Up()
        {
            MigrationBuilder lobjMigrationBuilder = AODBToolsCore.GetMigrationBuilderApplikationDB();

            Up(lobjMigrationBuilder);
        }

        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            //#######
            //Datenfeldanpassung bei der Tabelle AAPMandant
            //#######

            try
            {
                //AAPMAUIDBFSUnbekannt für die Applikation wurde neu angelegt

                if (AODBToolsCore.FieldExistApplikationDB("AAPMandant", "AAPMAUIDBFSUnbekannt") == false)
                {
                    // Because of this existence check, a repeated run queues nothing here; being
                    // nullable, the new column leaves existing AAPMandant rows with null.
                    pMigrationBuilder.AddColumn<bool?>(
                    name: "AAPMAUIDBFSUnbekannt",
                    table: "AAPMandant",
                    nullable: true);
                }

                DbContext lobjApplikationContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);

                // The operation queued above reaches the database only through this call.
                AODBToolsCore.RunMigrationCore(lobjApplikationContext, pMigrationBuilder);
            }
            catch (Exception ex)
            {
                // Errors from the field check or the migration run are passed on to the caller.
                throw ex;
            }
        }

        #endregion
    }
}
