/*
 * Backs a dialog that gathers print options for the posting voucher held in StartBuchungsbeleg and
 * then opens it in a print preview. On load it resets every option to its default, fetches the
 * selectable reports, and shows or hides option groups according to the voucher's content type and
 * contribution setting. The view validates through the IDataErrorInfo indexer, which records each
 * result in ValidProperties, recomputes AllPropertiesValid and re-evaluates the OK command. On OK
 * the options are copied into an AALStrukBuchungsbelegDruck and the report is chosen (standard or
 * loaded from the client database). The options are written into the report's named parameters, a
 * close message is sent, and the preview is shown with data built from the same options.
 * StartBuchungsbeleg must be assigned before LoadedCommand and OKCommand run.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using BBBelegInhalt = GalneLor.Model.AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp;
using BBTypBeitragssteuerung = GalneLor.Model.AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegBeitragssteuerung;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.XtraReports.Parameters;
using DevExpress.Xpf.WindowsUI;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
  {
  /// <summary>
  /// Acts as an ObservableRecipient so it can send close messages through its Messenger, and
  /// implements IAOCleanup so the owner can reset it and unregister it from messaging.
  /// </summary>
  public class WIAuswBuchungsbelegViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
    #region fields
    /// <summary>
    /// Maps a property name to whether its last validation through the indexer returned no error;
    /// AllPropertiesValid is true only when every entry is true.
    /// </summary>
    Dictionary<string, bool> ValidProperties;
    /// <summary>
    /// Cleared by IsValidateOK together with MErrorText.
    /// </summary>
    string MErrorElement = string.Empty;
    string MErrorText = string.Empty;

    #endregion

    /// <summary>
    /// The dictionary must be created before InitValidateDictonary fills it, so these two steps
    /// keep their order.
    /// </summary>
    public WIAuswBuchungsbelegViewModel()
      {
      LoadedCommand = new RelayCommand(OnLoaded);
      CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);

      // OK is enabled only while AllPropertiesValid is true; the indexer calls
      // NotifyCanExecuteChanged after every validation so the button follows the current state.
      OKCommand = new RelayCommand(OKExecute, OKCanExecute);
      AbbruchCommand = new RelayCommand(AbbruchExecute);

      ValidProperties = new Dictionary<string, bool>();
      InitValidateDictonary();
      }

    #region Commands

    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
    public RelayCommand AbbruchCommand { get; private set; }
    public RelayCommand OKCommand { get; private set; }

    #endregion Commands

    #region Bindings

    #region Startwert

    public const string StartOwnerWindowPropertyName = nameof(StartOwnerWindow);
    /// <summary>
    /// Starts as a new Window instance, so the getter returns a window even before a caller assigns
    /// the owner.
    /// </summary>
    Window _startOwnerWindow = new Window();
    public Window StartOwnerWindow
      {
      get
        {
        return _startOwnerWindow;
        }

      set
        {
        if (_startOwnerWindow == value)
          {
          return;
          }

        _startOwnerWindow = value;

        OnPropertyChanged(StartOwnerWindowPropertyName);
        }
      }

    public const string StartBuchungsbelegPropertyName = nameof(StartBuchungsbeleg);
    /// <summary>
    /// Supplies AMABBBelegInhalt and AMABBBeitragsSteuerung, which decide both which option groups
    /// the dialog shows and how the report parameters are set; OKExecute reads these fields
    /// directly, so a voucher must be assigned before OK runs.
    /// </summary>
    AMAMOLOBuchungsbeleg _startBuchungsbeleg;
    public AMAMOLOBuchungsbeleg StartBuchungsbeleg
      {
      get
        {
        return _startBuchungsbeleg;
        }

      set
        {
        if (_startBuchungsbeleg == value)
          {
          return;
          }

        _startBuchungsbeleg = value;

        OnPropertyChanged(StartBuchungsbelegPropertyName);
        }
      }

    #endregion Startwert

    #region Result

    public const string DialogResultPropertyName = nameof(DialogResult);
    bool _dialogResult = false;
    public bool DialogResult
      {
      set
        {
        if (_dialogResult == value)
          {
          return;
          }

        _dialogResult = value;

        OnPropertyChanged(DialogResultPropertyName);
        }
      get
        {
        return _dialogResult;
        }
      }

    public const string ResultPropertyName = nameof(Result);
    /// <summary>
    /// InitData and AbbruchExecute set this to null, so anything that reads Result after loading or
    /// cancelling has to accept null.
    /// </summary>
    ObservableCollection<Mehrsprachigkeit> _result = new ObservableCollection<Mehrsprachigkeit>();
    public ObservableCollection<Mehrsprachigkeit> Result
      {
      get
        {
        return _result;
        }

      set
        {
        if (_result == value)
          {
          return;
          }

        _result = value;

        OnPropertyChanged(ResultPropertyName);
        }
      }

    #endregion Result

    #region Eingabe

    public const string AktuellerContentPropertyName = nameof(AktuellerContent);
    UserControl _aktuellerContent = new UserControl();
    public UserControl AktuellerContent
      {
      get
        {
        return _aktuellerContent;
        }

      set
        {
        if (_aktuellerContent == value)
          {
          return;
          }

        _aktuellerContent = value;

        OnPropertyChanged(AktuellerContentPropertyName);
        }
      }

    public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
    bool _nurAnzeigen = false;
    public bool NurAnzeigen
      {
      set
        {
        if (_nurAnzeigen == value)
          {
          return;
          }

        _nurAnzeigen = value;

        OnPropertyChanged(NurAnzeigenPropertyName);
        }
      get
        {
        return _nurAnzeigen;
        }
      }

    public const string NurAnzeigenInversPropertyName = nameof(NurAnzeigenInvers);
    bool _nurAnzeigenInvers = false;
    public bool NurAnzeigenInvers
      {
      set
        {
        if (_nurAnzeigenInvers == value)
          {
          return;
          }

        _nurAnzeigenInvers = value;

        OnPropertyChanged(NurAnzeigenInversPropertyName);
        }
      get
        {
        return _nurAnzeigenInvers;
        }
      }

    public const string TitelPropertyName = nameof(Titel);
    string _titel = string.Empty;
    public string Titel
      {
      set
        {
        if (_titel == value)
          {
          return;
          }

        _titel = value;

        OnPropertyChanged(TitelPropertyName);
        }
      get
        {
        return _titel;
        }
      }

    public const string TextPropertyName = nameof(Text);
    string _text = string.Empty;
    public string Text
      {
      set
        {
        if (_text == value)
          {
          return;
          }

        _text = value;

        OnPropertyChanged(TextPropertyName);
        }
      get
        {
        return _text;
        }
      }


    public const string FontFamilyPropertyName = nameof(FontFamily);
    /// <summary>
    /// Read from the user configuration once when the object is created and again in OnLoaded, so
    /// each opening of the dialog uses the current setting.
    /// </summary>
    string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    public string FontFamily
      {
      set
        {
        if (_fontFamily == value)
          {
          return;
          }

        _fontFamily = value;

        OnPropertyChanged(FontFamilyPropertyName);
        }
      get
        {
        return _fontFamily;
        }
      }

    public const string ZoomValuePropertyName = nameof(ZoomValue);
    /// <summary>
    /// Replaced in OnLoaded by the application's current global zoom value.
    /// </summary>
    double _zoomValue = 1;
    public double ZoomValue
      {
      set
        {
        if (_zoomValue == value)
          {
          return;
          }

        _zoomValue = value;

        OnPropertyChanged(ZoomValuePropertyName);
        }
      get
        {
        return _zoomValue;
        }
      }

    public const string OpacityPropertyName = nameof(Opacity);
    /// <summary>
    /// Set through SetOpacity, which converts a percentage into this double with the global
    /// conversion helper.
    /// </summary>
    double _opacity = 1;
    public double Opacity
      {
      set
        {
        if (_opacity == value)
          {
          return;
          }

        _opacity = value;

        OnPropertyChanged(OpacityPropertyName);
        }
      get
        {
        return _opacity;
        }
      }

    public const string EnterKeyTraversalPropertyName = nameof(EnterKeyTraversal);
    bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
    public bool EnterKeyTraversal
      {
      set
        {
        if (_enterKeyTraversal == value)
          {
          return;
          }

        _enterKeyTraversal = value;

        OnPropertyChanged(EnterKeyTraversalPropertyName);
        }
      get
        {
        return _enterKeyTraversal;
        }
      }

    public const string VisibilityLohndatenPropertyName = nameof(VisibilityLohndaten);
    /// <summary>
    /// Visibility.Visible is the enum's zero value, so this and the other visibility fields start
    /// as Visible until SetVisibilityEingaben collapses them.
    /// </summary>
    private Visibility _visibilityLohndaten;
    public Visibility VisibilityLohndaten
      {
      set
        {
        if (_visibilityLohndaten == value)
          {
          return;
          }

        _visibilityLohndaten = value;

        OnPropertyChanged(VisibilityLohndatenPropertyName);
        }
      get
        {
        return _visibilityLohndaten;
        }
      }

    public const string VisibilityAuszahlungenPropertyName = nameof(VisibilityAuszahlungen);
    private Visibility _visibilityAuszahlungen;
    public Visibility VisibilityAuszahlungen
      {
      set
        {
        if (_visibilityAuszahlungen == value)
          {
          return;
          }

        _visibilityAuszahlungen = value;

        OnPropertyChanged(VisibilityAuszahlungenPropertyName);
        }
      get
        {
        return _visibilityAuszahlungen;
        }
      }

    public const string VisibilitySpaltenanzeigePropertyName = nameof(VisibilitySpaltenanzeige);
    private Visibility _visibilitySpaltenanzeige;
    public Visibility VisibilitySpaltenanzeige
      {
      set
        {
        if (_visibilitySpaltenanzeige == value)
          {
          return;
          }

        _visibilitySpaltenanzeige = value;

        OnPropertyChanged(VisibilitySpaltenanzeigePropertyName);
        }
      get
        {
        return _visibilitySpaltenanzeige;
        }
      }

    public const string VisibilityAuszahlungenNeueSeitePropertyName = nameof(VisibilityAuszahlungenNeueSeite);
    private Visibility _visibilityAuszahlungenNeueSeite;
    public Visibility VisibilityAuszahlungenNeueSeite
      {
      set
        {
        if (_visibilityAuszahlungenNeueSeite == value)
          {
          return;
          }

        _visibilityAuszahlungenNeueSeite = value;

        OnPropertyChanged(VisibilityAuszahlungenNeueSeitePropertyName);
        }
      get
        {
        return _visibilityAuszahlungenNeueSeite;
        }
      }

    public const string SelectedIndexLohndatenSollHabenSpaltePropertyName = nameof(SelectedIndexLohndatenSollHabenSpalte);
    /// <summary>
    /// In OKExecute, 0 becomes the report value "BetragSollHaben" and any other index becomes
    /// "KontoSollHaben"; when the voucher covers employee and employer contributions, this choice
    /// is ignored and 1 is used.
    /// </summary>
    int _selectedIndexLohndatenSollHabenSpalte = 0;
    public int SelectedIndexLohndatenSollHabenSpalte
      {
      set
        {
        if (_selectedIndexLohndatenSollHabenSpalte == value)
          {
          return;
          }

        _selectedIndexLohndatenSollHabenSpalte = value;

        OnPropertyChanged(SelectedIndexLohndatenSollHabenSpaltePropertyName);
        }
      get
        {
        return _selectedIndexLohndatenSollHabenSpalte;
        }
      }

    public const string SelectedIndexLohndatenDetaillierungsgradPropertyName = nameof(SelectedIndexLohndatenDetaillierungsgrad);
    /// <summary>
    /// In OKExecute, 0 becomes the report value "ProLohnart" and any other index becomes
    /// "ProMitarbeiter".
    /// </summary>
    int _selectedIndexLohndatenDetaillierungsgrad = 0;
    public int SelectedIndexLohndatenDetaillierungsgrad
      {
      set
        {
        if (_selectedIndexLohndatenDetaillierungsgrad == value)
          {
          return;
          }

        _selectedIndexLohndatenDetaillierungsgrad = value;

        OnPropertyChanged(SelectedIndexLohndatenDetaillierungsgradPropertyName);
        }
      get
        {
        return _selectedIndexLohndatenDetaillierungsgrad;
        }
      }

    public const string LohndatenBuchungstextInklLohnartNrPropertyName = nameof(LohndatenBuchungstextInklLohnartNr);
    bool _lohndatenBuchungstextInklLohnartNr = true;
    public bool LohndatenBuchungstextInklLohnartNr
      {
      set
        {
        if (_lohndatenBuchungstextInklLohnartNr == value)
          {
          return;
          }

        _lohndatenBuchungstextInklLohnartNr = value;

        OnPropertyChanged(LohndatenBuchungstextInklLohnartNrPropertyName);
        }
      get
        {
        return _lohndatenBuchungstextInklLohnartNr;
        }
      }

    public const string AuszahlungZusammengefastNachKontoPropertyName = nameof(AuszahlungZusammengefastNachKonto);
    /// <summary>
    /// Forms a pair with AuszahlungZahlungsnachweisJeMitarbeiter: ValidationDetail rejects the
    /// state where both are false, and OKExecute maps the pair to one value of
    /// parameterAuszahlungInhalt.
    /// </summary>
    bool _auszahlungZusammengefastNachKonto = true;
    public bool AuszahlungZusammengefastNachKonto
      {
      set
        {
        if (_auszahlungZusammengefastNachKonto == value)
          {
          return;
          }

        _auszahlungZusammengefastNachKonto = value;

        OnPropertyChanged(AuszahlungZusammengefastNachKontoPropertyName);
        // Also raises a change for the partner flag so the binding asks the indexer about both
        // flags again; for example, unchecking this flag while the partner is false marks both as
        // invalid, and checking the partner later clears the error on this one too.
        OnPropertyChanged(AuszahlungZahlungsnachweisJeMitarbeiterPropertyName);
        }
      get
        {
        return _auszahlungZusammengefastNachKonto;
        }
      }

    public const string AuszahlungZahlungsnachweisJeMitarbeiterPropertyName = nameof(AuszahlungZahlungsnachweisJeMitarbeiter);
    bool _auszahlungZahlungsnachweisJeMitarbeiter = false;
    /// <summary>
    /// Partner flag of AuszahlungZusammengefastNachKonto; when only this flag is true, the report
    /// shows "Zahlungsnachweis".
    /// </summary>
    public bool AuszahlungZahlungsnachweisJeMitarbeiter
      {
      set
        {
        if (_auszahlungZahlungsnachweisJeMitarbeiter == value)
          {
          return;
          }

        _auszahlungZahlungsnachweisJeMitarbeiter = value;

        OnPropertyChanged(AuszahlungZahlungsnachweisJeMitarbeiterPropertyName);
        // Re-notifies the partner property so its validation result, which depends on this flag as
        // well, is refreshed.
        OnPropertyChanged(AuszahlungZusammengefastNachKontoPropertyName);
        }
      get
        {
        return _auszahlungZahlungsnachweisJeMitarbeiter;
        }
      }

    public const string AuszahlungNeueSeitePropertyName = nameof(AuszahlungNeueSeite);
    /// <summary>
    /// Passed on as the value of parameterAuszahlungNeueSeite; that parameter is visible only for
    /// vouchers with both wage data and payouts.
    /// </summary>
    bool _auszahlungNeueSeite = false;
    public bool AuszahlungNeueSeite
      {
      set
        {
        if (_auszahlungNeueSeite == value)
          {
          return;
          }

        _auszahlungNeueSeite = value;

        OnPropertyChanged(AuszahlungNeueSeitePropertyName);
        }
      get
        {
        return _auszahlungNeueSeite;
        }
      }

    public const string ListReportsPropertyName = nameof(ListReports);
    /// <summary>
    /// Can be null: InitData sets it to null, and GetListReport assigns whatever list the report
    /// tool returns.
    /// </summary>
    List<AMAMOLOReport> _listReports = new List<AMAMOLOReport>();
    public List<AMAMOLOReport> ListReports
      {
      get
        {
        return _listReports;
        }

      set
        {
        if (_listReports == value)
          {
          return;
          }

        _listReports = value;

        OnPropertyChanged(ListReportsPropertyName);
        }
      }

    public const string ReportIDPropertyName = nameof(ReportID);
    /// <summary>
    /// Validated only while VisibilityGroupReport is Visible; in that state both null and 0 count
    /// as no selection.
    /// </summary>
    int? _reportID = null;
    public int? ReportID
      {
      get
        {
        return _reportID;
        }

      set
        {
        if (_reportID == value)
          {
          return;
          }

        _reportID = value;

        OnPropertyChanged(ReportIDPropertyName);
        }
      }

    public const string ReportSelectedItemPropertyName = nameof(ReportSelectedItem);
    /// <summary>
    /// Decides which report is printed: null or an AMAREReportID of -1 means the standard report,
    /// and any other ID is loaded from the database.
    /// </summary>
    AMAMOLOReport _reportSelectedItem = null;
    public AMAMOLOReport ReportSelectedItem
      {
      get
        {
        return _reportSelectedItem;
        }

      set
        {
        if (_reportSelectedItem == value)
          {
          return;
          }

        _reportSelectedItem = value;
        OnPropertyChanged(ReportSelectedItemPropertyName);
        }
      }

    public const string VisibilityGroupReportPropertyName = nameof(VisibilityGroupReport);
    /// <summary>
    /// Visible only when more than one report is available; ReportID validation also depends on
    /// this value.
    /// </summary>
    Visibility _visibilityGroupReport;
    public Visibility VisibilityGroupReport
      {
      set
        {
        if (_visibilityGroupReport == value)
          {
          return;
          }

        _visibilityGroupReport = value;

        OnPropertyChanged(VisibilityGroupReportPropertyName);
        // Raises a change for ReportID as well, so the binding re-runs the indexer for ReportID,
        // whose rule changes with this visibility; for example, switching to Visible while
        // ReportID is null turns that field into an error.
        OnPropertyChanged(ReportIDPropertyName);
        }
      get
        {
        return _visibilityGroupReport;
        }
      }

    public const string AllPropertiesValidPropertyName = nameof(AllPropertiesValid);
    /// <summary>
    /// Written only by ValidateProperties and read by OKCanExecute.
    /// </summary>
    bool _allPropertiesValid = false;
    public bool AllPropertiesValid
      {
      set
        {
        if (_allPropertiesValid == value)
          {
          return;
          }

        _allPropertiesValid = value;

        OnPropertyChanged(AllPropertiesValidPropertyName);
        }
      get
        {
        return _allPropertiesValid;
        }
      }

    public const string NullTextPropertyName = nameof(NullText);
    /// <summary>
    /// Loaded from the mandatory-field resource text.
    /// </summary>
    string _nullText = AOResource.TXT_Pflichtfeld;
    public string NullText
      {
      set
        {
        if (_nullText == value)
          {
          return;
          }

        _nullText = value;

        OnPropertyChanged(NullTextPropertyName);
        }
      get
        {
        return _nullText;
        }
      }

    #endregion Eingabe

    #endregion Bindings

    #region Initialisierung

    #region OnLoaded

    /// <summary>
    /// The order matters here. InitData clears ListReports and ReportSelectedItem, so GetListReport
    /// must come after it to fill them again. SetVisibilityEingaben then reads StartBuchungsbeleg.
    /// SetFocus comes last, resetting the cursor and moving focus once the content is in place.
    /// </summary>
    private void OnLoaded()
      {
      EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
      FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
      ZoomValue = AALGlobal.GLAktuellerZoomValue;        

      InitData();
      // The module and report type numbers passed here select the report list; the same type
      // number is used for the standard report in OKExecute.
      GetListReport(60, 6400);

      SetVisibilityEingaben();
      SetNurAnzeigen();

      SetTitel();
      SetFocus();
      }

    #endregion OnLoaded

    #region OnClose

    /// <summary>
    /// Never cancels closing, so the window can always be closed without further checks.
    /// </summary>
    private void OnClose(CancelEventArgs e)
      {
      e.Cancel = false;
      }

    #endregion OnClose

    #region OKExecute

    /// <summary>
    /// Builds the print parameters, chooses and configures the report, and opens the preview. Any
    /// exception is logged and the dialog stays open, because the close message is sent only near
    /// the end.
    /// </summary>
    private void OKExecute()
      {
      try
        {
        // The finally block resets the cursor on every path, including errors and the early
        // message box.
        AALGlobal.SetMouseCursorToWait();

        AALStrukBuchungsbelegDruck menuParameter = new AALStrukBuchungsbelegDruck();

        menuParameter.Kalenderjahr = AALGlobal.GLLOKalenderJahr;
        menuParameter.Buchungsbeleg = StartBuchungsbeleg;

        // When the voucher covers employee and employer contributions, the column index is fixed
        // at 1, which later becomes "KontoSollHaben", whatever the hidden combo box holds.
        if(StartBuchungsbeleg.AMABBBeitragsSteuerung == (short)BBTypBeitragssteuerung.ArbeitnehmerUndArbeitgeberBeitrag)
          {
          menuParameter.LohndatenSollHabenSpalten = 1;
          }
        else
          {
          menuParameter.LohndatenSollHabenSpalten = SelectedIndexLohndatenSollHabenSpalte;
          }

        menuParameter.LohndatenDetaillierungsgrad = SelectedIndexLohndatenDetaillierungsgrad;
        menuParameter.LohndatenInklLohnartNrVorBuchungstext = LohndatenBuchungstextInklLohnartNr;
        menuParameter.AuszahlungZusammengefasstNachKonto = AuszahlungZusammengefastNachKonto;
        menuParameter.AuszahlungZahlungsnachweisJeMitarbeiter = AuszahlungZahlungsnachweisJeMitarbeiter;
        menuParameter.AuszahlungNeueSeite = AuszahlungNeueSeite;

        DevExpress.XtraReports.UI.XtraReport report = null;

        // Report selection works like this: no selected item or ID -1 gives the standard report,
        // and any other ID is read from the database.
        if (ReportSelectedItem != null)
          {
          if (ReportSelectedItem.AMAREReportID == -1)
            {
            report = AORETool.GetStandardReport(6400);
            }
          else
            {
            AALStrukSelectReport selectReport = new AALStrukSelectReport();

            // The context lives only while the report is read; the resulting report object is used
            // after the context is disposed.
            using (AOMandantLohnContextCore ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
              {
              AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);
              selectReport = AMADBLOReport.SelectOne_NEU(ctx, new AMAMOLOReport() { AMAREReportID = ReportSelectedItem.AMAREReportID });
              }

            // If the database read reports an error, report stays null. No preview is shown and no
            // close message is sent, so the user stays in the dialog after the message box.
            if (selectReport.StrukError.Error == false)
              {
              if (selectReport != null)
                if (selectReport.Report != null)
                  {
                  report = selectReport.Report.Report;
                  }
              }
            else
              {
              // Resets the cursor before the modal message box so the wait cursor is not shown
              // while the user reads the error.
              AALGlobal.SetMouseCursorToNull();

              WinUIMessageBox.Show(
              Application.Current.MainWindow,
              selectReport.StrukError.Message,
              AOResource.TXT_Fehler,
              MessageBoxButton.OK,
              MessageBoxImage.Error);
              }
            }
          }
        else
          {
          report = AORETool.GetStandardReport(6400);
          }

        // Parameters are set and the preview opened only when a report was found.
        if (report != null)
          {
          if (report.Parameters != null)
            if (report.Parameters.Count > 0)
              {
              // Only parameters with these four names are changed; a report that lacks a name
              // simply leaves that option unused. Each match is reached again through the
              // parameter collection's name indexer.
              foreach (Parameter item in report.Parameters)
                {
                if (item.Name.Equals("parameterLohndatenSollHaben"))
                  {
                  if(menuParameter.LohndatenSollHabenSpalten == 0)
                    {
                    report.Parameters["parameterLohndatenSollHaben"].Value = "BetragSollHaben";
                    }
                  else
                    {
                    report.Parameters["parameterLohndatenSollHaben"].Value = "KontoSollHaben";
                    }

                  report.Parameters["parameterLohndatenSollHaben"].Visible = true;

                  // The Soll/Haben choice is hidden for payout-only vouchers and for vouchers with
                  // both contributions, where the value is fixed; otherwise it stays visible in
                  // the preview.
                  if (StartBuchungsbeleg.AMABBBelegInhalt == (short)BBBelegInhalt.NurAuszahlungen)
                    {
                    report.Parameters["parameterLohndatenSollHaben"].Visible = false;
                    }
                  else if (StartBuchungsbeleg.AMABBBeitragsSteuerung == (short)BBTypBeitragssteuerung.ArbeitnehmerUndArbeitgeberBeitrag)
                    {
                    report.Parameters["parameterLohndatenSollHaben"].Visible = false;
                    }
                  else
                    {
                    report.Parameters["parameterLohndatenSollHaben"].Visible = true;
                    }
                  }

                if (item.Name.Equals("parameterLohndatenDarstellungsart"))
                  {
                  if (menuParameter.LohndatenDetaillierungsgrad == 0)
                    {
                    report.Parameters["parameterLohndatenDarstellungsart"].Value = "ProLohnart";
                    }
                  else
                    {
                    report.Parameters["parameterLohndatenDarstellungsart"].Value = "ProMitarbeiter";
                    }

                  report.Parameters["parameterLohndatenDarstellungsart"].Visible = true;

                  // The presentation choice matters only for wage data, so it is hidden when the
                  // voucher contains only payouts.
                  if (StartBuchungsbeleg.AMABBBelegInhalt == (short)BBBelegInhalt.NurAuszahlungen)
                    {
                    report.Parameters["parameterLohndatenDarstellungsart"].Visible = false;
                    }
                  }

                if (item.Name.Equals("parameterAuszahlungInhalt"))
                  {
                  // Mapping: account summary only gives "Belastungskonto", per-employee proof only
                  // gives "Zahlungsnachweis", and every other combination gives "Beide". Both
                  // flags false is reported as an error by the validation, which keeps OK disabled
                  // once the indexer has run for these properties.
                  if(menuParameter.AuszahlungZusammengefasstNachKonto == true && menuParameter.AuszahlungZahlungsnachweisJeMitarbeiter == false)
                    {
                    report.Parameters["parameterAuszahlungInhalt"].Value = "Belastungskonto";
                    }
                  else if (menuParameter.AuszahlungZusammengefasstNachKonto == false && menuParameter.AuszahlungZahlungsnachweisJeMitarbeiter == true)
                    {
                    report.Parameters["parameterAuszahlungInhalt"].Value = "Zahlungsnachweis";
                    }
                  else
                    {
                    report.Parameters["parameterAuszahlungInhalt"].Value = "Beide";
                    }

                  report.Parameters["parameterAuszahlungInhalt"].Visible = true;

                  // The payout content choice is hidden when the voucher contains only wage data.
                  if (StartBuchungsbeleg.AMABBBelegInhalt == (short)BBBelegInhalt.NurLohndaten)
                    {
                    report.Parameters["parameterAuszahlungInhalt"].Visible = false;
                    }
                  }
                if (item.Name.Equals("parameterAuszahlungNeueSeite"))
                  {
                  // The report parameter takes the checkbox value unchanged.
                  if (menuParameter.AuszahlungNeueSeite == true)
                    {
                    report.Parameters["parameterAuszahlungNeueSeite"].Value = true;
                    }
                  else
                    {
                    report.Parameters["parameterAuszahlungNeueSeite"].Value = false;
                    }

                  // Hidden by default and shown only for vouchers with both wage data and payouts,
                  // the only case where a page break between the two parts applies.
                  report.Parameters["parameterAuszahlungNeueSeite"].Visible = false;

                  if (StartBuchungsbeleg.AMABBBelegInhalt == (short)BBBelegInhalt.LohndatenUndAuszahlungen)
                    {
                    report.Parameters["parameterAuszahlungNeueSeite"].Visible = true;
                    }
                  }
                }
              }

          // The close request goes out before the data is loaded and the preview opens, so the
          // dialog closes and the preview then appears on its own.
          Messenger.Send(new CloseWIAuswBuchungsbelegViewMessage(MessageEnumCloseAction.Close));

          // The data source is built from the same menuParameter values that set the report
          // parameters, so the data and its presentation stay consistent.
          report.DataSource = GalneLor.Report.Lohn.Auswertungen.Buchungsbeleg.BuchungsbelegDaten.GetDatenBuchungsbeleg(menuParameter);
          AORETool.ShowRibbonPrintPreview(report, null);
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

    public bool OKCanExecute()
      {
      return AllPropertiesValid;
      }

    #endregion OKExecute

    #region AbbruchExecute

    /// <summary>
    /// Cancelling sets Result to null and closes the dialog without building a report.
    /// </summary>
    private void AbbruchExecute()
      {
      Result = null;
      Messenger.Send(new CloseWIAuswBuchungsbelegViewMessage(MessageEnumCloseAction.Close));
      }

    #endregion AbbruchExecute

    /// <summary>
    /// Restores every option to its default. It is called both on load and from AOCleanup, so a
    /// reused view model starts clean; setters raise notifications only for values that actually
    /// change.
    /// </summary>
    private void InitData()
      {
      try
        {
        DialogResult = false;
        Result = null;
        SelectedIndexLohndatenSollHabenSpalte = 0;
        SelectedIndexLohndatenDetaillierungsgrad = 0;
        LohndatenBuchungstextInklLohnartNr = true;
        AuszahlungZusammengefastNachKonto = true;
        AuszahlungZahlungsnachweisJeMitarbeiter = false;
        AuszahlungNeueSeite = false;
        // Cleared here and refilled by GetListReport in OnLoaded.
        ListReports = null;
        ReportSelectedItem = null;
        }
      catch (Exception ex)
        {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
      }

    /// <summary>
    /// The focus request names the column display combo box of the view; it goes through the
    /// default WeakReferenceMessenger, while closing uses this instance's Messenger.
    /// </summary>
    private void SetFocus()
      {
      AALGlobal.SetMouseCursorToNull();
      WeakReferenceMessenger.Default.Send(new SetFocusEelementWIAuswBuchungsbelegViewMessage("comboBoxEditSpaltenanzeige"));
      }

    /// <summary>
    /// The dialog is always editable: read-only mode is off, and its inverse flag is on for
    /// bindings that need the opposite value.
    /// </summary>
    private void SetNurAnzeigen()
      {
      NurAnzeigen = false;
      NurAnzeigenInvers = true;
      }

    private void SetTitel()
      {
      try
        {
        Titel = AOResource.BUT_Buchungsbeleg_drucken;
        }
      catch (Exception ex)
        {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
      }

    /// <summary>
    /// Takes a percentage and stores the converted value through the Opacity setter.
    /// </summary>
    private void SetOpacity(int pOpacityInProzent)
      {
      Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
      }

    /// <summary>
    /// Fills the report choice from the report tool and applies its preselected report if there is
    /// one. It then shows the report group only when there is a real choice. Example: a list of 1
    /// report gives Collapsed, so ReportID is not validated and OK does not depend on a report
    /// selection.
    /// </summary>
    public void GetListReport(int pModulID, int pReportTyp)
      {
      try
        {
        var erg = AORETools.GetListReport(pModulID, pReportTyp);
        ListReports = erg.ListReport;
        if(erg.AuswahlReport != null)
          {
          ReportID = erg.AuswahlReport.AMAREReportID;
          // FirstOrDefault yields null if the preselected ID is not in the list; OKExecute then
          // falls back to the standard report.
          ReportSelectedItem = ListReports.Where(w => w.AMAREReportID == ReportID).FirstOrDefault();
          }

        // A null or empty list, or a single entry, collapses the group.
        if (ListReports != null && ListReports.Count > 1)
          {
          VisibilityGroupReport = Visibility.Visible;
          }
        else
          {
          VisibilityGroupReport = Visibility.Collapsed;
          }
        }
      catch (Exception ex)
        {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
      }

    /// <summary>
    /// Collapses all four groups first so that each call starts from the same state, then opens the
    /// groups that fit the voucher. Example: LohndatenUndAuszahlungen with NurArbeitnehmerBeitrag
    /// shows all four; NurAuszahlungen shows only the payout group; a null voucher leaves all
    /// collapsed.
    /// </summary>
    private void SetVisibilityEingaben()
      {
      try
        {
        VisibilityLohndaten = Visibility.Collapsed;
        VisibilityAuszahlungen = Visibility.Collapsed;
        VisibilitySpaltenanzeige = Visibility.Collapsed;
        VisibilityAuszahlungenNeueSeite = Visibility.Collapsed;

        if (StartBuchungsbeleg != null)
          {
          if(StartBuchungsbeleg.AMABBBelegInhalt == (short)BBBelegInhalt.NurLohndaten || StartBuchungsbeleg.AMABBBelegInhalt == (short)BBBelegInhalt.LohndatenUndAuszahlungen)
            {
            VisibilityLohndaten = Visibility.Visible;
            
            // The Soll/Haben column choice is offered only for employee-contribution-only
            // vouchers; with both contributions OKExecute fixes the value at 1.
            if(StartBuchungsbeleg.AMABBBeitragsSteuerung == (short)BBTypBeitragssteuerung.NurArbeitnehmerBeitrag)
              {
              VisibilitySpaltenanzeige = Visibility.Visible;
              }
            }

          if (StartBuchungsbeleg.AMABBBelegInhalt == (short)BBBelegInhalt.NurAuszahlungen || StartBuchungsbeleg.AMABBBelegInhalt == (short)BBBelegInhalt.LohndatenUndAuszahlungen)
            {
            VisibilityAuszahlungen = Visibility.Visible;
            }

          if (StartBuchungsbeleg.AMABBBelegInhalt == (short)BBBelegInhalt.LohndatenUndAuszahlungen)
            {
            VisibilityAuszahlungenNeueSeite = Visibility.Visible;
            }
          }
        }
      catch (Exception ex)
        {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
      }

    #endregion Initialisierung

    #region Validierung IDataErrorInfo

    /// <summary>
    /// Setzt die Fehlerangaben zurück und gibt den Wert true zurück
    /// </summary>
    /// <returns>bool</returns>
    private bool IsValidateOK()
      {
      bool isValid = true;
      string errorString = string.Empty;

      MErrorElement = string.Empty;
      MErrorText = string.Empty;

      return isValid;
      }

    /// <summary>
    /// Fügt alle , die validiert werden müssen, in das KeyValuePair ein.Alle Properties, die nicht in das Dictonary im Ctor initialisiert werden, werden nicht validiert.
    /// Der Wert hinter dem Komma sagt, ob die Property valide ist oder nicht.
    /// </summary>
    private void InitValidateDictonary()
      {
      // Clearing first keeps a repeated call from throwing on Add with duplicate keys.
      ValidProperties.Clear();

      // Each of the three starts as invalid, so OK stays disabled until the indexer has been
      // called for each of them without an error.
      ValidProperties.Add(AuszahlungZusammengefastNachKontoPropertyName, false);
      ValidProperties.Add(AuszahlungZahlungsnachweisJeMitarbeiterPropertyName, false);
      ValidProperties.Add(ReportIDPropertyName, false);
      }

    /// <summary>
    /// Überprüft alle Einträge in das KeyValuePair. Sind alle eingetragenen Werte valid, so wird für AllPropertiesValid true gesetzt.
    /// </summary>
    private void ValidateProperties()
      {
      // Stops at the first invalid entry; a dictionary with no entries skips the loop and yields
      // true.
      foreach (bool f in ValidProperties.Values)
        {
        if (f == false)
          {
          AllPropertiesValid = false;
          return;
          }
        }

      AllPropertiesValid = true;
      }

    /// <summary>
    /// Hier können Abfragen angelegt werden, die nicht über Attribute laufen.
    /// </summary>
    /// <param name="name">Propertyname des zu überprüfenden Properties</param>
    /// <returns>error string</returns>
    public string ValidationDetail(string name)
      {
      // Returns null, meaning valid, for any name without a rule; the first rule that fails
      // returns its resource message.
      string errorString = null;

      // V A L I D A T I O N  auf leere Properties die ausgefüllt sein müssen

      if (name == AuszahlungZusammengefastNachKontoPropertyName)
        {
        // The same both-false check appears for both flags, so the error marker shows on whichever
        // checkbox the binding asks about.
        if(AuszahlungZusammengefastNachKonto == false && AuszahlungZahlungsnachweisJeMitarbeiter == false)
          {
          return AOResource.VAL_BuchungsbelegDrucken_Auszahlung_Inhalt_Detaillierungsgrad_Muss;
          }
        }

      if (name == AuszahlungZahlungsnachweisJeMitarbeiterPropertyName)
        {
        if (AuszahlungZahlungsnachweisJeMitarbeiter == false && AuszahlungZusammengefastNachKonto == false)
          {
          return AOResource.VAL_BuchungsbelegDrucken_Auszahlung_Inhalt_Detaillierungsgrad_Muss;
          }
        }

      if (name == ReportIDPropertyName)
        {
        // A report is required only while the choice is visible, that is, when more than one
        // report is offered.
        if(VisibilityGroupReport == Visibility.Visible)
          {
          // Treats 0 the same as null, so an ID of 0 never counts as a selection.
          if (ReportID == null || ReportID== 0)
            {
            return AOResource.VAL_Report_Muss;
            }
          }
        }

      return errorString;
      }

    /// <summary>
    /// Returns null, so there is never an object-level error; all errors are reported per property
    /// through the indexer.
    /// </summary>
    public string Error
      {
      get
        {
        return null;
        }
      }

    /// <summary>
    /// Der Indexer behandelt alle validationen
    /// </summary>
    /// <param name="name">Property</param>
    /// <returns>ErrorDetails bei Fehler</returns>
    public string this[string name]
      {
      // Besides returning the message, each call records the result, recomputes AllPropertiesValid
      // and refreshes OK. Names without a rule are added to the dictionary as valid, so they never
      // block OK.
      get
        {
        string errorString = null;

        errorString = this.ValidationDetail(name);
        // The indexer assignment adds the key if it is missing, so this never throws for a name
        // that was not registered in InitValidateDictonary.
        ValidProperties[name] = String.IsNullOrEmpty(errorString) ? true : false;
        ValidateProperties();
        OKCommand.NotifyCanExecuteChanged();

        return errorString;
        }
      }

    #endregion Validierung IDataErrorInfo

    /// <summary>
    /// Resets the options, removes every message registration of this instance, and then runs the
    /// recipient's deactivation.
    /// </summary>
    public void AOCleanup()
      {
      InitData();
      this.Messenger.UnregisterAll(this);
      this.OnDeactivated();
      }
    }
  }
