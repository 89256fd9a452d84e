/*
 * Drives one wizard page where the user picks how an electronic salary report is sent: the PIV
 * option, which leads on to the next page, or one of the two EIV options, which end the wizard
 * with or without saving an XML file. Running LoadedCommand builds the header and shows the
 * withholding-tax preview when a QST institution is a recipient. It then resets the choices and
 * reads the transmitter configuration from the client database to describe the target environment.
 * Picking a directory rebuilds the full target file path. WPF validation through the
 * IDataErrorInfo indexer records each property's result in a dictionary, and that result decides
 * whether Finish is enabled while an EIV option is selected.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Dialogs;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GalneLor.Lohn
{
  public class UCELMUebermittlungsArtViewModel : WizardSeiteBase1, IDataErrorInfo
  {
    #region private-member-datafields

    /// <summary>
    /// Maps a property name to its last validation result; InitValidateDictonary registers only
    /// ZielVerzeichnis, but the indexer adds or overwrites an entry for every name the bindings ask
    /// about, so AllPropertiesValid covers all of them.
    /// </summary>
    Dictionary<string, bool> ValidProperties;

    string MErrorElement = string.Empty;
    string MErrorText = string.Empty;

    private string _nullText = Resources.Resources.AOResource.TXT_Pflichtfeld;
    /// <summary>
    /// Starts as true, the same default InitUebertragungsArtDaten sets, so the first reset does not
    /// run the setter's button logic.
    /// </summary>
    private bool _isCheckedPIV = true;
    private string _zielVerzeichnis = string.Empty;
    private Visibility _visibilityVorschauLohnmeldungQST = Visibility.Collapsed;

    #endregion

    #region public-member-datafields

    /// <summary>
    /// Must be assigned before LoadedCommand runs; SetHeader and SetZiel check it for null, while
    /// the QST visibility step and the QST report rely on it and log the exception when it is
    /// missing.
    /// </summary>
    public WIElektronischeMeldungErstellenViewModel ParentViewModel { get; set; }

    public override string Description { get { return Resources.Resources.AOResource.TXT_Wizard_ELMErstellen_Daten; } }

    public RelayCommand LoadedCommand { get; private set; }

    public RelayCommand VerzeichnisDurchsuchenCommand { get; private set; }
    public RelayCommand QSTReportCommand { get; private set; }

    #endregion

    #region public-calculated-properties

    public const string AllPropertiesValidPropertyName = "AllPropertiesValid";

    private bool _allPropertiesValid;

    /// <summary>
    /// Written only by ValidateProperties, which the indexer calls on every validation query.
    /// </summary>
    public bool AllPropertiesValid
    {
      get { return _allPropertiesValid; }
      set
      {
        if (_allPropertiesValid == value)
        {
          return;
        }

        _allPropertiesValid = value;
        OnPropertyChanged(AllPropertiesValidPropertyName);
      }
    }

    public const string NullTextPropertyName = "NullText";

    public string NullText
    {
      get
      {
        return _nullText;
      }

      set
      {
        if (_nullText == value)
          return;

        _nullText = value;

        OnPropertyChanged(NullTextPropertyName);
      }
    }

    public const string TransmitterKonfigurationPropertyName = "TransmitterKonfiguration";

    private AMAMOLOTransmitterKonfiguration _transmitterKonfiguration;

    public AMAMOLOTransmitterKonfiguration TransmitterKonfiguration
    {
      get
      {
        return _transmitterKonfiguration;
      }

      set
      {
        if (_transmitterKonfiguration == value)
          return;

        _transmitterKonfiguration = value;

        OnPropertyChanged(TransmitterKonfigurationPropertyName);
      }
    }

    public const string IsCheckedPIVPropertyName = "IsCheckedPIV";

    /// <summary>
    /// Selecting PIV shows and enables Next and hides Finish; clearing it shows Finish and hides
    /// and disables Next, so Finish then depends on the indexer's validation.
    /// </summary>
    public bool IsCheckedPIV
    {
      get
      {
        return _isCheckedPIV;
      }

      set
      {
        if (_isCheckedPIV == value)
          return;

        _isCheckedPIV = value;

        OnPropertyChanged(IsCheckedPIVPropertyName);
        // Raising ZielVerzeichnis here makes WPF query this["ZielVerzeichnis"] again, so the
        // directory rule, which applies only when saving, is checked again and CanFinish
        // recomputed under the new option.
        OnPropertyChanged(ZielVerzeichnisPropertyName);

        if (_isCheckedPIV == true)
        {
          ShowFinish = false;
          ShowNext = true;
          CanNext = true;
        }
        else
        {
          ShowFinish = true;
          ShowNext = false;
          CanNext = false;
        }
      }
    }

    public const string IsCheckedEIVMitSpeicherungPropertyName = "IsCheckedEIVMitSpeicherung";

    private bool _isCheckedEIVMitSpeicherung;

    public bool IsCheckedEIVMitSpeicherung
    {
      get
      {
        return _isCheckedEIVMitSpeicherung;
      }

      set
      {
        if (_isCheckedEIVMitSpeicherung == value)
          return;

        _isCheckedEIVMitSpeicherung = value;

        OnPropertyChanged(IsCheckedEIVMitSpeicherungPropertyName);
        // Same reason as in IsCheckedPIV: raising ZielVerzeichnis re-runs validation, so turning
        // saving on immediately flags an empty or unusable directory.
        OnPropertyChanged(ZielVerzeichnisPropertyName);
      }
    }

    public const string IsCheckedEIVOhneSpeicherungPropertyName = "IsCheckedEIVOhneSpeicherung";

    private bool _isCheckedEIVOhneSpeicherung;

    public bool IsCheckedEIVOhneSpeicherung
    {
      get
      {
        return _isCheckedEIVOhneSpeicherung;
      }

      set
      {
        if (_isCheckedEIVOhneSpeicherung == value)
          return;

        _isCheckedEIVOhneSpeicherung = value;

        OnPropertyChanged(IsCheckedEIVOhneSpeicherungPropertyName);
        OnPropertyChanged(ZielVerzeichnisPropertyName);
      }
    }

    public const string TextBlockUmgebungPropertyName = "TextBlockUmgebung";

    private TextBlock _textBlockUmgebung;

    /// <summary>
    /// A TextBlock built in code by GetTransmitterKonfiguration with a bold environment title and
    /// explanatory text; null after a reset or when no configuration is found.
    /// </summary>
    public TextBlock TextBlockUmgebung
    {
      get
      {
        return _textBlockUmgebung;
      }

      set
      {
        if (_textBlockUmgebung == value)
          return;

        _textBlockUmgebung = value;

        OnPropertyChanged(TextBlockUmgebungPropertyName);
      }
    }

    public const string ZielVerzeichnisPropertyName = "ZielVerzeichnis";

    public string ZielVerzeichnis
    {
      get
      {
        return _zielVerzeichnis;
      }

      set
      {
        if (_zielVerzeichnis == value)
          return;

        _zielVerzeichnis = value;

        OnPropertyChanged(ZielVerzeichnisPropertyName);

        // Every real change rebuilds Ziel; because the setter returns early on equal values,
        // assigning the same directory again does not rebuild it.
        SetZiel(AALGlobal.GLAktuelleMandantenID);
      }
    }

    public const string ZielPropertyName = "Ziel";

    private string _ziel;

    /// <summary>
    /// Full path of the XML file to write, or empty when no directory is chosen; SetZiel is its
    /// only source in this class.
    /// </summary>
    public string Ziel
    {
      get
      {
        return _ziel;
      }

      set
      {
        if (_ziel == value)
          return;

        _ziel = value;

        OnPropertyChanged(ZielPropertyName);
      }
    }

    public const string VisibilityVorschauLohnmeldungQSTPropertyName = "VisibilityVorschauLohnmeldungQST";

    public Visibility VisibilityVorschauLohnmeldungQST
    {
      get
      {
        return _visibilityVorschauLohnmeldungQST;
      }

      set
      {
        if (_visibilityVorschauLohnmeldungQST == value)
          return;

        _visibilityVorschauLohnmeldungQST = value;

        OnPropertyChanged(VisibilityVorschauLohnmeldungQSTPropertyName);
      }
    }
    #endregion

    #region Construcor, Destructor

    public UCELMUebermittlungsArtViewModel()
    {
      LoadedCommand = new RelayCommand(new Action(OnLoaded));
      VerzeichnisDurchsuchenCommand = new RelayCommand(VerzeichnisDurchsuchenExecute, VerzeichnisDurchsuchenCanExecute);
      QSTReportCommand = new RelayCommand(QSTReportExecute, QSTReportCanExecute);

      // The dictionary must exist before InitValidateDictonary fills it.
      ValidProperties = new Dictionary<string, bool>();
      InitValidateDictonary();
    }
    #endregion

    #region properties

    private void OnLoaded()
    {
      try
      {
        // Order matters: InitUebertragungsArtDaten sets TransmitterKonfiguration to null, so
        // loading the configuration must come after the reset or it would be cleared again.
        Header = SetHeader();

        SetVisibilityVorschauLohnmeldungQST();

        InitUebertragungsArtDaten();

        GetTransmitterKonfiguration();
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
    }

    public bool VerzeichnisDurchsuchenCanExecute()
    {
      return true;
    }

    void VerzeichnisDurchsuchenExecute()
    {
      try
      {
        // Opens the directory browser preselected with the current directory, if any; only a
        // confirmed choice is taken over, and the ZielVerzeichnis setter then rebuilds Ziel and
        // triggers validation.
        DXFolderBrowserDialog folderBrowserDialog = new DXFolderBrowserDialog();
        folderBrowserDialog.Description = Resources.Resources.AOResource.TXT_Selektieren_Verzeichnis;
        folderBrowserDialog.ShowNewFolderButton = true;

        if (!string.IsNullOrEmpty(ZielVerzeichnis))
        {
          folderBrowserDialog.SelectedPath = ZielVerzeichnis;
        }
        else
        {
          folderBrowserDialog.SelectedPath = string.Empty;
        }

        bool? result = folderBrowserDialog.ShowDialog();

        if (result == true)
        {
          ZielVerzeichnis = folderBrowserDialog.SelectedPath;
        }
      }

      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
    }

    public bool QSTReportCanExecute()
    {
      return true;
    }

    void QSTReportExecute()
    {
      try
      {
        // Works only once the XML preparation page has produced a stream; ELM version 40 and 50
        // each use their own preview generator, any other version does nothing, and the finally
        // block resets the wait cursor in every case.
        if (ParentViewModel.MELMXMLAufbereitenViewModel.XMLStream != null)
        {
          AALGlobal.SetMouseCursorToWait();

          if (AALGlobal.GLELMVersion == 40)
          {
            ELM.V4.AOLOViewgen.QuellensteuerNEU(null, ParentViewModel.MELMXMLAufbereitenViewModel.XMLStream);
          }
          else if (AALGlobal.GLELMVersion == 50)
          {
            ELM.V5_1.AOLOViewgen.QuellensteuerNEU(null, ParentViewModel.MELMXMLAufbereitenViewModel.XMLStream);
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

    #endregion

    #region methods

    public void InitUebertragungsArtDaten()
    {
      try
      {
        // Each reset goes through the setters, so only values that actually change raise
        // notifications; for example, with PIV already checked the button states are not applied
        // again here.
        IsCheckedPIV = true;
        IsCheckedEIVMitSpeicherung = false;
        IsCheckedEIVOhneSpeicherung = false;
        TextBlockUmgebung = null;
        // If the directory is already empty the setter returns early and SetZiel does not run,
        // which is why Ziel is cleared explicitly on the next line.
        ZielVerzeichnis = string.Empty;
        Ziel = null;
        TransmitterKonfiguration = null;
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
    }

    public void SetVisibilityVorschauLohnmeldungQST()
    {
      try
      {
        // Collapsed first so that reloading the page for a run without a QST recipient hides a
        // preview that was shown before.
        VisibilityVorschauLohnmeldungQST = Visibility.Collapsed;

        // an QST-Institution übermitteln?
        if (ParentViewModel.InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QSTSchweiz))
        {
          VisibilityVorschauLohnmeldungQST = Visibility.Visible;
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
    }

    /// <summary>
    /// Example: a parent header "A" gives "A - " plus the prepared-data text; a missing parent or
    /// an empty parent header gives the prepared-data text alone.
    /// </summary>
    public string SetHeader()
    {
      string lHeader = string.Empty;

      if (ParentViewModel != null)
      {
        lHeader = ParentViewModel.SetHeaderAllgemein();
      }

      if (string.IsNullOrEmpty(lHeader))
      {
        return Resources.Resources.AOResource.TXT_Aufbereitete_Daten;
      }

      return lHeader + " - " + Resources.Resources.AOResource.TXT_Aufbereitete_Daten;
    }

    private void GetTransmitterKonfiguration()
    {
      // Created before the query so every branch below fills the same instance before it is
      // assigned to TextBlockUmgebung.
      TextBlock lTextBlock = new TextBlock();

      try
      {
        using (AOMandantLohnContextCore db = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
        {
          AOMandantLohnContextCore.CheckDbConnectionOpen(db);

          AMAMOLOTransmitterKonfiguration lTransmitterKonfigurationSuche = new AMAMOLOTransmitterKonfiguration();
          // The configuration is looked up by AMATKVersionID 1 through a search object passed to
          // SelectOne.
          lTransmitterKonfigurationSuche.AMATKVersionID = 1; // von Brirelio

          TransmitterKonfiguration = AMADBLOTransmitterKonfiguration.SelectOne(db, lTransmitterKonfigurationSuche);
        }

        // When no configuration is found, TextBlockUmgebung keeps the null value from the reset
        // and no environment text is shown.
        if (TransmitterKonfiguration != null)
        {
          // Productive and Showcase each get their own title and text, while both individual-URL
          // target systems share one text in two parts; for any other value the empty TextBlock is
          // still assigned below.
          if (TransmitterKonfiguration.AMATDZielsystem == (int)AMAMOLOTransmitterKonfiguration.AMAMOEnumELMZielsystem.Produktiv)
          {
            lTextBlock.Inlines.Add(new Bold(new Run(Resources.Resources.AOResource.TXT_Transmitter_Umgebung_Produktiv)));
            lTextBlock.Inlines.Add(Environment.NewLine);
            lTextBlock.Inlines.Add(Resources.Resources.AOResource.TXT_Transmitter_Umgebung_Produktiv_Text);

            lTextBlock.TextWrapping = TextWrapping.Wrap;

            TextBlockUmgebung = lTextBlock;
          }
          else if (TransmitterKonfiguration.AMATDZielsystem == (int)AMAMOLOTransmitterKonfiguration.AMAMOEnumELMZielsystem.Showcase)
          {
            lTextBlock.Inlines.Add(new Bold(new Run(Resources.Resources.AOResource.TXT_Transmitter_Umgebung_Showcase)));
            lTextBlock.Inlines.Add(Environment.NewLine);
            lTextBlock.Inlines.Add(Resources.Resources.AOResource.TXT_Transmitter_Umgebung_Showcase_Text);

            lTextBlock.TextWrapping = TextWrapping.Wrap;

            TextBlockUmgebung = lTextBlock;
          }
          else if (TransmitterKonfiguration.AMATDZielsystem == (int)AMAMOLOTransmitterKonfiguration.AMAMOEnumELMZielsystem.IndividuellURLOffiziell || TransmitterKonfiguration.AMATDZielsystem == (int)AMAMOLOTransmitterKonfiguration.AMAMOEnumELMZielsystem.IndividuellURLTest)
          {
            lTextBlock.Inlines.Add(new Bold(new Run(Resources.Resources.AOResource.TXT_Transmitter_Umgebung_IndivURL)));
            lTextBlock.Inlines.Add(Environment.NewLine);
            lTextBlock.Inlines.Add(Resources.Resources.AOResource.TXT_Transmitter_Umgebung_IndivURL_Text01);
            lTextBlock.Inlines.Add(Environment.NewLine);
            lTextBlock.Inlines.Add(Resources.Resources.AOResource.TXT_Transmitter_Umgebung_IndivURL_Text02);
            lTextBlock.TextWrapping = TextWrapping.Wrap;
          }

          TextBlockUmgebung = lTextBlock;
        }
      }
      catch (Exception ex)
      {
        // Unlike the other methods, which only log, a failure here is shown to the user in a
        // message box over the main window.
        AALGlobal.SetMouseCursorToNull();
        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, ex.Message, Resources.Resources.AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
      }
      finally
      {
        AALGlobal.SetMouseCursorToNull();
      }
    }

    /// <summary>
    /// Builds the file name from the DAT_ELM_EIV resource, the payroll calendar year and a 12-digit
    /// yyyyMMddHHmm timestamp, joined by underscores, with ".xml" appended after the directory and
    /// a backslash; the timestamp is the transfer start date from the XML page when set, otherwise
    /// the current time.
    /// </summary>
    private void SetZiel(int pMandantID)
    {
      string lZielDateiname = string.Empty;

      try
      {
        // Cleared first so that a failure while building the name leaves Ziel null instead of an
        // old path.
        Ziel = null;

        DateTime lDate = DateTime.Now;

        if (ParentViewModel != null && ParentViewModel.MELMXMLAufbereitenViewModel != null)
        {
          if (ParentViewModel.MELMXMLAufbereitenViewModel.UebertragungsStartDatum != null)
          {
            lDate = (DateTime)ParentViewModel.MELMXMLAufbereitenViewModel.UebertragungsStartDatum;
          }
        }

        lZielDateiname = Resources.Resources.AOResource.DAT_ELM_EIV + "_" + AALGlobal.GLLOKalenderJahr.ToString() + "_" + lDate.ToString("yyyyMMddHHmm");

        Ziel = ZielVerzeichnis;

        // An empty directory leaves Ziel as an empty string, so no bare file name without a
        // directory is produced.
        if (!string.IsNullOrEmpty(Ziel))
        {
          Ziel = Ziel + @"\" + lZielDateiname + ".xml";
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
    }

    private bool IsValidateOK()
    {
      bool lResult = true;

      // Reset
      MErrorElement = string.Empty;
      MErrorText = string.Empty;

      return lResult;
    }

    private void InitValidateDictonary()
    {
      // Clearing first lets the method run again without Add throwing for an existing key.
      ValidProperties.Clear();

      ValidProperties.Add(ZielVerzeichnisPropertyName, true);
    }

    private void ValidateProperties()
    {
      // The first false entry makes AllPropertiesValid false; an empty dictionary counts as valid.
      foreach (bool lIsValid in ValidProperties.Values)
      {
        if (lIsValid == false)
        {
          AllPropertiesValid = false;
          return;
        }
      }

      AllPropertiesValid = true;

      return;
    }

    #endregion

    #region IDataErrorInfo

    /// <summary>
    /// Only ZielVerzeichnis is validated, and only while EIV with saving is selected; the checks
    /// run in order (blank, not existing, not writable), the first failing one returns its message,
    /// and every other case returns null.
    /// </summary>
    public string ValidationDetail(string name)
    {
      string lResult = null;

      if (name == ZielVerzeichnisPropertyName)
      {
        if (IsCheckedEIVMitSpeicherung)
        {
          if (string.IsNullOrWhiteSpace(_zielVerzeichnis))
          {
            return Resources.Resources.AOResource.VAL_Verzeichnis_Muss;
          }
          else if (!AALGlobal.PathExist(ZielVerzeichnis))
          {
            return string.Format(Resources.Resources.AOResource.VAL_Verzeichnis_nicht_Vorhanden, ZielVerzeichnis);
          }
          else if (!AALGlobal.IsDirectoryWritable(ZielVerzeichnis))
          {
            return string.Format(Resources.Resources.AOResource.VAL_Zugriff_Verzeichnis_verweigert, ZielVerzeichnis);
          }
        }
      }

      return lResult;
    }

    /// <summary>
    /// No object-level error is reported; all messages come from the indexer per property.
    /// </summary>
    public string Error
    {
      get
      {
        return null;
      }
    }

    // Das ist eine Standard-Schnittstelle (IDataErrorInfo)
    public string this[string name]
    {
      // Besides returning the message, each query records the result, recomputes
      // AllPropertiesValid and, with either EIV option selected, sets CanFinish from it; under
      // PIV, CanFinish is left as it is. Example: EIV with saving and a blank directory gives the
      // required-directory message, a false entry and CanFinish false, while EIV without saving
      // always validates, so CanFinish becomes true.
      get
      {
        string result = null;

        result = ValidationDetail(name);

        ValidProperties[name] = string.IsNullOrEmpty(result) ? true : false;

        ValidateProperties();

        if (IsCheckedEIVMitSpeicherung || IsCheckedEIVOhneSpeicherung)
        {
          if (AllPropertiesValid)
          {
            CanFinish = true;
          }
          else
          {
            CanFinish = false;
          }
        }

        return result;
      }
    }
    #endregion
  }
}
