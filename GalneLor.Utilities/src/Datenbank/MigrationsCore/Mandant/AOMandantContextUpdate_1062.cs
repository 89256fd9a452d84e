/*
 * Changes the AMALOMandantArbeitsstaette table in the Mandant database: AMAASOrdnungsNrPlz and
 * AMAASBURNummer become nullable, AMAASBURNummer becomes text, and AMAASInHouseID,
 * AMAASMehrereArbeitszeiten, AMAASPlz and AMAASOrt are added. The parameterless Up fetches a
 * builder from AODBToolsCore and passes it to the override. On SQLite the table is rebuilt through
 * a temporary copy with raw SQL. On other providers, column operations are queued only where a
 * column-existence check allows them. Both paths end by handing a new AOMandantLohnContextCore and
 * the builder to AODBToolsCore.RunMigrationCore.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Resources;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    #region Code
    internal class AOMandantContextUpdate_1062 : Migration
    {
        /// <summary>
        /// Runs the migration with no builder supplied by taking one from
        /// AODBToolsCore.GetMigrationBuilderMandantDB; a null result is passed on unchecked, and
        /// the override then throws when it reads ActiveProvider.
        /// </summary>
        public void Up()
        {
            MigrationBuilder? __migrationBuilder;
            try
            {
                __migrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
                this.Up(__migrationBuilder!);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            try
            {
                // SQLite's ALTER TABLE cannot change a column's type or nullability, so this
                // branch copies the rows aside, recreates the table with the new layout and copies
                // the rows back.
                if (pMigrationBuilder.ActiveProvider == "Microsoft.EntityFrameworkCore.Sqlite")
                {
                    // Foreign key enforcement is turned off while the table is dropped and
                    // recreated, and turned back on as the last statement; passing false keeps
                    // each statement inside the migration transaction.
                    string vStr1 = "PRAGMA foreign_keys = 0;";
                    pMigrationBuilder.Sql(vStr1, false);
                    // CREATE TABLE AS SELECT copies columns and rows but not the primary key,
                    // which is why the real table is recreated from an explicit definition below.
                    string vStr2 = "CREATE TABLE TEMP_AMALOMandantArbeitsstaette AS SELECT * FROM AMALOMandantArbeitsstaette;";
                    pMigrationBuilder.Sql(vStr2, false);
                    string vStr3 = "DROP TABLE AMALOMandantArbeitsstaette;";
                    pMigrationBuilder.Sql(vStr3, false);
                    // In the new layout only the key column is NOT NULL, AMAASBURNummer is
                    // NVARCHAR instead of a number, and the four new columns are included.
                    string vStr4 = "CREATE TABLE AMALOMandantArbeitsstaette (AMAASArbeitsstaetteID    INT      NOT NULL CONSTRAINT PK_AMALOMandantArbeitsstaette PRIMARY KEY" +
                            ",AMAASBURNummer           NVARCHAR" +
                            ", AMAASInHouseID           NVARCHAR" +
                            ", AMAASInterneNr           NVARCHAR" +
                            ", AMAASZusatz              NVARCHAR" +
                            ", AMAASStrasse             NVARCHAR" +
                            ", AMAASPostfach            NVARCHAR" +
                            ", AMAASLokalitaet          NVARCHAR" +
                            ", AMAASPlz                 NVARCHAR" +
                            ", AMAASOrt                 NVARCHAR" +
                            ", AMAASOrdnungsNrPlz       INT" +
                            ", AMAASLandCD              NVARCHAR" +
                            ", AMAASGemeindeNr          INT" +
                            ", AMAASKantonCD            NVARCHAR" +
                            ", AMAASMehrereArbeitszeiten INT" +
                            ", AMAASArbeitsZeitProWoche REAL" +
                            ", AMAASLektionenProWoche   INT" +
                            ", AMAASFerientagProJahr    INT" +
                            ", AHIErsteller             NVARCHAR" +
                            ", AHIErstellDatum          TEXT" +
                            ", AHIAenderer              NVARCHAR" +
                            ", AHIAenderungsDatum       TEXT);";
                    pMigrationBuilder.Sql(vStr4, false);
                    // Copies back only the 18 columns of the old table, so AMAASInHouseID,
                    // AMAASPlz, AMAASOrt and AMAASMehrereArbeitszeiten are NULL on every copied
                    // row; an old numeric AMAASBURNummer such as 12345 is stored as the text
                    // '12345' because NVARCHAR gives the column text affinity. The old table must
                    // hold all 18 listed columns, or the SELECT fails.
                    string vStr5 = "INSERT INTO AMALOMandantArbeitsstaette (AMAASArbeitsstaetteID, AMAASBURNummer, AMAASInterneNr, AMAASZusatz, AMAASStrasse, AMAASPostfach, AMAASLokalitaet, AMAASOrdnungsNrPlz, AMAASLandCD, AMAASGemeindeNr, AMAASKantonCD, AMAASArbeitsZeitProWoche, AMAASLektionenProWoche, AMAASFerientagProJahr, AHIErsteller, AHIErstellDatum, AHIAenderer, AHIAenderungsDatum) " +
                        "SELECT AMAASArbeitsstaetteID, AMAASBURNummer, AMAASInterneNr, AMAASZusatz, AMAASStrasse, AMAASPostfach, AMAASLokalitaet, AMAASOrdnungsNrPlz, AMAASLandCD, " +
                        " AMAASGemeindeNr, AMAASKantonCD, AMAASArbeitsZeitProWoche, AMAASLektionenProWoche, AMAASFerientagProJahr, AHIErsteller, AHIErstellDatum, AHIAenderer, AHIAenderungsDatum FROM TEMP_AMALOMandantArbeitsstaette;";
                    pMigrationBuilder.Sql(vStr5, false);
                    string vStr6 = "DROP TABLE TEMP_AMALOMandantArbeitsstaette;";
                    pMigrationBuilder.Sql(vStr6, false);
                    string vStr7 = "PRAGMA foreign_keys = 1;";
                    pMigrationBuilder.Sql(vStr7, false);
                }
                else
                {
                    //setze die Felder auf die korrekten Typen
                    if (AODBToolsCore.FieldExistMandantDB("AMALOMandantArbeitsstaette", "AMAASOrdnungsNrPlz"))
                    {
                        // Makes AMAASOrdnungsNrPlz a nullable int, matching the SQLite layout,
                        // where the column also accepts NULL.
                        pMigrationBuilder.AlterColumn<int>("AMAASOrdnungsNrPlz", "AMALOMandantArbeitsstaette", "int", nullable: true, defaultValue: null, defaultValueSql: null, computedColumnSql: null, fixedLength: null, maxLength: null, unicode: null, rowVersion: false, comment: null, oldClrType: typeof(int), oldType: "int", oldNullable: false, oldDefaultValue: null, oldDefaultValueSql: null, oldComputedColumnSql: null, oldFixedLength: null, oldMaxLength: null, oldUnicode: null, oldRowVersion: false, oldComment: null);
                    }
                    if (AODBToolsCore.FieldExistMandantDB("AMALOMandantArbeitsstaette", "AMAASBURNummer"))
                    {
                        // The old* arguments describe the column as a required int; it becomes
                        // nullable text of at most 20 characters.
                        pMigrationBuilder.AlterColumn<string>("AMAASBURNummer", "AMALOMandantArbeitsstaette", null, maxLength: 20, nullable: true, defaultValue: null, defaultValueSql: null, computedColumnSql: null, fixedLength: null, unicode: null, rowVersion: false, comment: null, oldClrType: typeof(int), oldType: "int", oldNullable: false, oldDefaultValue: null, oldDefaultValueSql: null, oldComputedColumnSql: null, oldFixedLength: null, oldMaxLength: null, oldUnicode: null, oldRowVersion: false, oldComment: null);
                    }                    
                    // Each added column is nullable with no default, so existing rows get NULL, as
                    // in the SQLite rebuild; the existence check keeps a repeated run from adding
                    // the column twice.
                    if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantArbeitsstaette", "AMAASInHouseID"))
                    {
                        pMigrationBuilder.AddColumn<string>("AMAASInHouseID", "AMALOMandantArbeitsstaette", null, maxLength: 255, nullable: true, defaultValue: null, defaultValueSql: null, computedColumnSql: null, fixedLength: null, unicode: null, rowVersion: false, comment: null);
                    }
                    if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantArbeitsstaette", "AMAASMehrereArbeitszeiten"))
                    {
                        // Declared here as a nullable boolean, while the SQLite layout declares
                        // the same column as INT.
                        pMigrationBuilder.AddColumn<bool?>("AMAASMehrereArbeitszeiten", "AMALOMandantArbeitsstaette", null, nullable: true, defaultValue: null, defaultValueSql: null, computedColumnSql: null, fixedLength: null, unicode: null, rowVersion: false, comment: null);
                    }
                    if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantArbeitsstaette", "AMAASPlz"))
                    {
                        pMigrationBuilder.AddColumn<string>("AMAASPlz", "AMALOMandantArbeitsstaette", null, maxLength: 16, nullable: true, defaultValue: null, defaultValueSql: null, computedColumnSql: null, fixedLength: null, unicode: null, rowVersion: false, comment: null);
                    }
                    if (!AODBToolsCore.FieldExistMandantDB("AMALOMandantArbeitsstaette", "AMAASOrt"))
                    {
                        pMigrationBuilder.AddColumn<string>("AMAASOrt", "AMALOMandantArbeitsstaette", null, maxLength: 50, nullable: true, defaultValue: null, defaultValueSql: null, computedColumnSql: null, fixedLength: null, unicode: null, rowVersion: false, comment: null);
                    }
                }

                // Both provider paths reach this point; the context is built from the global
                // Mandant connection string and is passed to RunMigrationCore together with the
                // builder and the operations queued on it.
                var vCtxCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                AODBToolsCore.RunMigrationCore(vCtxCore, pMigrationBuilder);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
    #endregion
}
