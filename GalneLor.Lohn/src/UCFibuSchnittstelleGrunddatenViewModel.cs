using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;

using CommunityToolkit.Mvvm.Input;

namespace GalneLor.Lohn;

/// <summary>
/// First page of the Fibu posting wizard: what of the voucher is taken over (payroll data,
/// payouts, or for a reversal the reversal), the target directory of the interface file, and
/// whether a voucher with nothing taken over is only marked as done. The take-over choices and the
/// directory start from the user's last Fibu export settings; a part the voucher does not contain
/// cannot be taken over.
/// </summary>
public class UCFibuSchnittstelleGrunddatenViewModel : WizardSeiteBaseBuchungsbelegErstellen
{
    public WIAOBuchungsbelegErstellenWizardViewModel ParentViewModel { get; set; }

    private bool _lohndatenUebernehmen;
    public bool LohndatenUebernehmen { get => _lohndatenUebernehmen; set { if (SetProperty(ref _lohndatenUebernehmen, value)) SetNavigation(); } }

    private bool _auszahlungenUebernehmen;
    public bool AuszahlungenUebernehmen { get => _auszahlungenUebernehmen; set { if (SetProperty(ref _auszahlungenUebernehmen, value)) SetNavigation(); } }

    private bool _stornoUebernehmen;
    public bool StornoUebernehmen { get => _stornoUebernehmen; set { if (SetProperty(ref _stornoUebernehmen, value)) SetNavigation(); } }

    private bool _isBuchungsbelegStatusErledigt;
    public bool IsBuchungsbelegStatusErledigt { get => _isBuchungsbelegStatusErledigt; set { if (SetProperty(ref _isBuchungsbelegStatusErledigt, value)) SetNavigation(); } }

    private string _zielVerzeichnis = string.Empty;
    public string ZielVerzeichnis { get => _zielVerzeichnis; set { if (SetProperty(ref _zielVerzeichnis, value)) SetNavigation(); } }

    public bool LohndatenVorhanden { get; private set; }
    public bool AuszahlungenVorhanden { get; private set; }
    public bool IsStorno { get; private set; }

    public RelayCommand LoadedCommand { get; }

    public UCFibuSchnittstelleGrunddatenViewModel()
    {
        Header = AOResource.TXT_Buchungsbeleg_GalneLor_Fibu_verbuchen;
        CanBack = ShowBack = false;
        LoadedCommand = new RelayCommand(InitData);
    }

    /// <summary>
    /// Reads the voucher and the saved settings. Runs once per opening of the wizard unless the
    /// page is flagged to read again.
    /// </summary>
    public void InitData()
    {
        if (MDatenNeuLesen && ParentViewModel != null)
            InitData(ParentViewModel.StartBuchungsbeleg, ParentViewModel.StartFibuSchnittstellenTyp);
    }

    public void InitData(AMAMOLOBuchungsbeleg pBuchungsbeleg, AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp pTyp)
    {
        IsStorno = pTyp == AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.FibuStorno;
        int lInhalt = pBuchungsbeleg?.AMABBBelegInhalt ?? 0;
        LohndatenVorhanden = lInhalt == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.NurLohndaten || lInhalt == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.LohndatenUndAuszahlungen;
        AuszahlungenVorhanden = lInhalt == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.NurAuszahlungen || lInhalt == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.LohndatenUndAuszahlungen;

        AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle lKonfig = AALGlobal.GLBenutzerMandantKonfigurationen?.LOHNBenutzerMandantKonfigurationen?.FibuSchnittstelle;
        LohndatenUebernehmen = !IsStorno && LohndatenVorhanden && (lKonfig?.LohndatenUebernehmen ?? true);
        AuszahlungenUebernehmen = !IsStorno && AuszahlungenVorhanden && (lKonfig?.AuszahlungenUebernehmen ?? true);
        StornoUebernehmen = IsStorno;
        IsBuchungsbelegStatusErledigt = false;
        ZielVerzeichnis = lKonfig?.Verzeichnis ?? string.Empty;
        MDatenNeuLesen = false;
        MErstesMalLaden = false;
        SetNavigation();
    }

    /// <summary>
    /// Going on needs a target directory when a file is written; with nothing taken over it is
    /// allowed only to mark the voucher as done.
    /// </summary>
    private void SetNavigation()
    {
        bool lDatei = IsStorno ? StornoUebernehmen : (LohndatenUebernehmen || AuszahlungenUebernehmen);
        AllPropertiesValid = lDatei ? !string.IsNullOrWhiteSpace(ZielVerzeichnis) : IsBuchungsbelegStatusErledigt;
        CanNext = lDatei && AllPropertiesValid;
        CanFinish = ShowFinish = !lDatei && IsBuchungsbelegStatusErledigt;
    }
}
