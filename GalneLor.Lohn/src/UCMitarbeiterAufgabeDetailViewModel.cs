/*
 * Edits one task of an employee in a dialog. The fields mirror the task passed in as
 * StartMitarbeiterAufgabe, and every field setter marks the data as changed. Saving needs a
 * change, write permission, a non-blank activity and a due date. Saving copies the fields back
 * into the task object and writes it to the database unless the employee is still new. It then
 * messages the employee dialog to add or update the task and asks the dialog to close.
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

namespace GalneLor.Lohn;

/// <summary>
/// Editor of one task of an employee (activity, due date, kind, done). A task of an employee that
/// is not saved yet (StartMitarbeiterNeuModus) is only handed to the employee dialog, which saves
/// it with the employee; otherwise it is written here. The employee dialog is told through
/// SetOrAddInListAufgabeWIMitarbeiterDetailViewModelMessage, then the dialog closes.
/// </summary>
public class UCMitarbeiterAufgabeDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCMitarbeiterAufgabeDetailViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public AMAMOLOMitarbeiter StartMitarbeiter { get; set; }
    /// <summary>
    /// When set, saving skips the database and only hands the task to the employee dialog.
    /// </summary>
    public bool StartMitarbeiterNeuModus { get; set; }
    public bool StartMitarbeiterAufgabeNeuModus { get; set; }
    public bool StartKopierModus { get; set; }
    public AOLOTools.AMAMOEnumAufrufAufgabeDetail StartAufrufAus { get; set; }

    private AMAMOLOAufgabe _startMitarbeiterAufgabe;
    public AMAMOLOAufgabe StartMitarbeiterAufgabe
    {
        get => _startMitarbeiterAufgabe;
        set
        {
            _startMitarbeiterAufgabe = value;
            // The fields are filled as soon as the task is assigned.
            SetMitarbeiterAufgabe(value);
        }
    }

    /// <summary>
    /// A copied task is saved as a new one.
    /// </summary>
    private bool MNeuModus => StartMitarbeiterAufgabeNeuModus || StartKopierModus;

    private bool _mDataChanged;
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            // Only a real change of the flag re-queries Save, so the button's state follows
            // MDataChanged.
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private bool _nurAnzeigen;
    public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

    private bool _nurAnzeigenInvers = true;
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    private string _aktivitaet = string.Empty;
    public string Aktivitaet
    {
        get => _aktivitaet;
        set { if (SetProperty(ref _aktivitaet, value)) MDataChanged = true; }
    }

    private DateTime? _faelligAm;
    public DateTime? FaelligAm
    {
        get => _faelligAm;
        set { if (SetProperty(ref _faelligAm, value)) MDataChanged = true; }
    }

    private int _aufgabeTyp = (int)AMAMOLOAufgabe.AMAMOEnumAufgabeTyp.Allgemein;
    public int AufgabeTyp
    {
        get => _aufgabeTyp;
        set { if (SetProperty(ref _aufgabeTyp, value)) MDataChanged = true; }
    }

    private bool _erledigt;
    public bool Erledigt
    {
        get => _erledigt;
        set { if (SetProperty(ref _erledigt, value)) MDataChanged = true; }
    }

    private void OnLoaded()
    {
        // Users limited to display get NurAnzeigen, which SpeichernCanExecute checks.
        // NurAnzeigenInvers is kept as its opposite for bindings.
        NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, (int)AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn, 601000, 601010) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AnzeigeGenerell;
        NurAnzeigenInvers = !NurAnzeigen;
        // The view finds the element by this name with FindName and focuses it, so the activity
        // field must be named Aktivitaet.
        WeakReferenceMessenger.Default.Send(new SetFocusElementUCMitarbeiterAufgabeDetailViewModelMessage(nameof(Aktivitaet)));
    }

    /// <summary>
    /// Fills the fields from the given task (a new one when null). Loading does not count as a
    /// change.
    /// </summary>
    public void SetMitarbeiterAufgabe(AMAMOLOAufgabe pAufgabe)
    {
        pAufgabe ??= new AMAMOLOAufgabe();
        Aktivitaet = pAufgabe.AMAAUAktivitaet;
        FaelligAm = pAufgabe.AMAAUFaelligAm;
        // A stored type of 0 is shown as Allgemein.
        AufgabeTyp = pAufgabe.AMAAUAufgabeTyp == 0 ? (int)AMAMOLOAufgabe.AMAMOEnumAufgabeTyp.Allgemein : pAufgabe.AMAAUAufgabeTyp;
        Erledigt = pAufgabe.AMAAUAufgabeErledigt;
        // The setters above each set MDataChanged, so it is cleared last; otherwise a task just
        // opened could be saved unchanged.
        MDataChanged = false;
    }

    public bool SpeichernCanExecute()
    {
        // Relies on the indexer, where an empty message means the field is valid. A blank or
        // whitespace-only activity, or a missing due date, blocks saving.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(Aktivitaet)]) && string.IsNullOrEmpty(this[nameof(FaelligAm)]);
    }

    public void SpeichernExecute()
    {
        // Checked again because the command can be executed without its CanExecute being
        // consulted.
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // The task passed in is changed in place, so the caller's object holds the new values.
            AMAMOLOAufgabe aufgabe = StartMitarbeiterAufgabe ?? new AMAMOLOAufgabe();
            if (MNeuModus)
                aufgabe.AMAAUAufgabeID = 0;
            aufgabe.AMAAUAktivitaet = Aktivitaet;
            aufgabe.AMAAUFaelligAm = FaelligAm;
            aufgabe.AMAAUAufgabeTyp = AufgabeTyp;
            aufgabe.AMAAUAufgabeErledigt = Erledigt;
            aufgabe.AMAAUAufgabeZuordnungsTyp = (int)AMAMOLOAufgabe.AMAMOEnumAufgabeZuordnungsTyp.Mitarbeiter;
            // The employee's ID is taken only when it is above 0. For an employee with ID 0, or no
            // employee, the task keeps its own AMAMIMitarbeiterID.
            aufgabe.AMAMIMitarbeiterID = StartMitarbeiter?.AMAMIMitarbeiterID > 0 ? StartMitarbeiter.AMAMIMitarbeiterID : aufgabe.AMAMIMitarbeiterID;

            if (!StartMitarbeiterNeuModus)
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                // Only the task, linked by AMAMIMitarbeiterID, is handed to the context, not the
                // employee object.
                aufgabe.Mitarbeiter = null;
                AMADBLOAufgabe.InsertOderUpdate(context, aufgabe, MNeuModus);
                context.SaveChanges();
            }

            // Cleared before the messages are sent. On an exception the flag stays set and the
            // dialog stays open.
            MDataChanged = false;
            WeakReferenceMessenger.Default.Send(new SetOrAddInListAufgabeWIMitarbeiterDetailViewModelMessage(aufgabe,
                MNeuModus ? MessageEnumListAction.Add : MessageEnumListAction.Update, false));
            WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterAufgabeDetailViewMessage(MessageEnumCloseAction.Close));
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
        // Closes without saving; the task object is left as it was, because fields are copied into
        // it only in SpeichernExecute.
        WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterAufgabeDetailViewMessage(MessageEnumCloseAction.Abbruch));
    }

    /// <summary>
    /// There is no object-level error; only the indexer reports errors, per field.
    /// </summary>
    public string Error => null;

    /// <summary>
    /// Activity and due date are mandatory.
    /// </summary>
    public string this[string name]
    {
        get
        {
            if (name == nameof(Aktivitaet) && string.IsNullOrWhiteSpace(Aktivitaet))
                return AOResource.VAL_Aktivitaet_Muss;
            if (name == nameof(FaelligAm) && FaelligAm == null)
                return AOResource.VAL_FaelligAm_Muss;
            return null;
        }
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        // Unregisters from the messenger before deactivating the recipient.
        OnDeactivated();
    }
}
