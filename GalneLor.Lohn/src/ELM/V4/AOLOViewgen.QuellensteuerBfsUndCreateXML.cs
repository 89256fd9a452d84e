/*
 * Builds the tax-at-source (Qst) and statistics (Bfs) PDF reports from payroll data, and assembles
 * the version-4 salary declaration request those reports read. The parameterless entry points
 * build an evaluation-type request through CreateXML_Version_4 with a single evaluation flag set.
 * They serialize it and pass the XML to the string overloads. Those overloads load the XML into an
 * XmlDocument, write it into a ViewgenDocument, render a report and open the PDF viewer.
 * CreateXML_Version_4 chooses the domains to prepare via SetAufzubereitenteDomaenen, then loads
 * the company and adds the request context, job and general description; a set
 * Verarbeitung.Abbruch flag makes the caller skip the report. Errors go to AALGlobalLog, and the
 * report overloads also show a message box.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using Brirelio.Elm.Viewgen.Shared;

namespace GalneLor.Lohn.ELM.V4
{
    public static partial class AOLOViewgen
    {
        /// <summary>
        /// Builds an evaluation request for the global tenant and calendar year with only the
        /// Quellensteuerabrechnung flag set, so SetAufzubereitenteDomaenen marks only the QST
        /// domain for preparation. Unlike Bfs(), it runs no prior check and sets no wait cursor.
        /// </summary>
        public static void Quellensteuer()
        {
            try
            {
                // The nested initializer ViewgenAuswertungen = { ... } sets a property on the
                // object the constructor already created instead of assigning a new one, so that
                // object must exist after construction; every other evaluation flag keeps its
                // default.
                AALTestGetSalaryDeclarationRequest pCreateXML = CreateXML_Version_4(new AALStrukCreateBrirelioXML
                {
                    MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                    Kalenderjahr = AALGlobal.GLLOKalenderJahr,
                    PeriodeID = null,
                    MandantID = AALGlobal.GLAktuelleMandantenID,
                    MonitoringID = null,
                    UebertragungsDatum = DateTime.Now,
                    TestMeldung = false,
                    ErsatzMeldung = false,
                    ErsatzUrsprungDeclareID = string.Empty,
                    EndbenutzerBenachrichtigung = null,
                    ListInstitution = null,
                    ListELMAHV = null,
                    ListELMQST = null,
                    ViewgenAuswertungen =
                    {
                        Quellensteuerabrechnung = true
                    },
                    ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
                });

                // CreateXML_Version_4 can attach a request and still set Abbruch, and after a
                // caught exception it can leave the request null while Abbruch stays false, so
                // both conditions are needed before serializing.
                if (pCreateXML.Verarbeitung.Abbruch == false && pCreateXML.SalaryDeclarationRequest != null)
                {
                    Quellensteuer(pCreateXML.SalaryDeclarationRequest.Serialize());
                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged; no message box is shown for errors raised while
                // building the request.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }
        /// <summary>
        /// Renders the tax-at-source report for a serialized declaration and opens the PDF viewer.
        /// The report language is fixed to German, unlike the other report methods here, which use
        /// GetViewgenSprache. Null or empty input does nothing.
        /// </summary>
        public static void Quellensteuer(string pXML)
        {
            try
            {
                if (pXML != null && pXML != string.Empty)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    MemoryStream memoryStream = new MemoryStream();
                    // Load our xml to node tree                            
                    xmlDoc.PreserveWhitespace = true;
                    // LoadXml throws on malformed input, and the catch below turns that into an
                    // error box. Because whitespace is preserved, Save writes the text nodes back
                    // unchanged.
                    xmlDoc.LoadXml(pXML);
                    // Save xmlDoc to stream
                    xmlDoc.Save(memoryStream);
                    // Save leaves the stream positioned at its end. Rewinding lets the
                    // StreamReader read the whole document instead of an empty stream.
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    ViewgenDocument viewgenDocument = new ViewgenDocument(new StreamReader(memoryStream));

                    Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20130514.QstReport report = new Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20130514.QstReport();

                    ReportInfo reportInfo = new ReportInfo()
                    {
                        Language = Brirelio.Elm.Viewgen.Shared.Language.de,
                        OutputFilename = null,
                        Viewer = false
                    };

                    
                    // The result of GenerateAsPdf goes straight to AORETool.ShowPDFViewer. With
                    // Viewer false and no output file name, opening the document is left to
                    // AORETool.
                    AORETool.ShowPDFViewer(report.GenerateAsPdf(viewgenDocument, reportInfo));
                }
            }
            catch (Exception ex)
            {
                // Resets the mouse cursor before either dialog opens.
                AALGlobal.SetMouseCursorToNull();

                // The empty-report case is recognized only by this exact exception message text.
                // Any other message takes the error branch, which logs the base exception and
                // shows the raw message to the user.
                if (ex.Message == "Produced PDF is probably empty!")
                {
                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow,
                    AOResource.MSG_Box_Keine_Daten_gefunden,
                    AOResource.MSG_Box_Titel_Information,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow,
                        ex.Message,
                        AOResource.MSG_Box_Titel_Fehlermeldung,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }              
            }
        }
        /// <summary>
        /// Accepts either XML text or an already filled stream. It produces one PDF for each
        /// tax-at-source addressee marked for processing by the distributor, filtered to that
        /// addressee's institution and canton. When both inputs are given, the stream is read last
        /// and its document replaces the one built from the text. When neither input is given,
        /// nothing is produced.
        /// </summary>
        public static void QuellensteuerNEU(string pXML, MemoryStream pXMLStream)
        {
            ViewgenDocument viewgenDoc = null;
            try
            {
                if (pXML != null && pXML != string.Empty)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    MemoryStream memoryStream = new MemoryStream();
                    // Load our xml to node tree                            
                    xmlDoc.PreserveWhitespace = true;
                    xmlDoc.LoadXml(pXML);
                    // Save xmlDoc to stream
                    xmlDoc.Save(memoryStream);
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    viewgenDoc = new ViewgenDocument(new StreamReader(memoryStream));
                }
                if (pXMLStream != null)
                {
                    // Rewinds the caller's stream so that data just written to it is read from the
                    // start. The stream must therefore support seeking.
                    pXMLStream.Seek(0, SeekOrigin.Begin);
                    viewgenDoc = new ViewgenDocument(new StreamReader(pXMLStream));
                }

                if (viewgenDoc != null)
                {
                    Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20130514.QstReport report = new Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20130514.QstReport();
                    MemoryStream outputMemoryStream = new MemoryStream();

                    // Unlike Quellensteuer(string), the language follows GetViewgenSprache.
                    ReportInfo reportInfo = new ReportInfo()
                    {
                        Language = AOLOViewgenShared.GetViewgenSprache(),
                        Viewer = false
                    };

                    // One filter object is reused for every generated PDF. Only InsuranceID and
                    // InstitutionIDRef change per match, so Domain stays TaxAtSource for all of
                    // them.
                    KantonFilterInfo kantonFilterInfo = new KantonFilterInfo();
                    kantonFilterInfo.Domain = "TaxAtSource";

                    // Addressee entries point to institutions through their institutionIDRef
                    // attribute, and institution entries carry institutionID. The nested loops
                    // below join the two lists on these values. The sdc40 and sd40 prefixes must
                    // be resolvable by ViewgenDocument.
                    XmlNodeList xmlList = viewgenDoc.SelectNodes(".//sdc40:Addressees/sdc40:TaxAtSource");
                    XmlNodeList xmlListInstitution = viewgenDoc.SelectNodes(".//sd40:Institutions/sd40:TaxAtSource");

                    for (int i = 0; i < xmlList.Count; i++)
                    {
                        // If the institutionIDRef attribute is missing, GetNamedItem returns null
                        // and the .Value access throws. The catch then ends the whole loop, so the
                        // remaining addressees get no PDF.
                        string IDRef = xmlList.Item(i).Attributes.GetNamedItem("institutionIDRef").Value;
                        string processByDistributor = GetProcessByDistributorValue(xmlList.Item(i));

                        // ToUpper makes the comparison case-insensitive, so both "true" and "True"
                        // qualify. A missing element yields null, and that addressee is skipped.
                        // Example: with one addressee set to "true" and referencing institution A,
                        // and another set to "false", exactly one PDF is produced, filtered to A.
                        if (!string.IsNullOrEmpty(processByDistributor) && processByDistributor.ToUpper() == "TRUE" && xmlListInstitution != null && xmlListInstitution.Count > 0)
                        {
                            for (int j = 0; j < xmlListInstitution.Count; j++)
                            { 
                                string xmlInstitutionID = xmlListInstitution.Item(j).Attributes.GetNamedItem("institutionID").Value;

                                // The break keeps only the first institution with a matching ID.
                                // Each qualifying addressee gets its own fresh output stream and
                                // its own viewer.
                                if (IDRef == xmlInstitutionID)
                                { 
                                    // The canton value is read from the matched institution entry,
                                    // not from the addressee.
                                    kantonFilterInfo.InsuranceID = GetCantonIDvalue(xmlListInstitution.Item(j));
                                    kantonFilterInfo.InstitutionIDRef = xmlInstitutionID;
                                    outputMemoryStream = new MemoryStream();
                                    report.GenerateAsPdf(viewgenDoc, reportInfo, outputMemoryStream, kantonFilterInfo);
                                    AORETool.ShowPDFViewer(outputMemoryStream);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobal.SetMouseCursorToNull();

                if (ex.Message == "Produced PDF is probably empty!")
                {
                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow,
                    AOResource.MSG_Box_Keine_Daten_gefunden,
                    AOResource.MSG_Box_Titel_Information,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    
                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow,
                    ex.Message,
                    AOResource.MSG_Box_Titel_Fehlermeldung,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Tries an XPath lookup of an unprefixed CantonID child first. If that throws, for
        /// instance because no unprefixed child matches and the result is null, the catch scans the
        /// direct children by LocalName. LocalName ignores namespace prefixes, so the scan finds
        /// the element even when it is namespaced, and the method returns the text of the first
        /// match. If neither path finds it, the result is null.
        /// </summary>
        private static string GetCantonIDvalue(XmlNode xmlNode)
        {
            try
            {
                return xmlNode.SelectSingleNode("CantonID").Value;
            }
            catch (Exception)
            {                
                foreach (var childNodes in xmlNode.ChildNodes)
                {
                    if (((XmlNode)childNodes).LocalName.Equals("CantonID"))
                    {
                        return ((XmlNode)childNodes).InnerText;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same two-step lookup as GetCantonIDvalue, applied to the ProcessByDistributor
        /// child. The result is the first matching child's text or null.
        /// </summary>
        private static string GetProcessByDistributorValue(XmlNode xmlNode)
        {
            try
            {
                return xmlNode.SelectSingleNode("ProcessByDistributor").Value;
            }
            catch (Exception)
            {
                foreach (var childNodes in xmlNode.ChildNodes)
                {
                    if (((XmlNode)childNodes).LocalName.Equals("ProcessByDistributor"))
                    {
                        return ((XmlNode)childNodes).InnerText;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The statistics counterpart of Quellensteuer(). It first runs
        /// AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden. When that reports an
        /// error, its message is shown as a Yes/No warning. The request is built with only the
        /// BfsReport flag, so only the statistic domain is prepared.
        /// </summary>
        public static void Bfs()
        {
            try
            {
                AALStrukError pError = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();

                // show starts at Yes, so when the check reports no error the report runs without
                // asking the user.
                MessageBoxResult show = MessageBoxResult.Yes;
                if (pError.Error == true)
                {
                    AALGlobal.SetMouseCursorToNull();
                    // The warning's default button is No. Any answer other than Yes skips building
                    // the request and the report.
                    show = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow,
                        pError.Message,
                        AOResource.TXT_Warnung,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Warning,
                        MessageBoxResult.No);
                }

                if (show == MessageBoxResult.Yes)
                {
                    // The wait cursor is set only when no override cursor is active, so an
                    // existing override stays in place.
                    if (Mouse.OverrideCursor == null)
                    {
                        AALGlobal.SetMouseCursorToWait();
                    }

                    AALTestGetSalaryDeclarationRequest pCreateXML = CreateXML_Version_4(new AALStrukCreateBrirelioXML
                    {
                        MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                        Kalenderjahr = AALGlobal.GLLOKalenderJahr,
                        PeriodeID = null,
                        MandantID = AALGlobal.GLAktuelleMandantenID,
                        MonitoringID = null,
                        UebertragungsDatum = DateTime.Now,
                        TestMeldung = false,
                        ErsatzMeldung = false,
                        ErsatzUrsprungDeclareID = string.Empty,
                        EndbenutzerBenachrichtigung = null,
                        ListInstitution = null,
                        ListELMAHV = null,
                        ListELMQST = null,
                        ViewgenAuswertungen =
                        {
                            BfsReport = true
                        },
                        ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
                    });

                    if (pCreateXML.Verarbeitung.Abbruch == false && pCreateXML.SalaryDeclarationRequest != null)
                    {
                        // This uses the same two-condition guard as Quellensteuer(): the request
                        // is serialized only when it exists and the process was not aborted.
                        Bfs(pCreateXML.SalaryDeclarationRequest.Serialize());
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }
        /// <summary>
        /// Uses the same XML round trip as Quellensteuer(string), but renders StatisticReport in
        /// the language returned by GetViewgenSprache and opens it in the PDF viewer.
        /// </summary>
        public static void Bfs(string pXML)
        {
            try
            {
                if (pXML != null && pXML != string.Empty)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    MemoryStream memoryStream = new MemoryStream();
                    // Load our xml to node tree                            
                    xmlDoc.PreserveWhitespace = true;
                    xmlDoc.LoadXml(pXML);
                    // Save xmlDoc to stream
                    xmlDoc.Save(memoryStream);
                    // Rewinding after Save is required here too, otherwise the reader starts at
                    // the end of the stream.
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    ViewgenDocument viewgenDocument = new ViewgenDocument(new StreamReader(memoryStream));

                    Brirelio.Elm.Viewgen.Plugin.Report.Statistic.sd20130514.StatisticReport report = new Brirelio.Elm.Viewgen.Plugin.Report.Statistic.sd20130514.StatisticReport();

                    ReportInfo reportInfo = new ReportInfo()
                    {
                        Language = AOLOViewgenShared.GetViewgenSprache(),
                        Viewer = false,
                        OutputFilename = null,
                    };

                    
                    AORETool.ShowPDFViewer(report.GenerateAsPdf(viewgenDocument, reportInfo));
                }
            }
            catch (Exception ex)
            {
                AALGlobal.SetMouseCursorToNull();
                // An empty statistics PDF is identified by the same exact message text and shown
                // as a "no data" notice.
                if (ex.Message == "Produced PDF is probably empty!")
                {
                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow,
                    AOResource.MSG_Box_Keine_Daten_gefunden,
                    AOResource.MSG_Box_Titel_Information,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
                }
                else
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow,
                        ex.Message,
                        AOResource.MSG_Box_Titel_Fehlermeldung,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Erstellt einen Lohnabrechnungs-XML-Request.
        /// </summary>
        public static AALTestGetSalaryDeclarationRequest CreateXML_Version_4(AALStrukCreateBrirelioXML pCreateBrirelioXML)
        {
            // pAbbruch tracks failure inside this method, while returnValue.Verarbeitung carries
            // the outcome and messages to the caller.
            bool pAbbruch;
            pAbbruch = false;

            var returnValue = new AALTestGetSalaryDeclarationRequest();
            var createCompany = new AALTestGetCompany();
            var createSalaryDeclarationGDTY = new AALTestGetGeneralSalaryDeclarationDescription();
            // A null argument yields an aborted result with one message, no database access and no
            // request.
            if (pCreateBrirelioXML == null)
            {
                returnValue.Verarbeitung.Abbruch = true;
                returnValue.Verarbeitung.ListMessages.Add("Die Imputparameter für die Funktion zum erstellen des Brirelio-XML's sind leer.");
            }
            else
            {
                try
                {
                    // The domain flags are computed once and passed to both GetCompany and GetJob.
                    AALStrukViewgenDomaeneAufbereiten pViewgenDomaeneAufbereiten = SetAufzubereitenteDomaenen(pCreateBrirelioXML);
                    // The tenant payroll context is disposed at the end of this block, so
                    // GetCompany, GetJob and GetGeneralSalaryDeclarationDescription all run on
                    // this one opened context.
                    using (var pDbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(pDbContext);

                        //Die wichtigsten Meldungsdaten aus dem Arbeitgeber holen
                        AALStrukCreateBrirelioXMLGetCompany pArbeitgeber = new AALStrukCreateBrirelioXMLGetCompany();
                        pArbeitgeber.MandantID = pCreateBrirelioXML.MandantID;
                        pArbeitgeber.MeldungsArt = pCreateBrirelioXML.MeldungsArt;
                        pArbeitgeber.Kalenderjahr = pCreateBrirelioXML.Kalenderjahr;
                        pArbeitgeber.PeriodeID = pCreateBrirelioXML.PeriodeID;
                        pArbeitgeber.ListMitarbeiter = pCreateBrirelioXML.ListMitarbeiter;
                        pArbeitgeber.ListInstitution = pCreateBrirelioXML.ListInstitution;
                        pArbeitgeber.ListELMAHV = pCreateBrirelioXML.ListELMAHV;
                        pArbeitgeber.ListELMQST = pCreateBrirelioXML.ListELMQST;
                        pArbeitgeber.BackgroundWorker = pCreateBrirelioXML.BackgroundWorker;
                        pArbeitgeber.ViewgenDomaeneAufbereiten = pViewgenDomaeneAufbereiten;
                        pArbeitgeber.LohnausweisQSTStandardtextZiffer15Ausgeben = pCreateBrirelioXML.LohnausweisQSTStandardtextZiffer15Ausgeben;

                        createCompany = GetCompany(pDbContext, pArbeitgeber);
                        // From here on, the caller sees the company step's Verarbeitung, including
                        // its messages. When that step aborts, its messages are also written to
                        // the error log and the request is not built.
                        returnValue.Verarbeitung = createCompany.Verarbeitung;
                        if (createCompany.Verarbeitung.Abbruch == true)
                        {
                            pAbbruch = true;
                            foreach (string message in createCompany.Verarbeitung.ListMessages)
                            {
                                AALGlobalLog.Write(TraceLevel.Error, message);
                            }
                        }

                        if (pAbbruch == false)
                        {
                            //SalaryDeclaration aufbauen
                            GalneLor.Lohn.Version_4.SalaryDeclarationRequestType saDeclRequest = new GalneLor.Lohn.Version_4.SalaryDeclarationRequestType();
                            saDeclRequest.RequestContext = new GalneLor.Lohn.Version_4.RequestContextType();
                            //
                            // RequestContext aufbauen
                            //
                            saDeclRequest.RequestContext = GetRequestContext(pCreateBrirelioXML.MandantID,
                                                                             pCreateBrirelioXML.UebertragungsDatum,
                                                                             pCreateBrirelioXML.TestMeldung,
                                                                             pCreateBrirelioXML.MonitoringID);
                            // A Substitution element is added only for a replacement declaration.
                            // It references the ID of the declaration being replaced.
                            if (pCreateBrirelioXML.ErsatzMeldung == true)
                            {
                                saDeclRequest.Substitution = new GalneLor.Lohn.Version_4.SubstitutionType();
                                saDeclRequest.Substitution.PredecessorDeclarationIDWithAcceptedState = pCreateBrirelioXML.ErsatzUrsprungDeclareID;
                            }
                            
                            // Kantone mit vorhandenen Quellensteuerdaten abfrage
                            List<string> pQSTKantoneMitDaten = new List<string>();
                            // The cantons with tax-at-source data are derived from the loaded
                            // company and handed to GetJob.
                            pQSTKantoneMitDaten = GetQSTKantoneMitDaten(createCompany.Company);

                            // Job aufbauen
                            saDeclRequest.Job = new GalneLor.Lohn.Version_4.JobType();
                            saDeclRequest.Job = GetJob(pDbContext,
                                pCreateBrirelioXML.Kalenderjahr,
                                pCreateBrirelioXML.ListInstitution,
                                pCreateBrirelioXML.EndbenutzerBenachrichtigung,
                                pViewgenDomaeneAufbereiten,
                                pQSTKantoneMitDaten);

                            GalneLor.Lohn.Version_4.SalaryDeclarationType createSalaryDeclaration = new GalneLor.Lohn.Version_4.SalaryDeclarationType();
                            // The string is built with the current culture's decimal separator so
                            // that Parse succeeds in any culture. Example: with "." it parses
                            // "0.0", and with "," it parses "0,0"; both give 0.
                            createSalaryDeclaration.schemaVersion = decimal.Parse("0" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0");
                            createSalaryDeclaration.Company = createCompany.Company;
                            createSalaryDeclarationGDTY = GetGeneralSalaryDeclarationDescription(pDbContext, pCreateBrirelioXML.MandantID, pCreateBrirelioXML.Kalenderjahr);
                            // The description's own Verarbeitung is checked first; only afterwards
                            // is it replaced with the company's.
                            if (createSalaryDeclarationGDTY.Verarbeitung.Abbruch == false)
                            {
                                createSalaryDeclaration.GeneralSalaryDeclarationDescription = createSalaryDeclarationGDTY.GeneralSalaryDeclarationDescription;
                            }
                            else
                            {
                                // Even after this failure the request is still assigned below.
                                // Callers must check Verarbeitung.Abbruch before they use it.
                                pAbbruch = true;
                                returnValue.Verarbeitung.Abbruch = true;
                                foreach (string message in createSalaryDeclarationGDTY.Verarbeitung.ListMessages)
                                {
                                    AALGlobalLog.Write(TraceLevel.Error, message);
                                }
                            }
                            createSalaryDeclarationGDTY.Verarbeitung = createCompany.Verarbeitung;

                            saDeclRequest.SalaryDeclaration = createSalaryDeclaration;

                            // The request is attached only on the success path of the company
                            // step.
                            returnValue.SalaryDeclarationRequest = saDeclRequest;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception is only logged. returnValue keeps whatever was set before it,
                    // so the request may be null while Abbruch is still false.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Turns the requested message type into a set of domain flags. Annual messages follow the
        /// institutions marked for transmission, monthly messages do the same for AHV and tax at
        /// source, and evaluations follow the ViewgenAuswertungen flags. For a null argument the
        /// returned object keeps all its default flags.
        /// </summary>
        private static AALStrukViewgenDomaeneAufbereiten SetAufzubereitenteDomaenen(AALStrukCreateBrirelioXML pCreateBrirelioXML)
        {
            var returnValue = new AALStrukViewgenDomaeneAufbereiten();
            try
            {
                if (pCreateBrirelioXML != null)
                {
                    // AHVALV starts at false for every MeldungsArt. The other flags keep their
                    // defaults unless a branch below sets them.
                    returnValue.DomaeneAHVALVAufbereiten = false;

                    // For annual messages, each domain is enabled when at least one institution
                    // has a recipient detail of that insurance type with Uebermitteln set.
                    if (pCreateBrirelioXML.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Jahresmeldung)
                    {
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_IV_EO_ALV) == true)
                        {
                            returnValue.DomaeneAHVALVAufbereiten = true;
                        }
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG) == true)
                        {
                            returnValue.DomaeneUVGAufbereiten = true;
                        }
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ) == true)
                        {
                            returnValue.DomaeneUVGZAufbereiten = true;
                        }
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG) == true)
                        {
                            returnValue.DomaeneKTGAufbereiten = true;
                        }
                        // BVG is set to false in both the annual and the evaluation branch,
                        // whatever the institutions or flags say.
                        returnValue.DomaeneBVGAufbereiten = false;
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK) == true)
                        {
                            returnValue.DomaeneFAKAufbereiten = true;
                        }
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.TAX) == true)
                        {
                            returnValue.DomaeneTAXAufbereiten = true;
                        }
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BFS) == true)
                        {
                            returnValue.DomaeneSTATISTICAufbereiten = true;
                        }
                    }
                    else if (pCreateBrirelioXML.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Monatsmeldung)
                    {
                        // For monthly messages, AHV EMA needs both an AHV recipient marked for
                        // transmission and a non-empty ListELMAHV. Example: an AHV recipient with
                        // an empty ListELMAHV leaves the flag unset.
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_IV_EO_ALV) == true)
                        {
                            if (pCreateBrirelioXML.ListELMAHV != null && pCreateBrirelioXML.ListELMAHV.Count > 0)
                            {
                                returnValue.DomaeneAHVALV_EMAAufbereiten = true;
                            }
                        }
                        if (InstitutionAlsEmpfaengerVorhanden(pCreateBrirelioXML.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.TaxAtSource) == true)
                        {
                            returnValue.DomaeneQSTAufbereiten = true;
                        }
                    }
                    else if (pCreateBrirelioXML.MeldungsArt == AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung)
                    {
                        // Evaluations ignore the institution list. AHVLohnbescheinigung or
                        // AHVFreiePersonen enables AHVALV, and FAKAbrechnung or
                        // FAKDetailAbrechnung enables FAK. Example: Quellensteuer() sets only
                        // Quellensteuerabrechnung, so only DomaeneQSTAufbereiten becomes true.
                        if (pCreateBrirelioXML.ViewgenAuswertungen.AHVLohnbescheinigung == true || pCreateBrirelioXML.ViewgenAuswertungen.AHVFreiePersonen == true)
                        {
                            returnValue.DomaeneAHVALVAufbereiten = true;
                        }
                        if (pCreateBrirelioXML.ViewgenAuswertungen.UVGAbrechnung == true)
                        {
                            returnValue.DomaeneUVGAufbereiten = true;
                        }
                        if (pCreateBrirelioXML.ViewgenAuswertungen.UVGZAbrechnung == true)
                        {
                            returnValue.DomaeneUVGZAufbereiten = true;
                        }
                        if (pCreateBrirelioXML.ViewgenAuswertungen.KTGAbrechnung == true)
                        {
                            returnValue.DomaeneKTGAufbereiten = true;
                        }
                        returnValue.DomaeneBVGAufbereiten = false;
                        if (pCreateBrirelioXML.ViewgenAuswertungen.FAKAbrechnung == true || pCreateBrirelioXML.ViewgenAuswertungen.FAKDetailAbrechnung == true)
                        {
                            returnValue.DomaeneFAKAufbereiten = true;
                        }
                        if (pCreateBrirelioXML.ViewgenAuswertungen.Lohnausweis == true)
                        {
                            returnValue.DomaeneTAXAufbereiten = true;
                        }
                        if (pCreateBrirelioXML.ViewgenAuswertungen.BfsReport == true)
                        {
                            returnValue.DomaeneSTATISTICAufbereiten = true;
                        }

                        if (pCreateBrirelioXML.ViewgenAuswertungen.Quellensteuerabrechnung == true)
                        {
                            returnValue.DomaeneQSTAufbereiten = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with an extra false argument, unlike the other log calls here.
                // The flags set before the exception are still returned.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
            return returnValue;
        }

        /// <summary>
        /// Returns true as soon as any recipient detail in any institution matches the insurance
        /// type and has Uebermitteln set. A null or empty list, or institutions without details,
        /// give false. Example: details {UVG, not transmitted} and {AHV_IV_EO_ALV, transmitted}
        /// queried for UVG give false.
        /// </summary>
        private static bool InstitutionAlsEmpfaengerVorhanden(List<AALStrukEmpfaengerInstitution> pListEmpfaenger,
            AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            bool returnValue = false;
            try
            {
                if (pListEmpfaenger != null)
                {
                    if (pListEmpfaenger != null && pListEmpfaenger.Count > 0)
                    {
                        foreach (AALStrukEmpfaengerInstitution empf in pListEmpfaenger)
                        {
                            if (empf.ListEmpfaengerDetail != null && empf.ListEmpfaengerDetail.Count > 0)
                            {
                                // The enum is cast to int so that it can be compared with
                                // VersicherungArt.
                                if (empf.ListEmpfaengerDetail.Where(w => w.VersicherungArt == (int)pVersicherungsArt && w.Uebermitteln == true).Count() > 0)
                                {
                                    returnValue = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and answered with false, so the domain concerned is
                // treated as having no recipient.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return returnValue;
        }

        /// <summary>
        /// Zum erstellen des RequestContext
        /// </summary>
        public static GalneLor.Lohn.Version_4.RequestContextType GetRequestContext(int pMandantID,
            DateTime? pUebertragungsDatum,
            bool pTestmeldung,
            string pMonitoringID)
        {
            // Fills the request context with fixed producer data, the tenant's company name, the
            // transmission date, a new request ID, the user's language and an optional test
            // marker.
            GalneLor.Lohn.Version_4.RequestContextType returnValue = new GalneLor.Lohn.Version_4.RequestContextType();
            try
            {
                returnValue.UserAgent = new GalneLor.Lohn.Version_4.UserAgentType();
                returnValue.UserAgent.Producer = "GalneLor AG";
                returnValue.UserAgent.Name = "GalneLor Lohn";
                returnValue.UserAgent.Version = "1.3.6";
                returnValue.UserAgent.Certificate = "<BRIRELIO-CERTIFICATE-ID>"; //Brirelio Application Recognition-Nummer
                // As in the schema version, the local separator keeps the parse
                // culture-independent: "4" + separator + "0" gives 4.0 for both "." and ",".
                returnValue.UserAgent.ELMSalaryStandardVersion = decimal.Parse("4" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0");

                AAPMOMandant mandant = null;
                // The tenant record is read from the application database, not from the tenant
                // payroll database opened in CreateXML_Version_4. The context is disposed before
                // the record is used.
                using (AOApplikationContextCore pDbContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    AOApplikationContextCore.CheckDbConnectionOpen(pDbContext);
                    mandant = AAPDBMandant.SelectOne(pDbContext, new AAPMOMandant { AAPMAMandantID = pMandantID });
                }
                if (mandant != null)
                {
                    returnValue.CompanyName = new GalneLor.Lohn.Version_4.CompanyNameType();
                    returnValue.CompanyName.HRRCName = mandant.AAPMAFirmenname;
                    // Only the first name addition becomes a complementary line, and only when it
                    // is non-empty.
                    if (string.IsNullOrEmpty(mandant.AAPMAFirmennameZusatz1) == false)
                    {
                        returnValue.CompanyName.ComplementaryLine = new string[1];
                        returnValue.CompanyName.ComplementaryLine[0] = mandant.AAPMAFirmennameZusatz1;
                    }
                }
                else
                {
                    // An unknown tenant ID still produces a company name, using a fixed
                    // placeholder text.
                    returnValue.CompanyName = new GalneLor.Lohn.Version_4.CompanyNameType();
                    returnValue.CompanyName.HRRCName = "Name unbekannt";
                }

                // A null transmission date becomes DateTime's default value rather than leaving
                // the field unset.
                returnValue.TransmissionDate = pUebertragungsDatum.GetValueOrDefault();
                // A new GUID is created on every call, so each generated request carries a
                // different RequestID.
                returnValue.RequestID = Guid.NewGuid().ToString();
                // Only these four culture names are mapped. Any other setting leaves LanguageCode
                // at its type's default.
                if (AALGlobal.GLBenutzerKonfigurationen.Sprache == "de-CH")
                {
                    returnValue.LanguageCode = GalneLor.Lohn.Version_4.LanguageCodeType.de;
                }
                else if (AALGlobal.GLBenutzerKonfigurationen.Sprache == "fr-CH")
                {
                    returnValue.LanguageCode = GalneLor.Lohn.Version_4.LanguageCodeType.fr;
                }
                else if (AALGlobal.GLBenutzerKonfigurationen.Sprache == "it-CH")
                {
                    returnValue.LanguageCode = GalneLor.Lohn.Version_4.LanguageCodeType.it;
                }
                else if (AALGlobal.GLBenutzerKonfigurationen.Sprache == "en-US")
                {
                    returnValue.LanguageCode = GalneLor.Lohn.Version_4.LanguageCodeType.en;
                }

                // Test messages are marked by the presence of an empty TestCase element. Otherwise
                // it stays null.
                if (pTestmeldung == true)
                {
                    returnValue.TestCase = new GalneLor.Lohn.Version_4.EmptyType();
                }
                returnValue.MonitoringID = pMonitoringID;
            }
            catch (Exception ex)
            {
                // An exception is only logged, and the partly filled context is returned to the
                // caller.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return returnValue;
        }
    }
}
