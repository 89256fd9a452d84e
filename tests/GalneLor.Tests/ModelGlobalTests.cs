/*
 * Checks global helpers and enum names against the values other code relies on: the
 * database-system setting, enum members that must share a value (or must not), the
 * password-protected backup zip, text encryption, shallow and deep cloning, payout status ordering
 * and the licence file's XML round trip. Each test stands alone; the one that changes
 * AALGlobal.GLDatenbankSystem restores it in a finally block. xUnit builds a new instance for each
 * test, so the constructor turns logging off before every test.
 */
using System;
using System.IO;
using System.Text;
using GalneLor.Global;
using GalneLor.Model;
using Xunit;

namespace GalneLor.Tests
{
    public class ModelGlobalTests
    {
        public ModelGlobalTests()
        {
            // No log file in the tests: AALGlobalLog opens its file through WinForms code, which
            // does not load here (trace level 0 = off, read once on the log's first use).
            AALGlobal.GLLogFileTraceLevel = 0;
        }

        /// <summary>
        /// The setting is the enum's number as text: "5" is SQLite (SLTE), and an empty setting
        /// gives NichtDefiniert instead of failing.
        /// </summary>
        [Theory]
        [InlineData("5", AALGlobal.GLEnumDatenbankSystem.SLTE)]
        [InlineData("", AALGlobal.GLEnumDatenbankSystem.NichtDefiniert)]
        public void DatenbankSystem_ausDerKonfiguration_ergibtDasEnum(string pKonfiguration, AALGlobal.GLEnumDatenbankSystem pErwartet)
        {
            // The old value is kept and written back in finally, so a failed assert does not leave
            // the static setting changed for later tests.
            string alt = AALGlobal.GLDatenbankSystem;
            try
            {
                AALGlobal.GLDatenbankSystem = pKonfiguration;
                Assert.Equal(pErwartet, AALGlobal.GLDatenbankSystemEnum);
            }
            finally
            {
                AALGlobal.GLDatenbankSystem = alt;
            }
        }

        [Fact]
        public void DatenbankSystem_dieDateiDatenbankBekommtIhrenOrdner()
        {
            // The system database folder is created for the AALEnumDBSystem cases: SQLite (5) is one.
            Assert.Equal((int)AALGlobal.GLEnumDatenbankSystem.SLTE, (int)AALGlobal.AALEnumDBSystem.AccessMDB);
        }

        /// <summary>
        /// Each pair compares two names of one enum; being equal means a switch case written with
        /// one name also catches a value sent under the other.
        /// </summary>
        [Fact]
        public void AlleFunktionen_dieGesendetenNamenTreffenDenBehandeltenFall()
        {
            // Ribbon (sent) and content view (handled) name the same screen.
            Assert.Equal(AALGlobal.AALAlleFunktionen.LOMitarbeiterstamm, AALGlobal.AALAlleFunktionen.LOMitarbeiterStamm);
            Assert.Equal(AALGlobal.AALAlleFunktionen.LOLohnAuszahlung, AALGlobal.AALAlleFunktionen.LOAuszahlungen);
            Assert.Equal(AALGlobal.AALAlleFunktionen.LOWeitereStammdaten, AALGlobal.AALAlleFunktionen.LOCodeTabellen);
            Assert.Equal(AALGlobal.AALAlleFunktionen.LOElektrnonischeLohnmeldungKonfiguration, AALGlobal.AALAlleFunktionen.LOELMOnlineLohnsummenmeldungAPIMapingEinstellung);
            // A screen closing itself names its own panel.
            Assert.Equal(AALGlobal.AALAlleFunktionen.LOLohnartenstamm, AALGlobal.AALAlleFunktionen.LOHNARTENSTAMMVIEW);
            Assert.Equal(AALGlobal.AALAlleFunktionen.LOReportDesigner, AALGlobal.AALAlleFunktionen.Report);
            // Different screens stay apart.
            Assert.NotEqual(AALGlobal.AALAlleFunktionen.LOQuellensteuerKorrekturen, AALGlobal.AALAlleFunktionen.LOQuellensteuerKorrekturenELM);
        }

        /// <summary>
        /// Round trip of a backup zip with an info entry and a data entry, both under one password.
        /// </summary>
        [Fact]
        public void Zip_mitKennwort_rundlauf_undFalschesKennwortLiefertNichts()
        {
            // A GUID in the file name keeps runs apart; the file is deleted in finally even when
            // an assert fails.
            string zipDatei = Path.Combine(Path.GetTempPath(), "ModelGlobalTests_" + Guid.NewGuid().ToString("N") + ".zip");
            try
            {
                AALStrukError error = AALGlobal.ZipCreateDatenSicherungsDatei(new AALStrukZipFileMitInfoStream
                {
                    ZipDateiName = zipDatei,
                    DateiNameInfoImZip = "Info.xml",
                    FileStreamInfo = new MemoryStream(Encoding.UTF8.GetBytes("<Info><SicherungsArt>10</SicherungsArt></Info>")),
                    DateiNameDatenImZip = "Daten.xml",
                    FileStreamDaten = new MemoryStream(Encoding.UTF8.GetBytes("<Daten>Lohn</Daten>")),
                    Kommentar = "Test",
                    Passwort = "geheim",
                });
                Assert.False(error.Error);

                // With the right password the entry comes back byte for byte as written.
                using (MemoryStream daten = AALGlobal.ZipExtractDateiWithPasswordToStream(zipDatei, "Daten.xml", "geheim"))
                {
                    Assert.NotNull(daten);
                    Assert.Equal("<Daten>Lohn</Daten>", Encoding.UTF8.GetString(daten.ToArray()));
                }
                // A wrong password gives null rather than an exception, and so does an entry name
                // that is not in the zip.
                Assert.Null(AALGlobal.ZipExtractDateiWithPasswordToStream(zipDatei, "Daten.xml", "falsch"));
                Assert.Null(AALGlobal.ZipExtractDateiWithPasswordToStream(zipDatei, "Fehlt.xml", "geheim"));
            }
            finally
            {
                File.Delete(zipDatei);
            }
        }

        [Fact]
        public void Zip_inEinenFehlendenOrdner_meldetDenFehler()
        {
            // The zip path lies under two folders that do not exist.
            string zipDatei = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "fehlt", "x.zip");
            AALStrukError error = AALGlobal.ZipCreateDatenSicherungsDatei(new AALStrukZipFileMitInfoStream
            {
                ZipDateiName = zipDatei,
                DateiNameDatenImZip = "Daten.xml",
                FileStreamDaten = new MemoryStream(new byte[] { 1 }),
                Passwort = "geheim",
            });
            // The failure is reported through the returned struct, with Error set and a message,
            // not by an exception.
            Assert.True(error.Error);
            Assert.False(string.IsNullOrEmpty(error.Message));
        }

        [Fact]
        public void Encryption_rundlauf_undFalscherSchluesselGibtDenTextNichtHeraus()
        {
            // The key is a plain string; the umlauts check that non-ASCII text survives the round
            // trip.
            string cipher = AALEncryption.Encrypt("Kennwort äöü", "17");
            Assert.NotEqual("Kennwort äöü", cipher);
            Assert.Equal("Kennwort äöü", AALEncryption.Decrypt(cipher, "17"));
            // ThrowsAny accepts CryptographicException or any type derived from it, so the exact
            // failure type for the wrong key is left open.
            Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => AALEncryption.Decrypt(cipher, "18"));
        }

        [Fact]
        public void Model_DeepClone_istUnabhaengig_mitNavigationen()
        {
            AMAMOLOUmrechnungsKurs kurs = new AMAMOLOUmrechnungsKurs
            {
                AMAUKISOCode = "EUR",
                Waehrung = new ASYMOWaehrung { ASYWRISOCode = "EUR", ASYWRBezeichnungDE = "Euro" },
            };

            // Clone copies only the top object, so the navigation is shared (checked next);
            // DeepClone copies the navigation as well.
            AMAMOLOUmrechnungsKurs flach = kurs.Clone<AMAMOLOUmrechnungsKurs>();
            AMAMOLOUmrechnungsKurs tief = kurs.DeepClone<AMAMOLOUmrechnungsKurs>();

            Assert.Same(kurs.Waehrung, flach.Waehrung);
            Assert.NotSame(kurs, tief);
            Assert.Equal("EUR", tief.AMAUKISOCode);
            // The navigation (XmlIgnore) is carried as a copy of its own: callers read it.
            Assert.NotSame(kurs.Waehrung, tief.Waehrung);
            Assert.Equal("Euro", tief.Waehrung.ASYWRBezeichnungDE);
            // Changing the deep copy must leave the original's code unchanged.
            tief.AMAUKISOCode = "USD";
            Assert.Equal("EUR", kurs.AMAUKISOCode);
        }

        [Fact]
        public void AktivitaetsCode_dieLesenamenBedeutenNurAnzeigen_dieLizenzBleibtEigenerCode()
        {
            // The reading names are aliases of the permission codes, while an expired licence
            // keeps a number of its own and is never taken for granted access.
            Assert.Equal(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurAnzeigen, AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen);
            Assert.Equal(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NichtBerechtigt, AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff);
            Assert.Equal(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Berechtigt, AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Freigegeben);
            Assert.NotEqual(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Freigegeben, AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.LizenzAbgelaufen);
        }

        [Fact]
        public void ELMVerfahren_dieAnrufeDesDistributorsSindPIV_dieVorschauNicht()
        {
            // The transmitter posts only for PIV: the screens' names for ping, declaration and
            // queries must be PIV, the preview and certificate names must not post.
            foreach (var verfahren in new[] { AOTransStrukELMEinstellungen.AALStrukELMVerfahren.ELM, AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Lohn,
                         AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Jahreslohnmeldungen, AOTransStrukELMEinstellungen.AALStrukELMVerfahren.ELM_5_1,
                         AOTransStrukELMEinstellungen.AALStrukELMVerfahren.AAL_EMV_ELM50, AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Verfahren_51 })
                Assert.Equal(AOTransStrukELMEinstellungen.AALStrukELMVerfahren.PIV, verfahren);
            // EIV and Auswertung are one value, so the preview and certificate procedures share a
            // number that is not PIV.
            Assert.Equal(AOTransStrukELMEinstellungen.AALStrukELMVerfahren.EIV, AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Auswertung);
            // The job head stores the procedure as int; the screens test 1 for the electronic one.
            Assert.Equal(1, (int)AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Lohn);
        }

        /// <summary>
        /// The status numbers are compared with &lt; and &gt;=, so their order matters as much as
        /// their values.
        /// </summary>
        [Fact]
        public void AuszahlungsStatus_dieReihenfolgeDerAbfragen_undVorschussTeiltDieNummern()
        {
            // "> ErstelltVomBenutzer" counts payouts already in an order or paid; recalculation
            // deletes only ErstelltVomComputer; ">= Erledigt_Ausbezahlt" takes deferred advances too.
            Assert.True(AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomComputer < AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer);
            Assert.True(AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Fakturiert > AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomBenutzer);
            // A deferred advance must have a number at least Erledigt_Ausbezahlt, so the ">=
            // Erledigt_Ausbezahlt" query picks it up; waiting for payment and a recorded open
            // advance share one number.
            Assert.True((int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Zurueckgestellt >= (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Erledigt_Ausbezahlt);
            Assert.Equal((int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Wartet_auf_Zahlung, (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Erfasst_Ausstehend);
            // The payroll run writes 10 for a generated wage payout.
            Assert.Equal(10, (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.ErstelltVomComputer);
        }

        [Fact]
        public void Lizenzdatei_rundlaufDurchXmlSerializer_ohneModulBleibtNull()
        {
            // The object covers two licences, one with a ModulLohn and one without, and an offline
            // block with a date.
            var lizenz = new GalneLor.Global.Lizenzierung.V01.AgroLizenzierung
            {
                FingerPrintMaschine = new GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschine
                {
                    value = "FP-1",
                    OfflineModus = new GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineOfflineModus { AnzahlVersucheOffline = 2, StartOfflineModus = new DateTime(2026, 1, 5) },
                    Lizenz = new System.Collections.Generic.List<GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineLizenz>
                    {
                        new() { key = "K1", LizenzTyp = 10, IstLizenzGueltig = false, ValidierungsStatus = "EXPIRED",
                                ModulLohn = new GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineLizenzModul { Auspraegung = "{}" } },
                        new() { key = "K2", LizenzTyp = 20, IstLizenzGueltig = true },
                    },
                },
            };

            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(GalneLor.Global.Lizenzierung.V01.AgroLizenzierung));
            // The stream is rewound before Deserialize; without that the serializer would read
            // from the end and find nothing.
            var stream = new MemoryStream();
            serializer.Serialize(stream, lizenz);
            stream.Position = 0;
            var gelesen = (GalneLor.Global.Lizenzierung.V01.AgroLizenzierung)serializer.Deserialize(stream);

            Assert.Equal("FP-1", gelesen.FingerPrintMaschine.value);
            Assert.Equal(2, gelesen.FingerPrintMaschine.OfflineModus.AnzahlVersucheOffline);
            // The offline start date must come back unchanged, including its day and month.
            Assert.Equal(new DateTime(2026, 1, 5), gelesen.FingerPrintMaschine.OfflineModus.StartOfflineModus);
            Assert.Equal(2, gelesen.FingerPrintMaschine.Lizenz.Count);
            // The validation status is stored as text, the enum member's name, so it compares
            // equal to EXPIRED.ToString().
            Assert.Equal(GalneLor.Global.Lizenzierung.V01.AALLizenzierungsValidierung.EXPIRED.ToString(), gelesen.FingerPrintMaschine.Lizenz[0].ValidierungsStatus);
            Assert.False(gelesen.FingerPrintMaschine.Lizenz[0].IstLizenzGueltig);
            Assert.NotNull(gelesen.FingerPrintMaschine.Lizenz[0].ModulLohn);
            // The Lohn checks pick licences with ModulLohn != null: a licence without it stays without.
            Assert.Null(gelesen.FingerPrintMaschine.Lizenz[1].ModulLohn);
        }
    }
}
