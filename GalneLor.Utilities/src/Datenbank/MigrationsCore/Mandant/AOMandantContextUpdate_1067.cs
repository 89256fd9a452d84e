/*
 * Repoints the composite foreign key on AMALOLohndatenMitarbeiter(AMALMArbeitsstaetteID,
 * AMALMArbeitsstaetteDetailID) to AMALOMandantArbeitsstaetteDetail(AMAASArbeitsstaetteID,
 * AMAADDetailID) in the mandant database. The parameterless Up takes a builder from AODBToolsCore
 * and passes it to the override. The override records operations on that builder, then hands it to
 * AODBToolsCore.RunMigrationCore together with a new AOMandantLohnContextCore on the global
 * mandant connection string. SQLite gets a full table rebuild, because there the key is declared
 * inside CREATE TABLE. Other providers drop the old key by name and add the new one as two
 * separately run batches; errors inside either batch are caught and the builder replaced, while
 * errors elsewhere propagate.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage;
using System;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <summary>
    /// Migration subclass whose Up is meant to be called directly by application code rather than
    /// only through EF Core's migrator.
    /// </summary>
    class AOMandantContextUpdate_1067 : Migration
    {
        /// <summary>
        /// Entry point for callers outside EF Core's migrator: it builds a mandant-database
        /// MigrationBuilder through AODBToolsCore and runs the override on it, so the provider
        /// checks below see that builder's provider.
        /// </summary>
        public void Up()
        {
            MigrationBuilder migrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
            Up(migrationBuilder);
        }

        /// <summary>
        /// Sql, DropForeignKey and AddForeignKey only append operations to the builder's list.
        /// Nothing reaches the database until RunMigrationCore is called with the builder, which is
        /// why each branch ends in that call.
        /// </summary>
        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            try
            {
                // Compared against the provider's name string; every other provider, MySQL
                // included, takes the else branch.
                if (pMigrationBuilder.ActiveProvider == "Microsoft.EntityFrameworkCore.Sqlite")
                {
                    // Foreign key enforcement is switched off while the table is dropped and
                    // recreated, so the swap is not checked against other tables; it is switched
                    // back on at the end of the sequence.
                    string sql = "PRAGMA foreign_keys = 0;";
                    pMigrationBuilder.Sql(sql);
                    // CREATE TABLE ... AS SELECT copies the rows and column names but none of the
                    // keys or constraints, so the temporary table only holds the data during the
                    // rebuild.
                    sql = "CREATE TABLE TEMP_AMALOLohndatenMitarbeiter AS SELECT * FROM AMALOLohndatenMitarbeiter;";
                    pMigrationBuilder.Sql(sql);
                    // SQLite's ALTER TABLE cannot add or change a foreign key, so changing the
                    // constraint means dropping the table and declaring it anew.
                    sql = "DROP TABLE AMALOLohndatenMitarbeiter;";
                    pMigrationBuilder.Sql(sql);
                    // The new definition repeats every column and every key; the one that changes
                    // is the key over AMALMArbeitsstaetteID and AMALMArbeitsstaetteDetailID, which
                    // now references AMALOMandantArbeitsstaetteDetail(AMAASArbeitsstaetteID,
                    // AMAADDetailID). A column left out of this statement or the INSERT below
                    // loses its data in the rebuild.
                    sql = "CREATE TABLE AMALOLohndatenMitarbeiter"+
                        "(AMAKJJahr                                INT      NOT NULL,"+
                        " AMAAPPeriodeID                           INT      NOT NULL,"+
                        " AMALKLaufNr                              INT      NOT NULL,"+
                        " AMAMIMitarbeiterID                       INT      NOT NULL,"+
                        " AMALMLohnabrechnungTyp                   INT,"+
                        " AMALMLohnabrechnungStatus                INT,"+
                        " AMALMLohnabrechnungKennzeichnung         INT,"+
                        " AMALMAbrechnungsdatum                    TEXT,"+
                        " AMALMAuszahlungsdatum                    TEXT,"+
                        " AMALMHinweisLohnabrechnung               TEXT,"+
                        " AMALMPersonalnummer                      INT      NOT NULL,"+
                        " AMALMAnrede                              INT      NOT NULL,"+
                        " AMALMName                                NVARCHAR,"+
                        " AMALMVorname                             NVARCHAR,"+
                        " AMALMZusatz                              NVARCHAR,"+
                        " AMALMStrasse                             NVARCHAR,"+
                        " AMALMPostfach                            NVARCHAR,"+
                        " AMALMLokalitaet                          NVARCHAR,"+
                        " AMALMPlz                                 NVARCHAR,"+
                        " AMALMOrt                                 NVARCHAR,"+
                        " AMALMOrdnungsNrPlz                       INT,"+
                        " AMALMLandCD                              NVARCHAR,"+
                        " AMALMGemeindeNr                          INT,"+
                        " AMALMGeschlecht                          INT      NOT NULL,"+
                        " AMALMGeburtsdatum                        TEXT,"+
                        " AMALMAbteilungID                         INT,"+
                        " AMALMGruppeID                            INT,"+
                        " AMALMSprachCode                          NVARCHAR,"+
                        " AMALMHeimatort                           NVARCHAR,"+
                        " AMALMStaatsangehoerigkeitCD              NVARCHAR,"+
                        " AMALMAufenthaltsKategorie                INT,"+
                        " AMALMWohnkantonCD                        NVARCHAR,"+
                        " AMALMSozialversicherungsNr               NVARCHAR,"+
                        " AMALMVersicherungsNrUnbekannt            INTEGER  NOT NULL,"+
                        " AMALMZivilstand                          INT      NOT NULL,"+
                        " AMALMZivilstandGueltigAb                 TEXT,"+
                        " AMALMArtDerLohnzahlung                   INT,"+
                        " AMALMArtDerAuszahlung                    INT,"+
                        " AMALMFreierText01                        NVARCHAR,"+
                        " AMALMFreierText02                        NVARCHAR,"+
                        " AMALMEinAustrittID                       INT,"+
                        " AMALMEintritt                            TEXT,"+
                        " AMALMAustritt                            TEXT,"+
                        " AMALMPeriodenFremd                       INTEGER  NOT NULL,"+
                        " AMALMAHVSonderfall                       INTEGER  NOT NULL,"+
                        " AMALMALVSonderfall                       INTEGER  NOT NULL,"+
                        " AMALMFAKBefreitePerson                   INTEGER  NOT NULL,"+
                        " AMALMUVGVersicherungsumfang              INTEGER  NOT NULL,"+
                        " AMALMNichtBVGUnterstellt                 INTEGER  NOT NULL,"+
                        " AMALMBeschaeftigungsGrad                 INT,"+
                        " AMALMArbeitsstaetteID                    INT,"+
                        " AMALMArbeitsstaetteDetailID              INT,"+
                        " AMALMVorschussSaldo                      REAL,"+
                        " AMALMQSTPlichtig                         INTEGER  NOT NULL,"+
                        " AMALMQSTAnzahlEffArbeitstage             INT,"+
                        " AMALMQSTAnzahlMaxArbeitstage             INT,"+
                        " AMALMQSTLetzterSatzInProzent             REAL,"+
                        " AMALMQSTLeistungsanspruchNachAustrittTyp INT,"+
                        " AMAMQQSTID                               INT,"+
                        " AHIErsteller                             NVARCHAR,"+
                        " AHIErstellDatum                          TEXT,"+
                        " AHIAenderer                              NVARCHAR,"+
                        " AHIAenderungsDatum                       TEXT,"+
                        " CONSTRAINT PK_AMALOLohndatenMitarbeiter"+
                        " PRIMARY KEY(AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID),"+
                        " CONSTRAINT FK_AMALOLohndatenMitarbeiter_AMALOAbteilung_AMALMAbteilungID"+
                        " FOREIGN KEY(AMALMAbteilungID) REFERENCES"+
                        " AMALOAbteilung(AMAABAbteilungID),"+
                        " CONSTRAINT FK_AMALOLohndatenMitarbeiter_AMALOGruppe_AMALMGruppeID FOREIGN KEY(AMALMGruppeID)"+
                        " REFERENCES AMALOGruppe(AMAGRGruppeID),"+
                        " CONSTRAINT FK_AMALOLohndatenMitarbeiter_AMALOLohndatenKopf_AMAKJJahr_AMAAPPeriodeID_AMALKLaufNr"+
                        " FOREIGN KEY(AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr)"+
                        " REFERENCES AMALOLohndatenKopf(AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr) ON DELETE CASCADE,"+
                        "CONSTRAINT FK_AMALOLohndatenMitarbeiter_AMALOMandantArbeitsstaetteDetail_AMALMArbeitsstaetteID_"+
                        "AMALMArbeitsstaetteDetailID"+
                        " FOREIGN KEY(AMALMArbeitsstaetteID, AMALMArbeitsstaetteDetailID)"+
                        " REFERENCES AMALOMandantArbeitsstaetteDetail(AMAASArbeitsstaetteID, AMAADDetailID), CONSTRAINT "+
                        "FK_AMALOLohndatenMitarbeiter_AMALOMitarbeiter_AMAMIMitarbeiterID FOREIGN KEY(AMAMIMitarbeiterID)"+
                        " REFERENCES AMALOMitarbeiter(AMAMIMitarbeiterID) ON DELETE CASCADE,"+
                        " CONSTRAINT FK_AMALOLohndatenMitarbeiter_AMALOMitarbeiterQST_AMAMIMitarbeiterID_AMAMQQSTID"+
                        " FOREIGN KEY(AMAMIMitarbeiterID, AMAMQQSTID) REFERENCES AMALOMitarbeiterQST(AMAMIMitarbeiterID, AMAMQQSTID),"+
                        " CONSTRAINT FK_AMALOLohndatenMitarbeiter_AMALOSprache_AMALMSprachCode FOREIGN KEY(AMALMSprachCode)"+
                        " REFERENCES AMALOSprache(AMASPCode));";
                    pMigrationBuilder.Sql(sql);
                    // Columns are named on both sides, so the copy does not depend on the column
                    // order of the temporary table. The two lists must match position for
                    // position.
                    sql = "INSERT INTO AMALOLohndatenMitarbeiter "+
                          "(AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID, AMALMLohnabrechnungTyp, " +
                          "AMALMLohnabrechnungStatus, AMALMLohnabrechnungKennzeichnung, AMALMAbrechnungsdatum, " +
                          "AMALMAuszahlungsdatum, AMALMHinweisLohnabrechnung, AMALMPersonalnummer, AMALMAnrede, " +
                          "AMALMName, AMALMVorname, AMALMZusatz, AMALMStrasse, AMALMPostfach, AMALMLokalitaet, " +
                          "AMALMPlz, AMALMOrt, AMALMOrdnungsNrPlz, AMALMLandCD, AMALMGemeindeNr, AMALMGeschlecht, " +
                          "AMALMGeburtsdatum, AMALMAbteilungID, AMALMGruppeID, AMALMSprachCode, AMALMHeimatort, " +
                          "AMALMStaatsangehoerigkeitCD, AMALMAufenthaltsKategorie, AMALMWohnkantonCD, " +
                          "AMALMSozialversicherungsNr, AMALMVersicherungsNrUnbekannt, AMALMZivilstand, " +
                          "AMALMZivilstandGueltigAb, AMALMArtDerLohnzahlung, AMALMArtDerAuszahlung, AMALMFreierText01, " +
                          "AMALMFreierText02, AMALMEinAustrittID, AMALMEintritt, AMALMAustritt, AMALMPeriodenFremd, " +
                          "AMALMAHVSonderfall, AMALMALVSonderfall, AMALMFAKBefreitePerson, " +
                          "AMALMUVGVersicherungsumfang, AMALMNichtBVGUnterstellt, AMALMBeschaeftigungsGrad, " +
                          "AMALMArbeitsstaetteID, AMALMArbeitsstaetteDetailID, AMALMVorschussSaldo, AMALMQSTPlichtig, " +
                          "AMALMQSTAnzahlEffArbeitstage, AMALMQSTAnzahlMaxArbeitstage, AMALMQSTLetzterSatzInProzent, " +
                          "AMALMQSTLeistungsanspruchNachAustrittTyp, AMAMQQSTID, AHIErsteller, AHIErstellDatum, " +
                          "AHIAenderer, AHIAenderungsDatum) " +
                          "SELECT AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID, AMALMLohnabrechnungTyp, " +
                          "AMALMLohnabrechnungStatus, AMALMLohnabrechnungKennzeichnung, AMALMAbrechnungsdatum, " +
                          "AMALMAuszahlungsdatum, AMALMHinweisLohnabrechnung, AMALMPersonalnummer, AMALMAnrede, " +
                          "AMALMName, AMALMVorname, AMALMZusatz, AMALMStrasse, AMALMPostfach, AMALMLokalitaet, " +
                          "AMALMPlz, AMALMOrt, AMALMOrdnungsNrPlz, AMALMLandCD, AMALMGemeindeNr, AMALMGeschlecht, " +
                          "AMALMGeburtsdatum, AMALMAbteilungID, AMALMGruppeID, AMALMSprachCode, AMALMHeimatort, " +
                          "AMALMStaatsangehoerigkeitCD, AMALMAufenthaltsKategorie, AMALMWohnkantonCD, " +
                          "AMALMSozialversicherungsNr, AMALMVersicherungsNrUnbekannt, AMALMZivilstand, " +
                          "AMALMZivilstandGueltigAb, AMALMArtDerLohnzahlung, AMALMArtDerAuszahlung, AMALMFreierText01, " +
                          "AMALMFreierText02, AMALMEinAustrittID, AMALMEintritt, AMALMAustritt, AMALMPeriodenFremd, " +
                          "AMALMAHVSonderfall, AMALMALVSonderfall, AMALMFAKBefreitePerson, " +
                          "AMALMUVGVersicherungsumfang, AMALMNichtBVGUnterstellt, AMALMBeschaeftigungsGrad, " +
                          "AMALMArbeitsstaetteID, AMALMArbeitsstaetteDetailID, AMALMVorschussSaldo, AMALMQSTPlichtig, " +
                          "AMALMQSTAnzahlEffArbeitstage, AMALMQSTAnzahlMaxArbeitstage, AMALMQSTLetzterSatzInProzent, " +
                          "AMALMQSTLeistungsanspruchNachAustrittTyp, AMAMQQSTID, AHIErsteller, AHIErstellDatum, " +
                          "AHIAenderer, AHIAenderungsDatum FROM TEMP_AMALOLohndatenMitarbeiter;";
                    pMigrationBuilder.Sql(sql);
                    // Queued after the INSERT, and the operations run in the order they were
                    // added, so the rows are still there when they are copied back.
                    sql = "DROP TABLE TEMP_AMALOLohndatenMitarbeiter;";
                    pMigrationBuilder.Sql(sql);
                    sql = "PRAGMA foreign_keys = 1;";
                    pMigrationBuilder.Sql(sql);
                    // Executes the whole queued SQLite sequence. There is no inner catch here, so
                    // a failure goes to the outer handler and is rethrown.
                    AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
                }
                else
                {
                    AMAMOLOLohndatenMitarbeiter _lohndatenMitarbeiter = new AMAMOLOLohndatenMitarbeiter();
                    // Despite their names, principalPropsOld holds the dependent columns on
                    // AMALOLohndatenMitarbeiter and principalPropsNew the referenced columns on
                    // AMALOMandantArbeitsstaetteDetail. They pair by position:
                    // AMALMArbeitsstaetteID with AMAASArbeitsstaetteID, and
                    // AMALMArbeitsstaetteDetailID with AMAADDetailID.
                    string[] principalPropsOld = {"AMALMArbeitsstaetteID", "AMALMArbeitsstaetteDetailID"};
                    AMAMOLOMandantArbeitsstaetteDetail _arbeitsstaetteDetail = new AMAMOLOMandantArbeitsstaetteDetail();
                    string[] principalPropsNew = {"AMAASArbeitsstaetteID", "AMAADDetailID"};
                    // Name of the key to remove. It must match the stored constraint name exactly,
                    // or the drop fails.
                    string foreignKeyName = "FK_AMALOLohndatenMitarbeiter_AMALOMandantArbeitsstaette_" +
                                            "AMAMIArbeitsstaetteID";
                    // On MySQL the same key is stored under a shortened name ending in a tilde, so
                    // that name is dropped instead.
                    if (pMigrationBuilder.ActiveProvider == "Pomelo.EntityFrameworkCore.MySql")
                    {
                        foreignKeyName = "FK_AMALOLohndatenMitarbeiter_AMALOMandantArbeitsstaette_" +
                                         "AMALMAr~";
                    }

                    try
                    {
                        // Run as its own batch, so a failing drop, for example where the key no
                        // longer exists, does not stop the new key from being added below.
                        pMigrationBuilder.DropForeignKey(foreignKeyName, "AMALOLohndatenMitarbeiter");
                        AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
                        // A new builder replaces the one just run, so its drop operation is not
                        // executed again with the AddForeignKey batch.
                        pMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
                    }
                    catch (Exception ex)
                    {
                        // The exception is discarded and the builder replaced, so the failed drop
                        // is not carried into the next batch.
                        if (pMigrationBuilder != null)
                        {
                            pMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
                        }
                    }                    

                    try
                    {
                        // Arguments by position: constraint name, dependent table, dependent
                        // columns, principal table, schema and principal schema left null, then
                        // the principal columns.
                        pMigrationBuilder.AddForeignKey(
                            "FK_AMALOLohndatenMitarbeiter_AMALOMandantArbeitsstaetteDetail_AMAMIArbeitsstaetteID_AMAMIArbeitsstaetteDetailID",
                            "AMALOLohndatenMitarbeiter",
                            principalPropsOld,
                            "AMALOMandantArbeitsstaetteDetail",
                            null,
                            null,
                            principalPropsNew);

                        // Runs the add as a second, separate batch. If it fails, for instance
                        // because the key already exists, the error is caught below and the method
                        // ends without the new key.
                        AODBToolsCore.RunMigrationCore(new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
                    }
                    catch (Exception ex)
                    {
                        // Same handling as after the drop: the failure is swallowed and a fresh
                        // builder replaces the used one.
                        if (pMigrationBuilder != null)
                        {
                            pMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Passes on errors that the inner handlers did not catch, such as a failure in the
                // SQLite branch, to the caller of Up.
                throw ex;
            }
        }
    }
}
