/*
 * Drives the payroll code tables, the company settings, places of work, bank accounts and the
 * import of pre-entered wage lines against a pair of new SQLite databases for each test. The
 * constructor points the static AALGlobal database settings at files in a temporary folder and
 * creates both schemas. Dispose puts back the six values captured in the field initialisers, drops
 * the messenger handlers registered under mEmpfaenger and deletes the folder. Each test fills in
 * view model properties, calls their save or take-over methods, and listens for their messages
 * through mEmpfaenger. It then opens a fresh AOMandantLohnContextCore to check what reached the
 * database. VorerfassungJahrMitMitarbeiter and Level prepare the year, the employee and the check
 * levels that the import tests hand to UebernehmenExecute.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GalneLor.Tests
{
    // Code tables, company data with its finance institutions and the import of
    // pre-entered wage lines, on a SQLite client DB; the view models are driven without views.
    [Collection("AALGlobal")]
    public class LohnCodeTabellenTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own folder and
        /// database files and never sees rows from another test.
        /// </summary>
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorLohnCode_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initialisers run before the constructor body replaces these globals, so the
        /// captured values are the ones from before the test, and Dispose can restore them.
        /// </summary>
        private readonly string mAltesSystem = AALGlobal.GLDatenbankSystem;
        private readonly string mAlterCS = AALGlobal.GLDatenbankMandantConnectionString;
        private readonly string mAlterAppCS = AALGlobal.GLDatenbankApplikationConnectionString;
        private readonly string mAlterSysCS = AALGlobal.GLDatenbankSystemConnectionString;
        private readonly int mAltesJahr = AALGlobal.GLLOKalenderJahr;
        private readonly AMAMOLOMandantLohn mAlterMandantLohn = AALGlobal.GLMandantLohn;
        /// <summary>
        /// This object is the only registration token for the messenger handlers. The field keeps
        /// it alive while the test runs, because the messenger holds its recipients only weakly,
        /// and UnregisterAll in Dispose removes every handler registered under it.
        /// </summary>
        private readonly object mEmpfaenger = new object();

        public LohnCodeTabellenTests()
        {
            // The folder must exist before the connection strings point into it, or SQLite cannot
            // create the database files there.
            Directory.CreateDirectory(mOrdner);
            TestSetup.LogOff();
            // The database system is stored as the enum's integer value written as a string.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Mandant.sqlite") }.ToString();
            AALGlobal.GLDatenbankApplikationConnectionString = null;
            AALGlobal.GLDatenbankSystemConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "System.sqlite") }.ToString();
            // Both schemas are created before any test runs, so every test starts from empty
            // tables; the using blocks dispose the repositories before the tests open their own
            // contexts.
            using (AOSystemRepositoryCore lSystem = new AOSystemRepositoryCore(AALGlobal.GLDatenbankSystemConnectionString))
                lSystem.DatabaseCreate();
            using AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString);
            lRepository.DatabaseCreate();
        }

        public void Dispose()
        {
            WeakReferenceMessenger.Default.UnregisterAll(mEmpfaenger);
            AALGlobal.GLDatenbankSystem = mAltesSystem;
            AALGlobal.GLDatenbankMandantConnectionString = mAlterCS;
            AALGlobal.GLDatenbankApplikationConnectionString = mAlterAppCS;
            AALGlobal.GLDatenbankSystemConnectionString = mAlterSysCS;
            AALGlobal.GLLOKalenderJahr = mAltesJahr;
            AALGlobal.GLMandantLohn = mAlterMandantLohn;
            // Pooled SQLite connections keep the database files open, and Directory.Delete would
            // then fail; a delete that still fails with IOException is ignored so that cleanup
            // cannot fail the test.
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        // A new department is stored and handed to the code tables as a new row; an exchange
        // rate is stored and then read by the currency conversion.
        [Fact]
        public void Abteilung_UndUmrechnungskurs_Gespeichert()
        {
            SetOrAddInListUCEAbteilungDetailViewModelMessage lNachricht = null;
            // The handler keeps only the last message of this type, and it stays null if the save
            // sends none.
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCEAbteilungDetailViewModelMessage>(mEmpfaenger, (r, m) => lNachricht = m);
            // A null StartAbteilung makes the dialog create a new row, which is why the message is
            // expected to carry Add_in_Messenger rather than Set_in_Messenger.
            UCAbteilungDetailViewModel lVM = new UCAbteilungDetailViewModel { StartAbteilung = null };
            lVM.Bezeichnung = "Verkauf";

            lVM.SpeichernExecute();

            // After a successful save the dialog reports that nothing is left unsaved.
            Assert.False(lVM.MDataChanged);
            Assert.Equal(MessageEnumListAction.Add_in_Messenger, lNachricht?.ListAction);
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                Assert.Equal("Verkauf", Assert.Single(AMADBLOAbteilung.SelectAll(lContext)).AMAABBezeichnung);
                // The exchange rate is written directly through the data layer, and it needs
                // SaveChanges before the separate context below can read it.
                AMADBLOUmrechnungsKurs.Insert(lContext, new AMAMOLOUmrechnungsKurs { AMAUKISOCode = "EUR", AMAUKKurs = 0.95m });
                lContext.SaveChanges();
            }
            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            Assert.Equal(0.95m, AOUTools.GetUmrechnungsKurs(lPruef, "EUR"));
            // No rate is stored for CHF, and the expected result for a currency without a rate is
            // 1.
            Assert.Equal(1m, AOUTools.GetUmrechnungsKurs(lPruef, "CHF"));
        }

        // A changed department replaces the selected row; without a description, or a language
        // whose code exists already, the save is refused and nothing is written.
        [Fact]
        public void Abteilung_OhneBezeichnung_Und_SpracheDoppelt_WirdAbgelehnt()
        {
            // One department and one language are seeded, so that the later saves must update the
            // existing department and collide with the existing language code.
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMADBLOAbteilung.Insert(lContext, new AMAMOLOAbteilung { AMAABBezeichnung = "Alt" });
                AMADBLOSprache.Insert(lContext, new AMAMOLOSprache { AMASPCode = "DE", AMASPBezeichnung = "Deutsch" });
                lContext.SaveChanges();
            }
            AMAMOLOAbteilung lAlt;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                lAlt = Assert.Single(AMADBLOAbteilung.SelectAll(lContext));

            UCAbteilungDetailViewModel lVM = new UCAbteilungDetailViewModel { StartAbteilung = lAlt };
            // A description made only of whitespace counts as missing; the indexer returns the
            // validation message for the named property, and null when the value is valid.
            lVM.Bezeichnung = " ";
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_Bezeichnung_Muss, lVM[nameof(lVM.Bezeichnung)]);
            Assert.False(lVM.SpeichernCanExecute());
            // The save is called directly, bypassing CanExecute. The handler is registered only
            // afterwards, so lNachricht can only hold the message from the later valid save.
            lVM.SpeichernExecute();

            UCSpracheDetailViewModel lSprache = new UCSpracheDetailViewModel { StartSprache = null };
            lSprache.Code = "DE";
            lSprache.Bezeichnung = "Deutsch 2";
            // The message is the resource text with the duplicate code filled in; the next line
            // checks that the placeholder was actually replaced.
            Assert.Equal(string.Format(GalneLor.Resources.Resources.AOResource.VAL_Sprachcode_BereitsVorhanden, "DE"), lSprache[nameof(lSprache.Code)]);
            Assert.DoesNotContain("{0}", lSprache[nameof(lSprache.Code)]);
            Assert.False(lSprache.SpeichernCanExecute());

            SetOrAddInListUCEAbteilungDetailViewModelMessage lNachricht = null;
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCEAbteilungDetailViewModelMessage>(mEmpfaenger, (r, m) => lNachricht = m);
            lVM.Bezeichnung = "Neu";
            lVM.SpeichernExecute();
            // The dialog was started with an existing row, so the list is told to replace that row
            // instead of adding one.
            Assert.Equal(MessageEnumListAction.Set_in_Messenger, lNachricht?.ListAction);
            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Single proves that the change replaced the row instead of inserting a second one.
            Assert.Equal("Neu", Assert.Single(AMADBLOAbteilung.SelectAll(lPruef)).AMAABBezeichnung);
            // The stored language keeps its old description, so the refused duplicate did not
            // overwrite it.
            Assert.Equal("Deutsch", AMADBLOSprache.SelectOne(lPruef, new AMAMOLOSprache { AMASPCode = "DE" })?.AMASPBezeichnung);
        }

        // A new mail template is written to the client DB and handed to the template list.
        [Fact]
        public void EMailVorlage_Gespeichert()
        {
            SetOrAddInListUCEMailVorlageMandantViewModelMessage lNachricht = null;
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCEMailVorlageMandantViewModelMessage>(mEmpfaenger, (r, m) => lNachricht = m);
            // The same module number filters the stored templates at the check below.
            WIEMailVorlagenDetailViewModel lVM = new WIEMailVorlagenDetailViewModel { StartModulID = 60 };
            // The test edits lVM.EMailVorlage only after LoadedCommand has run, so it relies on
            // that command to supply the template object.
            lVM.LoadedCommand.Execute(null);
            lVM.EMailVorlage.AMAMEVBezeichnung = "Lohnabrechnung";
            lVM.EMailVorlage.AMAMEVBetreffzeile = "Ihre Lohnabrechnung";
            lVM.SpeichernCommand.Execute(null);

            // This list message uses the plain Add action, not the Add_in_Messenger action that
            // the department dialog sends.
            Assert.Equal(MessageEnumListAction.Add, lNachricht?.ListAction);
            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AMAMOMandantEMailVorlage lVorlage = Assert.Single(AMADBMandantEMailVorlage.SelectAll(lPruef, 60));
            Assert.Equal("Ihre Lohnabrechnung", lVorlage.AMAMEVBetreffzeile);
        }

        // The company's payroll settings are stored (a first save creates the row), and a bank
        // account entered with its IBAN brings its finance institution into the client.
        [Fact]
        public void Unternehmen_MitFinanzInstitut_Gespeichert()
        {
            UCUnternehmensdatenViewModel lVM = new UCUnternehmensdatenViewModel();
            // Lesen loads the company settings before they are edited; on the empty database the
            // first save has to create the row that is read back with ID 1 below.
            lVM.Lesen();
            lVM.KontaktPersName = "Muster";
            lVM.QSTAktiv = true;
            lVM.SpeichernExecute();
            Assert.False(lVM.MDataChanged);

            object lRefresh = null;
            WeakReferenceMessenger.Default.Register<RefreshUCFinanzInstitutViewModelMessage>(mEmpfaenger, (r, m) => lRefresh = m);
            UCFinanzInstitutKontoDetailViewModel lKonto = new UCFinanzInstitutKontoDetailViewModel { StartFinanzInstitutKonto = null };
            lKonto.KontoBezeichnung = "Lohnkonto";
            lKonto.IBAN = "CH93 0076 2011 6238 5295 7";
            // A null from the indexer means the IBAN passed validation.
            Assert.Null(lKonto[nameof(lKonto.IBAN)]);
            lKonto.SpeichernExecute();

            // Saving the account sends a refresh message to the finance institution list.
            Assert.NotNull(lRefresh);
            UCArbeitsstaetteDetailViewModel lOrt = new UCArbeitsstaetteDetailViewModel { StartArbeitsstaette = null };
            lOrt.InterneNr = "Hof";
            lOrt.Ort = "Bern";
            lOrt.KantonCD = "BE";
            lOrt.SpeichernExecute();
            // The company view model's list already holds the new place of work after the detail
            // dialog saved it, without another call to Lesen.
            Assert.Equal("Hof", Assert.Single(lVM.ListArbeitsstaetten).AMAASInterneNr);
            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AMAMOLOMandantLohn lLohn = AMADBLOMandantLohn.SelectOne(lPruef, new AMAMOLOMandantLohn { AMAMLMandantLohnID = 1 });
            Assert.Equal("Muster", lLohn?.AMAMLKontaktPersName);
            Assert.True(lLohn.AMAMLQSTAktiv);
            // The test expects exactly one finance institution with number 762 after the account
            // save; this test never inserts one directly.
            Assert.Equal(1, AMADBLOFinanzInstitut.CheckExist(lPruef, new AMAMOLOFinanzInstitut { AMAFIBCNrHauptsitz = 762 }));
            AMAMOLOFinanzInstitutKonto lGespeichert = Assert.Single(AMADBLOFinanzInstitutKonto.SelectAll(lPruef));
            // The IBAN is stored without the spaces it was entered with.
            Assert.Equal("CH9300762011623852957", lGespeichert.AMAFIKIBAN);
            Assert.Equal(762, lGespeichert.AMAFIBCNrHauptsitz);
            Assert.Equal("Bern", Assert.Single(AMADBLOMandantArbeitsstaette.SelectAll(lPruef)).AMAASOrt);
        }

        // Closing the company screen asks only while changes are unsaved (the module
        // content view sends the question); saved settings reach the module, so a Fibu link to a
        // third party offers the third-party chart of accounts.
        [Fact]
        public void Unternehmen_SchliessenFragtBeiAenderung_FibuVerknuepfungDritteGilt()
        {
            List<bool> lAntworten = new List<bool>();
            // Sends the close question to every listener and counts the replies that are true. The
            // test only compares counts against the first answer, so other receivers that reply
            // are allowed.
            int Fragen()
            {
                lAntworten.Clear();
                WeakReferenceMessenger.Default.Send(new AONotificationMessageAction("UCUnternehmensdatenViewModelCanClose", b => lAntworten.Add(b)));
                return lAntworten.Count(b => b);
            }
            UCUnternehmensdatenViewModel lVM = new UCUnternehmensdatenViewModel();
            lVM.Lesen();
            int lOhneAenderung = Fragen();
            lVM.FibuVerknuepfung = (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungDritte;
            // One unsaved change adds exactly one true reply, from this view model.
            Assert.Equal(lOhneAenderung + 1, Fragen());

            object lGemeldet = null;
            WeakReferenceMessenger.Default.Register<OnChangedLOUnternehmenEinstellungen>(mEmpfaenger, (r, m) => lGemeldet = m);
            lVM.SpeichernExecute();

            // After the save the count falls back to the value from before the change.
            Assert.Equal(lOhneAenderung, Fragen());
            Assert.NotNull(lGemeldet);
            // The save also updates the global copy of the company's payroll settings, not only
            // the database row.
            Assert.Equal((int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungDritte, AALGlobal.GLMandantLohn?.AMAMLFibuVerknuepfung);
            Assert.True(lVM.KontenplanBearbeitenCommand.CanExecute(null));
        }

        // Working times entered for a new place of work are written with it, one added to the
        // stored place is written by its own dialog, and the employee dialog offers both; a
        // working time without hours or lessons is refused.
        [Fact]
        public void Arbeitsstaette_Arbeitszeiten_Geschrieben_UndImMitarbeiterdialogAngeboten()
        {
            UCArbeitsstaetteDetailViewModel lOrt = new UCArbeitsstaetteDetailViewModel { StartArbeitsstaette = null };
            lOrt.InterneNr = "Hof";
            lOrt.Ort = "Bern";
            lOrt.KantonCD = "BE";
            // ID 0 means the place of work is not stored yet, so the working time is kept in the
            // open place dialog instead of being written on its own.
            UCArbeitsstaetteDetailDetailViewModel lZeit = new UCArbeitsstaetteDetailDetailViewModel { StartArbeitsstaetteID = 0, StartArbeitsstaetteDetail = null };
            // The working time cannot be saved before hours per week or lessons per week are set.
            Assert.False(lZeit.SpeichernCanExecute());
            lZeit.ArbeitsZeitProWoche = 42;
            lZeit.SpeichernExecute();
            // The working time now sits in the place dialog's list and is written only by the
            // place's save on the next line.
            Assert.Single(lOrt.ListArbeitsstaetteDetail);
            lOrt.SpeichernExecute();

            AMAMOLOMandantArbeitsstaette lGespeichert;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                lGespeichert = Assert.Single(AMADBLOMandantArbeitsstaette.SelectAll(lContext));
            // This dialog receives the ID of the stored place, so its save writes the working time
            // to the database at once.
            UCArbeitsstaetteDetailDetailViewModel lZweite = new UCArbeitsstaetteDetailDetailViewModel { StartArbeitsstaetteID = lGespeichert.AMAASArbeitsstaetteID, StartArbeitsstaetteDetail = null };
            lZweite.LektionenProWoche = 10;
            lZweite.SpeichernExecute();

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            List<AMAMOLOMandantArbeitsstaetteDetail> lAngebot = AMADBLOMandantArbeitsstaetteDetail.SelectAllForCombobox(lPruef).ToList();
            // Both working times appear in the pick list: detail 1, written with the place, and
            // detail 2, written by the second dialog.
            Assert.Equal(2, lAngebot.Count);
            // The display text of an entry starts with the internal number of its place of work.
            Assert.Contains(lAngebot, d => d.AMAADDetailID == 1 && d.AMAADArbeitsZeitProWoche == 42 && d.DisplayTextCombobox.StartsWith("Hof"));
            Assert.Contains(lAngebot, d => d.AMAADDetailID == 2 && d.AMAADLektionenProWoche == 10);
        }

        // An IBAN with wrong check digits, or a foreign one, is refused; so is a deputy switched
        // on without a name.
        [Fact]
        public void FinanzInstitutKonto_IbanFalsch_WirdAbgelehnt()
        {
            UCFinanzInstitutKontoDetailViewModel lKonto = new UCFinanzInstitutKontoDetailViewModel { StartFinanzInstitutKonto = null };
            lKonto.KontoBezeichnung = "Lohnkonto";
            // This IBAN differs from the one accepted in Unternehmen_MitFinanzInstitut_Gespeichert
            // only in its check digits.
            lKonto.IBAN = "CH94 0076 2011 6238 5295 7";
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_IBAN_NichtGueltig, lKonto[nameof(lKonto.IBAN)]);
            // A well-formed IBAN with a foreign country code gets a separate message of its own.
            lKonto.IBAN = "DE89370400440532013000";
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_IBAN_LandCD, lKonto[nameof(lKonto.IBAN)]);
            Assert.False(lKonto.SpeichernCanExecute());
            // The refused save is called anyway; the empty account table at the end shows that it
            // wrote nothing.
            lKonto.SpeichernExecute();

            UCUnternehmensdatenViewModel lVM = new UCUnternehmensdatenViewModel();
            lVM.Lesen();
            // Switching the deputy on makes either a company name or a person name mandatory, and
            // the message is reported on StvFirmenname.
            lVM.StellvertreterAktiv = true;
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_Firmenname_UndOder_Name_Muss, lVM[nameof(lVM.StvFirmenname)]);
            Assert.False(lVM.SpeichernCanExecute());

            UCArbeitsstaetteDetailViewModel lOrt = new UCArbeitsstaetteDetailViewModel { StartArbeitsstaette = null };
            lOrt.InterneNr = "Hof";
            lOrt.Ort = "Bern";
            // A place of work without a canton is refused, and the final check shows that nothing
            // was written.
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_Kanton_Muss, lOrt[nameof(lOrt.KantonCD)]);
            lOrt.SpeichernExecute();

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            Assert.Empty(AMADBLOFinanzInstitutKonto.SelectAll(lPruef));
            Assert.Empty(AMADBLOMandantArbeitsstaette.SelectAll(lPruef));
        }

        // An AbaConnect file is read; its line, assigned to the employee of its personnel
        // number, is written to the employee's pre-entry of the period.
        [Fact]
        public void Import_ZeileDemMitarbeiterZugeteilt()
        {
            // Saving a new calendar year 2024 through its dialog gives the year its wage types,
            // and the first of them is used in the file.
            WIKalenderjahrDetailViewModel lJahr = new WIKalenderjahrDetailViewModel();
            lJahr.SetKalenderjahr(null);
            lJahr.Jahr = 2024;
            lJahr.SpeichernExecute();
            int lLohnartNr;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                lLohnartNr = AMADBLOLohnart.SelectAll(lContext, 2024).First().AMALALohnartNr;
            string lDatei = Path.Combine(mOrdner, "Import.xml");
            // The file holds one SAVE record for personnel number 7 in period 3, with a quantity,
            // a rate and an information text.
            File.WriteAllText(lDatei, "<AbaConnectContainer><Task><Parameter><Application>LOHN</Application><Id>Vorerfassung</Id><MapId>1</MapId><Version>2015.00</Version></Parameter>"
                + "<Transaction id=\"1\"><Record mode=\"SAVE\"><Personalnummer>7</Personalnummer><Jahr>2024</Jahr><Periode>3</Periode><LohnartNr>" + lLohnartNr
                + "</LohnartNr><MengeBasis>8.5</MengeBasis><Ansatz>30</Ansatz><Information>Überzeit</Information></Record></Transaction></Task></AbaConnectContainer>");
            AALStrukVorerfassungImport lImport = WIVorerfassungImportDetailViewModel.DateiLesen(lDatei);
            // Error is compared with true, so a null value also counts as no error.
            Assert.False(lImport.Error.Error == true);
            Assert.Equal("LOHN", lImport.AbaParameter.Application);
            AALStrukVorerfassungImportTransaction lZeile = Assert.Single(lImport.AbaListTransaction);
            Assert.Equal("SAVE", lZeile.Mode);
            // The quantity is read from the text 8.5 as a decimal.
            Assert.Equal(8.5m, lZeile.MengeBasis);

            AMAMOLOMitarbeiter lMitarbeiter;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The employee is given the personnel number used in the file and becomes ID 1 in
                // the empty table.
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 7, AMAMIName = "Muster", AMAMIVorname = "Anna" });
                lContext.SaveChanges();
                lMitarbeiter = AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1 });
            }
            // The employee and the check level are set by hand, as the check would set them.
            lZeile.Mitarbeiter = lMitarbeiter;
            // OK, the level the check gives a line it passes.
            lZeile.ValidierungsMeldung = new AALValidierungsMeldung { FehlerLevel = Level(5) };
            WIVorerfassungImportDetailViewModel lVM = new WIVorerfassungImportDetailViewModel { ListTransaktion = new() { lZeile } };
            lVM.UebernehmenExecute();

            // If the assertion fails, the dialog's message is printed with it.
            Assert.True(lVM.DialogResult, lVM.Meldung);
            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // The pre-entered line is found by year, period, employee and wage type.
            AMAMOLOVorerfassungLA lLA = AMADBLOVorerfassungLA.SelectOne(lPruef, new AMAMOLOVorerfassungLA { AMAKJJahr = 2024, AMAAPPeriodeID = 3, AMAMIMitarbeiterID = lMitarbeiter.AMAMIMitarbeiterID, AMALALohnartNr = lLohnartNr });
            Assert.Equal(30m, lLA?.AMAVLAnsatz);
            // The file's Information text is stored as the line's memo text.
            Assert.Equal("Überzeit", lLA.AMAVLMemoText);
        }

        // A file whose middle line has an unknown wage type (4711) for a known employee. The
        // check (AOLOValidierungVorerfassung) cannot run here, so the lines get the levels it
        // gives: OK (5) for known wage types, Information (1, 40040) for 4711. The take-over
        // writes the lines before and after it and leaves it out.
        [Fact]
        public void Import_UnbekannteLohnart_ZeileAusgelassen()
        {
            List<int> lLohnartNr = VorerfassungJahrMitMitarbeiter();
            string lDatei = Path.Combine(mOrdner, "Import.xml");
            File.WriteAllText(lDatei, "<AbaConnectContainer><Task><Parameter><Application>LOHN</Application><Id>Vorerfassung</Id><MapId>1</MapId><Version>2015.00</Version></Parameter>"
                + string.Concat(new[] { lLohnartNr[0], 4711, lLohnartNr[1] }.Select(n => "<Transaction><Record mode=\"SAVE\"><Personalnummer>7</Personalnummer><Jahr>2024</Jahr><Periode>3</Periode><LohnartNr>" + n
                + "</LohnartNr></Record></Transaction>")) + "</Task></AbaConnectContainer>");
            List<AALStrukVorerfassungImportTransaction> lZeilen = WIVorerfassungImportDetailViewModel.DateiLesen(lDatei).AbaListTransaction;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                foreach (AALStrukVorerfassungImportTransaction lZeile in lZeilen)
                {
                    // Every line is given the employee with ID 1, the one with personnel number 7.
                    lZeile.Mitarbeiter = AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1 });
                    lZeile.ValidierungsMeldung = new AALValidierungsMeldung { FehlerLevel = Level(lZeile.LohnartNr == 4711 ? 1 : 5) };
                }
            }
            WIVorerfassungImportDetailViewModel lVM = new WIVorerfassungImportDetailViewModel { ListTransaktion = new(lZeilen) };
            lVM.UebernehmenExecute();

            Assert.True(lVM.DialogResult, lVM.Meldung);
            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Only the two known wage types are stored, and 4711 is missing.
            Assert.Equal(new[] { lLohnartNr[0], lLohnartNr[1] }, AMADBLOVorerfassungLA.SelectAll(lPruef).Select(s => s.AMALALohnartNr).OrderBy(n => n));
        }

        // The file re-sends a wage type the employee has pre-entered with quantity and rate
        // (1010). The check returns that line twice (40080 and 40090, warnings, the second a clone
        // of the line); the take-over writes it once. The file holds 1100 twice: each line is
        // written in turn, the later one changing the earlier, and the file's next line is stored
        // too. Each line carries the amount the grid computes from it, quantity x rate.
        [Fact]
        public void Import_VorerfassteZeileMitMengeUndAnsatz_AndereZeilenGespeichert()
        {
            VorerfassungJahrMitMitarbeiter();
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Wage type 1010 is already pre-entered for the period with quantity 2 and rate
                // 10.
                AMADBLOVorerfassungLA.Insert(lContext, new AMAMOLOVorerfassungLA { AMAKJJahr = 2024, AMAAPPeriodeID = 3, AMAMIMitarbeiterID = 1, AMALALohnartNr = 1010, AMAVLMengeBasis = 2, AMAVLAnsatz = 10 });
                lContext.SaveChanges();
            }
            string lDatei = Path.Combine(mOrdner, "Import.xml");
            File.WriteAllText(lDatei, "<AbaConnectContainer><Task><Parameter><Application>LOHN</Application><Id>Vorerfassung</Id><MapId>1</MapId><Version>2015.00</Version></Parameter>"
                + string.Concat(new[] { (1100, "2"), (1100, "3"), (1010, "8.5") }.Select(z => "<Transaction><Record mode=\"SAVE\"><Personalnummer>7</Personalnummer><Jahr>2024</Jahr><Periode>3</Periode><LohnartNr>" + z.Item1
                + "</LohnartNr><MengeBasis>" + z.Item2 + "</MengeBasis><Ansatz>30</Ansatz></Record></Transaction>")) + "</Task></AbaConnectContainer>");
            List<AALStrukVorerfassungImportTransaction> lZeilen = WIVorerfassungImportDetailViewModel.DateiLesen(lDatei).AbaListTransaction;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                foreach (AALStrukVorerfassungImportTransaction lZeile in lZeilen)
                {
                    // As the check gives them: the employee, the wage type and the level.
                    lZeile.Mitarbeiter = AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1 });
                    // The wage type is loaded for each line; the existing comment lists it among
                    // what the check supplies.
                    lZeile.Lohnart = AMADBLOLohnart.SelectOneNEU(lContext, new AMAMOLOLohnart { AMAKJJahr = 2024, AMALALohnartNr = lZeile.LohnartNr.Value });
                    lZeile.ValidierungsMeldung = new AALValidierungsMeldung { FehlerLevel = Level(lZeile.LohnartNr == 1010 ? 2 : 5) };
                }
            }
            // Appends a copy of the 1010 line, as the check returns it a second time.
            lZeilen.Add(lZeilen[2].Clone<AALStrukVorerfassungImportTransaction>());
            WIVorerfassungImportDetailViewModel lVM = new WIVorerfassungImportDetailViewModel { ListTransaktion = new(lZeilen) };
            lVM.UebernehmenExecute();

            Assert.True(lVM.DialogResult, lVM.Meldung);
            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // 1010 holds 8.5 at rate 30, so its amount is 8.5 × 30 = 255, and its old quantity 2
            // is replaced. 1100 keeps the later line, 3 × 30 = 90, and the line with quantity 2
            // leaves no second row.
            Assert.Equal(new (int, decimal?, decimal?)[] { (1010, 8.5m, 255m), (1100, 3m, 90m) },
                AMADBLOVorerfassungLA.SelectAll(lPruef).OrderBy(s => s.AMALALohnartNr).Select(s => (s.AMALALohnartNr, s.AMAVLMengeBasis, s.AMAVLBetrag)));
        }

        // Pre-entry by hand: the employee view's pick list (ListLohnart; the screen's view model cannot be
        // built here, its constructor loads WPF types) is read with the call its SelectedMitarbeiter
        // makes: the period's wage types the employee's grid does not hold yet, neither pre-entered
        // (1000), nor a standing line of the employee (1010), nor a client pre-entry wage type (1100).
        [Fact]
        public void Vorerfassung_Auswahlliste_OhneVorerfassteLohnarten()
        {
            List<int> lLohnartNr = VorerfassungJahrMitMitarbeiter();
            // All three wage types must be allowed in period 3, otherwise leaving them out of the
            // result would prove nothing.
            Assert.Equal(new[] { 1000, 1010, 1100 }, lLohnartNr.Intersect(new[] { 1000, 1010, 1100 }));
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AMADBLOVorerfassungLA.Insert(lContext, new AMAMOLOVorerfassungLA { AMAKJJahr = 2024, AMAAPPeriodeID = 3, AMAMIMitarbeiterID = 1, AMALALohnartNr = 1000 });
            // The repository works on the same context, so the single SaveChanges below commits
            // all three inserts together.
            new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOMitarbeiterLA { AMAKJJahr = 2024, AMAMIMitarbeiterID = 1, AMALALohnartNr = 1010, AMAMLMengeBasis = 100, AMAMLAnsatz = 30 });
            new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOMandantVorerfassungLA { AMAKJJahr = 2024, AMALALohnartNr = 1100 });
            lContext.SaveChanges();

            AMAMOLOMitarbeiter lMitarbeiter = AMADBLOMitarbeiter.SelectOne(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = 1 });
            // Except keeps the sorted order of lLohnartNr, so it compares element by element with
            // the sorted result.
            Assert.Equal(lLohnartNr.Except(new[] { 1000, 1010, 1100 }), AMADBLOLohnart.SelectAllNotInVorerfassung(lContext, lMitarbeiter, 2024, 3).Select(l => l.AMALALohnartNr).OrderBy(n => n));
        }

        // A check level without its constructor, which loads the level's image (a WPF type).
        internal static AALFehlerLevel Level(int pFehlerTyp)
        {
            // GetUninitializedObject skips every constructor, so all fields keep their default
            // values and only FehlerTyp is set.
            AALFehlerLevel lLevel = (AALFehlerLevel)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(AALFehlerLevel));
            lLevel.FehlerTyp = pFehlerTyp;
            return lLevel;
        }

        // Year 2024 with its standard wage types and employee 7 (ID 1);
        // returns the numbers of the wage types allowed in the pre-entry of period 3.
        private static List<int> VorerfassungJahrMitMitarbeiter()
        {
            WIKalenderjahrDetailViewModel lJahr = new WIKalenderjahrDetailViewModel();
            lJahr.SetKalenderjahr(null);
            lJahr.Jahr = 2024;
            lJahr.SpeichernExecute();
            // Sets the global calendar year; Dispose restores it from mAltesJahr.
            AALGlobal.GLLOKalenderJahr = 2024;
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 7, AMAMIName = "Muster", AMAMIVorname = "Anna" });
            lContext.SaveChanges();
            // The numbers come back sorted in ascending order, which later tests rely on for
            // positional indexing and comparison.
            return AMADBLOLohnart.SelectAllAuswahl(lContext, 2024, 3).Select(l => l.AMALALohnartNr).OrderBy(n => n).ToList();
        }

        // A file that is no AbaConnect file is refused before any line is read.
        [Fact]
        public void Import_FalscheDatei_WirdAbgelehnt()
        {
            string lDatei = Path.Combine(mOrdner, "Falsch.xml");
            // Plain text that is not XML at all.
            File.WriteAllText(lDatei, "kein xml");
            AALStrukVorerfassungImport lImport = WIVorerfassungImportDetailViewModel.DateiLesen(lDatei);
            // The error flag is set and the transaction list is empty but not null.
            Assert.True(lImport.Error.Error == true);
            Assert.Empty(lImport.AbaListTransaction);
        }
    }
}
