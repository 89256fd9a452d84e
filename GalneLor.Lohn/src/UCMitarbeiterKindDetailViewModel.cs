/*
 * Holds one child while a dialog edits it. Assigning StartMitarbeiterKind copies the record into
 * the bound properties through SetMitarbeiterKind. Each later edit sets MDataChanged, which makes
 * SpeichernCommand re-ask SpeichernCanExecute, and that checks four properties through the
 * IDataErrorInfo indexer. OnLoaded sets read-only mode from the user's permission and asks the
 * view to focus the name field. SpeichernExecute copies the fields back onto the same child
 * object, writes it only when the employee already exists, tells the employee dialog through the
 * messenger and then closes. AOCleanup drops the messenger registrations.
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
/// Editor of one child of an employee (name, birth date, sex, family status and the periods of
/// the child and education allowances). The child of an employee that is not saved yet
/// (StartMitarbeiterNeuModus) is only handed to the employee dialog, which saves it with the
/// employee; otherwise it is written here. The employee dialog is told through
/// SetOrAddInListKindWIMitarbeiterDetailViewModelMessage, then the dialog closes.
/// </summary>
public class UCMitarbeiterKindDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCMitarbeiterKindDetailViewModel()
    {
        // The commands are created first because the MDataChanged setter calls SpeichernCommand,
        // and every data setter and SetMitarbeiterKind reach that setter.
        LoadedCommand = new RelayCommand(OnLoaded);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public AGlobalEnumKinderAufruf StartAufruf { get; set; }
    public AMAMOLOMitarbeiter StartMitarbeiter { get; set; }
    public bool StartMitarbeiterNeuModus { get; set; }
    public bool StartMitarbeiterKindNeuModus { get; set; }
    public AMAMOLOMitarbeiterQST StartMitarbeiterQST { get; set; }
    public AMAMOLOVersicherung StartVersicherungFAK { get; set; }
    public AMAMOLOMandantArbeitsstaette StartMitarbeiterArbeitsstaette { get; set; }
    public bool StartQSTPflichtig { get; set; }

    private AMAMOLOMitarbeiterKind _startMitarbeiterKind;
    public AMAMOLOMitarbeiterKind StartMitarbeiterKind
    {
        get => _startMitarbeiterKind;
        set
        {
            // The field is stored before loading, so MNeuModus already sees the new child;
            // assigning null loads the values of an empty child.
            _startMitarbeiterKind = value;
            SetMitarbeiterKind(value);
        }
    }

    /// <summary>
    /// A child counts as new when the caller says so, when there is none, or when its ID is 0; e.g.
    /// a child with ID 5 and StartMitarbeiterKindNeuModus true is still inserted and sent as Add.
    /// </summary>
    private bool MNeuModus => StartMitarbeiterKindNeuModus || StartMitarbeiterKind == null || StartMitarbeiterKind.AMAMKKindID == 0;

    private bool _mDataChanged;
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            // SetProperty returns false for an unchanged value, so the save button is only
            // re-evaluated on a real switch.
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private bool _nurAnzeigen;
    public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

    private bool _nurAnzeigenInvers = true;
    /// <summary>
    /// Starts true so the fields are editable until OnLoaded has read the permission.
    /// </summary>
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    private string _name = string.Empty;
    /// <summary>
    /// Each data setter marks the record as changed only when the value really differs.
    /// </summary>
    public string Name { get => _name; set { if (SetProperty(ref _name, value)) MDataChanged = true; } }

    private string _vorname = string.Empty;
    public string Vorname { get => _vorname; set { if (SetProperty(ref _vorname, value)) MDataChanged = true; } }

    private DateTime? _geburtsdatum;
    public DateTime? Geburtsdatum { get => _geburtsdatum; set { if (SetProperty(ref _geburtsdatum, value)) MDataChanged = true; } }

    private int _geschlecht;
    public int Geschlecht { get => _geschlecht; set { if (SetProperty(ref _geschlecht, value)) MDataChanged = true; } }

    private int _familienstatus;
    public int Familienstatus { get => _familienstatus; set { if (SetProperty(ref _familienstatus, value)) MDataChanged = true; } }

    private DateTime? _kinderZulagenStart;
    public DateTime? KinderZulagenStart { get => _kinderZulagenStart; set { if (SetProperty(ref _kinderZulagenStart, value)) MDataChanged = true; } }

    private DateTime? _kinderZulagenEnde;
    public DateTime? KinderZulagenEnde { get => _kinderZulagenEnde; set { if (SetProperty(ref _kinderZulagenEnde, value)) MDataChanged = true; } }

    private DateTime? _ausbildungsZulagenStart;
    public DateTime? AusbildungsZulagenStart { get => _ausbildungsZulagenStart; set { if (SetProperty(ref _ausbildungsZulagenStart, value)) MDataChanged = true; } }

    private DateTime? _ausbildungsZulagenEnde;
    public DateTime? AusbildungsZulagenEnde { get => _ausbildungsZulagenEnde; set { if (SetProperty(ref _ausbildungsZulagenEnde, value)) MDataChanged = true; } }

    private void OnLoaded()
    {
        // Read-only only when the user's permission for this object equals AnzeigeGenerell; any
        // other result leaves editing allowed.
        NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, (int)AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn, 601000, 601010) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AnzeigeGenerell;
        NurAnzeigenInvers = !NurAnzeigen;
        // The view looks up the control by this name and focuses it.
        WeakReferenceMessenger.Default.Send(new SetFocusEelementUCMitarbeiterKindDetailViewModelMessage("textKindName"));
    }

    /// <summary>
    /// Fills the fields from the given child (a new one when null). Loading does not count as a
    /// change.
    /// </summary>
    public void SetMitarbeiterKind(AMAMOLOMitarbeiterKind pKind)
    {
        // A null argument is replaced, so every field is reset to the values of an empty child.
        pKind ??= new AMAMOLOMitarbeiterKind();
        Name = pKind.AMAMKName;
        Vorname = pKind.AMAMKVorname;
        Geburtsdatum = pKind.AMAMKGeburtsdatum;
        Geschlecht = pKind.AMAMKGeschlecht;
        Familienstatus = pKind.AMAMKFamilienstatus;
        KinderZulagenStart = pKind.AMAMKKinderZulagenStart;
        KinderZulagenEnde = pKind.AMAMKKinderZulagenEnde;
        AusbildungsZulagenStart = pKind.AMAMKAusbildungsZulagenStart;
        AusbildungsZulagenEnde = pKind.AMAMKAusbildungsZulagenEnde;
        // The setters above each flagged a change, so the flag is cleared only after all of them.
        MDataChanged = false;
    }

    public bool SpeichernCanExecute()
    {
        // Saving needs edit rights, a change and no error on these four properties; e.g. an empty
        // first name or a birth date after today keeps the button disabled.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(Name)]) && string.IsNullOrEmpty(this[nameof(Vorname)])
            && string.IsNullOrEmpty(this[nameof(Geburtsdatum)]) && string.IsNullOrEmpty(this[nameof(KinderZulagenEnde)]);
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
            // Captured before the child is changed, since MNeuModus reads its ID.
            bool neu = MNeuModus;
            // The passed child itself is changed, so a caller holding the same object sees the new
            // values even when nothing is written.
            AMAMOLOMitarbeiterKind kind = StartMitarbeiterKind ?? new AMAMOLOMitarbeiterKind();
            // Without a StartMitarbeiter the child keeps the employee ID it already has.
            kind.AMAMIMitarbeiterID = StartMitarbeiter?.AMAMIMitarbeiterID ?? kind.AMAMIMitarbeiterID;
            kind.AMAMKName = Name;
            kind.AMAMKVorname = Vorname;
            kind.AMAMKGeburtsdatum = Geburtsdatum;
            kind.AMAMKGeschlecht = Geschlecht;
            kind.AMAMKFamilienstatus = Familienstatus;
            kind.AMAMKKinderZulagenStart = KinderZulagenStart;
            kind.AMAMKKinderZulagenEnde = KinderZulagenEnde;
            kind.AMAMKAusbildungsZulagenStart = AusbildungsZulagenStart;
            kind.AMAMKAusbildungsZulagenEnde = AusbildungsZulagenEnde;

            // For an employee not yet saved, nothing is written; the child only travels in the
            // message below.
            if (!StartMitarbeiterNeuModus)
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                // The reference to the employee object is cleared only on this database path.
                kind.Mitarbeiter = null;
                AMADBLOMitarbeiterKind.InsertOderUpdate(context, kind, neu);
                context.SaveChanges();
            }

            // Cleared before the message is sent, which also disables the save command.
            MDataChanged = false;
            WeakReferenceMessenger.Default.Send(new SetOrAddInListKindWIMitarbeiterDetailViewModelMessage(kind,
                neu ? MessageEnumListAction.Add : MessageEnumListAction.Update, false));
            // Reached only when no exception occurred; after a failure the error is logged and the
            // dialog stays open.
            WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterKindDetailViewMessage(MessageEnumCloseAction.Close));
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
        WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterKindDetailViewMessage(MessageEnumCloseAction.Abbruch));
    }

    /// <summary>
    /// There is no object-level error; all checks are per property in the indexer.
    /// </summary>
    public string Error => null;

    /// <summary>
    /// Name, first name and birth date are mandatory; the birth date may not lie in the future and
    /// the child allowance may not end before it starts.
    /// </summary>
    public string this[string name]
    {
        get
        {
            switch (name)
            {
                case nameof(Name):
                    // Whitespace-only input such as "  " counts as missing.
                    return string.IsNullOrWhiteSpace(Name) ? AOResource.VAL_Name_Muss : null;
                case nameof(Vorname):
                    return string.IsNullOrWhiteSpace(Vorname) ? AOResource.VAL_Vorname_Muss : null;
                case nameof(Geburtsdatum):
                    if (Geburtsdatum == null)
                        return AOResource.VAL_Geburtsdatum_Muss;
                    // DateTime.Today is midnight of the current day, so a birth date of today
                    // passes and one of tomorrow fails.
                    return Geburtsdatum > DateTime.Today ? AOResource.VAL_Geburtsdatum_Groesser_Tagesdatum : null;
                case nameof(KinderZulagenEnde):
                    // Only checked when both dates are set; e.g. start 2024-03-01 with end
                    // 2024-02-01 is an error, while an end equal to the start passes.
                    return KinderZulagenStart != null && KinderZulagenEnde != null && KinderZulagenEnde < KinderZulagenStart ? AOResource.VAL_KinderzulagenBisDatumGroesserVonDatum : null;
            }
            // Any other property name, including Geschlecht, Familienstatus and the education
            // allowance dates, yields no error.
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
