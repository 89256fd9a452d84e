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
/// Editor of one payout of an employee (kind, account, beneficiary, share of the net wage). The
/// payout of an employee that is not saved yet (StartMitarbeiterNeuModus) is only handed to the
/// employee dialog, which saves it with the employee; otherwise it is written here. The employee
/// dialog is told through SetOrAddInListAuszahlungWIMitarbeiterDetailViewModelMessage, then the
/// dialog closes.
/// </summary>
public class UCMitarbeiterAuszahlungDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCMitarbeiterAuszahlungDetailViewModel()
    {
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public AMAMOLOMitarbeiter StartMitarbeiter { get; set; }
    public bool StartMitarbeiterNeuModus { get; set; }
    public bool StartMitarbeiterAuszahlungNeuModus { get; set; }

    private AMAMOLOMitarbeiterAuszahlung _startMitarbeiterAuszahlung;
    public AMAMOLOMitarbeiterAuszahlung StartMitarbeiterAuszahlung
    {
        get => _startMitarbeiterAuszahlung;
        set
        {
            _startMitarbeiterAuszahlung = value;
            SetMitarbeiterAuszahlung(value);
        }
    }

    private bool MNeuModus => StartMitarbeiterAuszahlungNeuModus || StartMitarbeiterAuszahlung == null || StartMitarbeiterAuszahlung.AMAMAAuszahlungsID == 0;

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

    private int _auszahlungsTyp = (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANInland;
    public int AuszahlungsTyp { get => _auszahlungsTyp; set { if (SetProperty(ref _auszahlungsTyp, value)) MDataChanged = true; } }

    private bool _statusAktiv = true;
    public bool StatusAktiv { get => _statusAktiv; set { if (SetProperty(ref _statusAktiv, value)) MDataChanged = true; } }

    private string _iban = string.Empty;
    public string IBAN { get => _iban; set { if (SetProperty(ref _iban, value)) MDataChanged = true; } }

    private string _bankName = string.Empty;
    public string BankName { get => _bankName; set { if (SetProperty(ref _bankName, value)) MDataChanged = true; } }

    private string _beguenstigteName = string.Empty;
    public string BeguenstigteName { get => _beguenstigteName; set { if (SetProperty(ref _beguenstigteName, value)) MDataChanged = true; } }

    private string _wrgISOCode = string.Empty;
    public string WrgISOCode { get => _wrgISOCode; set { if (SetProperty(ref _wrgISOCode, value)) MDataChanged = true; } }

    private int _verteilmodus = (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumVerteilmodus.Rest;
    public int Verteilmodus { get => _verteilmodus; set { if (SetProperty(ref _verteilmodus, value)) MDataChanged = true; } }

    private double? _prozentWert;
    public double? ProzentWert { get => _prozentWert; set { if (SetProperty(ref _prozentWert, value)) MDataChanged = true; } }

    private decimal? _fixerBetrag;
    public decimal? FixerBetrag { get => _fixerBetrag; set { if (SetProperty(ref _fixerBetrag, value)) MDataChanged = true; } }

    private string _mitteilungEmpfaenger = string.Empty;
    public string MitteilungEmpfaenger { get => _mitteilungEmpfaenger; set { if (SetProperty(ref _mitteilungEmpfaenger, value)) MDataChanged = true; } }

    /// <summary>
    /// Fills the fields from the given payout (a new one when null). Loading does not count as a
    /// change.
    /// </summary>
    public void SetMitarbeiterAuszahlung(AMAMOLOMitarbeiterAuszahlung pAuszahlung)
    {
        if (pAuszahlung != null)
        {
            AuszahlungsTyp = pAuszahlung.AMAMAAuszahlungsTyp;
            StatusAktiv = pAuszahlung.AMAMAStatusAktiv;
            IBAN = pAuszahlung.AMAMAIBAN;
            BankName = pAuszahlung.AMAMABankName;
            BeguenstigteName = pAuszahlung.AMAMABeguenstigteName;
            WrgISOCode = pAuszahlung.AMAMAWrgISOCode;
            Verteilmodus = pAuszahlung.AMAMAVerteilmodus;
            ProzentWert = pAuszahlung.AMAMAProzentWert;
            FixerBetrag = pAuszahlung.AMAMAFixerBetrag;
            MitteilungEmpfaenger = pAuszahlung.AMAMAMitteilungEmpfaenger;
        }
        MDataChanged = false;
    }

    public bool SpeichernCanExecute()
    {
        return MDataChanged && string.IsNullOrEmpty(this[nameof(IBAN)]);
    }

    public void SpeichernExecute()
    {
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            bool neu = MNeuModus;
            AMAMOLOMitarbeiterAuszahlung auszahlung = StartMitarbeiterAuszahlung ?? new AMAMOLOMitarbeiterAuszahlung();
            auszahlung.AMAMIMitarbeiterID = StartMitarbeiter?.AMAMIMitarbeiterID ?? auszahlung.AMAMIMitarbeiterID;
            auszahlung.AMAMAAuszahlungsTyp = AuszahlungsTyp;
            auszahlung.AMAMAStatusAktiv = StatusAktiv;
            auszahlung.AMAMAIBAN = IBAN;
            auszahlung.AMAMABankName = BankName;
            auszahlung.AMAMABeguenstigteName = BeguenstigteName;
            auszahlung.AMAMAWrgISOCode = WrgISOCode;
            auszahlung.AMAMAVerteilmodus = Verteilmodus;
            auszahlung.AMAMAProzentWert = ProzentWert;
            auszahlung.AMAMAFixerBetrag = FixerBetrag;
            auszahlung.AMAMAMitteilungEmpfaenger = MitteilungEmpfaenger;

            if (!StartMitarbeiterNeuModus)
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                auszahlung.Mitarbeiter = null;
                AMADBLOMitarbeiterAuszahlung.InsertOderUpdate(context, auszahlung, neu);
                context.SaveChanges();
            }

            MDataChanged = false;
            WeakReferenceMessenger.Default.Send(new SetOrAddInListAuszahlungWIMitarbeiterDetailViewModelMessage(auszahlung,
                neu ? MessageEnumListAction.Add : MessageEnumListAction.Update, false));
            WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterAuszahlungDetailViewMessage(MessageEnumCloseAction.Close));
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
        WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterAuszahlungDetailViewMessage(MessageEnumCloseAction.Abbruch));
    }

    public string Error => null;

    /// <summary>
    /// A payout to an account in Switzerland or abroad needs the IBAN; cash needs none.
    /// </summary>
    public string this[string name]
    {
        get
        {
            if (name == nameof(IBAN) && string.IsNullOrWhiteSpace(IBAN) &&
                (AuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANInland || AuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANAusland))
                return AOResource.VAL_IBAN_Muss;
            return null;
        }
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}
