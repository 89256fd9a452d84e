/*
 * Creates or upgrades the system and application databases and seeds the initial rows of a new
 * client database and its default user accounts. When a database is missing, the code creates any
 * folders a local database type needs, creates the database, and stores the program's schema
 * version under a parameter code. It then runs the seeding routine. When the database exists, the
 * stored version is read and compared with the program's version, and upgrade steps run only when
 * the two differ. Upgrade failures come back as an AALStrukTest with Flag set and a formatted
 * message, while creation and seeding failures are logged and rethrown. The shared static fields
 * AktuelleDatenbankVersionSystem and AktuelleDatenbankVersionApplikation are written here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.WindowsUI;
using System.IO;
using GalneLor.Datenbank;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    public static partial class AALVersion
    {
        /// <summary>
        /// Datenbank Upgrad
        /// </summary>
        #region Upgrade-Funktionen / Sicherheitsfunktionen

        /// <summary>
        /// Initialisieren Applikations-Daten
        /// </summary>
        /// <param name="SicherheitsGruppe"></param>
        private static void InitialisierenAPDB_AAPBenutzer_SuperAdminUser(AOApplikationContextCore pContextApplikation, Model.AAPMOSicherheitsGruppe pSicherheitsGruppe)
        {
            ////
            // Wird immer beim Start der Applikation überprüft. Wenn der Superadmin nicht existiert,
            // wird dieser wieder neu erstellt.
            ////
            try
            {
                // No lookup for an existing SUPERADMIN happens in this method. Each call inserts a
                // new row, so the caller must call it only when the account is absent.
                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBApplikation_Start_InitalisierungMasterBenutzer);

                // Benutzer Super anlegen
                var wAAPMOBenutzer = new Model.AAPMOBenutzer();
                wAAPMOBenutzer.AAPBEName = "SUPERADMIN";
                wAAPMOBenutzer.AAPBEVorname = "SUPERADMIN";
                wAAPMOBenutzer.AAPBEStatus = true;
                // The user type is 1 here and 2 for the ADMIN account created below, so the two
                // default accounts can be told apart by this value.
                wAAPMOBenutzer.AAPBEBenutzerTyp = 1;
                wAAPMOBenutzer.AAPBEAbteilung = "";
                wAAPMOBenutzer.AAPBEBenutzer = "SUPERADMIN";
                wAAPMOBenutzer.AAPBEPasswort = "<default-admin-password>";
                // The group is linked only through its ID. The navigation property is cleared on
                // the next line so that the insert receives just the foreign key and not the group
                // object.
                wAAPMOBenutzer.AAPSGSicherheitsGrID = pSicherheitsGruppe.AAPSGSicherheitsGrID;
                wAAPMOBenutzer.AAPMOSicherheitsGruppe = null;
                AAPDBBenutzer.Insert(pContextApplikation, wAAPMOBenutzer);

                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBApplikation_Ende_InitalisierungMasterBenutzer);
            }
            catch (IOException prmException)
            {
                // Only IOException is caught and logged here. Any other exception leaves the
                // method without this log entry, and the bare throw keeps the original stack
                // trace.
                AALGlobalLog.Write(TraceLevel.Error, prmException.Message, true);
                throw;
            }
        }


        /// <summary>
        /// Initialisieren Admin-Benutzer für jeden neuen Mandant
        /// </summary>
        /// <param name="SicherheitsGruppe"></param>
        private static void InitialisierenAPDB_AAPBenutzer_AdminUser(AOApplikationContextCore pContextApplikation, Model.AAPMOSicherheitsGruppe pSicherheitsGruppe)
        {
            ////
            // Wird immer beim Start der Applikation überprüft. Wenn der Administrator nicht existiert,
            // wird diesr wieder neu erstellt.
            ////
            try
            {
                // It writes the same start and end log texts as the SUPERADMIN routine, so the log
                // alone does not show which default account was created.
                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBApplikation_Start_InitalisierungMasterBenutzer);


                // Benutzer Admin anlegen
                var wAAPMOBenutzer = new Model.AAPMOBenutzer();
                wAAPMOBenutzer.AAPBEName = "ADMIN";
                wAAPMOBenutzer.AAPBEVorname = "ADMIN";
                wAAPMOBenutzer.AAPBEStatus = true;
                // Type 2 separates this per-client administrator from the SUPERADMIN account,
                // which uses type 1.
                wAAPMOBenutzer.AAPBEBenutzerTyp = 2;
                wAAPMOBenutzer.AAPBEAbteilung = "";
                wAAPMOBenutzer.AAPBEBenutzer = "ADMIN";
                // The password depends on the configured access-control mode. In the Applikation
                // mode the account takes the globally configured access password, and in every
                // other mode it gets the fixed default.
                if (AALGlobal.GLApplZugriffskontrollArt == (int)AALGlobal.AALEnumZugriffskontrollArt.Applikation)
                {
                    wAAPMOBenutzer.AAPBEPasswort = AALGlobal.GLApplZugriffskontrollKennwort;
                }
                else
                {
                    wAAPMOBenutzer.AAPBEPasswort = "<default-admin-password>";
                }
                // As with SUPERADMIN, only the group ID is set, and the navigation property is
                // nulled so the insert does not carry the group object.
                wAAPMOBenutzer.AAPSGSicherheitsGrID = pSicherheitsGruppe.AAPSGSicherheitsGrID;
                wAAPMOBenutzer.AAPMOSicherheitsGruppe = null;
                AAPDBBenutzer.Insert(pContextApplikation, wAAPMOBenutzer);

                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBApplikation_Ende_InitalisierungMasterBenutzer);
            }
            catch (IOException prmException)
            {
                AALGlobalLog.Write(TraceLevel.Error, prmException.Message, true);
                throw;
            }
        }


        /// <summary>
        /// The method restores sample client data from a backup archive through the interactive
        /// restore window. The pMandant argument is not read in the body.
        /// </summary>
        private static void InitialisierenMandantBrirelioDatenNEU(Model.AAPMOMandant pMandant)
        {
            try
            {
                // If the backup archive is not at the configured path, the method does nothing and
                // shows no message.
                if (AALGlobal.FileExist(AOLOTools.GLXmlBrirelioSicherungsFilePfadAndName))
                {
                    // This pulls the Info.xml entry out of the archive as a stream. The returned
                    // structure carries either that stream or an error description in StrukError.
                    AALStrukDatensicherungEntpacken wFilesUndSpaltennamen = AOUDatensicherung.GetStreamFromDatenSicherung(AOLOTools.GLXmlBrirelioSicherungsFilePfadAndName, "Info.xml",
                        "<backup-archive-password>", 10, true);

                    // On an extraction error the user sees the message and the restore window is
                    // never opened.
                    if (wFilesUndSpaltennamen.StrukError.Error == true)
                    {
                        // Fehler anzeigen
                        AALGlobal.SetMouseCursorToNull();
                        // The cursor is reset before each message box so the box is not shown
                        // under a wait cursor.
                        WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow,
                           wFilesUndSpaltennamen.StrukError.Message,
                           Resources.Resources.AOResource.TXT_Fehler,
                           MessageBoxButton.OK,
                           MessageBoxImage.Error);
                    }
                    else
                    {
                        AALStrukDatensicherungZurueckHolenInfo wInfoDatei;
                        // The info file is read as an XMLBrirelio backup, and its client list is
                        // used to preselect what the restore should bring back.
                        wInfoDatei = AOUDatensicherung.DatensicherungInfoDateiZurueckHolen(wFilesUndSpaltennamen.XMLStream, Global.AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.XMLBrirelio);

                        var wWindow = new WIDatensicherungErstellenAusfuehrenView();
                        var wVM = new WIDatensicherungErstellenAusfuehrenViewModel();

                        wWindow.Owner = Application.Current.MainWindow;
                        wWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                        // Zurückholen
                        AALStrukDatensicherungZurueckHolen wStart = new AALStrukDatensicherungZurueckHolen();
                        wStart.DatenSicherungsPfadUndDateiName = AOLOTools.GLXmlBrirelioSicherungsFilePfadAndName;
                        wStart.DatenSicherungsArt = (int)Global.AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.XMLBrirelio;
                        // A new list is built from the info file's clients, so every client listed
                        // in the archive is handed to the restore.
                        wStart.ListAuswahlMandant = new List<Global.AALStrukDatensicherungZurueckHolenInfoMandant>(wInfoDatei.ListAuswahlMandant);

                        // Only the restore settings are filled, and the creation settings stay
                        // null. The same view model and window serve both backup creation and
                        // restore.
                        wVM.StartDatensicherungErstellenAngaben = null;
                        wVM.StartDatensicherungZurueckHolenAngaben = wStart;
                        wVM.StartOwnerWindow = wWindow;

                        wWindow.DataContext = wVM;
                        // ShowDialog blocks until the window closes. Its DialogResult then decides
                        // between the success message and the error message.
                        wWindow.ShowDialog();

                        if (wWindow.DialogResult == true)
                        {
                            AALGlobal.SetMouseCursorToNull();
                            WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow,
                               Resources.Resources.AOResource.MSG_Testdaten_Erfolgreich_erstellt,
                               Resources.Resources.AOResource.TXT_Information,
                               MessageBoxButton.OK,
                               MessageBoxImage.Information);

                            // After the success message the wait cursor is set again, because the
                            // caller continues with further initialisation work.
                            AALGlobal.SetMouseCursorToWait();
                        }
                        else
                        {
                            // On a cancelled or failed run, the view model's Result supplies the
                            // detail text appended to the generic error message.
                            AALStrukError wResult = wVM.Result;

                            AALGlobal.SetMouseCursorToNull();
                            WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow,
                               Resources.Resources.AOResource.MSG_Testdaten_Erstellen_Fehler + Environment.NewLine + wResult.Message,
                               Resources.Resources.AOResource.TXT_Fehler,
                               MessageBoxButton.OK,
                               MessageBoxImage.Error);
                        }

                        // The window is used through IAOCleanup so it can release its resources
                        // once the dialog has been handled, on both the success and the error
                        // path.
                        IAOCleanup wCleanup = wWindow;
                        if (wCleanup != null)
                        {
                            wCleanup.AOCleanup();
                        }

                        wWindow = null;
                        wVM = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with the flag set to true and rethrown, so the caller's
                // startup sequence stops as well.
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw;
            }
        }


        /// <summary>
        /// Initialisierung Mandant Daten aus BrirelioDaten
        /// </summary>
        private static void InitialisierenMandantBrirelioDaten(Model.AAPMOMandant pMandant)
        {
            // Initiale Daten des Mandanten

            try
            {
                // All Brirelio seeding steps share one client-database context, and the connection
                // is checked open before the first step runs.
                using (AOMandantLohnContextCore wContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(wContextMandantLohn);

                    // The steps run in a fixed sequence. Base lists such as language, department,
                    // group, rate, calendar year and period come before wage types, client
                    // settings, insurances, employees and pre-entry data.
                    AOLOTools.InitialisierenMADB_BrirelioDaten_Sprache(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_Abteilung(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_Gruppe(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_UmrechnungsKurs(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_Kalenderjahr(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_Abrechnungsperiode(wContextMandantLohn);

                    // The value 0 is passed unchanged to InitialisierenMADB_Lohnarten as its
                    // take-over argument.
                    int wLohnartenXmlUebernehmen = 0;
                    AOLOTools.InitialisierenMADB_Lohnarten(wContextMandantLohn, wLohnartenXmlUebernehmen);

                    AOLOTools.InitialisierenMADB_BrirelioDaten_MandantLohn(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_MandantArbeitsstaette(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_MandantQST(wContextMandantLohn);

                    AOLOTools.InitialisierenMADB_BrirelioDaten_Versicherung(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_VersicherungDetail(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_VersicherungFAKAnsatz(wContextMandantLohn);


                    AOLOTools.InitialisierenMADB_BrirelioDaten_Mitarbeiter(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_MitarbeiterEinAustritt(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_MitarbeiterKind(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_MitarbeiterLA(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_MitarbeiterVersicherung(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_MitarbeiterAuszahlung(wContextMandantLohn);

                    AOLOTools.InitialisierenMADB_BrirelioDaten_Aufgabe(wContextMandantLohn);



                    AOLOTools.InitialisierenMADB_BrirelioDaten_MandantVorerfassungLA(wContextMandantLohn);
                    AOLOTools.InitialisierenMADB_BrirelioDaten_VorerfassungLA(wContextMandantLohn);

                    // A single SaveChanges at the end writes whatever the steps left pending in
                    // the context. If an earlier step throws, those pending changes are not saved
                    // by this call.
                    wContextMandantLohn.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw;
            }
        }


        /// <summary>
        /// Initialisierungsfunktionen Mandant-DB
        /// </summary>
        private static void InitialisierenMandantDB(Model.AAPMOMandant pMandant)
        {
            // Initiale Daten des Mandanten

            try
            {
                // The method seeds a new client database: it inserts the wage client and CHF rate,
                // opens one calendar year, adds languages only in test-data mode, then saves
                // everything in one SaveChanges.
                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBMandant_Start_Initialisierung);

                using (AOMandantLohnContextCore wContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(wContextMandantLohn);

                    // The wage client and the CHF rate are inserted before the calendar year is
                    // opened, on the same context.
                    InitialisierenMADB_AMALohnMandant(wContextMandantLohn, pMandant);
                    InitialisierenMADB_AMAUmrechungsKurs(wContextMandantLohn);

                    Global.ALOStrukturKalenderjahrEroeffnen wParameter = new Global.ALOStrukturKalenderjahrEroeffnen();
                    Model.AMAMOLOKalenderjahr wKalenderjahr = new Model.AMAMOLOKalenderjahr();
                    // The opened year is the current year, limited to at most 2024. For example,
                    // 2023 stays 2023, while 2026 becomes 2024.
                    int wJahr = DateTime.Now.Year;
                    if (wJahr >= 2025)
                    {
                        wJahr = 2024;
                    }
                    wKalenderjahr.AMAKJJahr = wJahr;
                    wKalenderjahr.AMAKJBezeichnung = "Kalenderjahr " + wKalenderjahr.AMAKJJahr.ToString();
                    wKalenderjahr.AMAKJStatus = 1;
                    wParameter.Jahr = wKalenderjahr;
                    // Only the wage types from XML are taken over. Every other take-over switch is
                    // off, and the employee status for the take-over is 1.
                    wParameter.UebernahmeLohnartenXML = true;
                    wParameter.UebernahmeLohnarten = false;
                    wParameter.UebernahmeMitarbeiterLohnarten = false;
                    wParameter.UebernahmeVersicherungen = false;
                    wParameter.UebernahmeMitarbeiterVersicherungen = false;
                    wParameter.UebernahmeLohnKontoplan = false;
                    wParameter.UebernahmeMitarbeiterStatus = 1;
                    // KalenderjahrEroeffnen receives the context and the parameter structure, so
                    // the year is added to the same unit of work that is saved below.
                    AOLOTools.KalenderjahrEroeffnen(wContextMandantLohn, wParameter);

                    // Prüfung, ob Testdaten eingefügt werden
                    if (AALGlobal.GLTestDatenErzeugen == true)
                    {
                        InitialisierenMADB_AMASprachen(wContextMandantLohn);
                    }

                    // This is the only SaveChanges in this method, so the inserts above are
                    // written together.
                    wContextMandantLohn.SaveChanges();
                }
                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBMandant_Ende_Initialisierung);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw;
            }
        }


        /// <summary>
        /// Initialisieren Parameter Mandant-DB
        /// </summary>
        private static void InitialisierenMADB_AMAParameter(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                // Stores the program's client-database schema version under code MADBVE. It is the
                // client-side counterpart of the SYDBVE and APDBVE entries written for the system
                // and application databases.
                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBMandant_Start_InitialisierungParameter);

                // DB-Version
                var wAMAMOParameter = new Model.AMAMOParameter();
                wAMAMOParameter.AMAPACode = "MADBVE";
                wAMAMOParameter.AMAPAWert = GLProgrammDBVersionMandant.ToString();
                AMADBParameter.Insert(pContextMandantLohn, wAMAMOParameter);
                wAMAMOParameter = null;

                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBMandant_Ende_InitialisierungParameter);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw;
            }
        }


        /// <summary>
        /// Initialisieren Lohn-Mandant
        /// </summary>
        private static void InitialisierenMADB_AMALohnMandant(AOMandantLohnContextCore pContextMandantLohn, Model.AAPMOMandant pMandant)
        {
            try
            {
                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBMandant_Start_InitialisierungLohnMandant);

                // Lohnmandant anlegen
                var wAMAMLOMandantLohn = new Model.AMAMOLOMandantLohn();
                // The wage client always gets ID 1, so the client database is seeded with exactly
                // one such row.
                wAMAMLOMandantLohn.AMAMLMandantLohnID = 1;
                // The payment-order folder defaults to the application path until it is changed.
                wAMAMLOMandantLohn.AMAMLZahlungsauftragPfad = AALGlobal.GLApplikationsPfad;
                wAMAMLOMandantLohn.AMAMLZahlungsauftragSort = 1; // Position
                wAMAMLOMandantLohn.AMAMLTextZuLohnabrechungsZeile = 1;

                AMADBLOMandantLohn.Insert(pContextMandantLohn, wAMAMLOMandantLohn);
                wAMAMLOMandantLohn = null;

                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBMandant_Ende_InitialisierungLohnMandant);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw;
            }
        }


        /// <summary>
        /// Initialisieren Umrechnungskurs Mandant-DB
        /// </summary>
        private static void InitialisierenMADB_AMAUmrechungsKurs(AOMandantLohnContextCore pContextMandantLohn)
        {
            // CHF is inserted with a rate of 1, so amounts in CHF convert unchanged.
            const int UMRECHNUNGSKURSCHF = 1;

            try
            {
                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBMandant_Start_InitialisierungUmrechnungsKurs);

                var wAMAMOLOUmrechnungsKurs = new Model.AMAMOLOUmrechnungsKurs();
                wAMAMOLOUmrechnungsKurs.AMAUKISOCode = "CHF";
                wAMAMOLOUmrechnungsKurs.AMAUKKurs = UMRECHNUNGSKURSCHF;

                AMADBLOUmrechnungsKurs.Insert(pContextMandantLohn, wAMAMOLOUmrechnungsKurs);
                wAMAMOLOUmrechnungsKurs = null;

                AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBMandant_Ende_InitialisierungUmrechnungsKurs);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw;
            }
        }


        /// <summary>
        /// Initialisieren Kalenderjahr Mandant-DB
        /// </summary>
        private static void InitialisierenMADB_AMAKalenderjahr(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                // Inserts the five fixed calendar years 2010 through 2014, each with status 1, in
                // a single InsertList call.
                AALGlobalLog.Write(TraceLevel.Info, "Start Initialisierung Kalenderjahr");

                List<Model.AMAMOLOKalenderjahr> wKalenderjahr = new List<Model.AMAMOLOKalenderjahr>();

                wKalenderjahr.Clear();
                wKalenderjahr.Add(new Model.AMAMOLOKalenderjahr() { AMAKJJahr = 2010, AMAKJBezeichnung = "Kalenderjahr 2010", AMAKJStatus = 1 });
                wKalenderjahr.Add(new Model.AMAMOLOKalenderjahr() { AMAKJJahr = 2011, AMAKJBezeichnung = "Kalenderjahr 2011", AMAKJStatus = 1 });
                wKalenderjahr.Add(new Model.AMAMOLOKalenderjahr() { AMAKJJahr = 2012, AMAKJBezeichnung = "Kalenderjahr 2012", AMAKJStatus = 1 });
                wKalenderjahr.Add(new Model.AMAMOLOKalenderjahr() { AMAKJJahr = 2013, AMAKJBezeichnung = "Kalenderjahr 2013", AMAKJStatus = 1 });
                wKalenderjahr.Add(new Model.AMAMOLOKalenderjahr() { AMAKJJahr = 2014, AMAKJBezeichnung = "Kalenderjahr 2014", AMAKJStatus = 1 });
                AMADBLOKalenderjahr.InsertList(pContextMandantLohn, wKalenderjahr, true);

                AALGlobalLog.Write(TraceLevel.Info, "Ende Initialisierung Kalenderjahr");
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw;
            }
        }


        /// <summary>
        /// Initialisieren Sprache Mandant-DB
        /// </summary>
        private static void InitialisierenMADB_AMASprachen(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                // German is inserted as the main language and French as a secondary one, so
                // exactly one seeded language has AMASPHauptSprache set.
                AALGlobalLog.Write(TraceLevel.Info, "Start Initialisierung Sprachen");

                List<Model.AMAMOLOSprache> wSprache = new List<Model.AMAMOLOSprache>();

                wSprache.Clear();
                wSprache.Add(new Model.AMAMOLOSprache() { AMASPCode = "DE", AMASPBezeichnung = "Deutsch", AMASPHauptSprache = true });
                wSprache.Add(new Model.AMAMOLOSprache() { AMASPCode = "FR", AMASPBezeichnung = "Französisch", AMASPHauptSprache = false });
                AMADBLOSprache.InsertList(pContextMandantLohn, wSprache, true);

                AALGlobalLog.Write(TraceLevel.Info, "Ende Initialisierung Sprachen");
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw;
            }
        }


        /// <summary>
        /// Datenbank erstellen, wenn Sie noch nicht vorhanden ist bzw. Upgrade der Datenbank
        /// </summary>
        /// <returns>true = Upgrade nicht möglich</returns>
        private static AALStrukTest CreateOrUpgradDBSystemCore()
        {
            // wResult is replaced only by the upgrade path. On the creation path it keeps its
            // initial state, which also decides whether the global lists are read at the end.
            AALStrukTest wResult = new AALStrukTest();

            try
            {
                using (AOSystemRepositoryCore wDBContext = new AOSystemRepositoryCore(AALGlobal.GLDatenbankSystemConnectionString))
                {
                    // The existence check chooses between creating a fresh system database and
                    // upgrading the existing one.
                    if (wDBContext.DatabaseExists() == false)
                    {
                        // Wenn die Datenbank nicht existiert, ist auch das Verzeichnis nicht vorhanden
                        switch (Convert.ToInt16(AALGlobal.GLDatenbankSystem))
                        {
                            // For these three database types the QuadeRio and KmuDaten folders
                            // below the database directory are created first. Every other type
                            // skips this step.
                            case (int)AALGlobal.AALEnumDBSystem.AccessMDB:
                            case (int)AALGlobal.AALEnumDBSystem.SQLServerLocalDB:
                            case (int)AALGlobal.AALEnumDBSystem.SQLServerEXPDB:
                                // kontrollieren, ob das DatenbankVerzeichnis vorhanden ist, gemäss AALGlobal_Zeitpunkt03
                                AALGlobal.CreateDirectoryIfNotExist(Path.Combine(AALGlobal.GLDatenbankVerzeichnis, "QuadeRio"));
                                AALGlobal.CreateDirectoryIfNotExist(Path.Combine(AALGlobal.GLDatenbankVerzeichnis, "KmuDaten"));
                                break;
                            default:
                                break;
                        }

                        // Datenbank System - neuerstellen
                        AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBSystem_Start_Neuerstellung);

                        // The fresh database is stamped with the program's version under SYDBVE,
                        // so the next start finds matching versions and skips the upgrade.
                        wDBContext.DatabaseCreate();

                        AktuelleDatenbankVersionSystem = GLProgrammDBVersionSystem;
                        ASYDBParameter.SetSystemDBParameter("SYDBVE", AktuelleDatenbankVersionSystem.ToString());

                        AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBSystem_Ende_Neuerstellung);

                        // InitialisierenSystemDB runs only on the creation path, after the version
                        // has been stored.
                        InitialisierenSystemDB();
                    }
                    else
                    {
                        AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBSystem_Start_Upgrade);

                        // Upgrading uses a separate context from the repository that ran the
                        // existence check.
                        using (AOSystemContextCore wContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            AOSystemContextCore.CheckDbConnectionOpen(wContextSystem);

                            // Passing false tells UpgradeSystemDB that the database is not new, so
                            // its data-upgrade step may run.
                            wResult = UpgradeSystemDB(wContextSystem, false);

                            AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBSystem_Ende_Upgrade);

                            // Customer data from XML is loaded and saved only when the upgrade
                            // reported no failure. If it failed, the flagged result is returned
                            // untouched.
                            if (wResult.Flag == false)
                            {
                                // XML Datei AgrooProg-Kunden überprüfen
                                AALGlobalXml.InitialisierenSYDB_AgroKunde(wContextSystem);

                                wContextSystem.SaveChanges();
                            }
                        }
                    }
                }

                // Globale Listen prüfen
                if (wResult.Flag == false)
                {
                    // initialle Daten sistieren (schauen ob alle Tabellen Daten enthalten)
                    AALGlobalLog.Write(TraceLevel.Info, "Start Globale Listen füllen (Länder, Kantone, Gemeinden, Plz...)");
                    AOUTools.GlobaleSystemListenLesen();
                    AALGlobalLog.Write(TraceLevel.Info, "Ende Globale Listen füllen (Länder, Kantone, Gemeinden, Plz...)");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from creation, seeding or the list reading are logged and rethrown.
                // Upgrade errors arrive here only as a flagged result.
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw;
            }

            return wResult;
        }


        /// <summary>
        /// Upgrade der System-Datenbank
        /// </summary>
        private static AALStrukTest UpgradeSystemDB(AOSystemContextCore pContextSystem, bool pDatenbankNeu)
        {
            AALStrukTest wResult = new AALStrukTest();
            string wMeldungFehler = String.Empty;
            int wAktuelleDatenbankVersion = 0;

            try
            {
                // Version festellen
                string wAktuelleDatenbankVersionAlsString = ASYDBParameter.GetSystemDBParameter(pContextSystem, "SYDBVE");

                if (AALGlobal.IsNumeric(wAktuelleDatenbankVersionAlsString) == true)
                {
                    AktuelleDatenbankVersionSystem = System.Convert.ToInt32(wAktuelleDatenbankVersionAlsString);
                }
                else
                {
                    AktuelleDatenbankVersionSystem = 0;
                }
                wAktuelleDatenbankVersion = AktuelleDatenbankVersionSystem;

                // When the stored version equals the program's version, the method returns the
                // unflagged result and runs no upgrade step.
                if (GLProgrammDBVersionSystem == AktuelleDatenbankVersionSystem)
                {
                    return wResult;
                }

                // The data upgrade runs only for an existing database. A caller passing true skips
                // it.
                if (pDatenbankNeu == false) // Datenupgrade gemacht?
                {
                    Version_SystemDB_Datenupgrade(wAktuelleDatenbankVersion);
                }
            }
            catch (Exception ex)
            {
                // The message names the stored version and the next one. For example, a stored
                // 1005 yields 1005 and 1006 in TXT_Upgrade_SystemDB_Fehler01.
                wMeldungFehler = string.Format(Resources.Resources.AOResource.TXT_Upgrade_SystemDB_Fehler01, AktuelleDatenbankVersionSystem.ToString(), (AktuelleDatenbankVersionSystem + 1).ToString());
                // The full base exception goes to the log, but it is not rethrown. The caller
                // learns of the failure only through Flag and Message.
                AALGlobalLog.Write(TraceLevel.Error, Environment.NewLine + ex.GetBaseException()?.ToString(), false);

                wResult.Message = wMeldungFehler;
                wResult.Flag = true;
            }
            return wResult;
        }
        #endregion


        /// <summary>
        /// The checks run in ascending thresholds. A version below a threshold is set to the
        /// program's system version, and each later check then compares that new value. For
        /// example, 1004 passes the first two checks, becomes GLProgrammDBVersionSystem at the 1005
        /// check, and is then tested against 1006 and 1007.
        /// </summary>
        public static void Version_SystemDB_Datenupgrade(int pAktuelleDatenbankVersion_Datenupgrade)
        {
            try
            {
                // < Version 1002 kann nicht mehr aktualisiert werden, da XMLDatei für die Aktivierung bereits verändert worden ist.
                if (pAktuelleDatenbankVersion_Datenupgrade < 1002)
                {
                    // Versions below 1002 are moved straight to the program's version, because, as
                    // stated above, they can no longer be upgraded.
                    pAktuelleDatenbankVersion_Datenupgrade = GLProgrammDBVersionSystem;
                }

                if (pAktuelleDatenbankVersion_Datenupgrade < 1003)
                {
                    pAktuelleDatenbankVersion_Datenupgrade = GLProgrammDBVersionSystem;
                }

                if (pAktuelleDatenbankVersion_Datenupgrade < 1005)
                {
                    pAktuelleDatenbankVersion_Datenupgrade = GLProgrammDBVersionSystem;
                }

                if (pAktuelleDatenbankVersion_Datenupgrade < 1006)
                {
                    pAktuelleDatenbankVersion_Datenupgrade = GLProgrammDBVersionSystem;
                }

                if (pAktuelleDatenbankVersion_Datenupgrade < 1007)
                {
                    pAktuelleDatenbankVersion_Datenupgrade = GLProgrammDBVersionSystem;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Datenbank erstellen, wenn Sie noch nicht vorhanden ist bzw. Upgrade der Datenbank
        /// </summary>
        /// <returns></returns>
        private static AALStrukTest CreateOrUpgradDBApplikationCore()
        {
            AALStrukTest wResult = new AALStrukTest();

            try
            {
                // These log pairs time the first database access: the construction inside the
                // using and the existence check are logged separately.
                AALGlobalLog.Write(TraceLevel.Info, "Start erster DB Zugriff - Using");

                using (AOApplikationRepositoryCore wDBContext = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    AALGlobalLog.Write(TraceLevel.Info, "Ende erster DB Zugriff - Using");

                    AALGlobalLog.Write(TraceLevel.Info, "Start erster DB Zugriff");
                    // A missing application database is created and seeded. An existing one goes
                    // through UpgradeAppliaktionsDBCore.
                    if (wDBContext.DatabaseExists() == false)
                    {
                        AALGlobalLog.Write(TraceLevel.Info, "Ende erster DB Zugriff");

                        AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBApplikation_Start_Neuerstellung);

                        //Datenbank für Applikation - neuerstellen

                        switch (Convert.ToInt16(AALGlobal.GLDatenbankSystem))
                        {
                            // For these three database types only the database directory itself is
                            // ensured, and no subfolders are created.
                            case (int)AALGlobal.AALEnumDBSystem.AccessMDB:
                            case (int)AALGlobal.AALEnumDBSystem.SQLServerLocalDB:
                            case (int)AALGlobal.AALEnumDBSystem.SQLServerEXPDB:
                                // kontrollieren, ob das DatenbankVerzeichnis vorhanden ist, gemäss AALGlobal_Zeitpunkt03
                                AALGlobal.CreateDirectoryIfNotExist(AALGlobal.GLDatenbankVerzeichnis);
                                break;
                            default:
                                break;
                        }

                        wDBContext.DatabaseCreate();

                        // The new database is stamped with the program's application version under
                        // APDBVE, so the next start skips the upgrade.
                        AktuelleDatenbankVersionApplikation = GLProgrammDBVersionApplikation;
                        GalneLor.Datenbank.AAPDBParameter.SetApplikationDPParameter("APDBVE", AktuelleDatenbankVersionApplikation.ToString());

                        AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBApplikation_Ende_Neuerstellung);

                        // InitialisierenApplikationsDB runs only after the database is created and
                        // its version stored.
                        InitialisierenApplikationsDB();
                    }
                    else
                    {
                        AALGlobalLog.Write(TraceLevel.Info, "Ende erster DB Zugriff");

                        AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBApplikation_Start_Upgrade);

                        // Only this upgrade path replaces wResult. Its Flag tells the caller
                        // whether the upgrade failed, since upgrade errors are not rethrown.
                        wResult = UpgradeAppliaktionsDBCore();

                        AALGlobalLog.Write(TraceLevel.Info, Resources.Resources.AOResource.TRC_DBApplikation_Ende_Upgrade);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw;
            }

            // On the creation path the initial result is returned unchanged.
            return wResult;
        }


        /// <summary>
        /// Upgrade der Applikations-Datenbank
        /// </summary>
        private static AALStrukTest UpgradeAppliaktionsDBCore()
        {
            AALStrukTest wResult = new AALStrukTest();
            string wMeldungFehler = String.Empty;
            string wAktuelleDatenbankVersionAlsString;
            int wAktuelleDatenbankVersion = 0;

            try
            {
                // Version festellen
                wAktuelleDatenbankVersionAlsString = GalneLor.Datenbank.AAPDBParameter.GetApplikationDBParameter("APDBVE");

                // A non-numeric stored value counts as version 0, so any program version triggers
                // the upgrade steps.
                if (AALGlobal.IsNumeric(wAktuelleDatenbankVersionAlsString) == true)
                {
                    AktuelleDatenbankVersionApplikation = System.Convert.ToInt32(wAktuelleDatenbankVersionAlsString);
                }
                else
                {
                    AktuelleDatenbankVersionApplikation = 0;
                }
                wAktuelleDatenbankVersion = AktuelleDatenbankVersionApplikation;

                // Equal versions end the upgrade at once with an unflagged result.
                if (GLProgrammDBVersionApplikation == AktuelleDatenbankVersionApplikation)
                {
                    return wResult;
                }
                // The 1010 step always runs first whenever versions differ. The data upgrade then
                // receives the version that was stored before any step ran.
                Version_ApplikationsDB_1010_Core();
                Version_ApplikationsDB_DatenupgradeCore(wAktuelleDatenbankVersion);
            }
            catch (Exception ex)
            {
                // The message uses the stored version and the next one. For example, a stored 1009
                // produces 1009 and 1010 in TXT_Upgrade_ApplikationDB_Fehler01.
                wMeldungFehler = string.Format(Resources.Resources.AOResource.TXT_Upgrade_ApplikationDB_Fehler01, AktuelleDatenbankVersionApplikation.ToString(), (AktuelleDatenbankVersionApplikation + 1).ToString());
                // The base exception is logged in full and then swallowed, and the result carries
                // the failure as Flag true with the formatted message.
                AALGlobalLog.Write(TraceLevel.Error, Environment.NewLine + ex.GetBaseException()?.ToString(), false);

                wResult.Message = wMeldungFehler;
                wResult.Flag = true;
            }
            return wResult;
        }
    }
}
