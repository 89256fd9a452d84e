using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn;

/// <summary>
/// Withholding tax record wizard of the employee dialog. The employee dialog hands over the
/// employee (with its unsaved address and civil status), its children, its tax records and the
/// record to change; it reads DialogResult after the window closes (true = record written).
/// Written from the employee dialog and the summary page, which read these members.
/// </summary>
public partial class WIMitarbeiterQSTErstellenViewModel : ObservableRecipient, IAOCleanup
{
    /// <summary>
    /// New record, change of the given record, or a new record copied from the given one.
    /// </summary>
    public enum EnumVerarbeitungsModus
    {
        Neu = 0,
        Aendern = 1,
        Kopieren = 2,
    }

    public WIMitarbeiterQSTErstellenViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    #region Start values (set by the employee dialog before the window opens)

    public Window StartOwnerWindow { get; set; }
    public bool StartMitarbeiterNeuModus { get; set; }
    public bool StartMitarbeiterQSTNeuModus { get; set; }
    public AMAMOLOVersicherung StartVersicherungFAK { get; set; }
    public AMAMOLOMitarbeiter StartMitarbeiter { get; set; }
    public ObservableCollection<AMAMOLOMitarbeiterKind> StartListKinder { get; set; }
    public List<AMAMOLOMitarbeiterQST> StartListMitarbeiterQST { get; set; }
    public AMAMOLOMitarbeiterQST StartMitarbeiterQST { get; set; }

    #endregion

    #region Wizard state (read and written by the pages)

    /// <summary>The record being edited: the given one, its copy, or a new one.</summary>
    public AMAMOLOMitarbeiterQST MMitarbeiterQST { get; set; }

    /// <summary>The given record as it was before editing; null for a new record.</summary>
    public AMAMOLOMitarbeiterQST MMitarbeiterQSTKopie { get; set; }

    public EnumVerarbeitungsModus MVearbeitungsModus { get; set; }

    public bool MDataChanged { get; set; }

    /// <summary>
    /// True when the employee already has another record in the period of the edited one.
    /// </summary>
    public bool MMehrereQSTAngabenInEinemMonat { get; set; }

    private bool? _dialogResult;

    public bool? DialogResult
    {
        get => _dialogResult;
        set => SetProperty(ref _dialogResult, value);
    }

    #endregion

    #region Commands

    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
    public RelayCommand AbbruchCommand { get; private set; }

    #endregion

    #region Methods

    /// <summary>
    /// Takes the record to work on from the start values: a new record for the employee, or a
    /// copy of the given record to change, the given one kept for comparison.
    /// </summary>
    private void OnLoaded()
    {
        InitDaten();
    }

    public void InitDaten()
    {
        MDataChanged = false;
        DialogResult = null;

        if (StartMitarbeiterQSTNeuModus || StartMitarbeiterQST == null)
        {
            MVearbeitungsModus = EnumVerarbeitungsModus.Neu;
            MMitarbeiterQSTKopie = null;
            MMitarbeiterQST = new AMAMOLOMitarbeiterQST
            {
                AMAMIMitarbeiterID = StartMitarbeiter?.AMAMIMitarbeiterID ?? 0,
                AMAMQJJahr = AALGlobal.GLLOKalenderJahr,
            };
        }
        else
        {
            MVearbeitungsModus = EnumVerarbeitungsModus.Aendern;
            MMitarbeiterQSTKopie = StartMitarbeiterQST;
            MMitarbeiterQST = StartMitarbeiterQST.DeepClone<AMAMOLOMitarbeiterQST>();
        }

        MMehrereQSTAngabenInEinemMonat = StartListMitarbeiterQST != null && StartListMitarbeiterQST.Any(w =>
            w != StartMitarbeiterQST &&
            w.AMAMQJJahr == MMitarbeiterQST.AMAMQJJahr &&
            w.AMAMQPeriodeID == MMitarbeiterQST.AMAMQPeriodeID);
    }

    private void OnClose(CancelEventArgs e)
    {
        e.Cancel = false;
    }

    private void AbbruchExecute()
    {
        DialogResult = false;
        WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterQSTErstellenViewMessage(MessageEnumCloseAction.Abbruch));
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        Messenger.UnregisterAll(this);
        OnDeactivated();
    }

    #endregion
}
