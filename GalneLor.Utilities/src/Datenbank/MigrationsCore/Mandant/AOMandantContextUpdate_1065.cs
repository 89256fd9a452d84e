/*
 * Replaces the foreign key from AMALOMitarbeiter to AMALOMandantArbeitsstaette with a two-column
 * key to AMALOMandantArbeitsstaetteDetail, and changes AMAMIIndivLektionenProWoche to a fractional
 * type. SQLite cannot drop or alter foreign keys in place, so on that provider the table is
 * rebuilt with queued raw SQL: copy to a temp table, drop, recreate with the new keys, copy back,
 * then drop the temp table. Every other provider alters the column, drops the old key and adds the
 * new one, running each step through RunMigrationCore and continuing with a fresh
 * MigrationBuilder. Both paths rely on AMAMIArbeitsstaetteDetailID, which
 * AOMandantContextUpdate_1064 adds.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore.Migrations;
using GalneLor.Global;

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    internal class AOMandantContextUpdate_1065 : Migration
    {
        /// <summary>
        /// Entry point that gets its own builder from AODBToolsCore, so callers do not need to pass
        /// one.
        /// </summary>
        public void Up()
        {
            MigrationBuilder lMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
            Up(lMigrationBuilder);
        }

        /// <summary>
        /// SQLite unterstützt KEINE ALTER-Befehle für das Löschen/Ändern von FKs. 
        /// Die empfohlene Lösung ist, die Tabelle komplett neu zu bauen.
        /// </summary>
        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            try
            {
                // ActiveProvider holds the provider's assembly name. Only an exact match with the
                // SQLite provider takes the rebuild path; every other provider, including MySQL
                // through Pomelo, takes the ALTER path below.
                if (pMigrationBuilder.ActiveProvider == "Microsoft.EntityFrameworkCore.Sqlite")
                {
                    // 1. Deaktiviere die Foreign Key Constraints (nur während der Transaktion wirksam)
                    string turnOffFks = "PRAGMA foreign_keys = 0;";
                    // The second argument false means the statement is not taken out of the
                    // migration transaction. All seven statements in this branch are only queued
                    // on the builder and are handed over together to RunMigrationCore at the end
                    // of the branch.
                    pMigrationBuilder.Sql(turnOffFks, false);

                    // 2. Temporäre Tabelle erstellen und Daten kopieren
                    string copyData = @"CREATE TABLE TEMP_AMALOMitarbeiter AS SELECT * FROM AMALOMitarbeiter;";
                    // CREATE TABLE ... AS SELECT copies only the rows and column values, without
                    // primary or foreign keys. The temp table therefore holds the data
                    // independently of the original table's constraints.
                    pMigrationBuilder.Sql(copyData, false);

                    // 3. Original-Tabelle löschen
                    string dropOriginal = @"DROP TABLE AMALOMitarbeiter;";
                    // SQLite has no ALTER TABLE ... DROP CONSTRAINT, so dropping the table is how
                    // its existing foreign keys are removed. At this point the rows exist only in
                    // TEMP_AMALOMitarbeiter.
                    pMigrationBuilder.Sql(dropOriginal, false);

                    // 4. Neue Tabelle erstellen (mit dem FK zu AMALOMandantArbeitsstaetteDetail)
                    string createNew = @"CREATE TABLE AMALOMitarbeiter(AMAMIMitarbeiterID                      INT      NOT NULL CONSTRAINT PK_AMALOMitarbeiter PRIMARY KEY,AMAMIPersonalnummer                     INT      NOT NULL, AMAMIStatus                             INTEGER  NOT NULL, AMAMIVerarbeitungssperre                INTEGER  NOT NULL, AMAMIAnrede                             INT      NOT NULL, AMAMIBriefanrede                        NVARCHAR, AMAMIName                               NVARCHAR, AMAMIVorname                            NVARCHAR, AMAMIZusatz                             NVARCHAR, AMAMIStrasse                            NVARCHAR, AMAMIPostfach                           NVARCHAR, AMAMILokalitaet                         NVARCHAR, AMAMIPlz                                NVARCHAR, AMAMIOrt                                NVARCHAR, AMAMIOrdnungsNrPlz                      INT, AMAMILandCD                             NVARCHAR, AMAMIGemeindeNr                         INT, AMAMIGeschlecht                         INT      NOT NULL, AMAMIGeburtsdatum                       TEXT, AMAMIEMailGeschaeft                     NVARCHAR, AMAMIEMailGeschaeftVersandAktiv         INTEGER  NOT NULL, AMAMIEMailPrivat                        NVARCHAR, AMAMIEMailPrivatVersandAktiv            INTEGER  NOT NULL, AMAMITelefonGeschaeft                   NVARCHAR, AMAMITelefonPrivat                      NVARCHAR, AMAMIMobileGeschaeft                    NVARCHAR, AMAMIMobilePrivat                       NVARCHAR, AMAMIFreierText01                       NVARCHAR, AMAMIFreierText02                       NVARCHAR, AMAMIAbteilungID                        INT, AMAMIGruppeID                           INT, AMAMISprachCode                         NVARCHAR, AMAMIHeimatort                          NVARCHAR, AMAMIStaatsangehoerigkeitCD             NVARCHAR, AMAMIAufenthaltsKategorie               INT, AMAMIAufenthaltBis                      TEXT, AMAMIWohnkantonCD                       NVARCHAR, AMAMISozialversicherungsNr              NVARCHAR, AMAMIVersicherungsNrUnbekannt           INTEGER  NOT NULL, AMAMIZivilstand                         INT      NOT NULL, AMAMIZivilstandGueltigAb                TEXT, AMAMILetzterAustritt                    TEXT, AMAMIArtDerLohnzahlung                  INT, AMAMIArtDerAuszahlung                   INT, AMAMIVorschussLANr                      INT, AMAMIQSTPlichtig                        INTEGER  NOT NULL, AMAMIAHVSonderfall                      INTEGER  NOT NULL, AMAMIALVSonderfall                      INTEGER  NOT NULL, AMAMIFAKBefreitePerson                  INTEGER  NOT NULL, AMAMIUVGVersicherungsumfang             INTEGER  NOT NULL, AMAMINichtBVGUnterstellt                INTEGER  NOT NULL, AMAMIStdLohnFerienZuschlagAktiv         INTEGER, AMAMIStdLohnFerienZuschlag              REAL, AMAMIStdLohnFeiertagZuschlagAktiv       INTEGER, AMAMIStdLohnFeiertagZuschlag            REAL, AMAMIStdLohn13MonatslohnZuschlagAktiv   INTEGER, AMAMIStdLohn13MonatslohnZuschlag        REAL, AMAMIStdLohnBerechungsformelID          INTEGER, AMAMIAlleinerziehend                    INTEGER  NOT NULL, AMAMIVerwandschaftsgradInhaber          INT      NOT NULL, AMAMIBeschaeftigungsGrad                INT, AMAMIIndivArbeitsZeitProWoche           REAL, AMAMIIndivLektionenProWoche             REAL, AMAMIFerientagProJahr                   INT, AMAMIArbeitsstaetteID                   INT, AMAMIArbeitsstaetteDetailID             INTEGER, AMAMIArbeitsvertrag                     INT      NOT NULL, AMAMILandwirtschaftlicherAngestellter   INTEGER  NOT NULL, AMAMIAusbildung                         INT      NOT NULL, AMAMIBeruflicheStellung                 INT      NOT NULL, AMAMIBeruf                              NVARCHAR, AMAMILohnausweisRenten                  INT      NOT NULL, AMAMILohnausweisSprache                 NVARCHAR, AMAMIBedingungenRz52Definition          INTEGER  NOT NULL, AMAMIBedingungenRz52Eingehalten         INTEGER, AMAMIEffektiveSpesenExpatriate          INTEGER  NOT NULL, AMAMIUnentgeldlicheBefoerderung         INTEGER  NOT NULL, AMAMIKantinenverpflegung                INTEGER  NOT NULL, AMAMIPrivatanteilGeschaeftswagen        INTEGER  NOT NULL, AMAMIBezahltPrivatanteilGeschaeftswagen INTEGER  NOT NULL, AMAMIOhneSteuerbaresEinkommen           INTEGER  NOT NULL, AMAMIAnwartschaftlicheRechte            INTEGER  NOT NULL, AMAMIVeraeusserungssperre               INTEGER  NOT NULL, AMAMINichtBewertbareOptionen            INTEGER  NOT NULL, AMAMIGesperrteOptionen                  INTEGER  NOT NULL, AMAMIBeteiligungDrittgesellschaft       INTEGER  NOT NULL, AMAMINameDrittgesellschaft              NVARCHAR, AMAMIKinderzulagenDirektAusgleichskasse INTEGER  NOT NULL, AMAMIKinderzulageBetrag                 REAL     NOT NULL, AMAMIUmzugskostenDurchArbeitgeber       INTEGER  NOT NULL, AMAMIUmzugskostenBetrag                 REAL     NOT NULL, AMAMISpesenreglement                    INTEGER  NOT NULL, AMAMIPrivatGeschaeftswagen              INTEGER  NOT NULL, AMAMIMitarbeiterbeteiligung             INTEGER  NOT NULL, AMAMIWeitereGehaltsnebenleistung1       NVARCHAR, AMAMIWeitereGehaltsnebenleistung2       NVARCHAR, AMAMILohnausweisBemerkung1              NVARCHAR, AMAMILohnausweisBemerkung2              NVARCHAR, AMAMIFoto                               BLOB, AMAMIBemerkung                          TEXT, AHIErsteller                            NVARCHAR,  AHIErstellDatum                         TEXT, AHIAenderer                             NVARCHAR, AHIAenderungsDatum                      TEXT, CONSTRAINT FK_AMALOMitarbeiter_AMALOAbteilung_AMAMIAbteilungID FOREIGN KEY(AMAMIAbteilungID) REFERENCES AMALOAbteilung(AMAABAbteilungID), CONSTRAINT FK_AMALOMitarbeiter_AMALOGruppe_AMAMIGruppeID FOREIGN KEY(AMAMIGruppeID) REFERENCES AMALOGruppe(AMAGRGruppeID), CONSTRAINT FK_AMALOMitarbeiter_AMALOMandantArbeitsstaetteDetail_AMAMIArbeitsstaetteID_AMAMIArbeitsstaetteDetailID FOREIGN KEY(AMAMIArbeitsstaetteID, AMAMIArbeitsstaetteDetailID) REFERENCES AMALOMandantArbeitsstaetteDetail(AMAASArbeitsstaetteID, AMAADDetailID), CONSTRAINT FK_AMALOMitarbeiter_AMALOSprache_AMAMISprachCode FOREIGN KEY(AMAMISprachCode) REFERENCES AMALOSprache(AMASPCode));";
                    // The new table declares keys to AMALOAbteilung, AMALOGruppe and AMALOSprache,
                    // plus the pair (AMAMIArbeitsstaetteID, AMAMIArbeitsstaetteDetailID) matched
                    // by position to (AMAASArbeitsstaetteID, AMAADDetailID); it declares no key to
                    // AMALOMandantArbeitsstaette. A row with a NULL in either pair column passes
                    // the composite check, so rows whose detail ID is still NULL can be copied
                    // back. AMAMIIndivLektionenProWoche is declared REAL here, while the other
                    // providers alter it to decimal(18,2) below.
                    pMigrationBuilder.Sql(createNew, false);

                    // 5. Daten aus der TEMP-Tabelle kopieren
                    string insertData = @"INSERT INTO AMALOMitarbeiter (AMAMIMitarbeiterID, AMAMIPersonalnummer, AMAMIStatus, AMAMIVerarbeitungssperre, AMAMIAnrede, AMAMIBriefanrede, AMAMIName, AMAMIVorname, AMAMIZusatz, AMAMIStrasse, AMAMIPostfach, AMAMILokalitaet, AMAMIPlz, AMAMIOrt, AMAMIOrdnungsNrPlz, AMAMILandCD, AMAMIGemeindeNr, AMAMIGeschlecht, AMAMIGeburtsdatum, AMAMIEMailGeschaeft, AMAMIEMailGeschaeftVersandAktiv, AMAMIEMailPrivat, AMAMIEMailPrivatVersandAktiv, AMAMITelefonGeschaeft, AMAMITelefonPrivat, AMAMIMobileGeschaeft, AMAMIMobilePrivat, AMAMIFreierText01, AMAMIFreierText02, AMAMIAbteilungID, AMAMIGruppeID, AMAMISprachCode, AMAMIHeimatort, AMAMIStaatsangehoerigkeitCD, AMAMIAufenthaltsKategorie, AMAMIAufenthaltBis, AMAMIWohnkantonCD, AMAMISozialversicherungsNr, AMAMIVersicherungsNrUnbekannt, AMAMIZivilstand, AMAMIZivilstandGueltigAb, AMAMILetzterAustritt, AMAMIArtDerLohnzahlung, AMAMIArtDerAuszahlung, AMAMIVorschussLANr, AMAMIQSTPlichtig, AMAMIAHVSonderfall, AMAMIALVSonderfall, AMAMIFAKBefreitePerson, AMAMIUVGVersicherungsumfang, AMAMINichtBVGUnterstellt, AMAMIStdLohnFerienZuschlagAktiv, AMAMIStdLohnFerienZuschlag, AMAMIStdLohnFeiertagZuschlagAktiv, AMAMIStdLohnFeiertagZuschlag, AMAMIStdLohn13MonatslohnZuschlagAktiv, AMAMIStdLohn13MonatslohnZuschlag, AMAMIStdLohnBerechungsformelID, AMAMIAlleinerziehend, AMAMIVerwandschaftsgradInhaber, AMAMIBeschaeftigungsGrad, AMAMIIndivArbeitsZeitProWoche, AMAMIIndivLektionenProWoche, AMAMIFerientagProJahr, AMAMIArbeitsstaetteID, AMAMIArbeitsstaetteDetailID, AMAMIArbeitsvertrag, AMAMILandwirtschaftlicherAngestellter, AMAMIAusbildung, AMAMIBeruflicheStellung, AMAMIBeruf, AMAMILohnausweisRenten, AMAMILohnausweisSprache, AMAMIBedingungenRz52Definition, AMAMIBedingungenRz52Eingehalten, AMAMIEffektiveSpesenExpatriate, AMAMIUnentgeldlicheBefoerderung, AMAMIKantinenverpflegung, AMAMIPrivatanteilGeschaeftswagen, AMAMIBezahltPrivatanteilGeschaeftswagen, AMAMIOhneSteuerbaresEinkommen, AMAMIAnwartschaftlicheRechte, AMAMIVeraeusserungssperre, AMAMINichtBewertbareOptionen, AMAMIGesperrteOptionen, AMAMIBeteiligungDrittgesellschaft, AMAMINameDrittgesellschaft, AMAMIKinderzulagenDirektAusgleichskasse, AMAMIKinderzulageBetrag, AMAMIUmzugskostenDurchArbeitgeber, AMAMIUmzugskostenBetrag, AMAMISpesenreglement, AMAMIPrivatGeschaeftswagen, AMAMIMitarbeiterbeteiligung, AMAMIWeitereGehaltsnebenleistung1, AMAMIWeitereGehaltsnebenleistung2, AMAMILohnausweisBemerkung1, AMAMILohnausweisBemerkung2, AMAMIFoto, AMAMIBemerkung, AHIErsteller, AHIErstellDatum, AHIAenderer, AHIAenderungsDatum) SELECT AMAMIMitarbeiterID, AMAMIPersonalnummer, AMAMIStatus, AMAMIVerarbeitungssperre, AMAMIAnrede, AMAMIBriefanrede, AMAMIName, AMAMIVorname, AMAMIZusatz, AMAMIStrasse, AMAMIPostfach, AMAMILokalitaet, AMAMIPlz, AMAMIOrt, AMAMIOrdnungsNrPlz, AMAMILandCD, AMAMIGemeindeNr, AMAMIGeschlecht, AMAMIGeburtsdatum, AMAMIEMailGeschaeft, AMAMIEMailGeschaeftVersandAktiv, AMAMIEMailPrivat, AMAMIEMailPrivatVersandAktiv, AMAMITelefonGeschaeft, AMAMITelefonPrivat, AMAMIMobileGeschaeft, AMAMIMobilePrivat, AMAMIFreierText01, AMAMIFreierText02, AMAMIAbteilungID, AMAMIGruppeID, AMAMISprachCode, AMAMIHeimatort, AMAMIStaatsangehoerigkeitCD, AMAMIAufenthaltsKategorie, AMAMIAufenthaltBis, AMAMIWohnkantonCD, AMAMISozialversicherungsNr, AMAMIVersicherungsNrUnbekannt, AMAMIZivilstand, AMAMIZivilstandGueltigAb, AMAMILetzterAustritt, AMAMIArtDerLohnzahlung, AMAMIArtDerAuszahlung, AMAMIVorschussLANr, AMAMIQSTPlichtig, AMAMIAHVSonderfall, AMAMIALVSonderfall, AMAMIFAKBefreitePerson, AMAMIUVGVersicherungsumfang, AMAMINichtBVGUnterstellt, AMAMIStdLohnFerienZuschlagAktiv, AMAMIStdLohnFerienZuschlag, AMAMIStdLohnFeiertagZuschlagAktiv, AMAMIStdLohnFeiertagZuschlag, AMAMIStdLohn13MonatslohnZuschlagAktiv, AMAMIStdLohn13MonatslohnZuschlag, AMAMIStdLohnBerechungsformelID, AMAMIAlleinerziehend, AMAMIVerwandschaftsgradInhaber, AMAMIBeschaeftigungsGrad, AMAMIIndivArbeitsZeitProWoche, AMAMIIndivLektionenProWoche, AMAMIFerientagProJahr, AMAMIArbeitsstaetteID, AMAMIArbeitsstaetteDetailID, AMAMIArbeitsvertrag, AMAMILandwirtschaftlicherAngestellter, AMAMIAusbildung, AMAMIBeruflicheStellung, AMAMIBeruf, AMAMILohnausweisRenten, AMAMILohnausweisSprache, AMAMIBedingungenRz52Definition, AMAMIBedingungenRz52Eingehalten, AMAMIEffektiveSpesenExpatriate, AMAMIUnentgeldlicheBefoerderung, AMAMIKantinenverpflegung, AMAMIPrivatanteilGeschaeftswagen, AMAMIBezahltPrivatanteilGeschaeftswagen, AMAMIOhneSteuerbaresEinkommen, AMAMIAnwartschaftlicheRechte, AMAMIVeraeusserungssperre, AMAMINichtBewertbareOptionen, AMAMIGesperrteOptionen, AMAMIBeteiligungDrittgesellschaft, AMAMINameDrittgesellschaft, AMAMIKinderzulagenDirektAusgleichskasse, AMAMIKinderzulageBetrag, AMAMIUmzugskostenDurchArbeitgeber, AMAMIUmzugskostenBetrag, AMAMISpesenreglement, AMAMIPrivatGeschaeftswagen, AMAMIMitarbeiterbeteiligung, AMAMIWeitereGehaltsnebenleistung1, AMAMIWeitereGehaltsnebenleistung2, AMAMILohnausweisBemerkung1, AMAMILohnausweisBemerkung2, AMAMIFoto, AMAMIBemerkung, AHIErsteller, AHIErstellDatum, AHIAenderer, AHIAenderungsDatum FROM TEMP_AMALOMitarbeiter;"; 
                    // Both column lists are written out and identical, so values are placed by
                    // name and not by the temp table's column order. A column added to the CREATE
                    // statement but not listed here ends up NULL or breaks its NOT NULL rule. A
                    // column of the old table that appears in neither list is lost when the temp
                    // table is dropped. Every listed column, AMAMIArbeitsstaetteDetailID included,
                    // must exist in the old table, or the SELECT fails.
                    pMigrationBuilder.Sql(insertData);

                    // 6. Temporäre Tabelle löschen
                    string dropTemp = @"DROP TABLE TEMP_AMALOMitarbeiter;";
                    // This drop must come after step 5, because between steps 3 and 5 the temp
                    // table holds the only copy of the rows.
                    pMigrationBuilder.Sql(dropTemp, false);

                    // 7. Aktiviere die Foreign Key Constraints wieder
                    string turnOnFks = "PRAGMA foreign_keys = 1;";
                    pMigrationBuilder.Sql(turnOnFks, false);

                    // Only this call passes the queued statements of steps 1 to 7 on; until then,
                    // Sql() has only added them to the builder's operation list.
                    AODBToolsCore.RunMigrationCore(new GalneLor.Datenbank.AOMandantLohnContextCore(Global.AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
                }
                else
                {
                    // The type change happens only when the column is found, so a database without
                    // the column skips it instead of failing.
                    if (AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiter", "AMAMIIndivLektionenProWoche"))
                    {
                        // Changes the column from nullable int (old CLR type int, old store type
                        // "int") to a nullable decimal with precision 18 and scale 2. A value such
                        // as 2.5 lessons per week can then be stored instead of only whole
                        // numbers.
                        pMigrationBuilder.AlterColumn<decimal>("AMAMIIndivLektionenProWoche", "AMALOMitarbeiter", null, null, null, false, null, true, null, null, null, typeof(int), "int", null, null, false, true, null, null, null, null, null, null, null, null, null, 18, null, 2, null, null, null);
                    }
                    // Runs the AlterColumn on its own, before any key changes.
                    AODBToolsCore.RunMigrationCore(new GalneLor.Datenbank.AOMandantLohnContextCore(Global.AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
                    // A fresh builder starts with an empty operation list, so later
                    // RunMigrationCore calls do not carry the AlterColumn along again.
                    pMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();

                    new AMAMOLOMitarbeiter();
                    // These are the dependent columns of the new key. Their order must match
                    // detailColumns, because the key pairs them by position: AMAMIArbeitsstaetteID
                    // with AMAASArbeitsstaetteID, and AMAMIArbeitsstaetteDetailID with
                    // AMAADDetailID.
                    var arbeitsstaetteColumns = new[] { "AMAMIArbeitsstaetteID", "AMAMIArbeitsstaetteDetailID" };
                    new AMAMOLOMandantArbeitsstaetteDetail();
                    var detailColumns = new[] { "AMAASArbeitsstaetteID", "AMAADDetailID" };
                    
                    // This is the name of the key being replaced. It has to equal the name stored
                    // in the database; otherwise the drop fails and the catch below absorbs the
                    // exception.
                    string dropConstraintName = "FK_AMALOMitarbeiter_AMALOMandantArbeitsstaette_AMAMIArbeitsstaetteID";
                    // Worked count: the full name has 68 characters, more than MySQL's
                    // 64-character identifier limit. The first 63 characters plus "~" (64 in
                    // total) therefore name the key on MySQL.
                    if (pMigrationBuilder.ActiveProvider == "Pomelo.EntityFrameworkCore.MySql") // Pomelo
                    {
                        // Falls bei MySQL der Constraint-Name länger als 64 Buchstaben wäre, muss er mit Tilde "~" abgeschnitten sein:
                        dropConstraintName = "FK_AMALOMitarbeiter_AMALOMandantArbeitsstaette_AMAMIArbeitsstae~";
                    }
                    try
                    {
                        // Dropping and running share one try block. If either one throws, the
                        // builder reset inside the block is skipped and control passes to the
                        // catch.
                        pMigrationBuilder.DropForeignKey(dropConstraintName, "AMALOMitarbeiter");
                        AODBToolsCore.RunMigrationCore(new GalneLor.Datenbank.AOMandantLohnContextCore(Global.AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
                        // DropForeignKey befindet sich im "up" Block und benötigt deshalb einen neuen MigrationBuilder
                        pMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
                    }
                    catch (Exception ex)
                    {
                        // MySQL kann .SaveChanges anscheinend nicht aufrufen, deshalb die Exception ignorieren
                        if (pMigrationBuilder is not null)
                        {
                            // The replacement builder drops the DropForeignKey still queued on the
                            // old one, so the AddForeignKey run below does not repeat it. The
                            // exception is not rethrown, and the migration continues.
                            pMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
                        }
                    }

                    // Neuen Constraint anlegen (Korrekter FK-Name aus dem Modell)
                    try
                    {
                        // The principal table AMALOMandantArbeitsstaetteDetail needs a key on
                        // (AMAASArbeitsstaetteID, AMAADDetailID). Every existing employee pair
                        // without NULLs must match a detail row, or the database rejects the new
                        // key.
                        pMigrationBuilder.AddForeignKey("FK_AMALOMitarbeiter_AMALOMandantArbeitsstaetteDetail_AMAMIArbeitsstaetteID_AMAMIArbeitsstaetteDetailID", "AMALOMitarbeiter", 
                            arbeitsstaetteColumns, "AMALOMandantArbeitsstaetteDetail", principalColumns: detailColumns);
                        // Runs only the AddForeignKey, since the builder was replaced after the
                        // drop step.
                        AODBToolsCore.RunMigrationCore(new GalneLor.Datenbank.AOMandantLohnContextCore(Global.AALGlobal.GLDatenbankMandantConnectionString), pMigrationBuilder);
                    }
                    catch (Exception ex)
                    {
                        if (pMigrationBuilder is not null)
                        {
                            // As with the drop, a failure here is not rethrown, so Up returns
                            // normally even if the new key was not created.
                            pMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }


}
