/*
 * Runs the program's start against SQLite files in a temp folder that belongs to one test
 * instance, driving view models through their commands and validation indexers as the view would,
 * then checking the database, the global settings or the configuration files. The constructor
 * records every global the tests may change, and Dispose puts them back before deleting the
 * folder. ApplikationMitBenutzerverwaltung prepares an application DB with one administrator row,
 * and the login and security group tests call it first. The xUnit collection attribute places
 * these tests in the named collection, whose tests run one after another rather than in parallel.
 */
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.AALKlassen;
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Center;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GalneLor.Tests
{
    /// <summary>
    /// The program's start (GalneLor.BelnoLor) on SQLite in a temp folder, without a window: the first-run
    /// wizard, an unreachable DB server, the login and logout, a security group
    /// and the user settings.
    /// </summary>
    [Collection("AALGlobal")]
    public class StartTests : IDisposable
    {
        /// <summary>
        /// The only password the tests use: it is stored for the administrator, typed into the
        /// login and entered in the wizard, whose test expects SelectOne to hand it back unchanged.
        /// </summary>
        private const string Kennwort = "Start2024!";

        /// <summary>
        /// xUnit builds a new instance for each test, and the GUID in N format (32 hex digits, no
        /// hyphens) gives each one its own folder, so no two tests share database or configuration
        /// files.
        /// </summary>
        private readonly string mOrdner;
        /// <summary>
        /// These fields keep the values from before the test so that Dispose can restore them for
        /// whatever runs next.
        /// </summary>
        private readonly string mAltesDatenbankSystem;
        private readonly string mAltApplikation;
        /// <summary>
        /// Only the reference is kept; tests assign a new configuration object rather than changing
        /// this one.
        /// </summary>
        private readonly AAPMOApplKonfiguration mAltKonfiguration;
        private readonly AAPMOBenutzer mAltBenutzer;
        /// <summary>
        /// This can be null where the variable does not exist; SetEnvironmentVariable with null
        /// then removes it again in Dispose.
        /// </summary>
        private readonly string mAltesProgramData;
        private readonly string mAltSystem;

        /// <summary>
        /// Only records state and creates the empty folder; each test sets up the database system
        /// it needs itself.
        /// </summary>
        public StartTests()
        {
            mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorStartTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mOrdner);
            mAltesDatenbankSystem = AALGlobal.GLDatenbankSystem;
            mAltApplikation = AALGlobal.GLDatenbankApplikationConnectionString;
            mAltKonfiguration = AALGlobal.GLAppKonfigurationDB;
            mAltBenutzer = AALGlobal.GLAngemeldeterBenutzer;
            mAltesProgramData = Environment.GetEnvironmentVariable("PROGRAMDATA");
            mAltSystem = AALGlobal.GLDatenbankSystemConnectionString;
        }

        /// <summary>
        /// Restores the globals first. ClearAllPools then closes the pooled SQLite connections,
        /// which could otherwise keep the files open and make the folder deletion fail. An
        /// IOException is swallowed so that a folder that cannot be removed does not fail a passed
        /// test.
        /// </summary>
        public void Dispose()
        {
            AALGlobal.GLDatenbankSystem = mAltesDatenbankSystem;
            AALGlobal.GLDatenbankApplikationConnectionString = mAltApplikation;
            AALGlobal.GLAppKonfigurationDB = mAltKonfiguration;
            AALGlobal.GLAngemeldeterBenutzer = mAltBenutzer;
            Environment.SetEnvironmentVariable("PROGRAMDATA", mAltesProgramData);
            AALGlobal.GLDatenbankSystemConnectionString = mAltSystem;
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        /// <summary>An application DB with the administrator and the settings row of a start with user management.</summary>
        private void ApplikationMitBenutzerverwaltung()
        {
            // The global holds the numeric enum value as text, not the enum name.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            // ReadWriteCreate lets the first connection create the file, and ForeignKeys turns on
            // SQLite's foreign key checks for each connection.
            AALGlobal.GLDatenbankApplikationConnectionString = new SqliteConnectionStringBuilder
            {
                DataSource = Path.Combine(mOrdner, "GalneLorApplikation.sqlite"),
                Mode = SqliteOpenMode.ReadWriteCreate,
                ForeignKeys = true
            }.ToString();
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                // Builds the schema in the new, empty file before any row is written.
                lRepository.DatabaseCreate();
            }

            using AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
            // The row as the program stores it: the password encrypted with the user's ID.
            lContext.Add(new AAPMOBenutzer { AAPBEBenutzerID = 1, AAPBEBenutzer = "ADMIN", AAPBEName = "Muster", AAPBEVorname = "Anna", AAPBEPasswort = AALEncryption.Encrypt(Kennwort, "1"), AAPBEBenutzerTyp = (int)AAPMOBenutzer.BenutzerTypEnum.Admin });
            // The administrator row must be committed before a login reads it through a separate
            // context.
            lContext.SaveChanges();
            // A fresh configuration with only user management switched on, so the login path that
            // asks for name and password is taken.
            AALGlobal.GLAppKonfigurationDB = new AAPMOApplKonfiguration { AAPAKBenutzerVerwaltungAktiv = true };
            // No user is logged in yet; the login test checks this null both before and after its
            // steps.
            AALGlobal.GLAngemeldeterBenutzer = null;
        }

        /// <summary>
        /// Runs the first-start wizard through both of its pages and checks what it leaves behind:
        /// the configuration file, both databases at the program's versions, the administrator and
        /// the settings row.
        /// </summary>
        [Fact]
        public void ErsterStart_WizardSchreibtKonfigurationUndErstelltDatenbanken()
        {
            // %ProgramData% holds the application configuration (no such variable on Linux).
            Environment.SetEnvironmentVariable("PROGRAMDATA", mOrdner + Path.DirectorySeparatorChar);
            // Empty values and version zero make the later equality checks prove that the wizard
            // itself chose the system and created or upgraded the databases.
            AALGlobal.GLDatenbankSystem = string.Empty;
            AALGlobal.GLAppKonfigurationDB = new AAPMOApplKonfiguration();
            AALVersion.AktuelleDatenbankVersionSystem = 0;
            AALVersion.AktuelleDatenbankVersionApplikation = 0;
            // The start parameters must be accepted before the configuration path is set.
            Assert.True(AALProgrammStart.StartParameterSetzen(new[] { "--config", "test", "--noAutoUpdate" }));
            // First run: no configuration file. (KonfigurationLesen would write a default one and
            // open the log, whose error path needs Windows Forms.)
            AOUKonfigurationsDateien.SetApplikationsKonfigurationenPfad();
            // Precondition for a first run: with PROGRAMDATA pointing at the temp folder, no
            // configuration file exists there yet.
            Assert.False(File.Exists(AALGlobal.GLApplikationsKonfigPfadeUndName));

            WIInitialisierungsWizardViewModel lWizard = new WIInitialisierungsWizardViewModel();
            // Both the selected entry and its ID are set, as the view's bindings would set them.
            UCInitialisierungsWizardDatanbanksystemViewModel lDb = lWizard.SeiteDatenbanksystem;
            lDb.LoadedCommand.Execute(null);
            lDb.SelectedDatenbankTyp = lDb.ListDatenbankTyp.Single(t => t.ID == (int)AALGlobal.GLEnumDatenbankSystem.SLTE);
            lDb.DatenbankTyp = lDb.SelectedDatenbankTyp.ID;
            // The wizard creates its SQLite files in the temp folder, so Dispose removes them.
            lDb.DatenbankVerzeichnis = mOrdner;
            // The view validates every field it shows; the page may go on once all passed.
            foreach (string lFeld in new[] { "DatenbankTyp", "DatenbankVerzeichnis", "DatenbankServer", "DatenbankServerPort", "DatenbankUser", "Kennwort", "KennwortBestaetigen" })
            {
                // A null result means the field passed validation; the fields for server, port and
                // user are checked too, even with SQLite.
                Assert.Null(lDb[lFeld]);
            }
            Assert.True(lWizard.WeiterCommand.CanExecute(null));
            // Going on moves to the access control page, the next one in the wizard.
            lWizard.WeiterCommand.Execute(null);
            Assert.Same(lWizard.SeiteZugriffskontrolle, lWizard.AktuelleSeite);

            UCInitialisierungsWizardZugriffskontrolleViewModel lZugriff = lWizard.SeiteZugriffskontrolle;
            lZugriff.LoadedCommand.Execute(null);
            // Chooses access by user name and password, which makes the wizard store an
            // administrator with the password entered.
            int lArt = (int)AALApplikationsZugriffsArt.AALApplikationsZugriffsArtEnum.benutzer_kennwort;
            lZugriff.SelectedApplikationsZugriffsArt = lZugriff.ListApplikationsZugriffsArt.Single(a => a.ID == lArt);
            lZugriff.ApplikationsZugriffsArt = lArt;
            // Validating the access type empties the passwords, so they are entered after it.
            Assert.Null(lZugriff["ApplikationsZugriffsArt"]);
            // Set only after the access type was validated, since that validation clears both
            // password fields.
            lZugriff.Kennwort = Kennwort;
            lZugriff.KennwortBestaetigen = Kennwort;
            Assert.Null(lZugriff["Kennwort"]);
            Assert.Null(lZugriff["KennwortBestaetigen"]);
            Assert.True(lWizard.FertigstellenCommand.CanExecute(null));

            // An empty string is the result expected when finishing succeeds.
            Assert.Equal(string.Empty, lWizard.Fertigstellen());
            Assert.True(lWizard.Fertiggestellt);

            // The configuration XML lies in the temp folder and a new start reads it back.
            Assert.True(File.Exists(AALGlobal.GLApplikationsKonfigPfadeUndName));
            // Shows that the file landed under the redirected PROGRAMDATA and not in a real system
            // folder.
            Assert.StartsWith(mOrdner, AALGlobal.GLApplikationsKonfigPfadeUndName);
            // Version numbers equal to the program's show that both databases were created or
            // upgraded, not left at zero.
            Assert.Equal(AALVersion.GLProgrammDBVersionSystem, AALVersion.AktuelleDatenbankVersionSystem);
            Assert.Equal(AALVersion.GLProgrammDBVersionApplikation, AALVersion.AktuelleDatenbankVersionApplikation);
            // Finishing also loads the canton list, which is empty before this test.
            Assert.NotEmpty(AALGlobal.GLListKantoneMitEX);
            using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                // Looks up the administrator by user name alone, then expects the password exactly
                // as it was entered.
                AAPMOBenutzer lAdmin = AAPDBBenutzer.SelectOne(lContext, new AAPMOBenutzer { AAPBEBenutzer = "ADMIN" });
                Assert.Equal(Kennwort, lAdmin.AAPBEPasswort);
                // Exactly one settings row, with user management on and password protection off.
                AAPMOApplKonfiguration lKonfiguration = Assert.Single(AAPDBApplKonfiguration.SelectAll(lContext));
                Assert.True(lKonfiguration.AAPAKBenutzerVerwaltungAktiv);
                Assert.False(lKonfiguration.AAPAKPasswortSchutzAktiv);
            }

            // Clearing the system again makes this check show that KonfigurationLesen took the
            // SQLite value from the file the wizard wrote.
            AALGlobal.GLDatenbankSystem = string.Empty;
            Assert.True(AALProgrammStart.KonfigurationLesen());
            Assert.Equal(((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString(), AALGlobal.GLDatenbankSystem);
        }

        /// <summary>A DB server nobody answers on: the start gets the error text to show instead of an exception.</summary>
        [Fact]
        public void Start_DatenbankServerNichtErreichbar_GibtFehlertext()
        {
            (string, string, string, string) lAlt = (AALGlobal.GLDatenbankServer, AALGlobal.GLDatenbankServerPort, AALGlobal.GLDatenbankBenutzer, AALGlobal.GLDatenbankKennwort);
            // Port 0 lets the operating system pick a free port; the listener is stopped at once,
            // so nothing answers on that port afterwards.
            System.Net.Sockets.TcpListener lListener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            lListener.Start();
            int lPort = ((System.Net.IPEndPoint)lListener.LocalEndpoint).Port;
            lListener.Stop();
            try
            {
                // A MySQL setup aimed at the closed port, so opening the connection fails.
                AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.MYSQ).ToString();
                (AALGlobal.GLDatenbankServer, AALGlobal.GLDatenbankServerPort, AALGlobal.GLDatenbankBenutzer, AALGlobal.GLDatenbankKennwort) = ("127.0.0.1", lPort.ToString(), "galnelor", "Start2024!");

                // The failure comes back as a non-empty text instead of an exception. The finally
                // block restores the server fields, and Dispose restores the database system.
                Assert.False(string.IsNullOrEmpty(AALProgrammStart.DatenbankenErstellenOderUpgraden()));
            }
            finally
            {
                (AALGlobal.GLDatenbankServer, AALGlobal.GLDatenbankServerPort, AALGlobal.GLDatenbankBenutzer, AALGlobal.GLDatenbankKennwort) = lAlt;
            }
        }

        /// <summary>
        /// Checks that a wrong password neither logs in nor navigates, that the right one logs in
        /// and sends exactly one navigation, and that loading the login again logs the user out.
        /// </summary>
        [Fact]
        public void Anmelden_RichtigesUndFalschesKennwort()
        {
            ApplikationMitBenutzerverwaltung();

            List<string> lAktionen = new List<string>();
            object lEmpfaenger = new object();
            // The lambda captures only the list. The messenger keeps only a weak reference to the
            // receiver, which stays alive because the finally block uses it.
            WeakReferenceMessenger.Default.Register<object, ActionTileCenterMainCenterModelMessage>(lEmpfaenger, (r, m) => lAktionen.Add(m.Action));
            try
            {
                // A new login view model; until its fields pass validation, the button stays
                // disabled.
                UCLoginViewModel lLogin = new UCLoginViewModel();

                // Both fields gate the button until the view has validated them.
                Assert.False(lLogin.AnmeldenCommand.CanExecute(null));
                lLogin.AnmeldeName = "ADMIN";
                lLogin.Passwort = "Falsch2024!";
                // The indexer runs the view's validation for each field, and the command only
                // becomes executable after both pass.
                Assert.Null(lLogin["AnmeldeName"]);
                Assert.Null(lLogin["Passwort"]);
                Assert.True(lLogin.AnmeldenCommand.CanExecute(null));

                // A wrong password (its warning box needs a window) leads nowhere.
                lLogin.AnmeldenCommand.Execute(null);
                // No message arrived and no user was set, so a wrong password has no effect.
                Assert.Empty(lAktionen);
                Assert.Null(AALGlobal.GLAngemeldeterBenutzer);

                lLogin.Passwort = Kennwort;
                lLogin.AnmeldenCommand.Execute(null);
                // The list must hold exactly one "center" action; a second send would make this
                // fail.
                Assert.Equal(new[] { "center" }, lAktionen);
                Assert.Equal("ADMIN", AALGlobal.GLAngemeldeterBenutzer.AAPBEBenutzer);

                // Abmelden shows the login again: loaded, it leaves nobody logged in.
                lLogin.LoadedCommand.Execute(null);
                // Loading the login page is what clears the logged-in user.
                Assert.Null(AALGlobal.GLAngemeldeterBenutzer);
            }
            finally
            {
                // Unregistering stops later tests' messages from reaching this list.
                WeakReferenceMessenger.Default.UnregisterAll(lEmpfaenger);
            }
        }

        /// <summary>
        /// Saves a new group and then changes it, checking both the database and the list view
        /// model after each save.
        /// </summary>
        [Fact]
        public void Sicherheitsgruppe_NeuUndGeaendert_InDatenbankUndListe()
        {
            ApplikationMitBenutzerverwaltung();
            // Confirms that the administrator row from the helper passes the login check before
            // the group views are used.
            Assert.True(AAPDBBenutzer.CheckLogin("ADMIN", Kennwort));
            // The detail view model is given no reference to the list, yet the list's collection
            // changes when the detail saves; both are unregistered from the default messenger at
            // the end.
            UCSicherheitsGruppeViewModel lListe = new UCSicherheitsGruppeViewModel { ListSicherheitsGruppe = new System.Collections.ObjectModel.ObservableCollection<AAPMOSicherheitsGruppe>() };
            UCSicherheitsGruppeDetailViewModel lDetail = new UCSicherheitsGruppeDetailViewModel();
            try
            {
                // New group: saved and appended to the list.
                lDetail.Bezeichnung = "Lohnbuero";
                Assert.Null(lDetail["Bezeichnung"]);
                Assert.True(lDetail.SpeichernCommand.CanExecute(null));
                lDetail.SpeichernCommand.Execute(null);
                // Exactly one entry after the first save: a new group is appended.
                AAPMOSicherheitsGruppe lNeu = Assert.Single(lListe.ListSicherheitsGruppe);
                using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    Assert.Equal("Lohnbuero", Assert.Single(AAPDBSicherheitsGruppe.SelectAll(lContext)).AAPSGBezeichnung);
                }

                // The same group changed: its row in the list is replaced, no second one added.
                lListe.AktuelleSicherheitsGruppe = lNeu;
                using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    // Loads the stored row, including its generated ID, into the detail, so the
                    // next save updates that row rather than inserting a new one.
                    lDetail.SetDatenSicherheitsGruppeDetail(AAPDBSicherheitsGruppe.SelectAll(lContext).Single());
                }
                Assert.True(lDetail.SicherheitsGruppeID > 0);
                lDetail.Bezeichnung = "Lohnbuero Bern";
                Assert.Null(lDetail["Bezeichnung"]);
                lDetail.SpeichernCommand.Execute(null);
                // Still exactly one entry, now with the new name: the row was replaced, not added.
                Assert.Equal("Lohnbuero Bern", Assert.Single(lListe.ListSicherheitsGruppe).AAPSGBezeichnung);
                using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    Assert.Equal("Lohnbuero Bern", Assert.Single(AAPDBSicherheitsGruppe.SelectAll(lContext)).AAPSGBezeichnung);
                }
            }
            finally
            {
                WeakReferenceMessenger.Default.UnregisterAll(lListe);
                WeakReferenceMessenger.Default.UnregisterAll(lDetail);
            }
        }

        /// <summary>
        /// Saves the user settings through the view model, then reads the file back into a fresh
        /// structure and compares every value that was set.
        /// </summary>
        [Fact]
        public void Benutzereinstellungen_GespeichertUndWiederGelesen()
        {
            // The user file as the start leaves it (created with the defaults when missing), here in the temp folder.
            // The class's static constructor sets the real user paths and reads that file: it runs first, so the
            // save below goes to the temp folder and no later run reads this test's language.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AOUKonfigurationsDateien).TypeHandle);
            // The user configuration, its paths, the three cultures and the resource culture are
            // saved here and restored in the finally block.
            AALStrukBenutzerKonfigurationen lAlt = AALGlobal.GLBenutzerKonfigurationen;
            string lAltPfad = AALGlobal.GLBenutzerKonfigPfade, lAltDatei = AALGlobal.GLBenutzerKonfigPfadeUndName;
            // Saving applies the language: the cultures are put back afterwards.
            System.Globalization.CultureInfo lAltKultur = Thread.CurrentThread.CurrentCulture, lAltUIKultur = Thread.CurrentThread.CurrentUICulture;
            System.Globalization.CultureInfo lAltStandard = System.Globalization.CultureInfo.DefaultThreadCurrentCulture, lAltUIStandard = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture;
            System.Globalization.CultureInfo lAltResourceKultur = GalneLor.Resources.Resources.AOResource.Culture;
            AALGlobal.GLBenutzerKonfigurationen = new AALStrukBenutzerKonfigurationen();
            AALGlobal.GLBenutzerKonfigPfade = mOrdner;
            AALGlobal.GLBenutzerKonfigPfadeUndName = Path.Combine(mOrdner, "Benutzer.config");
            try
            {
                // Writes the default user file to the temp folder, as the start does when the file
                // is missing.
                AOUKonfigurationsDateien.CreateBenutzerKonfigurationen(AALGlobal.GLBenutzerKonfigurationen);

                UCBenutzerEinstellungenViewModel lEinstellungen = new UCBenutzerEinstellungenViewModel();
                lEinstellungen.SelectedSprache = AALSprache.GetListSprache().Single(s => s.ID == "fr-CH");
                // Takes the last theme and the last window display so that neither is likely to
                // match the defaults.
                lEinstellungen.SelectedTheme = AALGlobal.GetListTheme().Last();
                lEinstellungen.SelectedFontFamily = "Arial";
                lEinstellungen.ZoomValue = 1.25;
                lEinstellungen.TastaturSteuerungEnterAlsTabAktiv = true;
                lEinstellungen.SelectedFensterDarstellung = AALFensterDarstellung.GetFensterDarstellung().Last();
                Assert.True(lEinstellungen.SpeichernCommand.CanExecute(null));
                lEinstellungen.SpeichernCommand.Execute(null);
                // After a successful save, no unsaved changes remain flagged.
                Assert.False(AALGlobal.GLDatenGeaendert);

                // A fresh, empty structure, so every value asserted below must come from the file.
                AALGlobal.GLBenutzerKonfigurationen = new AALStrukBenutzerKonfigurationen();
                AOUKonfigurationsDateien.GetBenutzerKonfigurationen();
                AALStrukBenutzerKonfigurationen lGelesen = AALGlobal.GLBenutzerKonfigurationen;
                Assert.Equal("fr-CH", lGelesen.Sprache);
                Assert.Equal(AALGlobal.GetListTheme().Last().Name, lGelesen.Theme);
                Assert.Equal("Arial", lGelesen.FontFamily);
                // Stored as a percentage: a zoom value of 1.25 times 100 gives 125.
                Assert.Equal(125, lGelesen.ZoomInProzent);
                Assert.True(lGelesen.TastaturSteuerungEnterAlsTabAktiv);
                Assert.Equal(AALFensterDarstellung.GetFensterDarstellung().Last().ID, lGelesen.FensterDarstellung);
            }
            finally
            {
                // Restores the paths and the configuration object before the cultures, which the
                // save changed by applying the French Swiss language.
                AALGlobal.GLBenutzerKonfigurationen = lAlt;
                AALGlobal.GLBenutzerKonfigPfade = lAltPfad;
                AALGlobal.GLBenutzerKonfigPfadeUndName = lAltDatei;
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = lAltStandard;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = lAltUIStandard;
                Thread.CurrentThread.CurrentCulture = lAltKultur;
                Thread.CurrentThread.CurrentUICulture = lAltUIKultur;
                GalneLor.Resources.Resources.AOResource.Culture = lAltResourceKultur;
            }
        }
    }
}
