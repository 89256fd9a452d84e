/*
 * Builds the yearly payroll evaluation reports (wage statements, AHV wage certificate, AHV free
 * persons and wage sums, UVG annual statement) as PDFs and opens them in the PDF viewer. Each
 * parameterless entry point checks that data exists for the global calendar year. It asks for
 * confirmation when unchecked payslips exist, then builds a salary declaration request through
 * CreateXML_Version_5 with exactly one ViewgenAuswertungen flag set. It serializes that request
 * and hands the XML string to a rendering method. The rendering method reloads the XML into a
 * stream, renders it with a Viewgen report class and turns an empty-PDF failure into a "no data"
 * message. All methods share the global calendar year, client ID and mouse cursor state.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Utilities;
using DevExpress.Xpf.WindowsUI;
using Brirelio.Elm.Viewgen.Plugin.Report.Tax;
using Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20200220;
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1
{
    /// <summary>
    /// Alle Methoden um ViewgenReports aufzurufen
    /// </summary>
    public static partial class AOLOViewgen
    {
        /// <summary>
        /// Builds wage statements for the current client and global calendar year. It stops with an
        /// info box when no employee has wage data and asks before continuing when unchecked
        /// payslips exist. It then builds and serializes the declaration request and hands the XML
        /// to LohnausweiseMitSignatur, not to Lohnausweise(string). Exceptions reaching this catch
        /// are only logged; no dialog is shown.
        /// </summary>
        public static void Lohnausweise()
        {
            try
            {
                // The context lives only for the existence check; the using block disposes it
                // before the confirmation dialog and the XML build run.
                using (AOMandantLohnContextCore ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);

                    // Prüfen ob es Mitarbeiter gibt von welchen Lohndaten vorhanden sind
                    if (AMADBLOLohndatenMitarbeiter.CheckExistLohndaten(ctx, AALGlobal.GLLOKalenderJahr) <= 0)
                    {
                        // The cursor is reset before the dialog so the user is not shown a wait
                        // cursor while the box waits for input.
                        AALGlobal.SetMouseCursorToNull();
                        WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        // A count of zero or below counts as no data; returning here also leaves
                        // the using block and disposes the context.
                        return;
                    }
                }

                // Prüfung ob noch Lohnabrechnungen zum kontrollieren freigegeben werden müssen
                AALStrukError showStatus = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();

                // Starts as Yes so that, when no unchecked payslips are reported, processing
                // continues without asking the user.
                MessageBoxResult messageBoxResult = MessageBoxResult.Yes;
                if (showStatus.Error == true)
                {
                    // Curser in Normal zurücksetzen
                    AALGlobal.SetMouseCursorToNull();

                    // The default button is No, so the report is only built when the user
                    // explicitly chooses Yes.
                    messageBoxResult = WinUIMessageBox.Show(Application.Current.MainWindow, showStatus.Message, Resources.Resources.AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                }

                // Mit Lohnausweis-Erstellung weiterfahren?
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    // Curser zu WAIT wechseln
                    if (Mouse.OverrideCursor == null)
                        AALGlobal.SetMouseCursorToWait();

                    // Evaluation run, neither test nor replacement declaration, with only the
                    // calendar year set (no period, monitoring or institution lists). The nested
                    // initializer `ViewgenAuswertungen = { Lohnausweis = true }` sets the flag on
                    // the instance the constructor already created; it does not create a new one,
                    // so a null property would throw here. The employee list holds those with wage
                    // data in the year.
                    AALStrukCreateBrirelioXML strukParameter = new AALStrukCreateBrirelioXML()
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
                        ViewgenAuswertungen = { Lohnausweis = true },
                        ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
                    };

                    // Die Brirelio-XML für den konfigurierten Zeitraum aufbereiten
                    AALTestGetSalaryDeclarationRequest response = CreateXML_Version_5(strukParameter);

                    // XML erstellen
                    if (response.Verarbeitung.Abbruch == false &&
                        response.SalaryDeclarationRequest != null)
                    {
                        // A cancelled build (Abbruch) or a null request skips the report without
                        // any message. Otherwise the request is serialized to a string because the
                        // rendering path reloads it through XmlDocument.
                        string tempXML = response.SalaryDeclarationRequest.Serialize();

                        // As above, ParameterViewgenLohnausweis is filled through a nested
                        // initializer on its existing instance. An empty CantonOnly makes
                        // LohnausweiseMitSignatur skip the canton filter, and ADDRESSFRAME_NEW
                        // becomes the report's address alignment.
                        LohnausweiseMitSignatur(new AALStrukAufrufViewgenLohnausweis()
                        {
                            XML = tempXML,
                            ParameterViewgenLohnausweis = { AlignmentOfAddress = Brirelio.Elm.Viewgen.Shared.Alignment.ADDRESSFRAME_NEW, CantonOnly = string.Empty }
                        });
                    }
                }
            }
            catch (Exception e)
            {
                // GetBaseException writes the innermost exception to the log, so the underlying
                // cause is recorded rather than a wrapper.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true, string.Empty);
            }
        }

        /// <summary>
        /// Renders an already serialized declaration XML as a tax accounting report PDF. This path
        /// does not call the certificate check, and it does not set an address alignment or canton
        /// filter, unlike LohnausweiseMitSignatur. Null or empty input returns without any message.
        /// </summary>
        public static void Lohnausweise(string pXML)
        {
            try
            {
                // XML vorhanden?
                if (string.IsNullOrEmpty(pXML))
                    return;

                // In MemoryStream umwandeln
                XmlDocument doc = new XmlDocument();
                // ViewgenDocument reads from a StreamReader, so the XML is loaded into an
                // XmlDocument and saved into a MemoryStream. Malformed XML makes LoadXml throw,
                // which ends in the error dialog below.
                MemoryStream memStreamXML = new MemoryStream();
                // Set before LoadXml so whitespace text nodes are kept when the document is saved
                // to the stream.
                doc.PreserveWhitespace = true;
                doc.LoadXml(pXML);
                doc.Save(memStreamXML);
                // Save leaves the position at the end of the stream; without this rewind the
                // reader would see no content.
                memStreamXML.Seek(0, System.IO.SeekOrigin.Begin);

                ViewgenDocument viewgenDocument = new ViewgenDocument(new StreamReader(memStreamXML), string.Empty);

                TaxAccountingReport taxAccountingReport = new TaxAccountingReport();
                TaxReportInfo taxReportInfo = new TaxReportInfo();
                taxReportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
                // With Viewer false and no output file name, the PDF is taken from the
                // GenerateAsPdf result and shown through AORETool.ShowPDFViewer.
                taxReportInfo.Viewer = false;
                taxReportInfo.OutputFilename = null;
                // GenerateAsPdf is called through the AbstractReport base type, combining the
                // parsed document with the language and output settings.
                AORETool.ShowPDFViewer((taxAccountingReport as AbstractReport).GenerateAsPdf(viewgenDocument, taxReportInfo));
            }
            catch (Exception e)
            {
                // The cursor is reset first, since the caller may have switched it to wait before
                // rendering.
                AALGlobal.SetMouseCursorToNull();
                // An empty PDF is recognised only by this exact exception message. It is reported
                // as "no data found" and is not logged; any other failure is logged and its
                // message shown in an error box.
                if (e.Message == @"Produced PDF is probably empty!")
                {
                    WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true, string.Empty);
                    WinUIMessageBox.Show(Application.Current.MainWindow, e.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Renders wage statements from a declaration XML, using the address alignment and optional
        /// canton from the parameter struct. The body runs only when AOUTools.CheckELMZertifikate()
        /// returns false. When the check returns true, when the XML is empty or when no transmitter
        /// configuration exists, the method returns without a message.
        /// </summary>
        public static void LohnausweiseMitSignatur(AALStrukAufrufViewgenLohnausweis pStrukAufrufViewgenLohnausweis)
        {
            // Created before the try and filled only on the rendering path, after the transmitter
            // settings have been prepared.
            XmlDocument doc = new XmlDocument();
            MemoryStream memStreamXML = new MemoryStream();

            try
            {
                if (AOUTools.CheckELMZertifikate() == false)
                {
                    // Cursor muss in Wait gesetzt sein
                    AALGlobal.SetMouseCursorToWait();

                    // Brirelio-XML in Memorystream kopieren
                    if (!string.IsNullOrEmpty(pStrukAufrufViewgenLohnausweis.XML))
                    {
                        // A second, separate copy of the XML goes into its own stream for the
                        // transmitter settings. This way its stream position is independent of the
                        // stream used for rendering.
                        XmlDocument docNurOpp = new XmlDocument();
                        MemoryStream memStreamXMLNurOpp = new MemoryStream();
                        docNurOpp.PreserveWhitespace = true;
                        docNurOpp.LoadXml(pStrukAufrufViewgenLohnausweis.XML);
                        docNurOpp.Save(memStreamXMLNurOpp);

                        // Transmitterkonfiguration aus den Programmeinstellungen lesen
                        AOTransStrukELMEinstellungen strukELMEinstellungen = AOUTools.GetTransmitterKonfiguration();

                        // Without a transmitter configuration nothing is rendered and no message
                        // is shown.
                        if (strukELMEinstellungen != null)
                        {
                            // The settings are marked as an evaluation procedure, matching the
                            // MeldungsArt used when the XML was built. The stream is rewound
                            // before it is assigned, so reading XMLStream starts at the beginning.
                            strukELMEinstellungen.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Auswertung;
                            memStreamXMLNurOpp.Seek(0, System.IO.SeekOrigin.Begin);
                            strukELMEinstellungen.XMLStream = memStreamXMLNurOpp;


                            // Alle RequestFelder vor neuer Transaktion zurücksetzen
                            AALGlobal.GLRequest = string.Empty;
                            // All four global request and response strings are cleared together,
                            // so values from an earlier transmission do not remain visible during
                            // this run.
                            AALGlobal.GLResponse = string.Empty;
                            AALGlobal.GLRequestXMLNurSign = string.Empty;
                            AALGlobal.GLRequestXMLVerschluesselt = string.Empty;



                            // Same load, save and rewind sequence as in Lohnausweise(string), on
                            // the stream reserved for the report.
                            doc.PreserveWhitespace = true;
                            doc.LoadXml(pStrukAufrufViewgenLohnausweis.XML);
                            doc.Save(memStreamXML);
                            memStreamXML.Seek(0, System.IO.SeekOrigin.Begin);

                            ViewgenDocument viewgenDocument = new ViewgenDocument(new StreamReader(memStreamXML), string.Empty);

                            TaxAccountingReport taxAccountingReport = new TaxAccountingReport();
                            TaxReportInfo taxReportInfo = new TaxReportInfo();
                            taxReportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
                            taxReportInfo.Viewer = false;
                            taxReportInfo.OutputFilename = null;
                            // The alignment comes from the caller; Lohnausweise() passes
                            // ADDRESSFRAME_NEW.
                            taxReportInfo.Alignment = pStrukAufrufViewgenLohnausweis.ParameterViewgenLohnausweis.AlignmentOfAddress;

                    // The canton filter is only set for a non-empty value; otherwise TaxReportInfo
                    // keeps its default for CantonOnly.
                    if (string.IsNullOrEmpty(pStrukAufrufViewgenLohnausweis.ParameterViewgenLohnausweis.CantonOnly) == false)
                        taxReportInfo.CantonOnly = pStrukAufrufViewgenLohnausweis.ParameterViewgenLohnausweis.CantonOnly;

                            // Renders the PDF and opens it; an empty result surfaces as the
                            // exception handled below.
                            AORETool.ShowPDFViewer((taxAccountingReport as AbstractReport).GenerateAsPdf(viewgenDocument, taxReportInfo));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Same handling as in Lohnausweise(string): the empty-PDF message becomes "no data
                // found", and everything else is logged and shown as an error.
                AALGlobal.SetMouseCursorToNull();
                if (e.Message == @"Produced PDF is probably empty!")
                {
                    WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true, string.Empty);
                    WinUIMessageBox.Show(Application.Current.MainWindow, e.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Builds the AHV wage certificate for the global calendar year. It first requires
        /// insurances of type AHV_IV_EO_ALV plus wage data, otherwise it shows "no data found". It
        /// then follows the same confirmation and build steps as Lohnausweise() and renders through
        /// AVHLohnbescheinigung(string).
        /// </summary>
        public static void AVHLohnbescheinigung()
        {
            try
            {
                // Prüfung ob Versicherungen (mit der Versicherungsart der Lohnbescheinigung) vorhanden sind und es für das Jahr auch Lohndaten gibt
                if (GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_IV_EO_ALV) == false)
                {
                    // Curser in Normal zurücksetzen
                    AALGlobal.SetMouseCursorToNull();

                    // The check combines insurance type and wage data, so either one missing leads
                    // to this same info box.
                    WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Prüfung ob noch Lohnabrechnungen zum kontrollieren freigegeben werden müssen
                AALStrukError showStatus = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();

                MessageBoxResult messageBoxResult = MessageBoxResult.Yes;
                if (showStatus.Error == true)
                {
                    // Curser in Normal zurücksetzen
                    AALGlobal.SetMouseCursorToNull();

                    messageBoxResult = WinUIMessageBox.Show(Application.Current.MainWindow, showStatus.Message, Resources.Resources.AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                }

                // Mit Lohnausweis-Erstellung weiterfahren?
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    // Curser zu WAIT wechseln
                    if (Mouse.OverrideCursor == null)
                        AALGlobal.SetMouseCursorToWait();

                    // Same evaluation parameters as for wage statements; only the
                    // AHVLohnbescheinigung flag differs, which selects the certificate content in
                    // the built request.
                    AALStrukCreateBrirelioXML strukParameter = new AALStrukCreateBrirelioXML()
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
                        ViewgenAuswertungen = { AHVLohnbescheinigung = true },
                        ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
                    };

                    // Die Brirelio-XML für den konfigurierten Zeitraum aufbereiten
                    AALTestGetSalaryDeclarationRequest response = CreateXML_Version_5(strukParameter);

                    // XML erstellen
                    if (response.Verarbeitung.Abbruch == false &&
                        response.SalaryDeclarationRequest != null)
                    {
                        string tempXML = response.SalaryDeclarationRequest.Serialize();

                        // The string overload catches its own exceptions, so the catch below only
                        // sees failures from the checks and the XML build.
                        AVHLohnbescheinigung(tempXML);
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true, string.Empty);
            }
        }

        /// <summary>
        /// Renders a declaration XML with the AHV report class, using a plain ReportInfo with
        /// language and output settings and no alignment or canton. Null or empty input returns
        /// silently.
        /// </summary>
        public static void AVHLohnbescheinigung(string pXML)
        {
            try
            {
                // XML vorhanden?
                if (string.IsNullOrEmpty(pXML))
                    return;

                // In MemoryStream umwandeln
                XmlDocument doc = new XmlDocument();
                MemoryStream memStreamXML = new MemoryStream();
                doc.PreserveWhitespace = true;
                doc.LoadXml(pXML);
                doc.Save(memStreamXML);
                // Rewinds after Save so the StreamReader reads the XML from the start.
                memStreamXML.Seek(0, SeekOrigin.Begin);

                ViewgenDocument viewgenDocument = new ViewgenDocument(new StreamReader(memStreamXML), string.Empty);

                // The sd20200220 report class has to match the schema of the request built by
                // CreateXML_Version_5.
                Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20200220.AhvReport viewgenReport = new Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20200220.AhvReport();
                ReportInfo viewgenReportInfo = new ReportInfo();
                viewgenReportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
                viewgenReportInfo.Viewer = false;
                viewgenReportInfo.OutputFilename = null;
                AORETool.ShowPDFViewer((viewgenReport as AbstractReport).GenerateAsPdf(viewgenDocument, viewgenReportInfo));
            }
            catch (Exception e)
            {
                AALGlobal.SetMouseCursorToNull();
                // Same empty-PDF handling as the other rendering methods: info box without a log
                // entry for no data, error box plus log for anything else.
                if (e.Message == @"Produced PDF is probably empty!")
                {
                    WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true, string.Empty);
                    WinUIMessageBox.Show(Application.Current.MainWindow, e.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Builds the AHV report of free persons and wage sums. It uses the same AHV_IV_EO_ALV
        /// insurance check and confirmation flow as AVHLohnbescheinigung(). It sets the
        /// AHVFreiePersonen flag and renders through AVHFreiePersonenUndLohnsummen(string).
        /// </summary>
        public static void AVHFreiePersonenUndLohnsummen()
        {
            try
            {
                // Prüfung ob Versicherungen (mit der Versicherungsart der Lohnbescheinigung) vorhanden sind und es für das Jahr auch Lohndaten gibt
                if (GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_IV_EO_ALV) == false)
                {
                    // Curser in Normal zurücksetzen
                    AALGlobal.SetMouseCursorToNull();

                    WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Prüfung ob noch Lohnabrechnungen zum kontrollieren freigegeben werden müssen
                AALStrukError showStatus = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();

                MessageBoxResult messageBoxResult = MessageBoxResult.Yes;
                if (showStatus.Error == true)
                {
                    // Curser in Normal zurücksetzen
                    AALGlobal.SetMouseCursorToNull();

                    messageBoxResult = WinUIMessageBox.Show(Application.Current.MainWindow, showStatus.Message, Resources.Resources.AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                }

                // Mit Lohnausweis-Erstellung weiterfahren?
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    // Curser zu WAIT wechseln
                    if (Mouse.OverrideCursor == null)
                        AALGlobal.SetMouseCursorToWait();

                    // Identical to the AHV certificate parameters apart from the AHVFreiePersonen
                    // flag.
                    AALStrukCreateBrirelioXML strukParameter = new AALStrukCreateBrirelioXML()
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
                        ViewgenAuswertungen = { AHVFreiePersonen = true },
                        ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
                    };

                    // Die Brirelio-XML für den konfigurierten Zeitraum aufbereiten
                    AALTestGetSalaryDeclarationRequest response = CreateXML_Version_5(strukParameter);

                    // XML erstellen
                    if (response.Verarbeitung.Abbruch == false &&
                        response.SalaryDeclarationRequest != null)
                    {
                        string tempXML = response.SalaryDeclarationRequest.Serialize();

                        // Errors during rendering are handled inside the string overload and do
                        // not reach the catch below.
                        AVHFreiePersonenUndLohnsummen(tempXML);
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true, string.Empty);
            }
        }

        /// <summary>
        /// Renders a declaration XML with the AHV free-persons report class and opens the PDF. The
        /// stream handling and the error handling follow AVHLohnbescheinigung(string).
        /// </summary>
        public static void AVHFreiePersonenUndLohnsummen(string pXML)
        {
            try
            {
                // XML vorhanden?
                if (string.IsNullOrEmpty(pXML))
                    return;

                // In MemoryStream umwandeln
                XmlDocument doc = new XmlDocument();
                MemoryStream memStreamXML = new MemoryStream();
                doc.PreserveWhitespace = true;
                doc.LoadXml(pXML);
                doc.Save(memStreamXML);
                memStreamXML.Seek(0, SeekOrigin.Begin);

                ViewgenDocument viewgenDocument = new ViewgenDocument(new StreamReader(memStreamXML), string.Empty);

                // AhvFreeReport is the only difference from AVHLohnbescheinigung(string); the
                // document and report settings are built the same way.
                Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20200220.AhvFreeReport viewgenReport = new Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20200220.AhvFreeReport();
                ReportInfo viewgenReportInfo = new ReportInfo();
                viewgenReportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
                viewgenReportInfo.Viewer = false;
                viewgenReportInfo.OutputFilename = null;
                AORETool.ShowPDFViewer((viewgenReport as AbstractReport).GenerateAsPdf(viewgenDocument, viewgenReportInfo));
            }
            catch (Exception e)
            {
                AALGlobal.SetMouseCursorToNull();
                if (e.Message == @"Produced PDF is probably empty!")
                {
                    WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true, string.Empty);
                    WinUIMessageBox.Show(Application.Current.MainWindow, e.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Builds the UVG annual statement. The existence check uses insurance type UVG instead of
        /// AHV_IV_EO_ALV, so a client with only AHV insurance gets "no data found" here. The rest
        /// follows the same confirmation and build flow and renders through
        /// UVGJahresabrechnung(string).
        /// </summary>
        public static void UVGJahresabrechnung()
        {
            try
            {
                // Prüfung ob Versicherungen (mit der Versicherungsart der Lohnbescheinigung) vorhanden sind und es für das Jahr auch Lohndaten gibt
                if (GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG) == false)
                {
                    // Curser in Normal zurücksetzen
                    AALGlobal.SetMouseCursorToNull();

                    WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Prüfung ob noch Lohnabrechnungen zum kontrollieren freigegeben werden müssen
                AALStrukError showStatus = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();

                MessageBoxResult messageBoxResult = MessageBoxResult.Yes;
                if (showStatus.Error == true)
                {
                    // Curser in Normal zurücksetzen
                    AALGlobal.SetMouseCursorToNull();

                    messageBoxResult = WinUIMessageBox.Show(Application.Current.MainWindow, showStatus.Message, Resources.Resources.AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                }

                // Mit Lohnausweis-Erstellung weiterfahren?
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    // Curser zu WAIT wechseln
                    if (Mouse.OverrideCursor == null)
                        AALGlobal.SetMouseCursorToWait();

                    // Evaluation parameters with only the UVGAbrechnung flag set in
                    // ViewgenAuswertungen.
                    AALStrukCreateBrirelioXML strukParameter = new AALStrukCreateBrirelioXML()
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
                        ViewgenAuswertungen = { UVGAbrechnung = true },
                        ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
                    };

                    // Die Brirelio-XML für den konfigurierten Zeitraum aufbereiten
                    AALTestGetSalaryDeclarationRequest response = CreateXML_Version_5(strukParameter);

                    // XML erstellen
                    if (response.Verarbeitung.Abbruch == false &&
                        response.SalaryDeclarationRequest != null)
                    {
                        string tempXML = response.SalaryDeclarationRequest.Serialize();
                        // A cancelled build or null request skips this call, and the user gets no
                        // message in that case.
                        UVGJahresabrechnung(tempXML);
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true, string.Empty);
            }
        }

        /// <summary>
        /// Renders a declaration XML with the UVG report class and opens the PDF. Null or empty
        /// input returns silently, and failures are handled as in the other rendering methods.
        /// </summary>
        public static void UVGJahresabrechnung(string pXML)
        {
            try
            {
                // XML vorhanden?
                if (string.IsNullOrEmpty(pXML))
                    return;

                // In MemoryStream umwandeln
                XmlDocument doc = new XmlDocument();
                MemoryStream memStreamXML = new MemoryStream();
                doc.PreserveWhitespace = true;
                doc.LoadXml(pXML);
                doc.Save(memStreamXML);
                memStreamXML.Seek(0, SeekOrigin.Begin);

                ViewgenDocument viewgenDocument = new ViewgenDocument(new StreamReader(memStreamXML), string.Empty);

                // The UVG report of the same sd20200220 schema family as the AHV reports.
                Brirelio.Elm.Viewgen.Plugin.Report.Uvg.sd20200220.UvgReport viewgenReport = new Brirelio.Elm.Viewgen.Plugin.Report.Uvg.sd20200220.UvgReport();
                ReportInfo viewgenReportInfo = new ReportInfo();
                viewgenReportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
                viewgenReportInfo.Viewer = false;
                viewgenReportInfo.OutputFilename = null;
                AORETool.ShowPDFViewer((viewgenReport as AbstractReport).GenerateAsPdf(viewgenDocument, viewgenReportInfo));
            }
            catch (Exception e)
            {
                AALGlobal.SetMouseCursorToNull();
                // An empty PDF, for example when the request holds no UVG data, is shown as "no
                // data found" instead of an error.
                if (e.Message == @"Produced PDF is probably empty!")
                {
                    WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), true, string.Empty);
                    WinUIMessageBox.Show(Application.Current.MainWindow, e.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
