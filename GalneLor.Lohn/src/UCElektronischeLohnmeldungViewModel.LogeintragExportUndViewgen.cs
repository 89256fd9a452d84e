/*
 * Command handlers for the selected transmitter job in the electronic payroll reporting view. They
 * open a dialog with a job's log detail, write the job's stored request XML to a user-chosen file
 * in encrypted or plain form, and pass the plain request to version-specific report routines. All
 * of them read the shared selection state AktuellerJobKopf (and, for the log dialog,
 * AktuelleInstitution), and each opens and disposes its own database context for one query. Each
 * Execute method shows a wait cursor, logs and swallows any exception instead of passing it on,
 * and resets the cursor in its finally block. The CanExecute methods gate these commands on the
 * selected job's process type.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.WindowsUI;
using Microsoft.Win32;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv;
using Brirelio.Elm.Viewgen.Plugin.Report.Ktg;
using Brirelio.Elm.Viewgen.Plugin.Report.Qst;
using Brirelio.Elm.Viewgen.Plugin.Report.Tax;
using Brirelio.Elm.Viewgen.Plugin.Report.Uvg;
using Brirelio.Elm.Viewgen.Plugin.Report.Uvgz;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Windows;
using System.Xml;

namespace GalneLor.Lohn
{
    public partial class UCElektronischeLohnmeldungViewModel : ObservableRecipient, IAOCleanup
    {
        #region JobNeusterLogeintragWizard

        /// <summary>
        /// Loads one job detail row and shows it in a modal log-detail dialog. If there is no row,
        /// it shows a warning instead. The main window's opacity is dimmed while the dialog is open
        /// and is restored to 100 in the finally block, also on error.
        /// </summary>
        private void ELMJobNeusterLogeintragWizardExecute()
        {
            // Stays null when neither a job nor an institution is selected; that case falls
            // through to the warning message below.
            AMAMOLOTransmitterJobDetail? amaJobDetail = null;


            AALGlobal.SetMouseCursorToWait();

            try
            {
                // An institution selection takes precedence. SelectLohnmeldungResult is keyed by
                // year, job id and job-institution id. Without an institution,
                // SelectLohnmeldungStatus is used with just year and job id.
                if (AktuellerJobKopf != null || AktuelleInstitution != null)
                {
                    using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // The connection is ensured open before the select. The context is
                        // disposed at the end of the using block, so every value the dialog needs
                        // is copied out of amaJobDetail afterwards, not read from the database.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                        if (AktuelleInstitution != null)
                        {
                            amaJobDetail = AMADBLOTransmitterJobDetail.SelectLohnmeldungResult(DatenbankMandant, AktuelleInstitution.TransmitterJobInstitution.AMAKJJahr,
                            AktuelleInstitution.TransmitterJobInstitution.AMATKJobID, AktuelleInstitution.TransmitterJobInstitution.AMATIJobInstitutionID);
                        }
                        else if (AktuellerJobKopf != null)
                        {
                            amaJobDetail = AMADBLOTransmitterJobDetail.SelectLohnmeldungStatus(DatenbankMandant, AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr,
                            AktuellerJobKopf.TransmitterJobKopf.AMATKJobID);
                        }
                    }
                }

                if (amaJobDetail != null)
                {
                    // Carries the row's ids, start and end times, request and response into the
                    // dialog. The fields for the called function, institution, error text and
                    // transmission status are set to empty strings here rather than taken from the
                    // row.
                    AOTransStrukELMLogDetail aolLohnLogDetail = new AOTransStrukELMLogDetail();

                    aolLohnLogDetail.Jahr = amaJobDetail.AMAKJJahr;
                    aolLohnLogDetail.JobID = amaJobDetail.AMATKJobID;
                    aolLohnLogDetail.JobDetailID = amaJobDetail.AMATDJobDetailID;
                    aolLohnLogDetail.JobStartDatum = amaJobDetail.AMATDJobStart;
                    aolLohnLogDetail.JobEndeDatum = amaJobDetail.AMATDJobEnde;
                    aolLohnLogDetail.AufgerufeneFunktion = string.Empty;
                    aolLohnLogDetail.Institution = string.Empty;
                    aolLohnLogDetail.RequestID = amaJobDetail.AMATDRequestID;
                    aolLohnLogDetail.ResponseID = amaJobDetail.AMATDResponseID;
                    // JobKey and DeclareID come from the selected job header, not from the loaded
                    // detail row.
                    aolLohnLogDetail.JobKey = AktuellerJobKopf.JobKey;
                    aolLohnLogDetail.DeclareID = AktuellerJobKopf.DeclareID;
                    aolLohnLogDetail.Request = amaJobDetail.AMATDRequest;
                    aolLohnLogDetail.Response = amaJobDetail.AMATDResponse;
                    aolLohnLogDetail.Fehlermeldung = string.Empty;
                    aolLohnLogDetail.Uebermittlungsstatus = string.Empty;

                    // Sends the globally configured opacity to the main module so the background
                    // dims while the modal dialog is shown; the finally block sends 100 to undo
                    // it.
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                    WIEektronischeLohnmeldungLogDetailView WINewLogDetail = new WIEektronischeLohnmeldungLogDetailView();
                    WIEektronischeLohnmeldungLogDetailViewModel DC_NewLogDetail = null;

                    // Reuses the view model the view already created for itself when it is of the
                    // expected type. Otherwise it creates one and assigns it as DataContext, so
                    // StartLogDetail below always reaches the view model the window is bound to.
                    if (WINewLogDetail.DataContext != null && WINewLogDetail.DataContext.GetType() == typeof(WIEektronischeLohnmeldungLogDetailViewModel))
                    {
                        DC_NewLogDetail = (WIEektronischeLohnmeldungLogDetailViewModel)WINewLogDetail.DataContext;
                    }
                    else
                    {
                        DC_NewLogDetail = new WIEektronischeLohnmeldungLogDetailViewModel();
                        WINewLogDetail.DataContext = DC_NewLogDetail;
                    }

                    DC_NewLogDetail.StartLogDetail = aolLohnLogDetail;
                    // Owning the dialog by the main window keeps it centred over and in front of
                    // the application.
                    WINewLogDetail.Owner = Application.Current.MainWindow;
                    WINewLogDetail.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // The view model gets a reference to its own window, presumably so it can
                    // close it.
                    DC_NewLogDetail.StartOwnerWindow = WINewLogDetail;
                    // Blocks until the user closes the dialog; the cleanup below runs only after
                    // that.
                    WINewLogDetail.ShowDialog();

                    // Lets the view release its resources through IAOCleanup if it implements it.
                    // The local references are then cleared so nothing here keeps the closed
                    // window alive.
                    if (WINewLogDetail is IAOCleanup laoCleanup)
                    {
                        laoCleanup.AOCleanup();
                    }
                    DC_NewLogDetail = null;
                    WINewLogDetail = null;
                }
                else
                {
                    // The wait cursor is reset before the message box so the user is not shown a
                    // busy cursor while the box waits for input; finally resets it again
                    // harmlessly.
                    AALGlobal.SetMouseCursorToNull();
                    WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Transmitter_keine_Job_Detail_Daten_vorhanden,
                        AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                // Leaving through return still runs the finally block, so cursor and opacity are
                // restored on every path.
                return;
            }
            catch (Exception Ex)
            {
                // Logs the innermost exception of a wrapped failure; the exception is not
                // rethrown, so a failing command ends silently for the caller.
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        /// <summary>
        /// Enables the log-detail command only when not in display-only mode (NurAnzeigen) and a
        /// job header with its transmitter record is selected. An institution alone does not enable
        /// it, even though the Execute method can load by institution.
        /// </summary>
        public bool ELMJobNeusterLogeintragWizardCanExecute()
        {
            if (NurAnzeigen) return false;

            if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
            {
                return true;
            }

            return false;
        }


        #endregion JobNeusterLogeintragWizard

        #region JobExportVerschluesselt

        /// <summary>
        /// Writes the encrypted request stored for the selected job to an XML file the user picks.
        /// The database is queried only after the user has confirmed the save dialog, so cancelling
        /// costs no query.
        /// </summary>
        private void ELMJobExportVerschluesseltExecute()
        {
            string dateiname = string.Empty;

            try
            {
                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {
                    // ELM procedure 1 selects the PIV archive name resource; every other value
                    // selects the EIV one.
                    if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVerfahren == 1)
                    {
                        dateiname = AOResource.DAT_ELM_Archiv_PIV;
                    }
                    else
                    {
                        dateiname = AOResource.DAT_ELM_Archiv_EIV;
                    }

                    // The name is built as prefix, underscore, calendar year, underscore, and the
                    // "encrypted" resource text. For procedure 1 it is followed by "_DeclareID"
                    // and the declare id; otherwise by "_" and the job date as twelve digits
                    // (yyyyMMddHHmm).
                    dateiname += "_" + AALGlobal.GLLOKalenderJahr.ToString() + "_" + AOResource.DAT_verschluesselt;

                    if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVerfahren == 1)
                    {
                        dateiname += "_DeclareID" + AktuellerJobKopf.TransmitterJobKopf.AMAMTKDeclareID;
                    }
                    else
                    {
                        // A null job date does not throw: GetValueOrDefault yields DateTime's
                        // default value, which is then formatted into the name.
                        dateiname += "_" + AktuellerJobKopf.TransmitterJobKopf.AMAMTKJobDatum.GetValueOrDefault().ToString("yyyyMMddHHmm");
                    }


                    DXSaveFileDialog saveFileDialog = new DXSaveFileDialog();
                    saveFileDialog.InitialDirectory = string.Empty; //Des letzte Verzeichnis in die aktuelle Form laden
                    saveFileDialog.Filter = "xml files (*.xml)|*.xml";
                    saveFileDialog.FilterIndex = 2;
                    saveFileDialog.RestoreDirectory = true;
                    // The built name is only the suggested file name; the user may change it, and
                    // the name returned by the dialog is the one written.
                    saveFileDialog.FileName = dateiname;

                    // ShowDialog returns a nullable bool, so a cancelled or dismissed dialog
                    // (false or null) skips the export entirely. An empty file name is also
                    // rejected.
                    if (saveFileDialog.ShowDialog() == true && !string.IsNullOrEmpty(saveFileDialog.FileName))
                    {
                        AMAMOLOTransmitterJobDetail? amaJobDetail = null;
                        //Daten aus SQL als XML-File erstellen
                        using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                            // Looks up the annual payroll report row by the header's Kalenderjahr
                            // and JobID. Note these are different properties from the
                            // AMAKJJahr/AMATKJobID pair used by the log dialog.
                            amaJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(DatenbankMandant, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
                        }

                        if (amaJobDetail != null)
                        {
                            XmlDocument xmlDoc = new XmlDocument();
                            // Whitespace is kept so the saved file matches the stored XML text
                            // byte layout as closely as XmlDocument allows, instead of being
                            // reformatted.
                            xmlDoc.PreserveWhitespace = true;
                            // LoadXml throws on null or malformed text. The catch block then logs
                            // it, and no file is written because Save is never reached.
                            xmlDoc.LoadXml(amaJobDetail.AMATDRequestVerschluesselt);
                            xmlDoc.Save(saveFileDialog.FileName);
                            // The cursor is reset before the success box for the same reason as in
                            // the log dialog; nothing is shown if no job detail row was found.
                            AALGlobal.SetMouseCursorToNull();
                            WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Datei_Erfolgreich_erstellt,
                                AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
                return;
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        #endregion JobExportVerschluesselt

        #region JobExportUnverschluesselt

        /// <summary>
        /// Allows the plain-text export only for a selected job whose process type is 200, 210, 300
        /// or 310. Any other type, or no selection, disables it.
        /// </summary>
        public bool ELMJobExportUnverschluesseltCanExecute()
        {
            if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
            {
                if (_aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 200 || _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 210
                    || _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 300 || _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 310)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Same flow and file naming as the encrypted export, but the suggested name uses the
        /// "unencrypted" resource text and the file receives the plain AMATDRequest XML.
        /// </summary>
        private void ELMJobExportUnverschluesseltExecute()
        {
            string dateiname = string.Empty;

            try
            {
                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {
                    if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVerfahren == 1)
                    {
                        dateiname = AOResource.DAT_ELM_Archiv_PIV;
                    }
                    else
                    {
                        dateiname = AOResource.DAT_ELM_Archiv_EIV;
                    }

                    // Example of the parts: prefix + "_" + year + "_" + unencrypted text, then
                    // either "_DeclareID" plus the declare id (procedure 1) or "_" plus the
                    // twelve-digit job date.
                    dateiname += "_" + AALGlobal.GLLOKalenderJahr.ToString() + "_" + AOResource.DAT_unverschluesselt;

                    if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVerfahren == 1)
                    {
                        dateiname += "_DeclareID" + AktuellerJobKopf.TransmitterJobKopf.AMAMTKDeclareID;
                    }
                    else
                    {
                        dateiname += "_" + AktuellerJobKopf.TransmitterJobKopf.AMAMTKJobDatum.GetValueOrDefault().ToString("yyyyMMddHHmm");
                    }


                    DXSaveFileDialog saveFileDialog = new DXSaveFileDialog();
                    saveFileDialog.InitialDirectory = string.Empty; //Des letzte Verzeichnis in die aktuelle Form laden
                    saveFileDialog.Filter = "xml files (*.xml)|*.xml";
                    saveFileDialog.FilterIndex = 2;
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.FileName = dateiname;

                    if (saveFileDialog.ShowDialog() == true && !string.IsNullOrEmpty(saveFileDialog.FileName))
                    {
                        AMAMOLOTransmitterJobDetail? amaJobDetail = null;
                        //Daten aus SQL als XML-File erstellen
                        using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                            // The row is fetched only after the user confirmed a file name; the
                            // context is closed before the XML is parsed and written.
                            amaJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(DatenbankMandant, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
                        }

                        if (amaJobDetail != null)
                        {
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.PreserveWhitespace = true;
                            // The plain request text is loaded and saved with preserved
                            // whitespace. A null or invalid request ends in the catch block
                            // without creating the file.
                            xmlDoc.LoadXml(amaJobDetail.AMATDRequest);
                            xmlDoc.Save(saveFileDialog.FileName);
                            AALGlobal.SetMouseCursorToNull();
                            WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Datei_Erfolgreich_erstellt,
                                AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
                return;
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        #endregion JobExportUnverschluesselt

        #region JobViewgen

        /// <summary>
        /// Enables the report commands for process types 200 and 210; the withholding tax report
        /// has its own check for 300 and 310 further down.
        /// </summary>
        public bool ELMJobViewgenCanExecute()
        {
            if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
            {
                if (_aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 200 || _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 210)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Loads the job's annual report row and hands its plain request XML to the AHV wage
        /// certificate routine matching the job's ELM version. Version "4.0" goes to ELM.V4 and
        /// "5.0" to ELM.V5_1. Any other version string does nothing and shows no message.
        /// </summary>
        private void ELMJobViewgenAHVLohnbescheinigungExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {

                    AMAMOLOTransmitterJobDetail? amaJobDetail = null;
                    using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                        amaJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(DatenbankMandant, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
                    }

                    // TransmitterJobKopf is checked again after the query before its version
                    // string is read.
                    if (amaJobDetail != null && AktuellerJobKopf.TransmitterJobKopf != null)
                    {
                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                        {
                            ELM.V4.AOLOViewgen.AVHLohnbescheinigung(amaJobDetail.AMATDRequest);
                        }
                        else if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "5.0")
                        {
                            ELM.V5_1.AOLOViewgen.AVHLohnbescheinigung(amaJobDetail.AMATDRequest);
                        }
                    }
                }
                return;
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Same load-and-dispatch flow as the AHV wage certificate command, but calls the routine
        /// for free persons and wage totals. The version string is compared exactly, so "5.0" is
        /// the only value routed to the V5_1 namespace.
        /// </summary>
        private void ELMJobViewgenAHVFreiePersonenExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {

                    AMAMOLOTransmitterJobDetail? amaJobDetail = null;
                    using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                        amaJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(DatenbankMandant, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
                    }

                    if (amaJobDetail != null && AktuellerJobKopf.TransmitterJobKopf != null)
                    {
                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                        {
                            ELM.V4.AOLOViewgen.AVHFreiePersonenUndLohnsummen(amaJobDetail.AMATDRequest);
                        }
                        else if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "5.0")
                        {
                            ELM.V5_1.AOLOViewgen.AVHFreiePersonenUndLohnsummen(amaJobDetail.AMATDRequest);
                        }
                    }
                }
                return;
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Same pattern for the FAK detail statement. A missing row or unknown version leaves the
        /// method without output, and the finally block restores the cursor.
        /// </summary>
        private void ELMJobViewgenFAKDetailAbrechnungExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {

                    AMAMOLOTransmitterJobDetail? amaJobDetail = null;
                    using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                        amaJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(DatenbankMandant, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
                    }

                    if (amaJobDetail != null && AktuellerJobKopf.TransmitterJobKopf != null)
                    {
                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                        {
                            ELM.V4.AOLOViewgen.FAKDetailAbrechnung(amaJobDetail.AMATDRequest);
                        }
                        else if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "5.0")
                        {
                            ELM.V5_1.AOLOViewgen.FAKDetailAbrechnung(amaJobDetail.AMATDRequest);
                        }
                    }
                }
                return;
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Same pattern for the KTG statement: one annual report query, then the V4 or V5_1
        /// KTGAbrechnung routine chosen by the ELM version string.
        /// </summary>
        private void ELMJobViewgenKTGAbrechnungExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {

                    AMAMOLOTransmitterJobDetail? amaJobDetail = null;
                    using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                        amaJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(DatenbankMandant, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
                    }

                    if (amaJobDetail != null && AktuellerJobKopf.TransmitterJobKopf != null)
                    {
                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                        {
                            ELM.V4.AOLOViewgen.KTGAbrechnung(amaJobDetail.AMATDRequest);
                        }
                        else if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "5.0")
                        {
                            ELM.V5_1.AOLOViewgen.KTGAbrechnung(amaJobDetail.AMATDRequest);
                        }
                    }
                }
                return;
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Same pattern for the UVG annual statement; exceptions raised inside the report routine
        /// are logged and swallowed like database errors.
        /// </summary>
        private void ELMJobViewgenUVGAbrechnungExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {

                    AMAMOLOTransmitterJobDetail? amaJobDetail = null;
                    using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                        amaJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(DatenbankMandant, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
                    }

                    if (amaJobDetail != null && AktuellerJobKopf.TransmitterJobKopf != null)
                    {
                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                        {
                            ELM.V4.AOLOViewgen.UVGJahresabrechnung(amaJobDetail.AMATDRequest);
                        }
                        else if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "5.0")
                        {
                            ELM.V5_1.AOLOViewgen.UVGJahresabrechnung(amaJobDetail.AMATDRequest);
                        }
                    }
                }
                return;
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Same pattern for the UVGZ statement, dispatching by the ELM version string to the V4 or
        /// V5_1 routine.
        /// </summary>
        private void ELMJobViewgenUVGZAbrechnungExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {

                    AMAMOLOTransmitterJobDetail? amaJobDetail = null;
                    using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                        amaJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(DatenbankMandant, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
                    }

                    if (amaJobDetail != null && AktuellerJobKopf.TransmitterJobKopf != null)
                    {
                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                        {
                            ELM.V4.AOLOViewgen.UVGZAbrechnung(amaJobDetail.AMATDRequest);
                        }
                        else if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "5.0")
                        {
                            ELM.V5_1.AOLOViewgen.UVGZAbrechnung(amaJobDetail.AMATDRequest);
                        }
                    }
                }
                return;
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Same pattern for the wage statements: the stored plain request is passed to the
        /// Lohnausweise routine of the matching version namespace.
        /// </summary>
        private void ELMJobViewgenLohnausweisExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {

                    AMAMOLOTransmitterJobDetail? amaJobDetail = null;
                    using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                        amaJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(DatenbankMandant, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
                    }

                    if (amaJobDetail != null && AktuellerJobKopf.TransmitterJobKopf != null)
                    {
                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                        {
                            ELM.V4.AOLOViewgen.Lohnausweise(amaJobDetail.AMATDRequest);
                        }
                        else if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "5.0")
                        {
                            ELM.V5_1.AOLOViewgen.Lohnausweise(amaJobDetail.AMATDRequest);
                        }
                    }
                }
                return;
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Loads the annual report row and passes the plain request to the Bfs routine. Both
        /// version branches, "4.0" and "5.0", call the routine in the ELM.V4 namespace.
        /// </summary>
        private void ELMJobViewgenBfsReportExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {

                    AMAMOLOTransmitterJobDetail? amaJobDetail = null;
                    using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                        amaJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(DatenbankMandant, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
                    }

                    if (amaJobDetail != null && AktuellerJobKopf.TransmitterJobKopf != null)
                    {
                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                        {
                            ELM.V4.AOLOViewgen.Bfs(amaJobDetail.AMATDRequest);
                        }
                        else if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "5.0")
                        {
                            ELM.V4.AOLOViewgen.Bfs(amaJobDetail.AMATDRequest);
                        }
                    }
                }
                return;
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Enables the withholding tax report only for process types 300 and 310, the complement of
        /// the 200/210 check used by the other report commands.
        /// </summary>
        public bool ELMJobViewgenQSTReportCanExecute()
        {
            if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
            {
                if (_aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 300 || _aktuellerJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == 310)
                {
                    return true;
                }

                return false;
            }

            return false;
        }
        /// <summary>
        /// Loads the annual report row and passes its plain request to the version-specific
        /// QuellensteuerNEU routine, with null as the second argument in both version branches.
        /// </summary>
        private void ELMJobViewgenQSTReportExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {

                    AMAMOLOTransmitterJobDetail? amaJobDetail = null;
                    using (AOMandantLohnContextCore DatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(DatenbankMandant);

                        amaJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(DatenbankMandant, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
                    }

                    if (amaJobDetail != null && AktuellerJobKopf.TransmitterJobKopf != null)
                    {
                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                        {
                            ELM.V4.AOLOViewgen.QuellensteuerNEU(amaJobDetail.AMATDRequest, null);
                        }
                        else if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "5.0")
                        {
                            ELM.V5_1.AOLOViewgen.QuellensteuerNEU(amaJobDetail.AMATDRequest, null);
                        }
                    }
                }
                return;
            }
            catch (Exception Ex)
            {
                // As in every handler here, the base exception is logged and the command returns
                // normally, so the user gets no error dialog from this method itself.
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        #endregion JobViewgen
    }
}
