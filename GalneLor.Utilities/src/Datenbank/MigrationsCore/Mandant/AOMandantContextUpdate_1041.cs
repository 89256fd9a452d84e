/*
 * Adds the AMATIFreigabePasswort and AMATIFreigabeKey string columns, each up to 1000 characters,
 * to the AMAMOLOTransmitterJobInstitution table of the Mandant database. The parameterless Up gets
 * a builder from AODBToolsCore and passes it to the override. The override queues a column only
 * when FieldExistMandantDB reports it missing. It then runs the builder through RunMigrationCore
 * with a new AOMandantLohnContextCore on the global Mandant connection string.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using GalneLor.Datenbank;
using GalneLor.Global;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant;
internal class AOMandantContextUpdate_1041 : Migration
{
    public void Up()
    {
        MigrationBuilder updateBuilder = GalneLor.Datenbank.AODBToolsCore.GetMigrationBuilderMandantDB();
        Up(updateBuilder);
    }
    protected override void Up(MigrationBuilder pMigrationBuilder)
    {
        try
        {
            //v1.41 14.05.2024
            //ELO Fremdsoftware Sicherheitscode
            if(GalneLor.Datenbank.AODBToolsCore.FieldExistMandantDB(GalneLor.Model.AMAMOLOTransmitterJobInstitution.TABELLENNAME,
                nameof(GalneLor.Model.AMAMOLOTransmitterJobInstitution.AMATIFreigabePasswort)) == false)
            {
                // The column name comes from nameof, so renaming the model property changes the
                // column this step checks for and creates.
                pMigrationBuilder.AddColumn<string>(name: nameof(GalneLor.Model.AMAMOLOTransmitterJobInstitution.AMATIFreigabePasswort),
                    table: GalneLor.Model.AMAMOLOTransmitterJobInstitution.TABELLENNAME,
                    maxLength: 1000);
            }
            if (GalneLor.Datenbank.AODBToolsCore.FieldExistMandantDB(GalneLor.Model.AMAMOLOTransmitterJobInstitution.TABELLENNAME,
                nameof(GalneLor.Model.AMAMOLOTransmitterJobInstitution.AMATIFreigabeKey)) == false)
            {
                pMigrationBuilder.AddColumn<string>(name: nameof(GalneLor.Model.AMAMOLOTransmitterJobInstitution.AMATIFreigabeKey),
                    table: GalneLor.Model.AMAMOLOTransmitterJobInstitution.TABELLENNAME,
                    maxLength: 1000);
            }

            // This runs even when both checks found their column and nothing was queued here.
            GalneLor.Datenbank.AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);

        }
        catch (Exception e)
        {
            throw e;
        }

    }
}
