/*
 * Queries the transmission status of the current annual wage declaration job under procedure 5.1,
 * writes the outcome back to the database and to the bound job header, and routes the grid
 * commands for message lists, release and result retrieval. JahreslohnmeldungGetStatusV5 works on
 * AktuellerJobKopf. It loads the stored declaration request and pings the service. It then sends a
 * status query built from that stored XML, updates the stored header, logs request and response as
 * a detail row, stores fault notifications and recomputes the error, warning and info flags. The
 * other handlers wrap StartResultDetailAnzeigen, StartJahreslohnmeldungMeldungen, StartFreigabe
 * and the V4/V5 result methods, choosing by the ELM version string.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V5_1;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Xml;

namespace GalneLor.Lohn
{
    public partial class UCElektronischeLohnmeldungViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Runs only when AOUTools.CheckELMZertifikate returns false and AktuellerJobKopf is set;
        /// otherwise it returns without any message. pRowData is not used to build the request,
        /// only at the end to inspect its institutions and to open the detail view. All database
        /// work goes through one context, and each SaveChanges commits on its own, so an exception
        /// midway leaves the steps already saved in place.
        /// </summary>
        private void JahreslohnmeldungGetStatusV5(AOTransStrukELMJobKopf? pRowData)
        {
            // Stays false unless the ping returns PingOK together with a response. A null ping
            // result also leaves it false, and in that case nothing further happens and no message
            // is shown.
            bool voraussetzungenGegeben = false;

            if (!AOUTools.CheckELMZertifikate())
            {
                if (AktuellerJobKopf is not null)
                {
                    try
                    {
                        AALGlobal.SetMouseCursorToWait();

                        // Taken before the database read and the ping, so the start time stored in
                        // the detail row covers both and not only the status call.
                        DateTime requestStart = DateTime.Now;
                        AMAMOLOTransmitterJobDetail? jobDetail = null;

                        // The same context serves the select, every header update, every message
                        // and detail insert and the flag counts. It is disposed only after the
                        // detail view has been started.
                        using (AOMandantLohnContextCore ctx = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);

                            // Finds the detail row of the annual declaration for this calendar
                            // year and job ID. Its stored request XML (AMATDRequest) is what the
                            // status query is built from. When no row is found, the method ends
                            // without a message.
                            jobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(ctx, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);

                            if (jobDetail is not null)
                            {
                                // The ping gets its own settings object, with the monitoring ID
                                // cleared and the procedure forced to 5.1. The status call below
                                // fetches the configuration again and sets only the procedure on
                                // it.
                                AOTransStrukELMEinstellungen setting = AOUTools.GetTransmitterKonfiguration();

                                //Monitoring ausblenden
                                setting.MonitoringID = null;

                                //Pingrequest
                                setting.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Verfahren_51;
                                var requestPing = AOLOELMV5_1.Ping(setting);

                                if (requestPing is not null)
                                {
                                    // Both PingOK and a non-null Response are required. On failure
                                    // the cursor is reset before the modal box opens, and the
                                    // service's error text (Fehlermeldung) is shown under the ping
                                    // test title.
                                    if (requestPing.PingOK && requestPing.Response is not null)
                                    {
                                        voraussetzungenGegeben = true;
                                    }
                                    else
                                    {
                                        voraussetzungenGegeben = false;
                                        AALGlobal.SetMouseCursorToNull();
                                        _ = WinUIMessageBox.Show(Application.Current.MainWindow, requestPing.Fehlermeldung, AOResource.MSG_BOX_PingTest_Titel, MessageBoxButton.OK, MessageBoxImage.Error);

                                    }
                                }

                                // The status query, its logging and the flag recalculation all run
                                // only after a successful ping.
                                if (voraussetzungenGegeben)
                                {
                                    //Request Jahreslohnmeldung status
                                    //Setting Transfermode auf V5 setzen
                                    AOTransStrukELMEinstellungen settingGetStatus = AOUTools.GetTransmitterKonfiguration();
                                    settingGetStatus.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Verfahren_51;
                                    // These shared globals are cleared before the call so that
                                    // text left by an earlier transmission is not copied into this
                                    // detail row. Both branches below read GLRequest, GLResponse
                                    // and GLRequestXMLVerschluesselt back after the call.
                                    // GLRequestXMLNurSign is cleared but not stored here.
                                    AALGlobal.GLRequest = string.Empty;
                                    AALGlobal.GLResponse = string.Empty;
                                    AALGlobal.GLRequestXMLNurSign = string.Empty;
                                    AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

                                    // Round-trips the stored request text through an XmlDocument
                                    // into a memory stream, which is handed to the status call
                                    // through XMLStream. PreserveWhitespace is set before LoadXml
                                    // so that whitespace nodes in the stored text are kept when
                                    // the document is saved.
                                    XmlDocument document = new();
                                    MemoryStream xmlStream = new();
                                    document.PreserveWhitespace = true;
                                    document.LoadXml(jobDetail.AMATDRequest);
                                    document.Save(xmlStream);
                                    // Save leaves the stream position at the end. Rewinding to
                                    // zero lets the consumer read the document from its first byte
                                    // instead of getting an empty read.
                                    xmlStream.Seek(0, SeekOrigin.Begin);
                                    settingGetStatus.XMLStream = xmlStream;

                                    // Sends the status query for the job identified by JobKey.
                                    // requestEnd is taken right after the call returns, so the
                                    // stored interval spans the ping plus the status call.
                                    var getStatusFromDeclareSalaryResponse = AOLOELMV5_1.GetStatusFromDeclareSalary(settingGetStatus, AktuellerJobKopf.JobKey);
                                    DateTime requestEnd = DateTime.Now;

                                    // On success the plausibility flag is set to false when the
                                    // plausibility item is an EmptyType and to true for any other
                                    // item type. The failure branch sets it to null, so the column
                                    // ends up in one of three states. Each of the success cases
                                    // saves immediately.
                                    if (getStatusFromDeclareSalaryResponse.GetStatusFromDeclareSalaryOK)
                                    {
                                        //war ok
                                        if (getStatusFromDeclareSalaryResponse.Response.PlausibilityState.Item.GetType() == typeof(GalneLor.Lohn.Version_5_1.EmptyType))
                                        {
                                            AktuellerJobKopf.TransmitterJobKopf.AMATKValPlauPruefungOK = false;
                                            AMADBLOTransmitterJobKopf.Update(ctx, AktuellerJobKopf.TransmitterJobKopf, false);
                                            _ = ctx.SaveChanges();
                                        }
                                        else
                                        {
                                            AktuellerJobKopf.TransmitterJobKopf.AMATKValPlauPruefungOK = true;
                                            AMADBLOTransmitterJobKopf.Update(ctx, AktuellerJobKopf.TransmitterJobKopf, false);
                                            _ = ctx.SaveChanges();
                                        }

                                        // Job state is written both to the bound header
                                        // (JobFinished, ShowGetStatusButton) and to the stored
                                        // header row (AMATKJobFinished). The status button stays
                                        // visible only while the service reports the job as
                                        // unfinished.
                                        if (getStatusFromDeclareSalaryResponse.Response is not null)
                                        {
                                            if (getStatusFromDeclareSalaryResponse.Response.JobFinished)
                                            {
                                                //Jobfinished true 
                                                AktuellerJobKopf.JobFinished = true;
                                                AktuellerJobKopf.ShowGetStatusButton = false;
                                                AktuellerJobKopf.TransmitterJobKopf.AMATKJobFinished = true;
                                            }
                                            else
                                            {
                                                //Jobfinished false
                                                AktuellerJobKopf.JobFinished = false;
                                                //Button Status anzeigen aktivieren
                                                AktuellerJobKopf.ShowGetStatusButton = true;
                                                AktuellerJobKopf.TransmitterJobKopf.AMATKJobFinished = false;

                                                // In the unfinished case, the status text is
                                                // refreshed here only when the response carries a
                                                // message. It is refreshed again unconditionally
                                                // after the institution step.
                                                if (!string.IsNullOrEmpty(getStatusFromDeclareSalaryResponse.Meldung))
                                                {
                                                    AktuellerJobKopf.Statusmeldung = AOLOELMV5_1.GetTransmitterKopfStatusmeldung(AktuellerJobKopf.TransmitterJobKopf);
                                                }
                                            }

                                            // Persists the finished flag on the stored header
                                            // before the institution rows are read back through
                                            // the same context.
                                            AMADBLOTransmitterJobKopf.Update(ctx, AktuellerJobKopf.TransmitterJobKopf, false);
                                            _ = ctx.SaveChanges();

                                            // When the plausibility item is a
                                            // PlausibleNotificationsType, the per-institution
                                            // states are applied to the stored header using the
                                            // response's transmission date. The institution rows
                                            // are then reloaded and turned into a new bound
                                            // collection, which replaces the previous one.
                                            if (getStatusFromDeclareSalaryResponse.Response.PlausibilityState.Item.GetType() ==
                                                typeof(GalneLor.Lohn.Version_5_1.PlausibleNotificationsType))
                                            {

                                                //Antwort beinhaltet die Status zu den Institutionen
                                                GalneLor.Lohn.Version_5_1.PlausibleNotificationsType notificationsType = new GalneLor.Lohn.Version_5_1.PlausibleNotificationsType();
                                                notificationsType = (GalneLor.Lohn.Version_5_1.PlausibleNotificationsType)getStatusFromDeclareSalaryResponse.Response.PlausibilityState.Item;

                                                AOLOELMV5_1.VerarbeitungGetStatusAlleInstitutionen(AktuellerJobKopf.TransmitterJobKopf,
                                                    notificationsType, getStatusFromDeclareSalaryResponse.Response.ResponseContext.TransmissionDate);

                                                // One list instance is both attached to the stored
                                                // header and passed to
                                                // TransmitterInstitutionInStruktur, together with
                                                // NurAnzeigenInvers, to build the grid rows.
                                                var cmdsInstitution = AMADBLOTransmitterJobInstitution.SelectAll(ctx, AktuellerJobKopf.TransmitterJobKopf);
                                                List<AMAMOLOTransmitterJobInstitution>? ls = new(cmdsInstitution);

                                                AktuellerJobKopf.TransmitterJobKopf.ListJobInstitution = ls;
                                                AktuellerJobKopf.ListInstitution = new ObservableCollection<AOTransStrukELMJobInstitution>(AOLOELMV5_1.TransmitterInstitutionInStruktur(ctx, ls, this.NurAnzeigenInvers));
                                            }

                                            // Called after the job flags and institution states
                                            // have been applied, so it works on the updated stored
                                            // header.
                                            AktuellerJobKopf.Statusmeldung = AOLOELMV5_1.GetTransmitterKopfStatusmeldung(AktuellerJobKopf.TransmitterJobKopf);
                                        }

                                        //Request Details sichern
                                        if (AktuellerJobKopf is not null)
                                        {
                                            // Logs this call as a GetStatusFromDeclareSalary
                                            // detail row. The row holds the start and end times,
                                            // the request and response IDs from the response
                                            // context, and the request, response and encrypted
                                            // request text taken from the shared globals.
                                            AMAMOLOTransmitterJobDetail statusJobDetail = new()
                                            {
                                                AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr,
                                                AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID,
                                                AMATDJobStart = requestStart,
                                                AMATDJobEnde = requestEnd,
                                                AMATDBrirelioFunktion = (int)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.GetStatusFromDeclareSalary,
                                                AMATDRequestID = getStatusFromDeclareSalaryResponse.Response.ResponseContext.RequestID,
                                                AMATDResponseID = getStatusFromDeclareSalaryResponse.Response.ResponseContext.ResponseID,
                                                AMATDRequest = AALGlobal.GLRequest,
                                                AMATDResponse = AALGlobal.GLResponse,
                                                AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt
                                            };
                                            AMADBLOTransmitterJobDetail.Insert(ctx, statusJobDetail);
                                            _ = ctx.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        //war nicht ok
                                        if (AktuellerJobKopf is not null)
                                        {
                                            // A failed query leaves the plausibility result
                                            // undetermined (null). This header update has no
                                            // SaveChanges of its own; it is committed by the
                                            // SaveChanges that follows the detail insert below.
                                            AktuellerJobKopf.TransmitterJobKopf.AMATKValPlauPruefungOK = null;
                                            AMADBLOTransmitterJobKopf.Update(ctx, AktuellerJobKopf.TransmitterJobKopf, false);

                                            //Request Details sichern
                                            AMAMOLOTransmitterJobDetail statusJobDetail = new()
                                            {
                                                AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr,
                                                AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID,
                                                AMATDJobStart = requestStart,
                                                AMATDJobEnde = requestEnd,
                                                AMATDBrirelioFunktion = (int)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.GetStatusFromDeclareSalary,
                                                AMATDRequestID = getStatusFromDeclareSalaryResponse.Request.RequestContext.RequestID,
                                                AMATDResponseID = string.Empty,
                                                AMATDRequest = AALGlobal.GLRequest,
                                                AMATDResponse = AALGlobal.GLResponse,
                                                AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt
                                            };

                                            // Without a response context, the request ID comes
                                            // from the request that was sent. The response ID
                                            // stays empty unless the fault carries a FaultContext,
                                            // whose ResponseID then replaces it.
                                            if (getStatusFromDeclareSalaryResponse.SalaryDeclarationFault is not null &&
                                                getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail is not null &&
                                                getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultContext is not null)
                                            {
                                                statusJobDetail.AMATDResponseID = getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultContext.ResponseID;
                                            }

                                            AMADBLOTransmitterJobDetail.Insert(ctx, statusJobDetail);
                                            _ = ctx.SaveChanges();
                                        }

                                        // Recomputed from the stored header after the failure has
                                        // been recorded.
                                        AktuellerJobKopf.Statusmeldung = AOLOELMV5_1.GetTransmitterKopfStatusmeldung(AktuellerJobKopf.TransmitterJobKopf);

                                        // Each error, warning and info notification in the fault
                                        // becomes one message row on the job header, typed Fehler,
                                        // Warnung or Information. The quality level is mapped
                                        // through QualityLevelConverter and the description code
                                        // is stored as text. Nothing is stored when FaultState is
                                        // missing or all three lists are null.
                                        if (getStatusFromDeclareSalaryResponse.SalaryDeclarationFault is not null &&
                                            getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail is not null &&
                                            getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultState is not null)
                                        {
                                            //Salary DeclarationFault 

                                            if (getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultState.Error is not null ||
                                                getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultState.Warning is not null ||
                                                getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultState.Info is not null)
                                            {
                                                //Errors
                                                if (getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultState.Error is not null)
                                                {
                                                    // Error texts are prefixed with the fault state's
                                                    // code. A code C and a description D give "C / D",
                                                    // while warnings and infos store D alone.
                                                    List<GalneLor.Lohn.Version_5_1.NotificationType>? fehlerErrors =
                                                        new(getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultState.Error);

                                                    foreach (var notificationError in fehlerErrors)
                                                    {
                                                        AMAMOLOTransmitterJobKopfMeldung jobKopfMeldung = new()
                                                        {
                                                            AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr,
                                                            AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID,
                                                            AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehler,
                                                            AMATKMQualitaetsStufe = AOLOELMV5_1.QualityLevelConverter(notificationError.QualityLevel),
                                                            AMATKMCode = notificationError.DescriptionCode.ToString(),
                                                            AMATKMBeschreibung = getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultState.Code.ToString() + " / " + notificationError.Description
                                                        };

                                                        // Each row is saved right after it is inserted, so
                                                        // rows already written stay stored if a later
                                                        // notification throws. Existing message rows for the
                                                        // job are neither read nor removed here.
                                                        _ = AMADBLOTransmitterJobKopfMeldung.Insert(ctx, jobKopfMeldung);
                                                        _ = ctx.SaveChanges();
                                                    }
                                                }

                                                //Warnings
                                                if (getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultState.Warning is not null)
                                                {
                                                    // Same mapping as for errors, with the Warnung type
                                                    // and no code prefix.
                                                    List<GalneLor.Lohn.Version_5_1.NotificationType>? fehlerWarnings =
                                                        new(getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultState.Warning);

                                                    foreach (var notificationError in fehlerWarnings)
                                                    {
                                                        AMAMOLOTransmitterJobKopfMeldung jobKopfMeldung = new()
                                                        {
                                                            AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr,
                                                            AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID,
                                                            AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung,
                                                            AMATKMQualitaetsStufe = AOLOELMV5_1.QualityLevelConverter(notificationError.QualityLevel),
                                                            AMATKMCode = notificationError.DescriptionCode.ToString(),
                                                            AMATKMBeschreibung = notificationError.Description
                                                        };

                                                        _ = AMADBLOTransmitterJobKopfMeldung.Insert(ctx, jobKopfMeldung);
                                                        _ = ctx.SaveChanges();
                                                    }
                                                }

                                                //Infos
                                                if (getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultState.Info is not null)
                                                {
                                                    // Same mapping with the Information type and no code
                                                    // prefix.
                                                    List<GalneLor.Lohn.Version_5_1.NotificationType>? fehlerInfo =
                                                        new(getStatusFromDeclareSalaryResponse.SalaryDeclarationFault.Detail.FaultState.Info);

                                                    foreach (var notificationError in fehlerInfo)
                                                    {
                                                        AMAMOLOTransmitterJobKopfMeldung jobKopfMeldung = new()
                                                        {
                                                            AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr,
                                                            AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID,
                                                            AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information,
                                                            AMATKMQualitaetsStufe = AOLOELMV5_1.QualityLevelConverter(notificationError.QualityLevel),
                                                            AMATKMCode = notificationError.DescriptionCode.ToString(),
                                                            AMATKMBeschreibung = notificationError.Description
                                                        };
                                                        _ = AMADBLOTransmitterJobKopfMeldung.Insert(ctx, jobKopfMeldung);
                                                        _ = ctx.SaveChanges();
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    //Meldungen Datensatz vorhanden fehler datensaetze
                                    //Error
                                    if (AktuellerJobKopf is not null)
                                    {
                                        // Runs after either branch. It counts the stored message
                                        // rows of each type for the job header: a count above zero
                                        // sets the matching flag and zero clears it. The flags
                                        // therefore follow the database rather than only this
                                        // response.
                                        var cmdsNotificationCount = AMADBLOTransmitterJobKopfMeldung.CheckExist(ctx, AktuellerJobKopf.TransmitterJobKopf, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehler);

                                        if (cmdsNotificationCount > 0)
                                        {
                                            AktuellerJobKopf.JobMeldungenFehlerVorhanden = true;
                                        }
                                        else
                                        {
                                            AktuellerJobKopf.JobMeldungenFehlerVorhanden = false;
                                        }

                                        //Warnungen
                                        cmdsNotificationCount = AMADBLOTransmitterJobKopfMeldung.CheckExist(ctx, AktuellerJobKopf.TransmitterJobKopf, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung);

                                        if (cmdsNotificationCount > 0)
                                        {
                                            AktuellerJobKopf.JobMeldungenWarnungVorhanden = true;
                                        }
                                        else
                                        {
                                            AktuellerJobKopf.JobMeldungenWarnungVorhanden = false;
                                        }

                                        //Infos
                                        cmdsNotificationCount = AMADBLOTransmitterJobKopfMeldung.CheckExist(ctx, AktuellerJobKopf.TransmitterJobKopf, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information);

                                        if (cmdsNotificationCount > 0)
                                        {
                                            AktuellerJobKopf.JobMeldungenInfoVorhanden = true;
                                        }
                                        else
                                        {
                                            AktuellerJobKopf.JobMeldungenInfoVorhanden = false;
                                        }
                                    }

                                    // The detail view opens when the stored header is not
                                    // finished, or when it is finished but some institution in
                                    // pRowData's list has a GetStatus processing status other than
                                    // 10. Example: a finished job with institutions at 10, 10 and
                                    // 7 stops at the third and opens the view, while one with all
                                    // at 10 opens nothing. A null pRowData or an empty list counts
                                    // as nothing pending.
                                    bool nichtAllesAbgeschlossenOderFalsche = false;
                                    if (AktuellerJobKopf is not null)
                                    {
                                        if (AktuellerJobKopf.TransmitterJobKopf.AMATKJobFinished == false)
                                        {
                                            nichtAllesAbgeschlossenOderFalsche = true;
                                        }

                                        if (!nichtAllesAbgeschlossenOderFalsche)
                                        {
                                            if (pRowData is not null)
                                            {
                                                // This reads pRowData's own institution list. The
                                                // list rebuilt above was assigned to
                                                // AktuellerJobKopf.
                                                if (pRowData.ListInstitution is not null && pRowData.ListInstitution.Count > 0)
                                                {
                                                    foreach (var institution in pRowData.ListInstitution)
                                                    {
                                                        if (institution.TransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus != 10)
                                                        {
                                                            nichtAllesAbgeschlossenOderFalsche = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        if (nichtAllesAbgeschlossenOderFalsche)
                                        {
                                            // Called inside the open context and with the wait
                                            // cursor still set, which is reset only in finally.
                                            this.StartResultDetailAnzeigen(pRowData);
                                        }
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any exception, including one from SaveChanges, ends processing. Steps
                        // already saved stay stored, the cursor is reset and the exception text is
                        // shown. The finally block resets the cursor again on every path.
                        AALGlobal.SetMouseCursorToNull();
                        _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        AALGlobal.SetMouseCursorToNull();
                    }
                }
            }
        }

        /// <summary>
        /// Chooses by the stored header's ELM version string. "4.0" opens the result detail view,
        /// "5.0" shows the not-yet-implemented notice and any other value does nothing. Exceptions
        /// are logged, not shown, and the cursor is reset on every path, including the ones where
        /// it was never set to wait.
        /// </summary>
        private void LohnmeldungStatusAnzeigenExecute(AOTransStrukELMJobKopf? pRowData)
        {
            try
            {
                if (pRowData.TransmitterJobKopf is not null &&
                    pRowData.TransmitterJobKopf.AMATKELMVersion == "4.0")
                {
                    AALGlobal.SetMouseCursorToWait();

                    this.StartResultDetailAnzeigen(pRowData);
                }
                else if (pRowData.TransmitterJobKopf is not null &&
                         pRowData.TransmitterJobKopf.AMATKELMVersion == "5.0")
                {
                    AALGlobal.MsgBoxFunktionNochNichtRealisiert();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// The six message handlers share one pattern. Each sets the wait cursor and calls
        /// StartJahreslohnmeldungMeldungen with either the job header or the institution row, null
        /// for the other, and the message type to list. Exceptions are written to the log only, and
        /// finally resets the cursor.
        /// </summary>
        private void JahreslohnmeldungMeldungenFehlerExecute(AOTransStrukELMJobKopf? pRowData)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                this.StartJahreslohnmeldungMeldungen(pRowData, null, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehler);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Header-level variant that lists warnings.
        /// </summary>
        private void JahreslohnmeldungMeldungenWarnungExecute(AOTransStrukELMJobKopf? pRowData)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                this.StartJahreslohnmeldungMeldungen(pRowData, null, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Header-level variant that lists infos.
        /// </summary>
        private void JahreslohnmeldungMeldungenInfoExecute(AOTransStrukELMJobKopf? pRowData)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                this.StartJahreslohnmeldungMeldungen(pRowData, null, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Institution-level variant that lists errors. It passes null as the header and the
        /// institution row as the second argument.
        /// </summary>
        private void JahreslohnmeldungInstitutionMeldungenFehlerExecute(AOTransStrukELMJobInstitution? pRowData)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                this.StartJahreslohnmeldungMeldungen(null, pRowData, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehler);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Institution-level variant that lists warnings.
        /// </summary>
        private void JahreslohnmeldungInstitutionMeldungenWarnungExecute(AOTransStrukELMJobInstitution? pRowData)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                this.StartJahreslohnmeldungMeldungen(null, pRowData, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Institution-level variant that lists infos.
        /// </summary>
        private void JahreslohnmeldungInstitutionMeldungenInfoExecute(AOTransStrukELMJobInstitution? pRowData)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                this.StartJahreslohnmeldungMeldungen(null, pRowData, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Runs only when CheckELMZertifikate returns false. If StartFreigabe returns true, results
        /// are fetched for the released institution and then for all matching institutions of the
        /// current job. The V4 or V5 pair is chosen by AktuellerJobKopf's version, not by the
        /// institution's own header, and any other version fetches nothing. A false return or a
        /// null row does nothing further.
        /// </summary>
        private void JahreslohnmeldungFreigebenExecute(AOTransStrukELMJobInstitution? pRowData)
        {
            if (!AOUTools.CheckELMZertifikate())
            {
                AALGlobal.SetMouseCursorToWait();

                try
                {
                    if (pRowData is not null)
                    {
                        if (this.StartFreigabe(pRowData))
                        {
                            //Release durchgefuehrt
                            //Result wird automatisch aufgerufen
                            if (pRowData is not null &&
                                AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                            {
                                // The single released institution is handled first, then the
                                // matching institutions under AktuellerJobKopf.
                                this.JahreslohnmeldungGetResultV4(pRowData);
                                this.JahreslohnmeldungGetResultAlleGleichenInstitutionenV4(AktuellerJobKopf, pRowData);
                            }
                            else if (pRowData is not null &&
                                     AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "5.0")
                            {
                                // Same sequence through the V5 result methods.
                                this.JahreslohnmeldungGetResultV5(pRowData);
                                this.JahreslohnmeldungGetResultAlleGleichenInstitutionenV5(AktuellerJobKopf, pRowData);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the release or the result calls are only logged; the user sees
                    // no message.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
            }
        }

        /// <summary>
        /// Manual result retrieval. Unlike the release handler, it picks V4 or V5 from the
        /// institution's own JobHeader version. It sets no cursor and catches nothing, so
        /// exceptions from the result methods reach the caller. A null row, institution or header
        /// returns without any action.
        /// </summary>
        private void JahreslohnmeldungGetResultExecute(AOTransStrukELMJobInstitution? pRowData)
        {
            if (pRowData is not null)
            {
                if (pRowData.TransmitterJobInstitution is not null)
                {
                    if (pRowData.TransmitterJobInstitution.JobHeader is not null)
                    {
                        if (pRowData is not null &&
                            pRowData.TransmitterJobInstitution.JobHeader.AMATKELMVersion == "4.0")
                        {
                            // The single institution is handled first, then the matching
                            // institutions under AktuellerJobKopf.
                            this.JahreslohnmeldungGetResultV4(pRowData);
                            this.JahreslohnmeldungGetResultAlleGleichenInstitutionenV4(AktuellerJobKopf, pRowData);
                        }
                        else if (pRowData is not null &&
                                 pRowData.TransmitterJobInstitution.JobHeader.AMATKELMVersion == "5.0")
                        {
                            // Same sequence through the V5 result methods.
                            this.JahreslohnmeldungGetResultV5(pRowData);
                            this.JahreslohnmeldungGetResultAlleGleichenInstitutionenV5(AktuellerJobKopf, pRowData);
                        }
                    }
                }
            }
        }
    }
}
