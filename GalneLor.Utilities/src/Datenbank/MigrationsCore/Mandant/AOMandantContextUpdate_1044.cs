/*
 * Adds four nullable int columns to the AMALOLohnart table of the Mandant database. Each column is
 * added only when AODBToolsCore.FieldExistMandantDB returns false for it, so running this again
 * skips columns that already exist. The parameterless Up gets a MigrationBuilder from
 * AODBToolsCore and passes it to the overriding Up. That method queues the AddColumn operations
 * and then hands the builder to RunMigrationCore, together with a new AOMandantLohnContextCore
 * built from the global Mandant connection string.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using AutoUpdaterDotNET;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using RestSharp;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Net.Http;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1044 : Migration
    {
        #region "Core"
        /// <summary>
        /// Lets callers start the migration without a builder of their own; the builder comes from
        /// AODBToolsCore and is used for the whole run.
        /// </summary>
        public void Up()
        {
            MigrationBuilder xMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();

            Up(xMigrationBuilder);
        }

        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            try
            {
                // No store type is given here, so the provider's default mapping for int is used.
                // nullable: true lets existing rows hold null in the new column.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohnart", "AMALABerechnungsQSTSBPeriodischLANr")) { pMigrationBuilder.AddColumn<int?>("AMALABerechnungsQSTSBPeriodischLANr", "AMALOLohnart", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohnart", "AMALABerechnungsQSTSBAperiodischLANr")) { pMigrationBuilder.AddColumn<int?>("AMALABerechnungsQSTSBAperiodischLANr", "AMALOLohnart", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohnart", "AMALAQSTSatzbestimmungsTyp")) { pMigrationBuilder.AddColumn<int?>("AMALAQSTSatzbestimmungsTyp", "AMALOLohnart", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohnart", "AMALAQSTAusscheidungAuslandtageTyp")) { pMigrationBuilder.AddColumn<int?>("AMALAQSTAusscheidungAuslandtageTyp", "AMALOLohnart", nullable: true); }
                
                // AddColumn only records an operation on the builder, so all four checks must run
                // before this call if their operations are to be in the builder that is handed
                // over.
                AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
            }
            catch (Exception xException)
            {
                throw xException;
            }
        }
        #endregion
    }
}
