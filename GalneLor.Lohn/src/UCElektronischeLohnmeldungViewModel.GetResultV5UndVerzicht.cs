/*
 * Fetches the results of an annual salary report for one institution through the 5.1 transmitter,
 * repeats that fetch for related institutions, and lets the user waive further result queries.
 * JahreslohnmeldungGetResultV5 loads the stored declaration request for the current job and pings
 * the service. It then sends the request again and writes a job detail row. On success it hands
 * the salary result to the 5.1 processing; on failure it records the fault, its messages and the
 * row's status and button flags. The two AlleGleichenInstitutionen methods choose other
 * institutions of AktuellerJobKopf that have the same insurer number and run the per-institution
 * fetch for each one. Request and response texts pass through AALGlobal fields, and each database
 * step uses its own short-lived mandant context.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Lohn.ELM.V5_1;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.WindowsUI;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows;

using static GalneLor.Utilities.AOUTools;
using Brirelio.Transmitter;
using Brirelio.Transmitter._20200220;
using System.Xml;
using Brirelio.Elm.Viewgen.Plugin.Report.Qst;

using Brirelio.Elm.Viewgen.Plugin.Report.Ahv;

namespace GalneLor.Lohn
{
    public partial class UCElektronischeLohnmeldungViewModel
    {
        /// <summary>
        /// Fetches the result of the already declared annual salary report for pRowData's
        /// institution. It returns at once, with no message, when CheckELMZertifikate yields true
        /// or no job is selected. Both of these checks run before the wait cursor is set. Any
        /// exception thrown inside the try shows an error box, and the finally block restores the
        /// cursor whichever way the try ends.
        /// </summary>
        private void JahreslohnmeldungGetResultV5(AOTransStrukELMJobInstitution pRowData)
        {
            // Stays false unless the ping returns a response with PingOK set. When the ping result
            // itself is null, this stays false without any message, so nothing is sent and the
            // method ends quietly.
            bool PingTestOK = false;

            if (AOUTools.CheckELMZertifikate())
                return;

            if (AktuellerJobKopf == null)
                return;

            // Everything from here on runs with the wait cursor set. The catch and the finally
            // both reset it, so an exception does not leave the cursor stuck in the waiting state.
            try
            {
                // Mauszeiger auf 'Warten' wechseln
                AALGlobal.SetMouseCursorToWait();

                DateTime DTMJobStart;

                // The start time is taken before the stored request is read. It is saved on the
                // job detail row together with the end time, which is taken after the service
                // call.
                DTMJobStart = DateTime.Now;

                AMAMOLOTransmitterJobDetail ResultFromDeclareSalary = null;
                // This context is used only to read the stored request and is disposed before any
                // network call. That way no database connection stays open while the ping and the
                // query run.
                using (AOMandantLohnContextCore MandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(MandantLohnContext);
                    // Loads the job detail that holds the originally declared request for this
                    // calendar year and job. When none exists, the check below skips all remaining
                    // work and shows no message.
                    ResultFromDeclareSalary = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(MandantLohnContext, this.AktuellerJobKopf.Kalenderjahr, this.AktuellerJobKopf.JobID);
                }

                if (ResultFromDeclareSalary != null)
                {
                    // This first configuration is used only for the ping. Its MonitoringID is
                    // cleared and its procedure is forced to 5.1. The real query later uses a
                    // second configuration, fetched fresh.
                    var Konfiguration = AOUTools.GetTransmitterKonfiguration();
                    Konfiguration.MonitoringID = null;
                    Konfiguration.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.ELM_5_1;

                    // Pings the service before anything is sent, so an unreachable service is
                    // reported with the ping's own text rather than as a failed query.
                    AOTransStrukELMPing? Response_Ping = AOLOELMV5_1.Ping(Konfiguration);
                    if (Response_Ping is not null)
                    {
                        if (Response_Ping.PingOK && Response_Ping.Response is not null)
                        {
                            PingTestOK = true;
                        }
                        else
                        {
                            PingTestOK = false;
                            AALGlobal.SetMouseCursorToNull();
                            // The cursor is reset first so the error box is not shown under the
                            // wait cursor. The box shows the ping's own error text under the ping
                            // test title.
                            _ = WinUIMessageBox.Show(Application.Current.MainWindow, Response_Ping.Fehlermeldung, AOResource.MSG_BOX_PingTest_Titel, MessageBoxButton.OK, MessageBoxImage.Error);

                        }
                    }

                    if (PingTestOK)
                    {
                        // A fresh configuration with the procedure set to 5.1. Its MonitoringID
                        // keeps whatever GetTransmitterKonfiguration delivers, unlike the ping
                        // configuration above.
                        var ELMKonfiguration = AOUTools.GetTransmitterKonfiguration();
                        ELMKonfiguration.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.ELM_5_1;

                        // The request and response globals, and the encrypted request, are read
                        // back into the job detail after the call. Clearing all four here keeps
                        // texts from an earlier transmission from being stored with this one.
                        AALGlobal.GLRequest = "";
                        AALGlobal.GLResponse = "";
                        AALGlobal.GLRequestXMLNurSign = "";
                        AALGlobal.GLRequestXMLVerschluesselt = "";

                        XmlDocument pXmlDoc = new XmlDocument();
                        MemoryStream Stream = new MemoryStream();

                        // Whitespace is preserved so that loading and saving the stored request
                        // keeps its text layout as stored.
                        pXmlDoc.PreserveWhitespace = true;
                        pXmlDoc.LoadXml(ResultFromDeclareSalary.AMATDRequest!);
                        pXmlDoc.Save(Stream);
                        // Save leaves the stream position at the end. Without rewinding, the
                        // transmitter would start reading at the end and get no content.
                        Stream.Seek(0, System.IO.SeekOrigin.Begin);

                        ELMKonfiguration.XMLStream = Stream;

                        // Builds the identification of the queried institution in the type the 5.1
                        // call expects.
                        GalneLor.Lohn.Version_5_1.DomainIdentificationType DomainIdent = GetDomainIdentifikationV5(pRowData);

                        // Sends the stored request as a result query. The response tells success
                        // from failure, and on failure it may carry the fault with its error,
                        // warning and info lists.
                        AOTransStrukELMGetResultFromDeclareSalary Response = AOLOELMV5_1.GetResultFromDeclareSalary(ELMKonfiguration, DomainIdent);

                        DateTime DTMJobEnde;

                        DTMJobEnde = DateTime.Now;

                        // On success, a detail row is logged and any returned salary result is
                        // processed. On failure, a detail row is logged and the fault is recorded
                        // against the institution. Both branches then fall through to the job
                        // header check further down.
                        if (Response.GetResultFromDeclareSalaryOK)
                        {
                            if (AktuellerJobKopf is not null)
                            {
                                //Jobdetail speichern

                                AMAMOLOTransmitterJobDetail pJobDetail = new();

                                // Year and job ID come from the job header and the institution ID
                                // from the row. Together they tie the detail row to this job and
                                // institution.
                                pJobDetail.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
                                pJobDetail.AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
                                pJobDetail.AMATIJobInstitutionID = pRowData.TransmitterJobInstitution.AMATIJobInstitutionID;
                                pJobDetail.AMATDJobStart = DTMJobStart;
                                pJobDetail.AMATDJobEnde = DTMJobEnde;
                                // Marks the detail row as a get-result call for the annual salary
                                // report. The failure branch uses the same function type.
                                pJobDetail.AMATDBrirelioFunktion = (Int32)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.JahresLohnmeldungGetResultFromDeclareSalary;
                                // Request and response IDs are taken only when the response
                                // carries a context. Otherwise they keep the defaults of a new
                                // detail object.
                                if (Response.Response is not null && Response.Response.ResponseContext is not null)
                                {
                                    pJobDetail.AMATDRequestID = Response.Response.ResponseContext.RequestID;
                                    pJobDetail.AMATDResponseID = Response.Response.ResponseContext.ResponseID;
                                }

                                pJobDetail.AMATDRequest = AALGlobal.GLRequest;
                                pJobDetail.AMATDResponse = AALGlobal.GLResponse;
                                pJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;

                                using AOMandantLohnContextCore MandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                                AOMandantLohnContextCore.CheckDbConnectionOpen(MandantLohnContext);
                                AMADBLOTransmitterJobDetail.Insert(MandantLohnContext, pJobDetail);
                                _ = MandantLohnContext.SaveChanges();
                            }

                            // Processing runs only when the success response actually contains a
                            // salary result. A success without one leaves only the detail row.
                            if (Response.Response is not null && Response.Response.SalaryResult is not null)
                            {
                                // result verarbeiten

                                using AOMandantLohnContextCore MandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                                AOMandantLohnContextCore.CheckDbConnectionOpen(MandantLohnContext);
                                // Hands the salary result and the response's transmission date to
                                // the 5.1 processing, using this same context. The header status
                                // text is refreshed next, and the context is saved once after both
                                // steps.
                                AOLOELMV5_1.VerarbeitungGetResultAlleInstitutionen(MandantLohnContext, pRowData, Response.Response.SalaryResult, Response.Response.ResponseContext.TransmissionDate);

                                // Jobstatus updaten
                                AktuellerJobKopf!.Statusmeldung = AOLOELMV5_1.GetTransmitterKopfStatusmeldung(AktuellerJobKopf.TransmitterJobKopf);

                                _ = MandantLohnContext.SaveChanges();
                            }
                        }
                        else
                        {
                            //im Detail speichern
                            if (AktuellerJobKopf is not null && AktuellerJobKopf.TransmitterJobKopf is not null)
                            {
                                AMAMOLOTransmitterJobDetail pJobDetail = new();

                                pJobDetail.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
                                pJobDetail.AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
                                pJobDetail.AMATIJobInstitutionID = pRowData.TransmitterJobInstitution.AMATIJobInstitutionID;
                                pJobDetail.AMATDJobStart = DTMJobStart;
                                pJobDetail.AMATDJobEnde = DTMJobEnde;
                                pJobDetail.AMATDBrirelioFunktion = (Int32)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.JahresLohnmeldungGetResultFromDeclareSalary;
                                // In the failure branch, the request ID comes from the context of
                                // the sent request. The response ID stays empty unless the fault
                                // carries a fault context.
                                pJobDetail.AMATDRequestID = Response.Request.RequestContext.RequestID;
                                pJobDetail.AMATDResponseID = String.Empty;
                                if (Response.SalaryDeclarationFault is not null && Response.SalaryDeclarationFault.Detail is not null && Response.SalaryDeclarationFault.Detail.FaultContext is not null)
                                {
                                    pJobDetail.AMATDResponseID = Response.SalaryDeclarationFault.Detail.FaultContext.ResponseID;
                                }
                                pJobDetail.AMATDRequest = AALGlobal.GLRequest;
                                pJobDetail.AMATDResponse = AALGlobal.GLResponse;
                                pJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;
                                
                                // The detail row is saved in its own context before the fault is
                                // handled. It therefore stays saved even if a later step throws.
                                using (AOMandantLohnContextCore MandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                                {
                                    AOMandantLohnContextCore.CheckDbConnectionOpen(MandantLohnContext);
                                    AMADBLOTransmitterJobDetail.Insert(MandantLohnContext, pJobDetail);
                                    _ = MandantLohnContext.SaveChanges();
                                }

                                //Fehler/warnung/info eintragen
                                if (Response.SalaryDeclarationFault is not null)
                                {
                                    //Verarbeitungsstatus auf Fehler setzen
                                    pRowData.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (Int32)(AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.PROZESS_FEHLGESCHLAGEN);

                                    // Marks the institution as failed and writes it back. In the
                                    // same context, the row's display values are rebuilt from the
                                    // changed entity.
                                    using (AOMandantLohnContextCore MandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                                    {
                                        AOMandantLohnContextCore.CheckDbConnectionOpen(MandantLohnContext);

                                        //Institution updaten
                                        AMADBLOTransmitterJobInstitution.Update(MandantLohnContext, pRowData.TransmitterJobInstitution);

                                        // The status text and the five button flags are recomputed
                                        // from the updated institution, so the row shows the
                                        // failed state with the matching actions.
                                        pRowData.Statusmeldung = AOLOELMV5_1.TransmitterVerarbeitungsstatusConverter(pRowData.TransmitterJobInstitution);
                                        pRowData.ShowFreigebenButton = AOLOELMV5_1.ShowInstitutionFreigebenButton(pRowData.TransmitterJobInstitution);
                                        pRowData.ShowResultatsabfrageButton = AOLOELMV5_1.ShowInstitutionResultatsabfrageButton(pRowData.TransmitterJobInstitution);
                                        pRowData.ShowResultatsabfrageVerzichtenButton = AOLOELMV5_1.ShowInstitutionResultatsabfrageVerzichtenButton(pRowData.TransmitterJobInstitution);
                                        pRowData.ShowResultatAnzeigeButton = AOLOELMV5_1.ShowResultatAnzeigenButton(pRowData.TransmitterJobInstitution);

                                        // An INIT status keeps the caption for a first result
                                        // query. Any other status switches the button to the
                                        // caption for a repeated query.
                                        if (pRowData.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (Int32)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.INIT)
                                        {
                                            pRowData.ResultatsabfrageButtonText = AOResource.BUT_Resultatsabfrage;
                                        }
                                        else
                                        {
                                            pRowData.ResultatsabfrageButtonText = AOResource.BUT_Erneute_Resultatsabfrage;
                                        }


                                        MandantLohnContext.SaveChanges();
                                    }

                                    // Message rows are written only when the fault has a state
                                    // that holds at least one of the error, warning or info lists.
                                    // All three lists share one context.
                                    if (Response.SalaryDeclarationFault.Detail is not null && Response.SalaryDeclarationFault.Detail.FaultState is not null)
                                    {
                                        if (Response.SalaryDeclarationFault.Detail.FaultState.Error is not null || Response.SalaryDeclarationFault.Detail.FaultState.Warning is not null || Response.SalaryDeclarationFault.Detail.FaultState.Info is not null)
                                        {
                                            using AOMandantLohnContextCore MandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                                            AOMandantLohnContextCore.CheckDbConnectionOpen(MandantLohnContext);

                                            #region Error

                                            if (Response.SalaryDeclarationFault.Detail.FaultState.Error is not null)
                                            {
                                                // Each list is copied before the loop. Every entry
                                                // becomes one institution message row, typed
                                                // META_FEHLER with source META, and is saved right
                                                // away.
                                                foreach (var ErrorMeldung in new List<GalneLor.Lohn.Version_5_1.NotificationType>(Response.SalaryDeclarationFault.Detail.FaultState.Error))
                                                {
                                                    AMAMOLOTransmitterJobInstitutionMeldung pJobMeldung = new AMAMOLOTransmitterJobInstitutionMeldung();

                                                    pJobMeldung.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
                                                    pJobMeldung.AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
                                                    pJobMeldung.AMATIJobInstitutionID = pRowData.TransmitterJobInstitution.AMATIJobInstitutionID;
                                                    pJobMeldung.AMATKMMeldungsTyp = (Int32)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.META_FEHLER;
                                                    pJobMeldung.AMATKMQuelle = (Int32)AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.META;
                                                    // The quality level of the notification is turned
                                                    // into the stored quality level. The description
                                                    // code is stored as its string form.
                                                    pJobMeldung.AMATKMQualitaetsStufe = AOLOELMV5_1.QualityLevelConverter(ErrorMeldung.QualityLevel);
                                                    pJobMeldung.AMATKMCode = ErrorMeldung.DescriptionCode.ToString();
                                                    // Error descriptions get the fault state code and "
                                                    // / " in front of them. For example, code C and
                                                    // description D are stored as "C / D". Warning and
                                                    // info rows below store the description alone.
                                                    pJobMeldung.AMATKMBeschreibung = Response.SalaryDeclarationFault.Detail.FaultState.Code + " / " + ErrorMeldung.Description;

                                                    AMADBLOTransmitterJobInstitutionMeldung.Insert(MandantLohnContext, pJobMeldung);
                                                    _ = MandantLohnContext.SaveChanges();

                                                }
                                            }

                                            #endregion

                                            #region Warning

                                            if (Response.SalaryDeclarationFault.Detail.FaultState.Warning is not null)
                                            {
                                                foreach (var ErrorMeldung in new List<GalneLor.Lohn.Version_5_1.NotificationType>(Response.SalaryDeclarationFault.Detail.FaultState.Warning))
                                                {
                                                    AMAMOLOTransmitterJobInstitutionMeldung pJobMeldung = new AMAMOLOTransmitterJobInstitutionMeldung();

                                                    pJobMeldung.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
                                                    pJobMeldung.AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
                                                    pJobMeldung.AMATIJobInstitutionID = pRowData.TransmitterJobInstitution.AMATIJobInstitutionID;
                                                    // Warnings are stored with type CRSWarnung. The flag
                                                    // check below counts exactly this type.
                                                    pJobMeldung.AMATKMMeldungsTyp = (Int32)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.CRSWarnung;
                                                    pJobMeldung.AMATKMQuelle = (Int32)AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.META;
                                                    pJobMeldung.AMATKMQualitaetsStufe = AOLOELMV5_1.QualityLevelConverter(ErrorMeldung.QualityLevel);
                                                    pJobMeldung.AMATKMCode = ErrorMeldung.DescriptionCode.ToString();
                                                    pJobMeldung.AMATKMBeschreibung = ErrorMeldung.Description;

                                                    AMADBLOTransmitterJobInstitutionMeldung.Insert(MandantLohnContext, pJobMeldung);
                                                    _ = MandantLohnContext.SaveChanges();
                                                }
                                            }

                                            #endregion

                                            #region Info

                                            if (Response.SalaryDeclarationFault.Detail.FaultState.Info is not null)
                                            {
                                                foreach (var ErrorMeldung in new List<GalneLor.Lohn.Version_5_1.NotificationType>(Response.SalaryDeclarationFault.Detail.FaultState.Info))
                                                {
                                                    AMAMOLOTransmitterJobInstitutionMeldung pJobMeldung = new AMAMOLOTransmitterJobInstitutionMeldung();

                                                    pJobMeldung.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
                                                    pJobMeldung.AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
                                                    pJobMeldung.AMATIJobInstitutionID = pRowData.TransmitterJobInstitution.AMATIJobInstitutionID;
                                                    // Info entries use type CRSInfo. Apart from the
                                                    // type, they are built like the warning rows.
                                                    pJobMeldung.AMATKMMeldungsTyp = (Int32)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.CRSInfo;
                                                    pJobMeldung.AMATKMQuelle = (Int32)AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.META;
                                                    pJobMeldung.AMATKMQualitaetsStufe = AOLOELMV5_1.QualityLevelConverter(ErrorMeldung.QualityLevel);
                                                    pJobMeldung.AMATKMCode = ErrorMeldung.DescriptionCode.ToString();
                                                    pJobMeldung.AMATKMBeschreibung = ErrorMeldung.Description;

                                                    AMADBLOTransmitterJobInstitutionMeldung.Insert(MandantLohnContext, pJobMeldung);
                                                    _ = MandantLohnContext.SaveChanges();
                                                }
                                            }

                                            #endregion
                                        }

                                        #region kennzeichen fehlermeldungsbutton

                                        // Each of the three flags comes from a database count per
                                        // message type for the institution. A count above zero
                                        // sets the flag, and zero clears it. The count is taken
                                        // even when the fault had no message lists.
                                        using (AOMandantLohnContextCore MandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                                        {
                                            AOMandantLohnContextCore.CheckDbConnectionOpen(MandantLohnContext);

                                            if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(MandantLohnContext, pRowData.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.META_FEHLER) > 0)
                                            {
                                                pRowData.JobMeldungenFehlerVorhanden = true;
                                            }
                                            else
                                            {
                                                pRowData.JobMeldungenFehlerVorhanden = false;
                                            }
                                            if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(MandantLohnContext, pRowData.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.CRSWarnung) > 0)
                                            {
                                                pRowData.JobMeldungenWarnungVorhanden = true;
                                            }
                                            else
                                            {
                                                pRowData.JobMeldungenWarnungVorhanden = false;
                                            }

                                            if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(MandantLohnContext, pRowData.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.CRSInfo) > 0)
                                            {
                                                pRowData.JobMeldungenInfoVorhanden = true;
                                            }
                                            else
                                            {
                                                pRowData.JobMeldungenInfoVorhanden = false;
                                            }
                                        }

                                        #endregion
                                    }
                                }
                            }
                        }
                        // Runs after success and failure alike, but only once the ping has passed.
                        // A row whose job header is not loaded gets it from the database by year
                        // and job ID.
                        if (pRowData is not null && pRowData.TransmitterJobInstitution is not null && pRowData.TransmitterJobInstitution.JobHeader is null)
                        {
                            using (AOMandantLohnContextCore MandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AMAMOLOTransmitterJobKopf pJobKopf = new AMAMOLOTransmitterJobKopf();
                                pJobKopf.AMAKJJahr = pRowData.TransmitterJobInstitution.AMAKJJahr;
                                pJobKopf.AMATKJobID = pRowData.TransmitterJobInstitution.AMATKJobID;
                                // When no header is found, JobHeader stays null and the version
                                // check below is skipped.
                                AMAMOLOTransmitterJobKopf? ResultJobHeader = AMADBLOTransmitterJobKopf.SelectOne(MandantLohnContext, pJobKopf);
                                if (ResultJobHeader is not null)
                                {
                                    pRowData.TransmitterJobInstitution.JobHeader = ResultJobHeader;
                                }
                            }
                            // The result detail view is opened only for a header with ELM version
                            // "4.0" and a result status other than 10.
                            if (pRowData.TransmitterJobInstitution.JobHeader is not null && pRowData.TransmitterJobInstitution.JobHeader.AMATKELMVersion == "4.0" && pRowData.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus != 10)
                            {
                                StartResultDetailAnzeigen(pRowData);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobal.SetMouseCursorToNull();
                // Any exception in the fetch shows its message to the user. The cursor is reset
                // first here and once more in finally.
                _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Mauszeigen auf Null setzen
                AALGlobal.SetMouseCursorToNull();
            }
        }


        /// <summary>
        /// Repeats the V4 result fetch for other institutions of the same insurer. It runs only for
        /// the two annual report kinds, and only when the result status of the triggering
        /// institution is 10.
        /// </summary>
        private void JahreslohnmeldungGetResultAlleGleichenInstitutionenV4(AOTransStrukELMJobKopf pTransmitterJobKopf, AOTransStrukELMJobInstitution pTransmitterInstitution)
        {
            try
            {
                if (pTransmitterJobKopf is not null && pTransmitterJobKopf.TransmitterJobKopf is not null && pTransmitterInstitution is not null && pTransmitterInstitution.TransmitterJobInstitution is not null && pTransmitterInstitution.Versicherung is not null)
                {
                    if (pTransmitterJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == (Int32)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresMeldung_Lohn || pTransmitterJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == (Int32)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresMeldung_Strafregisterutzug)
                    {
                        if (pTransmitterInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 10)
                        {
                            if (pTransmitterJobKopf is not null && pTransmitterJobKopf.ListInstitution is not null && pTransmitterJobKopf.ListInstitution.Count > 0)
                            {
                                // The loop walks the institutions of AktuellerJobKopf. The
                                // parameter's list is only checked to be non-empty.
                                foreach (var Institution in this.AktuellerJobKopf!.ListInstitution)
                                {
                                    if (Institution.TransmitterJobInstitution is not null && Institution.Versicherung is not null)
                                    {
                                        // A candidate must not be a criminal-record extract. It
                                        // needs RESPONSE from the status query and a result status
                                        // of INIT, NEED_DISPATCH or PROCESS_SUCCESS.
                                        if (Institution.TransmitterJobInstitution.AMATIVersicherungsArt != (Int32)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.StrafregisterAuszug && Institution.TransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == (Int32)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.RESPONSE)
                                        {
                                            if (Institution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (Int32)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.INIT || Institution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (Int32)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NEED_DISPATCH || Institution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (Int32)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.PROCESS_SUCCESS)
                                            {
                                                // The triggering institution is skipped by its
                                                // insurance ID, and a candidate qualifies by sharing
                                                // the insurer number. Example: a trigger with ID 7
                                                // and number A matches an entry with ID 9 and number
                                                // A. It does not match one with ID 7, or one with
                                                // number B.
                                                if (pTransmitterInstitution.TransmitterJobInstitution.AMAVEVersicherungID != Institution.TransmitterJobInstitution.AMAVEVersicherungID)
                                                {
                                                    if (pTransmitterInstitution.Versicherung.AMAVEVersichererNr == Institution.Versicherung.AMAVEVersichererNr)
                                                    {
                                                        JahreslohnmeldungGetResultV4(Institution);
                                                    }
                                                }

                                            }

                                        }

                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged, as the base exception, and not shown to the user.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Uses the same selection as the V4 variant, but each match runs the 5.1 fetch above. That
        /// fetch shows its own ping and error dialogs for every institution it handles.
        /// </summary>
        private void JahreslohnmeldungGetResultAlleGleichenInstitutionenV5(AOTransStrukELMJobKopf pTransmitterJobKopf, AOTransStrukELMJobInstitution pTransmitterInstitution)
        {
            try
            {
                if (pTransmitterJobKopf is not null && pTransmitterJobKopf.TransmitterJobKopf is not null && pTransmitterInstitution is not null && pTransmitterInstitution.TransmitterJobInstitution is not null && pTransmitterInstitution.Versicherung is not null)
                {
                    if (pTransmitterJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == (Int32)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresMeldung_Lohn || pTransmitterJobKopf.TransmitterJobKopf.AMATKVorgangsTyp == (Int32)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresMeldung_Strafregisterutzug)
                    {
                        if (pTransmitterInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == 10)
                        {
                            if (pTransmitterJobKopf is not null && pTransmitterJobKopf.ListInstitution is not null && pTransmitterJobKopf.ListInstitution.Count > 0)
                            {
                                foreach (var Institution in this.AktuellerJobKopf!.ListInstitution)
                                {
                                    if (Institution.TransmitterJobInstitution is not null && Institution.Versicherung is not null)
                                    {
                                        if (Institution.TransmitterJobInstitution.AMATIVersicherungsArt != (Int32)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.StrafregisterAuszug && Institution.TransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == (Int32)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.RESPONSE)
                                        {
                                            if (Institution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (Int32)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.INIT || Institution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (Int32)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NEED_DISPATCH || Institution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (Int32)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.PROCESS_SUCCESS)
                                            {
                                                if (pTransmitterInstitution.TransmitterJobInstitution.AMAVEVersicherungID != Institution.TransmitterJobInstitution.AMAVEVersicherungID)
                                                {
                                                    if (pTransmitterInstitution.Versicherung.AMAVEVersichererNr == Institution.Versicherung.AMAVEVersichererNr)
                                                    {
                                                        // Each call loads, sends and stores on its own. An
                                                        // exception caught inside the call is shown there
                                                        // and does not end this loop.
                                                        JahreslohnmeldungGetResultV5(Institution);
                                                    }
                                                }

                                            }

                                        }

                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }




        /// <summary>
        /// Chooses the waiver method by the header's ELM version string: "4.0" and "5.0" each
        /// select a method. Any other value, or a missing row, institution or header, does nothing.
        /// </summary>
        private void GetResultVerzichtExecute(AOTransStrukELMJobInstitution pRowData)
        {
            try
            {
                if (pRowData is not null && pRowData.TransmitterJobInstitution is not null && pRowData.TransmitterJobInstitution.JobHeader is not null)
                {
                    if (pRowData is not null && pRowData.TransmitterJobInstitution.JobHeader.AMATKELMVersion == "4.0")
                    {
                        GetResultVerzichtV4(pRowData);
                    }
                    else if (pRowData is not null && pRowData.TransmitterJobInstitution.JobHeader.AMATKELMVersion == "5.0")
                    {
                        GetResultVerzichtV5(pRowData);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged only. The finally block restores the cursor that the called
                // methods may have set to waiting.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Mauszeigen auf Null setzen
                AALGlobal.SetMouseCursorToNull();
            }
        }


        /// <summary>
        /// Asks for confirmation, with No as the default. Only on Yes is the institution marked so
        /// that no further result queries are made.
        /// </summary>
        private void GetResultVerzichtV4(AOTransStrukELMJobInstitution pRowData)
        {
            try
            {
                //Resultatsabfrage Verzichten
                if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Auf_weitere_Resultatsabfragen_verzichten, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    // Mauszeiger auf 'Warten' wechseln
                    AALGlobal.SetMouseCursorToWait();
                    // The new status is set on the entity before Update. The saved row and the
                    // recomputed flags both depend on it.
                    pRowData.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (Int32)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.KEINE_RESULTATSABFRAGEN;

                    using (AOMandantLohnContextCore MandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(MandantLohnContext);

                        //Institution updaten
                        AMADBLOTransmitterJobInstitution.Update(MandantLohnContext, pRowData.TransmitterJobInstitution);

                        // The status text and button flags use the AOLOELM helpers here, where the
                        // 5.1 fetch path uses AOLOELMV5_1.
                        pRowData.Statusmeldung = AOLOELM.TransmitterVerarbeitungsstatusConverter(pRowData.TransmitterJobInstitution);
                        pRowData.ShowFreigebenButton = AOLOELM.ShowInstitutionFreigebenButton(pRowData.TransmitterJobInstitution);
                        pRowData.ShowResultatsabfrageButton = AOLOELM.ShowInstitutionResultatsabfrageButton(pRowData.TransmitterJobInstitution);
                        pRowData.ShowResultatsabfrageVerzichtenButton = AOLOELM.ShowInstitutionResultatsabfrageVerzichtenButton(pRowData.TransmitterJobInstitution);
                        pRowData.ShowResultatAnzeigeButton = AOLOELM.ShowResultatAnzeigenButton(pRowData.TransmitterJobInstitution);

                        MandantLohnContext.SaveChanges();
                    }

                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. The finally block restores the cursor whether or not the
                // user confirmed.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Mauszeigen auf Null setzen
                AALGlobal.SetMouseCursorToNull();
            }

        }




    }
}
