/*
 * Brings the client database up to this update by adding two text columns to one table, skipping
 * each column the field check already finds. The parameterless Up gets a builder from the database
 * tools and hands it to the override, which checks, queues and runs the operations in one call.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using GalneLor.Datenbank;
using GalneLor.Global;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant;
internal class AOMandantContextUpdate_1042 : Migration
{
    public void Up()
    {
        MigrationBuilder updateBuilder = GalneLor.Datenbank.AODBToolsCore.GetMigrationBuilderMandantDB();
        Up(updateBuilder);
    }
    /// <summary>
    /// Same checks and columns as update 1041, applied again under this update number.
    /// </summary>
    protected override void Up(MigrationBuilder pMigrationBuilder)
    {

        try
        {
            //v1.42 15.05.2024
            //ELO Fremdsoftware Migration Fix
            if (GalneLor.Datenbank.AODBToolsCore.FieldExistMandantDB(GalneLor.Model.AMAMOLOTransmitterJobInstitution.TABELLENNAME,
                nameof(GalneLor.Model.AMAMOLOTransmitterJobInstitution.AMATIFreigabePasswort)) == false)
            {
                // Nullable text column of up to 1000 characters.
                pMigrationBuilder.AddColumn<string>(name: nameof(GalneLor.Model.AMAMOLOTransmitterJobInstitution.AMATIFreigabePasswort),
                    table: GalneLor.Model.AMAMOLOTransmitterJobInstitution.TABELLENNAME,
                    maxLength: 1000);
            }

            // Checked apart from the first column: if only one exists, only the other is queued,
            // and if both exist the run still happens with nothing queued.
            if (GalneLor.Datenbank.AODBToolsCore.FieldExistMandantDB(GalneLor.Model.AMAMOLOTransmitterJobInstitution.TABELLENNAME,
                nameof(GalneLor.Model.AMAMOLOTransmitterJobInstitution.AMATIFreigabeKey)) == false)
            {
                pMigrationBuilder.AddColumn<string>(name: nameof(GalneLor.Model.AMAMOLOTransmitterJobInstitution.AMATIFreigabeKey),
                    table: GalneLor.Model.AMAMOLOTransmitterJobInstitution.TABELLENNAME,
                    maxLength: 1000);
            }

            // Runs the queued operations. It must stay after both AddColumn steps.
            GalneLor.Datenbank.AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);

        }
        catch (Exception e)
        {
            // Any failure in the checks, the queuing or the run reaches the caller.
            throw e;
        }
    }
}
