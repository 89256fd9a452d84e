/*
 * Rebuilds the AMALOLohndatenQST table from scratch and adds optional columns to several existing
 * tables of the Mandant database. The repository check for the table runs first, so the drop is
 * queued only when the table is already there, and the create comes after it. The create and the
 * foreign key to AMALOLohndatenMitarbeiter follow. Each column add is guarded by a live
 * FieldExistMandantDB query, so running it again skips columns already present. Finally the
 * builder holding all queued operations is handed to AODBToolsCore.RunMigrationCore together with
 * a new AOMandantLohnContextCore.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;
using System;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <summary>
    /// Migration step that can run either through the framework's own Up(MigrationBuilder) or
    /// through the parameterless Up, which supplies a builder itself.
    /// </summary>
    internal class AOMandantContextUpdate_1043 : Migration
    {
        #region OldMigration

        /// <summary>
        /// Entry point that needs no caller-supplied builder: it takes one from AODBToolsCore for
        /// the Mandant database and runs the same steps as the override.
        /// </summary>
        public void Up()
        {
            var MigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
            Up(MigrationBuilder);
        }

        #endregion OldMigration
        /// <summary>
        /// Every existence check here queries the database while operations are being queued, so
        /// the choices made reflect the database state at that moment.
        /// </summary>
        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            // Holds whether the table already exists; it alone decides if the drop is queued.
            bool pIsMigrateAktion = false;
            try
            {
                // The repository is opened only for this check and is disposed by the using
                // statement before any operation is queued.
                using (AOMandantRepositoryCore lMandantContext = 
                    new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                    pIsMigrateAktion = lMandantContext.TableExist<AMAMOLOLohndatenQST>();

                if (pIsMigrateAktion)
                {
                    // Queued before CreateTable so that an existing table is removed first and the
                    // create does not collide with it; any rows it held are lost.
                    pMigrationBuilder.DropTable(
                        name: "AMALOLohndatenQST");
                }

                pMigrationBuilder.CreateTable(
                    name: "AMALOLohndatenQST",
                    columns: table => new
                    {
                        AMAKJJahr         = table.Column<int>(nullable: false),
                        AMAAPPeriodeID    = table.Column<int>(nullable: false),
                        AMALKLaufNr       = table.Column<int>(nullable: false),
                        AMAMIMitarbeiterID = table.Column<int>(nullable: false),
                        AMALAQSTLaufNr     = table.Column<int>(nullable: false),

                        // QST-Tabelle
                        AMAMQPersonenStatus = table.Column<int>(nullable: true),
                        AMAMQAnzahlKinder   = table.Column<int>(nullable: false),
                        AMAMQSTWeitereAGErsatzeinkuenfteTyp = table.Column<int>(nullable: true),
                        AMAMQKantonCD       = table.Column<string>(maxLength: 2, nullable: false),
                        AMAMQQSTCode        = table.Column<string>(maxLength: 10, nullable: false),

                        // MA Abzüge
                        AMAMQSATz                        = table.Column<decimal?>(precision: 18, scale: 2, nullable: true),
                        AMAMQSTArbeitspensum             = table.Column<decimal?>(precision: 18, scale: 5, nullable: true),
                        AMAMQSTHochrechnungsAnpassung    = table.Column<decimal?>(precision: 18, scale: 2, nullable: true),

                        AMAMQSTWeitereAGErsatzeinkuenfteMittelwert     = table.Column<decimal?>(precision: 18, scale: 2, nullable: true),
                        AMAMQSTWeitereAGErsatzeinkuenfteMonatsbetrag   = table.Column<decimal?>(precision: 18, scale: 2, nullable: true),
                        AMAMQSTWeitereAGErsatzeinkuenfteQuellensteuern = table.Column<decimal?>(precision: 18, scale: 2, nullable: true),
                        AMAMQSTWeitereAGTotalBeschGrad = table.Column<decimal?>(precision: 18, scale: 2, nullable: true),
                        AMAMQSTUeberstunden10ABisse100PP = table.Column<decimal?>(precision: 18, scale: 5, nullable: true),
                        AMAMQSTQSTBasis                  = table.Column<decimal?>(precision: 18, scale: 2, nullable: true),

                        AMAMQSTWeitereAGArbeitspensum  = table.Column<decimal?>(precision: 18, scale: 5, nullable: true),
                        AMAMQSTWeitereAGTotalLohn      = table.Column<decimal?>(precision: 18, scale: 5, nullable: true),
                        AMAMQSTTotalArbeitspensum      = table.Column<decimal?>(precision: 18, scale: 5, nullable: true),

                        AMAMQErfasstVon = table.Column<string>(maxLength: 20, nullable: false),
                        AMAMQErfasstAm  = table.Column<DateTime>(nullable: false),
                        AMAMQMutiertVon = table.Column<string>(maxLength: 20, nullable: false),
                        AMAMQMutiertAm  = table.Column<DateTime>(nullable: false)

                    },
                    constraints: table =>
                    {
                        // Five-column key, in which the first four columns are the ones the
                        // foreign key below points at. AMALAQSTLaufNr lets one employee row have
                        // several rows here, for example Periode 3, Lauf 1, Mitarbeiter 42 with
                        // AMALAQSTLaufNr 1 and 2.
                        table.PrimaryKey("PK_AMALOLohndatenQST", x => new { x.AMAKJJahr, x.AMAAPPeriodeID, x.AMALKLaufNr, x.AMAMIMitarbeiterID, x.AMALAQSTLaufNr });
                    });

                var lMDAMALOLohndatenMitarbeiter = new AMAMOLOLohndatenMitarbeiter();
                // Cascade means deleting a row in AMALOLohndatenMitarbeiter also deletes all rows
                // here with the same four key values. The principal columns must form a key or
                // unique constraint on that table for the database to accept this.
                pMigrationBuilder.AddForeignKey(
                    name:                  "FK_AMALOLohndatenQST_AMALOLohndatenMitarbeiter_AMAKJJahr_AMAAPPeriodeID_AMALKLaufNr_AMAMIMitarbeiterID",
                    table:                 "AMALOLohndatenQST",
                    columns:               new string[] { "AMAKJJahr", "AMAAPPeriodeID", "AMALKLaufNr", "AMAMIMitarbeiterID" },
                    principalTable:        "AMALOLohndatenMitarbeiter",
                    principalColumns:      new string[] { "AMAKJJahr", "AMAAPPeriodeID", "AMALKLaufNr", "AMAMIMitarbeiterID" },
                    onDelete:              ReferentialAction.Cascade);

                {
                    // Each guard queries the live database, so a column that already exists is not
                    // added a second time. Every added column is nullable, so existing rows get
                    // NULL and need no default value.
                    if (AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiter", "AMAMIArtDerAuszahlung") == false)
                        pMigrationBuilder.AddColumn<int?>("AMAMIArtDerAuszahlung", "AMALOMitarbeiter", nullable: true);

                    if (AODBToolsCore.FieldExistMandantDB("AMALOLohndatenMitarbeiter", "AMALMArtDerAuszahlung") == false)
                        pMigrationBuilder.AddColumn<int?>("AMALMArtDerAuszahlung", "AMALOLohndatenMitarbeiter", nullable: true);

                    if (AODBToolsCore.FieldExistMandantDB("AMALOMandantQST", "AMAMQBerechnungsModellTyp") == false)
                        pMigrationBuilder.AddColumn<int?>("AMAMQBerechnungsModellTyp", "AMALOMandantQST", nullable: true);

                    if (AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiterQST", "AMAMQSTWeitereAGArbeitspensumNichtBestimmbar") == false)
                        pMigrationBuilder.AddColumn<bool?>("AMAMQSTWeitereAGArbeitspensumNichtBestimmbar", "AMALOMitarbeiterQST", nullable: true);

                    if (AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiterQST", "AMAMQSTWeitereAGErsatzeinkuenfteTyp") == false)
                        pMigrationBuilder.AddColumn<int?>("AMAMQSTWeitereAGErsatzeinkuenfteTyp", "AMALOMitarbeiterQST", nullable: true);

                    if (AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiterQST", "AMAMQSTWeitereAGTotalBeschGrad") == false)
                        pMigrationBuilder.AddColumn<int?>("AMAMQSTWeitereAGTotalBeschGrad", "AMALOMitarbeiterQST", nullable: true);

                    if (AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiterQST", "AMAMQSTWeitereAGTotalLohn") == false)
                        pMigrationBuilder.AddColumn<decimal?>("AMAMQSTWeitereAGTotalLohn", "AMALOMitarbeiterQST", nullable: true, precision: 18, scale: 2);

                    // Only AMALAQSTKantonCD is checked, but both columns are added in this branch,
                    // so the presence of the first is taken to mean the second is also there.
                    if (AODBToolsCore.FieldExistMandantDB("AMALOLohndatenLA", "AMALAQSTKantonCD") == false)
                    {
                        pMigrationBuilder.AddColumn<string>("AMALAQSTKantonCD", "AMALOLohndatenLA", maxLength: 2, nullable: true);
                        pMigrationBuilder.AddColumn<string>("AMALAQSTCode"   , "AMALOLohndatenLA", maxLength: 10, nullable: true);
                    }


                    // Same guard pattern for the single column on AMALOLohndatenBasen.
                    if (AODBToolsCore.FieldExistMandantDB("AMALOLohndatenBasen", "AMALBQSTCode") == false)
                        pMigrationBuilder.AddColumn<string>("AMALBQSTCode"   , "AMALOLohndatenBasen", maxLength: 10, nullable: true);

                    // Called last, after every drop, create, key and column operation has been
                    // queued on pMigrationBuilder, so the builder passed along holds the full set
                    // of steps.
                    AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
