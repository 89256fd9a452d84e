/*
 * Edits one payout of an employee in a dialog. The fields mirror the payout passed in as
 * StartMitarbeiterAuszahlung, and every setter marks the data as changed. Saving needs a change
 * and, for the two IBAN payout types, an IBAN. Lookup lists for currencies, countries, postcodes,
 * fee rules, split modes and cash desks feed the choice boxes; the postcode and cash desk lists
 * are read once per instance, on first use. Saving copies all fields back into the payout object
 * and writes it to the database unless the employee is still new. It then tells the employee
 * dialog to add or update the payout and closes the dialog.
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
using System.Linq;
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
    /// <summary>
    /// When set, saving skips the database and only hands the payout to the employee dialog.
    /// </summary>
    public bool StartMitarbeiterNeuModus { get; set; }
    public bool StartMitarbeiterAuszahlungNeuModus { get; set; }

    private AMAMOLOMitarbeiterAuszahlung _startMitarbeiterAuszahlung;
    public AMAMOLOMitarbeiterAuszahlung StartMitarbeiterAuszahlung
    {
        get => _startMitarbeiterAuszahlung;
        set
        {
            _startMitarbeiterAuszahlung = value;
            // A null payout keeps the field defaults and only clears MDataChanged.
            SetMitarbeiterAuszahlung(value);
        }
    }

    /// <summary>
    /// New when flagged, when no payout was given, or when the given payout has ID 0. A payout not
    /// yet in the database is therefore added, not updated.
    /// </summary>
    private bool MNeuModus => StartMitarbeiterAuszahlungNeuModus || StartMitarbeiterAuszahlung == null || StartMitarbeiterAuszahlung.AMAMAAuszahlungsID == 0;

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

    /// <summary>
    /// Defaults to IBANInland, so a new payout needs an IBAN before it can be saved.
    /// </summary>
    private int _auszahlungsTyp = (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANInland;
    public int AuszahlungsTyp
    {
        get => _auszahlungsTyp;
        set
        {
            if (SetProperty(ref _auszahlungsTyp, value))
            {
                MDataChanged = true;
                // Keeps the choice box entry in step when the type is set from code, for example
                // while loading.
                OnPropertyChanged(nameof(SelectedAuszahlungsTyp));
            }
        }
    }

    public List<AOLOAuszahlungTyp> ListAuszahlungsTyp { get; } = AOLOAuszahlungTyp.GetListAuszahlungsTyp();

    /// <summary>The entry of AuszahlungsTyp in the list box.</summary>
    public AOLOAuszahlungTyp SelectedAuszahlungsTyp
    {
        // Null when the type has no entry in the list.
        get => ListAuszahlungsTyp.Find(f => f.ID == AuszahlungsTyp);
        // A null from the box is ignored, so clearing the selection keeps the last type.
        set { if (value != null) AuszahlungsTyp = value.ID; }
    }

    private bool _statusAktiv = true;
    public bool StatusAktiv { get => _statusAktiv; set { if (SetProperty(ref _statusAktiv, value)) MDataChanged = true; } }

    private string _iban = string.Empty;
    public string IBAN { get => _iban; set { if (SetProperty(ref _iban, value)) MDataChanged = true; } }

    private string _bankName = string.Empty;
    public string BankName { get => _bankName; set { if (SetProperty(ref _bankName, value)) MDataChanged = true; } }

    private string _beguenstigteName = string.Empty;
    public string BeguenstigteName { get => _beguenstigteName; set { if (SetProperty(ref _beguenstigteName, value)) MDataChanged = true; } }

    private string _wrgISOCode = string.Empty;
    public string WrgISOCode
    {
        get => _wrgISOCode;
        set
        {
            if (SetProperty(ref _wrgISOCode, value))
            {
                MDataChanged = true;
                // The wording of the fee rules depends on the currency.
                OnPropertyChanged(nameof(ListGebuehrenRegelung));
            }
        }
    }

    public List<ASYMOWaehrung> ListWaehrung => AALGlobal.GLListWaehrung;
    public ObservableCollection<ASYMOStaaten> ListLand => AALGlobal.GLListLand;
    /// <summary>
    /// Rebuilt from the current currency on every read, which is why the WrgISOCode setter raises
    /// its change.
    /// </summary>
    public List<AOLOAuszahlungGebuehren> ListGebuehrenRegelung => AOLOAuszahlungGebuehren.GetListAuszahlungsGebuehren(WrgISOCode);
    public List<AOLOAuszahlungVerteilmodus> ListVerteilmodus { get; } = AOLOAuszahlungVerteilmodus.GetListAuszahlungsVerteilnodus();

    private ObservableCollection<ASYMOPlz> _listPlz;
    /// <summary>
    /// Read on first use and then kept for this instance.
    /// </summary>
    public ObservableCollection<ASYMOPlz> ListPlz => _listPlz ??= ASYDBPlz.SelectAllFromListOrDB(null);

    private ObservableCollection<AMAMOLOFinanzInstitutKonto> _listZahlstelle;

    /// <summary>The cash desks a cash payout is made from (read once).</summary>
    public ObservableCollection<AMAMOLOFinanzInstitutKonto> ListZahlstelle
    {
        get
        {
            // A failed read is logged and an empty list is kept. The read is therefore not retried
            // for this instance, and ZahlstelleWaehrung stays empty.
            if (_listZahlstelle == null)
            {
                try
                {
                    using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                    _listZahlstelle = AMADBLOFinanzInstitutKonto.SelectAllBar(context);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                    _listZahlstelle = new ObservableCollection<AMAMOLOFinanzInstitutKonto>();
                }
            }
            return _listZahlstelle;
        }
    }

    private int? _zahlstelleID;
    public int? ZahlstelleID
    {
        get => _zahlstelleID;
        set
        {
            if (SetProperty(ref _zahlstelleID, value))
            {
                MDataChanged = true;
                // The shown currency depends on the chosen desk, so its change is raised too.
                OnPropertyChanged(nameof(ZahlstelleWaehrung));
            }
        }
    }

    /// <summary>The currency of the chosen cash desk.</summary>
    public string ZahlstelleWaehrung => ZahlstelleID == null ? string.Empty : ListZahlstelle.FirstOrDefault(f => f.AMAFIKID == ZahlstelleID)?.AMAFIKWrgISOCode ?? string.Empty;

    private bool _quittungszeile;
    public bool Quittungszeile { get => _quittungszeile; set { if (SetProperty(ref _quittungszeile, value)) MDataChanged = true; } }
    private string _quittungszeileText = string.Empty;
    public string QuittungszeileText { get => _quittungszeileText; set { if (SetProperty(ref _quittungszeileText, value)) MDataChanged = true; } }
    private string _landCD = string.Empty;
    public string LandCD { get => _landCD; set { if (SetProperty(ref _landCD, value)) MDataChanged = true; } }
    private string _kontoNr = string.Empty;
    public string KontoNr { get => _kontoNr; set { if (SetProperty(ref _kontoNr, value)) MDataChanged = true; } }
    private string _sWIFTAdresse = string.Empty;
    public string SWIFTAdresse { get => _sWIFTAdresse; set { if (SetProperty(ref _sWIFTAdresse, value)) MDataChanged = true; } }
    private string _bankLandPlzOrt = string.Empty;
    public string BankLandPlzOrt { get => _bankLandPlzOrt; set { if (SetProperty(ref _bankLandPlzOrt, value)) MDataChanged = true; } }
    private bool _adresseVonMitarbeiter = true;
    public bool AdresseVonMitarbeiter { get => _adresseVonMitarbeiter; set { if (SetProperty(ref _adresseVonMitarbeiter, value)) MDataChanged = true; } }
    private string _beguenstigteZusatz = string.Empty;
    public string BeguenstigteZusatz { get => _beguenstigteZusatz; set { if (SetProperty(ref _beguenstigteZusatz, value)) MDataChanged = true; } }
    private string _beguenstigteStrasse = string.Empty;
    public string BeguenstigteStrasse { get => _beguenstigteStrasse; set { if (SetProperty(ref _beguenstigteStrasse, value)) MDataChanged = true; } }
    private string _beguenstigteLandCD = string.Empty;
    public string BeguenstigteLandCD { get => _beguenstigteLandCD; set { if (SetProperty(ref _beguenstigteLandCD, value)) MDataChanged = true; } }
    private string _beguenstigtePlz = string.Empty;
    public string BeguenstigtePlz { get => _beguenstigtePlz; set { if (SetProperty(ref _beguenstigtePlz, value)) MDataChanged = true; } }
    private string _beguenstigteOrt = string.Empty;
    public string BeguenstigteOrt { get => _beguenstigteOrt; set { if (SetProperty(ref _beguenstigteOrt, value)) MDataChanged = true; } }
    private int _gebuehrenRegelung = (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumGebuehrenregelung.Gebuehrenteilung;
    public int GebuehrenRegelung { get => _gebuehrenRegelung; set { if (SetProperty(ref _gebuehrenRegelung, value)) MDataChanged = true; } }
    private string _hinweisLohnabrechnung = string.Empty;
    public string HinweisLohnabrechnung { get => _hinweisLohnabrechnung; set { if (SetProperty(ref _hinweisLohnabrechnung, value)) MDataChanged = true; } }

    private int? _beguenstigteOrdnungsNrPlz;

    /// <summary>A postcode entry chosen for the beneficiary gives its postcode and town.</summary>
    public int? BeguenstigteOrdnungsNrPlz
    {
        get => _beguenstigteOrdnungsNrPlz;
        set
        {
            if (!SetProperty(ref _beguenstigteOrdnungsNrPlz, value))
                return;
            MDataChanged = true;
            // Null and 0 match nothing, and the lookup is by ASYPZONrp. Example: an entry with
            // postcode 8000 sets BeguenstigtePlz to "8000" and the town from ASYPZOrt27. With no
            // match, postcode and town stay as typed.
            ASYMOPlz plz = value > 0 ? ListPlz.FirstOrDefault(f => f.ASYPZONrp == value) : null;
            if (plz != null)
            {
                BeguenstigtePlz = plz.ASYPZPlz.ToString();
                BeguenstigteOrt = plz.ASYPZOrt27;
            }
        }
    }

    /// <summary>
    /// A new payout starts in mode Rest, with no percentage and no fixed amount.
    /// </summary>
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
            ZahlstelleID = pAuszahlung.AMAFIKID;
            Quittungszeile = pAuszahlung.AMAMAQuittungszeile;
            QuittungszeileText = pAuszahlung.AMAMAQuittungszeileText;
            LandCD = pAuszahlung.AMAMALandCD;
            KontoNr = pAuszahlung.AMAMAKontoNr;
            SWIFTAdresse = pAuszahlung.AMAMASWIFTAdresse;
            BankLandPlzOrt = pAuszahlung.AMAMABankLandPlzOrt;
            AdresseVonMitarbeiter = pAuszahlung.AMAMAAdresseVonMitarbeiter;
            BeguenstigteZusatz = pAuszahlung.AMAMABeguenstigteZusatz;
            BeguenstigteStrasse = pAuszahlung.AMAMABeguenstigteStrasse;
            BeguenstigteLandCD = pAuszahlung.AMAMABeguenstigteLandCD;
            BeguenstigtePlz = pAuszahlung.AMAMABeguenstigtePlz;
            BeguenstigteOrt = pAuszahlung.AMAMABeguenstigteOrt;
            // Set on the field, not the property, so the postcode and town just loaded are not
            // overwritten from the postcode list. The change is raised by hand for the binding.
            _beguenstigteOrdnungsNrPlz = pAuszahlung.AMAMABeguenstigteOrdnungsNrPlz;
            OnPropertyChanged(nameof(BeguenstigteOrdnungsNrPlz));
            GebuehrenRegelung = pAuszahlung.AMAMAGebuehrenRegelung;
            HinweisLohnabrechnung = pAuszahlung.AMAMAHinweisLohnabrechung;
        }
        // Each setter above set MDataChanged, so it is cleared last.
        MDataChanged = false;
    }

    public bool SpeichernCanExecute()
    {
        // The IBAN rule is the only field check before saving.
        return MDataChanged && string.IsNullOrEmpty(this[nameof(IBAN)]);
    }

    public void SpeichernExecute()
    {
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // Taken before the write, so Add or Update in the message reflects the state before
            // saving, even if the write changes the payout's ID.
            bool neu = MNeuModus;
            // The payout passed in is changed in place. When none was given, a new object is
            // filled.
            AMAMOLOMitarbeiterAuszahlung auszahlung = StartMitarbeiterAuszahlung ?? new AMAMOLOMitarbeiterAuszahlung();
            // Without StartMitarbeiter, the payout keeps its own employee ID.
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
            auszahlung.AMAFIKID = ZahlstelleID;
            auszahlung.AMAMAQuittungszeile = Quittungszeile;
            auszahlung.AMAMAQuittungszeileText = QuittungszeileText;
            auszahlung.AMAMALandCD = LandCD;
            auszahlung.AMAMAKontoNr = KontoNr;
            auszahlung.AMAMASWIFTAdresse = SWIFTAdresse;
            auszahlung.AMAMABankLandPlzOrt = BankLandPlzOrt;
            auszahlung.AMAMAAdresseVonMitarbeiter = AdresseVonMitarbeiter;
            auszahlung.AMAMABeguenstigteZusatz = BeguenstigteZusatz;
            auszahlung.AMAMABeguenstigteStrasse = BeguenstigteStrasse;
            auszahlung.AMAMABeguenstigteLandCD = BeguenstigteLandCD;
            auszahlung.AMAMABeguenstigtePlz = BeguenstigtePlz;
            auszahlung.AMAMABeguenstigteOrt = BeguenstigteOrt;
            auszahlung.AMAMABeguenstigteOrdnungsNrPlz = BeguenstigteOrdnungsNrPlz;
            auszahlung.AMAMAGebuehrenRegelung = GebuehrenRegelung;
            auszahlung.AMAMAHinweisLohnabrechung = HinweisLohnabrechnung;

            if (!StartMitarbeiterNeuModus)
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                // Only the payout, linked by AMAMIMitarbeiterID, is handed to the context, not the
                // employee object.
                auszahlung.Mitarbeiter = null;
                AMADBLOMitarbeiterAuszahlung.InsertOderUpdate(context, auszahlung, neu);
                context.SaveChanges();
            }

            // Cleared before the messages are sent. On an exception the flag stays set and the
            // dialog stays open with the edits.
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
        // Closes without saving; the payout object is changed only in SpeichernExecute.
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
            // Example: type IBANInland with an IBAN of only spaces gives VAL_IBAN_Muss and blocks
            // Save. Any other property name gives null.
            if (name == nameof(IBAN) && string.IsNullOrWhiteSpace(IBAN) &&
                (AuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANInland || AuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANAusland))
                return AOResource.VAL_IBAN_Muss;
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
