/*
 * Checks the ELM payroll-declaration code against a local distributor server and throwaway SQLite
 * databases. Each test class instance makes new self-signed client and service certificates and
 * starts a DistributorServer on a free loopback port. The server holds the service key and only
 * the public client certificate; Einstellungen gives the calls the client key and only the public
 * service certificate. Data tests call Datenbanken, often through MandantMitMitarbeitern, which
 * points the AALGlobal database settings at files in a per-instance folder. Dispose puts the saved
 * globals back, so the shared "AALGlobal" xUnit collection keeps these tests from running in
 * parallel with others that change the same globals.
 */
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ElmDistributor;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Lohn.ELM.V5_1;
using GalneLor.Model;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Xunit;
using V4 = GalneLor.Lohn.Version_4;
using V5 = GalneLor.Lohn.Version_5_1;

namespace GalneLor.Tests
{
    // The ELM calls of GalneLor.Lohn (AOLOELM for the 2013-05-14 interface, AOLOELMV5_1 for 2020-02-20) against
    // the distributor stand-in, with certificates made here; the replies are decrypted and verified by the transmitter.
    [Collection("AALGlobal")]
    public class LohnELMTests : IDisposable
    {
        /// <summary>
        /// Self-signed with its private key. The settings get it whole as ClientCertification,
        /// while the server only gets NurOeffentlich of it. xUnit builds a new instance for every
        /// test, so each test has its own pair of certificates.
        /// </summary>
        private readonly X509Certificate2 mClient = Zertifikat("CN=GalneLor ELM test client");
        /// <summary>
        /// The server signs and decrypts with this key. Einstellungen hands the ELM calls only its
        /// public part.
        /// </summary>
        private readonly X509Certificate2 mService = Zertifikat("CN=Distributor ELM test service");
        /// <summary>
        /// Started in the constructor and disposed first in Dispose. The tests read Received,
        /// BreakReplySignature and Url from it.
        /// </summary>
        private readonly DistributorServer mServer;

        /// <summary>
        /// Calendar-year key of every seeded row, of the job head and of
        /// AALGlobal.GLLOKalenderJahr.
        /// </summary>
        private const int JAHR = 2024;
        /// <summary>
        /// LA_MONATSLOHN is the wage type of each employee's standing wage and January payslip
        /// line. LA_AHV is the wage type that the AHV insurances name in AMAVEAHVLANr.
        /// </summary>
        private const int LA_MONATSLOHN = 1000, LA_AHV = 5000;
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each instance has its own folder.
        /// Only Datenbanken creates it.
        /// </summary>
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorLohnELM_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initialisers run before the constructor body, so these five values are the globals
        /// as they were before any test code changed them. Datenbanken overwrites all five and
        /// Dispose writes them back.
        /// </summary>
        private readonly string mAltesSystem = AALGlobal.GLDatenbankSystem;
        private readonly string mAlterCS = AALGlobal.GLDatenbankMandantConnectionString;
        private readonly string mAlterApplikationCS = AALGlobal.GLDatenbankApplikationConnectionString;
        private readonly int mAltesJahr = AALGlobal.GLLOKalenderJahr;
        private readonly AMAMOLOMandantLohn mAlterMandantLohn = AALGlobal.GLMandantLohn;

        public LohnELMTests()
        {
            // The URL ends in "/elm/" and uses a port that FreierPort has just released. The
            // server is given the client's certificate without its key, so it can verify and
            // encrypt for the client but cannot sign as it.
            mServer = new DistributorServer($"http://127.0.0.1:{FreierPort()}/elm/", mService, NurOeffentlich(mClient));
            mServer.Start();
        }

        public void Dispose()
        {
            // The server is stopped before the globals are restored, so no request still in flight
            // sees the test databases after the settings change back.
            mServer.Dispose();
            AALGlobal.GLDatenbankSystem = mAltesSystem;
            AALGlobal.GLDatenbankMandantConnectionString = mAlterCS;
            AALGlobal.GLDatenbankApplikationConnectionString = mAlterApplikationCS;
            AALGlobal.GLLOKalenderJahr = mAltesJahr;
            AALGlobal.GLMandantLohn = mAlterMandantLohn;
            // Pooled Microsoft.Data.Sqlite connections keep the database files open. Clearing the
            // pools first lets the folder be deleted.
            SqliteConnection.ClearAllPools();
            // Tests that never call Datenbanken have no folder. DirectoryNotFoundException derives
            // from IOException, so that case is swallowed here as well.
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        // Annual XML of a year (ELM 4.0) from the client DB after a January run, as the AHV evaluation asks it of
        // CreateXML_Version_4: the company from the application DB, the two employees and their AHV wage of the run.
        [Fact]
        public void V4_JahresXML_MitFirmaUndMitarbeitern()
        {
            // Two employees reloaded from the client DB: ID 1 "Steuer" with 6000 and ID 2
            // "Vorsorge" with 5000 for January.
            List<AMAMOLOMitarbeiter> lMitarbeiter = MandantMitMitarbeitern();
            // Only the AHV evaluation is switched on. MandantID 1 is the client that Datenbanken
            // writes to the application DB, and the year must be JAHR for the seeded period and
            // run to be found.
            GalneLor.Lohn.ELM.V4.AALTestGetSalaryDeclarationRequest lXML = GalneLor.Lohn.ELM.V4.AOLOViewgen.CreateXML_Version_4(new GalneLor.Lohn.ELM.V4.AALStrukCreateBrirelioXML
            {
                MeldungsArt = GalneLor.Lohn.ELM.V4.AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                Kalenderjahr = JAHR, MandantID = 1, UebertragungsDatum = DateTime.Now, ErsatzUrsprungDeclareID = string.Empty,
                ViewgenAuswertungen = { AHVLohnbescheinigung = true },
                ListMitarbeiter = lMitarbeiter,
            });

            // Abbruch is compared with true, so a null value counts as not aborted. The joined
            // ListMessages are the failure text when the build did abort.
            Assert.False(lXML.Verarbeitung.Abbruch == true, string.Join("; ", lXML.Verarbeitung.ListMessages));
            V4.CompanyType lFirma = lXML.SalaryDeclarationRequest.SalaryDeclaration.Company;
            // "Muster AG" is AAPMAFirmenname of client 1 in the application DB, not a value held
            // in the client DB.
            Assert.Equal("Muster AG", lFirma.CompanyDescription.Name.HRRCName);
            // Staff order is not fixed, so names and amounts are sorted before they are compared.
            Assert.Equal(new[] { "Steuer", "Vorsorge" }, lFirma.Staff.Select(p => p.Particulars.Lastname).OrderBy(n => n));
            // Each employee has exactly one AHV salary entry, for insurance 1. Sorted, that is
            // 5000 for "Vorsorge" and 6000 for "Steuer". Both the monthly wage line and the 9001
            // basis row carry that amount, so this check alone does not show which of the two the
            // builder reads.
            Assert.Equal(new[] { 5000m, 6000m }, lFirma.Staff.Select(p => p.AHVAVSSalaries.Single().AHVAVSIncome).OrderBy(b => b));
            string lText = lXML.SalaryDeclarationRequest.Serialize();
            Assert.Contains("Muster AG", lText);
            // Employee 2's number: "756.1234.5678.9" followed by ID 2. This shows that social
            // security numbers get into the serialised text.
            Assert.Contains("756.1234.5678.92", lText);
        }

        // The same year as ELM 5.0 XML (CreateXML_Version_5).
        [Fact]
        public void V5_JahresXML_MitFirmaUndMitarbeitern()
        {
            // Same seed as the V4 test, so both interfaces are checked against identical data.
            List<AMAMOLOMitarbeiter> lMitarbeiter = MandantMitMitarbeitern();
            GalneLor.Lohn.ELM.V5_1.AALTestGetSalaryDeclarationRequest lXML = GalneLor.Lohn.ELM.V5_1.AOLOViewgen.CreateXML_Version_5(new GalneLor.Lohn.ELM.V5_1.AALStrukCreateBrirelioXML
            {
                MeldungsArt = GalneLor.Lohn.ELM.V5_1.AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                Kalenderjahr = JAHR, MandantID = 1, UebertragungsDatum = DateTime.Now, ErsatzUrsprungDeclareID = string.Empty,
                ViewgenAuswertungen = { AHVLohnbescheinigung = true },
                ListMitarbeiter = lMitarbeiter,
            });

            // Same abort check as V4. A null Abbruch passes.
            Assert.False(lXML.Verarbeitung.Abbruch == true, string.Join("; ", lXML.Verarbeitung.ListMessages));
            V5.CompanyType lFirma = lXML.SalaryDeclarationRequest.SalaryDeclaration.Company;
            Assert.Equal(new[] { "Steuer", "Vorsorge" }, lFirma.Staff.Select(p => p.Particulars.Lastname).OrderBy(n => n));
            Assert.Equal(new[] { 5000m, 6000m }, lFirma.Staff.Select(p => p.AHVAVSSalaries.Single().AHVAVSIncome).OrderBy(b => b));
            Assert.Equal("Muster AG", lFirma.CompanyDescription.Name.HRRCName);
            string lText = lXML.SalaryDeclarationRequest.Serialize();
            Assert.Contains("Muster AG", lText);
            Assert.Contains("756.1234.5678.92", lText);
        }

        // Status of a job: the tax offices' answers (choice elements Success, Ignored, Error, Processing) give one
        // institution row per canton with the status the follow-up buttons read, the counts of a finished office and
        // the end-user text of an error.
        [Fact]
        public void V4_StatusSteuerverwaltungen_ErgibtStatusProKanton()
        {
            // Only the empty databases are needed: the status processing reads the year and the
            // job head, not employees.
            Datenbanken();
            // The job is keyed by year and job ID 1. Zeile below looks rows up with the same
            // (JAHR, 1).
            AMAMOLOTransmitterJobKopf lKopf = new AMAMOLOTransmitterJobKopf { AMAKJJahr = JAHR, AMATKJobID = 1 };
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The year row goes in before the job head, and both are saved in a context that
                // is closed before the processing opens its own.
                new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOKalenderjahr { AMAKJJahr = JAHR, AMAKJBezeichnung = JAHR.ToString() });
                new AOMandantRepositoryCore(lContext).Insert(lKopf);
                lContext.SaveChanges();
            }
            // One entry for each of the four choice elements. Item must match ItemElementName:
            // TaxStateSuccessType for Success, ErrorResponseType for Error and EmptyType for
            // Ignored and Processing.
            V4.PlausibleNotificationsType lAntwort = new V4.PlausibleNotificationsType
            {
                JobState = new V4.JobStateType
                {
                    Tax = new[]
                    {
                        Steuerstatus(Brirelio.Transmitter._20130514.Reference.CantonAndEXType.ZH, Brirelio.Transmitter._20130514.Reference.ItemChoiceType3.Success,
                            new V4.TaxStateSuccessType { ResponseState = new V4.ResponseStateType(), ProcessFinished = new V4.TaxQuittanceType { NumberOfTaxSalaryTags = 2, NumberOfTaxAnnuityTags = 1 } }),
                        Steuerstatus(Brirelio.Transmitter._20130514.Reference.CantonAndEXType.BE, Brirelio.Transmitter._20130514.Reference.ItemChoiceType3.Ignored, new V4.EmptyType()),
                        Steuerstatus(Brirelio.Transmitter._20130514.Reference.CantonAndEXType.GE, Brirelio.Transmitter._20130514.Reference.ItemChoiceType3.Error,
                            new V4.ErrorResponseType { EndUserInformation = "Kanton unbekannt", DetailInformation = "Detail" }),
                        Steuerstatus(Brirelio.Transmitter._20130514.Reference.CantonAndEXType.VD, Brirelio.Transmitter._20130514.Reference.ItemChoiceType3.Processing, new V4.EmptyType()),
                    },
                },
            };

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The rows are read back through a fresh context below, so they must already be
                // saved when this call returns.
                AOLOELM.VerarbeitungGetStatusInstitutionenTax(lContext, lKopf, lAntwort, DateTime.Now);
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The canton enum (ZH, BE, GE, VD) comes back as its two-letter code string. The
                // insurance kind limits the lookup to tax-office rows of job 1 in JAHR.
                AMAMOLOTransmitterJobInstitution Zeile(string pKanton) => AMADBLOTransmitterJobInstitution.SelectOne(lContext, JAHR, 1, pKanton, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleSteuerverwaltung);
                AMAMOLOTransmitterJobInstitution lZH = Zeile("ZH");
                // Success maps to OK.
                Assert.Equal((int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK, lZH.AMATIGetStatusVerarbeitungsStatus);
                // The Success counts are taken over: NumberOfTaxSalaryTags 2 becomes
                // AMATIAnzLohnausweis and NumberOfTaxAnnuityTags 1 becomes
                // AMATIAnzRentenbescheinigung.
                Assert.Equal((2, 1), (lZH.AMATIAnzLohnausweis, lZH.AMATIAnzRentenbescheinigung));
                Assert.Equal((int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ignoriert, Zeile("BE").AMATIGetStatusVerarbeitungsStatus);
                AMAMOLOTransmitterJobInstitution lGE = Zeile("GE");
                Assert.Equal((int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler, lGE.AMATIGetStatusVerarbeitungsStatus);
                // The end-user text is stored, not DetailInformation ("Detail").
                Assert.Equal("Kanton unbekannt", lGE.AMATIFehlermeldung);
                Assert.Equal((int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung, Zeile("VD").AMATIGetStatusVerarbeitungsStatus);
            }
        }

        /// <summary>
        /// Builds one canton's working state. The caller has to pass an Item whose type fits
        /// pElement.
        /// </summary>
        private static V4.TaxWorkingStateType Steuerstatus(Brirelio.Transmitter._20130514.Reference.CantonAndEXType pKanton, Brirelio.Transmitter._20130514.Reference.ItemChoiceType3 pElement, object pInhalt)
            => new V4.TaxWorkingStateType { canton = pKanton, ItemElementName = pElement, Item = pInhalt };

        /// <summary>Empty application and client DBs (SQLite) in the test folder, set as the program's databases.</summary>
        private void Datenbanken()
        {
            // Datenbanken is the only place that creates the folder. The paths below rely on it
            // existing.
            Directory.CreateDirectory(mOrdner);
            // Stored as the enum's integer as a string, which selects SQLite as the database
            // system.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankApplikationConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Applikation.sqlite") }.ToString();
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Mandant.sqlite") }.ToString();
            // The calendar year and client wage settings are set globally before any row is
            // written, for code that reads AALGlobal instead of the DB. Client 1 rounds with
            // Rappen01.
            AALGlobal.GLLOKalenderJahr = JAHR;
            AALGlobal.GLMandantLohn = new AMAMOLOMandantLohn { AMAMLMandantLohnID = 1, AMAMLRundung = (int)AMAMOLOMandantLohn.AMAMOEnumRundung.Rappen01 };
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                // DatabaseCreate builds the application schema in the new file. The insert below
                // needs those tables.
                lRepository.DatabaseCreate();
            }
            using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                // Client 1 is the MandantID that the XML tests pass in. Its company name is the
                // one they look for.
                AAPDBMandant.Insert(lContext, new AAPMOMandant { AAPMAMandantID = 1, AAPMAFirmenname = "Muster AG", AAPMAName = "Muster", AAPMAVorname = "Hans", AAPMAStrasse = "Bahnhofstrasse 1", AAPMAPlz = "8001", AAPMAOrt = "Zürich" });
                lContext.SaveChanges();
            }
            using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The client DB is created with its schema but no rows. Each test adds the rows it
                // needs.
                lRepository.DatabaseCreate();
            }
        }

        /// <summary>Application DB with the client; client DB with the year, AHV insurance, two employees and their January result rows.</summary>
        private List<AMAMOLOMitarbeiter> MandantMitMitarbeitern()
        {
            // Rebuilds both databases, so a test that calls this starts from empty files.
            Datenbanken();
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
                // Client wage settings row 1 in the client DB, matching AALGlobal.GLMandantLohn.
                lRepo.Insert(new AMAMOLOMandantLohn { AMAMLMandantLohnID = 1 });
                lRepo.Insert(new AMAMOLOKalenderjahr { AMAKJJahr = JAHR, AMAKJBezeichnung = JAHR.ToString() });
                // Period 1 is January, 1 to 31 of JAHR. Run 1 below and all result rows use the
                // key (JAHR, 1, 1).
                lRepo.Insert(new AMAMOLOAbrechnungsPeriode { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMAAPBezeichnungDE = "Januar", AMAAPDatumVon = new DateTime(JAHR, 1, 1), AMAAPDatumBis = new DateTime(JAHR, 1, 31) });
                lRepo.Insert(new AMAMOLOLohndatenKopf { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMALKLohnlaufTyp = (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal, AMALKAbrechnungsdatum = new DateTime(JAHR, 1, 25), AMALKVerarbeitungsStatus = 20 });
                lRepo.Insert(Lohnart(LA_MONATSLOHN, "Monatslohn", 10, 1, l => l.AMALAAHVALVPflichtig = true));
                // The AHV wage type names three calculation wage types: basis 9000, wage 9001 and
                // non-liable 9002. The loop below creates them so these references resolve.
                lRepo.Insert(Lohnart(LA_AHV, "AHV", 20, 6, l => { l.AMALABerechnungsAutoGenSubTyp = 1; l.AMALABerechnungsBasisLANr = 9000; l.AMALABerechnungsLohnLANr = 9001; l.AMALABerechnungsNichtPflichtigLANr = 9002; }));
                for (int lNr = 9000; lNr <= 9002; lNr++)
                    lRepo.Insert(Lohnart(lNr, "Basis " + lNr, 40, 10));
                // Insurance 1, kind 1, is the AHV insurance whose wage type is LA_AHV. Each
                // employee is linked to it below. The later tests add insurance 7 in the same way
                // as a second one.
                lRepo.Insert(new AMAMOLOVersicherung
                {
                    AMAKJJahr = JAHR, AMAVEVersicherungID = 1, AMAVEVersicherungsArt = 1, AMAVEName = "Ausgleichskasse",
                    AMAVEAHVMannAlterAb = 17, AMAVEAHVMannAlterBis = 65, AMAVEAHVFrauAlterAb = 17, AMAVEAHVFrauAlterBis = 64, AMAVEAHVFreiBetragProJahr = 16800,
                    AMAVEAHVBeitragAN = 5.3, AMAVEAHVBeitragAG = 5.3, AMAVEAHVLANr = LA_AHV, AMAVEALVZBeitragAktiv = false,
                });
                // Two employees: ID 1 "Steuer" earning 6000 and ID 2 "Vorsorge" earning 5000.
                // Their social security numbers end in 91 and 92.
                foreach ((int lID, string lName, decimal lLohn) in new[] { (1, "Steuer", 6000m), (2, "Vorsorge", 5000m) })
                {
                    // Born 1985-05-10, each is 38 or 39 in 2024, which lies within the AHV age
                    // limits of the insurance (17 to 65 or 64).
                    lRepo.Insert(new AMAMOLOMitarbeiter
                    {
                        AMAMIMitarbeiterID = lID, AMAMIPersonalnummer = lID, AMAMIName = lName, AMAMIVorname = "Test", AMAMIGeschlecht = 1, AMAMIGeburtsdatum = new DateTime(1985, 5, 10),
                        AMAMISozialversicherungsNr = "756.1234.5678.9" + lID, AMAMIArtDerLohnzahlung = 10, AMAMIArtDerAuszahlung = 10,
                    });
                    // Employment 1, starting 2020-01-01, is the one the January payslip points to
                    // through AMALMEinAustrittID = 1.
                    lRepo.Insert(new AMAMOLOMitarbeiterEinAustritt { AMAMIMitarbeiterID = lID, AMAAEEinAustrittID = 1, AMAAEDatumEintritt = new DateTime(2020, 1, 1) });
                    lRepo.Insert(new AMAMOLOMitarbeiterLA { AMAKJJahr = JAHR, AMAMIMitarbeiterID = lID, AMALALohnartNr = LA_MONATSLOHN, AMAMLBetrag = lLohn });
                    // Standing assignment to insurance 1 with detail 0, separate from the
                    // payslip's own insurance row at 215.
                    lRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAMIMitarbeiterID = lID, AMAVEVersicherungID = 1, AMAVEDVersicherungDetailID = 0, AMAMVVersicherungsArt = 1 });
                    // The January result of the employee as a run writes it: payslip, its AHV insurance and the AHV wage basis.
                    lRepo.Insert(new AMAMOLOLohndatenMitarbeiter { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = lID, AMALMEinAustrittID = 1 });
                    lRepo.Insert(new AMAMOLOLohndatenMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = lID, AMAVEJahr = JAHR, AMAVEVersicherungID = 1, AMALVVersicherungsArt = 1 });
                    // Basis row number 1 of wage type 9001 under insurance 1, holding the
                    // employee's wage. The KTG and FAK tests add rows 2 to 4 for employee 1, so
                    // their keys do not clash.
                    lRepo.Insert(new AMAMOLOLohndatenBasen { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = lID, AMALBBasenLaufNr = 1, AMALALohnartNr = 9001, AMAVEVersicherungID = 1, AMALBBetrag = lLohn });
                    lRepo.Insert(new AMAMOLOLohndatenLA { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = lID, AMALALohnartNr = LA_MONATSLOHN, AMALLBetrag = lLohn });
                }
                // All rows are saved in one SaveChanges.
                lContext.SaveChanges();
            }
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // A new context reloads both employees, so callers get entities read from the DB
                // and not the instances tracked during the inserts. SelectOne finds each one by
                // the ID set on a probe object.
                return new List<AMAMOLOMitarbeiter> { AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1 }), AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 2 }) };
            }
        }

        /// <summary>
        /// Defaults for every wage type: year JAHR and active. pSetzen runs after the defaults, so
        /// it can add fields or override them.
        /// </summary>
        private static AMAMOLOLohnart Lohnart(int pNr, string pBezeichnung, int pTyp, int pBerechnungsTyp, Action<AMAMOLOLohnart> pSetzen = null)
        {
            AMAMOLOLohnart lLohnart = new AMAMOLOLohnart { AMAKJJahr = JAHR, AMALALohnartNr = pNr, AMALABezeichnung = pBezeichnung, AMALALohnartTyp = pTyp, AMALABerechnungsTyp = pBerechnungsTyp, AMALAStatus = true };
            pSetzen?.Invoke(lLohnart);
            return lLohnart;
        }

        // ELM 4.0: ping and interoperability from the configuration, then declaration, status and result of the
        // declaration XML, each through AOLOELM.
        [Fact]
        public void V4_PingInteroperabilitaetMeldungStatusUndResultat()
        {
            // The V4 declaration names "Muster AG" and one person, which the distributor accepts.
            AOTransStrukELMEinstellungen lEinstellungen = Einstellungen(Meldung4("Muster AG"));

            Brirelio.Transmitter._20130514.AOTransStrukELMPing lPing = AOLOELM.Ping(lEinstellungen);
            Assert.True(lPing.PingOK, lPing.Fehlermeldung);
            Assert.NotNull(lPing.SystemzeitServer);

            Brirelio.Transmitter._20130514.AOTransStrukELMInteroperabilitaet lIOP = AOLOELM.Interoperabilitaet(lEinstellungen);
            Assert.True(lIOP.InteroperabilitaetOK, lIOP.Fehlermeldung);
            // The expected sum is the fixed first operand 999000000000.00 plus whatever
            // SecondOperand the call sent, so the check does not depend on how the request picks
            // its number.
            Assert.Equal(999000000000.00m + lIOP.Request.SecondOperand, lIOP.Response.AdditionResult);

            // The declaration body comes from the settings' XMLStream, the Meldung4 text.
            Brirelio.Transmitter._20130514.AOTransStrukELMDeclareSalary lMeldung = AOLOELM.DeclareSalary(lEinstellungen);
            Assert.True(lMeldung.DeclareSalaryOK, lMeldung.Fehlermeldung);
            string lJobKey = lMeldung.Response.JobKey;
            Assert.False(string.IsNullOrEmpty(lJobKey));
            // The MonitoringID from the settings has to appear in the first request the server
            // recorded.
            Assert.Equal("ELM-MONITOR", mServer.Received[0].SelectSingleNode("//*[local-name()='MonitoringID']").InnerText);

            // The first status finds the job in progress, the next one finished.
            Assert.False(AOLOELM.GetStatusFromDeclareSalary(lEinstellungen, lJobKey).Response.JobFinished);
            // A second status call on the same job key, now answered as finished.
            Brirelio.Transmitter._20130514.AOTransStrukELMGetStatusFromDeclareSalary lStatus = AOLOELM.GetStatusFromDeclareSalary(lEinstellungen, lJobKey);
            Assert.True(lStatus.GetStatusFromDeclareSalaryOK, lStatus.Fehlermeldung);
            Assert.True(lStatus.Response.JobFinished);

            // Asks for the AHV domain result with an empty AHV identification. The job key is not
            // an argument, yet the completion URL has to contain the key the declaration returned.
            Brirelio.Transmitter._20130514.AOTransStrukELMGetResultFromDeclareSalary lResultat = AOLOELM.GetResultFromDeclareSalary(lEinstellungen,
                new V4.DomainIdentificationType { Item = new V4.AHVAVSIdentificationType() });
            Assert.True(lResultat.GetResultFromDeclareSalaryOK, lResultat.Fehlermeldung);
            // The result Item must be the AHV result type. IsType returns it already cast.
            V4.AHVAVSSalaryResultType lAHV = Assert.IsType<V4.AHVAVSSalaryResultType>(lResultat.Response.SalaryResult.Item);
            Assert.Equal(Brirelio.Transmitter._20130514.Reference.ItemChoiceType4.Success, lAHV.ItemElementName);
            Assert.Contains(lJobKey, ((V4.AHVAVSSuccessType)lAHV.Item).Items.OfType<V4.CompletionAndResultType>().Single().Completion.Url);
        }

        // ELM 5.0: ping and interoperability through AOLOELMV5_1 (user agent, 2020-02-20 schema); an empty
        // declaration is refused.
        [Fact]
        public void V5_PingInteroperabilitaetMeldungStatusUndResultat()
        {
            // A 2020-02-20 DeclareSalary that holds only a RequestContext with RequestID R5, with
            // no company and no staff.
            AOTransStrukELMEinstellungen lEinstellungen = Einstellungen(
                "<DeclareSalary xmlns='http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes'>"
                + "<RequestContext xmlns='http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer'><RequestID xmlns='http://www.brirelio.ch/schema/common/20200220/Common'>R5</RequestID></RequestContext></DeclareSalary>");

            Brirelio.Transmitter._20200220.AOTransStrukELMPing lPing = AOLOELMV5_1.Ping(lEinstellungen);
            Assert.True(lPing.PingOK, lPing.Fehlermeldung);
            // Each class instance has a fresh server, so Received[0] is this ping. Its UserAgent
            // name is set by AOLOELMV5_1.
            Assert.Equal("GalneLor Lohn", mServer.Received[0].SelectSingleNode("//*[local-name()='UserAgent']/*[local-name()='Name']").InnerText);

            Brirelio.Transmitter._20200220.AOTransStrukELMInteroperabilitaet lIOP = AOLOELMV5_1.Interoperabilitaet(lEinstellungen);
            Assert.True(lIOP.InteroperabilitaetOK, lIOP.Fehlermeldung);

            // A declaration without company and staff is refused by the distributor, and the send reports it.
            Brirelio.Transmitter._20200220.AOTransStrukELMDeclareSalary lMeldung = AOLOELMV5_1.DeclareSalary(lEinstellungen);
            // The refusal is reported through DeclareSalaryOK and the server's text, and no
            // Response object is returned.
            Assert.False(lMeldung.DeclareSalaryOK);
            Assert.Contains("no company", lMeldung.Fehlermeldung);
            Assert.Null(lMeldung.Response);
        }

        // Error paths the configuration screen shows: a reply whose signature does not verify, a distributor that is not
        // there, and a declaration without its XML are reported, not taken as answers.
        [Fact]
        public void FehlerhafteAntwortFalscheAdresseUndFehlendesXML_WerdenGemeldet()
        {
            AOTransStrukELMEinstellungen lEinstellungen = Einstellungen(Meldung4("Muster AG"));
            // The server corrupts the signature of its replies, so the client's verification
            // fails.
            mServer.BreakReplySignature = true;
            Brirelio.Transmitter._20130514.AOTransStrukELMPing lPing = AOLOELM.Ping(lEinstellungen);
            Assert.False(lPing.PingOK);
            // The exact text from the client's signature check is passed on as Fehlermeldung, and
            // no Response is kept.
            Assert.Equal("Signing signature was not okay!", lPing.Fehlermeldung);
            Assert.Null(lPing.Response);

            mServer.BreakReplySignature = false;
            // A port that was free a moment ago and is not bound again, so the connection is
            // expected to fail. Only a non-empty message is checked, because its wording comes
            // from the network stack.
            lEinstellungen.URLDistributor = $"http://127.0.0.1:{FreierPort()}/elm/";
            Brirelio.Transmitter._20200220.AOTransStrukELMPing lPing5 = AOLOELMV5_1.Ping(lEinstellungen);
            Assert.False(lPing5.PingOK);
            Assert.False(string.IsNullOrEmpty(lPing5.Fehlermeldung));

            // With both XML sources null, the declaration reports the required-XML validation
            // message from the resources. The settings still point at the unused port.
            lEinstellungen.XMLStream = null;
            lEinstellungen.XMLDateiPfadUndName = null;
            Brirelio.Transmitter._20130514.AOTransStrukELMDeclareSalary lMeldung = AOLOELM.DeclareSalary(lEinstellungen);
            Assert.False(lMeldung.DeclareSalaryOK);
            Assert.Contains(GalneLor.Resources.Resources.AOResource.VAL_ELMEinstellungen_PfadDateinameXML_Muss, lMeldung.Fehlermeldung);
        }

        /// <summary>
        /// Each call makes a new MemoryStream, so a stream one call has read is never reused. The
        /// URL is this instance's server.
        /// </summary>
        private AOTransStrukELMEinstellungen Einstellungen(string pXML) => new AOTransStrukELMEinstellungen
        {
            URLDistributor = mServer.Url,
            MonitoringID = "ELM-MONITOR",
            ClientCertification = mClient,
            ServiceCertification = NurOeffentlich(mService),
            XMLStream = new MemoryStream(Encoding.UTF8.GetBytes(pXML)),
        };

        /// <summary>
        /// A minimal 2013-05-14 declaration. The request context carries the company name, the
        /// current time, RequestID R4 and language "de". The job goes to the AHV institution AGO_K1
        /// for the distributor to process, and the company has one person, "Muster".
        /// </summary>
        private static string Meldung4(string pFirma)
        {
            const string SDST = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes";
            const string SDC = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer";
            const string SD = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration";
            // In the custom date format 'T' is not a specifier, so it is written out literally
            // between the date and the time.
            return $"<DeclareSalary xmlns='{SDST}'><RequestContext xmlns='{SDC}'><CompanyName><HR-RC-Name xmlns='http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration'>{pFirma}</HR-RC-Name></CompanyName>"
                + $"<TransmissionDate>{DateTime.Now:yyyy-MM-ddTHH:mm:ss}</TransmissionDate><RequestID>R4</RequestID><LanguageCode>de</LanguageCode></RequestContext>"
                + $"<Job xmlns='{SDC}'><Addressees><AHV-AVS institutionIDRef='AGO_K1'><ProcessByDistributor>true</ProcessByDistributor></AHV-AVS></Addressees></Job>"
                + $"<SalaryDeclaration xmlns='{SDC}'><Company xmlns='{SD}'><Staff><Person><Particulars><Lastname>Muster</Lastname></Particulars></Person></Staff></Company></SalaryDeclaration></DeclareSalary>";
        }

        /// <summary>
        /// 2048-bit RSA signed with SHA-256 and PKCS#1, with a subject key identifier taken from
        /// the public key. Valid from one day ago for 30 days, so it is already valid when used
        /// even with a small clock difference.
        /// </summary>
        private static X509Certificate2 Zertifikat(string pSubject)
        {
            using RSA lRSA = RSA.Create(2048);
            CertificateRequest lRequest = new CertificateRequest(pSubject, lRSA, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            lRequest.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(lRequest.PublicKey, false));
            using X509Certificate2 lZertifikat = lRequest.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(30));
            // lRSA and lZertifikat are disposed when the method ends. Round-tripping through a PFX
            // export gives a certificate that holds its own exportable copy of the private key.
            return X509CertificateLoader.LoadPkcs12(lZertifikat.Export(X509ContentType.Pfx), null, X509KeyStorageFlags.Exportable);
        }

        /// <summary>
        /// Exporting as Cert writes only the public certificate, so the result carries no private
        /// key.
        /// </summary>
        private static X509Certificate2 NurOeffentlich(X509Certificate2 pZertifikat)
            => X509CertificateLoader.LoadCertificate(pZertifikat.Export(X509ContentType.Cert));

        private static int FreierPort()
        {
            // Port 0 lets the OS choose a free loopback port. The listener is stopped at once so
            // the caller can bind that port itself.
            TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            lListener.Stop();
            return lPort;
        }

        // KTG salaries (ELM 4.0 and 5.0) of an employee with one KTG insurance and two AHV insurances in the year: one
        // KTG entry for the employment, its AHV reference salary summed over both AHV insurances (V4 added the entry
        // once per AHV insurance).
        [Fact]
        public void KTGSalaris_ZweiAHVVersicherungen_EinEintragMitSummeAHV()
        {
            // Starts from the standard seed: employee 1 earning 6000 with basis row 1 (9001,
            // insurance 1, 6000).
            MandantMitMitarbeitern();
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
                // KTG insurance 6 (kind 5) with detail 1, code K1. The payslip row at 371 and
                // basis row 2 point to this detail.
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 6, AMAVEVersicherungsArt = 5, AMAVEName = "Taggeld" });
                lRepo.Insert(new AMAMOLOVersicherungDetail { AMAKJJahr = JAHR, AMAVEVersicherungID = 6, AMAVEDVersicherungDetailID = 1, AMAVEDCode = "K1" });
                // A second AHV insurance (kind 1, wage type LA_AHV) with no AHV rates. It only has
                // to exist as another AHV insurance in the year.
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 7, AMAVEVersicherungsArt = 1, AMAVEName = "Zweite Ausgleichskasse", AMAVEAHVLANr = LA_AHV });
                lRepo.Insert(new AMAMOLOLohndatenMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = 1, AMAVEJahr = JAHR, AMAVEVersicherungID = 6, AMAVEDVersicherungDetailID = 1, AMALVVersicherungsArt = 5 });
                lRepo.Insert(new AMAMOLOLohndatenMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = 1, AMAVEJahr = JAHR, AMAVEVersicherungID = 7, AMALVVersicherungsArt = 1 });
                // Basis rows 2 to 4 for employee 1: 9001 under KTG 6/1 with 6000, 9000 under AHV 1
                // with 5000, and 9000 under AHV 7 with 1000.
                lRepo.Insert(new AMAMOLOLohndatenBasen { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = 1, AMALBBasenLaufNr = 2, AMALALohnartNr = 9001, AMAVEVersicherungID = 6, AMAVEDVersicherungDetailID = 1, AMALBBetrag = 6000m });
                lRepo.Insert(new AMAMOLOLohndatenBasen { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = 1, AMALBBasenLaufNr = 3, AMALALohnartNr = 9000, AMAVEVersicherungID = 1, AMALBBetrag = 5000m });
                lRepo.Insert(new AMAMOLOLohndatenBasen { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = 1, AMALBBasenLaufNr = 4, AMALALohnartNr = 9000, AMAVEVersicherungID = 7, AMALBBetrag = 1000m });
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Assert.Single checks that the two AHV insurances give one KTG entry, not one per
                // AHV insurance.
                V4.KTGAMCSalaryType lV4 = Assert.Single(GalneLor.Lohn.ELM.V4.AOLOViewgen.GetKTGSalaris(lContext, JAHR, 1));
                // 6000 equals both 5000 + 1000 from the 9000 rows of AHV insurances 1 and 7 and
                // the single 9001 row of insurance 1. The value alone therefore does not tell
                // which wage type the sum reads.
                Assert.Equal(6000m, lV4.ReferenceAHVAVSSalary);
                V5.KTGAMCSalaryType lV5 = Assert.Single(GalneLor.Lohn.ELM.V5_1.AOLOViewgen.GetKTGSalaris(lContext, JAHR, 1));
                Assert.Equal(6000m, lV5.ReferenceAHVAVSSalary);
            }
        }

        // FAK salaries (ELM 5.0) of an employee with one FAK fund and two AHV compensation offices (state FAK) in the
        // year: one FAK entry for the employment, its contributory salary summed over both offices (it was added once
        // per office); ELM 4.0 gives the same.
        [Fact]
        public void FAKSalaris_ZweiAHVVersicherungen_EinEintragMitSummeAHV()
        {
            MandantMitMitarbeitern();
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
                // FAK fund 8 (kind 2) and a second AHV office, 7. Employee 1's January payslip is
                // linked to both.
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 8, AMAVEVersicherungsArt = 2, AMAVEName = "Familienausgleichskasse" });
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = JAHR, AMAVEVersicherungID = 7, AMAVEVersicherungsArt = 1, AMAVEName = "Zweite Ausgleichskasse", AMAVEAHVLANr = LA_AHV });
                lRepo.Insert(new AMAMOLOLohndatenMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = 1, AMAVEJahr = JAHR, AMAVEVersicherungID = 8, AMALVVersicherungsArt = 2 });
                lRepo.Insert(new AMAMOLOLohndatenMitarbeiterVersicherung { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = 1, AMAVEJahr = JAHR, AMAVEVersicherungID = 7, AMALVVersicherungsArt = 1 });
                // Basis row 2 puts 1000 under wage type 9001 for insurance 7, next to the seeded
                // 6000 for insurance 1.
                lRepo.Insert(new AMAMOLOLohndatenBasen { AMAKJJahr = JAHR, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = 1, AMALBBasenLaufNr = 2, AMALALohnartNr = 9001, AMAVEVersicherungID = 7, AMALBBetrag = 1000m });
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                V5.FAKCAFSalaryType lV5 = Assert.Single(GalneLor.Lohn.ELM.V5_1.AOLOViewgen.GetFAKSalaris(lContext, JAHR, 1));
                // 7000 = 6000 (9001, insurance 1) + 1000 (9001, insurance 7), in one FAK entry.
                Assert.Equal(7000m, lV5.FAKCAFContributorySalary);
                V4.FAKCAFSalaryType lV4 = Assert.Single(GalneLor.Lohn.ELM.V4.AOLOViewgen.GetFAKSalaris(lContext, JAHR, 1));
                Assert.Equal(7000m, lV4.FAKCAFContributorySalary);
            }
        }

        // Tax-at-source salaries of a withholding-tax employee with a January payslip: one entry for the canton, in ELM
        // 4.0 and in ELM 5.0 also as the QST evaluation asks it (no period, no list of ELM QST records; it got none).
        // When a record the build reads can no longer be read (the children's table is gone), the error reaches the
        // caller, whose handler marks the declaration as aborted, instead of a partial list or null.
        [Fact]
        public void TaxAtSourceSalaris_FehlerBeimAufbau_ErreichtDenAufrufer()
        {
            MandantMitMitarbeitern();
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // QST record 1 for employee 1 in January: code A0N, canton ZH, commune 261.
            new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOMitarbeiterQST { AMAMIMitarbeiterID = 1, AMAMQQSTID = 1, AMAMQJJahr = JAHR, AMAMQPeriodeID = 1, AMAMQSTAbrechnungsverfahren = 1, AMAMQSTCode = "A0N", AMAMQSTKantonCD = "ZH", AMAMQSTGemeindeNr = 261 });
            lContext.SaveChanges();
            // The payslip row of employee 1 is marked liable and linked to QST record 1 with raw
            // SQL. Column names are used as they stand in the schema.
            lContext.Database.ExecuteSqlRaw("UPDATE AMALOLohndatenMitarbeiter SET AMALMQSTPlichtig = 1, AMAMQQSTID = 1 WHERE AMAMIMitarbeiterID = 1");
            List<ASYMOStrukGemeinde> lAlteGemeinden = AALGlobal.GLListGemeinden;
            // The global commune list is replaced by commune 261 in ZH alone. The finally block
            // restores it even when an assertion fails.
            AALGlobal.GLListGemeinden = new List<ASYMOStrukGemeinde> { new ASYMOStrukGemeinde { GemeindeNr = 261, KantonCD = "ZH" } };
            try
            {
                // V4 gets an empty list of ELM QST records and period 1. One entry is expected,
                // for ZH.
                Assert.Single(GalneLor.Lohn.ELM.V4.AOLOViewgen.GetTaxAtSourceSalaris(lContext, new List<AALStrukTransELMQST>(), new List<AMAMOLOMandantQST>(), 1, JAHR, 1));
                Assert.Single(GalneLor.Lohn.ELM.V5_1.AOLOViewgen.GetTaxAtSourceSalaris(lContext, null, new List<AMAMOLOMandantQST>(), 1, JAHR, 0));

                // Removes the children's table that the tax-at-source build reads. From here every
                // call must throw.
                lContext.Database.ExecuteSqlRaw("DROP TABLE AMALOMitarbeiterKind");
                // ThrowsAny accepts any exception type. The test only needs the failure to reach
                // the caller.
                Assert.ThrowsAny<Exception>(() => GalneLor.Lohn.ELM.V4.AOLOViewgen.GetTaxAtSourceSalaris(lContext, new List<AALStrukTransELMQST>(), new List<AMAMOLOMandantQST>(), 1, JAHR, 1));
                Assert.ThrowsAny<Exception>(() => GalneLor.Lohn.ELM.V5_1.AOLOViewgen.GetTaxAtSourceSalaris(lContext, null, new List<AMAMOLOMandantQST>(), 1, JAHR, 0));
            }
            finally
            {
                AALGlobal.GLListGemeinden = lAlteGemeinden;
            }
        }
    }
}
