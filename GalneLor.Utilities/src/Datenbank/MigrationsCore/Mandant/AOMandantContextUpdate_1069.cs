/*
 * Changes the column AMAMQSTIndivLektionenProWoche of table AMALOMitarbeiterQST in the client
 * database from an integer to a fractional type, with one path per database provider. The
 * parameterless Up fetches a MigrationBuilder from AODBToolsCore and hands it to the override. The
 * override queues the schema steps on that builder, then passes it together with a new
 * AOMandantLohnContextCore to RunMigrationCore. On SQLite, which cannot change a column type in
 * place, the table is rebuilt through a temporary copy, with foreign key checks switched off
 * around the rebuild. On any other provider a single AlterColumn to decimal(18,2) is queued, but
 * only when the column is found to exist.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using GalneLor.Datenbank;
using static GalneLor.Datenbank.AODBToolsCore;
using GalneLor.Global;


namespace GalneLor.Utilities.Datenbank.MigrationsCore.Mandant
{
    /// <summary>
    /// Derives from the EF Core Migration base, so the override below can be driven by the EF Core
    /// migrator or through the public parameterless Up.
    /// </summary>
    internal class AOMandantContextUpdate_1069 : Migration
    {

    
        /// <summary>
        /// Lets a caller run the migration without supplying a builder: it takes the builder that
        /// AODBToolsCore provides for the client database and runs the same steps as the override,
        /// so both routes queue identical operations.
        /// </summary>
        public void Up()
        {
            MigrationBuilder vMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();
            Up(vMigrationBuilder);
           
        }
        /// <summary>
        /// Each Sql and AlterColumn call only appends an operation to the builder's list and
        /// nothing reaches the database at the call itself, so the order of calls here is the order
        /// in which the statements run.
        /// </summary>
        protected override void Up(MigrationBuilder pMigrationBuilder)
        {

            try
            {
                
                // Exact, case-sensitive match on the provider name; every provider that is not
                // SQLite takes the else branch, not only SQL Server.
                if (
                    
                   pMigrationBuilder.ActiveProvider == "Microsoft.EntityFrameworkCore.Sqlite" 
                   
                   )
                {

                    // Foreign key enforcement is switched off so the drop, recreate and reinsert
                    // of AMALOMitarbeiterQST run without foreign key checks. A reinserted row
                    // whose AMAMIMitarbeiterID has no matching AMALOMitarbeiter row is therefore
                    // not rejected during the rebuild. Enforcement is switched back on at the end
                    // of this branch.
                    string vSql = "PRAGMA foreign_keys = 0;";
                    pMigrationBuilder.Sql(vSql);

                    string vTEMPTabelle;

                    //AMALOMitarbeiterQST
                    vTEMPTabelle = "TEMP_AMALOMitarbeiterQST";

                    // CREATE TABLE AS SELECT copies every row and column but none of the keys or
                    // constraints, which is enough for a holding copy. A table with this name must
                    // not already exist, otherwise this statement fails and the steps after it do
                    // not run.
                    vSql = $"CREATE TABLE {vTEMPTabelle} AS SELECT * FROM AMALOMitarbeiterQST;";
                    pMigrationBuilder.Sql(vSql);

                    // The original has to be dropped and created anew because SQLite's ALTER TABLE
                    // cannot change the type of an existing column.
                    vSql = "DROP TABLE AMALOMitarbeiterQST;";
                    pMigrationBuilder.Sql(vSql);

                    // Recreates the table with the new definition: AMAMQSTIndivLektionenProWoche
                    // is now REAL, the primary key is composite over AMAMIMitarbeiterID and
                    // AMAMQQSTID, and rows are deleted along with their AMALOMitarbeiter row. This
                    // definition must list every column that the copy holds, otherwise the data in
                    // a left-out column is lost and the insert below fails on the unknown name.
                    vSql = "CREATE TABLE AMALOMitarbeiterQST(AMAMIMitarbeiterID INT NOT NULL, AMAMQQSTID INT NOT NULL, AMAMQJJahr INT, AMAMQPeriodeID INT, AMAMQSTDeklarationsKategorie INTEGER, AMAMQSTEintrittsGrund INTEGER, " +
                            "AMAMQSTAustrittsGrund INTEGER, AMAMQSTZivilstand INT, AMAMQSTZivilstandGueltigAb TEXT, AMAMQBeschaeftigungsGrad INT, AMAMQSTKonfession INT, AMAMQSTKirchensteuerAktiv INTEGER, AMAMQSTBeschaeftigung INT, " +
                            "AMAMQSTWeitereBeschaeftigungJN INTEGER, AMAMQSTWeitereBeschaeftigung INT, AMAMQSTWeitereAGArbeitspensumNichtBestimmbar INTEGER, AMAMQSTWeitereAGErsatzeinkuenfteTyp INT, AMAMQSTWeitereAGTotalBeschGrad INT, " +
                            "AMAMQSTWeitereAGTotalLohn REAL, AMAMQSTRente INT, AMAMQSTKonkubinat INT, AMAMQArbeitsstaetteID INT, AMAMQArbeitsstaetteDetailID INT, AMAMQSTIndivArbeitsZeitProWoche REAL, AMAMQSTIndivLektionenProWoche REAL, " +
                            "AMAMQSTFerientagProJahr INT, AMAMQSTWohnsitzStatus INT, AMAMQSTWohnsitzZusatz NVARCHAR, AMAMQSTWohnsitzStrasse NVARCHAR, AMAMQSTWohnsitzPostfach NVARCHAR, AMAMQSTWohnsitzLokalitaet NVARCHAR, " +
                            "AMAMQSTWohnsitzPlz NVARCHAR, AMAMQSTWohnsitzOrt NVARCHAR, AMAMQSTWohnsitzOrdnungsNrPlz INT, AMAMQSTWohnsitzLandCD NVARCHAR, AMAMQSTWohnsitzGemeindeNr INT, AMAMQSTWohnsitzKantonCD NVARCHAR, " +
                            "AMAMQSTWochenAufAdrZusatz NVARCHAR, AMAMQSTWochenAufAdrStrasse NVARCHAR, AMAMQSTWochenAufAdrPostfach NVARCHAR, AMAMQSTWochenAufAdrLokalitaet NVARCHAR, AMAMQSTWochenAufAdrPlz NVARCHAR, " +
                            "AMAMQSTWochenAufAdrOrt NVARCHAR, AMAMQSTWochenAufAdrOrdnungsNrPlz INT, AMAMQSTWochenAufAdrLandCD NVARCHAR, AMAMQSTGemeindeUebersteuern INTEGER, AMAMQSTGemeindeNr INT, AMAMQSTKantonCD NVARCHAR, " +
                            "AMAMQSTAbrechnungsverfahren INT, AMAMQSTarifgruppe NVARCHAR, AMAMQSTCode NVARCHAR, AMAMQSTSpeziellQSTCode INTEGER, AMAMQSTVordefinierteKategorie INT, AMAMQSTOffeneKategorie NVARCHAR, AMAMQSTSatzErmittlungsTyp INT, " +
                            "AMAMQSTSatzInProzent REAL, AMAMQSTAnzahlEffArbeitstage INT, AMAMQSTAnzahlMaxArbeitstage INT, AMAMQSTPartnerName NVARCHAR, AMAMQSTPartnerVorname NVARCHAR, AMAMQSTPartnerGeburtsdatum TEXT, " +
                            "AMAMQSTPartnerSozVerNrUnbekannt INTEGER, AMAMQSTPartnerSozialversicherungsNr NVARCHAR, AMAMQSTPartnerGleicheAdresse INTEGER, AMAMQSTPartnerZusatz NVARCHAR, AMAMQSTPartnerStrasse NVARCHAR, " +
                            "AMAMQSTPartnerPostfach NVARCHAR, AMAMQSTPartnerLokalitaet NVARCHAR, AMAMQSTPartnerPlz NVARCHAR, AMAMQSTPartnerOrt NVARCHAR, AMAMQSTPartnerOrdnungsNrPlz INT, AMAMQSTPartnerLandCD NVARCHAR, " +
                            "AMAMQSTPartnerEinkommenAuswahl INTEGER, AMAMQSTPartnerEinkommen INT, AMAMQSTPartnerBeschaeftigung INT, AMAMQSTPartnerArbeitsortkantonCD NVARCHAR, AMAMQSTPartnerArbeitsortLandCD NVARCHAR, " +
                            "AMAMQSTPartnerTaetigkeitBeginn TEXT, AMAMQSTPartnerTaetigkeitEnde TEXT, AMAMQSTEMAEintrittsGrundMelden INTEGER, AMAMQSTEMAEintrittsGrundGueltigAb TEXT, AMAMQSTEMAAustrittsGrundMelden INTEGER, " +
                            "AMAMQSTEMAAustrittsGrundGueltigAb TEXT, AMAMQSTEMAMutZivilstandMelden INTEGER, AMAMQSTEMAMutZivilstandGueltigAb TEXT, AMAMQSTEMAMutArbeitPartnerMelden INTEGER, AMAMQSTEMAMutArbeitPartnerGueltigAb TEXT, " +
                            "AMAMQSTEMAMutNebenerwerbMelden INTEGER, AMAMQSTEMAMutNebenerwerbGueltigAb TEXT, AMAMQSTEMAMutArbeitPartnerITMelden INTEGER, AMAMQSTEMAMutArbeitPartnerITGueltigAb TEXT, " +
                            "AMAMQSTEMAMutWohnadresseMelden INTEGER, AMAMQSTEMAMutWohnadresseGueltigAb TEXT, AMAMQSTEMAMutKinderabzugMelden INTEGER, AMAMQSTEMAMutKinderabzugGueltigAb TEXT, AMAMQSTEMAMutKirchensteuerMelden INTEGER, " +
                            "AMAMQSTEMAMutKirchensteuerGueltigAb TEXT, AMAMQSTEMAMutBeschaeftigungsgradMelden INTEGER, AMAMQSTEMAMutBeschaeftigungsgradGueltigAb TEXT, AMAMQSTEMAMutAndereMelden INTEGER, " +
                            "AMAMQSTEMAMutAndereGueltigAb TEXT, AMAMQSTMonatsmeldungJahr INT, AMAMQSTMonatsmeldungJobID INT, AHIErsteller NVARCHAR, AHIErstellDatum TEXT, AHIAenderer NVARCHAR, " +
                            "AHIAenderungsDatum TEXT, CONSTRAINT PK_AMALOMitarbeiterQST PRIMARY KEY (AMAMIMitarbeiterID , AMAMQQSTID), " +
                            "CONSTRAINT FK_AMALOMitarbeiterQST_AMALOMitarbeiter_AMAMIMitarbeiterID FOREIGN KEY (AMAMIMitarbeiterID) REFERENCES AMALOMitarbeiter(AMAMIMitarbeiterID) ON DELETE CASCADE);";
                    pMigrationBuilder.Sql(vSql);

                    // The target list and the SELECT list name each column explicitly and in the
                    // same order, so values map by name and not by their position in the temporary
                    // copy. Through REAL affinity, an integer stored in
                    // AMAMQSTIndivLektionenProWoche, for example 3, is stored again as the
                    // floating value 3.0. Two rows with the same pair of key values would make
                    // this insert fail on the primary key.
                    vSql = "INSERT INTO AMALOMitarbeiterQST (AMAMIMitarbeiterID, AMAMQQSTID, AMAMQJJahr, AMAMQPeriodeID, AMAMQSTDeklarationsKategorie, AMAMQSTEintrittsGrund, " +
                        "AMAMQSTAustrittsGrund, AMAMQSTZivilstand, AMAMQSTZivilstandGueltigAb, AMAMQBeschaeftigungsGrad, AMAMQSTKonfession, AMAMQSTKirchensteuerAktiv, " +
                        "AMAMQSTBeschaeftigung, AMAMQSTWeitereBeschaeftigungJN, AMAMQSTWeitereBeschaeftigung, AMAMQSTWeitereAGArbeitspensumNichtBestimmbar, AMAMQSTWeitereAGErsatzeinkuenfteTyp, " +
                        "AMAMQSTWeitereAGTotalBeschGrad, AMAMQSTWeitereAGTotalLohn, AMAMQSTRente, AMAMQSTKonkubinat, AMAMQArbeitsstaetteID, AMAMQArbeitsstaetteDetailID, " +
                        "AMAMQSTIndivArbeitsZeitProWoche, AMAMQSTIndivLektionenProWoche, AMAMQSTFerientagProJahr, AMAMQSTWohnsitzStatus, AMAMQSTWohnsitzZusatz, AMAMQSTWohnsitzStrasse, " +
                        "AMAMQSTWohnsitzPostfach, AMAMQSTWohnsitzLokalitaet, AMAMQSTWohnsitzPlz, AMAMQSTWohnsitzOrt, AMAMQSTWohnsitzOrdnungsNrPlz, AMAMQSTWohnsitzLandCD, " +
                        "AMAMQSTWohnsitzGemeindeNr, AMAMQSTWohnsitzKantonCD, AMAMQSTWochenAufAdrZusatz, AMAMQSTWochenAufAdrStrasse, AMAMQSTWochenAufAdrPostfach, AMAMQSTWochenAufAdrLokalitaet, " +
                        "AMAMQSTWochenAufAdrPlz, AMAMQSTWochenAufAdrOrt, AMAMQSTWochenAufAdrOrdnungsNrPlz, AMAMQSTWochenAufAdrLandCD, AMAMQSTGemeindeUebersteuern, AMAMQSTGemeindeNr, " +
                        "AMAMQSTKantonCD, AMAMQSTAbrechnungsverfahren, AMAMQSTarifgruppe, AMAMQSTCode, AMAMQSTSpeziellQSTCode, AMAMQSTVordefinierteKategorie, AMAMQSTOffeneKategorie, " +
                        "AMAMQSTSatzErmittlungsTyp, AMAMQSTSatzInProzent, AMAMQSTAnzahlEffArbeitstage, AMAMQSTAnzahlMaxArbeitstage, AMAMQSTPartnerName, AMAMQSTPartnerVorname, AMAMQSTPartnerGeburtsdatum, " +
                        "AMAMQSTPartnerSozVerNrUnbekannt, AMAMQSTPartnerSozialversicherungsNr, AMAMQSTPartnerGleicheAdresse, AMAMQSTPartnerZusatz, AMAMQSTPartnerStrasse, AMAMQSTPartnerPostfach, " +
                        "AMAMQSTPartnerLokalitaet, AMAMQSTPartnerPlz, AMAMQSTPartnerOrt, AMAMQSTPartnerOrdnungsNrPlz, AMAMQSTPartnerLandCD, AMAMQSTPartnerEinkommenAuswahl, AMAMQSTPartnerEinkommen, " +
                        "AMAMQSTPartnerBeschaeftigung, AMAMQSTPartnerArbeitsortkantonCD, AMAMQSTPartnerArbeitsortLandCD, AMAMQSTPartnerTaetigkeitBeginn, AMAMQSTPartnerTaetigkeitEnde, " +
                        "AMAMQSTEMAEintrittsGrundMelden, AMAMQSTEMAEintrittsGrundGueltigAb, AMAMQSTEMAAustrittsGrundMelden, AMAMQSTEMAAustrittsGrundGueltigAb, AMAMQSTEMAMutZivilstandMelden, " +
                        "AMAMQSTEMAMutZivilstandGueltigAb, AMAMQSTEMAMutArbeitPartnerMelden, AMAMQSTEMAMutArbeitPartnerGueltigAb, AMAMQSTEMAMutNebenerwerbMelden, AMAMQSTEMAMutNebenerwerbGueltigAb, " +
                        "AMAMQSTEMAMutArbeitPartnerITMelden, AMAMQSTEMAMutArbeitPartnerITGueltigAb, AMAMQSTEMAMutWohnadresseMelden, AMAMQSTEMAMutWohnadresseGueltigAb, AMAMQSTEMAMutKinderabzugMelden, " +
                        "AMAMQSTEMAMutKinderabzugGueltigAb, AMAMQSTEMAMutKirchensteuerMelden, AMAMQSTEMAMutKirchensteuerGueltigAb, AMAMQSTEMAMutBeschaeftigungsgradMelden, " +
                        "AMAMQSTEMAMutBeschaeftigungsgradGueltigAb, AMAMQSTEMAMutAndereMelden, AMAMQSTEMAMutAndereGueltigAb, AMAMQSTMonatsmeldungJahr, AMAMQSTMonatsmeldungJobID, AHIErsteller, " +
                        "AHIErstellDatum, AHIAenderer, AHIAenderungsDatum) SELECT AMAMIMitarbeiterID, AMAMQQSTID, AMAMQJJahr, AMAMQPeriodeID, AMAMQSTDeklarationsKategorie, AMAMQSTEintrittsGrund, " +
                        "AMAMQSTAustrittsGrund, AMAMQSTZivilstand, AMAMQSTZivilstandGueltigAb, AMAMQBeschaeftigungsGrad, AMAMQSTKonfession, AMAMQSTKirchensteuerAktiv, " +
                        "AMAMQSTBeschaeftigung, AMAMQSTWeitereBeschaeftigungJN, AMAMQSTWeitereBeschaeftigung, AMAMQSTWeitereAGArbeitspensumNichtBestimmbar, AMAMQSTWeitereAGErsatzeinkuenfteTyp, " +
                        "AMAMQSTWeitereAGTotalBeschGrad, AMAMQSTWeitereAGTotalLohn, AMAMQSTRente, AMAMQSTKonkubinat, AMAMQArbeitsstaetteID, AMAMQArbeitsstaetteDetailID, " +
                        "AMAMQSTIndivArbeitsZeitProWoche, AMAMQSTIndivLektionenProWoche, AMAMQSTFerientagProJahr, AMAMQSTWohnsitzStatus, AMAMQSTWohnsitzZusatz, AMAMQSTWohnsitzStrasse, " +
                        "AMAMQSTWohnsitzPostfach, AMAMQSTWohnsitzLokalitaet, AMAMQSTWohnsitzPlz, AMAMQSTWohnsitzOrt, AMAMQSTWohnsitzOrdnungsNrPlz, AMAMQSTWohnsitzLandCD, " +
                        "AMAMQSTWohnsitzGemeindeNr, AMAMQSTWohnsitzKantonCD, AMAMQSTWochenAufAdrZusatz, AMAMQSTWochenAufAdrStrasse, AMAMQSTWochenAufAdrPostfach, AMAMQSTWochenAufAdrLokalitaet, " +
                        "AMAMQSTWochenAufAdrPlz, AMAMQSTWochenAufAdrOrt, AMAMQSTWochenAufAdrOrdnungsNrPlz, AMAMQSTWochenAufAdrLandCD, AMAMQSTGemeindeUebersteuern, AMAMQSTGemeindeNr, " +
                        "AMAMQSTKantonCD, AMAMQSTAbrechnungsverfahren, AMAMQSTarifgruppe, AMAMQSTCode, AMAMQSTSpeziellQSTCode, AMAMQSTVordefinierteKategorie, AMAMQSTOffeneKategorie, " +
                        "AMAMQSTSatzErmittlungsTyp, AMAMQSTSatzInProzent, AMAMQSTAnzahlEffArbeitstage, AMAMQSTAnzahlMaxArbeitstage, AMAMQSTPartnerName, AMAMQSTPartnerVorname, AMAMQSTPartnerGeburtsdatum, " +
                        "AMAMQSTPartnerSozVerNrUnbekannt, AMAMQSTPartnerSozialversicherungsNr, AMAMQSTPartnerGleicheAdresse, AMAMQSTPartnerZusatz, AMAMQSTPartnerStrasse, AMAMQSTPartnerPostfach, " +
                        "AMAMQSTPartnerLokalitaet, AMAMQSTPartnerPlz, AMAMQSTPartnerOrt, AMAMQSTPartnerOrdnungsNrPlz, AMAMQSTPartnerLandCD, AMAMQSTPartnerEinkommenAuswahl, AMAMQSTPartnerEinkommen, " +
                        "AMAMQSTPartnerBeschaeftigung, AMAMQSTPartnerArbeitsortkantonCD, AMAMQSTPartnerArbeitsortLandCD, AMAMQSTPartnerTaetigkeitBeginn, AMAMQSTPartnerTaetigkeitEnde, " +
                        "AMAMQSTEMAEintrittsGrundMelden, AMAMQSTEMAEintrittsGrundGueltigAb, AMAMQSTEMAAustrittsGrundMelden, AMAMQSTEMAAustrittsGrundGueltigAb, AMAMQSTEMAMutZivilstandMelden, " +
                        "AMAMQSTEMAMutZivilstandGueltigAb, AMAMQSTEMAMutArbeitPartnerMelden, AMAMQSTEMAMutArbeitPartnerGueltigAb, AMAMQSTEMAMutNebenerwerbMelden, AMAMQSTEMAMutNebenerwerbGueltigAb, " +
                        "AMAMQSTEMAMutArbeitPartnerITMelden, AMAMQSTEMAMutArbeitPartnerITGueltigAb, AMAMQSTEMAMutWohnadresseMelden, AMAMQSTEMAMutWohnadresseGueltigAb, AMAMQSTEMAMutKinderabzugMelden, " +
                        "AMAMQSTEMAMutKinderabzugGueltigAb, AMAMQSTEMAMutKirchensteuerMelden, AMAMQSTEMAMutKirchensteuerGueltigAb, AMAMQSTEMAMutBeschaeftigungsgradMelden, " +
                        "AMAMQSTEMAMutBeschaeftigungsgradGueltigAb, AMAMQSTEMAMutAndereMelden, AMAMQSTEMAMutAndereGueltigAb, AMAMQSTMonatsmeldungJahr, AMAMQSTMonatsmeldungJobID, AHIErsteller, " +
                        "AHIErstellDatum, AHIAenderer, AHIAenderungsDatum FROM " + vTEMPTabelle + ";";

                    pMigrationBuilder.Sql(vSql);

                    // The temporary copy is removed only after the insert has been queued, so the
                    // data still exists in the copy if the insert fails.
                    vSql = "DROP TABLE " + vTEMPTabelle + ";";
                    pMigrationBuilder.Sql(vSql);

                    // Restores foreign key enforcement. Rows that were inserted while it was off
                    // are not checked again by this statement.
                    vSql = "PRAGMA foreign_keys = 1;";
                    pMigrationBuilder.Sql(vSql);


                }
                else
                {
                    //Update für Sql-Server
                    bool vExist;
                    // The change is queued only when the column is reported as present. When the
                    // column is absent, no operation is added and the migration continues without
                    // an error.
                    vExist = AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiterQST", "AMAMQSTIndivLektionenProWoche");

                    if (vExist == true)
                    {
                        // Turns the int column into decimal(18,2) and keeps it nullable, so an
                        // existing value of 3 becomes 3.00 and NULLs stay NULL. The old CLR type,
                        // store type and nullability are given so the operation describes the full
                        // change from int.
                        pMigrationBuilder.AlterColumn<decimal>(
                        name: "AMAMQSTIndivLektionenProWoche",
                        table: "AMALOMitarbeiterQST",
                        nullable: true,
                        precision: 18,
                        scale: 2,
                        oldClrType: typeof(int),
                        oldType: "int",
                        oldNullable: true);
                    }
                }

                // A new context is built from the global client connection string. It is passed,
                // together with the builder that now holds the operations queued above, to
                // RunMigrationCore from the statically imported AODBToolsCore.
                AOMandantLohnContextCore vAOMandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                RunMigrationCore(vAOMandantLohnContext, pMigrationBuilder);

            }
            catch (Exception ex)
            {

                // Any exception raised while queuing the steps or during the context call is
                // passed on to the caller; nothing is handled here.
                throw ex;
            }
        }


    }
}
