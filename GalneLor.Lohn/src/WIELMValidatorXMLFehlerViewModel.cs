/*
 * Backs a dialog that shows a validation error text, can copy that text to the clipboard, and on
 * the Ja command writes a held XML stream to a file the user chooses. The caller fills the Start*
 * properties. LoadedCommand then copies them into XMLStream and AnzeigeTextPlain, applies the
 * user's font, zoom and Enter-key settings, sets the title and sends a message asking the view to
 * focus the Ja button. Ja, Nein and Abbruch set Result and close the view by sending a close
 * message, and Ja closes only after the file has been saved. AOCleanup drops all messenger
 * registrations of this instance.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Dialogs;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Xml;
namespace GalneLor.Lohn;

/// <summary>
/// ObservableRecipient supplies the Messenger through which Ja, Nein and Abbruch send the close
/// message, and IAOCleanup requires the AOCleanup teardown at the end.
/// </summary>
public class WIELMValidatorXMLFehlerViewModel : ObservableRecipient, IAOCleanup
{
  #region Property

  #region Commands

  public RelayCommand LoadedCommand { get; private set; }

  public RelayCommand InZwischablageKopierenCommand { get; private set; }

  public RelayCommand<System.ComponentModel.CancelEventArgs> CloseCommand { get; private set; }

  public RelayCommand JaCommand { get; private set; }

  public RelayCommand NeinCommand { get; private set; }

  public RelayCommand AbbruchCommand { get; private set; }

  #endregion //Commands

  #region StartProperty

      public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
      /// <summary>
      /// Starts as a new Window rather than null, so StartOwnerWindow returns a Window object until
      /// a caller assigns something else.
      /// </summary>
      private Window _startOwnerWindow = new Window();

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

      public const string StartUebertragungsStartDatumPropertyName = "StartUebertragungsStartDatum";
      /// <summary>
      /// When left null, Ja stamps the default file name with the current time; otherwise this
      /// value is used, down to the minute but without seconds.
      /// </summary>
      private DateTime? _startUebertragungsStartDatum = null;

    public DateTime? StartUebertragungsStartDatum
    {
      get
      {
    	return _startUebertragungsStartDatum;
      }
      set
      {
        if (_startUebertragungsStartDatum == value)
    	{
    	  return;
    	}
        _startUebertragungsStartDatum = value;
        OnPropertyChanged(StartUebertragungsStartDatumPropertyName);
      }
    }

      public const string StartXMLStreamPropertyName = "StartXMLStream";
      /// <summary>
      /// Read only by SetDaten during load, so a stream assigned after LoadedCommand has run never
      /// reaches XMLStream, which is what Ja saves from.
      /// </summary>
      private MemoryStream _startXMLStream = null;

    public MemoryStream StartXMLStream
    {
      get
      {
    	return _startXMLStream;
      }
      set
      {
        if (_startXMLStream == value)
    	{
    	  return;
    	}
        _startXMLStream = value;
          OnPropertyChanged(StartXMLStreamPropertyName);
      }
    }

    private string _startXMLValidatorFehlerText = string.Empty;
    public const string StartXMLValidatorFehlerTextPropertyName = "StartXMLValidatorFehlerText";
    
    /// <summary>
    /// The copy command's enabled state is not tied to this setter; it follows the text only when
    /// NotifyCanExecuteChanged is raised, which OnLoaded does once.
    /// </summary>
    public string StartXMLValidatorFehlerText
    {
      get
      {
    	return _startXMLValidatorFehlerText;
      }
      set
      {
        if (_startXMLValidatorFehlerText == value)
    	{
    	  return;
    	}
        _startXMLValidatorFehlerText = value;
        OnPropertyChanged(StartXMLValidatorFehlerTextPropertyName);
      }
    }

#endregion //StartProperty

    public const string XMLStreamPropertyName = "XMLStream";
    private MemoryStream _xMLStream = null;
    private string _AnzeigeTextPlain = string.Empty;
    public const string AnzeigeTextPlainPropertyName = "AnzeigeTextPlain";

    /// <summary>
    /// After load this refers to the same MemoryStream object as StartXMLStream; Ja rewinds and
    /// reads it, which moves that shared stream's position.
    /// </summary>
    public MemoryStream XMLStream
    {
      get
      {
    	return _xMLStream;
      }
      set
      {
        if (_xMLStream == value)
    	{
    	  return;
    	}
        _xMLStream = value;
          OnPropertyChanged(XMLStreamPropertyName);
      }
    }

    public string AnzeigeTextPlain
    {
      get
      {
    	return _AnzeigeTextPlain;
      }
      set
      {
        if (_AnzeigeTextPlain == value)
    	{
    	  return;
    	}
        _AnzeigeTextPlain = value;
        OnPropertyChanged(AnzeigeTextPlainPropertyName);
      }
    }

   private bool _result = false;
   public const string ResultPropertyName = "Result";

    /// <summary>
    /// Ja sets this to true before the save dialog opens, so it stays true when the user cancels
    /// the dialog and the view remains open; Nein and Abbruch set it to false.
    /// </summary>
    public bool Result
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

   private bool _dialogResult = false;
    public const string DialogResultPropertyName = "DialogResult";

    public bool DialogResult
    {
      get
      {
    	return _dialogResult;
      }
      set
      {
        if (_dialogResult == value)
    	{
    	  return;
    	}
        _dialogResult = value;
          OnPropertyChanged(DialogResultPropertyName);
      }
    }

      public const string NurAnzeigenPropertyName = "NurAnzeigen";
      private bool _nurAnzeigen = false;

    public bool NurAnzeigen
    {
      get
      {
    	return _nurAnzeigen;
      }
      set
      {
        if (_nurAnzeigen == value)
    	{
    	  return;
    	}
        _nurAnzeigen = value;
          OnPropertyChanged(NurAnzeigenPropertyName);
      }
    }

      public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
      private bool _nurAnzeigenInvers = false;

    public bool NurAnzeigenInvers
    {
      get
      {
    	return _nurAnzeigenInvers;
      }
      set
      {
        if (_nurAnzeigenInvers == value)
    	{
    	  return;
    	}
        _nurAnzeigenInvers = value;
          OnPropertyChanged(NurAnzeigenInversPropertyName);
      }
    }

    public const string TitelPropertyName = "Titel";
    private string _titel = string.Empty;

    public string Titel
    {
      get
      {
    	return _titel;
      }
      set
      {
        if (_titel == value)
    	{
    	  return;
    	}
        _titel = value;
        OnPropertyChanged(TitelPropertyName);
      }
    }

    public const string TextPropertyName = "Text";
    private string _text = string.Empty;

    public string Text
    {
      get
      {
    	return _text;
      }
      set
      {
        if (_text == value)
    	{
    	  return;
    	}
        _text = value;
        OnPropertyChanged(TextPropertyName);
      }
    }

    public const string FontFamilyPropertyName = "FontFamily";
    /// <summary>
    /// Taken from the user configuration at construction and read again in OnLoaded, so a
    /// configuration change between the two is applied.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

    public string FontFamily
    {
      get
      {
    	return _fontFamily;
      }
      set
      {
        if (_fontFamily == value)
    	{
    	  return;
    	}
        _fontFamily = value;
          OnPropertyChanged(FontFamilyPropertyName);
      }
    }

    public const string ZoomValuePropertyName = "ZoomValue";
    /// <summary>
    /// Starts at 1 and is replaced by AALGlobal.GLAktuellerZoomValue when the view loads.
    /// </summary>
    private double _zoomValue = 1;

    public double ZoomValue
    {
      get
      {
    	return _zoomValue;
      }
      set
      {
        if (_zoomValue == value)
    	{
    	  return;
    	}
        _zoomValue = value;
          OnPropertyChanged(ZoomValuePropertyName);
      }
    }

    public const string OpacityPropertyName = "Opacity";
    private double _opacity = 1;

    public double Opacity
    {
      get
      {
        return _opacity;
      }
      set
      {
        if (_opacity == value)
        {
          return;
        }
        _opacity = value;
        OnPropertyChanged(OpacityPropertyName);
      }
    }

    public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
    /// <summary>
    /// Same pattern as FontFamily: the initial configuration value is refreshed from the
    /// configuration in OnLoaded.
    /// </summary>
    private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

    public bool EnterKeyTraversal
    {
      get
      {
    	return _enterKeyTraversal;
      }
      set
      {
        if (_enterKeyTraversal == value)
    	{
    	  return;
    	}
        _enterKeyTraversal = value;
        OnPropertyChanged(EnterKeyTraversalPropertyName);
      }
    }

    #endregion //Property
    
    #region "Methoden"
    
    #region public Methoden

    public WIELMValidatorXMLFehlerViewModel()
    {
      
      //Commands
      LoadedCommand = new RelayCommand(OnLoaded);
      // CanExecute keeps copying disabled while StartXMLValidatorFehlerText is null or empty.
      InZwischablageKopierenCommand = new RelayCommand(InZwischanablageKopierenExecute, InZwischanablageKopierenCanExecute);
      CloseCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(OnClose);

      JaCommand = new RelayCommand(JaExecute);
      NeinCommand = new RelayCommand(NeinExecute);
      AbbruchCommand = new RelayCommand(AbbruchExecute);

    }

    #endregion //public Methoden
    
    #region private Methoden
    
    /// <summary>
    /// Runs once the view has loaded; the Start* properties must be set before this, because
    /// SetDaten copies them only here.
    /// </summary>
    private void OnLoaded()
    {
      EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
      FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
      ZoomValue = AALGlobal.GLAktuellerZoomValue;
      SetDaten();
      // The error text can be set after the command was built, so re-querying here makes the copy
      // button reflect it.
      InZwischablageKopierenCommand.NotifyCanExecuteChanged();
      SetTitel();
      SetFocus();
      AALGlobal.SetMouseCursorToNull();
    }


    /// <summary>
    /// Leaves closing unblocked in every case; no check of Result or of the stream is made.
    /// </summary>
    private void OnClose(System.ComponentModel.CancelEventArgs e)
    {
      e.Cancel = false;
    }


    /// <summary>
    /// Does nothing while XMLStream is null, for example when no start stream was supplied.
    /// </summary>
    private void JaExecute()
    {
      if (XMLStream != null)
      {
        Result = true;
        var _UebertragungsStartDatum = DateTime.Now;
        if (StartUebertragungsStartDatum.HasValue)
        {
          _UebertragungsStartDatum = StartUebertragungsStartDatum.GetValueOrDefault();
        }
        // Built as the resource prefix, an underscore, the calendar year, another underscore, then
        // the start time as twelve digits in yyyyMMddHHmm form.
        string _DefaultFilename = AOResource.DAT_ELM_EIV + "_" + AALGlobal.GLLOKalenderJahr.ToString() + "_" + _UebertragungsStartDatum.ToString("yyyyMMddHHmm");
        DXSaveFileDialog saveFileDialog = new()
        {
          InitialDirectory = string.Empty,
          Filter = "xml files (*.xml)|*.xml",
          FilterIndex = 2,
          RestoreDirectory = true,
          FileName = _DefaultFilename,
        };
        // A cancelled dialog or an empty file name ends the method here: nothing is written and
        // the view stays open, with Result already true.
        if (saveFileDialog.ShowDialog().GetValueOrDefault() == true && !string.IsNullOrEmpty(saveFileDialog.FileName))
        {
          // The stream may sit at its end after being written or read earlier; without rewinding,
          // Load would start reading there and find no content.
          XMLStream.Seek(0, SeekOrigin.Begin);
          // The XML is parsed and written back out rather than copied byte for byte;
          // PreserveWhitespace keeps whitespace nodes so the saved file keeps the stream's layout.
          XmlDocument _xmlDoc = new XmlDocument
          {
            PreserveWhitespace = true
          };
          _xmlDoc.Load(XMLStream);
          try
          {
            _xmlDoc.Save(saveFileDialog.FileName);
          }
          catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
          {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            AALGlobal.SetMouseCursorToNull();
            DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, ex.Message, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Error);
            return;
          }
          AALGlobal.SetMouseCursorToNull();
          DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Datei_Erfolgreich_erstellt, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
          // Closing happens only after a successful save and the confirmation box.
          Messenger.Send(new CloseWIELMValidatorXMLFehlerViewMessage(MessageEnumCloseAction.ProgrammAusfuehren));
        }
      }
    }


    /// <summary>
    /// Nein and Abbruch behave identically: they set Result to false and send a close message, and
    /// no file is written.
    /// </summary>
    private void NeinExecute()
    {
      Result = false;
      Messenger.Send(new CloseWIELMValidatorXMLFehlerViewMessage(MessageEnumCloseAction.ProgrammAusfuehren));
    }


    private void AbbruchExecute()
    {
      Result = false;
      Messenger.Send(new CloseWIELMValidatorXMLFehlerViewMessage(MessageEnumCloseAction.ProgrammAusfuehren));
    }

    #region Command InZwischablageKopieren

    /// <summary>
    /// Writes through the Windows Forms clipboard; the empty check repeats the CanExecute rule for
    /// direct calls.
    /// </summary>
    private void InZwischanablageKopierenExecute()
    {
        if (!string.IsNullOrEmpty(StartXMLValidatorFehlerText))
        {
          System.Windows.Forms.Clipboard.SetText(StartXMLValidatorFehlerText);
        }
    }


    private bool InZwischanablageKopierenCanExecute()
    {
      if (string.IsNullOrEmpty(StartXMLValidatorFehlerText))
        return false;
      return true;
    }

    #endregion //Command InZwischablageKopieren
    
    #region Methoden

    /// <summary>
    /// A failure while reading the resource is logged and leaves Titel at its previous value.
    /// </summary>
    private void SetTitel()
    {
      try
      {
        Titel = AOResource.TXT_Validierungsfehler;
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
      }
    }


    /// <summary>
    /// The target is sent as the string "buttonJa", so renaming that button in the view means
    /// changing this literal too.
    /// </summary>
    private void SetFocus()
    {
      AALGlobal.SetMouseCursorToNull();
      WeakReferenceMessenger.Default.Send(new SetFocusEelementWIELMValidatorXMLFehlerViewMessage("buttonJa"));
    }


    /// <summary>
    /// A null or empty error text leaves AnzeigeTextPlain as an empty string rather than null;
    /// failures are logged, not rethrown.
    /// </summary>
    private void SetDaten()
    {
      try
      {
        XMLStream = StartXMLStream;
        AnzeigeTextPlain = string.Empty;
        if (!string.IsNullOrEmpty(StartXMLValidatorFehlerText))
        {          
            AnzeigeTextPlain = StartXMLValidatorFehlerText;
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
      }
    }

    #endregion //Methoden

    #endregion //private Methoden

    #region - AOCleanup -

    /// <summary>
    /// Removes every messenger registration of this instance, then runs ObservableRecipient's
    /// deactivation hook.
    /// </summary>
    public void AOCleanup()
    {
      Messenger.UnregisterAll(this);
      OnDeactivated();
    }

    #endregion //AOCleanup
    
    #endregion //Methoden
  }
