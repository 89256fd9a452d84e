/*
 * Edits the description of one department and saves it through AMADBLOAbteilung. The owner sets
 * StartAbteilung before showing the dialog, and LoadedCommand then fixes read-only mode from the
 * user's rights and asks the view for focus. Every edit raises MDataChanged, which together with
 * the validation indexer enables the save command. Saving writes the row, sends
 * SetOrAddInListUCEAbteilungDetailViewModelMessage to the lists and closes the window through
 * CloseWIAbteilungDetailViewMessage.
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
/// Editor of one department (description only). StartAbteilung null means a new department. Saving tells the
/// code tables through SetOrAddInListUCEAbteilungDetailViewModelMessage and closes the dialog.
/// </summary>
public class UCAbteilungDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCAbteilungDetailViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    /// <summary>
    /// This is true until StartAbteilung is set to an existing department; it picks both the
    /// insert-or-update path and the list action that is sent.
    /// </summary>
    private bool MNeuModus = true;

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public Window StartOwnerWindow { get; set; }

    private AMAMOLOAbteilung _startAbteilung;
    public AMAMOLOAbteilung StartAbteilung
    {
        get => _startAbteilung;
        set
        {
            _startAbteilung = value;
            MNeuModus = value == null;
            // Setting Bezeichnung here marks the data as changed, so the reset on the next line
            // must come after it, or the dialog would open with Save enabled.
            Bezeichnung = MNeuModus ? string.Empty : value.AMAABBezeichnung;
            MDataChanged = false;
        }
    }

    private bool _mDataChanged;
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private bool _nurAnzeigen;
    public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

    private bool _nurAnzeigenInvers = true;
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    private string _bezeichnung = string.Empty;
    public string Bezeichnung
    {
        get => _bezeichnung;
        set { if (SetProperty(ref _bezeichnung, value)) MDataChanged = true; }
    }

    private void OnLoaded()
    {
        // Read-only when the user's activity code for this object is Anzeigen; the inverse flag is
        // kept in step for bindings that need the opposite value.
        NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen;
        NurAnzeigenInvers = !NurAnzeigen;
        WeakReferenceMessenger.Default.Send(new SetFocusEelementUCAbteilungDetailViewMessage("textBezeichnung"));
    }

    public bool SpeichernCanExecute()
    {
        // Save needs edit rights, an actual change and a description that is not blank; for
        // example, "   " fails the indexer check.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(Bezeichnung)]);
    }

    public void SpeichernExecute()
    {
        // The save command's rule is repeated here so that a direct call cannot save an unchanged
        // or invalid entry.
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // An existing department is edited in place, so the caller's StartAbteilung object
            // carries the new description even before the message arrives.
            AMAMOLOAbteilung abteilung = MNeuModus ? new AMAMOLOAbteilung() : StartAbteilung;
            abteilung.AMAABBezeichnung = Bezeichnung;
            using (AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMADBLOAbteilung.InsertOderUpdate(context, abteilung, MNeuModus);
                context.SaveChanges();
            }
            // MDataChanged is cleared before the message is sent and the dialog closes; if saving
            // throws, the error is logged, the window stays open and the flag stays set.
            MDataChanged = false;
            WeakReferenceMessenger.Default.Send(new SetOrAddInListUCEAbteilungDetailViewModelMessage(abteilung,
                MNeuModus ? MessageEnumListAction.Add_in_Messenger : MessageEnumListAction.Set_in_Messenger, true));
            AbbruchExecute();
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

    private void AbbruchExecute()
    {
        WeakReferenceMessenger.Default.Send(new CloseWIAbteilungDetailViewMessage(MessageEnumCloseAction.Close));
    }

    public string Error => null;

    public string this[string name]
    {
        get
        {
            // Blank or whitespace-only text counts as missing; any other property name is valid.
            if (name == nameof(Bezeichnung) && string.IsNullOrWhiteSpace(Bezeichnung))
                return AOResource.VAL_Bezeichnung_Muss;
            return null;
        }
    }

    public void AOCleanup()
    {
        // All messenger registrations of this instance are dropped before the base deactivation
        // runs.
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}
