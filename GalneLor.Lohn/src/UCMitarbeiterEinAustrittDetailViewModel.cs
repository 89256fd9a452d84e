/*
 * Holds one employment period while a dialog edits it. Assigning StartMitarbeiterEinAustritt
 * copies the record into the bound properties through SetMitarbeiterEinAustritt. Each later edit
 * sets MDataChanged, which makes SpeichernCommand re-ask SpeichernCanExecute, and that in turn
 * asks the IDataErrorInfo indexer for the two date errors. OnLoaded decides from the user's
 * permission whether the fields are read-only and asks the view to focus the entry date.
 * SpeichernExecute copies the fields back onto the same record object, writes it unless the
 * employee is new, messages the employee dialog and then asks the view to close. AOCleanup drops
 * all messenger registrations.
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
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn;

/// <summary>
/// Editor of one employment period (entry and exit date, remark, AHV notification) of an
/// employee. The period of an employee that is not saved yet (StartMitarbeiterNeuModus) is only
/// handed to the employee dialog, which saves it with the employee; otherwise it is written here.
/// The employee dialog is told through SetOrAddInListEinAustrittWIMitarbeiterDetailViewModelMessage,
/// then the dialog closes.
/// </summary>
public class UCMitarbeiterEinAustrittDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    /// <summary>
    /// The commands are created first because the MDataChanged setter calls SpeichernCommand, and
    /// every property setter and SetMitarbeiterEinAustritt reach that setter.
    /// </summary>
    public UCMitarbeiterEinAustrittDetailViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public AMAMOLOMitarbeiter StartMitarbeiter { get; set; }
    public bool StartMitarbeiterNeuModus { get; set; }

    /// <summary>
    /// The other periods of the employee; the edited one must not overlap them.
    /// </summary>
    public ObservableCollection<AMAMOLOMitarbeiterEinAustritt> StartListMitarbeiterEinAustritt { get; set; } = new();

    private AMAMOLOMitarbeiterEinAustritt _startMitarbeiterEinAustritt;
    /// <summary>
    /// The period to change; null for a new one.
    /// </summary>
    public AMAMOLOMitarbeiterEinAustritt StartMitarbeiterEinAustritt
    {
        get => _startMitarbeiterEinAustritt;
        set
        {
            // The field is stored before loading, so MNeuModus and the indexer's own-ID check
            // already see the new record; assigning null loads the defaults of an empty period.
            _startMitarbeiterEinAustritt = value;
            SetMitarbeiterEinAustritt(value);
        }
    }

    /// <summary>
    /// Decides insert versus update, and Add versus Update in the message; a record with ID 0 has
    /// not reached the database yet, so it counts as new.
    /// </summary>
    private bool MNeuModus => StartMitarbeiterEinAustritt == null || StartMitarbeiterEinAustritt.AMAAEEinAustrittID == 0;

    private bool _mDataChanged;
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            // SetProperty returns false when the value is unchanged, so the save button is only
            // re-evaluated on a real switch.
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private bool _nurAnzeigen;
    public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

    /// <summary>
    /// Starts true so the fields are editable until OnLoaded has read the permission.
    /// </summary>
    private bool _nurAnzeigenInvers = true;
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    private DateTime? _eintrittsdatum;
    public DateTime? Eintrittsdatum
    {
        get => _eintrittsdatum;
        set
        {
            if (SetProperty(ref _eintrittsdatum, value))
            {
                MDataChanged = true;
                // The exit-date error depends on both dates, so the view is made to re-read that
                // field's error as well.
                OnPropertyChanged(nameof(Austrittsdatum));
            }
        }
    }

    private DateTime? _austrittsdatum;
    public DateTime? Austrittsdatum
    {
        get => _austrittsdatum;
        set
        {
            if (SetProperty(ref _austrittsdatum, value))
            {
                MDataChanged = true;
                // The entry-date error, which includes the overlap check, depends on the exit
                // date, so the view re-reads it.
                OnPropertyChanged(nameof(Eintrittsdatum));
            }
        }
    }

    private string _bemerkung = string.Empty;
    public string Bemerkung
    {
        get => _bemerkung;
        set { if (SetProperty(ref _bemerkung, value)) MDataChanged = true; }
    }

    private bool _eintrittAnAHVMelden;
    public bool EintrittAnAHVMelden
    {
        get => _eintrittAnAHVMelden;
        set { if (SetProperty(ref _eintrittAnAHVMelden, value)) MDataChanged = true; }
    }

    private bool _austrittAnAHVMelden;
    public bool AustrittAnAHVMelden
    {
        get => _austrittAnAHVMelden;
        set { if (SetProperty(ref _austrittAnAHVMelden, value)) MDataChanged = true; }
    }

    // "nochmals melden": the next ELM declaration reports the entry/exit again (its reported date is cleared).
    private bool _eintrittNochmalsMelden;
    public bool EintrittNochmalsMelden
    {
        get => _eintrittNochmalsMelden;
        set { if (SetProperty(ref _eintrittNochmalsMelden, value)) MDataChanged = true; }
    }

    private bool _austrittNochmalsMelden;
    public bool AustrittNochmalsMelden
    {
        get => _austrittNochmalsMelden;
        set { if (SetProperty(ref _austrittNochmalsMelden, value)) MDataChanged = true; }
    }

    private void OnLoaded()
    {
        // Read-only only when the user's permission for this object equals AnzeigeGenerell; any
        // other result leaves editing allowed.
        NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, (int)AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn, 601000, 601010) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AnzeigeGenerell;
        NurAnzeigenInvers = !NurAnzeigen;
        // The view looks up the control by this name and focuses it.
        WeakReferenceMessenger.Default.Send(new SetFocusEelementUCMitarbeiterEinAustrittDetailViewModelMessage("dateEditEintrittsdatum"));
    }

    /// <summary>
    /// Fills the fields from the given period (a new one when null). Loading does not count as a
    /// change.
    /// </summary>
    public void SetMitarbeiterEinAustritt(AMAMOLOMitarbeiterEinAustritt pEinAustritt)
    {
        // A null argument is replaced, so all fields are reset to the values of an empty record.
        pEinAustritt ??= new AMAMOLOMitarbeiterEinAustritt();
        Eintrittsdatum = pEinAustritt.AMAAEDatumEintritt;
        Austrittsdatum = pEinAustritt.AMAAEDatumAustritt;
        Bemerkung = pEinAustritt.AMAAEBemerkung;
        // The stored flags are nullable; comparing with true maps null to false.
        EintrittAnAHVMelden = pEinAustritt.AMAAEEintrittAnAHVMelden == true;
        AustrittAnAHVMelden = pEinAustritt.AMAAEAustrittAnAHVMelden == true;
        // Each setter above flagged a change, so the flag is cleared only after all of them have
        // run.
        MDataChanged = false;
    }

    public bool SpeichernCanExecute()
    {
        // Both date errors must be empty; the entry-date error already covers a missing entry, an
        // exit before the entry and an overlap, e.g. entry 2023-05-01 with exit 2023-04-30 keeps
        // saving disabled.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(Eintrittsdatum)]) && string.IsNullOrEmpty(this[nameof(Austrittsdatum)]);
    }

    public void SpeichernExecute()
    {
        // Checked again because the method is public and can run without going through the
        // command.
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // Captured before the record is changed, since MNeuModus reads the record's ID.
            bool neu = MNeuModus;
            // The passed record itself is changed, so a caller holding the same object sees the
            // new values even when nothing is written to the database.
            AMAMOLOMitarbeiterEinAustritt einAustritt = StartMitarbeiterEinAustritt ?? new AMAMOLOMitarbeiterEinAustritt();
            // Without a StartMitarbeiter the record keeps the employee ID it already has.
            einAustritt.AMAMIMitarbeiterID = StartMitarbeiter?.AMAMIMitarbeiterID ?? einAustritt.AMAMIMitarbeiterID;
            einAustritt.AMAAEDatumEintritt = Eintrittsdatum;
            einAustritt.AMAAEDatumAustritt = Austrittsdatum;
            einAustritt.AMAAEBemerkung = Bemerkung;
            einAustritt.AMAAEEintrittAnAHVMelden = EintrittAnAHVMelden;
            einAustritt.AMAAEAustrittAnAHVMelden = AustrittAnAHVMelden;
            // Overrides the checkbox value copied above: the flag is forced to true and the
            // reported date is cleared.
            if (EintrittNochmalsMelden)
            {
                einAustritt.AMAAEEintrittAnAHVMelden = true;
                einAustritt.AMAAEEintrittAHVGemeldetAm = null;
            }
            if (AustrittNochmalsMelden)
            {
                einAustritt.AMAAEAustrittAnAHVMelden = true;
                einAustritt.AMAAEAustrittAHVGemeldetAm = null;
            }
            // The reference to the employee object is cleared before the record goes to the
            // database layer or into the message.
            einAustritt.Mitarbeiter = null;

            // The message is sent inside this using block, so the context handed to the employee
            // dialog is still open while its handler runs and is disposed right after; when the
            // employee is new, nothing is written and null is sent instead.
            using (AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                if (!StartMitarbeiterNeuModus)
                {
                    AMADBLOMitarbeiterEinAustritt.InsertOderUpdate(context, einAustritt, neu);
                    context.SaveChanges();
                }

                // Cleared before the message is sent, which also disables the save command.
                MDataChanged = false;
                // The employee dialog sets the last exit of the employee with this context.
                WeakReferenceMessenger.Default.Send(new SetOrAddInListEinAustrittWIMitarbeiterDetailViewModelMessage(einAustritt,
                    neu ? MessageEnumListAction.Add : MessageEnumListAction.Update, true, StartMitarbeiterNeuModus ? null : context));
            }
            // Reached only when no exception occurred; after a failure the error is logged and the
            // dialog stays open.
            WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterEinAustrittDetailViewMessage(MessageEnumCloseAction.Close));
        }
        catch (Exception ex)
        {
            // The innermost exception is written to the log and is not rethrown.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            // Restores the cursor whether saving succeeded or failed.
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void AbbruchExecute()
    {
        // Closing with Abbruch writes nothing and sends no list message.
        WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterEinAustrittDetailViewMessage(MessageEnumCloseAction.Abbruch));
    }

    /// <summary>
    /// There is no object-level error; all checks are per property in the indexer.
    /// </summary>
    public string Error => null;

    /// <summary>
    /// The entry date is mandatory, the exit may not lie before it, and the period may not
    /// overlap another period of the employee.
    /// </summary>
    public string this[string name]
    {
        get
        {
            if (name == nameof(Eintrittsdatum))
            {
                if (Eintrittsdatum == null)
                    return AOResource.VAL_Eintrittsdatum_Muss;
                if (Austrittsdatum != null && Austrittsdatum < Eintrittsdatum)
                    return AOResource.VAL_Eintrittsdatum_Vor_Austrittsdatum;
                // ID of the edited record, 0 when it is new or absent.
                int eigeneID = StartMitarbeiterEinAustritt?.AMAAEEinAustrittID ?? 0;
                // An open exit is treated as lasting forever.
                DateTime bis = Austrittsdatum ?? DateTime.MaxValue;
                // Two periods overlap when each starts no later than the other ends, boundaries
                // included: another period from 2022-01-01 to 2022-06-30 clashes with an entry on
                // 2022-06-30 but not on 2022-07-01. The edited record is skipped by reference and,
                // once saved, by ID. A listed period without an entry date never matches, because
                // comparing null with a date yields false.
                if (StartListMitarbeiterEinAustritt != null && StartListMitarbeiterEinAustritt.Any(a =>
                        a != StartMitarbeiterEinAustritt && (eigeneID == 0 || a.AMAAEEinAustrittID != eigeneID) &&
                        a.AMAAEDatumEintritt <= bis && (a.AMAAEDatumAustritt ?? DateTime.MaxValue) >= Eintrittsdatum))
                    return AOResource.VAL_EinAustritt_Austritt_in_bestehender_Beschaeftigung;
            }
            else if (name == nameof(Austrittsdatum) && Austrittsdatum != null && Eintrittsdatum != null && Austrittsdatum < Eintrittsdatum)
            {
                // An empty exit date is allowed; this check only applies when both dates are set.
                return AOResource.VAL_Eintrittsdatum_Vor_Austrittsdatum;
            }
            // Any other property name, and any valid date, yields no error.
            return null;
        }
    }

    public void AOCleanup()
    {
        // Stops message delivery to this instance before it is discarded.
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}
