/*
 * Runs the wizard that creates an electronic salary declaration, and queries the transmitter for
 * the processing status of a version 4.0 annual declaration. StartMeldungWizard dims the main
 * window and shows the wizard modally. When the wizard returns a result, it reloads the job list
 * and opens the result detail for a current annual job that still has open work.
 * JahreslohnmeldungGetStatusExecute routes a job row by its version string to the 4.0 or 5.0
 * status query. The 4.0 query pings the service and passes the stored request XML to the status
 * call. It then writes flags, log rows and notifications into the client database and refreshes
 * the row shown in the view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;
using Brirelio.Transmitter._20130514.Reference;
using Brirelio.Transmitter._20130514;
using static GalneLor.Global.AALGlobal;
using static GalneLor.Global.AOTransStrukELMEinstellungen;
using static GalneLor.Lohn.ELM.V4.AOLOELM;
using static GalneLor.Utilities.AOUTools;
using static GalneLor.Model.AMAMOLOTransmitterJobKopf;
using static GalneLor.Datenbank.AMADBLOTransmitterJobDetail;
using static GalneLor.Datenbank.AMADBLOTransmitterJobKopf;
using AMAMOEnumTransBrirelioFunktion = GalneLor.Model.AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp;
using NotificationType1 = GalneLor.Lohn.Version_4.NotificationType1;
using static GalneLor.Datenbank.AMADBLOTransmitterJobKopfMeldung;
using static GalneLor.Datenbank.AMADBLOTransmitterJobInstitution;
using static GalneLor.Datenbank.AMADBLOTransmitterJobInstitutionMeldung;
using DevExpress.Xpf.LayoutControl;
using System.ComponentModel;
using System.Xml;
using NotificationType = GalneLor.Lohn.Version_4.NotificationType;
// System.Windows.MessageBox hat einen Konflikt in den beiden Programmen, darum hier diese Zeilen!
using MessageBox = DevExpress.Xpf.WindowsUI.WinUIMessageBox;

namespace GalneLor.Lohn;

public partial class UCElektronischeLohnmeldungViewModel : ObservableRecipient, IAOCleanup  // View: UCElektronischeLohnmeldungView
{
    // *_*_* Methoden *_*_* Anfang

    private void StartMeldungWizard(bool pErstazmeldung) // View: UCElektronischeLohnmeldungView
    {
        // The try spans the whole flow, so the finally block restores the cursor and full opacity
        // even when the dialog or the reload throws. Exceptions here are only written to the log
        // and never shown to the user.
        try
        {
            // Messenger Opacity wird an die MainView gesendet und das Mainwindow wird entsprechend abgetönt!
            OpacityChangedUCMainModuleViewModelMessage lOpacityChangedUCMainModuleViewModelMessage =
                new(AALGlobal.GLAktuellerOpacityValue);
            // Dims the main window to the globally configured opacity while the modal wizard is
            // open; the finally block sends 100 to undo it.
            WeakReferenceMessenger.Default.Send(lOpacityChangedUCMainModuleViewModelMessage);

            WIElektronischeMeldungErstellenView lWIElektronischeMeldungErstellenView = new();

            WIElektronischeMeldungErstellenViewModel
                lWIElektronischeMeldungErstellenViewModel = null;

            // The view model is reused only when the view's DataContext has exactly this type.
            // GetType() equality rejects derived types, so any other DataContext is replaced by a
            // fresh instance.
            if (lWIElektronischeMeldungErstellenView.DataContext != null &&
                lWIElektronischeMeldungErstellenView.DataContext.GetType() ==
                typeof(WIElektronischeMeldungErstellenViewModel))
            {
                lWIElektronischeMeldungErstellenViewModel =
                    (WIElektronischeMeldungErstellenViewModel)lWIElektronischeMeldungErstellenView.DataContext;
            }
            else
            {
                lWIElektronischeMeldungErstellenViewModel =
                    new WIElektronischeMeldungErstellenViewModel();

                lWIElektronischeMeldungErstellenView.DataContext = lWIElektronischeMeldungErstellenViewModel;
            }

            // The wizard starts in the payroll calendar year currently selected in the module.
            lWIElektronischeMeldungErstellenViewModel.StartKalenderjahr = GLLOKalenderJahr;
            lWIElektronischeMeldungErstellenViewModel.StartErsatzmeldung = pErstazmeldung;

            // A new declaration starts without a job header, while a replacement declaration
            // (pErstazmeldung true) gets the header of the currently selected job. In that case
            // AktuellerJobKopf must be set; otherwise the exception ends up in the log and the
            // dialog is not shown.
            if (pErstazmeldung == false)
            {
                lWIElektronischeMeldungErstellenViewModel.StartTransmitterJobKopf = null;
            }
            else
            {
                lWIElektronischeMeldungErstellenViewModel.StartTransmitterJobKopf =
                    AktuellerJobKopf.TransmitterJobKopf;
            }

            // Owner and CenterOwner keep the dialog centred over the main window; the view model
            // also receives the window itself as StartOwnerWindow.
            lWIElektronischeMeldungErstellenView.Owner = Application.Current.MainWindow;
            lWIElektronischeMeldungErstellenView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            lWIElektronischeMeldungErstellenViewModel.StartOwnerWindow = lWIElektronischeMeldungErstellenView;
            // ShowDialog blocks until the wizard closes, so Result is read only after the user is
            // done with it.
            lWIElektronischeMeldungErstellenView.ShowDialog();

            // A non-null Result is the only signal that the wizard produced something, and it
            // alone decides whether the job list is read again.
            if (lWIElektronischeMeldungErstellenViewModel.Result != null)
            {
                MJahreslohnmeldungenNeuLesen = true;
            }
            else
            {
                MJahreslohnmeldungenNeuLesen = false;
            }

            // Cleanup runs only when the view implements IAOCleanup; the view and view model
            // references are dropped right after.
            if (lWIElektronischeMeldungErstellenView is IAOCleanup lIAOCleanup)
            {
                lIAOCleanup.AOCleanup();
            }

            lWIElektronischeMeldungErstellenView = null;
            lWIElektronischeMeldungErstellenViewModel = null;

            if (MJahreslohnmeldungenNeuLesen)
            {
                // Reloads all jobs first; the check below uses AktuellerJobKopf as it stands after
                // this reload.
                AlleMeldungenLesen();

                // Only annual declarations (Jahreslohnmeldungen) with a loaded header qualify for
                // the automatic result view.
                if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null
                                             && AktuellerJobKopf.TransmitterJobKopf.AMATKELMVerfahren ==
                                             (int)AALStrukELMVerfahren.Jahreslohnmeldungen)
                {
                    // Status work is open when the header is not finished, or, for a finished
                    // header, when at least one institution has any status other than
                    // Abgeschlossen. Example: a finished header with three institutions, the
                    // second not Abgeschlossen, gives true, and the loop stops at the second.
                    bool lGetStatusDurchführen = false;

                    if (AktuellerJobKopf.TransmitterJobKopf.AMATKJobFinished == false)
                    {
                        lGetStatusDurchführen = true;
                    }

                    if (lGetStatusDurchführen == false && AktuellerJobKopf.ListInstitution != null &&
                        AktuellerJobKopf.ListInstitution.Count > 0)
                    {
                        foreach (AOTransStrukELMJobInstitution lAOTransStrukELMJobInstitution in
                                 AktuellerJobKopf.ListInstitution)
                        {
                            if ((AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus)lAOTransStrukELMJobInstitution.TransmitterJobInstitution
                                    .AMATIGetStatusVerarbeitungsStatus != AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Abgeschlossen)
                            {
                                lGetStatusDurchführen = true;
                                break;
                            }
                        }
                    }

                    if (lGetStatusDurchführen)
                    {
                        // The result detail opens automatically only for version "4.0" jobs; jobs
                        // of other versions stay in the list without it.
                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                        {
                            StartResultDetailAnzeigen(AktuellerJobKopf);
                        }
                    }
                }
            }

            // ViewModelAuswahl und ViewModelInhalt im Hintergrund neu laden!
            IMessenger lIMessenger = WeakReferenceMessenger.Default;
            // Sent on every path that reaches this point, with or without a wizard result, so
            // listeners reload in either case.
            OnChangedLOLohnabrechnung lOnChangedLOLohnabrechnung = new OnChangedLOLohnabrechnung();
            lIMessenger.Send(lOnChangedLOLohnabrechnung);
        }
        catch (Exception lException)
        {
            // Logs the innermost exception's text at error level; no message box is shown to the
            // user on this path.
            AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true, "");
        }
        finally
        {
            // Runs after success or failure: resets the cursor and sends opacity 100 to lift the
            // dimming started at the top.
            SetMouseCursorToNull();

            // Messenger Opacity wird an die MainView gesendet und das Mainwindow wird entsprechend abgetönt!
            OpacityChangedUCMainModuleViewModelMessage lOpacityChangedUCMainModuleViewModelMessage =
                new(100);
            WeakReferenceMessenger.Default.Send(lOpacityChangedUCMainModuleViewModelMessage);
        }
    }

    /// <summary>
    /// Dispatches by the ELMVersion string of the row's job header: "4.0" goes to the V4 query and
    /// "5.0" to the V5 query. A null header or any other version string does nothing. The two ifs
    /// are independent, but one string can match only one of them.
    /// </summary>
    private void JahreslohnmeldungGetStatusExecute(AOTransStrukELMJobKopf
        pRowData) // View: UCElektronischeLohnmeldungView
    {
        if (pRowData.TransmitterJobKopf != null && pRowData.TransmitterJobKopf.AMATKELMVersion == "4.0")
        {
            JahreslohnmeldungGetStatusV4(pRowData);
        }

        if (pRowData.TransmitterJobKopf != null && pRowData.TransmitterJobKopf.AMATKELMVersion == "5.0")
        {
            JahreslohnmeldungGetStatusV5(pRowData);
        }
    }

    private void JahreslohnmeldungGetStatusV4(AOTransStrukELMJobKopf pRowData)
    {
        // Stays false unless the ping returns PingOK together with a Response; all status work
        // below is gated on it.
        bool lPingOK = false;

        // The query runs only when CheckELMZertifikate returns false and a job is selected;
        // otherwise the method returns without any message. The query itself works on
        // AktuellerJobKopf. pRowData is used only for the institution check and the result view at
        // the end.
        if (CheckELMZertifikate() == false && AktuellerJobKopf != null)
        {
            try
            {
                SetMouseCursorToWait();
                // The start time is taken before the database read and the ping; together with
                // lvJobEnde it brackets the exchange in the detail row written later.
                DateTime lvJobStart = DateTime.Now;
                AMAMOLOTransmitterJobDetail? lAMAMOLOTransmitterJobDetail = null;

                using AOMandantLohnContextCore lAOMandantLohnContextCore = new(GLDatenbankMandantConnectionString);
                // Makes sure the connection is open before the first query. The using declaration
                // keeps the context alive until the end of the try block, and all reads and writes
                // below share it.
                AOMandantLohnContextCore.CheckDbConnectionOpen(lAOMandantLohnContextCore);

                // Reads the stored annual declaration detail for the job's year and JobID; its
                // AMATDRequest XML is the basis of the status request. When no detail exists,
                // nothing further happens and no message is shown.
                lAMAMOLOTransmitterJobDetail = SelectJahreslohnmeldung(lAOMandantLohnContextCore,
                    AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);

                if (lAMAMOLOTransmitterJobDetail != null)
                {
                    // The ping settings come from GetTransmitterKonfiguration, with MonitoringID
                    // cleared and the procedure set to annual declarations.
                    AOTransStrukELMEinstellungen aOTransStrukELMEinstellungen = AOUTools.GetTransmitterKonfiguration();
                    aOTransStrukELMEinstellungen.MonitoringID = null;
                    aOTransStrukELMEinstellungen.ELMVerfahren = AALStrukELMVerfahren.Jahreslohnmeldungen;

                    AOTransStrukELMPing aOTransStrukELMPing =
                        GalneLor.Lohn.ELM.V4.AOLOELM.Ping(aOTransStrukELMEinstellungen);

                    // A null ping result leaves lPingOK false without any message. Only a non-null
                    // result with PingOK false, or with no Response, shows its Fehlermeldung.
                    if (aOTransStrukELMPing != null)
                    {
                        if (aOTransStrukELMPing.PingOK == true && aOTransStrukELMPing.Response != null)
                        {
                            lPingOK = true;
                        }
                        else
                        {
                            lPingOK = false;

                            // The wait cursor is reset before the modal message box, so it is not
                            // shown while the box waits for the user.
                            SetMouseCursorToNull();
                            MessageBox.Show((FrameworkElement)Application.Current.MainWindow,
                                aOTransStrukELMPing.Fehlermeldung, AOResource.MSG_BOX_PingTest_Titel,
                                MessageBoxButton.OK,
                                MessageBoxImage.Error);
                        }
                    }

                    if (lPingOK)
                    {
                        // A second settings object from GetTransmitterKonfiguration carries the
                        // request stream. Unlike the ping settings, its MonitoringID is left as
                        // configured.
                        AOTransStrukELMEinstellungen aOTransStrukELMEinstellungenRequest =
                            AOUTools.GetTransmitterKonfiguration();
                        aOTransStrukELMEinstellungenRequest.ELMVerfahren =
                            AALStrukELMVerfahren.Jahreslohnmeldungen;

                        // The detail rows below store GLRequest, GLResponse and
                        // GLRequestXMLVerschluesselt as they are after the call. Clearing them
                        // first means a call that leaves them unset writes empty strings instead
                        // of text from an earlier exchange.
                        GLRequest = String.Empty;
                        GLResponse = String.Empty;
                        GLRequestXMLNurSign = String.Empty;
                        GLRequestXMLVerschluesselt = String.Empty;

                        // PreserveWhitespace is set before LoadXml, so the whitespace of the
                        // stored request is kept through the load and the save into the stream.
                        XmlDocument lXmlDocument = new XmlDocument();
                        System.IO.MemoryStream lMemoryStream = new System.IO.MemoryStream();
                        lXmlDocument.PreserveWhitespace = true;
                        lXmlDocument.LoadXml(lAMAMOLOTransmitterJobDetail.AMATDRequest);
                        lXmlDocument.Save(lMemoryStream);
                        // Save leaves the stream position at its end; rewinding to 0 lets whoever
                        // reads XMLStream get the whole document.
                        lMemoryStream.Seek(0, SeekOrigin.Begin);
                        aOTransStrukELMEinstellungenRequest.XMLStream = lMemoryStream;

                        // Passes the current job's JobKey with the request. The success branch
                        // reads the result's Response; the failure branch reads Request and
                        // SalaryDeclarationFault.
                        AOTransStrukELMGetStatusFromDeclareSalary
                            lAOTransStrukELMGetStatusFromDeclareSalary =
                                GalneLor.Lohn.ELM.V4.AOLOELM.GetStatusFromDeclareSalary(
                                    aOTransStrukELMEinstellungenRequest, AktuellerJobKopf.JobKey);

                        // The end time is taken right after the call, so the span from lvJobStart
                        // covers the database read, the ping and the status call, but not the
                        // writes that follow.
                        DateTime lvJobEnde = DateTime.Now;

                        // On success, the plausibility state decides AMATKValPlauPruefungOK: an
                        // EmptyType item stores false, and any other item type stores true. Each
                        // case is saved at once.
                        if (lAOTransStrukELMGetStatusFromDeclareSalary.GetStatusFromDeclareSalaryOK == true)
                        {
                            if (lAOTransStrukELMGetStatusFromDeclareSalary.Response.PlausibilityState.Item.GetType() ==
                                typeof(GalneLor.Lohn.Version_4.EmptyType))
                            {
                                AktuellerJobKopf.TransmitterJobKopf.AMATKValPlauPruefungOK = false;
                                Update(lAOMandantLohnContextCore, AktuellerJobKopf.TransmitterJobKopf, false);
                                lAOMandantLohnContextCore.SaveChanges();
                            }
                            else
                            {
                                AktuellerJobKopf.TransmitterJobKopf.AMATKValPlauPruefungOK = true;
                                Update(lAOMandantLohnContextCore, AktuellerJobKopf.TransmitterJobKopf, false);
                                lAOMandantLohnContextCore.SaveChanges();
                            }


                            // JobFinished from the response sets three values together: the row's
                            // JobFinished, the inverse ShowGetStatusButton and the header's
                            // AMATKJobFinished.
                            if (lAOTransStrukELMGetStatusFromDeclareSalary.Response != null)
                            {
                                if (lAOTransStrukELMGetStatusFromDeclareSalary.Response.JobFinished == true)
                                {
                                    AktuellerJobKopf.JobFinished = true;
                                    AktuellerJobKopf.ShowGetStatusButton = false;
                                    AktuellerJobKopf.TransmitterJobKopf.AMATKJobFinished = true;
                                }
                                else
                                {
                                    AktuellerJobKopf.JobFinished = false;
                                    AktuellerJobKopf.ShowGetStatusButton = true;
                                    AktuellerJobKopf.TransmitterJobKopf.AMATKJobFinished = false;
                                    // Dann noch mal hier erstmal im UC eine Meldung ausgeben!
                                    
                                    if (String.IsNullOrEmpty(lAOTransStrukELMGetStatusFromDeclareSalary.Meldung) == false)
                                    {
                                        // When the result carries a Meldung, the row's status text
                                        // is refreshed here already; it is refreshed again
                                        // unconditionally after the save below.
                                        AktuellerJobKopf.Statusmeldung =
                                           GetTransmitterKopfStatusmeldung(AktuellerJobKopf.TransmitterJobKopf);
                                    }
                                    
                                }

                                // Persists the finished flag on the header before the institution
                                // states are processed.
                                Update(lAOMandantLohnContextCore, AktuellerJobKopf.TransmitterJobKopf, false);
                                lAOMandantLohnContextCore.SaveChanges();

                                // Only a PlausibleNotificationsType state carries per-institution
                                // results. It is processed with the transmission date from the
                                // response context; then the institutions are read back from the
                                // database and the row's list is rebuilt from them.
                                if (lAOTransStrukELMGetStatusFromDeclareSalary.Response.PlausibilityState.Item
                                        .GetType() == typeof(GalneLor.Lohn.Version_4.PlausibleNotificationsType))
                                {
                                    // The new instance is replaced at once by the cast below,
                                    // which cannot fail because the type check above already
                                    // matched.
                                    GalneLor.Lohn.Version_4.PlausibleNotificationsType
                                        lPlausibleNotificationsType =
                                            new GalneLor.Lohn.Version_4.
                                                PlausibleNotificationsType();
                                    lPlausibleNotificationsType =
                                        (GalneLor.Lohn.Version_4.PlausibleNotificationsType)
                                        lAOTransStrukELMGetStatusFromDeclareSalary.Response.PlausibilityState.Item;

                                    AOLOELM.VerarbeitungGetStatusAlleInstitutionen(
                                        AktuellerJobKopf.TransmitterJobKopf, lPlausibleNotificationsType,
                                        lAOTransStrukELMGetStatusFromDeclareSalary.Response.ResponseContext
                                            .TransmissionDate);

                                    // The reread institution rows go to the header's
                                    // ListJobInstitution. Converted with NurAnzeigenInvers, they
                                    // also become a new ObservableCollection that replaces the
                                    // row's ListInstitution.
                                    List<AMAMOLOTransmitterJobInstitution> lAMAMOLOTransmitterJobInstitutions =
                                        new List<AMAMOLOTransmitterJobInstitution>(
                                            GalneLor.Datenbank.AMADBLOTransmitterJobInstitution.SelectAll(
                                                lAOMandantLohnContextCore, AktuellerJobKopf.TransmitterJobKopf));

                                    AktuellerJobKopf.TransmitterJobKopf.ListJobInstitution =
                                        lAMAMOLOTransmitterJobInstitutions;
                                    AktuellerJobKopf.ListInstitution =
                                        new ObservableCollection<AOTransStrukELMJobInstitution>(
                                            GalneLor.Lohn.ELM.V4.AOLOELM.TransmitterInstitutionInStruktur(
                                                lAOMandantLohnContextCore, lAMAMOLOTransmitterJobInstitutions,
                                                NurAnzeigenInvers));
                                }

                                // Statusmitteilung holen
                                AktuellerJobKopf.Statusmeldung =
                                    GetTransmitterKopfStatusmeldung(AktuellerJobKopf.TransmitterJobKopf);
                            }

                            // Every successful call is logged as a new detail row. It holds the
                            // GetStatusFromDeclareSalary function, both timestamps, the request
                            // and response IDs and the raw texts from the globals, so each query
                            // adds one row.
                            if (AktuellerJobKopf != null)
                            {
                                AMAMOLOTransmitterJobDetail lStatusJobDetail =
                                    new AMAMOLOTransmitterJobDetail();

                                lStatusJobDetail.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
                                lStatusJobDetail.AMATKJobID =
                                    AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
                                lStatusJobDetail.AMATDJobStart = lvJobStart;
                                lStatusJobDetail.AMATDJobEnde = lvJobEnde;
                                lStatusJobDetail.AMATDBrirelioFunktion =
                                    (int)AMAMOEnumTransBrirelioFunktion.GetStatusFromDeclareSalary;
                                lStatusJobDetail.AMATDRequestID =
                                    lAOTransStrukELMGetStatusFromDeclareSalary.Response.ResponseContext.RequestID;
                                lStatusJobDetail.AMATDResponseID =
                                    lAOTransStrukELMGetStatusFromDeclareSalary.Response.ResponseContext.ResponseID;
                                lStatusJobDetail.AMATDRequest = GLRequest;
                                lStatusJobDetail.AMATDResponse = GLResponse;
                                lStatusJobDetail.AMATDRequestVerschluesselt = GLRequestXMLVerschluesselt;

                                Insert(lAOMandantLohnContextCore, lStatusJobDetail);
                                lAOMandantLohnContextCore.SaveChanges();
                            }
                        }
                        else
                        {
                            // On failure, the plausibility flag is set to null, neither passed nor
                            // failed, and the failed call is logged as a detail row too.
                            if (AktuellerJobKopf != null)
                            {
                                // This Update has no SaveChanges of its own; the next SaveChanges
                                // on this context is the one after the detail insert.
                                AktuellerJobKopf.TransmitterJobKopf.AMATKValPlauPruefungOK = null;
                                Update(lAOMandantLohnContextCore, AktuellerJobKopf.TransmitterJobKopf, false);

                                AMAMOLOTransmitterJobDetail lStatusJobDetail =
                                    new AMAMOLOTransmitterJobDetail();
                                lStatusJobDetail.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
                                lStatusJobDetail.AMATKJobID =
                                    AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
                                lStatusJobDetail.AMATDJobStart = lvJobStart;
                                lStatusJobDetail.AMATDJobEnde = lvJobEnde;
                                lStatusJobDetail.AMATDBrirelioFunktion =
                                    (int)AMAMOEnumTransBrirelioFunktion.GetStatusFromDeclareSalary;
                                // Without a response, the request ID comes from the request
                                // context. The response ID stays an empty string unless the fault
                                // carries a FaultContext.
                                lStatusJobDetail.AMATDRequestID =
                                    lAOTransStrukELMGetStatusFromDeclareSalary.Request.RequestContext.RequestID;
                                lStatusJobDetail.AMATDResponseID = String.Empty;

                                if (lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault != null &&
                                    lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail != null &&
                                    lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail
                                        .FaultContext != null)
                                {
                                    lStatusJobDetail.AMATDResponseID =
                                        lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail
                                            .FaultContext.ResponseID;
                                }

                                lStatusJobDetail.AMATDRequest = GLRequest;
                                lStatusJobDetail.AMATDResponse = GLResponse;
                                lStatusJobDetail.AMATDRequestVerschluesselt = GLRequestXMLVerschluesselt;

                                Insert(lAOMandantLohnContextCore, lStatusJobDetail);
                                lAOMandantLohnContextCore.SaveChanges();
                            }

                            // Refreshes the row's status text once the failure has been stored.
                            AktuellerJobKopf.Statusmeldung =
                                GetTransmitterKopfStatusmeldung(AktuellerJobKopf.TransmitterJobKopf);


                            // Each Error, Warning and Info notification of the fault becomes one
                            // header message row, with the matching Meldungstyp, a converted
                            // quality level and the description code as text. The outer check
                            // needs only one of the three lists to be present. Example: a fault
                            // with two errors and one info inserts three rows, each saved on its
                            // own.
                            if (lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault != null &&
                                lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail != null &&
                                lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail.FaultState !=
                                null)
                            {
                                if (lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail
                                        .FaultState.Error != null ||
                                    lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail
                                        .FaultState.Warning != null ||
                                    lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail
                                        .FaultState.Info != null)
                                {
                                    // Transmittermeldungen der Liste hinzufügen:Error
                                    if (lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail
                                            .FaultState.Error != null)
                                    {
                                        List<NotificationType1> lAOTransError = new List<NotificationType1>(
                                            lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail
                                                .FaultState.Error);

                                        foreach (NotificationType1 lNotificationType in lAOTransError)
                                        {
                                            AMAMOLOTransmitterJobKopfMeldung lAMAMOLOTransmitterMeldung =
                                                new AMAMOLOTransmitterJobKopfMeldung();

                                            lAMAMOLOTransmitterMeldung.AMAKJJahr =
                                                AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
                                            lAMAMOLOTransmitterMeldung.AMATKJobID =
                                                AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
                                            lAMAMOLOTransmitterMeldung.AMATKMMeldungsTyp =
                                                (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehler;
                                            lAMAMOLOTransmitterMeldung.AMATKMQualitaetsStufe =
                                                AOLOELM.QualityLevelConverter(lNotificationType.QualityLevel);
                                            lAMAMOLOTransmitterMeldung.AMATKMCode =
                                                lNotificationType.DescriptionCode.ToString();
                                            // Only error rows prefix the description with the
                                            // fault state code: code C and description D give "C /
                                            // D". Warnings and infos store the description alone.
                                            lAMAMOLOTransmitterMeldung.AMATKMBeschreibung =
                                                lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault
                                                    .Detail.FaultState.Code + " / " + lNotificationType.Description;
                                            Insert(lAOMandantLohnContextCore, lAMAMOLOTransmitterMeldung);


                                            // SaveChanges runs once per notification, so rows
                                            // already saved stay in the database even if a later
                                            // insert fails.
                                            lAOMandantLohnContextCore.SaveChanges();
                                        }
                                    }

                                    // Transmittermeldungen der Liste hinzufügen:Warning
                                    if (lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail
                                            .FaultState.Warning != null)
                                    {
                                        // Warnings follow the error pattern, but with type Warnung
                                        // and no code prefix.
                                        List<NotificationType1> lAOTransWarning = new List<NotificationType1>(
                                            lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail
                                                .FaultState.Warning);

                                        foreach (NotificationType1 lNotificationType in lAOTransWarning)
                                        {
                                            AMAMOLOTransmitterJobKopfMeldung lAMAMOLOTransmitterMeldung =
                                                new AMAMOLOTransmitterJobKopfMeldung();

                                            lAMAMOLOTransmitterMeldung.AMAKJJahr =
                                                AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
                                            lAMAMOLOTransmitterMeldung.AMATKJobID =
                                                AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
                                            lAMAMOLOTransmitterMeldung.AMATKMMeldungsTyp =
                                                (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung;
                                            lAMAMOLOTransmitterMeldung.AMATKMQualitaetsStufe =
                                                AOLOELM.QualityLevelConverter(lNotificationType.QualityLevel);
                                            lAMAMOLOTransmitterMeldung.AMATKMCode =
                                                lNotificationType.DescriptionCode.ToString();
                                            lAMAMOLOTransmitterMeldung.AMATKMBeschreibung =
                                                lNotificationType.Description;
                                            Insert(lAOMandantLohnContextCore, lAMAMOLOTransmitterMeldung);


                                            lAOMandantLohnContextCore.SaveChanges();
                                        }
                                    }

                                    // Transmittermeldungen der Liste hinzufügen:Info
                                    if (lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail
                                            .FaultState.Info != null)
                                    {
                                        // Info entries follow the same pattern with type
                                        // Information and no code prefix.
                                        List<NotificationType1> lAOTransInfo = new List<NotificationType1>(
                                            lAOTransStrukELMGetStatusFromDeclareSalary.SalaryDeclarationFault.Detail
                                                .FaultState.Info);

                                        foreach (NotificationType1 lNotificationType in lAOTransInfo)
                                        {
                                            AMAMOLOTransmitterJobKopfMeldung lAMAMOLOTransmitterMeldung =
                                                new AMAMOLOTransmitterJobKopfMeldung();

                                            lAMAMOLOTransmitterMeldung.AMAKJJahr =
                                                AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
                                            lAMAMOLOTransmitterMeldung.AMATKJobID =
                                                AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
                                            lAMAMOLOTransmitterMeldung.AMATKMMeldungsTyp =
                                                (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information;
                                            lAMAMOLOTransmitterMeldung.AMATKMQualitaetsStufe =
                                                AOLOELM.QualityLevelConverter(lNotificationType.QualityLevel);
                                            lAMAMOLOTransmitterMeldung.AMATKMCode =
                                                lNotificationType.DescriptionCode.ToString();
                                            lAMAMOLOTransmitterMeldung.AMATKMBeschreibung =
                                                lNotificationType.Description;
                                            Insert(lAOMandantLohnContextCore, lAMAMOLOTransmitterMeldung);


                                            lAOMandantLohnContextCore.SaveChanges();
                                        }
                                    }
                                }
                            }
                        }

                        // The three message flags are recomputed after both success and failure.
                        // Each counts this job's header messages of one type in the database, and
                        // any count above zero sets its flag.
                        if (CheckExist(lAOMandantLohnContextCore, AktuellerJobKopf.TransmitterJobKopf,
                                AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehler) > 0)
                        {
                            AktuellerJobKopf.JobMeldungenFehlerVorhanden = true;
                        }
                        else
                        {
                            AktuellerJobKopf.JobMeldungenFehlerVorhanden = false;
                        }

                        if (CheckExist(lAOMandantLohnContextCore, AktuellerJobKopf.TransmitterJobKopf,
                                AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung) > 0)
                        {
                            AktuellerJobKopf.JobMeldungenWarnungVorhanden = true;
                        }
                        else
                        {
                            AktuellerJobKopf.JobMeldungenWarnungVorhanden = false;
                        }

                        if (CheckExist(lAOMandantLohnContextCore, AktuellerJobKopf.TransmitterJobKopf,
                                AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information) > 0)
                        {
                            AktuellerJobKopf.JobMeldungenInfoVorhanden = true;
                        }
                        else
                        {
                            AktuellerJobKopf.JobMeldungenInfoVorhanden = false;
                        }

                        // Same rule as after the wizard: more status work is pending when the
                        // header is not finished, or when any institution in
                        // pRowData.ListInstitution is not Abgeschlossen. In that case the result
                        // detail opens for pRowData.
                        bool lGetStatusDurchführen = false;

                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKJobFinished == false)
                        {
                            lGetStatusDurchführen = true;
                        }

                        if (lGetStatusDurchführen == false && pRowData != null && pRowData.ListInstitution != null &&
                            pRowData.ListInstitution.Count > 0)
                        {
                            foreach (AOTransStrukELMJobInstitution lAOTransStrukELMJobInstitution in pRowData
                                         .ListInstitution)
                            {
                                if ((AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus)lAOTransStrukELMJobInstitution
                                        .TransmitterJobInstitution
                                        .AMATIGetStatusVerarbeitungsStatus !=
                                    AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Abgeschlossen)
                                {
                                    lGetStatusDurchführen = true;
                                    break;
                                }
                            }
                        }

                        if (lGetStatusDurchführen)
                        {
                            StartResultDetailAnzeigen(pRowData);
                        }
                    }
                }
            }
            catch (Exception lException)
            {
                // Any exception in the query, including an XmlException from a malformed stored
                // request, is shown with its message. Database changes saved before the failure
                // are kept.
                SetMouseCursorToNull();
                MessageBox.Show((FrameworkElement)Application.Current.MainWindow, lException.Message,
                    AOResource.TXT_Fehler,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            finally
            {
                // Resets the cursor on every path, including after the earlier resets done before
                // message boxes.
                SetMouseCursorToNull();
            }
        }
    }
}
