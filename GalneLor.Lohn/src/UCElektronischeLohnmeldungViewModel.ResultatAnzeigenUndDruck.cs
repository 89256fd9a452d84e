/*
 * Runs the result-related actions for one job institution of an electronic salary declaration:
 * giving up further result queries, showing a result, and printing a stored result response. Each
 * action takes the grid row of one institution and reads or writes its transmitter data through a
 * short-lived mandant database context. It then branches on the ELM version string of the job
 * header, "4.0" or "5.0". The print actions take the year and job ID from AktuellerJobKopf, so
 * they do nothing until a job header is selected. Each action that takes a row catches and logs
 * exceptions and resets the wait cursor in finally, so a failure never leaves the busy cursor
 * showing.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Lohn.ELM.V5_1;
using GalneLor.Lohn.Version_4;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Transmitter;
using GalneLor.Report.Lohn.Transmitter;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using static GalneLor.Datenbank.AMADBLOTransmitterJobDetail;
using static GalneLor.Datenbank.AMADBLOTransmitterJobKopf;
using GalneLor.Resources.Resources;

namespace GalneLor.Lohn
{
    public partial class UCElektronischeLohnmeldungViewModel : ObservableRecipient, IAOCleanup
    {
        #region Execute Methoden

        /// <summary>
        /// Lets the user stop querying results for one V5.1 institution, by storing a fixed
        /// processing status and refreshing the row's status text and button flags from it.
        /// </summary>
        private void GetResultVerzichtV5(AOTransStrukELMJobInstitution pRowData)
        {
            try
            {
                // No is the default button, so pressing Enter leaves the row unchanged.
                MessageBoxResult lmbErgebnis = WinUIMessageBox.Show(Application.Current.MainWindow,
                    AOResource.MSG_Box_Auf_weitere_Resultatsabfragen_verzichten,
                    AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                if (lmbErgebnis == MessageBoxResult.Yes)
                {
                    AALGlobal.SetMouseCursorToWait();
                    // The value 999 is written before the helpers below run, because they read it
                    // from TransmitterJobInstitution to compute the new status message and which
                    // buttons to show.
                    pRowData.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = 999;
                    using (AOMandantLohnContextCore loDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(loDBContext);
                        // The update is only written to the database by SaveChanges at the end of
                        // this block, after all the row's display properties have been recomputed.
                        AMADBLOTransmitterJobInstitution.Update(loDBContext, pRowData.TransmitterJobInstitution);
                        // These assignments change only the bound row object, so the grid shows
                        // the new state without reloading the job.
                        pRowData.Statusmeldung = AOLOELMV5_1.TransmitterVerarbeitungsstatusConverter(pRowData.TransmitterJobInstitution);
                        pRowData.ShowFreigebenButton = AOLOELMV5_1.ShowInstitutionFreigebenButton(pRowData.TransmitterJobInstitution);
                        pRowData.ShowResultatsabfrageButton = AOLOELMV5_1.ShowInstitutionResultatsabfrageButton(pRowData.TransmitterJobInstitution);
                        pRowData.ShowResultatsabfrageVerzichtenButton = AOLOELMV5_1.ShowInstitutionResultatsabfrageVerzichtenButton(pRowData.TransmitterJobInstitution);
                        pRowData.ShowResultatAnzeigeButton = AOLOELMV5_1.ShowResultatAnzeigenButton(pRowData.TransmitterJobInstitution);
                        loDBContext.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // The base exception is logged, so the innermost cause of a failure (for example a
                // database error) is recorded, not a wrapper.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Shows the result of one institution. The path depends on the job's ELM version: "4.0"
        /// opens the result detail view, and "5.0" shows a receipt for tax offices only. Any other
        /// version string does nothing.
        /// </summary>
        private void LohnmeldungResultatAnzeigenExecute(AOTransStrukELMJobInstitution pRowData)
        {
            try
            {
                // The job header is loaded only if missing, using the institution's year and job
                // ID, and is then kept on the row so later calls skip this query.
                if (pRowData.TransmitterJobInstitution.JobHeader == null)
                {
                    using (AOMandantLohnContextCore loDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AMAMOLOTransmitterJobKopf loSelection = new AMAMOLOTransmitterJobKopf();
                        loSelection.AMAKJJahr = pRowData.TransmitterJobInstitution.AMAKJJahr;
                        loSelection.AMATKJobID = pRowData.TransmitterJobInstitution.AMATKJobID;
                        var myDatarow = AMADBLOTransmitterJobKopf.SelectOne(loDBContext, loSelection);
                        if (myDatarow != null)
                        {
                            pRowData.TransmitterJobInstitution.JobHeader = myDatarow;
                        }
                    }
                }
                // If no header row was found, nothing is shown and no message appears.
                if (pRowData.TransmitterJobInstitution.JobHeader != null)
                {
                    if (pRowData.TransmitterJobInstitution.JobHeader.AMATKELMVersion == "4.0")
                    {
                        // The wait cursor is set only on this branch, but the finally block resets
                        // it on every path.
                        AALGlobal.SetMouseCursorToWait();
                        StartResultDetailAnzeigen(pRowData);
                    }
                    else if (pRowData.TransmitterJobInstitution.JobHeader.AMATKELMVersion == "5.0")
                    {
                        // A tax office's result is its receipt (the counts of its status answer).
                        if (pRowData.TransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Kantonssteueramt)
                        {
                            StartQuittung(pRowData);
                        }
                        else
                        {
                            // For 5.0 institutions other than a tax office, the user only sees a
                            // not-yet-available message.
                            AALGlobal.MsgBoxFunktionNochNichtRealisiert();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        // Konvertiert einen XmlNode in eine entsprechende Datenstruktur
        private static T ConvertNode<T>(XmlNode node) where T : class
        {
            // Writes the node's own markup into a memory stream and deserializes it as T; the
            // result is null if the deserialized object is not a T.
            MemoryStream stm = new MemoryStream();

            StreamWriter stw = new StreamWriter(stm);
            stw.Write(node.OuterXml);
            // Flush is needed because StreamWriter buffers, and without it the stream could still
            // be empty when deserialization starts.
            stw.Flush();

            // Rewinding to the start is required, because after writing the position is at the end
            // and Deserialize would find no data.
            stm.Position = 0;

            XmlSerializer ser = new XmlSerializer(typeof(T));
            return ser.Deserialize(stm) as T;
        }

        /// <summary>
        /// Prints the AHV insurance certificate evaluation from the stored result response of the
        /// selected institution. Only jobs with ELM version "4.0" produce output, and a missing
        /// result row or empty response does nothing.
        /// </summary>
        private void LohnmeldungDruckAuswertungExecute(AOTransStrukELMJobInstitution pRowData)
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                if (pRowData != null && AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {
                    AMAMOLOTransmitterJobDetail loGetResultResponse = null;
                    using (AOMandantLohnContextCore loDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(loDBContext);
                        // The result row is found by the current job's calendar year and job ID
                        // together with the row's institution ID.
                        loGetResultResponse = AMADBLOTransmitterJobDetail.SelectLohnmeldungResult(loDBContext, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID, pRowData.JobInstitutionID);
                    }
                    if (loGetResultResponse != null)
                    {
                        if (loGetResultResponse.AMATDResponse != null)
                        {
                            // The version is read through the _aktuellerJobKopf field, while the
                            // guard above checks the AktuellerJobKopf property.
                            if (_aktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                            {
                                ELM.V4.AOLOViewgen.AVHVersicherungsnachweis(loGetResultResponse.AMATDResponse);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Same lookup as the evaluation print above, but passes the stored response to the V4
        /// withholding-tax result output; other versions are ignored.
        /// </summary>
        private void LohnmeldungDruckQSTResultExecute(AOTransStrukELMJobInstitution pRowData)
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                if (pRowData != null && AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {
                    AMAMOLOTransmitterJobDetail loGetResultResponse = null;
                    using (AOMandantLohnContextCore loDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(loDBContext);
                        loGetResultResponse = AMADBLOTransmitterJobDetail.SelectLohnmeldungResult(loDBContext, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID, pRowData.JobInstitutionID);
                    }
                    if (loGetResultResponse != null)
                    {
                        if (loGetResultResponse.AMATDResponse != null)
                        {
                            if (AktuellerJobKopf.TransmitterJobKopf.AMATKELMVersion == "4.0")
                            {
                                ELM.V4.AOLOViewgen.QSTResult(loGetResultResponse.AMATDResponse);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }


        /// <summary>
        /// Parses the stored V4 result XML into a GetResultFromDeclareSalaryResponseType and hands
        /// it to LohnmeldungDruckResultat for printing. Unlike the two print actions above, this
        /// path does not check the ELM version before parsing.
        /// </summary>
        private void LohnmeldungDruckResultatExecute(AOTransStrukELMJobInstitution pRowData)
        {
            // The wrapper is created before the try, and only its GetResultResponse property is
            // filled below.
            AOLOStrukturen.AALTransStrukGetResultXML myGetResultResponse = new AOLOStrukturen.AALTransStrukGetResultXML();
            try
            {
                AALGlobal.SetMouseCursorToWait();
                if (pRowData != null && AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
                {
                    AMAMOLOTransmitterJobDetail loGetResultResponse = null;
                    using (AOMandantLohnContextCore loDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(loDBContext);
                        loGetResultResponse = AMADBLOTransmitterJobDetail.SelectLohnmeldungResult(loDBContext, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID, pRowData.JobInstitutionID);
                    }
                    if (loGetResultResponse != null)
                    {
                        if (loGetResultResponse.AMATDResponse != null)
                        {
                            var loDoc = new XmlDocument();
                            string lsXML = loGetResultResponse.AMATDResponse;
                            // LoadXml throws on malformed stored XML, and that exception ends in
                            // the catch below, which logs it.
                            loDoc.LoadXml(lsXML);
                            XmlNodeList loGetResultNL = null;
                            XmlNode loGetResultN = null;
                            // Looks up the response element by local name and namespace, so an
                            // element with the same name in another namespace is not matched.
                            loGetResultNL = loDoc.GetElementsByTagName("GetResultFromDeclareSalaryResponse", "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes");
                            if (loGetResultNL != null && loGetResultNL.Count > 0)
                            {
                                // Only the first matching element is used; the loop breaks after
                                // taking it.
                                foreach (var nodeData in loGetResultNL)
                                {
                                    loGetResultN = (XmlNode)nodeData;
                                    break;
                                }
                                XmlSerializer getResultSerializer = new XmlSerializer(typeof(GetResultFromDeclareSalaryResponseType));
                                myGetResultResponse.GetResultResponse = new GetResultFromDeclareSalaryResponseType();
                                // The XmlNodeReader reads straight from the found node, so only
                                // that element and its children are deserialized, not the whole
                                // document.
                                XmlNodeReader myXMLNodeReader = new XmlNodeReader(loGetResultN);
                                myGetResultResponse.GetResultResponse = (GalneLor.Lohn.Version_4.GetResultFromDeclareSalaryResponseType)getResultSerializer.Deserialize(myXMLNodeReader);
                                LohnmeldungDruckResultat(myGetResultResponse);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Prints a result only when it is a withholding-tax result, full or reduced; any other
        /// SalaryResult item type leads to no output. It is called with an already parsed response
        /// and does not touch the cursor itself.
        /// </summary>
        private void LohnmeldungDruckResultat(AOLOStrukturen.AALTransStrukGetResultXML pResponseXML)
        {
            try
            {
                // The checks stop at SalaryResult; its Item is read directly below.
                if (pResponseXML != null && pResponseXML.GetResultResponse != null && pResponseXML.GetResultResponse.SalaryResult != null)
                {
                    /* Ergebnis ist ein QST */
                    if (pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(TaxAtSourceSalaryResultType)
                        || pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(TaxAtSourceReducedSalaryResultType))
                    {
                        QSTResultat DatenResultQST = LohnmeldungDruckResultatQST(pResponseXML.GetResultResponse);
                        // Opens the report selection with two fixed arguments. A null return, for
                        // example when no report is chosen, skips the preview.
                        var reportResult = AORETool.ShowAuswahlReport(60, 6500);
                        if (reportResult != null)
                        {
                            // The mapped QST result becomes the report's data source before the
                            // print preview opens, so the preview shows this institution's result.
                            reportResult.DataSource = ResultQST.GetDatenQSTResult(DatenResultQST);
                            AORETool.ShowRibbonPrintPreview(reportResult);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }
        #endregion Execute Methoden
    }
}
