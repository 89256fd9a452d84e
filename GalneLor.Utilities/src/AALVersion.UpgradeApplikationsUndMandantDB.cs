/*
 * Brings the application database and each mandant database up to the schema version the program
 * expects, by running numbered migration steps and then one-off data corrections. Each schema step
 * compares the static current version with its own target and with the program's version, runs its
 * migration, and then stores the new number in a version parameter: "APDBVE" for the application
 * database, "MADBVE" for each mandant. Calling the steps in ascending order therefore advances a
 * database one version at a time and skips steps it already has. A mandant database is either
 * created from the current model or upgraded step by step. The interactive path wraps that work in
 * a modal wait dialog and afterwards may seed initial data. The version values are static and
 * several methods reassign the global mandant connection string, so calls share state and their
 * order matters.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.Datenbank.MigrationsCore.Applikation;
using GalneLor.Utilities.Datenbank.MigrationsCore.Mandant;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Utilities;

public static partial class AALVersion
{
    // --------------------------------------------------------------------------------------------------------------------
    // Methoden: Version
    // --------------------------------------------------------------------------------------------------------------------
    #region Version

    // ----------------------------------------------------------------------
    // ApplikationsDB: Upgrade innerhalb der Hauptversion 3.0 Core
    // ----------------------------------------------------------------------
    public static void Version_ApplikationsDB_1002_Core()
    {
        // Runs only while the stored application version is below both 1002 and the program's
        // version. With a stored 1001 and a program at 1010 the step runs; with a stored 1002, or
        // with a program at 1001, it is skipped.
        if (AktuelleDatenbankVersionApplikation < 1002 & (AktuelleDatenbankVersionApplikation < GLProgrammDBVersionApplikation))
        {
            try
            {
                AOApplikationContextUpdate_1002 lAOApplikationContextUpdate_1002 = new AOApplikationContextUpdate_1002();
                // The migration runs first. The version is raised and persisted only after Up
                // returns, so a failing migration leaves the previous number in place and this
                // guard still passes on the next call.
                lAOApplikationContextUpdate_1002.Up();
                AktuelleDatenbankVersionApplikation = 1002;
                // Writes the new number under "APDBVE" so that the stored application parameter
                // matches the in-memory value the later steps compare against.
                AAPDBParameter.SetApplikationDPParameter("APDBVE", AktuelleDatenbankVersionApplikation.ToString());
                AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_UpgradeVersion + " " + AktuelleDatenbankVersionApplikation.ToString() + " (APDBVE)");
            }
            catch (Exception Ex)
            {
                // The exception goes to the caller without any rollback here; the version values
                // stay at what they were before this step.
                throw Ex;
            }
        }
    }

    #region Version_1010_Core()

    /// <summary>
    /// Same pattern for target 1010. It has to run after the 1002 step: from a stored 1001 its
    /// guard alone would also pass and jump straight to 1010 without the 1002 migration.
    /// </summary>
    public static void Version_ApplikationsDB_1010_Core()
    {
        // After the 1002 step has set the value to 1002 and the program is at 1010, 1002 is below
        // both numbers, so this migration runs and the stored value becomes 1010.
        if (AktuelleDatenbankVersionApplikation < 1010 & (AktuelleDatenbankVersionApplikation < GLProgrammDBVersionApplikation))
        {
            try
            {
                AOApplikationContextUpdate_1010 lAOApplikationContextUpdate_1010 = new AOApplikationContextUpdate_1010();
                lAOApplikationContextUpdate_1010.Up();
                AktuelleDatenbankVersionApplikation = 1010;
                AAPDBParameter.SetApplikationDPParameter("APDBVE", AktuelleDatenbankVersionApplikation.ToString());
                AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_UpgradeVersion + " " + AktuelleDatenbankVersionApplikation.ToString() + " (APDBVE)");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }

    #endregion

    // ----------------------------------------------------------------------
    // ApplikationsDB: Datenupgrade innerhalb der Hauptversion 3.0 Core
    // ----------------------------------------------------------------------
    public static void Version_ApplikationsDB_DatenupgradeCore(int pAktuelleDatenbankVersion_Datenupgrade)
    {
        try
        {
            // Compares the version passed in, not the static current one. With 1002 passed and a
            // program at 1010 or higher, the 1010 data correction runs; with 1010 passed, or a
            // program below 1010, it does not.
            if (pAktuelleDatenbankVersion_Datenupgrade < 1010 & GLProgrammDBVersionApplikation >= 1010)
            {
                Version_ApplikationsDB_1010_DatenupgradeCore();
            }
        }
        catch (Exception Ex)
        {
            throw Ex;
        }
    }
    #region Version_1001_DatenupgradeCore()

    /// <summary>
    /// Resets the central mail settings of every application configuration row. It switches off the
    /// central configuration, SSL and authentication, clears server, user name and password, and
    /// sets the port to null. All changes are written with a single SaveChanges at the end.
    /// </summary>
    public static void Version_ApplikationsDB_1001_DatenupgradeCore()
    {
        try
        {
            using (AOApplikationContextCore lContextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(lContextApplikation);

                // The selection is copied into a List, so the rows are enumerated once before any
                // Update call runs in the loop.
                List<AAPMOApplKonfiguration> lAAPMOApplKonfigurationList = new List<AAPMOApplKonfiguration>(AAPDBApplKonfiguration.SelectAll(lContextApplikation));
                // With no configuration rows the loop is skipped, and the SaveChanges below has
                // nothing from this method to write.
                if (lAAPMOApplKonfigurationList is not null && lAAPMOApplKonfigurationList.Count > 0)
                {
                    foreach (var lAAPMOApplKonfiguration in lAAPMOApplKonfigurationList)
                    {
                        lAAPMOApplKonfiguration.AAPAKMailZentraleKonfigAktiv = false;
                        lAAPMOApplKonfiguration.AAPAKMailPostausgangsServer = string.Empty;
                        lAAPMOApplKonfiguration.AAPAKMailPort = null;
                        lAAPMOApplKonfiguration.AAPAKMailSSLAktiv = false;
                        lAAPMOApplKonfiguration.AAPAKMailAuthentifizierungAktiv = false;
                        lAAPMOApplKonfiguration.AAPAKMailBenutzername = string.Empty;
                        lAAPMOApplKonfiguration.AAPAKMailKennwort = string.Empty;
                        AAPDBApplKonfiguration.Update(lContextApplikation, lAAPMOApplKonfiguration);
                    }
                }

                lContextApplikation.SaveChanges();
            }
        }
        catch (Exception Ex)
        {
            throw Ex;
        }
    }
    #endregion
    #region Version_1002_DatenupgradeCore()

    /// <summary>
    /// Builds payroll licensing records from existing mandant data. For each mandant whose database
    /// can be reached, and for each calendar year that has at least one payroll header, it takes
    /// the newest payroll run of that year and records the mandant, year and period. All records
    /// are then inserted into the application database at once.
    /// </summary>
    public static void Version_ApplikationsDB_1002_DatenupgradeCore()
    {
        bool lMandantDBExist = false;
        // Collects records across all mandants; nothing is written to the application database
        // until every mandant has been visited.
        List<AAPMOLizenzierungLohn> lAAPMOLizenzierungLohnList = new List<AAPMOLizenzierungLohn>();

        try
        {
            using (AOApplikationContextCore lContextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(lContextApplikation);

                List<AAPMOMandant> lAAPMOMandantList = new List<AAPMOMandant>(AAPDBMandant.SelectAll(lContextApplikation));
                if (lAAPMOMandantList is not null && lAAPMOMandantList.Count > 0)
                {
                    // The loop overwrites the global mandant connection string for each mandant,
                    // so the current value is kept here and put back after the last mandant.
                    string sOldDBStringMandant = AALGlobal.GLDatenbankMandantConnectionString;
                    // IDs are assigned here rather than by the database and keep counting across
                    // mandants. Two mandants with two qualifying years each get IDs 1 to 4, in the
                    // order they are visited.
                    Int32 lID = 0;

                    foreach (var lMandant in lAAPMOMandantList)
                    {
                        // Points the global mandant connection string at this mandant's database,
                        // built from its database name and ID, so the reachability test and the
                        // reading context below target that mandant.
                        AALGlobal.GLDatenbankMandantConnectionString = AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(lMandant.AAPMAMandantID), lMandant.AAPMAMandantID);

                        lMandantDBExist = true;
                        AOMandantLohnContextCore lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                        // If CanConnect fails, the mandant is treated as having no database and
                        // contributes no records; the loop moves on to the next mandant.
                        if (!lContextMandantLohn.Database.CanConnect())
                        {
                            lMandantDBExist = false;
                        }

                        if (lMandantDBExist)
                        {
                            // A separate context, disposed at the end of the block, does all the
                            // reading for this mandant once the database is known to be reachable.
                            using (var lContextMandantLohnBAK = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohnBAK);

                                List<AMAMOLOKalenderjahr> lAMAMOLOKalenderjahrList = new List<AMAMOLOKalenderjahr>(AMADBLOKalenderjahr.SelectAll(lContextMandantLohnBAK));
                                foreach (var lAMAMOLOKalenderjahr in lAMAMOLOKalenderjahrList)
                                {
                                    // Years without any payroll header are skipped before the
                                    // newest run is looked up.
                                    if (AMADBLOLohndatenKopf.Count(lContextMandantLohnBAK, lAMAMOLOKalenderjahr.AMAKJJahr) > 0)
                                    {
                                        AMAMOLOLohndatenKopf lAMAMOLOLohndatenKopf = AMADBLOLohndatenKopf.SelectNeusterLohnlaufImJahr(lContextMandantLohnBAK, lAMAMOLOKalenderjahr.AMAKJJahr, true);
                                        // When no newest run is returned for the year, no record
                                        // is added and the counter does not advance.
                                        if (lAMAMOLOLohndatenKopf is not null)
                                        {
                                            // The counter moves only when a record is actually
                                            // built, so the IDs have no gaps.
                                            lID += 1;
                                            AAPMOLizenzierungLohn lAAPMOLizenzierungLohn = new AAPMOLizenzierungLohn();
                                            lAAPMOLizenzierungLohn.AAPLLID = lID;
                                            lAAPMOLizenzierungLohn.AAPLLMandantID = lMandant.AAPMAMandantID;
                                            // Year and period come from the payroll header that
                                            // was found, not from the calendar-year row of the
                                            // loop.
                                            lAAPMOLizenzierungLohn.AAPLLJahr = lAMAMOLOLohndatenKopf.AMAKJJahr;
                                            lAAPMOLizenzierungLohn.AAPLLPeriodeID = lAMAMOLOLohndatenKopf.AMAAPPeriodeID;
                                            // Creator, creation date, changer and change date are
                                            // copied from a fresh insert history, so each record
                                            // carries the same history a normal insert would.
                                            ADBHistorie lADBHistorie = ADBHistorie.SetHistorieForInsert();
                                            lAAPMOLizenzierungLohn.AHIErsteller = lADBHistorie.AHIErsteller;
                                            lAAPMOLizenzierungLohn.AHIErstellDatum = lADBHistorie.AHIErstellDatum;
                                            lAAPMOLizenzierungLohn.AHIAenderer = lADBHistorie.AHIAenderer;
                                            lAAPMOLizenzierungLohn.AHIAenderungsDatum = lADBHistorie.AHIAenderungsDatum;
                                            lADBHistorie = null;

                                            lAAPMOLizenzierungLohnList.Add(lAAPMOLizenzierungLohn);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Restores the connection string saved before the loop. This line is reached
                    // only when every mandant has been processed without an exception.
                    AALGlobal.GLDatenbankMandantConnectionString = sOldDBStringMandant;
                }

                // Insert and SaveChanges run only when at least one record was collected. Mandants
                // without reachable databases or payroll data leave the licensing table untouched.
                if (lAAPMOLizenzierungLohnList is not null && lAAPMOLizenzierungLohnList.Count > 0)
                {
                    AAPDBLizenzierungLohn.InsertList(lContextApplikation, lAAPMOLizenzierungLohnList);
                    lContextApplikation.SaveChanges();
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion
    #region Version_1010_DatenupgradeCore()

    /// <summary>
    /// Sets the AAPMAUIDBFSUnbekannt flag of every mandant. It becomes false only when AAPMAUIDBFS
    /// is greater than zero and AAPMAUIDBFSPraefix is not empty; otherwise it becomes true. All
    /// mandants are saved together with one SaveChanges.
    /// </summary>
    public static void Version_ApplikationsDB_1010_DatenupgradeCore()
    {
        try
        {
            using (AOApplikationContextCore lContextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(lContextApplikation);

                List<AAPMOMandant> lAAPMOMandantList = new List<AAPMOMandant>(AAPDBMandant.SelectAll(lContextApplikation));
                if (lAAPMOMandantList is not null && lAAPMOMandantList.Count > 0)
                {
                    foreach (var lMandant in lAAPMOMandantList)
                    {
                        // Worked cases: AAPMAUIDBFS null or 0 gives true; 12 with an empty prefix
                        // gives true; 12 with a non-empty prefix gives false.
                        if (lMandant.AAPMAUIDBFS is not null && lMandant.AAPMAUIDBFS > 0 && !string.IsNullOrEmpty(lMandant.AAPMAUIDBFSPraefix))
                        {
                            lMandant.AAPMAUIDBFSUnbekannt = false;
                        }
                        else
                        {
                            lMandant.AAPMAUIDBFSUnbekannt = true;
                        }
                        // Every mandant is passed to Update, including those whose flag already
                        // had the computed value.
                        AAPDBMandant.Update(lContextApplikation, lMandant);
                    }

                    lContextApplikation.SaveChanges();
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    // ----------------------------------------------------------------------
    // MandantenDB: Versionssprünge
    // ----------------------------------------------------------------------
    #region CreateOrUpgradMandantDB()

    public static AALStrukError CreateOrUpgraPfaddDBMandantNEU(AOMandantLohnContextCore pContextMandantLohn, AAPMOMandant pMandant, Boolean pAufrufAusDatensicherung)
    {
        // Creates the mandant database when the given context cannot connect, and otherwise runs
        // the stepwise schema and data upgrade. When pAufrufAusDatensicherung is false, errors
        // come back in the returned struct. When it is true, they are rethrown. A null context
        // skips both paths and returns the struct as newly constructed.
        AALStrukError lAALStrukError = new AALStrukError();

        try
        {
            if (pContextMandantLohn is not null)
            {
                // Failing to connect is taken to mean the database does not exist yet, so the
                // create path runs.
                if (!pContextMandantLohn.Database.CanConnect())
                {
                    AALGlobalLog.Write(TraceLevel.Info, string.Format(AOResource.TRC_DBMandant_Start_Create, pMandant.AAPMAMandantID.ToString()));

                    // GLDatenbankSystem is converted to a short. For 1, 4 and 5 a mandant
                    // directory is created below the database directory before the schema is
                    // created; any other value goes straight to EnsureCreated.
                    switch (Convert.ToInt16(AALGlobal.GLDatenbankSystem))
                    {
                        case 1: // SQL-Server (Microsoft)
                        case 4: // PostgreSQL
                        case 5: // SQLite
                            string sMandantenDBVerzeiclnis = AOUTools.GetMandantVerzeichnisName(pMandant.AAPMAMandantID);

                            // The mandant directory name is appended to the combined "KmuDaten"
                            // path by plain string concatenation, not by Path.Combine, so any
                            // separator has to come from the name GetMandantVerzeichnisName
                            // returns.
                            AALGlobal.CreateDirectoryIfNotExist(Path.Combine(AALGlobal.GLDatenbankVerzeichnis, "KmuDaten") + sMandantenDBVerzeiclnis);
                            break;
                    }

                    // EnsureCreated builds the database and its schema directly from the current
                    // model, without the numbered migration steps; its return value is not used.
                    bool bResult = pContextMandantLohn.Database.EnsureCreated();

                    // Because the new schema already matches the current model, the version is set
                    // straight to the program's version. For example, a program at 1076 stores
                    // "1076", and none of the numbered steps run for this database.
                    AktuelleDatenbankVersionMandant = GLProgrammDBVersionMandant;
                    AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                    AALGlobalLog.Write(TraceLevel.Info, string.Format(AOResource.TRC_DBMandant_Ende_Create, pMandant.AAPMAMandantID.ToString()));
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Info, string.Format(AOResource.TRC_DBMandant_Start_Upgrade, pMandant.AAPMAMandantID.ToString()));

                    // The upgrade path asks for the data upgrade too and passes no version, so
                    // UpgradeMandantDBCore reads "MADBVE" itself.
                    UpgradeMandantDBCore(pMandant, pAufrufAusDatensicherung, true);

                    AALGlobalLog.Write(TraceLevel.Info, string.Format(AOResource.TRC_DBMandant_Ende_Upgrade, pMandant.AAPMAMandantID.ToString()));
                }
            }

        }
        catch (Exception Ex)
        {
            // Callers with pAufrufAusDatensicherung false receive the error in the struct and it
            // is logged; otherwise the exception is thrown on to the caller.
            if (!pAufrufAusDatensicherung)
            {
                lAALStrukError.Error = true;
                // GetBaseException yields the innermost exception, and ToString includes its type
                // and stack trace, so the stored message is the full text and not only the message
                // line.
                lAALStrukError.Message = Ex.GetBaseException().ToString();
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
            }
            else
            {
                throw Ex;
            }
        }

        return lAALStrukError;
    }

    /// <summary>
    /// Interactive entry for opening a mandant. It returns at once when the database exists and its
    /// stored version equals the program version. Otherwise it runs the create-or-upgrade work
    /// inside a modal wait dialog, seeds data for a database that did not exist before, and loads
    /// the mandant payroll row with ID 1. A failure is shown in a message box and then thrown as a
    /// new Exception.
    /// </summary>
    public static void CreateOrUpgradDBMandantNEU(AAPMOMandant pMandant)
    {
        try
        {
            // The global mandant connection string is set here and not restored, so it stays
            // pointed at this mandant after the method returns.
            AALGlobal.GLDatenbankMandantConnectionString = AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(pMandant.AAPMAMandantID), pMandant.AAPMAMandantID);

            using (AOMandantLohnContextCore lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // This flag is captured once, before the dialog. After the dialog has created a
                // new database it still reads false, which is what triggers the data
                // initialisation below.
                bool lMandantDBExist = lContextMandantLohn.Database.CanConnect();

                #region Verionscheck
                if (lMandantDBExist) // Datenbank existiert, also eine Versionscheck und ggf. Upgrade des Datenbankschemas
                {
                    string sValue = AMADBParameter.GetMandantDBParameter("MADBVE");
                    if (AALGlobal.IsNumeric(sValue))
                    {
                        // A numeric "MADBVE" value becomes the current version. A missing or
                        // non-numeric value counts as 0, which is below every step and so never
                        // equals the program version.
                        AktuelleDatenbankVersionMandant = Convert.ToInt32(sValue);
                    }
                    else
                    {
                        AktuelleDatenbankVersionMandant = 0;
                    }

                    if (GLProgrammDBVersionMandant == AktuelleDatenbankVersionMandant)
                    {
                        // An up-to-date database returns here, which skips the dialog and also the
                        // loading of GLMandantLohn further down.
                        return;
                    }
                }
                #endregion

                WIMandantDatenbankWaitView lMandantDatenbankWaitView = new WIMandantDatenbankWaitView();
                WIMandantDatenbankWaitViewModel lMandantDatenbankWaitViewModel = new WIMandantDatenbankWaitViewModel();

                // The mandant and the existence flag reach the view model only through this
                // struct; the work itself is started from the dialog's view model.
                AALStrukMandantDBCreateMigration lMandantDBCreateMigration = new AALStrukMandantDBCreateMigration();
                lMandantDBCreateMigration.Mandant = pMandant;
                lMandantDBCreateMigration.MandantDBExist = lMandantDBExist;

                lMandantDatenbankWaitView.Owner = Application.Current.MainWindow;
                lMandantDatenbankWaitView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                lMandantDatenbankWaitViewModel.StartOwnerWindow = lMandantDatenbankWaitView;
                lMandantDatenbankWaitViewModel.StartStrukMandantDBCreateMigration = lMandantDBCreateMigration;
                lMandantDatenbankWaitView.DataContext = lMandantDatenbankWaitViewModel;

                // ShowDialog blocks until the wait dialog closes, so Result is read only after the
                // create or upgrade work has finished.
                lMandantDatenbankWaitView.ShowDialog();

                AALStrukError lAALStrukError = lMandantDatenbankWaitViewModel.Result;
                // The dialog is cleaned up and both references are dropped before the result is
                // acted on.
                lMandantDatenbankWaitView?.Cleanup();
                lMandantDatenbankWaitView = null;
                lMandantDatenbankWaitViewModel = null;

                if (lAALStrukError.Error == false)
                {
                    #region Mandantendaten initialisieren

                    // Data initialisation runs only for a database that did not exist before the
                    // dialog; an upgraded database keeps its data.
                    if (!lMandantDBExist)
                    {
                        if (AALGlobal.GLBrirelioTestDatenErzeugen)
                        {
                            // The cursor is reset before each question and switched to the wait
                            // cursor just before the long-running initialisation.
                            AALGlobal.SetMouseCursorToNull();
                            // Both questions default to Yes. A Yes to the first question leads to
                            // the standard initialisation. A No leads to a second question, where
                            // Yes seeds data through InitialisierenMandantBrirelioDatenNEU and No
                            // falls back to the standard initialisation.
                            if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.TXT_Mandant_Testdaten_erzeugen, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.No)
                            {
                                if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.TXT_Mandant_Testdaten_erzeugen_Beschreibung, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                                {
                                    AALGlobal.SetMouseCursorToWait();
                                    InitialisierenMandantBrirelioDatenNEU(pMandant);
                                }
                                else
                                {
                                    AALGlobal.SetMouseCursorToWait();
                                    InitialisierenMandantDB(pMandant);
                                }
                            }
                            else
                            {
                                AALGlobal.SetMouseCursorToWait();
                                InitialisierenMandantDB(pMandant);
                            }
                        }
                        else
                        {
                            AALGlobal.SetMouseCursorToWait();
                            InitialisierenMandantDB(pMandant);
                        }
                    }

                    // Loads the payroll mandant row with ID 1 through the context opened above.
                    // This happens for both new and upgraded databases, once the dialog has
                    // reported success.
                    AALGlobal.GLMandantLohn = AMADBLOMandantLohn.SelectOne(lContextMandantLohn, new AMAMOLOMandantLohn { AMAMLMandantLohnID = 1 });
                    #endregion
                }
                else
                {
                    AALGlobal.SetMouseCursorToNull();
                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_MandantenDB_Anpassung + Environment.NewLine + lAALStrukError.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                    // After the message box, a new Exception carrying only the error text is
                    // thrown, so callers do not see the type or stack trace of the original
                    // failure.
                    throw new Exception(lAALStrukError.Message);
                }
            }
        }
        catch (Exception Ex)
        {
            throw Ex;
        }
    }
    #endregion

    // ======================================================================
    // Upgrade innerhalb der Hauptversion 3.0 Core
    // ======================================================================
    #region UpgradeMandantDBCore()

    public static void UpgradeMandantDBCore(AAPMOMandant pMandant, Boolean pAufrufAusDatensicherung, Boolean pInklDatenUpgrade, Int32? pAktuelleDatenbankVersionMandant = null)
    {
        // Upgrades one mandant database through every numbered schema step and then, if requested,
        // the matching data corrections. The static current version is advanced by each step, so a
        // failure stops the chain at the last completed version.
        string sMessageFehler = string.Empty;
        Int32 iAktuelleDatenbankVersionMandant_Datenupgrade = 0;

        try
        {
            // With no version passed, the stored "MADBVE" value is used, and a non-numeric value
            // counts as 0. A passed value replaces the stored one; passing 1050 makes the steps up
            // to 1050 skip whatever is stored.
            if (pAktuelleDatenbankVersionMandant == null)
            {
                string sValue = AMADBParameter.GetMandantDBParameter("MADBVE");
                if (AALGlobal.IsNumeric(sValue))
                {
                    AktuelleDatenbankVersionMandant = Convert.ToInt32(sValue);
                }
                else
                {
                    AktuelleDatenbankVersionMandant = 0;
                }
            }
            else
            {
                AktuelleDatenbankVersionMandant = Convert.ToInt32(pAktuelleDatenbankVersionMandant);
            }

            // The version from before any step ran is kept aside, so the data upgrade can tell
            // which versions this run crossed.
            iAktuelleDatenbankVersionMandant_Datenupgrade = AktuelleDatenbankVersionMandant;
            if (GLProgrammDBVersionMandant == AktuelleDatenbankVersionMandant)
            {
                // An up-to-date database returns without running any schema step or data upgrade.
                return;
            }

            // Steps must stay in ascending order because each one guards itself on the current
            // version. From 1043 with the program at 1046, steps 1040 to 1043 skip, 1044 to 1046
            // run, and 1047 onward skip because 1046 is not below 1046.
            Version_1040_Core(pMandant, pAufrufAusDatensicherung);
            Version_1041_Core(pMandant, pAufrufAusDatensicherung);
            Version_1042_Core(pMandant, pAufrufAusDatensicherung);
            Version_1043_Core(pMandant, pAufrufAusDatensicherung);
            Version_1044_Core(pMandant, pAufrufAusDatensicherung);
            Version_1045_Core(pMandant, pAufrufAusDatensicherung);
            Version_1046_Core(pMandant, pAufrufAusDatensicherung);
            Version_1047_Core(pMandant, pAufrufAusDatensicherung);
            Version_1048_Core(pMandant, pAufrufAusDatensicherung);
            Version_1049_Core(pMandant, pAufrufAusDatensicherung);
            Version_1050_Core(pMandant, pAufrufAusDatensicherung);
            Version_1051_Core(pMandant, pAufrufAusDatensicherung);
            Version_1052_Core(pMandant, pAufrufAusDatensicherung);
            Version_1053_Core(pMandant, pAufrufAusDatensicherung);
            Version_1054_Core(pMandant, pAufrufAusDatensicherung);

            // No step exists between 1054 and 1060, so a database at 1054 goes straight to the
            // 1060 step, whose guard passes because 1054 is below 1060.
            Version_1060_Core(pMandant, pAufrufAusDatensicherung);
            Version_1061_Core(pMandant, pAufrufAusDatensicherung);
            Version_1062_Core(pMandant, pAufrufAusDatensicherung);
            Version_1063_Core(pMandant, pAufrufAusDatensicherung);
            Version_1064_Core(pMandant, pAufrufAusDatensicherung);
            Version_1065_Core(pMandant, pAufrufAusDatensicherung);
            Version_1066_Core(pMandant, pAufrufAusDatensicherung);
            Version_1067_Core(pMandant, pAufrufAusDatensicherung);
            Version_1068_Core(pMandant, pAufrufAusDatensicherung);
            Version_1069_Core(pMandant, pAufrufAusDatensicherung);

            // The last step here is 1076. The program's version stops the chain earlier when it is
            // lower, because each guard also requires the current version to be below it.
            Version_1070_Core(pMandant, pAufrufAusDatensicherung);
            Version_1071_Core(pMandant, pAufrufAusDatensicherung);
            Version_1072_Core(pMandant, pAufrufAusDatensicherung);
            Version_1073_Core(pMandant, pAufrufAusDatensicherung);
            Version_1074_Core(pMandant, pAufrufAusDatensicherung);
            Version_1075_Core(pMandant, pAufrufAusDatensicherung);
            Version_1076_Core(pMandant, pAufrufAusDatensicherung);

            // The data upgrade receives the snapshot taken before the schema steps, not the new
            // current version, so corrections tied to crossed versions can still detect the
            // crossing.
            if (pInklDatenUpgrade)
            {
                Version_DatenupgradeCore(pMandant, iAktuelleDatenbankVersionMandant_Datenupgrade);
            }

        }
        catch (Exception Ex)
        {
            // Reports the last version reached and that number plus one. A failure in step 1045
            // after 1044 succeeded therefore names 1044 and 1045. Across the gap after 1054, the
            // second number is 1055, not 1060.
            sMessageFehler = string.Format(AOResource.TXT_Upgrade_MandantenDB_Fehler01, AktuelleDatenbankVersionMandant.ToString(), (AktuelleDatenbankVersionMandant + 1).ToString(), pMandant.AAPMAFirmenname);

            AALGlobalLog.Write(TraceLevel.Error, sMessageFehler);
            // The error is logged before being rethrown, so the mandant's company name and the
            // version numbers are recorded even when the caller only shows a message.
            throw Ex;
        }
    }
    #endregion

    /// <summary>
    /// First numbered mandant step: applies migration 1040 when the current version is below both
    /// 1040 and the program's version, then stores 1040 under "MADBVE" for this mandant.
    /// </summary>
    public static void Version_1040_Core(AAPMOMandant pMandant, Boolean pAufrufAusDatensicherung)
    {
        // Both guard parts matter. A database at 1040 skips this step, and so does any database
        // when the program itself is at 1040 or lower.
        if (AktuelleDatenbankVersionMandant < 1040 & AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
        {
            try
            {
                AOMandantContextUpdate_1040 lAOMandantContextUpdate_1040 = new AOMandantContextUpdate_1040();
                lAOMandantContextUpdate_1040.Up();
                // The version is raised only after Up has returned, so a failing migration leaves
                // the previous number both in memory and in the stored parameter.
                AktuelleDatenbankVersionMandant = 1040;
                // Stored per mandant through the mandant ID, so each mandant database keeps its
                // own "MADBVE" value.
                AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }

    /// <summary>
    /// Step to 1041. From 1040 with a program at 1041 or higher it runs; from 1041 or above it is
    /// skipped.
    /// </summary>
    public static void Version_1041_Core(AAPMOMandant pMandant, Boolean pAufrufAusDatensicherung)
    {
        if (AktuelleDatenbankVersionMandant < 1041 & AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
        {
            try
            {
                AOMandantContextUpdate_1041 lAOMandantContextUpdate_1041 = new AOMandantContextUpdate_1041();
                // Up runs before the version changes; an exception here ends the whole chain in
                // UpgradeMandantDBCore at 1040.
                lAOMandantContextUpdate_1041.Up();
                AktuelleDatenbankVersionMandant = 1041;
                AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }

    /// <summary>
    /// Step to 1042. With a program at 1041, a database at 1041 skips this step because 1041 is not
    /// below 1041.
    /// </summary>
    public static void Version_1042_Core(AAPMOMandant pMandant, Boolean pAufrufAusDatensicherung)
    {
        if (AktuelleDatenbankVersionMandant < 1042 & AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
        {
            try
            {
                AOMandantContextUpdate_1042 lAOMandantContextUpdate_1042 = new AOMandantContextUpdate_1042();
                lAOMandantContextUpdate_1042.Up();
                // The updated static value is what the 1043 step compares against next.
                AktuelleDatenbankVersionMandant = 1042;
                AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }

    /// <summary>
    /// Step to 1043, following the same guard, migrate, store and log order as the earlier steps.
    /// </summary>
    public static void Version_1043_Core(AAPMOMandant pMandant, Boolean pAufrufAusDatensicherung)
    {
        if (AktuelleDatenbankVersionMandant < 1043 & AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
        {
            try
            {
                AOMandantContextUpdate_1043 lAOMandantContextUpdate_1043 = new AOMandantContextUpdate_1043();
                // A database already at 1043 or above never gets here, so the migration is applied
                // once per database under these guards.
                lAOMandantContextUpdate_1043.Up();
                AktuelleDatenbankVersionMandant = 1043;
                AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }

    /// <summary>
    /// Step to 1044. The log line records the mandant ID and the new version next to the "MADBVE"
    /// key.
    /// </summary>
    public static void Version_1044_Core(AAPMOMandant pMandant, Boolean pAufrufAusDatensicherung)
    {
        if (AktuelleDatenbankVersionMandant < 1044 & AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
        {
            try
            {
                AOMandantContextUpdate_1044 lAOMandantContextUpdate_1044 = new AOMandantContextUpdate_1044();
                lAOMandantContextUpdate_1044.Up();
                // The in-memory value becomes 1044 before it is persisted, so a failure while
                // storing still leaves the 1045 step seeing 1044.
                AktuelleDatenbankVersionMandant = 1044;
                AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }

    /// <summary>
    /// Step to 1045. It reads only the static current version, so it relies on the earlier steps
    /// having set that value.
    /// </summary>
    public static void Version_1045_Core(AAPMOMandant pMandant, Boolean pAufrufAusDatensicherung)
    {
        if (AktuelleDatenbankVersionMandant < 1045 & AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
        {
            try
            {
                AOMandantContextUpdate_1045 lAOMandantContextUpdate_1045 = new AOMandantContextUpdate_1045();
                lAOMandantContextUpdate_1045.Up();
                // Setting 1045 here makes the 1046 step's guard pass when the program is at 1046
                // or higher.
                AktuelleDatenbankVersionMandant = 1045;
                AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }

    /// <summary>
    /// Step to 1046, the last one in this group. Its guard compares against the static version left
    /// by the 1045 step.
    /// </summary>
    public static void Version_1046_Core(AAPMOMandant pMandant, Boolean pAufrufAusDatensicherung)
    {
        if (AktuelleDatenbankVersionMandant < 1046 & AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
        {
            try
            {
                AOMandantContextUpdate_1046 lAOMandantContextUpdate_1046 = new AOMandantContextUpdate_1046();
                lAOMandantContextUpdate_1046.Up();
                // From here the chain continues with the 1047 step, which compares against the
                // 1046 stored here.
                AktuelleDatenbankVersionMandant = 1046;
                AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }
    #endregion
}
