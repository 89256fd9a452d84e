/*
 * Builds Brirelio-ELM salary-declaration XML for the current client and payroll year, then either
 * saves it to a file or renders it as a PDF in a viewer. Each parameterless entry point checks
 * that data exists and asks for confirmation when uncontrolled payslips remain. It then fills a
 * request through CreateXML_Version_4 with one evaluation flag set, serializes it, and passes the
 * string to an overload that loads it into a ViewgenDocument and renders one report type. Year,
 * client ID, mouse cursor and the ELM request strings are shared through AALGlobal. Every method
 * except GetEmpfaengerJahresmeldung catches its own exceptions and does not rethrow.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Xml;

using DevExpress.Xpf.Dialogs;
using Microsoft.Win32;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Lohn.Viewgen.Shared;

using Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20130514;
using Brirelio.Elm.Viewgen.Plugin.Report.Tax;
using Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20130514;
using Brirelio.Elm.Viewgen.Shared;

namespace GalneLor.Lohn.ELM.V4;

/// <summary>
/// Viewgen-Aufrufe
/// </summary>
public static partial class AOLOViewgen
{
  /// <summary>
  /// XML Datei für Kontrollzwecke erstellen
  /// </summary>
  public static void XMLErstellen()
  {
    // Any exception, whether from the dialog, the data queries or the file write, is logged with
    // its innermost cause; the user gets no message from this method.
    try
    {
      DXSaveFileDialog tDialog = new DXSaveFileDialog();

      tDialog.Filter = "xml files (*.xml)|*.xml";
      tDialog.FilterIndex = 2;
      tDialog.RestoreDirectory = true;
      // The request is built only after the user confirms a non-empty file name; a cancelled
      // dialog goes straight to the cursor reset below.
      if (tDialog.ShowDialog() == true &&
          !String.IsNullOrEmpty(tDialog.FileName))
      {
        // The wait cursor stays on until the reset after the if block, which runs on both the
        // cancel and the save path.
        AALGlobal.SetMouseCursorToWait();

        // Unlike the report methods below, this builds the annual declaration (Jahresmeldung).
        // ListInstitution is set to the recipients from GetEmpfaengerJahresmeldung and
        // ViewgenAuswertungen is left untouched. The employee list is every employee with salary
        // data in the selected year. If the build sets Abbruch or returns no request, nothing is
        // written and this method gives no notice.
        AALTestGetSalaryDeclarationRequest tAALTestGetSalaryDeclarationRequest = CreateXML_Version_4(new AALStrukCreateBrirelioXML
        {
          // Parameter:
          MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Jahresmeldung,
          Kalenderjahr = AALGlobal.GLLOKalenderJahr,
          PeriodeID = null,
          MandantID = AALGlobal.GLAktuelleMandantenID,
          MonitoringID = null,
          UebertragungsDatum = DateTime.Now,
          TestMeldung = false,
          ErsatzMeldung = false,
          ErsatzUrsprungDeclareID = String.Empty,
          EndbenutzerBenachrichtigung = null,
          ListInstitution = GetEmpfaengerJahresmeldung(AALGlobal.GLLOKalenderJahr),
          ListELMAHV = null,
          ListELMQST = null,
          ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
        });

        // Rückgabe ist korrekt: SalaryDeclarationRequest erstellen
        if (tAALTestGetSalaryDeclarationRequest.Verarbeitung.Abbruch == false &&
            tAALTestGetSalaryDeclarationRequest.SalaryDeclarationRequest != null)
        {
          // XML-Datei erstelle
          tAALTestGetSalaryDeclarationRequest.SalaryDeclarationRequest.SaveToFile(tDialog.FileName);
        }
      }

      AALGlobal.SetMouseCursorToNull();
    }
    catch (Exception tException)
    {
      // Resetting here too keeps the wait cursor from staying on when an exception is thrown after
      // it was set.
      AALGlobal.SetMouseCursorToNull();
      AALGlobalLog.Write(TraceLevel.Error, tException.GetBaseException().ToString());
    }
  }

  /// <summary>
  /// The recipients of the annual declaration as the recipient choice of the ELM wizard ticks them: every insurance
  /// the year's salaries refer to (a FAK only when not everyone is exempt from it; no BVG) and the tax offices.
  /// </summary>
  public static List<AALStrukEmpfaengerInstitution> GetEmpfaengerJahresmeldung(int pKalenderjahr)
  {
    // A single container collects all recipients, so the returned list always has exactly one
    // element, even when no insurance qualifies.
    AALStrukEmpfaengerInstitution tEmpfaenger = new AALStrukEmpfaengerInstitution();
    // The context only serves the per-insurance queries; it is disposed before the tax entry is
    // added, which needs no database access.
    using (AOMandantLohnContextCore tContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
    {
      // Walks every insurance defined for the year; each candidate costs one or two existence
      // queries against the salary data.
      foreach (AMAMOLOVersicherung tVersicherung in AMADBLOVersicherung.SelectAll(tContext, pKalenderjahr))
      {
        // The stored integer is cast to the insurance-type enum so it can be compared here and
        // later stored back as int in VersicherungArt.
        AMAMOLOVersicherung.AMAMOEnumVersicherungsArt tArt = (AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)tVersicherung.AMAVEVersicherungsArt;
        // All three conditions must hold: the type is not BVG, at least one salary record refers
        // to this insurance, and, for a FAK only, at least one such record is not FAK-exempt.
        // Short-circuiting means the FAK-exemption query runs only for FAK insurances. Example:
        // AHV, BVG and FAK are defined and every employee is FAK-exempt; then only AHV passes, so
        // the result is AHV followed by the tax entry.
        if (tArt != AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG
            && AMADBLOLohndatenMitarbeiterVersicherung.CheckExist(tContext, pKalenderjahr, tVersicherung.AMAVEVersicherungID) > 0
            && (tArt != AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK || AMADBLOLohndatenMitarbeiterVersicherung.CheckExistNichtFAKBefreit(tContext, pKalenderjahr, tVersicherung.AMAVEVersicherungID) > 0))
        {
          // Each qualifying insurance is marked for transmission and carries the insurance record
          // itself along with its type as an int.
          tEmpfaenger.ListEmpfaengerDetail.Add(new AALStrukEmpfaengerInstitutionDetail { Versicherung = tVersicherung, VersicherungArt = (int)tArt, Uebermitteln = true });
        }
      }
    }
    // The tax recipient is added after the loop unconditionally and without an insurance record.
    // It is therefore always the last entry, even when no insurance passed the filter.
    tEmpfaenger.ListEmpfaengerDetail.Add(new AALStrukEmpfaengerInstitutionDetail { VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.TAX, Uebermitteln = true });
    return new List<AALStrukEmpfaengerInstitution> { tEmpfaenger };
  }

  /// <summary>
  /// Lohnausweise drucken
  /// </summary>
  /// <remarks>Wenn ELM-Zertifikat vorhanden wird der Lohnausweis signiert</remarks>
  public static void Lohnausweise()
  {
    // Failures are logged with their innermost exception only; no message box is shown from this
    // catch.
    try
    {
      // The whole workflow, including building and showing the PDF, runs inside this using block,
      // so the context stays open until the viewer call returns.
      using (AOMandantLohnContextCore tAOMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
      {
        // The connection is checked before the existence query so that a closed database fails
        // here and lands in the catch.
        AOMandantLohnContextCore.CheckDbConnectionOpen(tAOMandantLohnContextCore);

        // Prüfen, ob Lohndaten für das aktuelle Kalenderjahr vorhanden sind.
        if (AMADBLOLohndatenMitarbeiter.CheckExistLohndaten(tAOMandantLohnContextCore, AALGlobal.GLLOKalenderJahr) > 0)
        {
          // Prüfen, ob Lohndaten (eine) Lohnabrechnung(en)für den Lohnausweis enthält, welche nicht als kontrolliert markiert ist
          AALStrukError tAALStrukError = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();

          // Rückgabestatus von MsgBox initialisieren: JA = Nicht kontrollierte Lohnabrechnung vorhanden soll gedruck werden; NEIN = Keine nicht kontrollierte Lohnabrechung vorhanden
          MessageBoxResult tMsgBoxResult = MessageBoxResult.Yes;

          //MessageBox anzeigen, falls mindestens ein Lohnausweis nicht kontrolliert ist
          if (tAALStrukError.Error == true)
          {
            // The cursor is reset before the question so the warning is not shown under a wait
            // cursor.
            AALGlobal.SetMouseCursorToNull();
            // No is passed as the default result, so printing continues only after an explicit
            // Yes; any other answer ends the method without output.
            tMsgBoxResult = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, tAALStrukError.Message,
                                        AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
          }

          // Workflow weiter, falls alle Lohnausweise kontrolliert sind oder MsgBox mit Ja beantwortet wird
          if (tMsgBoxResult == MessageBoxResult.Yes)
          {
            // The wait cursor is set only when no override cursor is active, so a cursor already
            // set by the caller is not replaced.
            if (Mouse.OverrideCursor == null)
            {
              AALGlobal.SetMouseCursorToWait();
            }

            // This builds an evaluation (Auswertung) without recipients. The nested initializer
            // sets Lohnausweis on the object that ViewgenAuswertungen already holds rather than
            // assigning a new one, so this evaluation is switched on in place.
            AALTestGetSalaryDeclarationRequest tAALTestGetSalaryDeclarationRequest = CreateXML_Version_4(new AALStrukCreateBrirelioXML
            {
              // Parameter:
              MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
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
              ViewgenAuswertungen = { Lohnausweis = true },
              ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
            });

            // Rückgabe ist korrekt: SalaryDeclarationRequest erstellen
            if (tAALTestGetSalaryDeclarationRequest.Verarbeitung.Abbruch == false &&
                tAALTestGetSalaryDeclarationRequest.SalaryDeclarationRequest != null)
            {
              // The request is serialized to a string because LohnausweiseMitSignatur reloads it
              // into its own XmlDocument and stream.
              string tXML = tAALTestGetSalaryDeclarationRequest.SalaryDeclarationRequest.Serialize();

              // Addresses are printed right-aligned. The empty CantonOnly is skipped by
              // LohnausweiseMitSignatur, so no canton restriction reaches the report.
              LohnausweiseMitSignatur(new AALStrukAufrufViewgenLohnausweis
              {
                // Parameter:
                XML = tXML,
                ParameterViewgenLohnausweis =
                  {
                    AlignmentOfAddress = Alignment.Right,
                    CantonOnly = String.Empty,
                  }
              });
            }
          }
        }
        else // Keine Daten vorhanden, bzw. bei aktueller Mandanten aufgrund von Einstellungen nach Behörden verdeckt
        {
          AALGlobal.SetMouseCursorToNull();

          DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Keine_Daten_gefunden,
                                      AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
        }
      }
    }
    catch (Exception tException)
    {
      AALGlobalLog.Write(TraceLevel.Error, tException.GetBaseException().ToString());
    }
  }

  /// <summary>
  /// Lohndaten im XML (Format Brirelio-ELM) werden in PDF formatiert und angezeigt.
  /// </summary>
  /// <param name="pXML">Brirelio-ELM-XML via Viewgen für Lohnausweis verarbeitet wird</param>
  public static void Lohnausweise(string pXML)
  {
    // A null or empty string does nothing. Malformed XML makes LoadXml throw and ends in the
    // error-message branch.
    try
    {
      if (!String.IsNullOrEmpty(pXML))
      {
        XmlDocument tXMLDocument = new XmlDocument();
        MemoryStream tMemStream = new MemoryStream();

        // Whitespace nodes are kept so that the document is written to the stream as loaded and is
        // not reformatted on save.
        tXMLDocument.PreserveWhitespace = true;

        tXMLDocument.LoadXml(pXML);

        // Save leaves the stream position at the end. The Seek back to 0 is needed because the
        // StreamReader reads from the current position; without it, Viewgen would receive no data.
        tXMLDocument.Save(tMemStream);
        tMemStream.Seek(0, SeekOrigin.Begin);

        // TaxAccountingReport renders the wage statements from the tax part of the declaration
        // XML.
        ViewgenDocument tViewgenDocument = new ViewgenDocument(new StreamReader(tMemStream));
        TaxAccountingReport tTaxAccountingReport = new TaxAccountingReport();
        TaxReportInfo tTaxReportInfo = new TaxReportInfo();

        // The report language is taken from the shared Viewgen setting, as in
        // LohnausweiseMitSignatur.
        tTaxReportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
        // No built-in viewer and no output file: the generated result goes to
        // AORETool.ShowPDFViewer, which handles the display.
        tTaxReportInfo.Viewer = false;
        tTaxReportInfo.OutputFilename = null;

        AORETool.ShowPDFViewer(tTaxAccountingReport.GenerateAsPdf(tViewgenDocument, tTaxReportInfo));
      }
    }
    catch (Exception tException)
    {
      AALGlobal.SetMouseCursorToNull();

      // Viewgen reports an empty result with this exception text. Only an exact match is shown as
      // the no-data notice; any other message is logged and shown as an error.
      if (tException.Message == "Produced PDF is probably empty!")
      {
        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Keine_Daten_gefunden,
                                    AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
      }
      else
      {
        AALGlobalLog.Write(TraceLevel.Error, tException.GetBaseException().ToString());
        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, tException.Message,
                                    AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }
  }

  /// <summary>
  /// Lohndaten im XML (Format Brirelio-ELM) werden in PDF formatiert und angezeigt.
  /// </summary>
  /// <param name="pStrukAufrufViewgenLohnausweis">Struktur mit zusätzlichen Parameter</param>
  public static void LohnausweiseMitSignatur(AALStrukAufrufViewgenLohnausweis pStrukAufrufViewgenLohnausweis)
  {
    // These two objects receive the XML that is finally rendered, either the signed request or the
    // original input. Both branches below fill this same stream.
    XmlDocument XMLDocument = new XmlDocument();
    MemoryStream tMemStream = new MemoryStream();

    try
    {
      // Rendering continues only when AOUTools.CheckELMZertifikate returns false; when it returns
      // true the method ends without output.
      if (!AOUTools.CheckELMZertifikate())
      {
        AALGlobal.SetMouseCursorToWait();

        if (!String.IsNullOrEmpty(pStrukAufrufViewgenLohnausweis.XML))
        {
          XmlDocument tXMLDocument = new XmlDocument();
          // This stream carries the request to DeclareSalary. The PDF is later read from the
          // separate tMemStream, so advancing one stream does not affect the other.
          MemoryStream tMemStreamRequest = new MemoryStream();

          tXMLDocument.PreserveWhitespace = true;

          tXMLDocument.LoadXml(pStrukAufrufViewgenLohnausweis.XML);

          tXMLDocument.Save(tMemStreamRequest);

          // If there is no transmitter configuration, the method stops here without a PDF or a
          // message, with the wait cursor still set.
          AOTransStrukELMEinstellungen tAOTransStrukELMEinstellungen = AOUTools.GetTransmitterKonfiguration();

          if (tAOTransStrukELMEinstellungen != null)
          {
            // The procedure is forced to production for this call, whatever the loaded
            // configuration specified.
            tAOTransStrukELMEinstellungen.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Produktion;

            // Rewound because Save left the position at the end, and DeclareSalary receives the
            // stream in its current state.
            tMemStreamRequest.Seek(0, SeekOrigin.Begin);
            tAOTransStrukELMEinstellungen.XMLStream = tMemStreamRequest;

            // The four global request and response strings are cleared before the call. The signed
            // XML read afterwards therefore cannot be left over from an earlier declaration.
            AALGlobal.GLRequest = string.Empty;
            AALGlobal.GLResponse = string.Empty;
            AALGlobal.GLRequestXMLNurSign = string.Empty;
            AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

            // On success the PDF is rendered from GLRequestXMLNurSign, which is read only after
            // DeclareSalary returns. If that string is still empty, LoadXml throws and the error
            // branch shows the message.
            if (AOLOELM.DeclareSalary(tAOTransStrukELMEinstellungen).DeclareSalaryOK == true)
            {
              XMLDocument.PreserveWhitespace = true;

              XMLDocument.LoadXml(AALGlobal.GLRequestXMLNurSign);

              XMLDocument.Save(tMemStream);
            }
            else
            {
              // When DeclareSalary does not report success, the caller's original XML is rendered
              // instead, so wage statements are still produced.
              XMLDocument.PreserveWhitespace = true;

              XMLDocument.LoadXml(pStrukAufrufViewgenLohnausweis.XML);

              XMLDocument.Save(tMemStream);
            }

            // Rewound for the same reason as the request stream: ViewgenDocument reads from the
            // current position.
            tMemStream.Seek(0, SeekOrigin.Begin);

            ViewgenDocument tViewgenDocument = new ViewgenDocument(new StreamReader(tMemStream));
            TaxAccountingReport tTaxAccountingReport = new TaxAccountingReport();
            TaxReportInfo tTaxReportInfo = new TaxReportInfo();

            tTaxReportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
            tTaxReportInfo.Viewer = false;
            tTaxReportInfo.OutputFilename = null;
            // Address alignment always comes from the caller's parameters.
            tTaxReportInfo.Alignment = pStrukAufrufViewgenLohnausweis.ParameterViewgenLohnausweis.AlignmentOfAddress;

            // CantonOnly is set only when the caller supplied a value; otherwise TaxReportInfo
            // keeps whatever it was constructed with.
            if (!String.IsNullOrEmpty(pStrukAufrufViewgenLohnausweis.ParameterViewgenLohnausweis.CantonOnly))
            {
              tTaxReportInfo.CantonOnly = pStrukAufrufViewgenLohnausweis.ParameterViewgenLohnausweis.CantonOnly;
            }

            AORETool.ShowPDFViewer(tTaxAccountingReport.GenerateAsPdf(tViewgenDocument, tTaxReportInfo));
          }
        }
      }
    }
    catch (Exception tException)
    {
      AALGlobal.SetMouseCursorToNull();

      // Same handling as the other renderers: Viewgen's empty-PDF message becomes a no-data
      // notice, and anything else is logged and shown as an error.
      if (tException.Message == "Produced PDF is probably empty!")
      {
        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Keine_Daten_gefunden,
                                    AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
      }
      else
      {
        AALGlobalLog.Write(TraceLevel.Error, tException.GetBaseException().ToString());
        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, tException.Message,
                                    AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }
  }

  /// <summary>
  /// AHV Lohnbescheinigung
  /// </summary>
  public static void AVHLohnbescheinigung()
  {
    // The flow matches Lohnausweise() with two differences. The precondition also requires an AHV
    // insurance for the client, and the XML goes straight to the string overload with no signing
    // step.
    try
    {
      // Prüfen, ob Versicherung AHV bei aktueller Mandanten vorhanden und für das aktuelle Lohn-Kalenderjahr Lohndaten vorhanden sind.
      if (GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV) == true)
      {
        // Prüfen, ob Lohndaten (eine) Lohnabrechnung(en)für das Lohnausweis-Verfahren enthält, welche nicht als kontrolliert markiert ist
        AALStrukError tAALStrukError = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();

        // Rückgabestatus von MsgBox initialisieren: JA = Nicht kontrollierte Lohnabrechnung vorhanden soll gedruck werden; NEIN = Keine nicht kontrollierte Lohnabrechung vorhanden
        MessageBoxResult tMsgBoxResult = MessageBoxResult.Yes;

        //MessageBox anzeigen, falls mindestens ein Lohnausweis nicht kontrolliert ist
        if (tAALStrukError.Error == true)
        {
          AALGlobal.SetMouseCursorToNull();
          // No is the default result; the AHV certificate is produced only after an explicit Yes.
          tMsgBoxResult = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, tAALStrukError.Message,
                                      AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
        }

        // Workflow weitr, falls alle Lohnausweise kontrolliert sind oder MsgBox mit Ja beantwortet wird
        if (tMsgBoxResult == MessageBoxResult.Yes)
        {
          // As in Lohnausweise(), an existing override cursor is left in place.
          if (Mouse.OverrideCursor == null)
          {
            AALGlobal.SetMouseCursorToWait();
          }

          // This is an evaluation request with the AHVLohnbescheinigung flag set on the existing
          // ViewgenAuswertungen object. No recipients are passed because the XML is only rendered,
          // not transmitted.
          AALTestGetSalaryDeclarationRequest tAALTestGetSalaryDeclarationRequest = CreateXML_Version_4(new AALStrukCreateBrirelioXML
          {
            // Parameter:
            MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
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
            ViewgenAuswertungen = { AHVLohnbescheinigung = true },
            ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
          });

          // Rückgabe ist korrekt: SalaryDeclarationRequest erstellen
          if (tAALTestGetSalaryDeclarationRequest.Verarbeitung.Abbruch == false &&
              tAALTestGetSalaryDeclarationRequest.SalaryDeclarationRequest != null)
          {
            // The serialized request is handed to the string overload, which does the loading and
            // PDF generation.
            AVHLohnbescheinigung(tAALTestGetSalaryDeclarationRequest.SalaryDeclarationRequest.Serialize());
          }
        }
      }
      else // Keine Daten vorhanden, bzw. bei aktueller Mandanten aufgrund von Einstellungen nach Behörden verdeckt
      {
        AALGlobal.SetMouseCursorToNull();

        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Keine_Daten_gefunden,
                                    AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
      }
    }
    catch (Exception tException)
    {
      // Exceptions, including any thrown by the overload's own error handling, are only logged
      // here.
      AALGlobalLog.Write(TraceLevel.Error, tException.GetBaseException().ToString());
    }
  }

  /// <summary>
  /// AHV Lohnbescheinigung als PDF
  /// </summary>
  public static void AVHLohnbescheinigung(string pXML)
  {
    try
    {
      // Same load, save and rewind sequence as Lohnausweise(string). The difference is AhvReport
      // with a plain ReportInfo that has no address alignment or canton setting.
      if (!String.IsNullOrEmpty(pXML))
      {
        XmlDocument tXMLDocument = new XmlDocument();
        MemoryStream tMemStream = new MemoryStream();

        tXMLDocument.PreserveWhitespace = true;

        tXMLDocument.LoadXml(pXML);

        tXMLDocument.Save(tMemStream);
        // Without this rewind the StreamReader would start at the end of the saved XML and
        // ViewgenDocument would read nothing.
        tMemStream.Seek(0, SeekOrigin.Begin);

        ViewgenDocument tViewgenDocument = new ViewgenDocument(new StreamReader(tMemStream));
        // AhvReport renders the AHV salary certificate from the same declaration XML.
        AhvReport tAhvReport = new AhvReport();
        ReportInfo tReportInfo = new ReportInfo();

        tReportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
        tReportInfo.Viewer = false;
        tReportInfo.OutputFilename = null;

        AORETool.ShowPDFViewer(tAhvReport.GenerateAsPdf(tViewgenDocument, tReportInfo));
      }
    }
    catch (Exception tException)
    {
      AALGlobal.SetMouseCursorToNull();

      // An exact match on Viewgen's empty-PDF message means the XML had nothing for this report,
      // so it is shown as information rather than an error.
      if (tException.Message == "Produced PDF is probably empty!")
      {
        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Keine_Daten_gefunden,
                                   AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
      }
      else
      {
        AALGlobalLog.Write(TraceLevel.Error, tException.GetBaseException().ToString());
        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, tException.Message,
                                   AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }
  }

  /// <summary>
  /// AHV Freie Personen und Lohnsummenmeldung
  /// </summary>
  public static void AVHFreiePersonenUndLohnsummen()
  {
    // Mirrors AVHLohnbescheinigung(); only the evaluation flag and the rendering overload differ.
    try
    {
      // Prüfen, ob Versicherung AHV bei aktueller Mandanten vorhanden und für das aktuelle Lohn-Kalenderjahr Lohndaten vorhanden sind.
      if (GalneLor.Utilities.AOLOTools.CheckVersicherungUndLohndaten(AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV) == true)
      {
        // Prüfen, ob Lohndaten (eine) Lohnabrechnung(en) des ausgewählten Lohn-Kalenderjahr enthalten, welche nicht als kontrolliert markiert ist
        AALStrukError tAALStrukError = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();

        // Rückgabestatus von MsgBox initialisieren: JA = Nicht kontrollierte Lohnabrechnung vorhanden soll gedruck werden; NEIN = Keine nicht kontrollierte Lohnabrechung vorhanden
        MessageBoxResult tMsgBoxResult = MessageBoxResult.Yes;

        //MessageBox anzeigen, falls mindestens ein Lohnausweis nicht kontrolliert ist
        if (tAALStrukError.Error == true)
        {
          AALGlobal.SetMouseCursorToNull();
          // No is passed as the default result; the report is built only after an explicit Yes.
          tMsgBoxResult = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, tAALStrukError.Message,
                                      AOResource.TXT_Warnung, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
        }

        // Workflow weitr, falls alle Lohnausweise kontrolliert sind oder MsgBox mit Ja beantwortet wird
        if (tMsgBoxResult == MessageBoxResult.Yes)
        {
          if (Mouse.OverrideCursor == null)
          {
            AALGlobal.SetMouseCursorToWait();
          }

          // AHVFreiePersonen is switched on in the existing evaluation settings; the string
          // overload then renders the XML with AhvFreeReport.
          AALTestGetSalaryDeclarationRequest tAALTestGetSalaryDeclarationRequest = CreateXML_Version_4(new AALStrukCreateBrirelioXML
          {
            // Parameter:
            MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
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
            ViewgenAuswertungen = { AHVFreiePersonen = true },
            ListMitarbeiter = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr)
          });

          // Rückgabe ist korrekt: SalaryDeclarationRequest erstellen
          if (tAALTestGetSalaryDeclarationRequest.Verarbeitung.Abbruch == false &&
              tAALTestGetSalaryDeclarationRequest.SalaryDeclarationRequest != null)
          {
            // Reached only when the build neither set Abbruch nor returned a null request.
            AVHFreiePersonenUndLohnsummen(tAALTestGetSalaryDeclarationRequest.SalaryDeclarationRequest.Serialize());
          }
        }
      }
      else // Keine Daten vorhanden, bzw. bei aktueller Mandanten aufgrund von Einstellungen nach Behörden verdeckt
      {
        AALGlobal.SetMouseCursorToNull();

        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Keine_Daten_gefunden,
                                    AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
      }
    }
    catch (Exception tException)
    {
      AALGlobalLog.Write(TraceLevel.Error, tException.GetBaseException().ToString());
    }
  }

  /// <summary>
  /// AHV Freie Personen und Lohnsummenmeldung als PDF
  /// </summary>
  public static void AVHFreiePersonenUndLohnsummen(string pXML)
  {
    try
    {
      // A null or empty string does nothing; invalid XML throws from LoadXml and is reported
      // through the error branch.
      if (!String.IsNullOrEmpty(pXML))
      {
        XmlDocument tXMLDocument = new XmlDocument();
        MemoryStream tMemStream = new MemoryStream();

        tXMLDocument.PreserveWhitespace = true;

        tXMLDocument.LoadXml(pXML);

        tXMLDocument.Save(tMemStream);
        // The rewind to position 0 lets ViewgenDocument read the saved XML from the start.
        tMemStream.Seek(0, SeekOrigin.Begin);

        ViewgenDocument tViewgenDocument = new ViewgenDocument(new StreamReader(tMemStream));
        // AhvFreeReport renders the free-persons and wage-sum report from the declaration XML.
        AhvFreeReport tAhvFreeReport = new AhvFreeReport();
        ReportInfo tReportInfo = new ReportInfo();

        tReportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
        tReportInfo.Viewer = false;
        tReportInfo.OutputFilename = null;

        AORETool.ShowPDFViewer(tAhvFreeReport.GenerateAsPdf(tViewgenDocument, tReportInfo));
      }
    }
    catch (Exception tException)
    {
      AALGlobal.SetMouseCursorToNull();

      // Viewgen's empty-PDF message becomes a no-data notice; other exceptions are logged and
      // shown.
      if (tException.Message == "Produced PDF is probably empty!")
      {
        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Keine_Daten_gefunden,
                                    AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
      }
      else
      {
        AALGlobalLog.Write(TraceLevel.Error, tException.GetBaseException().ToString());
        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, tException.Message,
                                    AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }
  }

  /// <summary>
  /// AHV Versicherungsnachweis
  /// </summary>
  public static void AVHVersicherungsnachweis(string pXML)
  {
    // This method only renders: the caller supplies the serialized request, and a null or empty
    // string does nothing.
    try
    {
      if (!String.IsNullOrEmpty(pXML))
      {
        XmlDocument tXMLDocument = new XmlDocument();
        MemoryStream tMemStream = new MemoryStream();

        tXMLDocument.PreserveWhitespace = true;

        tXMLDocument.LoadXml(pXML);

        tXMLDocument.Save(tMemStream);
        // As in the other renderers, the stream is rewound so ViewgenDocument reads from the
        // start.
        tMemStream.Seek(0, SeekOrigin.Begin);

        ViewgenDocument tViewgenDocument = new ViewgenDocument(new StreamReader(tMemStream));
        // AhvProofOfInsuranceReport renders the AHV proof of insurance with the same ReportInfo
        // settings as the other AHV reports.
        AhvProofOfInsuranceReport tAhvProofOfInsuranceReport = new AhvProofOfInsuranceReport();
        ReportInfo tReportInfo = new ReportInfo();

        tReportInfo.Language = AOLOViewgenShared.GetViewgenSprache();
        tReportInfo.Viewer = false;
        tReportInfo.OutputFilename = null;

        AORETool.ShowPDFViewer(tAhvProofOfInsuranceReport.GenerateAsPdf(tViewgenDocument, tReportInfo));
      }
    }
    catch (Exception tException)
    {
      AALGlobal.SetMouseCursorToNull();

      // An exact match on Viewgen's empty-PDF text is treated as missing data rather than an
      // error.
      if (tException.Message == "Produced PDF is probably empty!")
      {
        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Keine_Daten_gefunden,
                                    AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
      }
      else
      {
        AALGlobalLog.Write(TraceLevel.Error, tException.GetBaseException().ToString());
        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, tException.Message,
                                    AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }
  }
}
