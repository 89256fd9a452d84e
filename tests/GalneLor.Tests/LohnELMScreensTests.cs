using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20130514;
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Transmitter._20130514;
using ElmDistributor;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Model;
using GalneLor.Utilities;
using Microsoft.Data.Sqlite;
using Xunit;
using V5 = GalneLor.Lohn.Version_5_1;

namespace GalneLor.Tests
{
    // ELM screens: the settings the ELM configuration screen keeps (target system, endpoint URL,
    // monitoring ID in AMAMOLOTransmitterKonfiguration; certificate files of the ELM configuration) are read back
    // with AOUTools.GetTransmitterKonfiguration, as the screens do, and drive AOLOELM against the distributor stand-in.
    [Collection("AALGlobal")]
    public class LohnELMScreensTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder; the "N"
        /// format gives 32 hex digits with no hyphens, which is safe in a path.
        /// </summary>
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorLohnELM_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body overwrites these globals, so the
        /// values captured here are the ones from before the test; Dispose writes them back.
        /// </summary>
        private readonly string mAltesSystem = AALGlobal.GLDatenbankSystem;
        private readonly string mAlterCS = AALGlobal.GLDatenbankMandantConnectionString;
        private readonly AALELMKonfiguration mAlteELM = AALGlobal.GLELMKonfiguration_Version_4_0;
        private readonly DistributorServer mServer;
        /// <summary>
        /// This production client certificate is made for every instance but read only by the
        /// new-client test, which exports it with its own password.
        /// </summary>
        private readonly X509Certificate2 mProdClient = Zertifikat("CN=GalneLor production client");

        public LohnELMScreensTests()
        {
            // The folder must exist before the SQLite file and the certificate files are written
            // into it.
            Directory.CreateDirectory(mOrdner);
            TestSetup.LogOff();
            // Picks SQLite by storing the enum's integer value as a string, the form
            // GLDatenbankSystem holds.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Mandant.sqlite") }.ToString();
            using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The schema must exist in the new file before any test opens a context on it.
                lRepository.DatabaseCreate();
            }

            // Two separate self-signed keys: the client certificate is the transmitter's identity,
            // and the service certificate is the distributor's.
            X509Certificate2 lClient = Zertifikat("CN=GalneLor test client");
            X509Certificate2 lService = Zertifikat("CN=Distributor test service");
            // A whole new configuration object replaces the global one, with only the test-target
            // certificate settings filled in; Dispose restores the old object.
            AALGlobal.GLELMKonfiguration_Version_4_0 = new AALELMKonfiguration
            {
                TEST_ClientCertificateFile = Path.Combine(mOrdner, "client.pfx"),
                TEST_ClientCertificateFilePwd = "pw",
                TEST_ServiceCertificateFile = Path.Combine(mOrdner, "service.cer"),
            };
            // The PFX password "pw" matches TEST_ClientCertificateFilePwd. The service file holds
            // only the public certificate.
            File.WriteAllBytes(AALGlobal.GLELMKonfiguration_Version_4_0.TEST_ClientCertificateFile, lClient.Export(X509ContentType.Pfx, "pw"));
            File.WriteAllBytes(AALGlobal.GLELMKonfiguration_Version_4_0.TEST_ServiceCertificateFile, lService.Export(X509ContentType.Cert));

            // The server receives the service certificate with its private key, but only a
            // public-only copy of the client certificate, made by exporting Cert and loading it
            // back. The port comes from FreierPort on the loopback address.
            mServer = new DistributorServer($"http://127.0.0.1:{FreierPort()}/elm/", lService, X509CertificateLoader.LoadCertificate(lClient.Export(X509ContentType.Cert)));
            mServer.Start();
        }

        public void Dispose()
        {
            // The server stops first, and then the globals it depended on are restored.
            mServer.Dispose();
            AALGlobal.GLDatenbankSystem = mAltesSystem;
            AALGlobal.GLDatenbankMandantConnectionString = mAlterCS;
            AALGlobal.GLELMKonfiguration_Version_4_0 = mAlteELM;
            // Pooled SQLite connections would keep the database files open and make the delete
            // fail. An IOException during cleanup is ignored so it cannot fail the test, but other
            // exceptions still propagate.
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        /// <summary>
        /// Builds an RSA-2048, SHA-256 self-signed certificate that is valid from one day back to
        /// 30 days ahead, so it is valid at once. The PFX round trip with Exportable yields an
        /// independent copy whose private key can be exported again, as the Export(Pfx) calls need;
        /// the intermediate certificate is disposed.
        /// </summary>
        private static X509Certificate2 Zertifikat(string pName)
        {
            using RSA lRsa = RSA.Create(2048);
            CertificateRequest lRequest = new CertificateRequest(pName, lRsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            lRequest.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(lRequest.PublicKey, false));
            using X509Certificate2 lZertifikat = lRequest.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(30));
            return X509CertificateLoader.LoadPkcs12(lZertifikat.Export(X509ContentType.Pfx), null, X509KeyStorageFlags.Exportable);
        }

        private static int FreierPort()
        {
            // Port 0 lets the operating system choose a free port. It is read and then released,
            // so it is free at that moment but not reserved, and a test can use it as an address
            // where nobody listens.
            TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            lListener.Stop();
            return lPort;
        }

        // The row the configuration screen keeps: own URL with test certificates (target system 40).
        private static void KonfigurationSpeichern(string pUrl)
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Looks up the row for VersionID1. A missing row is inserted with target 40, the URL
            // and monitoring ID "TEST-MONITOR"; an existing row has only its URL changed, keeping
            // its target and monitoring ID.
            AMAMOLOTransmitterKonfiguration lKonfiguration = AMADBLOTransmitterKonfiguration.SelectOne(lContext, new AMAMOLOTransmitterKonfiguration { AMATKVersionID = (int)AALGlobal.IOP.VersionID1 });
            if (lKonfiguration == null)
            {
                AMADBLOTransmitterKonfiguration.Insert(lContext, new AMAMOLOTransmitterKonfiguration
                {
                    AMATKVersionID = (int)AALGlobal.IOP.VersionID1,
                    AMATDZielsystem = AALGlobal.AALELMKonfigurationZielSystem.ID40.DefaultInt,
                    AMATKEndpointUrl = pUrl,
                    AMATKMonitoringID = "TEST-MONITOR",
                });
            }
            else
            {
                lKonfiguration.AMATKEndpointUrl = pUrl;
                AMADBLOTransmitterKonfiguration.Update(lContext, lKonfiguration, false);
            }
            // Nothing reaches the database before this save, so a later
            // GetTransmitterKonfiguration call sees the row only after it.
            lContext.SaveChanges();
        }

        // Configuration: ping and interoperability check from the stored settings reach the distributor.
        [Fact]
        public void Konfiguration_PingUndInteroperabilitaet_GegenDistributor()
        {
            // Stores the server's own URL, so the settings read back must carry exactly that URL
            // as URLDistributor.
            KonfigurationSpeichern(mServer.Url);
            AOTransStrukELMEinstellungen lEinstellungen = AOUTools.GetTransmitterKonfiguration();
            // The procedure is not part of the stored row, so it is set on the settings after
            // reading them.
            lEinstellungen.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.ELM;
            Assert.Equal(mServer.Url, lEinstellungen.URLDistributor);

            AOTransStrukELMPing lPing = AOLOELM.Ping(lEinstellungen);
            Assert.True(lPing.PingOK, lPing.Fehlermeldung);
            Assert.NotNull(lPing.SystemzeitServer);

            // The distributor adds the operands: 999000000012.50 minus this 12.5 leaves
            // 999000000000 for the operand that is not set here.
            lEinstellungen.IOPOperand2 = 12.5m;
            AOTransStrukELMInteroperabilitaet lIOP = AOLOELM.Interoperabilitaet(lEinstellungen);
            Assert.True(lIOP.InteroperabilitaetOK, lIOP.Fehlermeldung);
            Assert.Equal(999000000012.50m, lIOP.Response.AdditionResult);
            // Received[0] is the first request XML the server got. local-name() matches
            // MonitoringID whatever its namespace, which proves that the stored monitoring ID
            // reached the wire.
            Assert.Equal("TEST-MONITOR", mServer.Received[0].SelectSingleNode("//*[local-name()='MonitoringID']").InnerText);
        }

        // Configuration: a new client (no configuration row) has the default target, production, at its own
        // address (the own-URL targets must differ from it) with the production certificates; the screen's row for
        // the test target (40) gives its URL and the test certificates. The client certificates are
        // password-protected, their passwords settings of the application configuration.
        [Fact]
        public void Konfiguration_NeuerMandant_ProduktionDannTestzertifikate()
        {
            // lELM is the global object itself, so these assignments change the live
            // configuration; the constructor's fresh object keeps the changes from outliving the
            // test.
            AALELMKonfiguration lELM = AALGlobal.GLELMKonfiguration_Version_4_0;
            lELM.Prod_ClientCertificateFile = Path.Combine(mOrdner, "prod.p12");
            // Production reuses the test service certificate file.
            lELM.Prod_ServiceCertificateFile = lELM.TEST_ServiceCertificateFile;
            File.WriteAllBytes(lELM.Prod_ClientCertificateFile, mProdClient.Export(X509ContentType.Pfx, "prod-pw"));
            // With the configured test password cleared and the production PFX protected by
            // "prod-pw", both certificates can open only with the passwords read from the
            // application configuration file written below.
            lELM.TEST_ClientCertificateFilePwd = string.Empty;
            string lAltKonfiguration = AALGlobal.GLApplikationsKonfigPfadeUndName;
            AALGlobal.GLApplikationsKonfigPfadeUndName = Path.Combine(mOrdner, "App.config");
            File.WriteAllText(AALGlobal.GLApplikationsKonfigPfadeUndName, "<configuration><appSettings><elm><prodClientCertificatePwd>prod-pw</prodClientCertificatePwd>"
                + "<testClientCertificatePwd>pw</testClientCertificatePwd></elm></appSettings></configuration>");
            // Reads the file at the temporary path. The path is restored right after, and the rest
            // of the test relies on the passwords read at this point.
            AOUKonfigurationsDateien.GetApplikationsKonfigurationen();
            AALGlobal.GLApplikationsKonfigPfadeUndName = lAltKonfiguration;

            AOTransStrukELMEinstellungen lNeu = AOUTools.GetTransmitterKonfiguration();
            // With no configuration row, the settings fall back to target 10 and the production
            // endpoint; the tuple compares both values in one assertion.
            Assert.Equal((AALGlobal.AALELMKonfigurationZielSystem.ID10.DefaultInt, lELM.Prod_EndpointUrl), (lNeu.Zielsystem, lNeu.URLDistributor));
            // The thumbprint proves the production PFX was opened, which needs the "prod-pw"
            // password from the file.
            Assert.Equal(mProdClient.Thumbprint, lNeu.ClientCertification?.Thumbprint);
            Assert.NotNull(lNeu.ServiceCertification);
            Assert.NotEqual(lELM.Prod_EndpointUrl, lELM.RefApps2_EndpointURL);

            // Once the row for target 40 exists, the same call returns the server URL and the test
            // client certificate, with a private key, in place of the production one.
            KonfigurationSpeichern(mServer.Url);
            AOTransStrukELMEinstellungen lTest = AOUTools.GetTransmitterKonfiguration();
            Assert.Equal((AALGlobal.AALELMKonfigurationZielSystem.ID40.DefaultInt, mServer.Url), (lTest.Zielsystem, lTest.URLDistributor));
            Assert.True(lTest.ClientCertification.HasPrivateKey);
            Assert.NotEqual(mProdClient.Thumbprint, lTest.ClientCertification.Thumbprint);
        }

        // With the calls of the module screen (ELM 5.0): the declaration of a payroll run sent and stored as the
        // transmission page stores it; the status asked with the stored (signed) request, in progress, then finished
        // with a row per addressee; the AHV office released through its completion address (the release dialog's
        // link); then the result per domain: AHV there, the accident insurer still waiting for its release.
        [Fact]
        public void Meldung_SendenStatusFreigabeResultat()
        {
            using LohnBerechnungTests lLohnlauf = new LohnBerechnungTests();
            // Runs a payroll run on the client database of LohnBerechnungTests; that instance is
            // disposed when the method ends. The application connection string is saved because
            // MandantAnlegen overwrites it.
            LohnBerechnungTests.LohnlaufStarten();
            string lAltApp = AALGlobal.GLDatenbankApplikationConnectionString;
            try
            {
                MandantAnlegen(mOrdner);
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // Writes the global client record into the client database that the
                    // declaration reads.
                    new AOMandantRepositoryCore(lContext).Insert(AALGlobal.GLMandantLohn);
                    lContext.SaveChanges();
                }
                KonfigurationSpeichern(mServer.Url);
                int lJahr = AALGlobal.GLLOKalenderJahr;
                // Version 5.1 XML with both the AHV and UVG evaluations, so the distributor
                // answers with one addressee row for each.
                GalneLor.Lohn.ELM.V5_1.AALTestGetSalaryDeclarationRequest lXML = GalneLor.Lohn.ELM.V5_1.AOLOViewgen.CreateXML_Version_5(new GalneLor.Lohn.ELM.V5_1.AALStrukCreateBrirelioXML
                {
                    MeldungsArt = GalneLor.Lohn.ELM.V5_1.AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                    Kalenderjahr = lJahr, MandantID = 1, UebertragungsDatum = DateTime.Now, ErsatzUrsprungDeclareID = string.Empty,
                    ViewgenAuswertungen = { AHVLohnbescheinigung = true, UVGAbrechnung = true },
                    ListMitarbeiter = AOLOTools.GetMitarbeiterMitLohndaten(null, lJahr),
                });

                AOTransStrukELMEinstellungen lSenden = AOUTools.GetTransmitterKonfiguration();
                lSenden.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Lohn;
                lSenden.XMLStream = new MemoryStream(Encoding.UTF8.GetBytes(lXML.SalaryDeclarationRequest.Serialize()));
                Brirelio.Transmitter._20200220.AOTransStrukELMDeclareSalary lMeldung = GalneLor.Lohn.ELM.V5_1.AOLOELMV5_1.DeclareSalary(lSenden);
                Assert.True(lMeldung.DeclareSalaryOK, lMeldung.Fehlermeldung);
                AMAMOLOTransmitterJobKopf lKopf;
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The header is saved before the detail is inserted, because the detail reads
                    // lKopf.AMATKJobID; the job key comes from the declaration's response.
                    lKopf = AMADBLOTransmitterJobKopf.Insert(lContext, new AMAMOLOTransmitterJobKopf { AMAKJJahr = lJahr, AMATKELMVersion = "5.0", AMATKVorgangsTyp = 200, AMAMTKJobKey = lMeldung.Response.JobKey, AMAMTKDeclareID = string.Empty, AMATKInterneBezeichnung = string.Empty });
                    lContext.SaveChanges();
                    // Stores the request and response that AALGlobal holds after DeclareSalary,
                    // and later status and result calls read this stored request back.
                    AMADBLOTransmitterJobDetail.Insert(lContext, new AMAMOLOTransmitterJobDetail { AMAKJJahr = lJahr, AMATKJobID = lKopf.AMATKJobID, AMATDBrirelioFunktion = (int)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.DeclareSalary, AMATDRequest = AALGlobal.GLRequest, AMATDResponse = AALGlobal.GLResponse });
                    lContext.SaveChanges();
                }

                // Reads fresh settings for procedure 5.1, reloads the stored declaration request
                // as XMLStream, asks for the status by job key, and writes the plausibility state
                // and transmission date into all institution rows; it returns whether the job is
                // finished.
                bool Status()
                {
                    AOTransStrukELMEinstellungen lEinstellungen = AOUTools.GetTransmitterKonfiguration();
                    lEinstellungen.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Verfahren_51;
                    using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        lEinstellungen.XMLStream = new MemoryStream(Encoding.UTF8.GetBytes(AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(lContext, lJahr, lKopf.AMATKJobID).AMATDRequest));
                    }
                    Brirelio.Transmitter._20200220.AOTransStrukELMGetStatusFromDeclareSalary lStatus = GalneLor.Lohn.ELM.V5_1.AOLOELMV5_1.GetStatusFromDeclareSalary(lEinstellungen, lKopf.AMAMTKJobKey);
                    Assert.True(lStatus.GetStatusFromDeclareSalaryOK, lStatus.Fehlermeldung);
                    GalneLor.Lohn.ELM.V5_1.AOLOELMV5_1.VerarbeitungGetStatusAlleInstitutionen(lKopf, (V5.PlausibleNotificationsType)lStatus.Response.PlausibilityState.Item, lStatus.Response.ResponseContext.TransmissionDate);
                    return lStatus.Response.JobFinished;
                }
                List<AOTransStrukELMJobInstitution> Zeilen()
                {
                    using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                    // Reloads the institution rows of this job header from a new context, so each
                    // call sees what Status or Resultat last stored.
                    return GalneLor.Lohn.ELM.V5_1.AOLOELMV5_1.TransmitterInstitutionInStruktur(lContext, AMADBLOTransmitterJobInstitution.SelectAll(lContext, lKopf).ToList(), true);
                }
                // Single throws if none or more than one row has the given insurance type.
                AOTransStrukELMJobInstitution Zeile(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pArt) => Zeilen().Single(z => z.TransmitterJobInstitution.AMATIVersicherungsArt == (int)pArt);

                Assert.False(Status());
                Assert.All(Zeilen(), z => Assert.Equal((int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung, z.TransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus));
                Assert.True(Status());
                // Two rows, one for AHV and one for UVG, matching the two evaluations in the XML.
                Assert.Equal(2, Zeilen().Count);
                // The rows reloaded after the status keep their job header, whose ELM version the row's result command reads.
                Assert.All(Zeilen(), z => Assert.Equal("5.0", z.TransmitterJobInstitution.JobHeader?.AMATKELMVersion));
                AOTransStrukELMJobInstitution lAHV = Zeile(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHVALV);
                Assert.True(lAHV.ShowFreigebenButton);

                // Builds the release link from the stored completion URL, with key and password as
                // the query; the blocking .Result waits for the GET.
                UriBuilder lLink = new UriBuilder(lAHV.TransmitterJobInstitution.AMATIFreigabeURL) { Query = $"key={lAHV.FreigabeKey}&password={lAHV.FreigabePasswort}" };
                using (HttpClient lBrowser = new HttpClient())
                {
                    Assert.True(lBrowser.GetAsync(lLink.Uri).Result.IsSuccessStatusCode);
                }

                // Sets the row's release key and password on the domain identification, resends
                // the stored request with procedure AAL_EMV_ELM50, and writes the result into that
                // row. It returns the same row object, so the caller reads the updated status from
                // it.
                AOTransStrukELMJobInstitution Resultat(AOTransStrukELMJobInstitution pZeile, V5.RequestIdentificationBaseType pDomaene, Brirelio.Transmitter._20200220.Reference.ItemChoiceType11 pElement)
                {
                    pDomaene.Key = pZeile.FreigabeKey;
                    pDomaene.Password = pZeile.FreigabePasswort;
                    AOTransStrukELMEinstellungen lEinstellungen = AOUTools.GetTransmitterKonfiguration();
                    lEinstellungen.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.AAL_EMV_ELM50;
                    using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                    lEinstellungen.XMLStream = new MemoryStream(Encoding.UTF8.GetBytes(AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(lContext, lJahr, lKopf.AMATKJobID).AMATDRequest));
                    Brirelio.Transmitter._20200220.AOTransStrukELMGetResultFromDeclareSalary lResultat = GalneLor.Lohn.ELM.V5_1.AOLOELMV5_1.GetResultFromDeclareSalary(lEinstellungen, new V5.DomainIdentificationType { Item = pDomaene, ItemElementName = pElement });
                    Assert.True(lResultat.GetResultFromDeclareSalaryOK, lResultat.Fehlermeldung);
                    GalneLor.Lohn.ELM.V5_1.AOLOELMV5_1.VerarbeitungGetResultAlleInstitutionen(lContext, pZeile, lResultat.Response.SalaryResult, DateTime.Now);
                    return pZeile;
                }
                // AHV was released through the link, so its result comes through as OK. UVG was
                // never released, so it only reaches the response-state-received status.
                Assert.Equal((int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK,
                    Resultat(lAHV, new V5.AHVAVSIdentificationType(), Brirelio.Transmitter._20200220.Reference.ItemChoiceType11.AHVAVSIdentification).TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus);
                Assert.Equal((int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten,
                    Resultat(Zeile(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG), new V5.UVGLAAIdentificationType(), Brirelio.Transmitter._20200220.Reference.ItemChoiceType11.UVGLAAIdentification).TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus);
            }
            finally
            {
                // Restored even on a failed assertion, because MandantAnlegen replaced it.
                AALGlobal.GLDatenbankApplikationConnectionString = lAltApp;
            }
        }

        // Send: with a distributor URL nobody answers the declaration is not sent, and the result says why.
        [Fact]
        public void Senden_FalscheDistributorUrl_MeldetFehler()
        {
            // A port found free just before is used as an address where nobody listens.
            KonfigurationSpeichern($"http://127.0.0.1:{FreierPort()}/elm/");
            AOTransStrukELMEinstellungen lEinstellungen = AOUTools.GetTransmitterKonfiguration();
            lEinstellungen.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Lohn;
            const string lSdc = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer";
            // A minimal hand-built DeclareSalary body; its content does not matter, because the
            // request never reaches a server.
            lEinstellungen.XMLStream = new MemoryStream(Encoding.UTF8.GetBytes(
                "<DeclareSalary xmlns='http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes'>"
                + $"<RequestContext xmlns='{lSdc}'><TransmissionDate>{DateTime.Now:yyyy-MM-ddTHH:mm:ss}</TransmissionDate><RequestID>R1</RequestID><LanguageCode>de</LanguageCode></RequestContext>"
                + $"<Job xmlns='{lSdc}' /><SalaryDeclaration xmlns='{lSdc}' /></DeclareSalary>"));

            AOTransStrukELMDeclareSalary lSenden = AOLOELM.DeclareSalary(lEinstellungen);

            // Besides the flag and message, the test checks that there is no response and that the
            // running server received nothing.
            Assert.False(lSenden.DeclareSalaryOK);
            Assert.False(string.IsNullOrEmpty(lSenden.Fehlermeldung));
            Assert.Null(lSenden.Response);
            Assert.Empty(mServer.Received);
        }

        // The application DB with client 1, whose address the evaluations print.
        internal static void MandantAnlegen(string pOrdner)
        {
            // Overwrites the global application connection string with a file in the given folder;
            // callers save and restore the old value.
            AALGlobal.GLDatenbankApplikationConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(pOrdner, "Applikation.sqlite") }.ToString();
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                lRepository.DatabaseCreate();
            }
            using AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
            // Client ID 1 matches the MandantID that the XML builders are given.
            AAPDBMandant.Insert(lContext, new AAPMOMandant { AAPMAMandantID = 1, AAPMAFirmenname = "Muster AG", AAPMAName = "", AAPMAVorname = "", AAPMAStrasse = "Bahnhofstrasse 1", AAPMAPlz = "8001", AAPMAOrt = "Zürich" });
            lContext.SaveChanges();
        }

        // The AHV salary statement of the Auswertungen ribbon, built from the year's XML after a payroll run
        // (the client DB and run of LohnBerechnungTests) and rendered by the Viewgen plugin to a PDF that lists the
        // persons and AHV incomes of the run.
        [Fact]
        public void Auswertung_AHVLohnbescheinigung_ErgibtPdf()
        {
            using LohnBerechnungTests lLohnlauf = new LohnBerechnungTests();
            LohnBerechnungTests.LohnlaufStarten();
            string lAltApp = AALGlobal.GLDatenbankApplikationConnectionString;
            try
            {
                MandantAnlegen(mOrdner);
                // Version 4 XML with only the AHV evaluation, from the employees with salary data
                // in the year of the payroll run.
                AALTestGetSalaryDeclarationRequest lXML = AOLOViewgen.CreateXML_Version_4(new AALStrukCreateBrirelioXML
                {
                    MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                    Kalenderjahr = AALGlobal.GLLOKalenderJahr,
                    MandantID = 1,
                    UebertragungsDatum = DateTime.Now,
                    ErsatzUrsprungDeclareID = string.Empty,
                    ViewgenAuswertungen = { AHVLohnbescheinigung = true },
                    ListMitarbeiter = AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr),
                });
                // Comparing with == true treats a null Abbruch as no abort; on failure, the
                // processing messages are joined into the assertion text.
                Assert.False(lXML.Verarbeitung.Abbruch == true, string.Join(Environment.NewLine, lXML.Verarbeitung.ListMessages));

                // Renders in memory, with no viewer and no output file; the Viewgen temporary
                // files go into the test folder, which Dispose deletes.
                MemoryStream lPdf = new AhvReport().GenerateAsPdf(new ViewgenDocument(new StringReader(lXML.SalaryDeclarationRequest.Serialize())),
                    new ReportInfo { Viewer = false, OutputFilename = null, TempDirectory = mOrdner });
                // Latin1 maps every byte to exactly one character, so the raw PDF bytes survive as
                // text. The text checks only find strings that sit uncompressed in the PDF, such
                // as the expected amounts of the payroll run.
                string lText = Encoding.Latin1.GetString(lPdf.ToArray());
                Assert.StartsWith("%PDF", lText);
                Assert.Contains("Steuer", lText);
                Assert.Contains("6000.00", lText);
                Assert.Contains("11000.00", lText);
            }
            finally
            {
                AALGlobal.GLDatenbankApplikationConnectionString = lAltApp;
            }
        }
    }
}
