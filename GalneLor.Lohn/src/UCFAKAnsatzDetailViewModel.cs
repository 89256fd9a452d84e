/*
 * Copies one FAK rate into bindable fields when StartFAKAnsatz is set, tracks edits, and copies
 * the fields back on save. Setting StartFAKAnsatz runs SetFAKAnsatz, which fills every field and
 * clears MDataChanged. After that, each real field change sets MDataChanged and requeries
 * SpeichernCommand. OnLoaded loads the canton and wage type lists, applies the read-only
 * permission and asks the view to focus the first input. SpeichernExecute writes the fields into
 * the original or a new rate object, stores it when the insurance already exists, reports it to
 * the insurance editor and closes the window.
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
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn;

/// <summary>
/// Editor of the FAK rate of one canton of a family compensation fund (contributions, child and
/// education allowances). StartFAKAnsatz null means a new rate. For an insurance that is itself
/// new (StartVersicherungNeuModus) nothing is written: the rate goes back to the insurance editor
/// through SetOrAddInListUCVersicherungDetailFAKAnsatzViewModelMessage and is stored with it.
/// </summary>
public class UCFAKAnsatzDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCFAKAnsatzDetailViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        // The commands are created in the constructor, before any field setter can run. The field
        // setters raise MDataChanged, whose setter calls NotifyCanExecuteChanged on
        // SpeichernCommand.
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    /// <summary>
    /// Starts true, so an editor that never gets StartFAKAnsatz behaves as one for a new rate.
    /// SetFAKAnsatz sets it from whether the given rate is null. It decides whether saving creates
    /// a new object and whether the duplicate canton check runs.
    /// </summary>
    private bool MNeuModus = true;

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    /// <summary>
    /// The fund's existing rates. They are only used to reject a canton that already has a rate;
    /// null skips that check.
    /// </summary>
    public List<AMAMOLOVersicherungFAKAnsatz> StartListFAKAnsatz { get; set; }
    /// <summary>
    /// Supplies the year and insurance ID written into the saved rate, and the year for the wage
    /// type list. When it is null, the global calendar year is used for the list and those keys are
    /// left as they are.
    /// </summary>
    public AMAMOLOVersicherung StartVersicherung { get; set; }
    /// <summary>
    /// True skips the database write in SpeichernExecute; the rate then only travels back by
    /// message.
    /// </summary>
    public bool StartVersicherungNeuModus { get; set; }
    public bool StartVersicherungDetailNeuModus { get; set; }

    private AMAMOLOVersicherungFAKAnsatz _startFAKAnsatz;
    public AMAMOLOVersicherungFAKAnsatz StartFAKAnsatz
    {
        get => _startFAKAnsatz;
        // This setter has no change check. Assigning even the same object reloads every field and
        // discards unsaved edits, and assigning null switches to a new, empty rate.
        set
        {
            _startFAKAnsatz = value;
            SetFAKAnsatz(value);
        }
    }

    public ObservableCollection<ASYMOKantone> ListKantone { get; private set; } = new();
    public ObservableCollection<AMAMOLOLohnart> ListLohnart { get; private set; } = new();
    public List<AOLOFAKZulagenAnsatzart> ListFAKZulagenAnsatzart { get; } = AOLOFAKZulagenAnsatzart.GetListFAKZulagenAnsatzart();

    private bool _mDataChanged;
    /// <summary>
    /// Set by every field setter on a real change and cleared at the end of SetFAKAnsatz and after
    /// a successful save. Its setter requeries SpeichernCommand, which needs this flag to enable
    /// saving.
    /// </summary>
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
    /// <summary>
    /// Kept as a separate property that starts true, so the fields are editable until OnLoaded has
    /// read the permission. OnLoaded sets both properties together.
    /// </summary>
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    /// <summary>
    /// The canton is the key of a rate: it can only be chosen for a new one.
    /// </summary>
    public bool NeuModus => MNeuModus && !NurAnzeigen;

    private string _kantonCD;
    /// <summary>
    /// Besides marking a change, KantonCD is the only field the indexer validates, and
    /// SpeichernCanExecute rereads that validation on each query.
    /// </summary>
    public string KantonCD { get => _kantonCD; set { if (SetProperty(ref _kantonCD, value)) MDataChanged = true; } }

    /// <summary>
    /// Every field setter from here on follows the same pattern: only a value that differs from the
    /// current one sets MDataChanged, so writing back an unchanged value leaves the save state as
    /// it is.
    /// </summary>
    private double? _beitragAG;
    public double? BeitragAG { get => _beitragAG; set { if (SetProperty(ref _beitragAG, value)) MDataChanged = true; } }

    private double? _beitragAN;
    public double? BeitragAN { get => _beitragAN; set { if (SetProperty(ref _beitragAN, value)) MDataChanged = true; } }

    private bool _beitragANAktiv;
    public bool BeitragANAktiv { get => _beitragANAktiv; set { if (SetProperty(ref _beitragANAktiv, value)) MDataChanged = true; } }

    private int? _beitragANLANr;
    public int? BeitragANLANr { get => _beitragANLANr; set { if (SetProperty(ref _beitragANLANr, value)) MDataChanged = true; } }

    private int? _kinderZulageAnsatzArt;
    public int? KinderZulageAnsatzArt { get => _kinderZulageAnsatzArt; set { if (SetProperty(ref _kinderZulageAnsatzArt, value)) MDataChanged = true; } }

    private bool? _kinderZulageAnzahlAktiv;
    public bool? KinderZulageAnzahlAktiv { get => _kinderZulageAnzahlAktiv; set { if (SetProperty(ref _kinderZulageAnzahlAktiv, value)) MDataChanged = true; } }

    private int? _kinderZulage1AlterVon;
    public int? KinderZulage1AlterVon { get => _kinderZulage1AlterVon; set { if (SetProperty(ref _kinderZulage1AlterVon, value)) MDataChanged = true; } }

    private int? _kinderZulage1AlterBis;
    public int? KinderZulage1AlterBis { get => _kinderZulage1AlterBis; set { if (SetProperty(ref _kinderZulage1AlterBis, value)) MDataChanged = true; } }

    private int? _kinderZulage1AnzahlBis;
    public int? KinderZulage1AnzahlBis { get => _kinderZulage1AnzahlBis; set { if (SetProperty(ref _kinderZulage1AnzahlBis, value)) MDataChanged = true; } }

    private decimal? _kinderZulage1Betrag;
    public decimal? KinderZulage1Betrag { get => _kinderZulage1Betrag; set { if (SetProperty(ref _kinderZulage1Betrag, value)) MDataChanged = true; } }

    private int? _kinderZulage1LANr;
    public int? KinderZulage1LANr { get => _kinderZulage1LANr; set { if (SetProperty(ref _kinderZulage1LANr, value)) MDataChanged = true; } }

    private bool? _kinderZulage2Aktiv;
    public bool? KinderZulage2Aktiv { get => _kinderZulage2Aktiv; set { if (SetProperty(ref _kinderZulage2Aktiv, value)) MDataChanged = true; } }

    private int? _kinderZulage2AlterVon;
    public int? KinderZulage2AlterVon { get => _kinderZulage2AlterVon; set { if (SetProperty(ref _kinderZulage2AlterVon, value)) MDataChanged = true; } }

    private int? _kinderZulage2AlterBis;
    public int? KinderZulage2AlterBis { get => _kinderZulage2AlterBis; set { if (SetProperty(ref _kinderZulage2AlterBis, value)) MDataChanged = true; } }

    private decimal? _kinderZulage2Betrag;
    public decimal? KinderZulage2Betrag { get => _kinderZulage2Betrag; set { if (SetProperty(ref _kinderZulage2Betrag, value)) MDataChanged = true; } }

    private int? _kinderZulage2LANr;
    public int? KinderZulage2LANr { get => _kinderZulage2LANr; set { if (SetProperty(ref _kinderZulage2LANr, value)) MDataChanged = true; } }

    private int? _ausbildungsZulageAnsatzArt;
    public int? AusbildungsZulageAnsatzArt { get => _ausbildungsZulageAnsatzArt; set { if (SetProperty(ref _ausbildungsZulageAnsatzArt, value)) MDataChanged = true; } }

    private bool? _ausbildungsZulageAnzahlAktiv;
    public bool? AusbildungsZulageAnzahlAktiv { get => _ausbildungsZulageAnzahlAktiv; set { if (SetProperty(ref _ausbildungsZulageAnzahlAktiv, value)) MDataChanged = true; } }

    private int? _ausbildungsZulage1AlterVon;
    public int? AusbildungsZulage1AlterVon { get => _ausbildungsZulage1AlterVon; set { if (SetProperty(ref _ausbildungsZulage1AlterVon, value)) MDataChanged = true; } }

    private int? _ausbildungsZulage1AlterBis;
    public int? AusbildungsZulage1AlterBis { get => _ausbildungsZulage1AlterBis; set { if (SetProperty(ref _ausbildungsZulage1AlterBis, value)) MDataChanged = true; } }

    private int? _ausbildungsZulage1AnzahlBis;
    public int? AusbildungsZulage1AnzahlBis { get => _ausbildungsZulage1AnzahlBis; set { if (SetProperty(ref _ausbildungsZulage1AnzahlBis, value)) MDataChanged = true; } }

    private decimal? _ausbildungsZulage1Betrag;
    public decimal? AusbildungsZulage1Betrag { get => _ausbildungsZulage1Betrag; set { if (SetProperty(ref _ausbildungsZulage1Betrag, value)) MDataChanged = true; } }

    private int? _ausbildungsZulage1LANr;
    public int? AusbildungsZulage1LANr { get => _ausbildungsZulage1LANr; set { if (SetProperty(ref _ausbildungsZulage1LANr, value)) MDataChanged = true; } }

    private bool? _ausbildungsZulage2Aktiv;
    public bool? AusbildungsZulage2Aktiv { get => _ausbildungsZulage2Aktiv; set { if (SetProperty(ref _ausbildungsZulage2Aktiv, value)) MDataChanged = true; } }

    private int? _ausbildungsZulage2AlterVon;
    public int? AusbildungsZulage2AlterVon { get => _ausbildungsZulage2AlterVon; set { if (SetProperty(ref _ausbildungsZulage2AlterVon, value)) MDataChanged = true; } }

    private int? _ausbildungsZulage2AlterBis;
    public int? AusbildungsZulage2AlterBis { get => _ausbildungsZulage2AlterBis; set { if (SetProperty(ref _ausbildungsZulage2AlterBis, value)) MDataChanged = true; } }

    private decimal? _ausbildungsZulage2Betrag;
    public decimal? AusbildungsZulage2Betrag { get => _ausbildungsZulage2Betrag; set { if (SetProperty(ref _ausbildungsZulage2Betrag, value)) MDataChanged = true; } }

    private int? _ausbildungsZulage2LANr;
    public int? AusbildungsZulage2LANr { get => _ausbildungsZulage2LANr; set { if (SetProperty(ref _ausbildungsZulage2LANr, value)) MDataChanged = true; } }

    private void OnLoaded()
    {
        try
        {
            // The system context is disposed right after the canton list is read, before the
            // payroll context is opened.
            using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                ListKantone = ASYDBKantone.SelectAllFromListOrDB(contextSystem, AALGlobal.GLBenutzerKonfigurationen.Sprache, false);
            using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                ListLohnart = AMADBLOLohnart.SelectAll(context, StartVersicherung?.AMAKJJahr ?? AALGlobal.GLLOKalenderJahr);
            // ListKantone and ListLohnart have setters that raise no notification, so the bindings
            // only see the new lists through these explicit calls.
            OnPropertyChanged(nameof(ListKantone));
            OnPropertyChanged(nameof(ListLohnart));
            // Only the Anzeigen activity makes the editor read-only; any other result leaves
            // editing allowed. Casting a null security group ID to int throws
            // InvalidOperationException. The catch then logs it, the remaining steps are skipped
            // and NurAnzeigen stays false.
            NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen;
            NurAnzeigenInvers = !NurAnzeigen;
            // NeuModus is computed from NurAnzeigen, whose setter does not announce NeuModus
            // itself.
            OnPropertyChanged(nameof(NeuModus));
            // For a new rate the canton is focused, since it can only be chosen then; otherwise
            // focus goes to the employer contribution.
            WeakReferenceMessenger.Default.Send(new SetFocusEelementUCFAKAnsatzDetailViewMessage(MNeuModus ? "lookUpEditKanton" : "textFAKBeitragAG"));
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
    }

    /// <summary>
    /// Fills the fields from the given rate, or empties them for a new one. Loading does not count
    /// as a change.
    /// </summary>
    public void SetFAKAnsatz(AMAMOLOVersicherungFAKAnsatz pAnsatz)
    {
        // The mode is set before the fields, so validation raised by the KantonCD change below
        // already sees the right mode for the duplicate check.
        MNeuModus = pAnsatz == null;
        // A null rate is replaced by a fresh object, so the copy below loads that object's default
        // values into the fields.
        pAnsatz ??= new AMAMOLOVersicherungFAKAnsatz();
        KantonCD = pAnsatz.AMAFAKantonCD;
        BeitragAG = pAnsatz.AMAVEFBeitragAG;
        BeitragAN = pAnsatz.AMAVEFBeitragAN;
        BeitragANAktiv = pAnsatz.AMAVEFBeitragANAktiv;
        BeitragANLANr = pAnsatz.AMAVEFBeitragANLANr;
        KinderZulageAnsatzArt = pAnsatz.AMAVEFKinderZulageAnsatzArt;
        KinderZulageAnzahlAktiv = pAnsatz.AMAVEFKinderZulageAnzahlAktiv;
        KinderZulage1AlterVon = pAnsatz.AMAVEFKinderZulage1AlterVon;
        KinderZulage1AlterBis = pAnsatz.AMAVEFKinderZulage1AlterBis;
        KinderZulage1AnzahlBis = pAnsatz.AMAVEFKinderZulage1AnzahlBis;
        KinderZulage1Betrag = pAnsatz.AMAVEFKinderZulage1Betrag;
        KinderZulage1LANr = pAnsatz.AMAVEFKinderZulage1LANr;
        KinderZulage2Aktiv = pAnsatz.AMAVEFKinderZulage2Aktiv;
        KinderZulage2AlterVon = pAnsatz.AMAVEFKinderZulage2AlterVon;
        KinderZulage2AlterBis = pAnsatz.AMAVEFKinderZulage2AlterBis;
        KinderZulage2Betrag = pAnsatz.AMAVEFKinderZulage2Betrag;
        KinderZulage2LANr = pAnsatz.AMAVEFKinderZulage2LANr;
        AusbildungsZulageAnsatzArt = pAnsatz.AMAVEFAusbildungsZulageAnsatzArt;
        AusbildungsZulageAnzahlAktiv = pAnsatz.AMAVEFAusbildungsZulageAnzahlAktiv;
        AusbildungsZulage1AlterVon = pAnsatz.AMAVEFAusbildungsZulage1AlterVon;
        AusbildungsZulage1AlterBis = pAnsatz.AMAVEFAusbildungsZulage1AlterBis;
        AusbildungsZulage1AnzahlBis = pAnsatz.AMAVEFAusbildungsZulage1AnzahlBis;
        AusbildungsZulage1Betrag = pAnsatz.AMAVEFAusbildungsZulage1Betrag;
        AusbildungsZulage1LANr = pAnsatz.AMAVEFAusbildungsZulage1LANr;
        AusbildungsZulage2Aktiv = pAnsatz.AMAVEFAusbildungsZulage2Aktiv;
        AusbildungsZulage2AlterVon = pAnsatz.AMAVEFAusbildungsZulage2AlterVon;
        AusbildungsZulage2AlterBis = pAnsatz.AMAVEFAusbildungsZulage2AlterBis;
        AusbildungsZulage2Betrag = pAnsatz.AMAVEFAusbildungsZulage2Betrag;
        AusbildungsZulage2LANr = pAnsatz.AMAVEFAusbildungsZulage2LANr;
        // MNeuModus is a plain field, so the computed NeuModus has to be announced by hand.
        OnPropertyChanged(nameof(NeuModus));
        // This must come last: each setter above has set MDataChanged to true wherever a loaded
        // value differed from the old one.
        MDataChanged = false;
    }

    /// <summary>
    /// Example: when an existing rate is loaded and BeitragAG is changed, MDataChanged becomes
    /// true; the canton is filled and not checked for duplicates, so saving is enabled. For a new
    /// rate whose canton is already in StartListFAKAnsatz, the indexer returns a message and saving
    /// stays disabled.
    /// </summary>
    public bool SpeichernCanExecute()
    {
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(KantonCD)]);
    }

    public void SpeichernExecute()
    {
        // The public method rechecks the command's rule, so a direct call obeys the same
        // conditions.
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // For an existing rate the caller's own object is edited in place, so it holds the new
            // values before the database write runs.
            AMAMOLOVersicherungFAKAnsatz ansatz = MNeuModus ? new AMAMOLOVersicherungFAKAnsatz() : StartFAKAnsatz;
            ansatz.AMAFAKantonCD = KantonCD;
            ansatz.AMAVEFBeitragAG = BeitragAG;
            ansatz.AMAVEFBeitragAN = BeitragAN;
            ansatz.AMAVEFBeitragANAktiv = BeitragANAktiv;
            ansatz.AMAVEFBeitragANLANr = BeitragANLANr;
            ansatz.AMAVEFKinderZulageAnsatzArt = KinderZulageAnsatzArt;
            ansatz.AMAVEFKinderZulageAnzahlAktiv = KinderZulageAnzahlAktiv;
            ansatz.AMAVEFKinderZulage1AlterVon = KinderZulage1AlterVon;
            ansatz.AMAVEFKinderZulage1AlterBis = KinderZulage1AlterBis;
            ansatz.AMAVEFKinderZulage1AnzahlBis = KinderZulage1AnzahlBis;
            ansatz.AMAVEFKinderZulage1Betrag = KinderZulage1Betrag;
            ansatz.AMAVEFKinderZulage1LANr = KinderZulage1LANr;
            ansatz.AMAVEFKinderZulage2Aktiv = KinderZulage2Aktiv;
            ansatz.AMAVEFKinderZulage2AlterVon = KinderZulage2AlterVon;
            ansatz.AMAVEFKinderZulage2AlterBis = KinderZulage2AlterBis;
            ansatz.AMAVEFKinderZulage2Betrag = KinderZulage2Betrag;
            ansatz.AMAVEFKinderZulage2LANr = KinderZulage2LANr;
            ansatz.AMAVEFAusbildungsZulageAnsatzArt = AusbildungsZulageAnsatzArt;
            ansatz.AMAVEFAusbildungsZulageAnzahlAktiv = AusbildungsZulageAnzahlAktiv;
            ansatz.AMAVEFAusbildungsZulage1AlterVon = AusbildungsZulage1AlterVon;
            ansatz.AMAVEFAusbildungsZulage1AlterBis = AusbildungsZulage1AlterBis;
            ansatz.AMAVEFAusbildungsZulage1AnzahlBis = AusbildungsZulage1AnzahlBis;
            ansatz.AMAVEFAusbildungsZulage1Betrag = AusbildungsZulage1Betrag;
            ansatz.AMAVEFAusbildungsZulage1LANr = AusbildungsZulage1LANr;
            ansatz.AMAVEFAusbildungsZulage2Aktiv = AusbildungsZulage2Aktiv;
            ansatz.AMAVEFAusbildungsZulage2AlterVon = AusbildungsZulage2AlterVon;
            ansatz.AMAVEFAusbildungsZulage2AlterBis = AusbildungsZulage2AlterBis;
            ansatz.AMAVEFAusbildungsZulage2Betrag = AusbildungsZulage2Betrag;
            ansatz.AMAVEFAusbildungsZulage2LANr = AusbildungsZulage2LANr;
            // Without StartVersicherung, the year and insurance ID keep whatever the object
            // already had.
            if (StartVersicherung != null)
            {
                ansatz.AMAKJJahr = StartVersicherung.AMAKJJahr;
                ansatz.AMAVEVersicherungID = StartVersicherung.AMAVEVersicherungID;
            }
            // The links to the insurance and the canton are left to the key values. The navigation
            // references are cleared before the object goes to the context and into the message.
            ansatz.Versicherung = null;
            ansatz.ASYMOKanton = null;

            if (!StartVersicherungNeuModus)
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                // MNeuModus tells InsertOderUpdate whether to add a new row or update the existing
                // one. SaveChanges then commits on this short-lived context.
                AMADBLOVersicherungFAKAnsatz.InsertOderUpdate(context, ansatz, MNeuModus);
                context.SaveChanges();
            }
            // This is only reached after the write succeeded. If the write throws, the catch skips
            // the message and the close, and the window stays open with MDataChanged still true.
            MDataChanged = false;
            // A new rate is added to the insurance editor's list, and an existing one replaces its
            // entry there.
            WeakReferenceMessenger.Default.Send(new SetOrAddInListUCVersicherungDetailFAKAnsatzViewModelMessage(ansatz,
                MNeuModus ? MessageEnumListAction.Add : MessageEnumListAction.Set, true));
            AbbruchExecute();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            // The cursor is reset in finally, so it does not stay on wait after a failure.
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// Cancel only closes the window. The edits in the fields are dropped, and StartFAKAnsatz keeps
    /// its values.
    /// </summary>
    private void AbbruchExecute()
    {
        WeakReferenceMessenger.Default.Send(new CloseWIFAKAnsatzDetailViewMessage(MessageEnumCloseAction.Close));
    }

    public string Error => null;

    /// <summary>
    /// The canton is mandatory, and a fund holds one rate per canton.
    /// </summary>
    public string this[string name]
    {
        // Only KantonCD is validated; every other name returns null. The duplicate check runs only
        // for a new rate, because an existing rate's own canton is in the list. It compares the
        // codes by exact, case-sensitive string equality.
        get
        {
            if (name == nameof(KantonCD))
            {
                if (string.IsNullOrWhiteSpace(KantonCD))
                    return AOResource.VAL_Kanton_Muss;
                if (MNeuModus && StartListFAKAnsatz != null && StartListFAKAnsatz.Any(a => a.AMAFAKantonCD == KantonCD))
                    return AOResource.VAL_FAKAnsatz_KantonBereitsVorhanden;
            }
            return null;
        }
    }

    /// <summary>
    /// Both calls drop this instance's messenger registrations so the closed editor no longer
    /// receives messages.
    /// </summary>
    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}
