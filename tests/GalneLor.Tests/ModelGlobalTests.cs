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

        [Theory]
        [InlineData("5", AALGlobal.GLEnumDatenbankSystem.SLTE)]
        [InlineData("", AALGlobal.GLEnumDatenbankSystem.NichtDefiniert)]
        public void DatenbankSystem_ausDerKonfiguration_ergibtDasEnum(string pKonfiguration, AALGlobal.GLEnumDatenbankSystem pErwartet)
        {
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

        [Fact]
        public void Zip_mitKennwort_rundlauf_undFalschesKennwortLiefertNichts()
        {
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

                using (MemoryStream daten = AALGlobal.ZipExtractDateiWithPasswordToStream(zipDatei, "Daten.xml", "geheim"))
                {
                    Assert.NotNull(daten);
                    Assert.Equal("<Daten>Lohn</Daten>", Encoding.UTF8.GetString(daten.ToArray()));
                }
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
            string zipDatei = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "fehlt", "x.zip");
            AALStrukError error = AALGlobal.ZipCreateDatenSicherungsDatei(new AALStrukZipFileMitInfoStream
            {
                ZipDateiName = zipDatei,
                DateiNameDatenImZip = "Daten.xml",
                FileStreamDaten = new MemoryStream(new byte[] { 1 }),
                Passwort = "geheim",
            });
            Assert.True(error.Error);
            Assert.False(string.IsNullOrEmpty(error.Message));
        }

        [Fact]
        public void Encryption_rundlauf_undFalscherSchluesselGibtDenTextNichtHeraus()
        {
            string cipher = AALEncryption.Encrypt("Kennwort äöü", "17");
            Assert.NotEqual("Kennwort äöü", cipher);
            Assert.Equal("Kennwort äöü", AALEncryption.Decrypt(cipher, "17"));
            Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => AALEncryption.Decrypt(cipher, "18"));
        }

        [Fact]
        public void Model_DeepClone_istUnabhaengig_undNavigationenBleibenZurueck()
        {
            AMAMOLOUmrechnungsKurs kurs = new AMAMOLOUmrechnungsKurs
            {
                AMAUKISOCode = "EUR",
                Waehrung = new ASYMOWaehrung { ASYWRISOCode = "EUR", ASYWRBezeichnungDE = "Euro" },
            };

            AMAMOLOUmrechnungsKurs flach = kurs.Clone<AMAMOLOUmrechnungsKurs>();
            AMAMOLOUmrechnungsKurs tief = kurs.DeepClone<AMAMOLOUmrechnungsKurs>();

            Assert.Same(kurs.Waehrung, flach.Waehrung);
            Assert.NotSame(kurs, tief);
            Assert.Equal("EUR", tief.AMAUKISOCode);
            // The navigation is XmlIgnore: the deep copy does not carry it.
            Assert.Null(tief.Waehrung);
            tief.AMAUKISOCode = "USD";
            Assert.Equal("EUR", kurs.AMAUKISOCode);
        }

        [Fact]
        public void AktivitaetsCode_dieLesenamenBedeutenNurAnzeigen_dieLizenzBleibtEigenerCode()
        {
            Assert.Equal(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurAnzeigen, AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen);
            Assert.Equal(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NichtBerechtigt, AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff);
            Assert.Equal(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Berechtigt, AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Freigegeben);
            Assert.NotEqual(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Freigegeben, AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.LizenzAbgelaufen);
        }
    }
}
