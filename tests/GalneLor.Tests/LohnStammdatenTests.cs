/*
 * Exercises the payroll master-data view models directly against a fresh SQLite client database: a
 * calendar year, an employee's child and entry/exit periods, and third-party accounts. Each test
 * instance builds its database in its own temp folder in the constructor, drives a view model by
 * setting properties, and reads validation through the view model's string indexer. It then calls
 * SpeichernExecute and opens a new lohn context to check what was written. The tests change
 * AALGlobal values and the shared WeakReferenceMessenger, so the class sits in the "AALGlobal"
 * collection, which xUnit runs one test at a time, and Dispose puts the globals back.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Model;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GalneLor.Tests
{
    // Master-data screens of GalneLor.Lohn (through GalneLor.BelnoLor's reference to GalneLor.Lohn), on a SQLite
    // client DB; the view models are driven without their views.
    [Collection("AALGlobal")]
    public class LohnStammdatenTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for every test, so each test works in its own folder;
        /// the "N" format gives 32 hex digits without hyphens, usable in a file name.
        /// </summary>
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorLohnStamm_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so these three fields capture the
        /// global settings before the constructor overwrites them; Dispose writes them back.
        /// </summary>
        private readonly string mAltesSystem = AALGlobal.GLDatenbankSystem;
        private readonly string mAlterCS = AALGlobal.GLDatenbankMandantConnectionString;
        private readonly int mAltesJahr = AALGlobal.GLLOKalenderJahr;

        public LohnStammdatenTests()
        {
            Directory.CreateDirectory(mOrdner);
            TestSetup.LogOff();
            // The global holds the database system as the enum's integer value in text form, so
            // the SLTE member is cast to int and then turned into a string.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            // The client database is a SQLite file inside the test folder, so the builder yields a
            // connection string whose data source is Mandant.sqlite in that folder.
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Mandant.sqlite") }.ToString();
            using AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Creates the schema in the empty file; every test below depends on the tables
            // existing before any context is opened.
            lRepository.DatabaseCreate();
        }

        public void Dispose()
        {
            // Restores the values captured by the field initializers, so tests of other classes
            // see their own settings again.
            AALGlobal.GLDatenbankSystem = mAltesSystem;
            AALGlobal.GLDatenbankMandantConnectionString = mAlterCS;
            AALGlobal.GLLOKalenderJahr = mAltesJahr;
            // Pooled SQLite connections can keep the database file open; clearing the pools first
            // lets the folder be deleted.
            SqliteConnection.ClearAllPools();
            // A failed cleanup only leaves a temp folder behind and must not fail the test, so an
            // IOException is swallowed.
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        // A new calendar year is opened with its periods and the standard wage types.
        [Fact]
        public void Kalenderjahr_Neu_EroeffnetJahrMitStandardLohnarten()
        {
            WIKalenderjahrDetailViewModel lVM = new WIKalenderjahrDetailViewModel();
            // The view model starts with null as its year, the state for entering a new year; Jahr
            // is then set as a user would.
            lVM.SetKalenderjahr(null);
            lVM.Jahr = 2024;
            // Checks that the wage-type takeover option is already on without being set, before
            // anything is saved.
            Assert.True(lVM.UebernahmeLohnartenXML);
            // The indexer returns the validation message for the named property, or null when it
            // is valid; 2024 is not in the database yet, so no message is expected.
            Assert.Null(lVM[nameof(lVM.Jahr)]);

            lVM.SpeichernExecute();

            // Abbruch is compared with true, so both false and null count as not aborted.
            Assert.False(lVM.Verarbeitung.Abbruch == true);
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // SelectOne gets a probe object filled only with the year, here 2024, and the assert
            // needs a stored year to come back.
            Assert.NotNull(AMADBLOKalenderjahr.SelectOne(lContext, new AMAMOLOKalenderjahr { AMAKJJahr = 2024 }));
            Assert.NotEmpty(AMADBLOLohnart.SelectAll(lContext, 2024));
        }

        // The year is mandatory and an existing year cannot be opened twice (save refused).
        [Fact]
        public void Kalenderjahr_OhneJahrOderDoppelt_WirdAbgelehnt()
        {
            WIKalenderjahrDetailViewModel lVM = new WIKalenderjahrDetailViewModel();
            lVM.SetKalenderjahr(null);
            // Zero counts as no year: the indexer must return a message and the save command must
            // be disabled.
            lVM.Jahr = 0;
            Assert.NotNull(lVM[nameof(lVM.Jahr)]);
            Assert.False(lVM.SpeichernCanExecute());

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Year 2023 is written directly in its own context, saved and disposed before the
                // view model validates again, so the duplicate check finds it in the database.
                new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOKalenderjahr { AMAKJJahr = 2023, AMAKJBezeichnung = "2023" });
                lContext.SaveChanges();
            }
            // Setting 2023 reruns the validation, which now meets the year written above and
            // returns the already-exists message.
            lVM.Jahr = 2023;
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_Kalenderjahr_BereitsVorhanden, lVM[nameof(lVM.Jahr)]);
        }
            // A saved employee gets a child and an entry date through their editors; both are
        // written and handed to the employee dialog (the employee dialog itself is not in the build).
        [Fact]
        public void Mitarbeiter_KindUndEintritt_Gespeichert()
        {
            AMAMOLOMitarbeiter lMitarbeiter;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // This is the first employee in the fresh database, and the read below fetches it
                // by ID 1 on that basis.
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 1, AMAMIName = "Muster", AMAMIVorname = "Anna" });
                lContext.SaveChanges();
                // The employee is loaded in a context disposed right after; both editors below
                // receive this loaded object.
                lMitarbeiter = AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1 });
            }
            // This local holds the recipient for the whole test, keeping the weakly referenced
            // registrations alive until they are removed.
            object lEmpfaenger = new object();
            SetOrAddInListKindWIMitarbeiterDetailViewModelMessage lKindNachricht = null;
            SetOrAddInListEinAustrittWIMitarbeiterDetailViewModelMessage lEintrittNachricht = null;
            // Each handler only stores the message it receives, so the asserts below can inspect
            // what the editors sent.
            WeakReferenceMessenger.Default.Register<SetOrAddInListKindWIMitarbeiterDetailViewModelMessage>(lEmpfaenger, (r, m) => lKindNachricht = m);
            WeakReferenceMessenger.Default.Register<SetOrAddInListEinAustrittWIMitarbeiterDetailViewModelMessage>(lEmpfaenger, (r, m) => lEintrittNachricht = m);

            // NeuModus true with StartMitarbeiterKind null sets the editor up for a new child of
            // the given employee.
            UCMitarbeiterKindDetailViewModel lKind = new UCMitarbeiterKindDetailViewModel { StartMitarbeiter = lMitarbeiter, StartMitarbeiterKindNeuModus = true, StartMitarbeiterKind = null };
            lKind.Name = "Muster";
            lKind.Vorname = "Lea";
            // With name and first name filled but no birth date, the birth date is the field that
            // blocks saving.
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_Geburtsdatum_Muss, lKind[nameof(lKind.Geburtsdatum)]);
            Assert.False(lKind.SpeichernCanExecute());
            // With a birth date of 1 May 2015 the validation passes and the save runs.
            lKind.Geburtsdatum = new DateTime(2015, 5, 1);
            lKind.SpeichernExecute();

            // Null as StartMitarbeiterEinAustritt makes this a new period; only the entry date of
            // 1 January 2024 is filled.
            UCMitarbeiterEinAustrittDetailViewModel lEintritt = new UCMitarbeiterEinAustrittDetailViewModel { StartMitarbeiter = lMitarbeiter, StartMitarbeiterEinAustritt = null };
            lEintritt.Eintrittsdatum = new DateTime(2024, 1, 1);
            lEintritt.SpeichernExecute();

            // Registrations are removed before the assertions, so a failing assert cannot leave
            // handlers on the shared default messenger.
            WeakReferenceMessenger.Default.UnregisterAll(lEmpfaenger);
            // The null-conditional turns a missing message into null, which fails the comparison
            // instead of throwing a NullReferenceException.
            Assert.Equal(MessageEnumListAction.Add, lKindNachricht?.ListAction);
            Assert.Equal(MessageEnumListAction.Add, lEintrittNachricht?.ListAction);
            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Assert.Single checks that exactly one child row exists for the employee and returns
            // it for the first-name check.
            Assert.Equal("Lea", Assert.Single(new AOMandantRepositoryCore(lPruef).Select<AMAMOLOMitarbeiterKind>(k => k.AMAMIMitarbeiterID == lMitarbeiter.AMAMIMitarbeiterID)).AMAMKVorname);
            Assert.Equal(new DateTime(2024, 1, 1), Assert.Single(AMADBLOMitarbeiterEinAustritt.SelectAll(lPruef, lMitarbeiter)).AMAAEDatumEintritt);
        }

        // "Eintritt nochmals melden" clears the reported date, so the next AHV declaration lists the entry again.
        [Fact]
        public void Mitarbeiter_EintrittNochmalsMelden_WirdWiederGemeldet()
        {
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The entry of 1 January 2024 is stored with the report flag set and a report date
                // of 1 February 2024, so it starts out as already sent.
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 1, AMAMIName = "Muster", AMAMIVorname = "Anna" });
                lContext.SaveChanges();
                AMADBLOMitarbeiterEinAustritt.Insert(lContext, new AMAMOLOMitarbeiterEinAustritt { AMAMIMitarbeiterID = 1, AMAAEEinAustrittID = 1, AMAAEDatumEintritt = new DateTime(2024, 1, 1),
                    AMAAEEintrittAnAHVMelden = true, AMAAEEintrittAHVGemeldetAm = new DateTime(2024, 2, 1) });
                lContext.SaveChanges();
                // Because a report date is set, SelectAllELMAHV returns nothing; this is the
                // starting state the test changes.
                Assert.Empty(AMADBLOMitarbeiterEinAustritt.SelectAllELMAHV(lContext));
            }
            AMAMOLOMitarbeiterEinAustritt lGemeldet;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                lGemeldet = Assert.Single(new AOMandantRepositoryCore(lContext).Select<AMAMOLOMitarbeiterEinAustritt>(e => e.AMAMIMitarbeiterID == 1));
            UCMitarbeiterEinAustrittDetailViewModel lVM = new UCMitarbeiterEinAustrittDetailViewModel { StartMitarbeiterEinAustritt = lGemeldet };
            lVM.EintrittNochmalsMelden = true;
            lVM.SpeichernExecute();

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // After saving, the entry is back in the list to report and its report date is null.
            Assert.Null(Assert.Single(AMADBLOMitarbeiterEinAustritt.SelectAllELMAHV(lPruef)).AMAAEEintrittAHVGemeldetAm);
        }

        // An exit before the entry, or a period overlapping an earlier one, is refused.
        [Fact]
        public void Mitarbeiter_EintrittUeberschneidend_WirdAbgelehnt()
        {
            // The existing period runs from 1 January 2020 to 31 December 2022.
            AMAMOLOMitarbeiterEinAustritt lAlt = new AMAMOLOMitarbeiterEinAustritt { AMAAEEinAustrittID = 1, AMAAEDatumEintritt = new DateTime(2020, 1, 1), AMAAEDatumAustritt = new DateTime(2022, 12, 31) };
            // The editor checks overlaps against the periods handed in
            // StartListMitarbeiterEinAustritt; this test never saves, so nothing is written.
            UCMitarbeiterEinAustrittDetailViewModel lVM = new UCMitarbeiterEinAustrittDetailViewModel { StartListMitarbeiterEinAustritt = new() { lAlt }, StartMitarbeiterEinAustritt = null };
            lVM.Eintrittsdatum = new DateTime(2023, 1, 1);
            // An exit on 30 June 2022 comes before the entry of 1 January 2023, so the exit field
            // gets the order message.
            lVM.Austrittsdatum = new DateTime(2022, 6, 30);
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_Eintrittsdatum_Vor_Austrittsdatum, lVM[nameof(lVM.Austrittsdatum)]);
            lVM.Austrittsdatum = null;
            // Without an exit date, an entry on 1 January 2023 lies after the old period's end of
            // 31 December 2022 and is valid.
            Assert.Null(lVM[nameof(lVM.Eintrittsdatum)]);
            // 1 June 2022 lies inside the 2020–2022 period, so the entry field reports the overlap
            // with that employment.
            lVM.Eintrittsdatum = new DateTime(2022, 6, 1);
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_EinAustritt_Austritt_in_bestehender_Beschaeftigung, lVM[nameof(lVM.Eintrittsdatum)]);
            Assert.False(lVM.SpeichernCanExecute());
        }

        // A third-party account of the current year is saved and handed to the account list (the
        // list view model holds a window and cannot load here: its message is caught instead).
        [Fact]
        public void KontoDritte_Neu_GespeichertUndInListe()
        {
            // Sets the global calendar year to 2024 and stores that year; the check below looks
            // for the account under 2024.
            KalenderjahrAnlegen(2024);
            object lEmpfaenger = new object();
            SetOrAddInListUCKontenplanDritteViewModelMessage lNachricht = null;
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCKontenplanDritteViewModelMessage>(lEmpfaenger, (r, m) => lNachricht = m);
            // Null as StartKontoDritte opens the editor for a new account.
            UCKontenplanDritteDetailViewModel lVM = new UCKontenplanDritteDetailViewModel { StartKontoDritte = null };
            lVM.KontoNr = "2000";
            lVM.Bezeichnung = "Kreditor Dritte";

            lVM.SpeichernExecute();

            // A successful save resets the changed flag.
            Assert.False(lVM.MDataChanged);
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            Assert.Equal("Kreditor Dritte", AMADBLOKontenplanDritte.SelectOne(lContext, new AMAMOLOKontoplanDritte { AMAKJJahr = 2024, AMAKPDKontoNr = "2000" })?.AMAKPDBezeichnung);
            Assert.Equal(MessageEnumListAction.Add, lNachricht?.ListAction);
            // The message carries the saved account itself, here with number 2000.
            Assert.Equal("2000", lNachricht.Konto.AMAKPDKontoNr);
            WeakReferenceMessenger.Default.UnregisterAll(lEmpfaenger);
        }

        // Without a description, or with an account number the year already has, saving is refused.
        [Fact]
        public void KontoDritte_OhneBezeichnungOderDoppelt_WirdAbgelehnt()
        {
            KalenderjahrAnlegen(2024);
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Account 2000 already exists for 2024, so a second account 2000 in the same year
                // must be refused.
                AMADBLOKontenplanDritte.Insert(lContext, new AMAMOLOKontoplanDritte { AMAKJJahr = 2024, AMAKPDKontoNr = "2000", AMAKPDBezeichnung = "Kreditor" });
                lContext.SaveChanges();
            }
            UCKontenplanDritteDetailViewModel lVM = new UCKontenplanDritteDetailViewModel { StartKontoDritte = null };
            lVM.KontoNr = "2001";
            // With only the number 2001 filled, the description is the field reported missing.
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_Bezeichnung_Muss, lVM[nameof(lVM.Bezeichnung)]);
            Assert.False(lVM.SpeichernCanExecute());

            // The description is filled first so that, once the number becomes the existing 2000,
            // uniqueness is the only error left.
            lVM.Bezeichnung = "Kreditor 2";
            lVM.KontoNr = "2000";
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_KontoNrDritte_Eindeutig, lVM[nameof(lVM.KontoNr)]);
            // Save is called despite the error; the check below shows the stored row keeps
            // "Kreditor" and was not replaced by "Kreditor 2".
            lVM.SpeichernExecute();
            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            Assert.Equal("Kreditor", AMADBLOKontenplanDritte.SelectOne(lPruef, new AMAMOLOKontoplanDritte { AMAKJJahr = 2024, AMAKPDKontoNr = "2000" })?.AMAKPDBezeichnung);
        }

        /// <summary>
        /// Sets the global year before writing the row, so view models created afterwards work in
        /// that year; Dispose puts the old year back.
        /// </summary>
        private static void KalenderjahrAnlegen(int pJahr)
        {
            AALGlobal.GLLOKalenderJahr = pJahr;
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOKalenderjahr { AMAKJJahr = pJahr, AMAKJBezeichnung = pJahr.ToString() });
            lContext.SaveChanges();
        }
    }
}
