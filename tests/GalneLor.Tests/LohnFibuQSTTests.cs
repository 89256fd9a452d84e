/*
 * Tests the payroll's Fibu export wizard pages and the QST screens against new SQLite client and
 * application databases in a temporary folder. The constructor points the AALGlobal settings at
 * new database files and creates their schemas. Field initializers save the old values first, and
 * Dispose writes them back. ErstelleBuchungsbeleg and Tarifdatei build the data the tests read
 * back: a voucher with three lines, and a tariff text file for one canton. The windows can't be
 * created here, so each test drives the view models in the order the wizard uses its pages, or
 * makes the calls the dialogs make. The "AALGlobal" collection keeps these tests from running in
 * parallel with other classes in that collection.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Data.Sqlite;
using System.IO.Compression;
using Xunit;

namespace GalneLor.Tests
{
    // Booking voucher / Fibu export and QST screens of GalneLor.Lohn on SQLite
    // client and application DBs. The screens' windows and the wizards' own view models hold WPF
    // types, so the tests drive their pages and the code the windows call.
    [Collection("AALGlobal")]
    public class LohnFibuQSTTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and its own
        /// database files.
        /// </summary>
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorFibuQST_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so these six fields hold the globals
        /// as they were before the constructor overwrote them, and Dispose restores them from here.
        /// </summary>
        private readonly string mAltesSystem = AALGlobal.GLDatenbankSystem;
        private readonly string mAlterCS = AALGlobal.GLDatenbankMandantConnectionString;
        private readonly string mAlteApplikation = AALGlobal.GLDatenbankApplikationConnectionString;
        private readonly string mAltesSystemCS = AALGlobal.GLDatenbankSystemConnectionString;
        private readonly int mAltesJahr = AALGlobal.GLLOKalenderJahr;
        private readonly AMAMOLOMandantLohn mAlterMandantLohn = AALGlobal.GLMandantLohn;

        public LohnFibuQSTTests()
        {
            // The folder must exist before SQLite can create its files in it.
            Directory.CreateDirectory(mOrdner);
            TestSetup.LogOff();
            // The database system is stored as the enum's integer written as a string.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            // All the test data are dated 2024, so the global calendar year must match.
            AALGlobal.GLLOKalenderJahr = 2024;
            // The voucher lines name employees and wage types that these tests do not create.
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Mandant.sqlite"), ForeignKeys = false }.ToString();
            // The application database holds the QST tariffs that the third test reads in and
            // deletes.
            AALGlobal.GLDatenbankApplikationConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Applikation.sqlite") }.ToString();
            // DatabaseCreate builds the schema in the empty file, and the repository is disposed
            // right afterwards.
            using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                lRepository.DatabaseCreate();
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
                lRepository.DatabaseCreate();
        }

        public void Dispose()
        {
            AALGlobal.GLDatenbankSystem = mAltesSystem;
            AALGlobal.GLDatenbankMandantConnectionString = mAlterCS;
            AALGlobal.GLDatenbankApplikationConnectionString = mAlteApplikation;
            AALGlobal.GLDatenbankSystemConnectionString = mAltesSystemCS;
            AALGlobal.GLLOKalenderJahr = mAltesJahr;
            AALGlobal.GLMandantLohn = mAlterMandantLohn;
            // Pooled SQLite connections can keep the database files open, and open files would
            // make the folder delete fail.
            SqliteConnection.ClearAllPools();
            // An IOException during cleanup is swallowed so it can't fail a test that has already
            // passed.
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        /// <summary>
        /// Builds one 2024 voucher line in CHF dated 31 January, typed as an employee payroll line
        /// with the transit account on the credit side. The accounts are passed as strings so a
        /// test can leave one empty.
        /// </summary>
        private static AMAMOLOBuchungsbelegDetail Zeile(int pID, int pMitarbeiter, int pLohnart, string pSoll, string pHaben, decimal pBetrag, string pText) => new AMAMOLOBuchungsbelegDetail
        {
            AMABBDID = pID, AMAMIMitarbeiterID = pMitarbeiter, AMAKJJahr = 2024, AMALALohnartNr = pLohnart, AMALAFibuKontoSoll = pSoll, AMALAFibuKontoHaben = pHaben,
            AMABBDBetrag = pBetrag, AMABBDKWrgISOCode = "CHF", AMABBDBuchungstext = pText, AMABBDBelegdatum = new DateTime(2024, 1, 31),
            AMABBDTyp = (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungArbeitnehmer,
            AMABBDDurchlaufKontoSteuerung = (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumDurchlaufkontoSteuerung.Haben
        };

        /// <summary>A created payroll voucher with the wage of two employees and one AHV line.</summary>
        private AMAMOLOBuchungsbeleg ErstelleBuchungsbeleg(string pDurchlaufkonto = "1091", string pAHVSoll = "1091")
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // The voucher is saved before its lines are added, so that its AMABBBelegID is set
            // when the lines take it over.
            AMAMOLOBuchungsbeleg lBeleg = AMADBLOBuchungsbeleg.Insert(lContext, new AMAMOLOBuchungsbeleg
            {
                AMABBBelegNummer = "B1", AMABBBelegdatum = new DateTime(2024, 1, 31), AMABBFibuDurchlaufkonto = pDurchlaufkonto,
                AMABBBuchungsbelgTyp = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Normal,
                AMABBBelegInhalt = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.NurLohndaten,
                AMABBStatus = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt
            });
            lContext.SaveChanges();
            // The two wage lines share the account pair 5000/1091 and carry 4000 and 3000. The AHV
            // line has pAHVSoll/2270 and 212. Condensed per account pair this gives two bookings:
            // 5000/1091 with 7000, and the AHV line on its own.
            foreach (AMAMOLOBuchungsbelegDetail lZeile in new[] { Zeile(1, 1, 1000, "5000", "1091", 4000m, "Monatslohn"), Zeile(2, 2, 1000, "5000", "1091", 3000m, "Monatslohn"), Zeile(3, 1, 5010, pAHVSoll, "2270", 212m, "AHV") })
            {
                lZeile.AMABBBelegID = lBeleg.AMABBBelegID;
                lContext.Add(lZeile);
            }
            // A second SaveChanges stores the three detail lines under the voucher's ID.
            lContext.SaveChanges();
            return lBeleg;
        }

        // The wizard's pages build the bookings of a created voucher, condensed per account
        // pair, and the Fibu export writes NNNNNN_Buchungen.zip, readable with the password.
        [Fact]
        public void Buchungsbeleg_Verdichtet_FibuZipMitKennwortLesbar()
        {
            AMAMOLOBuchungsbeleg lBeleg = ErstelleBuchungsbeleg();
            UCFibuSchnittstelleGrunddatenViewModel lGrund = new UCFibuSchnittstelleGrunddatenViewModel();
            // For the LohndatenBuchung interface type, the base data page takes over payroll data
            // but not payouts, and it allows Next only after a target folder is set.
            lGrund.InitData(lBeleg, AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung);
            Assert.True(lGrund.LohndatenUebernehmen);
            Assert.False(lGrund.AuszahlungenUebernehmen);
            Assert.False(lGrund.CanNext);
            lGrund.ZielVerzeichnis = mOrdner;
            Assert.True(lGrund.CanNext);

            UCFibuSchnittstelleValidierungViewModel lValidierung = new UCFibuSchnittstelleValidierungViewModel();
            lValidierung.InitData();
            // Every account in the voucher is numeric here, so validation reports no message.
            lValidierung.BuchungenValidieren(lBeleg);
            Assert.Empty(lValidierung.ListValidierungsMeldungen);

            UCFibuSchnittstelleVerdichtungViewModel lVerdichtung = new UCFibuSchnittstelleVerdichtungViewModel();
            lVerdichtung.InitData();
            // The page starts without condensing. Switching to per-Fibu-account condensing makes
            // BuchungstextFibuKonto the text of each condensed booking.
            Assert.True(lVerdichtung.IsCheckedVerdichtungKeine);
            lVerdichtung.IsCheckedVerdichtungKeine = false;
            lVerdichtung.IsCheckedVerdichtungFibuKonto = true;
            lVerdichtung.BuchungstextFibuKonto = "Lohn Januar";

            UCFibuSchnittstelleBuchungenViewModel lBuchungen = new UCFibuSchnittstelleBuchungenViewModel();
            // BuchungenErstellen combines the voucher lines with the choices made on the base data
            // and condensing pages.
            lBuchungen.BuchungenErstellen(lBeleg, lGrund, lVerdichtung);
            // Two bookings: 4000 + 3000 = 7000 on 5000/1091, plus the unchanged AHV line. No
            // payout bookings are built because payouts were not selected.
            Assert.Equal(2, lBuchungen.ListBuchungenLohndaten.Count);
            AOLOStrukturen.AALStructGalneLorFibuSchnittstelleBuchungen lLohn = Assert.Single(lBuchungen.ListBuchungenLohndaten, b => b.KontoSoll == "5000");
            Assert.Equal(7000m, lLohn.Betrag);
            Assert.Equal("Lohn Januar", lLohn.Buchungstext);
            Assert.Empty(lBuchungen.ListBuchungenAuszahlungen);

            // The export reads the client's Fibu link type from GLMandantLohn. Dispose puts the
            // old value back.
            AALGlobal.GLMandantLohn = new AMAMOLOMandantLohn { AMAMLFibuVerknuepfung = (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungMitGalneLorFinanz };
            AALStrukError lError = GalneLor.Lohn.AOLOTools.CreateLohnToFibuBuchung(new AOLOStrukturen.AALStructGalneLorFibuSchnittstelleDateiErstellenIN
            {
                Buchnungsbeleg = lBeleg, ZielVerzeichnis = mOrdner, Sammelbuchung = true,
                SchnittstellenTyp = AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung,
                ListFibuBuchungenLohndaten = lBuchungen.ListBuchungenLohndaten.ToList(),
                ListFibuBuchungenAuszahlungen = lBuchungen.ListBuchungenAuszahlungen.ToList()
            });
            // The error message becomes the failure text if the export reports an error.
            Assert.False(lError.Error, lError.Message);

            // The archive lands in the GLFibuSchnittstelleUnterVerzeichnisLohnToFibu subfolder of
            // the target folder. 000001 is the number expected for the first export.
            string lZip = mOrdner + "\\" + AALGlobal.GLFibuSchnittstelleUnterVerzeichnisLohnToFibu + "\\" + "000001_Buchungen.zip";
            Assert.True(File.Exists(lZip));
            // A wrong password returns null rather than a stream, which shows the entry really is
            // protected.
            Assert.Null(AALGlobal.ZipExtractDateiWithPasswordToStream(lZip, "Lohn.xml", "falsch"));
            using MemoryStream lXml = AALGlobal.ZipExtractDateiWithPasswordToStream(lZip, "Lohn.xml", "<FIBU_ZIP_PASSWORD>");
            Assert.NotNull(lXml);
            // The XML must carry the condensed text, the summed amount of 7000 and the voucher
            // number B1.
            string lText = new StreamReader(lXml).ReadToEnd();
            Assert.Contains("Lohn Januar", lText);
            Assert.Contains("7000", lText);
            Assert.Contains("B1", lText);
        }

        // Per employee and wage type, each employee's line stays apart with its name in the
        // text; a voucher line without a numeric account stops the wizard at the validation page.
        [Fact]
        public void Buchungsbeleg_ProMitarbeiter_UndUngueltigesKonto()
        {
            // The two employees are saved one after another. The test expects them to get IDs 1
            // and 2, the IDs that the 4000 and 3000 voucher lines name.
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 1, AMAMIName = "Muster", AMAMIVorname = "Anna" });
                lContext.SaveChanges();
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 2, AMAMIName = "Rossi", AMAMIVorname = "Marco" });
                lContext.SaveChanges();
            }
            // The empty AHV debit account is the one line that validation must reject.
            AMAMOLOBuchungsbeleg lBeleg = ErstelleBuchungsbeleg(pAHVSoll: "");
            UCFibuSchnittstelleGrunddatenViewModel lGrund = new UCFibuSchnittstelleGrunddatenViewModel();
            lGrund.InitData(lBeleg, AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung);
            UCFibuSchnittstelleVerdichtungViewModel lVerdichtung = new UCFibuSchnittstelleVerdichtungViewModel();
            lVerdichtung.InitData();
            lVerdichtung.IsCheckedVerdichtungKeine = false;
            lVerdichtung.IsCheckedVerdichtungMitarbeiterLohnart = true;
            // The text type is picked from the page's own list by its enum ID, which yields "Name
            // Vorname - Lohnart" texts.
            lVerdichtung.BuchngstextLohndatenMitarbeiterLohnartSelectedItem = lVerdichtung.ListBuchungstextLohndatenMitarbeiterLohnart.Single(s => s.ID == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuBuchungstextTypLohndatenMitarbeiterLohnart.NameVornameLohnart);

            UCFibuSchnittstelleBuchungenViewModel lBuchungen = new UCFibuSchnittstelleBuchungenViewModel();
            lBuchungen.BuchungenErstellen(lBeleg, lGrund, lVerdichtung);
            // Per employee and wage type nothing merges: employee 1's wage, employee 2's wage and
            // employee 1's AHV line give three bookings. They are built even with the empty
            // account, because only the validation page checks accounts.
            Assert.Equal(3, lBuchungen.ListBuchungenLohndaten.Count);
            Assert.Contains(lBuchungen.ListBuchungenLohndaten, b => b.Buchungstext == "Rossi Marco - Monatslohn" && b.Betrag == 3000m);

            UCFibuSchnittstelleValidierungViewModel lValidierung = new UCFibuSchnittstelleValidierungViewModel();
            lValidierung.InitData();
            lValidierung.BuchungenValidieren(lBeleg);
            // Exactly one message, for the one empty account, and the wizard can't move on.
            Assert.Single(lValidierung.ListValidierungsMeldungen);
            Assert.False(lValidierung.CanNext);
        }

        /// <summary>
        /// Writes a fixed-width tariff text file with a header line, two tariff lines from the
        /// local Zeile and a closing line. Its name must match the zip entry name used by the test.
        /// </summary>
        private string Tarifdatei()
        {
            // PadRight(10) keeps every later field at a fixed column whatever the length of the
            // code. The two rows differ only in pAb, pSchritt and pProzent.
            static string Zeile(string pCode, string pAb, string pSchritt, string pProzent) =>
                "0601BE" + pCode.PadRight(10) + "20240101" + pAb + pSchritt + " " + "00" + "000000000" + pProzent + "   ";
            string lDatei = Path.Combine(mOrdner, "tar24be.txt");
            File.WriteAllLines(lDatei, new[]
            {
                "00BEKantonale Steuerverwaltung Bern               20231201",
                Zeile("A0N", "000000000", "000100000", "00000"),
                Zeile("A0N", "000100000", "000010000", "01100"),
                "99" + 2.ToString("00000000"),
            });
            return lDatei;
        }

        // The canton's QST settings (with the church tax rate the payroll deducts) are saved
        // through the detail page (QST-ID required), the ESTV tariff zip is read the way the
        // read-in dialog does it (unzip, then read into the application DB), and the delete
        // dialog's step removes the canton's tariffs of the year.
        [Fact]
        public void QSTKanton_TarifeEinlesenUndLoeschen()
        {
            // The page reports a save through the default messenger. The lambda keeps the last
            // message, and lEmpfaenger stays referenced until UnregisterAll, so the weak
            // registration can't be collected early.
            object lEmpfaenger = new object();
            SetOrAddInListUCQuellensteuerKantoneViewModelMessage lNachricht = null;
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCQuellensteuerKantoneViewModelMessage>(lEmpfaenger, (r, m) => lNachricht = m);
            // With no starting record the page saves a new entry, so the test expects AddInList.
            UCQuellensteuerKantoneDetailViewModel lDetail = new UCQuellensteuerKantoneDetailViewModel { StartMandantQST = null };
            lDetail.KantonCD = "BE";
            // A canton alone is not enough: saving needs the QST-ID as well.
            Assert.False(lDetail.SpeichernCanExecute());
            lDetail.QSTID = "BE-42";
            lDetail.KirchensteuerSatz = 1.5;
            lDetail.SpeichernExecute();
            // Unregistering right after the save keeps this handler out of the shared default
            // messenger for later tests.
            WeakReferenceMessenger.Default.UnregisterAll(lEmpfaenger);
            Assert.Equal(MessageEnumListAction.AddInList, lNachricht?.ListAction);

            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            using (AOMandantLohnContextCore lKalender = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                lKalender.Add(new AMAMOLOKalenderjahr { AMAKJJahr = 2024, AMAKJBezeichnung = "2024" });
                lKalender.SaveChanges();
            }
            // Single fails on no row and on duplicates, so exactly one BE row for 2024 must exist.
            AMAMOLOMandantQST lQST = lContext.Set<AMAMOLOMandantQST>().Single(q => q.AMAKJJahr == 2024 && q.AMAMQQSTKantonCD == "BE");
            Assert.Equal("BE-42", lQST.AMAMQQSTID);
            Assert.Equal(1.5, lQST.AMAMIQSTKirchensteuerSatz);

            // The delete dialog lists the cantons with tariffs by their system DB entry.
            AALGlobal.GLDatenbankSystemConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "System.sqlite") }.ToString();
            using (AOSystemRepositoryCore lRepository = new AOSystemRepositoryCore(AALGlobal.GLDatenbankSystemConnectionString))
                lRepository.DatabaseCreate();
            using (AOSystemContextCore lSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
            {
                ASYDBKantone.Insert(lSystem, new ASYMOKantone { ASYKAKantonCode = "BE", ASYKABezeichnungDE = "Bern" });
                lSystem.SaveChanges();
            }

            string lZip = Path.Combine(mOrdner, "tar24be.zip");
            // The tariff file is packed as the single entry of a zip, the form the read-in dialog
            // unpacks.
            using (ZipArchive lArchiv = ZipFile.Open(lZip, ZipArchiveMode.Create))
                lArchiv.CreateEntryFromFile(Tarifdatei(), "tar24be.txt");
            string lEntpackt = Path.Combine(mOrdner, "entpackt");
            // For these helpers, an empty Message means success.
            AALStrukTestListQSTTarife lResult = AOUTools.ExtractZipToDirectory(lZip, lEntpackt);
            Assert.True(string.IsNullOrEmpty(lResult.Message), lResult.Message);
            // The parsed tariff lines come back in lResult.ReturnList, and DoBulkCopy writes them
            // to the application database.
            lResult = AOUTools.QuellensteuerTarifeEinlesen(lContext, Path.Combine(lEntpackt, "tar24be.txt"), 2024);
            Assert.True(string.IsNullOrEmpty(lResult.Message), lResult.Message);
            AAPDBQuellensteuerTarife.DoBulkCopy(true, lResult.ReturnList);

            using AOApplikationContextCore lApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
            // SelectGroupBy returns one row per canton that has tariffs in the year, so BE must be
            // the only one.
            Assert.Equal("BE", Assert.Single(AAPDBQuellensteuerTarife.SelectGroupBy(lApplikation, 2024)).ASYKAKantonCode);
            Assert.True(AAPDBQuellensteuerTarife.CheckExist(2024, "BE"));

            // After deleting, both CheckExist and SelectGroupBy must show no BE tariffs for 2024.
            AAPDBQuellensteuerTarife.LoeschenExecute(lApplikation, 2024, "BE");
            Assert.False(AAPDBQuellensteuerTarife.CheckExist(2024, "BE"));
            Assert.Empty(AAPDBQuellensteuerTarife.SelectGroupBy(lApplikation, 2024));
        }

        // The correction wizard's first page refuses a period without choice and a month for
        // which the employee already has a QST correction (one correction per month and employee).
        [Fact]
        public void QSTKorrektur_ErsteSeite_LehntDoppelteKorrekturAb()
        {
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // An existing correction for employee 7 in period 3, the March period below.
                lContext.Add(new AMAMOLOQSTKorrektur { AMAQKKorrekturID = 1, AMAMIMitarbeiterID = 7, AMAQKKorrekturJahr = 2024, AMAQKKorrekturPeriodeID = 3 });
                lContext.SaveChanges();
            }
            AMAMOLOMitarbeiter lMitarbeiter = new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 7, AMAMIName = "Muster" };
            // The page is given the two periods directly. Its selection holds JahrMonatID values
            // such as 202402.
            UCQSTKorrekturGrunddaten01ViewModel lSeite = new UCQSTKorrekturGrunddaten01ViewModel
            {
                ListAbrechnungsPeriode = new List<AMAMOLOAbrechnungsPeriode>
                {
                    new AMAMOLOAbrechnungsPeriode { AMAKJJahr = 2024, AMAAPPeriodeID = 2, JahrMonatID = 202402, Displaytext = "Februar 2024" },
                    new AMAMOLOAbrechnungsPeriode { AMAKJJahr = 2024, AMAAPPeriodeID = 3, JahrMonatID = 202403, Displaytext = "März 2024" },
                }
            };
            // With no period selected, validation reports an error and Next stays disabled.
            lSeite.SelectedMitarbeiter = lMitarbeiter;
            Assert.True(lSeite.ValidateSelectedAbrechungsperiode(lMitarbeiter).Error);
            Assert.False(lSeite.CanNext);

            // February has no correction, so selecting it together with a report type enables
            // Next.
            lSeite.ListSelectedAbrechnungsPeriode = new List<object> { 202402 };
            lSeite.QSTKorrekturMeldungsTypSelectedItem = lSeite.ListQSTKorrekturMeldungsTyp[0];
            Assert.True(lSeite.CanNext);
            Assert.False(lSeite.ValidateSelectedAbrechungsperiode(lMitarbeiter).Error);

            // Adding March, which is already corrected, fails, and the message begins with that
            // period's display text.
            lSeite.ListSelectedAbrechnungsPeriode = new List<object> { 202402, 202403 };
            AALStrukError lFehler = lSeite.ValidateSelectedAbrechungsperiode(lMitarbeiter);
            Assert.True(lFehler.Error);
            Assert.StartsWith("März 2024", lFehler.Message);
        }
    }
}
