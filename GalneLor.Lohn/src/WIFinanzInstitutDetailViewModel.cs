/*
 * Hosts a finance-institution account detail view inside a window. OnLoaded first subscribes to
 * opacity messages, then copies font and zoom from the global settings. It then derives the
 * read-only flags from the user's permission and the title from the start account. Last, it builds
 * a UCFinanzInstitutKontoDetailView whose DataContext is a new child view model that gets the same
 * owner window and account. OnClose asks for confirmation when that child reports unsaved changes,
 * dimming the window while the prompt is open. AOCleanup passes cleanup on to the hosted content
 * and drops the message registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn;

public class WIFinanzInstitutDetailViewModel : ObservableRecipient, IAOCleanup
{
  public WIFinanzInstitutDetailViewModel()
  {
    LoadedCommand = new RelayCommand(OnLoaded);
    CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
  }

  /// <summary>
  /// Starts as editable and switches to read-only only when the permission lookup for the logged-in
  /// user's security group returns the Anzeigen code; any other code leaves editing allowed.
  /// NurAnzeigenInvers is kept as the opposite of NurAnzeigen in both branches.
  /// </summary>
  private void SetNurAnzeigen()
  {
    NurAnzeigen = false;
    NurAnzeigenInvers = true;
    if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601030) !=
        AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
      return;
    NurAnzeigen = true;
    NurAnzeigenInvers = false;
  }

  /// <summary>
  /// An account whose head-office number is above zero counts as existing. For example, 0 or a null
  /// account gives the capture title, while 5 gives the change or view title. This reads
  /// NurAnzeigen, so SetNurAnzeigen has to run first.
  /// </summary>
  private void SetTitel()
  {
    Titel = AOResource.TXT_Belastungskonto_Erfassen;
    if (StartFinanzInstitutKonto == null || StartFinanzInstitutKonto.AMAFIBCNrHauptsitz <= 0)
      return;
    Titel = !NurAnzeigen ? AOResource.TXT_Belastungskonto_Aendern : AOResource.TXT_Belastungskonto_Anzeigen;
  }

  /// <summary>
  /// If the constructor throws, the error is logged and null is returned, so the hosted view then
  /// gets a null DataContext.
  /// </summary>
  private UCFinanzInstitutKontoDetailViewModel SetFinanzInstitutKonto()
  {
    UCFinanzInstitutKontoDetailViewModel financzInstitutKontoDetailViewModel = null;
    try
    {
      financzInstitutKontoDetailViewModel = new();
      financzInstitutKontoDetailViewModel.StartOwnerWindow = StartOwnerWindow;
      financzInstitutKontoDetailViewModel.StartFinanzInstitutKonto = StartFinanzInstitutKonto;
    }
    catch (Exception ex)
    {
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
    }

    return financzInstitutKontoDetailViewModel;
  }

  private void SetOpacity(int pOpacityInProzent)
  {
    Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
  }

  public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
  public const string StartFinanzInstitutKontoPropertyName = "StartFinanzInstitutKonto";
  public const string AktuellerContentPropertyName = "AktuellerContent";
  public const string NurAnzeigenPropertyName = "NurAnzeigen";
  private bool _nurAnzeigen;
  public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
  private bool _nurAnzeigenInvers;
  public const string TitelPropertyName = "Titel";
  public const string TextPropertyName = "Text";
  public const string FontFamilyPropertyName = "FontFamily";
  public const string ZoomValuePropertyName = "ZoomValue";
  public const string OpacityPropertyName = "Opacity";
  private Window _startOwnerWindow = new();
  /// <summary>
  /// Defaults to an empty account instance, so SetTitel's null check only matters when a caller
  /// assigns null.
  /// </summary>
  private AMAMOLOFinanzInstitutKonto _startFinanzInstitutKonto = new();
  private UserControl _aktuellerContent = new();
  private string _titel = string.Empty;
  private string _text = string.Empty;
  private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
  private double _zoomValue = 1.0;
  private double _opacity = 1.0;

  public RelayCommand LoadedCommand { get; private set; }

  public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

  public Window StartOwnerWindow
  {
    get => _startOwnerWindow;
    set
    {
      if (_startOwnerWindow == value)
        return;
      _startOwnerWindow = value;
      OnPropertyChanged(StartOwnerWindowPropertyName);
    }
  }

  public AMAMOLOFinanzInstitutKonto StartFinanzInstitutKonto
  {
    get => _startFinanzInstitutKonto;
    set
    {
      if (_startFinanzInstitutKonto == value)
        return;
      _startFinanzInstitutKonto = value;
      OnPropertyChanged(StartFinanzInstitutKontoPropertyName);
    }
  }

  public UserControl AktuellerContent
  {
    get => _aktuellerContent;
    set
    {
      if (_aktuellerContent == value)
        return;
      _aktuellerContent = value;
      OnPropertyChanged(AktuellerContentPropertyName);
    }
  }

  public bool NurAnzeigen
  {
    get => _nurAnzeigen;
    set
    {
      if (_nurAnzeigen == value)
        return;
      _nurAnzeigen = value;
      OnPropertyChanged(NurAnzeigenPropertyName);
    }
  }

  public bool NurAnzeigenInvers
  {
    get => _nurAnzeigenInvers;
    set
    {
      if (_nurAnzeigenInvers == value)
        return;
      _nurAnzeigenInvers = value;
      OnPropertyChanged(NurAnzeigenInversPropertyName);
    }
  }

  public string Titel
  {
    get => _titel;
    set
    {
      if (_titel == value)
        return;
      _titel = value;
      OnPropertyChanged(TitelPropertyName);
    }
  }

  public string Text
  {
    get => _text;
    set
    {
      if (_text == value)
        return;
      _text = value;
      OnPropertyChanged(TextPropertyName);
    }
  }

  public string FontFamily
  {
    get => _fontFamily;
    set
    {
      if (_fontFamily == value)
        return;
      _fontFamily = value;
      OnPropertyChanged(FontFamilyPropertyName);
    }
  }

  public double ZoomValue
  {
    get => _zoomValue;
    set
    {
      if (_zoomValue == value)
        return;
      _zoomValue = value;
      OnPropertyChanged(ZoomValuePropertyName);
    }
  }

  public double Opacity
  {
    get => _opacity;
    set
    {
      if (_opacity == value)
        return;
      _opacity = value;
      OnPropertyChanged(OpacityPropertyName);
    }
  }

  private void OnLoaded()
  {
    // Unregistering first lets a repeated Loaded event re-register, since WeakReferenceMessenger
    // throws when the same recipient registers twice for one message type. The contract detail
    // view model sends this message to dim this window and to restore it.
    WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIFinanzInstitutDetailViewModelMessage>(this);
    WeakReferenceMessenger.Default.Register<OnSetOpacityWIFinanzInstitutDetailViewModelMessage>(this, (r, m) => SetOpacity(m.Opacity));
    FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    ZoomValue = AALGlobal.GLAktuellerZoomValue;
    // SetNurAnzeigen must come before SetTitel, because the title depends on the read-only flag.
    SetNurAnzeigen();
    SetTitel();
    var financzInstitutKontoDetailViewModel = SetFinanzInstitutKonto();
    // A fresh view and child view model are created on every load, so earlier edits in the hosted
    // content are not kept.
    AktuellerContent = new UCFinanzInstitutKontoDetailView();
    AktuellerContent.DataContext = financzInstitutKontoDetailViewModel;
  }

  private void OnClose(CancelEventArgs e)
  {
    e.Cancel = false;
    // The exact-type check skips any other content, as well as subclasses of the child view model.
    if (AktuellerContent != null && AktuellerContent.DataContext != null && AktuellerContent.DataContext.GetType() ==
        typeof(UCFinanzInstitutKontoDetailViewModel))
    {
      var uSUSMethodKontoDetailViewModel = (UCFinanzInstitutKontoDetailViewModel)AktuellerContent.DataContext;
      if (uSUSMethodKontoDetailViewModel is { MDataChanged: true })
      {
        // The window is dimmed to the global value only while the question is shown, then set back
        // to 100 percent; answering No cancels the close.
        SetOpacity(AALGlobal.GLAktuellerOpacityValue);
        if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
          e.Cancel = true;
        SetOpacity(100);
      }
    }
  }

    /// <summary>
    /// Cleans up the hosted control first, then removes this recipient's message registrations and
    /// runs the deactivation hook.
    /// </summary>
    public void AOCleanup()
    {
      if (AktuellerContent is IAOCleanup clearUsercontrol) 
      clearUsercontrol.AOCleanup();

      WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIFinanzInstitutDetailViewModelMessage>(this);
      Messenger.UnregisterAll(this);
      OnDeactivated();
    }
}
