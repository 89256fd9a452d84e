/*
 * Holds the code and description of one language while it is edited, flags every real change in
 * MDataChanged and validates both fields through the IDataErrorInfo indexer, which in new mode
 * also looks the code up in the client DB. The caller sets StartSprache before the dialog loads,
 * because that setter fixes the mode and resets the change flag. OnLoaded reads the user's right
 * and moves focus to the first editable box. SpeichernExecute writes the row in its own context,
 * reports it to the list and only then closes the dialog through AbbruchExecute.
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

namespace GalneLor.Lohn;

/// <summary>
/// Editor of one language (code and description). StartSprache null means a new language. Saving tells the
/// code tables through SetOrAddInListUCESpracheDetailViewModelMessage and closes the dialog.
/// </summary>
public class UCSpracheDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCSpracheDetailViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    /// <summary>
    /// Starts true, so a view model whose StartSprache is never set behaves as a new language; only
    /// the StartSprache setter changes it.
    /// </summary>
    private bool MNeuModus = true;

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public Window StartOwnerWindow { get; set; }

    private AMAMOLOSprache _startSprache;
    public AMAMOLOSprache StartSprache
    {
        get => _startSprache;
        set
        {
            _startSprache = value;
            MNeuModus = value == null;
            Code = MNeuModus ? string.Empty : value.AMASPCode;
            Bezeichnung = MNeuModus ? string.Empty : value.AMASPBezeichnung;
            OnPropertyChanged(nameof(NeuModus));
            // Reset last because the Code and Bezeichnung assignments above set the flag; without
            // this an untouched record would already be saveable.
            MDataChanged = false;
        }
    }

    private bool _mDataChanged;
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            // Only a real change re-queries SpeichernCommand, so the save button follows the flag.
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private bool _nurAnzeigen;
    public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

    private bool _nurAnzeigenInvers = true;
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    /// <summary>
    /// The code is the key: it can only be typed for a new language.
    /// </summary>
    public bool NeuModus => MNeuModus && !NurAnzeigen;

    private string _code = string.Empty;
    public string Code
    {
        get => _code;
        set { if (SetProperty(ref _code, value)) MDataChanged = true; }
    }

    private string _bezeichnung = string.Empty;
    public string Bezeichnung
    {
        get => _bezeichnung;
        set { if (SetProperty(ref _bezeichnung, value)) MDataChanged = true; }
    }

    private void OnLoaded()
    {
        // Anzeigen means view only; the result drives both read-only flags.
        NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen;
        NurAnzeigenInvers = !NurAnzeigen;
        // NeuModus is computed from NurAnzeigen, so its bindings are refreshed once the right is
        // known.
        OnPropertyChanged(nameof(NeuModus));
        // A new language starts in the code box; an existing one, whose code cannot change, starts
        // in the description box.
        WeakReferenceMessenger.Default.Send(new SetFocusEelementUCSpracheDetailViewMessage(MNeuModus ? "textCode" : "textBezeichnung"));
    }

    public bool SpeichernCanExecute()
    {
        // Both indexer entries must be null or empty; in new mode the Code entry opens a client DB
        // context and queries the code each time this runs.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(Code)]) && string.IsNullOrEmpty(this[nameof(Bezeichnung)]);
    }

    public void SpeichernExecute()
    {
        // Repeats the command's check so a direct call cannot save invalid or unchanged data.
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // An existing language is changed on the StartSprache instance itself.
            AMAMOLOSprache sprache = MNeuModus ? new AMAMOLOSprache() : StartSprache;
            sprache.AMASPCode = Code;
            sprache.AMASPBezeichnung = Bezeichnung;
            using (AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The third argument picks insert for a new language and update otherwise.
                AMADBLOSprache.InsertOderUpdate(context, sprache, MNeuModus);
                context.SaveChanges();
            }
            MDataChanged = false;
            WeakReferenceMessenger.Default.Send(new SetOrAddInListUCESpracheDetailViewModelMessage(sprache,
                MNeuModus ? MessageEnumListAction.Add_in_Messenger : MessageEnumListAction.Set_in_Messenger, true));
            AbbruchExecute();
        }
        catch (Exception ex)
        {
            // Errors are only logged; the dialog stays open with the data, since AbbruchExecute is
            // reached only after a successful save.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            // Runs after a failure too, so the wait cursor is always reset.
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void AbbruchExecute()
    {
        WeakReferenceMessenger.Default.Send(new CloseWISpracheDetailViewMessage(MessageEnumCloseAction.Close));
    }

    public string Error => null;

    /// <summary>
    /// Code and description are mandatory; a new code must not exist yet.
    /// </summary>
    public string this[string name]
    {
        get
        {
            if (name == nameof(Code))
            {
                if (string.IsNullOrWhiteSpace(Code))
                    return AOResource.VAL_Code_Muss;
                // Only a new code is checked for duplicates; an existing record would otherwise
                // find its own row.
                if (MNeuModus)
                {
                    using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                    // The probe object carries only the code.
                    if (AMADBLOSprache.SelectOne(context, new AMAMOLOSprache { AMASPCode = Code }) != null)
                        return string.Format(AOResource.VAL_Sprachcode_BereitsVorhanden, Code);
                }
            }
            if (name == nameof(Bezeichnung) && string.IsNullOrWhiteSpace(Bezeichnung))
                return AOResource.VAL_Bezeichnung_Muss;
            return null;
        }
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}
