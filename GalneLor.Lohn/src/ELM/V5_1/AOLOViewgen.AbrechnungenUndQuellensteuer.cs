/*
 * Builds payroll evaluation PDFs for several insurance and tax-at-source reports and shows them in
 * a PDF viewer. Each parameterless entry point checks the current calendar year's data, asks for
 * confirmation when uncontrolled payslips exist, and builds a salary declaration in evaluation
 * mode with one report flag set. It then passes the serialized XML to its string overload. The
 * overload reloads the XML into a ViewgenDocument, renders it with the matching report class and
 * hands the PDF to ShowPDFViewer. The mouse cursor and the main window are shared UI state across
 * all steps.
 */
using System.Diagnostics;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Xml;

using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.WindowsUI;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Lohn.ELM.V5_1;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Utilities;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20200220;
using Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20200220;
using Brirelio.Elm.Viewgen.Plugin.Report.Ktg.sd20200220;
using Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20200220;
using Brirelio.Elm.Viewgen.Plugin.Report.Uvg.sd20200220;
using Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.sd20200220;
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Transmitter.Common;
using GalneLor.Resources.Resources;
using static GalneLor.Global.AALGlobal;
using static GalneLor.Report.AORETool;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1;

public static partial class AOLOViewgen {
	/// <summary>
	/// Entry point for the UVGZ evaluation. It only continues when CheckVersicherungUndLohndaten
	/// reports data for the current calendar year and insurance type 4. Any exception is written to
	/// the log and is not shown to the user.
	/// </summary>
	public static void UVGZAbrechnung() {
		try {
			if (GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(
					 AALGlobal.GLLOKalenderJahr,
					 (AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)4)) {
				// When this check reports an error, its message is shown as a Yes/No warning with
				// No as the default. Only Yes lets the report run. When there is no error, the
				// preset Yes is kept and the report runs without asking.
				AALStrukError lerror = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();
				MessageBoxResult lresultYesNo = MessageBoxResult.Yes;
				if (lerror.Error == true) {
					// The cursor is reset before the dialog so the user is not shown a wait cursor
					// while the box waits for input.
					SetMouseCursorToNull();
					lresultYesNo = WinUIMessageBox.Show(
						Application.Current.MainWindow,
						lerror.Message,
						AOResource.TXT_Warnung,
						MessageBoxButton.YesNo,
						MessageBoxImage.Warning,
						MessageBoxResult.No);
				}
				if (lresultYesNo == MessageBoxResult.Yes) {
					// The wait cursor is set only if no override is active, so a cursor set
					// earlier by the caller is left as it is.
					if (Mouse.OverrideCursor == null) {
						SetMouseCursorToWait();
					}
					// The request is built in evaluation mode, not as a test or substitute
					// message, with no period, institution or AHV/QST lists. Only the
					// UVGZAbrechnung evaluation flag is set, and it covers employees with payroll
					// data for the year.
					AALTestGetSalaryDeclarationRequest lXmlObject =
						 CreateXML_Version_5(new AALStrukCreateBrirelioXML {
							 MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
							 Kalenderjahr = AALGlobal.GLLOKalenderJahr,
							 PeriodeID = null,
							 MandantID = AALGlobal.GLAktuelleMandantenID,
							 MonitoringID = null,
							 TestMeldung = false,
							 ErsatzMeldung = false,
							 ErsatzUrsprungDeclareID = string.Empty,
							 EndbenutzerBenachrichtigung = null,
							 ListInstitution = null,
							 ListELMAHV = null,
							 ListELMQST = null,
							 UebertragungsDatum = DateTime.Now,
							 ViewgenAuswertungen = { UVGZAbrechnung = true },
							 ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
						 });
					// The report is produced only if building the XML was not aborted and a
					// declaration request exists; otherwise the method ends without any message.
					if (lXmlObject.Verarbeitung.Abbruch == false &&
						 lXmlObject.SalaryDeclarationRequest != null) {
						UVGZAbrechnung(lXmlObject.SalaryDeclarationRequest.Serialize());
					}
				}
			}
			else {
				SetMouseCursorToNull();
				WinUIMessageBox.Show(Application.Current.MainWindow,
					AOResource.MSG_Box_Keine_Daten_gefunden,
					AOResource.MSG_Box_Titel_Information,
					MessageBoxButton.OK,
					MessageBoxImage.Information);
			}
		}
		catch (Exception e) {
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
		}
	}

	/// <summary>
	/// Renders a UVGZ PDF from an already serialized salary declaration. A null or empty string
	/// does nothing.
	/// </summary>
	public static void UVGZAbrechnung(string pXML) {
		try {
			if (!string.IsNullOrEmpty(pXML)) {
				XmlDocument lxmldoc = new XmlDocument();
				// Parsing and saving through XmlDocument with PreserveWhitespace keeps the text as
				// given while handing the report engine a stream instead of a string.
				System.IO.MemoryStream lstream = new System.IO.MemoryStream();
				lxmldoc.PreserveWhitespace = true;
				lxmldoc.LoadXml(pXML);
				lxmldoc.Save(lstream);
				// Rewinds to the start after Save, which leaves the position at the end; without
				// this the StreamReader would read nothing.
				lstream.Seek(0, System.IO.SeekOrigin.Begin);

				ViewgenDocument lviewgenDoc = new ViewgenDocument(new System.IO.StreamReader(lstream), "");

				UvgzReport llohnamtbeitsUVGReportObj = new UvgzReport();
				ReportInfo lreportInfo = new ReportInfo();

				lreportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
				// Viewer is off and no output file is named, so GenerateAsPdf returns the PDF to
				// the caller, which opens it through ShowPDFViewer.
				lreportInfo.Viewer = false;
				lreportInfo.OutputFilename = null;

				ShowPDFViewer(llohnamtbeitsUVGReportObj.GenerateAsPdf(lviewgenDoc, lreportInfo));
			}
		}
		catch (Exception e) {
			AALGlobal.SetMouseCursorToNull();
			// The report engine's empty-PDF case is recognised only by this exact message text. It
			// is shown as a "no data found" notice instead of an error and is not logged; a change
			// to that text would turn it into an error dialog.
			if (e.Message == "Produced PDF is probably empty!") {
				WinUIMessageBox.Show(Application.Current.MainWindow,
					AOResource.MSG_Box_Keine_Daten_gefunden,
					AOResource.MSG_Box_Titel_Information,
					MessageBoxButton.OK,
					MessageBoxImage.Information);
			}
			else {
				// Every other failure is logged with its innermost exception and its message is
				// shown as an error box.
				AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
				WinUIMessageBox.Show(Application.Current.MainWindow,
					e.Message,
					AOResource.MSG_Box_Titel_Fehlermeldung,
					MessageBoxButton.OK,
					MessageBoxImage.Error);
			}
		}
	}

	/// <summary>
	/// Same flow as UVGZAbrechnung, but checked against insurance type 5 and with only the
	/// KTGAbrechnung evaluation flag set.
	/// </summary>
	public static void KTGAbrechnung() {
		try {
			if (GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(
					 AALGlobal.GLLOKalenderJahr,
					 (AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)5)) {
				AALStrukError lerror = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();
				MessageBoxResult lresultYesNo = MessageBoxResult.Yes;
				if (lerror.Error == true) {
					SetMouseCursorToNull();
					lresultYesNo = WinUIMessageBox.Show(
						Application.Current.MainWindow,
						lerror.Message,
						AOResource.TXT_Warnung,
						MessageBoxButton.YesNo,
						MessageBoxImage.Warning,
						MessageBoxResult.No);
				}
				if (lresultYesNo == MessageBoxResult.Yes) {
					if (Mouse.OverrideCursor == null) {
						SetMouseCursorToWait();
					}
					// The request fields match the UVGZ case except for the evaluation flag, so
					// the XML differs only in which evaluation is requested.
					AALTestGetSalaryDeclarationRequest lXmlObject =
						 CreateXML_Version_5(new AALStrukCreateBrirelioXML {
							 MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
							 Kalenderjahr = AALGlobal.GLLOKalenderJahr,
							 PeriodeID = null,
							 MandantID = AALGlobal.GLAktuelleMandantenID,
							 MonitoringID = null,
							 TestMeldung = false,
							 ErsatzMeldung = false,
							 ErsatzUrsprungDeclareID = string.Empty,
							 EndbenutzerBenachrichtigung = null,
							 ListInstitution = null,
							 ListELMAHV = null,
							 ListELMQST = null,
							 UebertragungsDatum = DateTime.Now,
							 ViewgenAuswertungen = { KTGAbrechnung = true },
							 ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
						 });
					if (lXmlObject.Verarbeitung.Abbruch == false &&
						 lXmlObject.SalaryDeclarationRequest != null) {
						KTGAbrechnung(lXmlObject.SalaryDeclarationRequest.Serialize());
					}
				}
			}
			else {
				SetMouseCursorToNull();
				WinUIMessageBox.Show(Application.Current.MainWindow,
					AOResource.MSG_Box_Keine_Daten_gefunden,
					AOResource.MSG_Box_Titel_Information,
					MessageBoxButton.OK,
					MessageBoxImage.Information);
			}
		}
		catch (Exception e) {
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
		}
	}

	/// <summary>
	/// Renders the KTG report with KtgReport. Loading, rewinding and error handling follow the UVGZ
	/// overload.
	/// </summary>
	public static void KTGAbrechnung(string pXML) {
		try {
			if (!string.IsNullOrEmpty(pXML)) {
				XmlDocument lxmldoc = new XmlDocument();
				System.IO.MemoryStream lstream = new System.IO.MemoryStream();
				lxmldoc.PreserveWhitespace = true;
				lxmldoc.LoadXml(pXML);
				lxmldoc.Save(lstream);
				lstream.Seek(0, System.IO.SeekOrigin.Begin);

				ViewgenDocument lviewgenDoc = new ViewgenDocument(new System.IO.StreamReader(lstream), "");

				KtgReport llohnamtbeitsKTGReportObj = new KtgReport();
				ReportInfo lreportInfo = new ReportInfo();

				lreportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
				lreportInfo.Viewer = false;
				lreportInfo.OutputFilename = null;

				ShowPDFViewer(llohnamtbeitsKTGReportObj.GenerateAsPdf(lviewgenDoc, lreportInfo));
			}
		}
		catch (Exception e) {
			AALGlobal.SetMouseCursorToNull();
			if (e.Message == "Produced PDF is probably empty!") {
				WinUIMessageBox.Show(Application.Current.MainWindow,
					AOResource.MSG_Box_Keine_Daten_gefunden,
					AOResource.MSG_Box_Titel_Information,
					MessageBoxButton.OK,
					MessageBoxImage.Information);
			}
			else {
				AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
				WinUIMessageBox.Show(Application.Current.MainWindow,
					e.Message,
					AOResource.MSG_Box_Titel_Fehlermeldung,
					MessageBoxButton.OK,
					MessageBoxImage.Error);
			}
		}
	}

	/// <summary>
	/// Same flow as the other entry points, checked against insurance type 2 and with only
	/// FAKDetailAbrechnung set. Unlike them, its catch resets the cursor and treats the empty-PDF
	/// message as a "no data" notice.
	/// </summary>
	public static void FAKDetailAbrechnung() {
		try {
			if (GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(
					 AALGlobal.GLLOKalenderJahr,
					 (AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)2)) {
				AALStrukError lerror = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();
				MessageBoxResult lresultYesNo = MessageBoxResult.Yes;
				if (lerror.Error == true) {
					SetMouseCursorToNull();
					lresultYesNo = WinUIMessageBox.Show(
						Application.Current.MainWindow,
						lerror.Message,
						AOResource.TXT_Warnung,
						MessageBoxButton.YesNo,
						MessageBoxImage.Warning,
						MessageBoxResult.No);
				}
				if (lresultYesNo == MessageBoxResult.Yes) {
					if (Mouse.OverrideCursor == null) {
						SetMouseCursorToWait();
					}
					// Only the FAK detail evaluation flag is set here; the remaining fields match
					// the other entry points.
					AALTestGetSalaryDeclarationRequest lXmlObject =
						 CreateXML_Version_5(new AALStrukCreateBrirelioXML {
							 MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
							 Kalenderjahr = AALGlobal.GLLOKalenderJahr,
							 PeriodeID = null,
							 MandantID = AALGlobal.GLAktuelleMandantenID,
							 MonitoringID = null,
							 TestMeldung = false,
							 ErsatzMeldung = false,
							 ErsatzUrsprungDeclareID = string.Empty,
							 EndbenutzerBenachrichtigung = null,
							 ListInstitution = null,
							 ListELMAHV = null,
							 ListELMQST = null,
							 UebertragungsDatum = DateTime.Now,
							 ViewgenAuswertungen = { FAKDetailAbrechnung = true },
							 ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
						 });
					if (lXmlObject.Verarbeitung.Abbruch == false &&
						 lXmlObject.SalaryDeclarationRequest != null) {
						FAKDetailAbrechnung(lXmlObject.SalaryDeclarationRequest.Serialize());
					}
				}
			}
			else {
				SetMouseCursorToNull();
				WinUIMessageBox.Show(Application.Current.MainWindow,
					AOResource.MSG_Box_Keine_Daten_gefunden,
					AOResource.MSG_Box_Titel_Information,
					MessageBoxButton.OK,
					MessageBoxImage.Information);
			}
		}
		catch (Exception e) {
			// Errors from building the XML or from the nested report call reach this handler. The
			// string overload catches its own errors first, so the PDF case arrives here only when
			// it is raised outside that call.
			AALGlobal.SetMouseCursorToNull();
			if (e.Message == "Produced PDF is probably empty!") {
				WinUIMessageBox.Show(Application.Current.MainWindow,
					AOResource.MSG_Box_Keine_Daten_gefunden,
					AOResource.MSG_Box_Titel_Information,
					MessageBoxButton.OK,
					MessageBoxImage.Information);
			}
			else {
				AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
				WinUIMessageBox.Show(Application.Current.MainWindow,
					e.Message,
					AOResource.MSG_Box_Titel_Fehlermeldung,
					MessageBoxButton.OK,
					MessageBoxImage.Error);
			}
		}
	}

	/// <summary>
	/// Produces the detailed FAK report with FakDetailedReport from the serialized declaration.
	/// </summary>
	public static void FAKDetailAbrechnung(string pXML) {
		try {
			if (!string.IsNullOrEmpty(pXML)) {
				XmlDocument lxmldoc = new XmlDocument();
				System.IO.MemoryStream lstream = new System.IO.MemoryStream();
				lxmldoc.PreserveWhitespace = true;
				lxmldoc.LoadXml(pXML);
				lxmldoc.Save(lstream);
				lstream.Seek(0, System.IO.SeekOrigin.Begin);

				ViewgenDocument lviewgenDoc = new ViewgenDocument(new System.IO.StreamReader(lstream), "");

				FakDetailedReport llohnamtbeitsFAKReportObj = new FakDetailedReport();
				ReportInfo lreportInfo = new ReportInfo();

				lreportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
				lreportInfo.Viewer = false;
				lreportInfo.OutputFilename = null;

				ShowPDFViewer(llohnamtbeitsFAKReportObj.GenerateAsPdf(lviewgenDoc, lreportInfo));
			}
		}
		catch (Exception e) {
			AALGlobal.SetMouseCursorToNull();
			if (e.Message == "Produced PDF is probably empty!") {
				WinUIMessageBox.Show(Application.Current.MainWindow,
					AOResource.MSG_Box_Keine_Daten_gefunden,
					AOResource.MSG_Box_Titel_Information,
					MessageBoxButton.OK,
					MessageBoxImage.Information);
			}
			else {
				AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
				WinUIMessageBox.Show(Application.Current.MainWindow,
					e.Message,
					AOResource.MSG_Box_Titel_Fehlermeldung,
					MessageBoxButton.OK,
					MessageBoxImage.Error);
			}
		}
	}

	/// <summary>
	/// Builds the tax-at-source evaluation directly, without the insurance data check or the
	/// uncontrolled-payslip confirmation used by the other entry points. Failures are only logged.
	/// </summary>
	public static void Quellensteuer() {
		try {
			// Only the Quellensteuerabrechnung flag is set; ListELMQST stays null here as in the
			// other evaluations.
			AALTestGetSalaryDeclarationRequest lXmlObject =
				 CreateXML_Version_5(new AALStrukCreateBrirelioXML {
					 MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
					 Kalenderjahr = AALGlobal.GLLOKalenderJahr,
					 PeriodeID = null,
					 MandantID = AALGlobal.GLAktuelleMandantenID,
					 MonitoringID = null,
					 TestMeldung = false,
					 ErsatzMeldung = false,
					 ErsatzUrsprungDeclareID = string.Empty,
					 EndbenutzerBenachrichtigung = null,
					 ListInstitution = null,
					 ListELMAHV = null,
					 ListELMQST = null,
					 UebertragungsDatum = DateTime.Now,
					 ViewgenAuswertungen = { Quellensteuerabrechnung = true },
					 ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
				 });
			if (lXmlObject.Verarbeitung.Abbruch == false &&
				 lXmlObject.SalaryDeclarationRequest != null) {
				Quellensteuer(lXmlObject.SalaryDeclarationRequest.Serialize());
			}
		}
		catch (Exception e) {
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
		}
	}

	/// <summary>
	/// Renders the tax-at-source report with QstReport over the whole document, without a canton
	/// filter.
	/// </summary>
	public static void Quellensteuer(string pXML) {
		try {
			if (!string.IsNullOrEmpty(pXML)) {
				XmlDocument lxmldoc = new XmlDocument();
				System.IO.MemoryStream lstream = new System.IO.MemoryStream();
				lxmldoc.PreserveWhitespace = true;
				lxmldoc.LoadXml(pXML);
				lxmldoc.Save(lstream);
				lstream.Seek(0, System.IO.SeekOrigin.Begin);

				ViewgenDocument lviewgenDoc = new ViewgenDocument(new System.IO.StreamReader(lstream), "");

				QstReport llohnamtbeitsQSTReportObj = new QstReport();
				ReportInfo lreportInfo = new ReportInfo();

				// Unlike the other overloads, the report language is the default value of Language
				// rather than the one from GetViewgenSprache.
				lreportInfo.Language = default(Language);
				lreportInfo.OutputFilename = null;
				lreportInfo.Viewer = false;

				ShowPDFViewer(llohnamtbeitsQSTReportObj.GenerateAsPdf(lviewgenDoc, lreportInfo));
			}
		}
		catch (Exception e) {
			AALGlobal.SetMouseCursorToNull();
			if (e.Message == "Produced PDF is probably empty!") {
				WinUIMessageBox.Show(Application.Current.MainWindow,
					AOResource.MSG_Box_Keine_Daten_gefunden,
					AOResource.MSG_Box_Titel_Information,
					MessageBoxButton.OK,
					MessageBoxImage.Information);
			}
			else {
				AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
				WinUIMessageBox.Show(Application.Current.MainWindow,
					e.Message,
					AOResource.MSG_Box_Titel_Fehlermeldung,
					MessageBoxButton.OK,
					MessageBoxImage.Error);
			}
		}
	}

	/// <summary>
	/// Renders one tax-at-source PDF per addressee that is processed by a distributor, each
	/// filtered to the canton of its institution. The input can be an XML string, a stream, or
	/// both.
	/// </summary>
	public static void QuellensteuerNEU(string pXML, System.IO.MemoryStream pXMLStream) {
		ViewgenDocument lviewgenDoc = null;

		try {
			if (!string.IsNullOrEmpty(pXML)) {
				XmlDocument lxmldoc = new XmlDocument();
				System.IO.MemoryStream lstream = new System.IO.MemoryStream();
				lxmldoc.PreserveWhitespace = true;
				lxmldoc.LoadXml(pXML);
				lxmldoc.Save(lstream);
				lstream.Seek(0, System.IO.SeekOrigin.Begin);

				// A document built from the string is replaced below when a stream is also passed,
				// so the stream wins when both are given.
				lviewgenDoc = new ViewgenDocument(new System.IO.StreamReader(lstream), "");
			}
			if (pXMLStream != null) {
				// The stream is rewound because the caller may have left its position at the end
				// after writing it.
				pXMLStream.Seek(0, System.IO.SeekOrigin.Begin);
				lviewgenDoc = new ViewgenDocument(new System.IO.StreamReader(pXMLStream), "");
			}
			// With an empty string and a null stream no document exists and nothing is rendered or
			// shown.
			if (lviewgenDoc != null) {
				QstReport llohnamtbeitsQSTReportObj = new QstReport();
				System.IO.MemoryStream lmemStream = new System.IO.MemoryStream();

				ReportInfo lreportInfo = new ReportInfo();
				lreportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
				lreportInfo.Viewer = false;

				// One filter object is reused for all addressees; its InsuranceID and
				// InstitutionIDRef are overwritten before each report, and Domain stays
				// "TaxAtSource".
				KantonFilterInfo lkantonFilter = new KantonFilterInfo();
				lkantonFilter.Domain = "TaxAtSource";

				// Addressee and institution nodes are selected with the sdc40 and sd40 prefixes
				// that the ViewgenDocument resolves. Addressees point to institutions through
				// institutionIDRef, and institutions carry institutionID.
				System.Xml.XmlNodeList ladresseeNodeTagXmlNL = lviewgenDoc.SelectNodes(".//sdc40:Addressees/sdc40:TaxAtSource");
				System.Xml.XmlNodeList linstitutionNodeTagXmlNL = lviewgenDoc.SelectNodes(".//sd40:Institutions/sd40:TaxAtSource");

				for (int i = 0; i < ladresseeNodeTagXmlNL.Count; i++) {
					// An addressee without an institutionIDRef attribute makes this access throw.
					// That ends the whole loop in the catch below, so later addressees get no
					// report.
					string idRef = ladresseeNodeTagXmlNL.Item(i).Attributes.GetNamedItem("institutionIDRef").Value;
					string processByDistributeValue = GetProcessByDistributorValue(ladresseeNodeTagXmlNL.Item(i));
					// The flag is compared without regard to case, so "true" and "True" both
					// match. A missing element yields null and the addressee is skipped. Example:
					// addressee A with flag true and ref I1, addressee B with flag false: only one
					// PDF, for I1, is produced.
					if (!string.IsNullOrEmpty(processByDistributeValue) && processByDistributeValue.ToUpper() == "TRUE") {
						if (linstitutionNodeTagXmlNL != null && linstitutionNodeTagXmlNL.Count > 0) {
							// The inner loop links the addressee to its institution by comparing
							// the reference with each institutionID.
							for (int j = 0; j < linstitutionNodeTagXmlNL.Count; j++) {
								string id = linstitutionNodeTagXmlNL.Item(j).Attributes.GetNamedItem("institutionID").Value;
								if (idRef == id) {
									lkantonFilter.InsuranceID = GetCantonIDvalue(linstitutionNodeTagXmlNL.Item(j));
									lkantonFilter.InstitutionIDRef = id;
									// A fresh stream is created for each matched institution so
									// each PDF is written into its own buffer before it is shown.
									lmemStream = new System.IO.MemoryStream();
									llohnamtbeitsQSTReportObj.GenerateAsPdf(lviewgenDoc, lreportInfo, lmemStream, lkantonFilter);
									ShowPDFViewer(lmemStream);

									// Only the first institution with a matching id is used for
									// each addressee; duplicates later in the list are ignored.
									break;
								}
							}
						}
					}
				}
			}
		}
		catch (Exception e) {
			AALGlobal.SetMouseCursorToNull();
			if (e.Message == "Produced PDF is probably empty!") {
				WinUIMessageBox.Show(Application.Current.MainWindow,
					AOResource.MSG_Box_Keine_Daten_gefunden,
					AOResource.MSG_Box_Titel_Information,
					MessageBoxButton.OK,
					MessageBoxImage.Information);
			}
			else {
				AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
				WinUIMessageBox.Show(Application.Current.MainWindow,
					e.Message,
					AOResource.MSG_Box_Titel_Fehlermeldung,
					MessageBoxButton.OK,
					MessageBoxImage.Error);
			}
		}
	}

	/// <summary>
	/// Returns the canton id of an institution node, or null when none is found.
	/// </summary>
	private static string GetCantonIDvalue(System.Xml.XmlNode xmlNode) {
		try {
			// First tries an unprefixed XPath lookup. If nothing matches, SelectSingleNode returns
			// null and the Value access throws, which leads into the fallback below.
			return xmlNode.SelectSingleNode("CantonID").Value;
		}
		catch (Exception) {
			// The fallback looks only at direct children and matches by local name, so a namespace
			// prefix on the element does not matter; the element's text content is returned.
			foreach (System.Xml.XmlNode childNode in xmlNode.ChildNodes) {
				if (childNode.LocalName.Equals("CantonID")) {
					return childNode.InnerText;
				}
			}
		}
		return default;
	}

	/// <summary>
	/// Reads the ProcessByDistributor flag of an addressee node in the same two-step way as
	/// GetCantonIDvalue, returning null when the element is absent.
	/// </summary>
	private static string GetProcessByDistributorValue(System.Xml.XmlNode xmlNode) {
		try {
			return xmlNode.SelectSingleNode("ProcessByDistributor").Value;
		}
		catch (Exception) {
			// Matching by local name finds the prefixed element that the unprefixed XPath lookup
			// cannot match, and returns its text, for example "true".
			foreach (System.Xml.XmlNode childNode in xmlNode.ChildNodes) {
				if (childNode.LocalName.Equals("ProcessByDistributor")) {
					return childNode.InnerText;
				}
			}
		}
		return default;
	}
}
