/*
 * Rebuilds the AAPLizenzierungLohn table in the application database. The public Up() gets a
 * MigrationBuilder from AODBToolsCore and passes it to the overridden Up. The override first asks
 * a repository on the application connection string whether the table for AAPMOLizenzierungLohn
 * exists. If it does, the override queues a drop, then queues creation of the table with eight
 * non-nullable columns keyed on AAPLLID. AODBToolsCore.RunMigrationCore then executes the queued
 * operations through a new AOApplikationContextCore. Rows already in the table are not carried
 * over, because it is dropped and recreated without copying data.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

#nullable disable

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Applikation
{
    internal class AOApplikationContextUpdate_1002 : Migration
    {
        #region Method

        /// <summary>
        /// Methode für die Migrationsklasse für die Anpassung der DBContext-Erzeugung für die Applikation
        /// Version 1 von 2024-10-02
        /// <see cref="AOApplikationContextCore"/>        
        /// </summary>
        public void Up()
        {
            // The builder only collects operations; nothing is sent to the database until
            // RunMigrationCore receives it further down.
            MigrationBuilder lobjMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();

            Up(lobjMigrationBuilder);
        }

        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            //#######
            //Feldanpassung bei der Tabelle AAPLizenzierungLohn
            //Dafür muss die Tabelle AAPLizenzierungLohn aufgelöst werden
            //#######
            bool lblnMigrationOK = false;
            
            try
            {
                using (AOApplikationRepositoryCore lobjAOApplikationRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {                    
                    // The repository is disposed right after this check, so only the boolean is
                    // kept; despite its name, the flag here means the table exists.
                    lblnMigrationOK = lobjAOApplikationRepository.TableExist<AAPMOLizenzierungLohn>();                    
                }

                if (lblnMigrationOK == true)
                {
                    // Dropping first lets CreateTable below succeed whether or not an older layout
                    // of the table is present.
                    pMigrationBuilder.DropTable("AAPLizenzierungLohn");
                }
                
                // Both username columns are capped at 20 characters.
                pMigrationBuilder.CreateTable("AAPLizenzierungLohn", table => new
                {
                    AAPLLID = table.Column<int>(nullable: false),
                    AAPLLMaxMitarbeiter = table.Column<int>(nullable: false),
                    AAPLLJahr = table.Column<int>(nullable: false),
                    AAPLLMonat = table.Column<int>(nullable: false),
                    AAPLLCUsername = table.Column<string>(maxLength: 20, nullable: false),
                    AAPLLCDatumZeit = table.Column<DateTime>(nullable: false),
                    AAPLLMUsername = table.Column<string>(maxLength: 20, nullable: false),
                    AAPLLMDatum = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AMALOKontoplanDritte", x => x.AAPLLID);
                });

                // Executes the queued drop and create in that order through a fresh application
                // context.
                AODBToolsCore.RunMigrationCore(new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString), pMigrationBuilder);
            }
            catch (Exception ex)
            {
                // Any failure from the existence check, the queued operations or the run is passed
                // on to the caller.
                throw ex;
            }
        }

        #endregion
    }
}
