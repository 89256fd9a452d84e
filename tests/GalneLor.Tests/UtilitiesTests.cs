/*
 * Runs the utility layer against SQLite files in a per-instance temporary folder. It covers
 * creating, seeding and upgrading the system, application and client databases through the version
 * code, backing clients up into a zip and restoring them, and reading a withholding-tax tariff
 * file. It also checks rounding, wage-type input locks, licensing against a refusing licence
 * server, and the application configuration file. The code keeps connection strings and settings
 * in the static AALGlobal. The constructor saves the globals most tests change and Dispose
 * restores them; each test restores the other globals it sets in a finally block. Dispose clears
 * the SQLite pools before deleting the folder, so no pooled connection keeps a file open.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Global.Lizenzierung.V01;
using GalneLor.Utilities;
using GalneLor.Utilities.Lizenzierung;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;
using LicenseServer;
using Microsoft.Data.Sqlite;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace GalneLor.Tests
{
    /// <summary>
    /// GalneLor.Utilities on SQLite in a temp folder: system DB create/seed/upgrade, client backup and restore,
    /// the QST tariff reader and the rules the payroll
    /// rests on (rounding, input locks of wage types, church-tax letter).
    /// </summary>
    public class UtilitiesTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, so files left by earlier runs are never reused.
        /// </summary>
        private readonly string mOrdner;
        /// <summary>
        /// These four globals are saved by the constructor and restored by Dispose, since the tests
        /// overwrite them.
        /// </summary>
        private readonly string mAltesDatenbankSystem;
        private readonly string mAltApplikation;
        private readonly string mAltMandant;
        private readonly AMAMOLOMandantLohn mAltMandantLohn;

        public UtilitiesTests()
        {
            mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorUtilitiesTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mOrdner);
            mAltesDatenbankSystem = AALGlobal.GLDatenbankSystem;
            mAltApplikation = AALGlobal.GLDatenbankApplikationConnectionString;
            mAltMandant = AALGlobal.GLDatenbankMandantConnectionString;
            mAltMandantLohn = AALGlobal.GLMandantLohn;
            // From here on the database code takes the SQLite paths. The enum is stored as its
            // number in text form.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
        }

        public void Dispose()
        {
            AALGlobal.GLDatenbankSystem = mAltesDatenbankSystem;
            AALGlobal.GLDatenbankApplikationConnectionString = mAltApplikation;
            AALGlobal.GLDatenbankMandantConnectionString = mAltMandant;
            AALGlobal.GLMandantLohn = mAltMandantLohn;
            // Pooled SQLite connections keep their files open. Clearing the pools lets the folder
            // be deleted; a folder still in use is left behind rather than failing the test.
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        private string ConnectionString(string pName)
        {
            // ReadWriteCreate creates the file on first open. ForeignKeys turns on SQLite's
            // foreign key checks, which are off by default on each connection.
            return new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, pName + ".sqlite"), Mode = SqliteOpenMode.ReadWriteCreate, ForeignKeys = true }.ToString();
        }

        /// <summary>Application DB and a client DB whose QST settings of 2024 hold the canton ZH.</summary>
        private AOMandantLohnContextCore ErstelleDatenbanken()
        {
            // Both globals are set first, because later calls such as DoBulkCopy take no
            // connection string and read the application DB from AALGlobal.
            AALGlobal.GLDatenbankApplikationConnectionString = ConnectionString("Applikation");
            AALGlobal.GLDatenbankMandantConnectionString = ConnectionString("Mandant");
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                lRepository.DatabaseCreate();
            }

            using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                lRepository.DatabaseCreate();
            }

            // The context is returned open and the caller disposes it. The QST row for 2024 and ZH
            // is what lets a ZH file for 2024 pass the import's check.
            AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            lContext.Add(new AMAMOLOKalenderjahr { AMAKJJahr = 2024, AMAKJBezeichnung = "2024" });
            lContext.Add(new AMAMOLOMandantQST { AMAKJJahr = 2024, AMAMQQSTKantonCD = "ZH", AMAMQQSTID = "ZH-123" });
            lContext.SaveChanges();
            return lContext;
        }

        /// <summary>
        /// Worked example: income from 000100000 and step 000010000 read as 1000.00 and 100.00 with
        /// two implied decimals, so that band ends at 1100.00. Rate 01250 reads as 12.50 per cent.
        /// Sex is a blank, children 00, minimum tax all zeros.
        /// </summary>
        private static string Tarifzeile(string pCode, string pAb, string pSchritt, string pProzent)
        {
            // 06, transaction 01, canton, code (10), valid from, income from, step, sex, children,
            // minimum tax, rate, status.
            return "0601ZH" + pCode.PadRight(10) + "20240101" + pAb + pSchritt + " " + "00" + "000000000" + pProzent + "   ";
        }

        /// <summary>
        /// Writes a header, three tariff rows and a closing record with count pAnzahlGemeldet, so
        /// passing 4 makes the count disagree with the rows. pGueltigJahr replaces the year of each
        /// row's valid-from date.
        /// </summary>
        private string SchreibeTarifdatei(int pAnzahlGemeldet, string pGueltigJahr = "2024")
        {
            string[] zeilen =
            {
                "00ZHKantonales Steueramt Zuerich                 20231201",
                Tarifzeile("A0N", "000000000", "000100000", "00000").Replace("20240101", pGueltigJahr + "0101"),
                Tarifzeile("A0N", "000100000", "000010000", "01250").Replace("20240101", pGueltigJahr + "0101"),
                Tarifzeile("B1Y", "000000000", "000200000", "00310").Replace("20240101", pGueltigJahr + "0101"),
                "99" + pAnzahlGemeldet.ToString("00000000"),
            };
            // Always the same file name, so a later call overwrites an earlier file.
            string datei = Path.Combine(mOrdner, "tar24zh.txt");
            File.WriteAllLines(datei, zeilen);
            return datei;
        }

        [Fact]
        public void QuellensteuerTarifeEinlesen_LiestTarifdateiInApplikationsDB()
        {
            using AOMandantLohnContextCore lContext = ErstelleDatenbanken();

            // The result carries the parsed rows in ReturnList, the canton, the row count and a
            // message that stays empty on success.
            AALStrukTestListQSTTarife lResult = AOUTools.QuellensteuerTarifeEinlesen(lContext, SchreibeTarifdatei(3), 2024);

            Assert.True(string.IsNullOrEmpty(lResult.Message), lResult.Message);
            Assert.Equal("ZH", lResult.Kanton);
            Assert.Equal(3, lResult.AnzahlRecords);
            AAPDBQuellensteuerTarife.DoBulkCopy(true, lResult.ReturnList); // as WIQuellensteuerTarifeEinlesenViewModel does

            using AOApplikationContextCore lApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
            // Ordered by ID; the test expects the second row to be the A0N band starting at 1000.
            List<AAPMOQuellensteuerTarife> lTarife = AAPDBQuellensteuerTarife.SelectAll(lApplikation, 2024, "ZH").OrderBy(o => o.AAPQTID).ToList();
            Assert.Equal(3, lTarife.Count);
            AAPMOQuellensteuerTarife lZweite = lTarife[1];
            Assert.Equal("A0N", lZweite.AAPQTCode);
            // Tariff group and church-tax flag are the first and third letters of the code A0N.
            Assert.Equal("A", lZweite.AAPQTTarifgruppe);
            Assert.Equal("N", lZweite.AAPQTKirchensteuer);
            Assert.Equal(1000m, lZweite.AAPQTSteuerbaresEinkommenAb);
            Assert.Equal(1100m, lZweite.AAPQTSteuerbaresEinkommenBis);
            Assert.Equal(12.5d, lZweite.AAPQTSteuerProzent);

            // The same canton and year a second time is refused, the rows stay as they are.
            AALStrukTestListQSTTarife lNochmals = AOUTools.QuellensteuerTarifeEinlesen(lContext, SchreibeTarifdatei(3), 2024);
            // The repeated import returns the refusal message, and the count stays at three.
            Assert.Equal(GalneLor.Resources.Resources.AOResource.TXT_QST_Einlesen_Tarife_Kanton_bereits_vorhanden, lNochmals.Message);
            Assert.Equal(3, AAPDBQuellensteuerTarife.SelectAll(lApplikation, 2024, "ZH").Count);
        }

        [Fact]
        public void QuellensteuerTarifeEinlesen_FehlerhafteDateiOderFehlenderKanton_SchreibtNichts()
        {
            using AOMandantLohnContextCore lContext = ErstelleDatenbanken();

            // Four reported records against three rows gives the count message.
            Assert.Equal(GalneLor.Resources.Resources.AOResource.TXT_QST_Einlesen_Tarife_Anzahl_stimmt_nicht,
                         AOUTools.QuellensteuerTarifeEinlesen(lContext, SchreibeTarifdatei(4), 2024).Message);
            // A file valid from 2023, read for 2024, is refused as the wrong file.
            Assert.Equal(GalneLor.Resources.Resources.AOResource.TXT_QST_Einlesen_Tarife_Abbruch_falsche_Datei,
                         AOUTools.QuellensteuerTarifeEinlesen(lContext, SchreibeTarifdatei(3, "2023"), 2024).Message);
            // A path with no file behind it gives the not-found message.
            Assert.Equal(GalneLor.Resources.Resources.AOResource.TXT_QST_Einlesen_Tarife_Datei_nicht_gefunden,
                         AOUTools.QuellensteuerTarifeEinlesen(lContext, Path.Combine(mOrdner, "fehlt.txt"), 2024).Message);

            // A year in which the client has no QST settings for the canton.
            Assert.Equal(GalneLor.Resources.Resources.AOResource.TXT_QST_Einlesen_QST_ID_Nicht_Vorhanden,
                         AOUTools.QuellensteuerTarifeEinlesen(lContext, SchreibeTarifdatei(3, "2025"), 2025).Message);

            using AOApplikationContextCore lApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
            // ErstelleDatenbanken added QST settings only for 2024, so 2025 is refused. Neither
            // year holds rows after these calls.
            Assert.Empty(AAPDBQuellensteuerTarife.SelectAll(lApplikation, 2024, "ZH"));
            Assert.Empty(AAPDBQuellensteuerTarife.SelectAll(lApplikation, 2025, "ZH"));
        }

        [Fact]
        public void Rundung_FolgtDerRundungDesMandanten()
        {
            // Rounding reads its mode from GLMandantLohn, which Dispose restores. Rappen05 rounds
            // to the nearest 0.05: 10.03 goes up to 10.05 and 10.02 down to 10.00.
            AALGlobal.GLMandantLohn = new AMAMOLOMandantLohn { AMAMLRundung = (int)AMAMOLOMandantLohn.AMAMOEnumRundung.Rappen05 };
            Assert.Equal(10.05m, AOUTools.Rundung(10.03m));
            Assert.Equal(10.00m, AOUTools.Rundung(10.02m));

            AALGlobal.GLMandantLohn = new AMAMOLOMandantLohn { AMAMLRundung = (int)AMAMOLOMandantLohn.AMAMOEnumRundung.Rappen01 };
            // Rappen01 rounds to whole cents: 10.034 gives 10.03, and the midpoint 10.035 ends on
            // 10.04.
            Assert.Equal(10.03m, AOUTools.Rundung(10.034m));
            Assert.Equal(10.04m, AOUTools.Rundung(10.035m));
        }

        [Fact]
        public void EingabeGesperrt_SperrtWasDieBerechnungErmittelt()
        {
            // Fixed amount: the amount is typed in and the rate is locked.
            AALStrukLohnartzeile lFix = AOUTools.EingabeGesperrt(new AMAMOLOLohnart { AMALABerechnungsTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FixerBetrag });
            Assert.False(lFix.IsBetragGesperrt);
            Assert.True(lFix.IsAnsatzGesperrt);

            // Quantity times rate: both inputs stay open and the computed amount is locked.
            AALStrukLohnartzeile lMengeAnsatz = AOUTools.EingabeGesperrt(new AMAMOLOLohnart { AMALABerechnungsTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz });
            Assert.False(lMengeAnsatz.IsBasisMengeGesperrt);
            Assert.False(lMengeAnsatz.IsAnsatzGesperrt);
            Assert.True(lMengeAnsatz.IsBetragGesperrt);

            // Percentage with a predefined value: the basis stays open and the rate, taken from
            // the definition, is locked.
            AALStrukLohnartzeile lVordefiniert = AOUTools.EingabeGesperrt(new AMAMOLOLohnart
            {
                AMALABerechnungsTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent,
                AMALABerechnungsProzentSubTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.VordefinierterWert
            });
            Assert.False(lVordefiniert.IsBasisMengeGesperrt);
            Assert.True(lVordefiniert.IsAnsatzGesperrt);

            // Automatically generated insurance and QST lines lock all three inputs.
            AALStrukLohnartzeile lAuto = AOUTools.EingabeGesperrt(new AMAMOLOLohnart { AMALABerechnungsTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST });
            Assert.True(lAuto.IsBasisMengeGesperrt && lAuto.IsAnsatzGesperrt && lAuto.IsBetragGesperrt);
        }
        private static int FreierPort()
        {
            // The system assigns an unused loopback port, which is released at once so the licence
            // server can bind it.
            TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            lListener.Stop();
            return lPort;
        }

        /// <summary>
        /// Without a licence no module has a licence key; the licence server
        /// (the refusing stand-in on this machine) refuses a key and a login; a licence stored on
        /// this machine whose key the server refuses is taken out of the local licence file.
        /// </summary>
        [Fact]
        public void Lizenzierung_OhneGueltigeLizenz_WirdAbgewiesen()
        {
            // The keygen code gets the base URL without a trailing slash; the listener prefix
            // below adds it.
            string lServer = "http://127.0.0.1:" + FreierPort();
            // Keygen server, licence folder, stored licence and machine fingerprint are saved here
            // and restored in finally.
            string lAltServer = KGTools.MKEYGEN_SERVER;
            string lAltPfad = AALGlobal.GLAOLizenzPfade;
            AgroLizenzierung lAltXml = AALGlobal.GLAOLizenzierungXML;
            string lAltFingerprint = AALGlobal.GLAOMaschinenFingerprint.Fingerprint;
            using RefusingLicenseServer lLizenzServer = new RefusingLicenseServer(lServer + "/");
            lLizenzServer.Start();
            try
            {
                // All licence calls now go to the local server, and the licence file goes to the
                // test folder.
                KGTools.MKEYGEN_SERVER = lServer;
                AALGlobal.GLAOLizenzPfade = mOrdner;
                AALGlobal.GLAOMaschinenFingerprint.Fingerprint = "FP-TEST";

                // With no stored licence, the module lookup returns an empty string.
                AALGlobal.GLAOLizenzierungXML = null;
                Assert.Equal(string.Empty, AOULizenzierungXML.GetLizenzKeyFromModul(60));

                // The server knows no key: the result is invalid, NOT_FOUND, and the licence type
                // stays undefined.
                KGStrukValidateKeyOUT lKey = KGTools.ValidateKey("KEY-OHNE-LIZENZ", "FP-TEST");
                Assert.False(lKey.ValidateKeyMeta.Meta.Valid);
                Assert.Equal("NOT_FOUND", lKey.ValidateKeyMeta.Meta.Constant);
                Assert.Equal(EnumLizenzTyp.NichtDefiniert, lKey.LizenzTyp);

                // A refused login gives no token and sets the error flag.
                KGStrukToken lLogin = KGTools.KeygenLogin("kunde@example.ch", "kennwort");
                Assert.Null(lLogin.UserToken);
                Assert.True(lLogin.StrukError.Error);

                // A licence stored earlier for this machine counts until the check.
                AALGlobal.GLAOLizenzierungXML = new AgroLizenzierung
                {
                    FingerPrintMaschine = new AgroLizenzierungFingerPrintMaschine
                    {
                        value = "FP-TEST",
                        Lizenz = new List<AgroLizenzierungFingerPrintMaschineLizenz>
                        {
                            new AgroLizenzierungFingerPrintMaschineLizenz
                            {
                                // Marked valid and stored under fingerprint FP-TEST, so the lookup
                                // below finds its key before any server check.
                                key = "KEY-ALT", LizenzTyp = 20, IstLizenzGueltig = true,
                                ModulLohn = new AgroLizenzierungFingerPrintMaschineLizenzModul { Auspraegung = SerializeAuspraegungLohn.ToJson(new ModulAuspraegungLohn { Aktiv = true, AnzahlMandanten = 99999 }) }
                            }
                        }
                    }
                };
                Assert.Equal("KEY-ALT", AOULizenzierungXML.GetLizenzKeyFromModul(60));

                // The check sends the stored key to the server's validate-key action. On refusal
                // the licence is removed from the stored list.
                KGTools.CheckLizenzierungValidateKey();

                Assert.Empty(AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz);
                Assert.Equal(string.Empty, AOULizenzierungXML.GetLizenzKeyFromModul(60));
                // Received holds the request paths; one of them must be the validate-key action.
                Assert.Contains(lLizenzServer.Received, r => r.EndsWith("/licenses/actions/validate-key"));
            }
            finally
            {
                KGTools.MKEYGEN_SERVER = lAltServer;
                AALGlobal.GLAOLizenzPfade = lAltPfad;
                AALGlobal.GLAOLizenzierungXML = lAltXml;
                AALGlobal.GLAOMaschinenFingerprint.Fingerprint = lAltFingerprint;
                // The licence file's name joins folder and file with "\" (a plain character on Linux).
                File.Delete(mOrdner + "\\" + "FP-TEST_" + AALGlobal.GLAOLizenzFileName);
            }
        }

        /// <summary>Application configuration: what SetApplikationsKonfigurationen writes, GetApplikationsKonfigurationen reads back (the password encrypted in the file).</summary>
        [Fact]
        public void ApplikationsKonfiguration_XmlHinUndZurueck()
        {
            // Config paths and the five database globals changed below are saved. The database
            // system global is restored by Dispose.
            string lAltPfad = AALGlobal.GLApplikationsKonfigPfade;
            string lAltPfadUndName = AALGlobal.GLApplikationsKonfigPfadeUndName;
            string[] lAlt = { AALGlobal.GLDatenbankVerzeichnis, AALGlobal.GLDatenbankServer, AALGlobal.GLDatenbankServerPort, AALGlobal.GLDatenbankBenutzer, AALGlobal.GLDatenbankKennwort };
            try
            {
                // The configuration file goes into a subfolder of the test folder.
                AALGlobal.GLApplikationsKonfigPfade = Path.Combine(mOrdner, "konfig");
                AALGlobal.GLApplikationsKonfigPfadeUndName = Path.Combine(AALGlobal.GLApplikationsKonfigPfade, "App.config");

                // Each value is flagged for update, and the password is handed over already
                // encrypted.
                AOUKonfigurationsDateien.SetApplikationsKonfigurationen(new AALStrukApplikationsKonfigurationen
                {
                    DatenbankSystem = "3", DatenbankSystemUpdate = true,
                    DatenbankVerzeichnis = "C:\\Daten", DatenbankVerzeichnisUpdate = true,
                    DatenbankServer = "127.0.0.1", DatenbankServerUpdate = true,
                    DatenbankServerPort = "3306", DatenbankServerPortUpdate = true,
                    DatenbankBenutzer = "lohn", DatenbankBenutzerUpdate = true,
                    DatenbankKennwort = AALEncryption.Encrypt("geheim", "<DB-KENNWORT-SCHLUESSEL>"), DatenbankKennwortUpdate = true,
                    LogfileTraceLevel = "0", LogfileTraceLevelUpdate = true,
                });
                // The file holds only the encrypted form, so the plain password must not appear in
                // it.
                Assert.DoesNotContain("geheim", File.ReadAllText(AALGlobal.GLApplikationsKonfigPfadeUndName));

                // Clearing the globals first ensures that the values asserted below come from the
                // file.
                AALGlobal.GLDatenbankSystem = AALGlobal.GLDatenbankVerzeichnis = AALGlobal.GLDatenbankServer = AALGlobal.GLDatenbankServerPort = AALGlobal.GLDatenbankBenutzer = AALGlobal.GLDatenbankKennwort = string.Empty;
                AOUKonfigurationsDateien.GetApplikationsKonfigurationen();

                // Reading back decrypts the password, so the global holds plain text again. Trace
                // level 0 keeps the log off.
                Assert.Equal("3", AALGlobal.GLDatenbankSystem);
                Assert.Equal("C:\\Daten", AALGlobal.GLDatenbankVerzeichnis);
                Assert.Equal("127.0.0.1", AALGlobal.GLDatenbankServer);
                Assert.Equal("3306", AALGlobal.GLDatenbankServerPort);
                Assert.Equal("lohn", AALGlobal.GLDatenbankBenutzer);
                Assert.Equal("geheim", AALGlobal.GLDatenbankKennwort);
                Assert.Equal(0, AALGlobal.GLLogFileTraceLevel);
            }
            finally
            {
                AALGlobal.GLApplikationsKonfigPfade = lAltPfad;
                AALGlobal.GLApplikationsKonfigPfadeUndName = lAltPfadUndName;
                (AALGlobal.GLDatenbankVerzeichnis, AALGlobal.GLDatenbankServer, AALGlobal.GLDatenbankServerPort, AALGlobal.GLDatenbankBenutzer, AALGlobal.GLDatenbankKennwort) = (lAlt[0], lAlt[1], lAlt[2], lAlt[3], lAlt[4]);
            }
        }

        /// <summary>
        /// A multi-client backup switches the client connection string per client; afterwards it points at the open
        /// client again, not at the last client of the list.
        /// </summary>
        [Fact]
        public void MehrereMandantenSichern_LaesstDieVerbindungZumOffenenMandanten()
        {
            string lAltVerzeichnis = AALGlobal.GLDatenbankVerzeichnis;
            try
            {
                // With the folder set, the connection string built for client 7 points into the
                // test folder.
                AALGlobal.GLDatenbankVerzeichnis = mOrdner;
                AALGlobal.GLDatenbankApplikationConnectionString = ConnectionString("Applikation");
                using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    lRepository.DatabaseCreate();
                }
                using (AOApplikationContextCore lApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    // Only the application DB knows clients 7 and 8; GetListAuswahlMandant builds
                    // the backup selection from it.
                    lApplikation.AddRange(new AAPMOMandant { AAPMAMandantID = 7, AAPMAFirmenname = "Muster AG 7" }, new AAPMOMandant { AAPMAMandantID = 8, AAPMAFirmenname = "Muster AG 8" });
                    lApplikation.SaveChanges();
                }
                string lOffenerMandant = AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(7), 7);
                // Client 7 is the open client. The backup switches this global per client and must
                // put this value back.
                AALGlobal.GLDatenbankMandantConnectionString = lOffenerMandant;

                AALStrukError lFehler = AOUDatensicherung.DatensicherungXMLErstellen(new AALStrukDatensicherungErstellen
                {
                    DatenSicherungsPfad = mOrdner,
                    DatenSicherungsDateiName = "Sicherung",
                    DatenSicherungsArt = (int)AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant,
                    ListAuswahlMandant = WIDatensicherungErstellenViewModel.GetListAuswahlMandant(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant),
                }, new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true });

                Assert.NotEqual(true, lFehler.Error);
                // Still client 7, not client 8, which comes last in the list.
                Assert.Equal(lOffenerMandant, AALGlobal.GLDatenbankMandantConnectionString);
            }
            finally
            {
                AALGlobal.GLDatenbankVerzeichnis = lAltVerzeichnis;
            }
        }

        /// <summary>
        /// As the start does, the connection string comes from the configured folder, AALVersion creates and seeds
        /// the system database, and a second start finds it at the program's version (upgrade path).
        /// </summary>
        [Fact]
        public void SystemDB_ErstellenSeedenUndUpgraden()
        {
            string lAltVerzeichnis = AALGlobal.GLDatenbankVerzeichnis, lAltSystem = AALGlobal.GLDatenbankSystemConnectionString;
            try
            {
                AALGlobal.GLDatenbankVerzeichnis = mOrdner;
                // Two starts: the first creates and seeds the system DB, the second finds it at
                // the program version. Neither may set the error flag.
                for (int lStart = 0; lStart < 2; lStart++)
                {
                    // The connection string is rebuilt on each start from the folder and the
                    // system DB name.
                    AALGlobal.GLDatenbankSystemConnectionString = AOUTools.GetConnectionString(AOUTools.DatenbankNameSystem, 0);
                    Assert.NotEqual(true, AALVersion.CreateOrUpgradDBSystem().Flag);
                }

                using AOSystemContextCore lSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                // Seed checks: the cantons include ZH, currencies are present, and parameter
                // SYDBVE holds the program's system DB version.
                Assert.Contains(lSystem.Set<ASYMOKantone>().ToList(), k => k.ASYKAKantonCode == "ZH");
                Assert.NotEmpty(lSystem.Set<ASYMOWaehrung>().ToList());
                Assert.Equal(AALVersion.GLProgrammDBVersionSystem.ToString(), ASYDBParameter.GetSystemDBParameter(lSystem, "SYDBVE"));
            }
            finally
            {
                (AALGlobal.GLDatenbankVerzeichnis, AALGlobal.GLDatenbankSystemConnectionString) = (lAltVerzeichnis, lAltSystem);
            }
        }

        /// <summary>
        /// AALVersion creates and seeds the application database as the start does; the admin it writes logs in
        /// with the access-control password of the configuration (stored encrypted), and not with another.
        /// </summary>
        [Fact]
        public void ApplikationsDB_ErstellenSeeden_AdminMeldetSichAn()
        {
            (string, string, string, int, string) lAlt = (AALGlobal.GLDatenbankVerzeichnis, AALGlobal.GLDatenbankSystemConnectionString, AALGlobal.GLDatenbankApplikationConnectionString, AALGlobal.GLApplZugriffskontrollArt, AALGlobal.GLApplZugriffskontrollKennwort);
            try
            {
                AALGlobal.GLDatenbankVerzeichnis = mOrdner;
                // Access control by application password; the password set here is the one the
                // seeded admin logs in with.
                AALGlobal.GLApplZugriffskontrollArt = (int)AALGlobal.AALEnumZugriffskontrollArt.Applikation;
                AALGlobal.GLApplZugriffskontrollKennwort = "Geheim-42";
                AALGlobal.GLDatenbankSystemConnectionString = AOUTools.GetConnectionString(AOUTools.DatenbankNameSystem, 0);
                AALGlobal.GLDatenbankApplikationConnectionString = AOUTools.GetConnectionString(AOUTools.DatenbankNameApplikation, 0);
                // The system DB is created before the application DB.
                AALVersion.CreateOrUpgradDBSystem();
                AALVersion.CreateOrUpgradDBApplikation();

                Assert.True(AAPDBBenutzer.CheckLogin("ADMIN", "Geheim-42"));
                Assert.False(AAPDBBenutzer.CheckLogin("ADMIN", "falsch"));
                using AOApplikationContextCore lApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
                // Read without tracking: the stored admin password must differ from the plain
                // text.
                Assert.NotEqual("Geheim-42", Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.AsNoTracking(lApplikation.Set<AAPMOBenutzer>()).Single(b => b.AAPBEBenutzer == "ADMIN").AAPBEPasswort);
                // The seed stores its five permission-object groups, numbered from 1.
                Assert.Equal(new[] { 1, 2, 3, 4, 5 }, lApplikation.Set<AAPMOBerechtigungsObjektGruppe>().Select(g => g.AAPBOGBerechtigungsObjGrID).OrderBy(i => i).ToArray());
            }
            finally
            {
                (AALGlobal.GLDatenbankVerzeichnis, AALGlobal.GLDatenbankSystemConnectionString, AALGlobal.GLDatenbankApplikationConnectionString, AALGlobal.GLApplZugriffskontrollArt, AALGlobal.GLApplZugriffskontrollKennwort) = lAlt;
            }
        }

        /// <summary>
        /// Client DBs created through AALVersion as the wait dialog does are saved into the password zip of a
        /// multi-client backup of both clients (Center) or of the open client (module ribbon); after client 7's database
        /// is deleted, or its rows for the single backup, and client 8's employees too, the restore dialog reads the
        /// zip, client 7 and its modules are ticked as its check boxes do, and the restore brings back client 7's rows
        /// and leaves client 8 untouched.
        /// </summary>
        [Theory]
        [InlineData(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)]
        [InlineData(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant)]
        public void Mandant_SichernUndInLeereDBZurueckholen_GibtDieselbenZeilen(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt pArt)
        {
            int lAltMandantID = AALGlobal.GLAktuelleMandantenID;
            string lAltVerzeichnis = AALGlobal.GLDatenbankVerzeichnis, lAltSystem = AALGlobal.GLDatenbankSystemConnectionString;
            try
            {
                // The application connection string changed here is restored by Dispose, not by
                // the finally block.
                AALGlobal.GLDatenbankVerzeichnis = mOrdner;
                AALGlobal.GLDatenbankSystemConnectionString = AOUTools.GetConnectionString(AOUTools.DatenbankNameSystem, 0);
                AALGlobal.GLDatenbankApplikationConnectionString = AOUTools.GetConnectionString(AOUTools.DatenbankNameApplikation, 0);
                // The system DB is created through AALVersion, then the application DB through its
                // repository.
                AALVersion.CreateOrUpgradDBSystem();
                using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    lRepository.DatabaseCreate();
                }

                AAPMOMandant lMandant = null;
                // Client 8 comes first and 7 second, so after the loop lMandant is client 7 and
                // the global client connection string points at client 7.
                foreach ((int lID, string lVorname) in new[] { (8, "Beat"), (7, "Anna") })
                {
                    // Each client is registered in the application DB with the payroll module
                    // active and accounting off.
                    lMandant = new AAPMOMandant { AAPMAMandantID = lID, AAPMAFirmenname = "Muster AG " + lID, AAPMAModulLohnAktiv = true, AAPMAModulFibuAktiv = false };
                    using (AOApplikationContextCore lApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        lApplikation.Add(lMandant);
                        lApplikation.SaveChanges();
                    }

                    AALGlobal.GLDatenbankMandantConnectionString = AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(lID), lID);
                    using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                    // MADBVE read from the new client DB must equal the program's client DB
                    // version. The context is disposed at the end of each pass.
                    Assert.NotEqual(true, AALVersion.CreateOrUpgraPfaddDBMandantNEU(lContext, lMandant, false).Error);
                    Assert.Equal(AALVersion.GLProgrammDBVersionMandant.ToString(), AMADBParameter.GetMandantDBParameter("MADBVE"));
                    lContext.Add(new AMAMOLOKalenderjahr { AMAKJJahr = 2024, AMAKJBezeichnung = "Jahr 2024" });
                    lContext.Add(new AMAMOLOKalenderjahr { AMAKJJahr = 2025, AMAKJBezeichnung = "Jahr 2025" });
                    // Each client gets years 2024 and 2025 and one employee whose personnel number
                    // equals the client number.
                    AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = lID, AMAMIName = "Muster", AMAMIVorname = lVorname });
                    lContext.SaveChanges();
                }

                // Client 7 is the open client for the single-client backup.
                AALGlobal.GLAktuelleMandantenID = 7;
                // Only entries whose Selektion is true are handed to the backup.
                var lAuswahl = WIDatensicherungErstellenViewModel.GetListAuswahlMandant(pArt).Where(w => w.Selektion == true).ToList();
                AALStrukError lFehler = AOUDatensicherung.DatensicherungXMLErstellen(new AALStrukDatensicherungErstellen
                {
                    DatenSicherungsPfad = mOrdner,
                    DatenSicherungsDateiName = "Sicherung",
                    DatenSicherungsArt = (int)pArt,
                    ListAuswahlMandant = lAuswahl,
                }, new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true });
                Assert.NotEqual(true, lFehler.Error);
                // The zip takes its name from DatenSicherungsDateiName in the backup folder.
                string lZip = Path.Combine(mOrdner, "Sicherung.zip");
                Assert.True(File.Exists(lZip));

                // Multi-client backup: client 7's DB is deleted. Single backup: its years and
                // employees are removed through the global connection string, which still points
                // at client 7.
                if (pArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant)
                {
                    AALVersion.DeleteDBMandant(lMandant);
                }
                else
                {
                    using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                    lContext.RemoveRange(lContext.Set<AMAMOLOKalenderjahr>());
                    lContext.RemoveRange(lContext.Set<AMAMOLOMitarbeiter>());
                    lContext.SaveChanges();
                }
                // Client 8 loses its employees in both cases; the restore must not bring them
                // back.
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(8), 8)))
                {
                    lContext.RemoveRange(lContext.Set<AMAMOLOMitarbeiter>());
                    lContext.SaveChanges();
                }
                // Pools are cleared so no pooled connection still holds a deleted or changed file.
                SqliteConnection.ClearAllPools();

                // The restore dialog: Lesen reads the zip's info; with two clients none is ticked, so client 7 and its
                // modules are ticked as the dialog's check boxes do; Zurückholen hands on the ticked clients.
                WIDatensicherungZurueckHolenViewModel lDialog = new WIDatensicherungZurueckHolenViewModel { StartDatensicherungsArt = pArt, DatenSicherungsPfadUndDateiName = lZip };
                // Reading the zip lists both clients for the multi-client backup and only client 7
                // for the single one.
                lDialog.DateiLesenCommand.Execute(null);
                Assert.NotEqual(true, lDialog.Info.StrukError.Error);
                Assert.Equal(pArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant ? 2 : 1, lDialog.Info.ListAuswahlMandant.Count);
                foreach (AALStrukDatensicherungZurueckHolenInfoMandant lEintrag in lDialog.Info.ListAuswahlMandant.Where(w => w.MandantNr == 7))
                {
                    lEintrag.Selektion = true;
                    lEintrag.ListModule.ForEach(f => f.Selektion = true);
                }
                // Opens the backup XML inside the zip with the archive password for this backup
                // kind.
                var lDaten = AOUDatensicherung.GetStreamFromDatenSicherung(lZip, "Sicherung.xml", "<backup-archive-password>", (int)pArt, false);
                // Entries with Selektion null count as chosen and only false ones are dropped.
                // Backup kind and system DB version come from the dialog's info.
                lFehler = AOUDatensicherung.DatasicherungAusXMLEinlesen(new AALStrukDatensicherungZurueckHolen
                {
                    DatenSicherungsPfadUndDateiName = lZip,
                    DatenSicherungsArt = lDialog.Info.DatenSicherungsArt,
                    SystemDatenbankVersion = lDialog.Info.SystemDatenbankVersion,
                    ListAuswahlMandant = lDialog.Info.ListAuswahlMandant.Where(w => w.Selektion != false).ToList(),
                }, lDaten.XMLStream, new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true });
                Assert.NotEqual(true, lFehler.Error);

                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(7), 7)))
                {
                    // Client 7's two years, ordered by year, and its one employee are back.
                    Assert.Equal(new[] { "Jahr 2024", "Jahr 2025" }, lContext.Set<AMAMOLOKalenderjahr>().OrderBy(o => o.AMAKJJahr).Select(s => s.AMAKJBezeichnung).ToArray());
                    Assert.Equal("Anna", lContext.Set<AMAMOLOMitarbeiter>().Single().AMAMIVorname);
                }
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(8), 8)))
                {
                    // Client 8 still has no employees but keeps its two years.
                    Assert.Empty(lContext.Set<AMAMOLOMitarbeiter>());
                    Assert.Equal(2, lContext.Set<AMAMOLOKalenderjahr>().Count());
                }
            }
            finally
            {
                (AALGlobal.GLDatenbankVerzeichnis, AALGlobal.GLDatenbankSystemConnectionString, AALGlobal.GLAktuelleMandantenID) = (lAltVerzeichnis, lAltSystem, lAltMandantID);
            }
        }

        /// <summary>
        /// A client DB at 1075, lacking the two training-allowance columns of the child table, is opened again through
        /// AALVersion: the migrations bring it to the program's version and migration 1076 adds the columns.
        /// </summary>
        [Fact]
        public void MandantDB_AlteVersion_WirdDurchDieMigrationenAngehoben()
        {
            string lAltVerzeichnis = AALGlobal.GLDatenbankVerzeichnis;
            try
            {
                // Builds client DB 8 at the current model; the two columns are then removed
                // directly with SQL.
                AAPMOMandant lMandant = ErstelleMandantDB();

                string[] lSpalten = { "AMAMKZulageModusAusbildung", "AMAMKZulageWertAusbildung" };
                foreach (string lSpalte in lSpalten)
                {
                    MandantSql("ALTER TABLE AMALOMitarbeiterKind DROP COLUMN " + lSpalte);
                }
                // Setting MADBVE to 1075 in client 8's parameters makes the upgrade treat the DB
                // as that version.
                AMADBParameter.SetMandantDBParameter("MADBVE", "1075", 8);
                // Confirms the first column is really gone before the upgrade.
                Assert.False(AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiterKind", lSpalten[0]));

                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    Assert.NotEqual(true, AALVersion.CreateOrUpgraPfaddDBMandantNEU(lContext, lMandant, false).Error);
                }

                Assert.Equal(AALVersion.GLProgrammDBVersionMandant.ToString(), AMADBParameter.GetMandantDBParameter("MADBVE"));
                // Both columns must exist after the upgrade; the column name is the assertion's
                // message.
                Assert.All(lSpalten, s => Assert.True(AODBToolsCore.FieldExistMandantDB("AMALOMitarbeiterKind", s), s));
            }
            finally
            {
                AALGlobal.GLDatenbankVerzeichnis = lAltVerzeichnis;
            }
        }

        /// <summary>Client DB 8 of the current model in the temp folder.</summary>
        private AAPMOMandant ErstelleMandantDB()
        {
            // MandantSql and FieldExistMandantDB use the global client connection string set here.
            // Callers restore the folder; Dispose restores the string.
            AALGlobal.GLDatenbankVerzeichnis = mOrdner;
            AAPMOMandant lMandant = new AAPMOMandant { AAPMAMandantID = 8, AAPMAFirmenname = "Alt AG", AAPMAModulLohnAktiv = true };
            AALGlobal.GLDatenbankMandantConnectionString = AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(8), 8);
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                Assert.NotEqual(true, AALVersion.CreateOrUpgraPfaddDBMandantNEU(lContext, lMandant, false).Error);
            }
            return lMandant;
        }

        /// <summary>
        /// Runs one SQL text on a new connection to the current client DB and returns
        /// ExecuteScalar's value: the first column of the first row, null when there is none, and a
        /// long for COUNT.
        /// </summary>
        private static object MandantSql(string pSql)
        {
            using SqliteConnection lConnection = new SqliteConnection(AALGlobal.GLDatenbankMandantConnectionString);
            lConnection.Open();
            using SqliteCommand lCommand = lConnection.CreateCommand();
            lCommand.CommandText = pSql;
            return lCommand.ExecuteScalar();
        }

        /// <summary>
        /// Update 1043 on a client DB whose payroll rows lack the payment-type column: it adds the model's column
        /// AMALMArtDerAuszahlung, and a second run finds it and adds nothing.
        /// </summary>
        [Fact]
        public void MandantDB_Update1043_ZweimalAusgefuehrt_LegtDieAuszahlungsartDerLohndatenEinmalAn()
        {
            string lAltVerzeichnis = AALGlobal.GLDatenbankVerzeichnis;
            try
            {
                AAPMOMandant lMandant = ErstelleMandantDB();
                // Removes the payment-type column of client 8, as it is missing on a DB from
                // before 1043.
                MandantSql("ALTER TABLE AMALOLohndatenMitarbeiter DROP COLUMN AMALMArtDerAuszahlung");
                for (int i = 0; i < 2; i++)
                {
                    // Each run starts with the current version at 1042, so the 1043 step runs
                    // twice on the same DB.
                    AALVersion.AktuelleDatenbankVersionMandant = 1042;
                    AALVersion.Version_1043_Core(lMandant, false);
                }

                Assert.True(AODBToolsCore.FieldExistMandantDB("AMALOLohndatenMitarbeiter", "AMALMArtDerAuszahlung"));
            }
            finally
            {
                AALGlobal.GLDatenbankVerzeichnis = lAltVerzeichnis;
            }
        }

        /// <summary>
        /// Update 1067 on SQLite, from the payroll rows' table as it was before (work site linked to the site table alone):
        /// the rebuilt table links the work site to the detail table and keeps the payroll row and its wage line.
        /// </summary>
        [Fact]
        public void MandantDB_Update1067_SQLite_VerweistAufArbeitsstaetteDetailUndBehaeltLohnzeilen()
        {
            string lAltVerzeichnis = AALGlobal.GLDatenbankVerzeichnis;
            try
            {
                AAPMOMandant lMandant = ErstelleMandantDB();
                // Takes the table's CREATE statement and replaces the two-column key to the detail
                // table with a one-column key to the site table. If the text were not found,
                // nothing would change and the zero count below would fail.
                string lTabelle = MandantSql("SELECT sql FROM sqlite_master WHERE name = 'AMALOLohndatenMitarbeiter'").ToString().Replace(
                    "(\"AMALMArbeitsstaetteID\", \"AMALMArbeitsstaetteDetailID\") REFERENCES \"AMALOMandantArbeitsstaetteDetail\" (\"AMAASArbeitsstaetteID\", \"AMAADDetailID\")",
                    "(\"AMALMArbeitsstaetteID\") REFERENCES \"AMALOMandantArbeitsstaette\" (\"AMAASArbeitsstaetteID\")");
                // Foreign key checks are off on this connection while the table is dropped and
                // recreated. Then a header row, a payroll row and one wage line are inserted.
                MandantSql("PRAGMA foreign_keys = 0; DROP TABLE AMALOLohndatenMitarbeiter; " + lTabelle + ";" +
                    " INSERT INTO AMALOLohndatenKopf (AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr) VALUES (2024, 1, 1);" +
                    " INSERT INTO AMALOLohndatenMitarbeiter (AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID, AMALMPersonalnummer, AMALMAnrede," +
                    " AMALMGeschlecht, AMALMVersicherungsNrUnbekannt, AMALMZivilstand, AMALMPeriodenFremd, AMALMAHVSonderfall, AMALMALVSonderfall," +
                    " AMALMFAKBefreitePerson, AMALMUVGVersicherungsumfang, AMALMNichtBVGUnterstellt, AMALMQSTPlichtig) VALUES (2024, 1, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0);" +
                    " INSERT INTO AMALOLohndatenLA (AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID, AMALALohnartNr, AMALALohnartTyp) VALUES (2024, 1, 1, 1, 1000, 1);");
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // Employee 1 is inserted through the context, next to the payroll row that
                    // names employee ID 1.
                    AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 1, AMAMIName = "Muster", AMAMIVorname = "Beat" });
                    lContext.SaveChanges();
                }
                Assert.Equal(0L, MandantSql("SELECT COUNT(*) FROM pragma_foreign_key_list('AMALOLohndatenMitarbeiter') WHERE \"table\" = 'AMALOMandantArbeitsstaetteDetail'"));

                AALVersion.AktuelleDatenbankVersionMandant = 1066;
                AALVersion.Version_1067_Core(lMandant, false);

                // The rebuilt table carries the two-column key to the detail table, counted as 2
                // rows. The payroll row and its wage line are kept, 1 each.
                Assert.Equal(2L, MandantSql("SELECT COUNT(*) FROM pragma_foreign_key_list('AMALOLohndatenMitarbeiter') WHERE \"table\" = 'AMALOMandantArbeitsstaetteDetail'"));
                Assert.Equal(1L, MandantSql("SELECT COUNT(*) FROM AMALOLohndatenMitarbeiter"));
                Assert.Equal(1L, MandantSql("SELECT COUNT(*) FROM AMALOLohndatenLA"));
            }
            finally
            {
                AALGlobal.GLDatenbankVerzeichnis = lAltVerzeichnis;
            }
        }
    }
}
