/*
 * Tests for the payroll code's employee, withholding-tax (QST), payout and wage-type persistence,
 * run against a fresh SQLite client database for each test. The constructor creates a temporary
 * folder and database. It points the global database system, client connection string and calendar
 * year in AALGlobal at them and seeds the 2024 calendar year. Dispose restores those globals and
 * deletes the folder. Most tests first call NeuenMitarbeiterSpeichern to store an employee the way
 * a new-employee save does. They then change the rows, read them back, or pass them to view models
 * and payroll routines, with each step in its own context so that reads see stored rows. Global
 * lists changed inside a test are put back in finally blocks, and the shared "AALGlobal"
 * collection keeps its tests from running in parallel.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Data.Sqlite;
using Xunit;
using AOLOLohndatenErstellen = GalneLor.Lohn.AOLOLohndatenErstellen;
using AOLOTools = GalneLor.Lohn.AOLOTools;
using UCMitarbeiterAuszahlungDetailViewModel = GalneLor.Lohn.UCMitarbeiterAuszahlungDetailViewModel;
using UCMitarbeiterQSTPartnerAngabenViewModel = GalneLor.Lohn.UCMitarbeiterQSTPartnerAngabenViewModel;
using UCMitarbeiterQSTErfassungsGrundViewModel = GalneLor.Lohn.UCMitarbeiterQSTErfassungsGrundViewModel;
using AOLOViewgenV5 = GalneLor.Lohn.ELM.V5_1.AOLOViewgen;
using WIMitarbeiterQSTErstellenViewModel = GalneLor.Lohn.WIMitarbeiterQSTErstellenViewModel;

namespace GalneLor.Tests
{
    // Employee and wage type screens. Their view models hold WPF types
    // (Window, Visibility) and cannot load on Linux, so these tests run the calls their save and
    // delete paths make, in the same order, on a SQLite client DB.
    [Collection("AALGlobal")]
    public class LohnMitarbeiterTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own GUID-named folder
        /// ("N" gives 32 hex digits without hyphens) and its databases never collide with another
        /// test's.
        /// </summary>
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorLohnMA_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so these capture the real globals
        /// before the constructor overwrites them; Dispose writes them back.
        /// </summary>
        private readonly string mAltesSystem = AALGlobal.GLDatenbankSystem;
        private readonly string mAlterCS = AALGlobal.GLDatenbankMandantConnectionString;
        private readonly int mAltesJahr = AALGlobal.GLLOKalenderJahr;

        public LohnMitarbeiterTests()
        {
            // The folder must exist before SQLite can create Mandant.sqlite inside it.
            Directory.CreateDirectory(mOrdner);
            TestSetup.LogOff();
            // The global holds the enum's integer value as a string, not its name.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Mandant.sqlite") }.ToString();
            // Every date and year the tests use is in 2024, so the global year must match for the
            // wage-year and record lookups.
            AALGlobal.GLLOKalenderJahr = 2024;
            using AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Builds the schema in the empty file; the context opened next needs the tables to
            // exist.
            lRepository.DatabaseCreate();
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Seeds the 2024 calendar year row that later inserts for 2024 are made under.
            new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOKalenderjahr { AMAKJJahr = 2024, AMAKJBezeichnung = "2024" });
            // The repository insert is only staged; nothing reaches the file until SaveChanges.
            lContext.SaveChanges();
        }

        public void Dispose()
        {
            // Restores the globals saved in the field initializers so later tests in the
            // collection see the original settings.
            AALGlobal.GLDatenbankSystem = mAltesSystem;
            AALGlobal.GLDatenbankMandantConnectionString = mAlterCS;
            AALGlobal.GLLOKalenderJahr = mAltesJahr;
            // Microsoft.Data.Sqlite pools connections and keeps the database file open, so the
            // pools are cleared before the folder is deleted.
            SqliteConnection.ClearAllPools();
            // A file that is still locked only leaves the folder behind; only IOException is
            // swallowed, so any other exception still fails the test.
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        // The employee dialog's save path for a new employee (WIMitarbeiterDetailNeuViewModel.Speichern):
        // employee, wage year, entries/exits with the last exit, children, one SaveChanges.
        private static AMAMOLOMitarbeiter NeuenMitarbeiterSpeichern(AMAMOLOMitarbeiterEinAustritt pEintritt, AMAMOLOMitarbeiterKind pKind, AMAMOLOMitarbeiter pMitarbeiter = null)
        {
            // An employee passed in by the caller is saved as given; otherwise personnel number 7
            // with a name is used, since a nameless employee is not written.
            AMAMOLOMitarbeiter lMitarbeiter = pMitarbeiter ?? new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 7, AMAMIName = "Muster", AMAMIVorname = "Anna" };
            List<AMAMOLOMitarbeiterEinAustritt> lEinAustritte = new() { pEintritt };
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);

            // The next lines read AMAMIMitarbeiterID before any SaveChanges, so this call must
            // already give the employee its ID.
            AMADBLOMitarbeiter.InsertOderUpdate(lContext, lMitarbeiter, true);
            // Adds one wage-year row for the global calendar year (2024 here), keyed to the new
            // employee.
            AMADBLOMitarbeiterLohnjahr.InsertFuerAlleLohnjahre(lContext, new AMAMOLOMitarbeiterLohnjahr { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMAMIMitarbeiterID = lMitarbeiter.AMAMIMitarbeiterID });

            // Entry ID 1 is fixed here; the payslip rows in later tests refer to the entry by that
            // number.
            pEintritt.AMAMIMitarbeiterID = lMitarbeiter.AMAMIMitarbeiterID;
            pEintritt.AMAAEEinAustrittID = 1;
            AMADBLOMitarbeiterEinAustritt.InsertList(lContext, lEinAustritte, true);
            // The last exit is derived from the one entry just stored; it has no exit date yet.
            AOLOTools.SetMitarbeiterLetzterAustritt(lContext, lMitarbeiter.AMAMIMitarbeiterID, lEinAustritte);

            pKind.AMAMIMitarbeiterID = lMitarbeiter.AMAMIMitarbeiterID;
            // The child is linked to the new employee's ID before it is inserted.
            AMADBLOMitarbeiterKind.InsertList(lContext, new List<AMAMOLOMitarbeiterKind> { pKind }, true);

            // One SaveChanges commits the employee, wage year, entry and child together, as the
            // dialog does.
            lContext.SaveChanges();
            return lMitarbeiter;
        }

        // An employee created with a child and an entry date, then changed as the dialog
        // changes it: the entry dialog writes the exit, the last exit is derived from the list and
        // reported to the dialog, and the dialog's save writes the employee with it.
        [Fact]
        public void Mitarbeiter_NeuMitKindUndEintritt_DannGeaendert()
        {
            // Stores employee 7 with an entry on 2024-01-01 and no exit, plus one child.
            AMAMOLOMitarbeiter lMitarbeiter = NeuenMitarbeiterSpeichern(
                new AMAMOLOMitarbeiterEinAustritt { AMAAEDatumEintritt = new DateTime(2024, 1, 1) },
                new AMAMOLOMitarbeiterKind { AMAMKName = "Muster", AMAMKVorname = "Lea", AMAMKGeburtsdatum = new DateTime(2015, 5, 1) });

            // A sentinel of 1900-01-01 stays in place if no message arrives, so the assertion
            // below fails instead of matching a null.
            DateTime? lGemeldet = new DateTime(1900, 1, 1);
            // A plain object serves as the recipient key; the messenger holds it weakly, and the
            // local variable keeps it alive until it is unregistered.
            object lEmpfaenger = new object();
            // The handler stores whatever last exit the message reports, so the test sees what the
            // dialog would receive.
            WeakReferenceMessenger.Default.Register<OnChangedLOMitarbeiterLetzterAustrittToolsMessage>(lEmpfaenger, (r, m) => lGemeldet = m.LetzterAustritt);
            try
            {
                // Entry dialog of an existing employee: the changed entry is written, then the
                // last exit is derived with its context.
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // Assert.Single also proves the new-employee save wrote exactly one entry.
                    AMAMOLOMitarbeiterEinAustritt lEintritt = Assert.Single(AMADBLOMitarbeiterEinAustritt.SelectAll(lContext, lMitarbeiter));
                    lEintritt.AMAAEDatumAustritt = new DateTime(2024, 6, 30);
                    lEintritt.Mitarbeiter = null;
                    // The false flag takes the update path for the entry that is already stored.
                    AMADBLOMitarbeiterEinAustritt.InsertOderUpdate(lContext, lEintritt, false);
                    lContext.SaveChanges();
                    // This runs after SaveChanges and gets the entry with its exit date of
                    // 2024-06-30, which it should report through the messenger.
                    AOLOTools.SetMitarbeiterLetzterAustritt(lContext, lEintritt.AMAMIMitarbeiterID, new List<AMAMOLOMitarbeiterEinAustritt> { lEintritt });
                }
            }
            finally
            {
                // Default is a static messenger, so the handler is removed in finally; otherwise
                // later messages in other tests would still write to this test's local.
                WeakReferenceMessenger.Default.UnregisterAll(lEmpfaenger);
            }
            // The exit date set on the entry comes back as the derived last exit.
            Assert.Equal(new DateTime(2024, 6, 30), lGemeldet);

            // The dialog's save of an existing employee (it took the reported last exit).
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Reads the employee again in a new context, as the dialog loads an existing
                // employee.
                AMAMOLOMitarbeiter lGelesen = AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = lMitarbeiter.AMAMIMitarbeiterID });
                lGelesen.AMAMIName = "Muster-Meier";
                // The reported last exit is copied onto the employee, as the dialog does before
                // saving.
                lGelesen.AMAMILetzterAustritt = lGemeldet;
                AMADBLOMitarbeiter.InsertOderUpdate(lContext, lGelesen, false);
                // The existing 2024 wage-year row is updated, not inserted a second time.
                AMADBLOMitarbeiterLohnjahr.Update(lContext, new AMAMOLOMitarbeiterLohnjahr { AMAKJJahr = 2024, AMAMIMitarbeiterID = lGelesen.AMAMIMitarbeiterID });
                lContext.SaveChanges();
            }

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Reads the stored state in a separate context after both saves.
            AMAMOLOMitarbeiter lNeu = AMADBLOMitarbeiter.SelectOne(lPruef, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = lMitarbeiter.AMAMIMitarbeiterID });
            Assert.Equal("Muster-Meier", lNeu.AMAMIName);
            Assert.Equal(new DateTime(2024, 6, 30), lNeu.AMAMILetzterAustritt);
            // The child written at creation is still the only one after the employee was updated.
            Assert.Equal("Lea", Assert.Single(new AOMandantRepositoryCore(lPruef).Select<AMAMOLOMitarbeiterKind>(k => k.AMAMIMitarbeiterID == lNeu.AMAMIMitarbeiterID)).AMAMKVorname);
            // The entry keeps its entry date and the exit added later, and it is still the only
            // entry.
            AMAMOLOMitarbeiterEinAustritt lGespeichert = Assert.Single(AMADBLOMitarbeiterEinAustritt.SelectAll(lPruef, lNeu));
            Assert.Equal(new DateTime(2024, 1, 1), lGespeichert.AMAAEDatumEintritt);
            Assert.Equal(new DateTime(2024, 6, 30), lGespeichert.AMAAEDatumAustritt);
            // The wage-year row for 2024 survived the update.
            Assert.NotEmpty(AMADBLOMitarbeiterLohnjahr.SelectEinLohnjahr(lPruef, lNeu.AMAMIMitarbeiterID, 2024));
        }

        // A Swiss address in a town of the shipped postcode list (3818 Grindelwald, commune 576): the system DB
        // seeded as the start seeds it, the dialog's postcode list from the start's lists, the chosen entry's commune
        // (its postcode lies in one commune) and the save, which takes postcode and town from the entry. A postcode
        // of several communes (6900) lets the user choose among them.
        [Fact]
        public void Mitarbeiter_SchweizerAdresse_MitGemeindeNrGespeichert()
        {
            (string, string, System.Collections.ObjectModel.ObservableCollection<ASYMOPlz>, List<ASYMOStrukGemeinde>) lAlt = (AALGlobal.GLDatenbankVerzeichnis, AALGlobal.GLDatenbankSystemConnectionString, AALGlobal.GLListPlz, AALGlobal.GLListGemeinden);
            // The four globals saved above are changed inside try so that finally always puts them
            // back.
            try
            {
                // The system database is created in the test folder, so Dispose removes it too.
                AALGlobal.GLDatenbankVerzeichnis = mOrdner;
                // Builds the system connection string from the system database name; the new
                // folder is the directory used.
                AALGlobal.GLDatenbankSystemConnectionString = AOUTools.GetConnectionString(AOUTools.DatenbankNameSystem, 0);
                // Creates or upgrades the system database and its lists; a Flag of true fails the
                // test.
                Assert.NotEqual(true, AALVersion.CreateOrUpgradDBSystem().Flag);

                // Passing null as the context lets the call use the global list or the database;
                // the result is the list the dialog offers.
                System.Collections.ObjectModel.ObservableCollection<ASYMOPlz> lListPlz = ASYDBPlz.SelectAllFromListOrDB(null);
                // Exactly one entry must show this display text, so the address has one
                // unambiguous source.
                ASYMOPlz lPlz = Assert.Single(lListPlz, p => p.DisplayText == "3818 - Grindelwald");
                // That postcode maps to a single commune, so no commune choice is needed.
                Assert.Single(ASYDBUmwandlungPlzGemeinde.SelectAlleAnhandPlz(null, lPlz));
                // Comparing the sequence checks both which three commune numbers 6900 maps to and
                // their order.
                Assert.Equal(new[] { 5192, 5196, 5210 }, ASYDBUmwandlungPlzGemeinde.SelectAlleAnhandPlz(null, lListPlz.First(p => p.ASYPZPlz == 6900)).Select(g => g.GemeindeNr));

                // Personnel number 9 with a CH address taken from the entry: the postcode is
                // stored as the string of the entry's integer, and canton and commune come from
                // the entry's commune.
                AMAMOLOMitarbeiter lMitarbeiter = NeuenMitarbeiterSpeichern(
                    new AMAMOLOMitarbeiterEinAustritt { AMAAEDatumEintritt = new DateTime(2024, 1, 1) },
                    new AMAMOLOMitarbeiterKind { AMAMKName = "Muster", AMAMKVorname = "Lea", AMAMKGeburtsdatum = new DateTime(2015, 5, 1) },
                    new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 9, AMAMIName = "Muster", AMAMIVorname = "Anna", AMAMILandCD = "CH", AMAMIOrdnungsNrPlz = lPlz.ASYPZONrp, AMAMIPlz = lPlz.ASYPZPlz.ToString(), AMAMIOrt = lPlz.ASYPZOrt27, AMAMIWohnkantonCD = lPlz.Gemeinde.KantonCD, AMAMIGemeindeNr = lPlz.Gemeinde.GemeindeNr });

                using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                AMAMOLOMitarbeiter lGelesen = AMADBLOMitarbeiter.SelectOne(lPruef, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = lMitarbeiter.AMAMIMitarbeiterID });
                // The stored row keeps postcode, town, canton and commune exactly as taken from
                // the entry.
                Assert.Equal(("3818", "Grindelwald", "BE", (int?)576), (lGelesen.AMAMIPlz, lGelesen.AMAMIOrt, lGelesen.AMAMIWohnkantonCD, lGelesen.AMAMIGemeindeNr));
            }
            finally
            {
                (AALGlobal.GLDatenbankVerzeichnis, AALGlobal.GLDatenbankSystemConnectionString, AALGlobal.GLListPlz, AALGlobal.GLListGemeinden) = lAlt;
            }
        }

        // The employee dialog's save needs a name; without one no employee row is written
        // and the dependent rows are not saved either.
        [Fact]
        public void Mitarbeiter_OhneName_WirdNichtGespeichert()
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Personnel number 8 with an empty name; only the name is missing.
            AMAMOLOMitarbeiter lMitarbeiter = new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 8, AMAMIName = string.Empty, AMAMIVorname = "Ohne" };
            AMADBLOMitarbeiter.InsertOderUpdate(lContext, lMitarbeiter, true);
            lContext.SaveChanges();
            // The employee keeps ID 0, so it was never inserted.
            Assert.Equal(0, lMitarbeiter.AMAMIMitarbeiterID);
            // The predicate matches every row, so this shows the table is empty, not just that
            // this employee is missing.
            Assert.Empty(new AOMandantRepositoryCore(lContext).Select<AMAMOLOMitarbeiter>(m => true));
        }

        // The QST wizard of an employee already stored writes its record itself (the
        // employee dialog stores records only with a new employee): a new record gets the
        // employee's next ID, a changed one is updated in place.
        [Fact]
        public void MitarbeiterQST_BestehenderMitarbeiter_WirdVomAssistentenGespeichert()
        {
            // The employee is stored first, so the wizard runs in the existing-employee mode that
            // saves its own record.
            AMAMOLOMitarbeiter lMitarbeiter = NeuenMitarbeiterSpeichern(
                new AMAMOLOMitarbeiterEinAustritt { AMAAEDatumEintritt = new DateTime(2024, 1, 1) },
                new AMAMOLOMitarbeiterKind { AMAMKName = "Muster", AMAMKVorname = "Lea", AMAMKGeburtsdatum = new DateTime(2015, 5, 1) });
            // StartMitarbeiterNeuModus false selects the path where the wizard writes the record
            // itself.
            WIMitarbeiterQSTErstellenViewModel lAssistent = new WIMitarbeiterQSTErstellenViewModel
            {
                StartMitarbeiter = lMitarbeiter,
                StartMitarbeiterNeuModus = false,
                MVearbeitungsModus = WIMitarbeiterQSTErstellenViewModel.EnumVerarbeitungsModus.Neu,
                MMitarbeiterQST = new AMAMOLOMitarbeiterQST { AMAMQJJahr = 2024, AMAMQPeriodeID = 1, AMAMQSTCode = "A0N", AMAMQSTKantonCD = "ZH" },
            };

            // In Neu mode the save inserts the record and assigns its ID.
            lAssistent.MitarbeiterQSTSpeichern();
            // It is the employee's first record, so its next ID is 1.
            Assert.Equal(1, lAssistent.MMitarbeiterQST.AMAMQQSTID);

            // In Aendern mode the same record is saved again with a new code.
            lAssistent.MVearbeitungsModus = WIMitarbeiterQSTErstellenViewModel.EnumVerarbeitungsModus.Aendern;
            lAssistent.MMitarbeiterQST.AMAMQSTCode = "B1N";
            lAssistent.MitarbeiterQSTSpeichern();

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Assert.Single shows the second save updated the row instead of adding one.
            AMAMOLOMitarbeiterQST lGespeichert = Assert.Single(AMADBLOMitarbeiterQST.SelectAll(lPruef, lMitarbeiter));
            // The ID stays 1, the code is the changed one and the canton is unchanged.
            Assert.Equal((1, "B1N", "ZH"), (lGespeichert.AMAMQQSTID, lGespeichert.AMAMQSTCode, lGespeichert.AMAMQSTKantonCD));
        }

        // The QST wizard's partner page takes the partner's particulars and address (a postcode
        // picked from the list gives postcode and place); the wizard stores them with the record (its
        // save of the partner page and of the record; the other pages hold WPF types), shows them again
        // when it edits the record, and the ELM QST declaration of a payslip with that record sends
        // them. There is no system DB here: the child has no home canton to look up and the payslip's
        // municipality is in the program's list.
        [Fact]
        public void MitarbeiterQST_PartnerAusAssistent_GespeichertUndInELMDeklaration()
        {
            // The child has no home canton, so the declaration does not need a system database to
            // look one up.
            AMAMOLOMitarbeiter lMitarbeiter = NeuenMitarbeiterSpeichern(
                new AMAMOLOMitarbeiterEinAustritt { AMAAEDatumEintritt = new DateTime(2024, 1, 1) },
                new AMAMOLOMitarbeiterKind { AMAMKName = "Muster", AMAMKVorname = "Lea", AMAMKGeburtsdatum = new DateTime(2015, 5, 1), AMAMKWohnkantonCD = null });
            // A new record with commune 261; the same commune number is put into the global
            // commune list below so the declaration can resolve it.
            WIMitarbeiterQSTErstellenViewModel lAssistent = new WIMitarbeiterQSTErstellenViewModel
            {
                StartMitarbeiter = lMitarbeiter,
                MVearbeitungsModus = WIMitarbeiterQSTErstellenViewModel.EnumVerarbeitungsModus.Neu,
                MMitarbeiterQST = new AMAMOLOMitarbeiterQST { AMAMQJJahr = 2024, AMAMQPeriodeID = 1, AMAMQSTAbrechnungsverfahren = 1, AMAMQSTCode = "C0N", AMAMQSTKantonCD = "ZH", AMAMQSTGemeindeNr = 261, AMAMQSTZivilstand = 3 },
            };
            // The partner page reads and writes through its parent wizard's record.
            UCMitarbeiterQSTPartnerAngabenViewModel lPartner = new UCMitarbeiterQSTPartnerAngabenViewModel { ParentViewModel = lAssistent };
            // Loading fills the page from the wizard's record, which has no partner data yet.
            lPartner.LoadedCommand.Execute(null);
            lPartner.PartnerName = "Muster";
            lPartner.PartnerVorname = "Eva";
            lPartner.PartnerGeburtsdatum = new DateTime(1986, 3, 4);
            lPartner.PartnerSozialversicherungsNr = "756.9876.5432.10";
            // False means the partner has her own address, so street and postcode are kept.
            lPartner.PartnerGleicheAdresse = false;
            lPartner.PartnerStrasse = "Seeweg 2";
            // The entry is added to the page's list, chosen by its ordering number, then removed;
            // the stored postcode and place checked below show the page kept them without the
            // entry staying in the list.
            ASYMOPlz lPlz = new ASYMOPlz { ASYPZONrp = 4711, ASYPZPlz = 8400, ASYPZOrt27 = "Winterthur" };
            lPartner.ListPlz.Add(lPlz);
            lPartner.PartnerOrdnungsNrPlz = lPlz.ASYPZONrp;
            lPartner.ListPlz.Remove(lPlz);
            // Copies the page's fields into the record, then the save writes the record with them.
            lAssistent.MitarbeiterQSTPartnerUebernehmen(lPartner);
            lAssistent.MitarbeiterQSTSpeichern();

            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AMAMOLOMitarbeiterQST lGespeichert = Assert.Single(AMADBLOMitarbeiterQST.SelectAll(lContext, lMitarbeiter));
            // A new wizard gets a deep clone of the stored record, so the page reloads from stored
            // values and not from objects the first wizard still holds.
            UCMitarbeiterQSTPartnerAngabenViewModel lWieder = new UCMitarbeiterQSTPartnerAngabenViewModel
            {
                ParentViewModel = new WIMitarbeiterQSTErstellenViewModel { MMitarbeiterQST = lGespeichert.DeepClone<AMAMOLOMitarbeiterQST>() },
            };
            lWieder.LoadedCommand.Execute(null);
            Assert.Equal(("Muster", "Eva", new DateTime(1986, 3, 4), "756.9876.5432.10", false, "Seeweg 2"),
                (lWieder.PartnerName, lWieder.PartnerVorname, lWieder.PartnerGeburtsdatum, lWieder.PartnerSozialversicherungsNr, lWieder.PartnerGleicheAdresse, lWieder.PartnerStrasse));
            // The ordering number 4711 and the postcode are stored, the postcode as the string
            // "8400".
            Assert.Equal(((int?)4711, "8400", "Winterthur"), (lGespeichert.AMAMQSTPartnerOrdnungsNrPlz, lGespeichert.AMAMQSTPartnerPlz, lGespeichert.AMAMQSTPartnerOrt));

            AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
            // Period 1 of 2024, which the payslip and the declaration call refer to.
            lRepo.Insert(new AMAMOLOAbrechnungsPeriode { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMAAPBezeichnungDE = "Januar", AMAAPDatumVon = new DateTime(2024, 1, 1), AMAAPDatumBis = new DateTime(2024, 1, 31) });
            lRepo.Insert(new AMAMOLOLohndatenKopf { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMALKLohnlaufTyp = (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal, AMALKVerarbeitungsStatus = 20 });
            // The payslip row for the employee refers to entry 1, is liable to QST, and points at
            // the stored record's ID.
            lRepo.Insert(new AMAMOLOLohndatenMitarbeiter { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = lMitarbeiter.AMAMIMitarbeiterID, AMALMEinAustrittID = 1, AMALMQSTPlichtig = true, AMAMQQSTID = lGespeichert.AMAMQQSTID });
            lContext.SaveChanges();
            List<ASYMOStrukGemeinde> lAlteGemeinden = AALGlobal.GLListGemeinden;
            // The global commune list is replaced by one entry for commune 261 so the declaration
            // can resolve the record's commune; finally restores the old list.
            AALGlobal.GLListGemeinden = new List<ASYMOStrukGemeinde> { new ASYMOStrukGemeinde { GemeindeNr = 261, KantonCD = "ZH" } };
            List<GalneLor.Lohn.Version_5_1.TaxAtSourceSalaryType> lDeklaration;
            try
            {
                // Empty transfer and client QST lists; the declaration is built for this employee,
                // year 2024 and period 1.
                lDeklaration = AOLOViewgenV5.GetTaxAtSourceSalaris(lContext, new List<AALStrukTransELMQST>(), new List<AMAMOLOMandantQST>(), lMitarbeiter.AMAMIMitarbeiterID, 2024, 1);
            }
            finally
            {
                AALGlobal.GLListGemeinden = lAlteGemeinden;
            }
            // There must be exactly one declaration, and its additional particulars carry the
            // partner.
            GalneLor.Lohn.Version_5_1.MarriagePartnerType lPartnerELM = Assert.Single(lDeklaration).AdditionalParticulars.MarriagePartner;
            // Name, birth date, social insurance number and street arrive in the ELM partner
            // unchanged.
            Assert.Equal(("Muster", "Eva", new DateTime(1986, 3, 4), "756.9876.5432.10", "Seeweg 2"),
                (lPartnerELM.Lastname, lPartnerELM.Firstname, lPartnerELM.DateOfBirth, lPartnerELM.SocialInsuranceIdentification.Item, lPartnerELM.Address.Street));
        }

        // The QST wizard's save keeps what the employee dialog handed it (its part of the save that reads
        // no page; the pages hold WPF types): the employee's residence, commune, canton and workplace. Her address was
        // picked from the postcode list, so the dialog hands over its empty free-text postcode and place and the record
        // takes them from the entry. The dialog's follow-up (SetMitarbeiterDatenAnhandQSTAngaben) takes these fields
        // back into the employee one by one, and the payroll copies them into the payslip data and its QST declaration
        // (before, the record held none). The wizard's first page lists the year's periods by name.
        [Fact]
        public void MitarbeiterQST_AusAssistent_BehaeltWohnsitzUndArbeitsort_AufLohnabrechnung()
        {
            // Seeds period 1 and workplace 1 with detail 1 in their own context, so they are
            // stored before the employee refers to them.
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
                lRepo.Insert(new AMAMOLOAbrechnungsPeriode { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMAAPBezeichnungDE = "Januar", AMAAPDatumVon = new DateTime(2024, 1, 1), AMAAPDatumBis = new DateTime(2024, 1, 31) });
                lRepo.Insert(new AMAMOLOMandantArbeitsstaette { AMAASArbeitsstaetteID = 1, AMAASOrt = "Winterthur", AMAASGemeindeNr = 230, AMAASKantonCD = "ZH" });
                lRepo.Insert(new AMAMOLOMandantArbeitsstaetteDetail { AMAASArbeitsstaetteID = 1, AMAADDetailID = 1 });
                lContext.SaveChanges();
            }
            // Personnel number 9, liable to QST, with a Swiss address (ordering number 4711),
            // commune 230, canton ZH, workplace 1/detail 1 and a marital status date.
            AMAMOLOMitarbeiter lMitarbeiter = NeuenMitarbeiterSpeichern(
                new AMAMOLOMitarbeiterEinAustritt { AMAAEDatumEintritt = new DateTime(2024, 1, 1) },
                new AMAMOLOMitarbeiterKind { AMAMKName = "Muster", AMAMKVorname = "Lea", AMAMKGeburtsdatum = new DateTime(2015, 5, 1), AMAMKWohnkantonCD = null },
                new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 9, AMAMIName = "Muster", AMAMIVorname = "Anna", AMAMIQSTPlichtig = true, AMAMIStrasse = "Bahnhofplatz 1", AMAMILandCD = "CH", AMAMIOrdnungsNrPlz = 4711, AMAMIPlz = "8400", AMAMIOrt = "Winterthur", AMAMIGemeindeNr = 230, AMAMIWohnkantonCD = "ZH", AMAMIArbeitsstaetteID = 1, AMAMIArbeitsstaetteDetailID = 1, AMAMIZivilstandGueltigAb = new DateTime(2020, 5, 1) });
            // The record's commune 230 matches the employee's commune and the workplace's commune.
            WIMitarbeiterQSTErstellenViewModel lAssistent = new WIMitarbeiterQSTErstellenViewModel
            {
                StartMitarbeiter = lMitarbeiter,
                MVearbeitungsModus = WIMitarbeiterQSTErstellenViewModel.EnumVerarbeitungsModus.Neu,
                MMitarbeiterQST = new AMAMOLOMitarbeiterQST { AMAMQJJahr = 2024, AMAMQPeriodeID = 1, AMAMQSTWohnsitzStatus = 3, AMAMQSTCode = "C0N", AMAMQSTKantonCD = "ZH", AMAMQSTGemeindeNr = 230, AMAMQSTZivilstand = 3 },
            };
            // The first page of the wizard is loaded against the same wizard.
            UCMitarbeiterQSTErfassungsGrundViewModel lErsteSeite = new UCMitarbeiterQSTErfassungsGrundViewModel { ParentViewModel = lAssistent };
            lErsteSeite.LoadedCommand.Execute(null);
            // The single stored period appears in the list by its name, and the header shows the
            // same name.
            Assert.Equal(("Januar", "Januar"), (Assert.Single(lErsteSeite.ListAbrechnungsPeriode).Text, lErsteSeite.Header));

            // The entry is added to the global postcode list under ordering number 4711, which the
            // employee already carries; finally removes it again.
            ASYMOPlz lPlz = new ASYMOPlz { ASYPZONrp = 4711, ASYPZPlz = 8400, ASYPZOrt27 = "Winterthur", ASYPZKantonCD = "ZH" };
            AALGlobal.GLListPlz.Add(lPlz);
            // The dialog hands its free-text fields over into the stored employee, empty for a picked entry.
            (lMitarbeiter.AMAMIPlz, lMitarbeiter.AMAMIOrt) = (string.Empty, string.Empty);
            // Copies the handed-over employee into the record. With postcode and place empty, the
            // record finds entry 4711 in the global list and takes 8400 and Winterthur from it, as
            // the assertion below shows.
            lAssistent.MitarbeiterQSTMitarbeiterUebernehmen();
            lAssistent.MitarbeiterQSTSpeichern();

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMAMOLOMitarbeiterQST q = Assert.Single(AMADBLOMitarbeiterQST.SelectAll(lContext, lMitarbeiter));
                // Street, country, postcode, place, commune, canton, workplace, detail and marital
                // status date all end up in the record.
                Assert.Equal(("Bahnhofplatz 1", "CH", "8400", "Winterthur", (int?)230, "ZH", (int?)1, (int?)1, (DateTime?)new DateTime(2020, 5, 1)),
                    (q.AMAMQSTWohnsitzStrasse, q.AMAMQSTWohnsitzLandCD, q.AMAMQSTWohnsitzPlz, q.AMAMQSTWohnsitzOrt, q.AMAMQSTWohnsitzGemeindeNr, q.AMAMQSTWohnsitzKantonCD, q.AMAMQArbeitsstaetteID, q.AMAMQArbeitsstaetteDetailID, q.AMAMQSTZivilstandGueltigAb));
                // The dialog's follow-up writes the record's postcode and place into the employee.
                (lMitarbeiter.AMAMIPlz, lMitarbeiter.AMAMIOrt) = (q.AMAMQSTWohnsitzPlz, q.AMAMQSTWohnsitzOrt);
                // Update with false writes the existing employee row again.
                AMADBLOMitarbeiter.Update(lContext, lMitarbeiter, false);
                lContext.SaveChanges();
                AMAMOLOMitarbeiter lGelesen = AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = lMitarbeiter.AMAMIMitarbeiterID });
                // The employee's postcode and place are filled again from the record.
                Assert.Equal(("8400", "Winterthur"), (lGelesen.AMAMIPlz, lGelesen.AMAMIOrt));
            }

            // Entry ID 1 and the employment start of 2024-01-01 are set on the object passed to
            // the payroll run, matching the stored entry.
            lMitarbeiter.EinAustrittID = 1;
            lMitarbeiter.BeschaeftigungVon = new DateTime(2024, 1, 1);
            // Starts a new normal run for period 1 of 2024 with only this employee and no exchange
            // rates; the second argument is null.
            AOLOLohndatenErstellen.LohnlaufStart(new AALGlobalLohn.StructLohnlaufStart
            {
                LohnlaufNeu = true,
                LohndatenKopf = new AMAMOLOLohndatenKopf { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLohnlaufTyp = (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal, AMALKAbrechnungsdatum = new DateTime(2024, 1, 25), AMALKAuszahlungsdatum = new DateTime(2024, 1, 25), AMALKBezeichnung = "Januar", AMALKVerarbeitungsStatus = 10 },
                ListMitarbeiter = new List<AMAMOLOMitarbeiter> { lMitarbeiter },
                ListFremdwaehrungsKurs = new List<AALStrukKursFW>(),
            }, null);
            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // The run wrote exactly one payslip row for the employee.
            AMAMOLOLohndatenMitarbeiter l = Assert.Single(new AOMandantRepositoryCore(lPruef).Select<AMAMOLOLohndatenMitarbeiter>(m => m.AMAMIMitarbeiterID == lMitarbeiter.AMAMIMitarbeiterID));
            // The payslip row carries the address, canton, commune and workplace that the record
            // and employee hold.
            Assert.Equal(("Bahnhofplatz 1", "8400", "Winterthur", "ZH", (int?)230, (int?)1), (l.AMALMStrasse, l.AMALMPlz, l.AMALMOrt, l.AMALMWohnkantonCD, l.AMALMGemeindeNr, l.AMALMArbeitsstaetteID));

            // The ELM QST declaration of that payslip (communes and countries from the program's lists).
            var lAlt = (AALGlobal.GLListGemeinden, AALGlobal.GLListStaaten);
            // One commune (230) and one country (CH) are enough for the declaration; finally
            // restores both lists.
            AALGlobal.GLListGemeinden = new List<ASYMOStrukGemeinde> { new ASYMOStrukGemeinde { GemeindeNr = 230, KantonCD = "ZH" } };
            AALGlobal.GLListStaaten = new System.Collections.ObjectModel.ObservableCollection<ASYMOStaaten> { new ASYMOStaaten { ASYSTStaatCode = "CH" } };
            List<GalneLor.Lohn.Version_5_1.TaxAtSourceSalaryType> lDeklaration;
            try
            {
                lDeklaration = AOLOViewgenV5.GetTaxAtSourceSalaris(lPruef, new List<AALStrukTransELMQST>(), new List<AMAMOLOMandantQST>(), lMitarbeiter.AMAMIMitarbeiterID, 2024, 1);
            }
            finally
            {
                (AALGlobal.GLListGemeinden, AALGlobal.GLListStaaten) = lAlt;
                // Removes the postcode entry added to the global list earlier in this test.
                AALGlobal.GLListPlz.Remove(lPlz);
            }
            GalneLor.Lohn.Version_5_1.TaxAtSourceCurrentType lAktuell = Assert.Single(lDeklaration).Current;
            // The current QST data refers to the workplace with the string "AGO_K1" and to work
            // commune 230.
            Assert.Equal(("AGO_K1", 230), (lAktuell.workplaceIDRef, lAktuell.WorkMunicipalityID));
            // The residence holds one item, and its text is the canton ZH.
            Assert.Equal("ZH", Assert.Single(lAktuell.Residence.Items).ToString());

            // An address abroad (no entry) keeps its free-text postcode and place.
            lAssistent.StartMitarbeiter = new AMAMOLOMitarbeiter { AMAMILandCD = "DE", AMAMIPlz = "79539", AMAMIOrt = "Lörrach" };
            lAssistent.MitarbeiterQSTMitarbeiterUebernehmen();
            // With no entry to use, the free-text postcode and place are copied as given.
            Assert.Equal(("79539", "Lörrach"), (lAssistent.MMitarbeiterQST.AMAMQSTWohnsitzPlz, lAssistent.MMitarbeiterQST.AMAMQSTWohnsitzOrt));
        }

        // The payout dialog of an employee already stored writes the account, cash desk,
        // receipt, beneficiary and fee entries of its screen (before, only IBAN, bank, name and
        // split were taken over, the rest was lost).
        [Fact]
        public void MitarbeiterAuszahlung_AlleAngabenGespeichert()
        {
            AMAMOLOMitarbeiter lMitarbeiter = NeuenMitarbeiterSpeichern(
                new AMAMOLOMitarbeiterEinAustritt { AMAAEDatumEintritt = new DateTime(2024, 1, 1) },
                new AMAMOLOMitarbeiterKind { AMAMKName = "Muster", AMAMKVorname = "Lea", AMAMKGeburtsdatum = new DateTime(2015, 5, 1) });
            // The employee is already stored, and a new payout for that employee is being created.
            UCMitarbeiterAuszahlungDetailViewModel lVM = new UCMitarbeiterAuszahlungDetailViewModel
            {
                StartMitarbeiter = lMitarbeiter,
                StartMitarbeiterNeuModus = false,
                StartMitarbeiterAuszahlungNeuModus = true,
                StartMitarbeiterAuszahlung = new AMAMOLOMitarbeiterAuszahlung { AMAMIMitarbeiterID = lMitarbeiter.AMAMIMitarbeiterID },
            };
            // The payout type is chosen from the view model's own list by the enum's integer ID.
            lVM.SelectedAuszahlungsTyp = lVM.ListAuszahlungsTyp.Find(f => f.ID == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.SontigesAusland);
            lVM.LandCD = "US";
            lVM.KontoNr = "12-345";
            lVM.SWIFTAdresse = "BANKUS33";
            lVM.BankLandPlzOrt = "US-10001 New York";
            lVM.WrgISOCode = "USD";
            lVM.GebuehrenRegelung = (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumGebuehrenregelung.ZuLastenBeguenstigter;
            // False keeps the beneficiary fields below instead of the employee's address.
            lVM.AdresseVonMitarbeiter = false;
            lVM.BeguenstigteName = "Anna Muster";
            lVM.BeguenstigteStrasse = "Main Street 1";
            lVM.BeguenstigteLandCD = "US";
            lVM.BeguenstigtePlz = "10001";
            lVM.BeguenstigteOrt = "New York";
            lVM.Quittungszeile = true;
            lVM.QuittungszeileText = "Erhalten";
            lVM.HinweisLohnabrechnung = "Konto USA";

            // The save runs as the screen's command would run it.
            lVM.SpeichernExecute();

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Exactly one payout row is stored for the employee.
            AMAMOLOMitarbeiterAuszahlung lA = Assert.Single(new AOMandantRepositoryCore(lPruef).Select<AMAMOLOMitarbeiterAuszahlung>(a => a.AMAMIMitarbeiterID == lMitarbeiter.AMAMIMitarbeiterID));
            // The payout type and the fee rule are stored as the integers of the chosen enum
            // values, both expected to be 3.
            Assert.Equal((3, "US", "12-345", "BANKUS33", "US-10001 New York", "USD", 3), (lA.AMAMAAuszahlungsTyp, lA.AMAMALandCD, lA.AMAMAKontoNr, lA.AMAMASWIFTAdresse, lA.AMAMABankLandPlzOrt, lA.AMAMAWrgISOCode, lA.AMAMAGebuehrenRegelung));
            Assert.Equal((false, "Main Street 1", "US", "10001", "New York"), (lA.AMAMAAdresseVonMitarbeiter, lA.AMAMABeguenstigteStrasse, lA.AMAMABeguenstigteLandCD, lA.AMAMABeguenstigtePlz, lA.AMAMABeguenstigteOrt));
            // The receipt line, its text and the payslip note are stored as entered.
            Assert.Equal((true, "Erhalten", "Konto USA"), (lA.AMAMAQuittungszeile, lA.AMAMAQuittungszeileText, lA.AMAMAHinweisLohnabrechung));
        }

        // A wage type created with a language text, copied as the detail dialog copies
        // (clone without texts, new number, texts written again), then the copy deleted with its
        // texts through the list screen's delete.
        [Fact]
        public void Lohnart_ErstelltKopiertGeloescht_MitSprachtexten()
        {
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Stores the FR language, wage type 1000 for 2024 and its FR text, so the copy has
                // one text to carry over.
                AMADBLOSprache.Insert(lContext, new AMAMOLOSprache { AMASPCode = "FR", AMASPBezeichnung = "Französisch" });
                AMADBLOLohnart.Insert(lContext, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = 1000, AMALABezeichnung = "Monatslohn", AMALALohnartTyp = 10, AMALABerechnungsTyp = 1, AMALAStatus = true });
                AMADBLOLohnartSprache.Insert(lContext, new AMAMOLOLohnartSprache { AMAKJJahr = 2024, AMALALohnartNr = 1000, AMASPCode = "FR", AMALSBezeichnung = "Salaire mensuel" });
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMAMOLOLohnart lQuelle = AMADBLOLohnart.SelectOne(lContext, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = 1000 });
                // ToList reads the texts into memory before the inserts below add rows in the same
                // context.
                List<AMAMOLOLohnartSprache> lTexte = AMADBLOLohnartSprache.SelectAll(lContext, lQuelle).ToList();
                AMAMOLOLohnart lKopie = lQuelle.DeepClone<AMAMOLOLohnart>();
                // With the texts cleared, inserting the clone writes only the wage type; the texts
                // are inserted separately under the new number.
                lKopie.LohnartSprache = null;
                // The new number 1001 keeps the clone's key apart from the source's.
                lKopie.AMALALohnartNr = 1001;
                lKopie.AMALABezeichnung = "Monatslohn 2";
                AMADBLOLohnart.Insert(lContext, lKopie);
                foreach (AMAMOLOLohnartSprache lText in lTexte)
                {
                    // Each source text is written again, keyed to year 2024 and the copy's number
                    // 1001.
                    AMADBLOLohnartSprache.Insert(lContext, new AMAMOLOLohnartSprache { AMAKJJahr = 2024, AMALALohnartNr = 1001, AMASPCode = lText.AMASPCode, AMALSBezeichnung = lText.AMALSBezeichnung });
                }
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Reads the copy in a new context to check what was stored.
                AMAMOLOLohnart lKopie = AMADBLOLohnart.SelectOne(lContext, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = 1001 });
                // The copy kept the source's wage type type of 10.
                Assert.Equal(10, lKopie.AMALALohnartTyp);
                // The copy has exactly the one FR text copied from the source.
                Assert.Equal("Salaire mensuel", Assert.Single(AMADBLOLohnartSprache.SelectAll(lContext, lKopie)).AMALSBezeichnung);
                // Loeschen returns an empty string when the delete goes through.
                Assert.Equal(string.Empty, AMADBLOLohnart.Loeschen(lContext, lKopie));
                lContext.SaveChanges();
            }

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // The copy's row is gone.
            Assert.Null(AMADBLOLohnart.SelectOne(lPruef, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = 1001 }));
            // Only texts of wage type 1000 remain, so the copy's text was deleted with it and the
            // source's text was left alone.
            Assert.Equal(new[] { 1000 }, AMADBLOLohnartSprache.SelectAll(lPruef).Select(s => s.AMALALohnartNr));
        }

        // Mandatory field: a wage type without a number is not written.
        [Fact]
        public void Lohnart_OhneNummer_WirdNichtGespeichert()
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Insert returns null for number 0 and adds nothing.
            Assert.Null(AMADBLOLohnart.Insert(lContext, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = 0, AMALABezeichnung = "Ohne Nummer" }));
            lContext.SaveChanges();
            // After SaveChanges there is still no wage type for 2024.
            Assert.Empty(AMADBLOLohnart.SelectAll(lContext, 2024));
        }
    }
}
