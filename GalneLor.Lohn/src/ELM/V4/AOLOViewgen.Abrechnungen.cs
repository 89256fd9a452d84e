/*
 * Builds annual evaluation reports as PDFs for the UVG, UVGZ, KTG, FAK and FAK detail insurance
 * types, plus a QST result report, and hands each PDF to Report.AORETool.ShowPDFViewer. Most
 * report kinds come in pairs: a parameterless method gates on the current calendar year's data,
 * may ask the user to continue, builds an evaluation request through CreateXML_Version_4 and
 * passes the serialized request to a string overload. The overload parses that XML, copies it into
 * a rewound memory stream, wraps it as a ViewgenDocument and renders the matching report in the
 * language from GetViewgenSprache. The calendar year, the current client ID and the mouse cursor
 * come from AALGlobal; the cursor may be set to wait before the request is built and is reset
 * before each dialog. Errors are logged, and a rendering error whose message says the PDF is empty
 * becomes a no-data notice instead.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using DevExpress.Xpf.WindowsUI;
using Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20130514;
using Brirelio.Elm.Viewgen.Plugin.Report.Ktg.sd20130514;
using Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20130514;
using Brirelio.Elm.Viewgen.Plugin.Report.Uvg.sd20130514;
using Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.sd20130514;
using Brirelio.Elm.Viewgen.Shared;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Xml;

namespace GalneLor.Lohn.ELM.V4
{
    public static partial class AOLOViewgen
    {
        /// <summary>
        /// Entry point for the UVG annual report that works from the stored data rather than from
        /// XML supplied by the caller; it ends in the string overload below, which does the
        /// rendering.
        /// </summary>
        public static void UVGJahresabrechnung()
        {
            try
            {
                // The gate uses the global calendar year and the UVG insurance type; when it
                // returns false, nothing is built and the user gets the no-data notice from the
                // else branch.
                if(GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG))
                {
                    // The returned AALStrukError carries a flag and a message, and only that
                    // message is shown to the user; the check does not stop the report by itself.
                    AALStrukError error = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();
                    // Starting at Yes means that without an error the report proceeds without any
                    // prompt; only an error can turn this into No.
                    MessageBoxResult msgResult = MessageBoxResult.Yes;
                    if(error.Error == true)
                        {
                            // The cursor is reset before the modal dialog, so the prompt does not
                            // appear under a busy cursor set earlier.
                            AALGlobal.SetMouseCursorToNull();
                            // Yes/No warning that defaults to No, so dismissing it with the
                            // default button cancels the report; the user's answer replaces the
                            // initial Yes.
                            msgResult = WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, error.Message, Resources.Resources.AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                        }
                    // Both paths end here: no error leaves Yes, and with an error the user's
                    // choice decides; on No the method returns without building anything.
                    if(msgResult == MessageBoxResult.Yes)
                        {
                            // The wait cursor is set only when no override is active, so an
                            // override already in place, such as one set by a caller, is kept as
                            // it is.
                            if(Mouse.OverrideCursor == null)
                                {
                                    AALGlobal.SetMouseCursorToWait();
                                }
                            // Evaluation request for the whole year and the current client: no
                            // period, no monitoring ID, not a test or replacement message, and the
                            // employee list comes from GetMitarbeiterMitLohndaten for the year.
                            // The nested initializer for ViewgenAuswertungen only sets
                            // UVGAbrechnung on the instance the object already holds, so that
                            // property must not be null at this point or a NullReferenceException
                            // is thrown.
                            AALTestGetSalaryDeclarationRequest requestViewgen = CreateXML_Version_4(new AALStrukCreateBrirelioXML() {   MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                                                                                                                                         Kalenderjahr = AALGlobal.GLLOKalenderJahr,
                                                                                                                                         PeriodeID = null,
                                                                                                                                         MandantID = AALGlobal.GLAktuelleMandantenID,
                                                                                                                                         MonitoringID = null, 
                                                                                                                                         UebertragungsDatum = DateTime.Now,
                                                                                                                                         TestMeldung = false,
                                                                                                                                         ErsatzMeldung = false,
                                                                                                                                         ErsatzUrsprungDeclareID = String.Empty,
                                                                                                                                         EndbenutzerBenachrichtigung = null,
                                                                                                                                         ListInstitution = null,
                                                                                                                                         ListELMAHV = null, 
                                                                                                                                         ViewgenAuswertungen = { UVGAbrechnung = true},
                                                                                                                                         ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
                                                                                                                                       });
                            // An aborted build or a missing request ends the method without any
                            // message, and the wait cursor stays as it is.
                            if(requestViewgen.Verarbeitung.Abbruch == false && requestViewgen.SalaryDeclarationRequest != null)
                                {
                                    // The request is turned into an XML string here and rendered
                                    // by the overload, which catches its own errors, so rendering
                                    // failures do not reach this method's catch.
                                    UVGJahresabrechnung(requestViewgen.SalaryDeclarationRequest.Serialize());
                                }
                        }
                    }
                else
                    {
                        // Reset before the info box, for the same reason as the prompt above.
                        AALGlobal.SetMouseCursorToNull();
                        WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            catch (Exception ex)
                {
                    // Failures from the gate, the check or request building are only logged, using
                    // the innermost exception's full text; no dialog is shown here.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                }
        }

        /// <summary>
        /// Renders the UVG report from serialized request XML; a null or empty string does nothing
        /// at all, with no message and no cursor change.
        /// </summary>
        public static void UVGJahresabrechnung(string pXML)
        {
            try
            {
                // An empty input is skipped here, so LoadXml is never called with an empty string,
                // which would throw.
                if (!String.IsNullOrEmpty(pXML))
                    {
                        // LoadXml throws an XmlException for malformed text; it lands in the catch
                        // below and is shown as an error dialog.
                        XmlDocument xDoc = new XmlDocument();
                        MemoryStream memoryStream = new MemoryStream();
                        // Whitespace is kept while parsing, so text nodes come through the round
                        // trip as serialized.
                        xDoc.PreserveWhitespace = true;
                        xDoc.LoadXml(pXML);
                        // Saving writes the parsed document as bytes into the memory stream, which
                        // the StreamReader below reads back.
                        xDoc.Save(memoryStream);
                        // After Save the stream position is at its end; without rewinding to 0 the
                        // reader would see no content and the document would be empty.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        // The ViewgenDocument reads the XML through the StreamReader; its second
                        // argument is passed as an empty string.
                        ViewgenDocument document = new ViewgenDocument(new StreamReader(memoryStream), "");
                                              
                        UvgReport report = new UvgReport();
                        // Report settings: the language comes from the shared Viewgen helper,
                        // Viewer is off and no output file name is given, so the generated PDF is
                        // passed straight on to the viewer call.
                        ReportInfo reportInfo = new ReportInfo();
                        reportInfo.Language = Viewgen.Shared.AOLOViewgenShared.GetViewgenSprache();
                        reportInfo.Viewer = false;
                        reportInfo.OutputFilename = null;
                        // GenerateAsPdf produces the PDF and ShowPDFViewer displays it; an empty
                        // report surfaces here as an exception, not as a return value.
                        Report.AORETool.ShowPDFViewer(report.GenerateAsPdf(document, reportInfo));

                    }
            }
            catch (Exception ex)
                {
                    // The cursor is reset on every failure path before any dialog opens.
                    AALGlobal.SetMouseCursorToNull();
                    // Exact, case-sensitive comparison of the message text: a rendering error
                    // reading "Produced PDF is probably empty!" gives the no-data info box and
                    // writes no log entry, while any other wording, even a slight variation, falls
                    // into the error branch.
                    if(ex.Message == "Produced PDF is probably empty!")
                        {
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {                           
                            // The log gets the innermost exception with its stack trace, while the
                            // dialog shows the outer exception's message; for a wrapped error the
                            // two can differ.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, ex.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                }
        }

        /// <summary>
        /// Entry point for the UVGZ report; same flow as the UVG method above, but the gate uses
        /// the UVGZ insurance type and the request also sets ListELMQST to null.
        /// </summary>
        public static void UVGZAbrechnung()
        {
            try
            {
                // When the check fails for the current year and UVGZ, the else branch shows the
                // no-data notice and nothing is built.
                if(GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ))
                {
                    // The error's message becomes the warning text; the report continues only if
                    // there is no error or the user answers Yes.
                    AALStrukError error = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();
                    MessageBoxResult msgResult = MessageBoxResult.Yes;
                    if(error.Error == true)
                        {
                            AALGlobal.SetMouseCursorToNull();
                            msgResult = WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, error.Message, Resources.Resources.AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                        }
                    // Default No in the prompt means the report is built only after an explicit
                    // Yes.
                    if(msgResult == MessageBoxResult.Yes)
                        {
                            // Leaves any existing cursor override untouched and only switches to
                            // the wait cursor when none is set.
                            if(Mouse.OverrideCursor == null)
                                {
                                    AALGlobal.SetMouseCursorToWait();
                                }
                            // Only UVGZAbrechnung is switched on in the existing
                            // ViewgenAuswertungen instance; the rest of the request mirrors the
                            // UVG one for the whole calendar year and current client.
                            AALTestGetSalaryDeclarationRequest requestViewgen = CreateXML_Version_4(new AALStrukCreateBrirelioXML() {   MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                                                                                                                                         Kalenderjahr = AALGlobal.GLLOKalenderJahr,
                                                                                                                                         PeriodeID = null,
                                                                                                                                         MandantID = AALGlobal.GLAktuelleMandantenID,
                                                                                                                                         MonitoringID = null, 
                                                                                                                                         UebertragungsDatum = DateTime.Now,
                                                                                                                                         TestMeldung = false,
                                                                                                                                         ErsatzMeldung = false,
                                                                                                                                         ErsatzUrsprungDeclareID = String.Empty,
                                                                                                                                         EndbenutzerBenachrichtigung = null,
                                                                                                                                         ListInstitution = null,
                                                                                                                                         ListELMAHV = null,
                                                                                                                                         ListELMQST = null,
                                                                                                                                         ViewgenAuswertungen = { UVGZAbrechnung = true},
                                                                                                                                         ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
                                                                                                                                       });
                            // With Abbruch set or no request object, the method ends quietly
                            // without rendering or a message.
                            if(requestViewgen.Verarbeitung.Abbruch == false && requestViewgen.SalaryDeclarationRequest != null)
                                {
                                    // The serialized XML goes to the overload, which handles
                                    // empty-PDF and other rendering errors itself.
                                    UVGZAbrechnung(requestViewgen.SalaryDeclarationRequest.Serialize());
                                }
                        }
                    }
                else
                    {
                        // The cursor is reset before the information dialog.
                        AALGlobal.SetMouseCursorToNull();
                        WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            catch (Exception ex)
                {
                    // Only logged; exceptions from the check, the prompt or request building end
                    // the method here without a dialog.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                }
        }

        /// <summary>
        /// Renders the UVGZ report from request XML with the same parse, rewind and render steps as
        /// the UVG overload; null or empty input does nothing.
        /// </summary>
        public static void UVGZAbrechnung(string pXML)
        {
            try
            {
                // Guards LoadXml from an empty string, which would otherwise raise an
                // XmlException.
                if (!String.IsNullOrEmpty(pXML))
                    {
                        XmlDocument xDoc = new XmlDocument();
                        MemoryStream memoryStream = new MemoryStream();
                        // Whitespace is kept when parsing so the round trip does not drop text
                        // nodes.
                        xDoc.PreserveWhitespace = true;
                        xDoc.LoadXml(pXML);
                        xDoc.Save(memoryStream);
                        // Rewind after Save; otherwise the reader starts at the end of the written
                        // bytes and reads nothing.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        ViewgenDocument document = new ViewgenDocument(new StreamReader(memoryStream), "");
                                              
                        // UvgzReport is the only part that differs from the other renderers; the
                        // settings below are the same for every report.
                        UvgzReport report = new UvgzReport();
                        ReportInfo reportInfo = new ReportInfo();
                        reportInfo.Language = Viewgen.Shared.AOLOViewgenShared.GetViewgenSprache();
                        reportInfo.Viewer = false;
                        reportInfo.OutputFilename = null;
                        // An empty result throws out of GenerateAsPdf, so the viewer is reached
                        // only when a PDF was produced.
                        Report.AORETool.ShowPDFViewer(report.GenerateAsPdf(document, reportInfo));

                    }
            }
            catch (Exception ex)
                {
                    AALGlobal.SetMouseCursorToNull();
                    // Only this exact text maps to the no-data notice; other exceptions are logged
                    // and shown as errors.
                    if(ex.Message == "Produced PDF is probably empty!")
                        {
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {                           
                            // Logs the innermost exception in full before showing the outer
                            // message to the user.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, ex.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                }
        }

        /// <summary>
        /// Renders the QST result report from XML supplied by the caller; unlike the other report
        /// kinds there is no data check, prompt or request building here, so the caller provides
        /// the finished XML.
        /// </summary>
        public static void QSTResult(string pXML)
        {
            try
            {
                // A null or empty string ends the method silently.
                if (!String.IsNullOrEmpty(pXML))
                    {
                        XmlDocument xDoc = new XmlDocument();
                        MemoryStream memoryStream = new MemoryStream();
                        xDoc.PreserveWhitespace = true;
                        // Malformed XML throws here and is reported through the catch as an error
                        // dialog with the parser's message.
                        xDoc.LoadXml(pXML);
                        xDoc.Save(memoryStream);
                        // Rewinds the memory stream so the StreamReader reads the saved XML from
                        // its first byte.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        ViewgenDocument document = new ViewgenDocument(new StreamReader(memoryStream), "");
                                              
                        // QstResultReport renders from the same ViewgenDocument input as the other
                        // reports.
                        QstResultReport report = new QstResultReport();
                        ReportInfo reportInfo = new ReportInfo();
                        reportInfo.Language = Viewgen.Shared.AOLOViewgenShared.GetViewgenSprache();
                        reportInfo.Viewer = false;
                        reportInfo.OutputFilename = null;
                        // GenerateAsPdf output goes directly to the PDF viewer; no file name is
                        // set, so nothing is written to a named output file here.
                        Report.AORETool.ShowPDFViewer(report.GenerateAsPdf(document, reportInfo));

                    }
            }
            catch (Exception ex)
                {
                    AALGlobal.SetMouseCursorToNull();
                    // An empty report becomes an information notice, so the user is not shown an
                    // error for a year without matching data.
                    if(ex.Message == "Produced PDF is probably empty!")
                        {
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {                           
                            // Other failures are logged with the base exception's full text and
                            // shown with the outer message.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, ex.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                }
        }

        /// <summary>
        /// Entry point for the KTG report: the gate uses the KTG insurance type and the request
        /// switches on KTGAbrechnung; otherwise the flow matches the UVG method.
        /// </summary>
        public static void KTGAbrechnung()
        {
            try
            {
                // A false result for the current year and KTG leads to the no-data notice in the
                // else branch.
                if(GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG))
                {
                    // Only a set Error flag triggers the Yes/No warning below.
                    AALStrukError error = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();
                    MessageBoxResult msgResult = MessageBoxResult.Yes;
                    if(error.Error == true)
                        {
                            AALGlobal.SetMouseCursorToNull();
                            // The prompt defaults to No, so the report continues only when the
                            // user confirms.
                            msgResult = WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, error.Message, Resources.Resources.AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                        }
                    // On No the method ends without building a request or changing the cursor
                    // again.
                    if(msgResult == MessageBoxResult.Yes)
                        {
                            // The wait cursor is applied only when no other override is active.
                            if(Mouse.OverrideCursor == null)
                                {
                                    AALGlobal.SetMouseCursorToWait();
                                }
                            // Whole-year evaluation request for the current client with only
                            // KTGAbrechnung set inside the existing ViewgenAuswertungen instance.
                            AALTestGetSalaryDeclarationRequest requestViewgen = CreateXML_Version_4(new AALStrukCreateBrirelioXML() {   MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                                                                                                                                         Kalenderjahr = AALGlobal.GLLOKalenderJahr,
                                                                                                                                         PeriodeID = null,
                                                                                                                                         MandantID = AALGlobal.GLAktuelleMandantenID,
                                                                                                                                         MonitoringID = null, 
                                                                                                                                         UebertragungsDatum = DateTime.Now,
                                                                                                                                         TestMeldung = false,
                                                                                                                                         ErsatzMeldung = false,
                                                                                                                                         ErsatzUrsprungDeclareID = String.Empty,
                                                                                                                                         EndbenutzerBenachrichtigung = null,
                                                                                                                                         ListInstitution = null,
                                                                                                                                         ListELMAHV = null,
                                                                                                                                         ListELMQST = null,
                                                                                                                                         ViewgenAuswertungen = { KTGAbrechnung = true},
                                                                                                                                         ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
                                                                                                                                       });
                            // Both conditions must hold; an aborted build produces no report and
                            // no message.
                            if(requestViewgen.Verarbeitung.Abbruch == false && requestViewgen.SalaryDeclarationRequest != null)
                                {
                                    // Rendering and its error handling happen in the string
                                    // overload.
                                    KTGAbrechnung(requestViewgen.SalaryDeclarationRequest.Serialize());
                                }
                        }
                    }
                else
                    {
                        AALGlobal.SetMouseCursorToNull();
                        // Information dialog for the case where the gate found no usable data.
                        WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            catch (Exception ex)
                {
                    // Logs the innermost exception only; no dialog and no cursor reset on this
                    // path.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                }
        }

        /// <summary>
        /// Renders the KTG report from request XML; null or empty input does nothing.
        /// </summary>
        public static void KTGAbrechnung(string pXML)
        {
            try
            {
                // Skips LoadXml for empty input, which would throw.
                if (!String.IsNullOrEmpty(pXML))
                    {
                        XmlDocument xDoc = new XmlDocument();
                        MemoryStream memoryStream = new MemoryStream();
                        // Parsing keeps whitespace, as in the other overloads.
                        xDoc.PreserveWhitespace = true;
                        xDoc.LoadXml(pXML);
                        xDoc.Save(memoryStream);
                        // Without this rewind the StreamReader would start at the end of the saved
                        // XML and read nothing.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        ViewgenDocument document = new ViewgenDocument(new StreamReader(memoryStream), "");
                                              
                        // KtgReport is the report type used for this overload.
                        KtgReport report = new KtgReport();
                        ReportInfo reportInfo = new ReportInfo();
                        reportInfo.Language = Viewgen.Shared.AOLOViewgenShared.GetViewgenSprache();
                        reportInfo.Viewer = false;
                        reportInfo.OutputFilename = null;
                        // Generation throws on an empty result, so the viewer only receives a
                        // produced PDF.
                        Report.AORETool.ShowPDFViewer(report.GenerateAsPdf(document, reportInfo));

                    }
            }
            catch (Exception ex)
                {
                    AALGlobal.SetMouseCursorToNull();
                    // Exact-text match of the empty-PDF message; any other message is treated as
                    // an error.
                    if(ex.Message == "Produced PDF is probably empty!")
                        {
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {                           
                            // The log entry holds the innermost exception and its stack trace.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, ex.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                }
        }

        /// <summary>
        /// FAK report built and rendered in a single method: there is no uncontrolled-payroll
        /// prompt and no wait cursor is set here, and the XML is handed to the renderer without a
        /// string overload in between.
        /// </summary>
        public static void FAKAbrechnung()
        {
            try
            {
                // The gate uses the FAK insurance type for the current calendar year; a false
                // result shows the no-data notice.
                if(GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK))
                {
                    // Whole-year evaluation request for the current client with only FAKAbrechnung
                    // set in the existing ViewgenAuswertungen instance; the employee list comes
                    // from GetMitarbeiterMitLohndaten.
                    AALTestGetSalaryDeclarationRequest requestViewgen = CreateXML_Version_4(new AALStrukCreateBrirelioXML() {   MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                                                                                                                                Kalenderjahr = AALGlobal.GLLOKalenderJahr,
                                                                                                                                PeriodeID = null,
                                                                                                                                MandantID = AALGlobal.GLAktuelleMandantenID,
                                                                                                                                MonitoringID = null, 
                                                                                                                                UebertragungsDatum = DateTime.Now,
                                                                                                                                TestMeldung = false,
                                                                                                                                ErsatzMeldung = false,
                                                                                                                                ErsatzUrsprungDeclareID = String.Empty,
                                                                                                                                EndbenutzerBenachrichtigung = null,
                                                                                                                                ListInstitution = null,
                                                                                                                                ListELMAHV = null,
                                                                                                                                ListELMQST = null,
                                                                                                                                ViewgenAuswertungen = { FAKAbrechnung = true},
                                                                                                                                ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
                                                                                                                              });
                    // Rendering is done inline here, so any exception from GenerateAsPdf,
                    // including an empty report, reaches the outer handler.
                    if(requestViewgen.Verarbeitung.Abbruch == false && requestViewgen.SalaryDeclarationRequest != null)
                        {
                            
                            // PreserveWhitespace is left at its default of false here, so
                            // insignificant whitespace is dropped when the XML is loaded, unlike
                            // the overloads that set it.
                            XmlDocument xDoc = new XmlDocument();
                            MemoryStream memoryStream = new MemoryStream();
                            // The request is serialized only after the abort and null checks have
                            // passed, so SalaryDeclarationRequest is not null at this call.
                            string stringXML = requestViewgen.SalaryDeclarationRequest.Serialize();
                            // No empty-string guard is needed here in the way the overloads have
                            // one; any XmlException from parsing goes to the outer catch and is
                            // shown as an error.
                            xDoc.LoadXml(stringXML);
                            xDoc.Save(memoryStream);
                            // Rewinds the stream so the reader starts at the saved XML's first
                            // byte.
                            memoryStream.Seek(0, SeekOrigin.Begin);
                            ViewgenDocument document = new ViewgenDocument(new StreamReader(memoryStream), "");
                                              
                            // FakReport is rendered with the same language, viewer and output
                            // settings as the other reports.
                            FakReport report = new FakReport();
                            ReportInfo reportInfo = new ReportInfo();
                            reportInfo.Language = Viewgen.Shared.AOLOViewgenShared.GetViewgenSprache();
                            reportInfo.Viewer = false;
                            reportInfo.OutputFilename = null;
                            // An empty result throws here and is turned into the no-data notice by
                            // the catch below.
                            Report.AORETool.ShowPDFViewer(report.GenerateAsPdf(document, reportInfo));

                        }
                    }
                else
                    {
                        // Reset before the no-data dialog, as in the other entry points.
                        AALGlobal.SetMouseCursorToNull();
                        WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            catch (Exception ex)
                {
                    // An empty report becomes a "no data found" notice; other errors are logged
                    // and shown to the user.
                    AALGlobal.SetMouseCursorToNull();
                    if(ex.Message == "Produced PDF is probably empty!")
                        {
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            // The log gets the innermost exception, the dialog the outer message.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, ex.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                }
        }

        /// <summary>
        /// Entry point for the FAK detail report; it uses the FAK gate with the same prompt and
        /// wait-cursor steps as the UVG method and hands the serialized request to its string
        /// overload.
        /// </summary>
        public static void FAKDetailAbrechnung()
        {
            try
            {
                // The FAK insurance type is checked here as well; a false result leads to the
                // no-data notice.
                if(GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK))
                {
                    // The check result decides whether the Yes/No warning below is shown.
                    AALStrukError error = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();
                    MessageBoxResult msgResult = MessageBoxResult.Yes;
                    if(error.Error == true)
                        {
                            AALGlobal.SetMouseCursorToNull();
                            // Default No means the report goes ahead only on an explicit Yes.
                            msgResult = WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, error.Message, Resources.Resources.AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
                        }
                    if(msgResult == MessageBoxResult.Yes)
                        {
                            // Keeps an existing cursor override and sets the wait cursor only when
                            // none is active.
                            if(Mouse.OverrideCursor == null)
                                {
                                    AALGlobal.SetMouseCursorToWait();
                                }
                            // Only FAKDetailAbrechnung is switched on in the existing
                            // ViewgenAuswertungen instance; period, monitoring ID and the
                            // institution lists stay null.
                            AALTestGetSalaryDeclarationRequest requestViewgen = CreateXML_Version_4(new AALStrukCreateBrirelioXML() {   MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                                                                                                                                        Kalenderjahr = AALGlobal.GLLOKalenderJahr,
                                                                                                                                        PeriodeID = null,
                                                                                                                                        MandantID = AALGlobal.GLAktuelleMandantenID,
                                                                                                                                        MonitoringID = null, 
                                                                                                                                        UebertragungsDatum = DateTime.Now,
                                                                                                                                        TestMeldung = false,
                                                                                                                                        ErsatzMeldung = false,
                                                                                                                                        ErsatzUrsprungDeclareID = String.Empty,
                                                                                                                                        EndbenutzerBenachrichtigung = null,
                                                                                                                                        ListInstitution = null,
                                                                                                                                        ListELMAHV = null,
                                                                                                                                        ListELMQST = null,
                                                                                                                                        ViewgenAuswertungen = { FAKDetailAbrechnung = true},
                                                                                                                                        ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
                                                                                                                                      });
                            // An aborted build or a missing request ends the method quietly.
                            if(requestViewgen.Verarbeitung.Abbruch == false && requestViewgen.SalaryDeclarationRequest != null)
                                {
                                    // The overload catches its own rendering errors, so this
                                    // method's empty-PDF branch is only reached if an exception
                                    // with that exact message is raised before this call.
                                    FAKDetailAbrechnung(requestViewgen.SalaryDeclarationRequest.Serialize());
                                }
                        }
                    }
                else
                    {
                        AALGlobal.SetMouseCursorToNull();
                        WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            catch (Exception ex)
                {
                    // Unlike the other parameterless methods, this catch resets the cursor and
                    // shows a dialog besides logging.
                    AALGlobal.SetMouseCursorToNull();
                    if(ex.Message == "Produced PDF is probably empty!")
                        {
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {                           
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, ex.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                }
        }

        /// <summary>
        /// Renders the detailed FAK report from request XML; null or empty input does nothing.
        /// </summary>
        public static void FAKDetailAbrechnung(string pXML)
        {
            try
            {
                // Guards LoadXml against an empty string.
                if (!String.IsNullOrEmpty(pXML))
                    {
                        XmlDocument xDoc = new XmlDocument();
                        MemoryStream memoryStream = new MemoryStream();
                        // Whitespace is kept while parsing, matching the UVG, UVGZ, KTG and QST
                        // overloads.
                        xDoc.PreserveWhitespace = true;
                        xDoc.LoadXml(pXML);
                        xDoc.Save(memoryStream);
                        // Rewinds the stream so the ViewgenDocument reads the XML from the
                        // beginning.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        ViewgenDocument document = new ViewgenDocument(new StreamReader(memoryStream), "");
                                              
                        // FakDetailedReport is the report type used for this overload.
                        FakDetailedReport report = new FakDetailedReport();
                        ReportInfo reportInfo = new ReportInfo();
                        reportInfo.Language = Viewgen.Shared.AOLOViewgenShared.GetViewgenSprache();
                        reportInfo.Viewer = false;
                        reportInfo.OutputFilename = null;
                        // An empty result throws from GenerateAsPdf; otherwise the PDF goes to the
                        // viewer.
                        Report.AORETool.ShowPDFViewer(report.GenerateAsPdf(document, reportInfo));

                    }
            }
            catch (Exception ex)
                {
                    AALGlobal.SetMouseCursorToNull();
                    // Only the exact empty-PDF text turns into the no-data notice.
                    if(ex.Message == "Produced PDF is probably empty!")
                        {
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden, Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {                           
                            // Other failures are logged with the innermost exception and shown
                            // with the outer message.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            WinUIMessageBox.Show(Application.Current.MainWindow as FrameworkElement, ex.Message, Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                }
        }
    }
}
