/*
 * Edits or creates one finance-institution contract, of which the user changes only the contract
 * number. On load it dims the hosting account window by message and loads the contract from the
 * database or falls back to StartVertrag. It then sets the read-only state, title and focus.
 * Changing VertragNummer marks the data as changed, which enables saving unless the view is
 * read-only. Saving writes the contract when its head office exists, tells the contract list to
 * replace or add it, and asks the view to close. Closing with unsaved changes asks first, and a
 * close that goes ahead restores the hosting window's opacity.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn;

public class WIFinanzInstitutVertragDetailViewModel : ObservableRecipient, IAOCleanup
{
  public WIFinanzInstitutVertragDetailViewModel()
  {
    LoadedCommand = new RelayCommand(OnLoaded);
    CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
    SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
    AbbruchCommand = new RelayCommand(AbbruchExecute);
  }

  /// <summary>
  /// Stays true until GetFinanzInstitutVertrag finds an existing contract. It chooses between
  /// insert and update, and between AddOrReplace and ReplaceOnly for the list message.
  /// </summary>
  private bool MNeuModus = true;
  public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
  private Window _startOwnerWindow = new();
  public const string StartHauptsitzPropertyName = "StartHauptsitz";
  private int _startHauptsitz;
  public const string StartVertragPropertyName = "StartVertrag";
  private AMAMOLOFinanzInstitutVertrag _startVertrag;
  public const string MDataChangedPropertyName = "MDataChanged";
  private bool _mDataChanged;
  public const string NurAnzeigenPropertyName = "NurAnzeigen";
  private bool _nurAnzeigen;
  public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
  private bool _nurAnzeigenInvers;
  public const string TitelPropertyName = "Titel";
  private string _titel = string.Empty;
  public const string TextPropertyName = "Text";
  private string _text = string.Empty;
  public const string FontFamilyPropertyName = "FontFamily";
  private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
  public const string ZoomValuePropertyName = "ZoomValue";
  private double _zoomValue = 1.0;
  public const string OpacityPropertyName = "Opacity";
  private double _opacity = 1.0;
  public const string VertragPropertyName = "Vertrag";
  private AMAMOLOFinanzInstitutVertrag _vertrag;
  public const string VertragNummerPropertyName = "VertragNummer";
  private string _vertragNummer = string.Empty;

  public RelayCommand LoadedCommand { get; }

  public RelayCommand<CancelEventArgs> CloseCommand { get; }

  public RelayCommand AbbruchCommand { get; }

  public RelayCommand SpeichernCommand { get; }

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

  public int StartHauptsitz
  {
    get => _startHauptsitz;
    set
    {
      if (_startHauptsitz == value)
        return;
      _startHauptsitz = value;
      OnPropertyChanged(StartHauptsitzPropertyName);
    }
  }

  public AMAMOLOFinanzInstitutVertrag StartVertrag
  {
    get => _startVertrag;
    set
    {
      if (_startVertrag == value)
        return;
      _startVertrag = value;
      OnPropertyChanged(StartVertragPropertyName);
    }
  }

  public bool MDataChanged
  {
    get => _mDataChanged;
    set
    {
      if (_mDataChanged == value)
        return;
      _mDataChanged = value;
      OnPropertyChanged(MDataChangedPropertyName);
      // Refreshes the save command whenever the flag flips, so the save button's enabled state
      // follows unsaved changes.
      SpeichernCommand.NotifyCanExecuteChanged();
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

  public AMAMOLOFinanzInstitutVertrag Vertrag
  {
    get => _vertrag;
    set
    {
      if (_vertrag == value)
        return;
      _vertrag = value;
      OnPropertyChanged(VertragPropertyName);
    }
  }

  public string VertragNummer
  {
    get => _vertragNummer;
    set
    {
      if (_vertragNummer == value)
        return;
      _vertragNummer = value;
      OnPropertyChanged(VertragNummerPropertyName);
      // Every change marks the data as dirty, including changes made by code such as InitData or
      // loading, which is why OnLoaded clears the flag afterwards.
      MDataChanged = true;
    }
  }

  private void OnLoaded()
  {
    // Dims the hosting WIFinanzInstitutDetailViewModel window, which registered for this message
    // in its own OnLoaded.
    WeakReferenceMessenger.Default.Send<OnSetOpacityWIFinanzInstitutDetailViewModelMessage>(
      new OnSetOpacityWIFinanzInstitutDetailViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
    FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    ZoomValue = AALGlobal.GLAktuellerZoomValue;
    GetFinanzInstitutVertrag(StartVertrag);
    // Loading set VertragNummer and thereby MDataChanged, so the flag is cleared here to start
    // with a clean state.
    MDataChanged = false;
    // The title reads both NurAnzeigen and the loaded Vertrag, so it is set after both.
    SetNurAnzeigen();
    SetTitel();
    SetFocus();
  }

  private void OnClose(CancelEventArgs e)
  {
    e.Cancel = false;
    if (MDataChanged)
    {
      SetOpacity(AALGlobal.GLAktuellerOpacityValue);
      if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
        e.Cancel = true;
      SetOpacity(100);
    }

    // On a cancelled close the hosting window stays dimmed; it is restored to 100 percent only
    // when closing goes ahead.
    if (e.Cancel)
      return;
    WeakReferenceMessenger.Default.Send<OnSetOpacityWIFinanzInstitutDetailViewModelMessage>(
      new OnSetOpacityWIFinanzInstitutDetailViewModelMessage(100));
  }

  private void SpeichernExecute()
  {
    try
    {
      AALGlobal.SetMouseCursorToWait();
      // The edited number is copied into the entity before it is written.
      Vertrag.AMAFIVVertrag = VertragNummer;
      using (AOMandantLohnContextCore aoMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
      {
        // The contract is only written when a head office with StartHauptsitz exists; otherwise
        // nothing is stored, but the steps below still run.
        if (AMADBLOFinanzInstitut.CheckExist(aoMandantLohnContextCore,
              new AMAMOLOFinanzInstitut { AMAFIBCNrHauptsitz = StartHauptsitz }) > 0)
        {
          // MNeuModus tells InsertOderUpdate whether to insert or update, and SaveChanges commits
          // the change in the same context.
          AMADBLOFinanzInstitutVertrag.InsertOderUpdate(aoMandantLohnContextCore, Vertrag, MNeuModus);
          aoMandantLohnContextCore.SaveChanges();
        }
      }

      // Cleared before the close message is sent, so OnClose does not ask about unsaved data.
      MDataChanged = false;
      // An existing contract is sent with ReplaceOnly, a new one with AddOrReplace.
      if (!MNeuModus)
      {
        WeakReferenceMessenger.Default.Send<SetOrAddInListWIFinanzInstitutVertragDetailViewModelMessage>(
          new SetOrAddInListWIFinanzInstitutVertragDetailViewModelMessage(Vertrag,
            AOMessage.MessageEnumListAction.ReplaceOnly, true));
      }
      else
      {
        {
          WeakReferenceMessenger.Default.Send<SetOrAddInListWIFinanzInstitutVertragDetailViewModelMessage>(
            new SetOrAddInListWIFinanzInstitutVertragDetailViewModelMessage(Vertrag,
              AOMessage.MessageEnumListAction.AddOrReplace, false));
        }
      }

      Messenger.Send<CloseWIFinanzInstitutVertragDetailViewMessage>(
        new CloseWIFinanzInstitutVertragDetailViewMessage(AOMessage.MessageEnumCloseAction.Close));
    }
    catch (Exception ex)
    {
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
    }
    finally
    {
      // Restores the cursor on success and on failure alike.
      AALGlobal.SetMouseCursorToNull();
    }
  }
  
  /// <summary>
  /// Saving requires edit rights and a pending change. For example, NurAnzeigen false with
  /// MDataChanged true enables it, while read-only disables it whatever the flag.
  /// </summary>
  public bool SpeichernCanExecute()
  {
    return !NurAnzeigen && MDataChanged;
  }

  private void AbbruchExecute()
  {
    Messenger.Send<CloseWIFinanzInstitutVertragDetailViewMessage>(new CloseWIFinanzInstitutVertragDetailViewMessage(
      AOMessage.MessageEnumCloseAction.Close));
  }

  private void InitData()
  {
    VertragNummer = string.Empty;
  }

  /// <summary>
  /// A null argument gives a new contract bound to StartHauptsitz, in new mode. Otherwise, if the
  /// head office exists, the contract is read with SelectOne, else StartVertrag is used as it is. A
  /// found contract switches to edit mode and fills VertragNummer; a null result gives an empty new
  /// contract. Exceptions are logged, which can leave Vertrag null.
  /// </summary>
  private void GetFinanzInstitutVertrag(AMAMOLOFinanzInstitutVertrag pFinanzInstitutVertrag)
  {
    try
    {
      Vertrag = null;
      MNeuModus = true;
      InitData();
      if (pFinanzInstitutVertrag != null)
        using (AOMandantLohnContextCore aoMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
        {
          AOMandantLohnContextCore.CheckDbConnectionOpen(aoMandantLohnContextCore);
          if (AMADBLOFinanzInstitut.CheckExist(aoMandantLohnContextCore,
                new AMAMOLOFinanzInstitut { AMAFIBCNrHauptsitz = StartHauptsitz }) > 0)
            Vertrag = AMADBLOFinanzInstitutVertrag.SelectOne(aoMandantLohnContextCore, pFinanzInstitutVertrag);
          else
            Vertrag = StartVertrag;
          if (Vertrag != null)
          {
            MNeuModus = false;
            VertragNummer = Vertrag.AMAFIVVertrag;
          }
          else
          {
            Vertrag = new AMAMOLOFinanzInstitutVertrag();
          }
        }
      else
      {
        Vertrag = new AMAMOLOFinanzInstitutVertrag();
        Vertrag.AMAFIBCNrHauptsitz = StartHauptsitz;
      }
    }
    catch (Exception ex)
    {
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
    }
  }

  /// <summary>
  /// The view looks up the element by this name, so the string must match the control name used in
  /// the view.
  /// </summary>
  private void SetFocus()
  {
    AALGlobal.SetMouseCursorToNull();
    WeakReferenceMessenger.Default.Send<SetFocusEelementWIFinanzInstitutVertragDetailViewMessage>(
      new SetFocusEelementWIFinanzInstitutVertragDetailViewMessage("textEditVertragsNummer"));
  }

  private void SetNurAnzeigen()
  {
    NurAnzeigen = false;
    NurAnzeigenInvers = true;
    if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60,
          601000, 601030) != AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
      return;
    NurAnzeigen = true;
    NurAnzeigenInvers = false;
  }

  private void SetTitel()
  {
    Titel = AOResource.TXT_Finanzinstitut_Vertrag_Erfassen;
    // A contract whose AMAFIVID is 0 or below counts as new and keeps the capture title.
    if (Vertrag == null || Vertrag.AMAFIVID <= 0)
      return;
    Titel = !NurAnzeigen ? AOResource.TXT_Finanzinstitut_Vertrag_Aendern : AOResource.TXT_Finanzinstitut_Vertrag_Anzeigen;
  }
  
  private void SetOpacity(int pOpacityInProzent)
  {
    Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
  }
  
  /// <summary>
  /// Clears the number, then removes every messenger registration of this instance before running
  /// the deactivation hook.
  /// </summary>
  public void AOCleanup()
  {
    InitData();
    WeakReferenceMessenger.Default.UnregisterAll(this);
    OnDeactivated();
  }
}
