/*
 * Adds nullable columns to four Mandant tables: nine to AMALOLohndatenBasenNachAustritt, one each
 * to AMALOLohndatenMitarbeiter, AMALOQSTKorrektur and AMALOLohndatenLA, and nine to
 * AMALOLohndatenQST. Each column is queued on the MigrationBuilder only when its existence check
 * returns false, so on a partly updated database only the missing columns are added. As with the
 * parameterless Up, the builder comes from AODBToolsCore, the overriding Up fills it, and
 * RunMigrationCore then receives it together with a fresh AOMandantLohnContextCore on the global
 * Mandant connection string.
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
    internal class AOMandantContextUpdate_1045 : Migration
    {
        #region "Core"
        /// <summary>
        /// Supplies its own builder from AODBToolsCore, so the caller needs no EF Core migration
        /// infrastructure.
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
                // The table and column strings in each check must match those in its AddColumn
                // exactly. Otherwise the check looks for a column that the call never creates, and
                // the add is queued again on every run.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenBasenNachAustritt", "AMALBQSTLeistungsanspruchNachAustrittTyp")) { pMigrationBuilder.AddColumn<int?>("AMALBQSTLeistungsanspruchNachAustrittTyp", "AMALOLohndatenBasenNachAustritt", nullable: true); }
                // decimal(18,2) keeps 18 digits in total, with 2 after the point, so amounts run
                // up to 9999999999999999.99. Columns ending in Typ use int without an explicit
                // store type instead.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenBasenNachAustritt", "AMALNQSTSBLohnPeriodischVJ")) { pMigrationBuilder.AddColumn<decimal?>("AMALNQSTSBLohnPeriodischVJ", "AMALOLohndatenBasenNachAustritt", type: "decimal(18,2)", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenBasenNachAustritt", "AMALNQSTSBLohnAperiodischVJ")) { pMigrationBuilder.AddColumn<decimal?>("AMALNQSTSBLohnAperiodischVJ", "AMALOLohndatenBasenNachAustritt", type: "decimal(18,2)", nullable: true); }
                // The column names here are spelled differently from their neighbours (Periodsich,
                // Aperiodsich). The check and the AddColumn must keep exactly the same spelling,
                // or a rerun will try to add the column again.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenBasenNachAustritt", "AMALNQSTSBLohnPeriodsichLJ")) { pMigrationBuilder.AddColumn<decimal?>("AMALNQSTSBLohnPeriodsichLJ", "AMALOLohndatenBasenNachAustritt", type: "decimal(18,2)", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenBasenNachAustritt", "AMALNQSTSBLohnAperiodsichLJ")) { pMigrationBuilder.AddColumn<decimal?>("AMALNQSTSBLohnAperiodsichLJ", "AMALOLohndatenBasenNachAustritt", type: "decimal(18,2)", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenBasenNachAustritt", "AMALNQSTSBLohnPeriodischKorrektur")) { pMigrationBuilder.AddColumn<decimal?>("AMALNQSTSBLohnPeriodischKorrektur", "AMALOLohndatenBasenNachAustritt", type: "decimal(18,2)", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenBasenNachAustritt", "AMALNQSTSBLohnAperiodischKorrektur")) { pMigrationBuilder.AddColumn<decimal?>("AMALNQSTSBLohnAperiodischKorrektur", "AMALOLohndatenBasenNachAustritt", type: "decimal(18,2)", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenBasenNachAustritt", "AMALNQSTSBLohnPeriodischRelevant")) { pMigrationBuilder.AddColumn<decimal?>("AMALNQSTSBLohnPeriodischRelevant", "AMALOLohndatenBasenNachAustritt", type: "decimal(18,2)", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenBasenNachAustritt", "AMALNQSTSBLohnAperiodischRelevant")) { pMigrationBuilder.AddColumn<decimal?>("AMALNQSTSBLohnAperiodischRelevant", "AMALOLohndatenBasenNachAustritt", type: "decimal(18,2)", nullable: true); }
                // This column goes to AMALOLohndatenMitarbeiter rather than
                // AMALOLohndatenBasenNachAustritt, so it has its own existence check against that
                // table.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenMitarbeiter", "AMALMQSTLeistungsanspruchNachAustrittTyp")) { pMigrationBuilder.AddColumn<int?>("AMALMQSTLeistungsanspruchNachAustrittTyp", "AMALOLohndatenMitarbeiter", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOQSTKorrektur", "AMAQKKorrekturErstellTyp")) { pMigrationBuilder.AddColumn<int?>("AMAQKKorrekturErstellTyp", "AMALOQSTKorrektur", nullable: true); }
                // The generic argument is the non-nullable decimal, but nullable: true is what
                // decides the column's nullability. The explicit type sets the store type to
                // decimal(18,2), like the other amount columns.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenLA", "AMALLQSTLohnAusscheidungAuslandtage")) { pMigrationBuilder.AddColumn<decimal>(name: "AMALLQSTLohnAusscheidungAuslandtage", table: "AMALOLohndatenLA", type: "decimal(18,2)", nullable: true); }

                // The QST columns come in three groups: current month, current year and previous
                // year. In each group the Lohn…CHTage amount is decimal(18,2), while the EffCHTage
                // and MaxCHTage values are int.
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTLohnAktuellerMonatCHTage")) { pMigrationBuilder.AddColumn<decimal?>("AMALAQSTLohnAktuellerMonatCHTage", "AMALOLohndatenQST", type: "decimal(18,2)", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTAktuellerMonatEffCHTage")) { pMigrationBuilder.AddColumn<int?>("AMALAQSTAktuellerMonatEffCHTage", "AMALOLohndatenQST", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTAktuellerMonatMaxCHTage")) { pMigrationBuilder.AddColumn<int?>("AMALAQSTAktuellerMonatMaxCHTage", "AMALOLohndatenQST", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTLohnAktuellesJahrCHTage")) { pMigrationBuilder.AddColumn<decimal?>("AMALAQSTLohnAktuellesJahrCHTage", "AMALOLohndatenQST", type: "decimal(18,2)", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTAktuellesJahrEffCHTage")) { pMigrationBuilder.AddColumn<int?>("AMALAQSTAktuellesJahrEffCHTage", "AMALOLohndatenQST", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTAktuellesJahrMaxCHTage")) { pMigrationBuilder.AddColumn<int?>("AMALAQSTAktuellesJahrMaxCHTage", "AMALOLohndatenQST", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTLohnVorjahrCHTage")) { pMigrationBuilder.AddColumn<decimal?>("AMALAQSTLohnVorjahrCHTage", "AMALOLohndatenQST", type: "decimal(18,2)", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTVorjahrEffCHTage")) { pMigrationBuilder.AddColumn<int?>("AMALAQSTVorjahrEffCHTage", "AMALOLohndatenQST", nullable: true); }
                if (!AODBToolsCore.FieldExistMandantDB("AMALOLohndatenQST", "AMALAQSTVorjahrMaxCHTage")) { pMigrationBuilder.AddColumn<int?>("AMALAQSTVorjahrMaxCHTage", "AMALOLohndatenQST", nullable: true); }

                // Comes last so that the builder handed over already carries all twenty-one queued
                // column operations. A new context instance is created for each run and is not
                // kept after this call.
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
