/*
 * Edits one bank account. StartFinanzInstitutKonto copies an existing account, or defaults for a
 * new one, into bindable fields, and every field setter that changes a value raises MDataChanged,
 * which re-queries whether saving is allowed. Saving needs edit rights, a change, and a valid
 * description and IBAN as reported by the IDataErrorInfo indexer. SpeichernExecute normalizes the
 * IBAN, derives the clearing number from it, makes sure an institution with that number exists,
 * writes the account, and then sends the refresh and close messages.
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
/// Editor of one bank account of the company (description, IBAN, currency, holder, Fibu account).
/// StartFinanzInstitutKonto null means a new account. The finance institution is the one of the
/// clearing number inside a Swiss IBAN; it is added to the client when the client does not hold it
/// yet. Saving refreshes the finance institution tree and closes the dialog.
/// </summary>
public class UCFinanzInstitutKontoDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCFinanzInstitutKontoDetailViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    /// <summary>
    /// True until StartFinanzInstitutKonto receives an account. At save time it decides whether a
    /// new entity is built and inserted or the start account is updated.
    /// </summary>
    private bool MNeuModus = true;

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public Window StartOwnerWindow { get; set; }

    private AMAMOLOFinanzInstitutKonto _startFinanzInstitutKonto;
    public AMAMOLOFinanzInstitutKonto StartFinanzInstitutKonto
    {
        get => _startFinanzInstitutKonto;
        set
        {
            _startFinanzInstitutKonto = value;
            MNeuModus = value == null;
            // A new account starts active, with the company address and in CHF; all other fields
            // keep their defaults.
            AMAMOLOFinanzInstitutKonto konto = value ?? new AMAMOLOFinanzInstitutKonto { AMAFIKAktiv = true, AMAFIKAdresseVonUnternehmen = true, AMAFIKWrgISOCode = "CHF" };
            KontoBezeichnung = konto.AMAFIKKontoBezeichnung;
            IBAN = konto.AMAFIKIBAN;
            WrgISOCode = konto.AMAFIKWrgISOCode;
            Aktiv = konto.AMAFIKAktiv;
            Standard = konto.AMAFIKDefault;
            AdresseVonUnternehmen = konto.AMAFIKAdresseVonUnternehmen;
            InhaberName = konto.AMAFIKInhaberName;
            InhaberZusatz = konto.AMAFIKInhaberZusatz;
            InhaberStrasse = konto.AMAFIKInhaberStrasse;
            InhaberPlz = konto.AMAFIKInhaberPlz;
            InhaberOrt = konto.AMAFIKInhaberOrt;
            InhaberLandCD = konto.AMAFIKInhaberLandCD;
            FibuKonto = konto.AMAFIKFibuKonto;
            // This must come last: each assignment above went through a setter that sets
            // MDataChanged, so without this reset a freshly opened dialog would count as changed.
            MDataChanged = false;
        }
    }

    private bool _mDataChanged;
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            // SetProperty returns true only on a real change, so the command is re-queried only
            // when the flag flips, not on every edit.
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private bool _nurAnzeigen;
    public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

    private bool _nurAnzeigenInvers = true;
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    private string _kontoBezeichnung;
    /// <summary>
    /// Each field setter marks the dialog changed only when the value differs; assigning the same
    /// value leaves MDataChanged alone.
    /// </summary>
    public string KontoBezeichnung { get => _kontoBezeichnung; set { if (SetProperty(ref _kontoBezeichnung, value)) MDataChanged = true; } }
    private string _iban;
    public string IBAN { get => _iban; set { if (SetProperty(ref _iban, value)) MDataChanged = true; } }
    private string _wrgISOCode;
    public string WrgISOCode { get => _wrgISOCode; set { if (SetProperty(ref _wrgISOCode, value)) MDataChanged = true; } }
    private bool _aktiv;
    public bool Aktiv { get => _aktiv; set { if (SetProperty(ref _aktiv, value)) MDataChanged = true; } }
    private bool _standard;
    public bool Standard { get => _standard; set { if (SetProperty(ref _standard, value)) MDataChanged = true; } }
    private bool _adresseVonUnternehmen;
    public bool AdresseVonUnternehmen { get => _adresseVonUnternehmen; set { if (SetProperty(ref _adresseVonUnternehmen, value)) MDataChanged = true; } }
    private string _inhaberName;
    public string InhaberName { get => _inhaberName; set { if (SetProperty(ref _inhaberName, value)) MDataChanged = true; } }
    private string _inhaberZusatz;
    public string InhaberZusatz { get => _inhaberZusatz; set { if (SetProperty(ref _inhaberZusatz, value)) MDataChanged = true; } }
    private string _inhaberStrasse;
    public string InhaberStrasse { get => _inhaberStrasse; set { if (SetProperty(ref _inhaberStrasse, value)) MDataChanged = true; } }
    private string _inhaberPlz;
    public string InhaberPlz { get => _inhaberPlz; set { if (SetProperty(ref _inhaberPlz, value)) MDataChanged = true; } }
    private string _inhaberOrt;
    public string InhaberOrt { get => _inhaberOrt; set { if (SetProperty(ref _inhaberOrt, value)) MDataChanged = true; } }
    private string _inhaberLandCD;
    public string InhaberLandCD { get => _inhaberLandCD; set { if (SetProperty(ref _inhaberLandCD, value)) MDataChanged = true; } }
    private string _fibuKonto;
    public string FibuKonto { get => _fibuKonto; set { if (SetProperty(ref _fibuKonto, value)) MDataChanged = true; } }

    private void OnLoaded()
    {
        // Looks up the permission for the logged-in user's security group. Only the Anzeigen level
        // makes the dialog read-only; any other level allows editing. The cast requires the user
        // to have a security group ID.
        NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen;
        NurAnzeigenInvers = !NurAnzeigen;
        // Asks the view to focus the description box when the dialog opens.
        WeakReferenceMessenger.Default.Send(new SetFocusEelementUCFinanzInstitutKontoDetailViewMessage(nameof(KontoBezeichnung)));
    }

    public bool SpeichernCanExecute()
    {
        // Only description and IBAN are validated; currency, holder fields and Fibu account are
        // saved as entered.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(KontoBezeichnung)]) && string.IsNullOrEmpty(this[nameof(IBAN)]);
    }

    public void SpeichernExecute()
    {
        // Repeated here because the method is public and can be called without going through the
        // command.
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // An existing account is changed in place on the object that was passed in; a new one
            // is created with the kind Konto.
            AMAMOLOFinanzInstitutKonto konto = MNeuModus ? new AMAMOLOFinanzInstitutKonto { AMAFIKArtFinanzInstitutKonto = (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Konto } : StartFinanzInstitutKonto;
            // Uses the same normalization as the indexer, so the saved value is the validated
            // form: an IBAN typed in lower-case blocks separated by spaces is stored as one
            // upper-case string.
            string iban = (IBAN ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            // The bank identification part of the IBAN is parsed as a number and used as both the
            // head office and the account clearing number. If parsing fails, it throws into the
            // catch below, so nothing is saved and the dialog stays open.
            int bcNr = int.Parse(iban.GetIBANStruktur().Bankidentifikation);
            konto.AMAFIBCNrHauptsitz = bcNr;
            konto.AMAFIKBCNr = bcNr;
            konto.AMAFIKKontoBezeichnung = KontoBezeichnung;
            konto.AMAFIKIBAN = iban;
            konto.AMAFIKWrgISOCode = WrgISOCode;
            konto.AMAFIKAktiv = Aktiv;
            konto.AMAFIKDefault = Standard;
            konto.AMAFIKAdresseVonUnternehmen = AdresseVonUnternehmen;
            konto.AMAFIKInhaberName = InhaberName;
            konto.AMAFIKInhaberZusatz = InhaberZusatz;
            konto.AMAFIKInhaberStrasse = InhaberStrasse;
            konto.AMAFIKInhaberPlz = InhaberPlz;
            konto.AMAFIKInhaberOrt = InhaberOrt;
            konto.AMAFIKInhaberLandCD = InhaberLandCD;
            konto.AMAFIKFibuKonto = FibuKonto;
            konto.Hauptsitz = null;

            using (AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Institutions are looked up by clearing number alone. An unknown number gets a
                // new active institution with a manual connection, saved before the account is
                // written.
                AMAMOLOFinanzInstitut institut = new AMAMOLOFinanzInstitut { AMAFIBCNrHauptsitz = bcNr };
                if (AMADBLOFinanzInstitut.CheckExist(context, institut) == 0)
                {
                    institut.AMAFIArtFinanzInstitut = (int)AMAMOLOFinanzInstitut.AMAMOEnumArtFinanzInstitut.FinanzInstitut;
                    institut.AMAFIAktiv = true;
                    institut.AMAFIVerbindungsTyp = (int)AMAMOLOFinanzInstitut.AMAMOEnumVerbindungZuFinanzInstitut.Manuell;
                    AMADBLOFinanzInstitut.Insert(context, institut);
                    context.SaveChanges();
                }
                // MNeuModus selects insert or update.
                AMADBLOFinanzInstitutKonto.InsertOderUpdate(context, konto, MNeuModus);
                context.SaveChanges();
            }
            // Reached only when both saves succeeded: the flag reset disables saving, the refresh
            // message lets the institution tree reload, and the close message ends the dialog.
            MDataChanged = false;
            WeakReferenceMessenger.Default.Send(new RefreshUCFinanzInstitutViewModelMessage());
            AbbruchExecute();
        }
        catch (Exception ex)
        {
            // Errors are logged with the innermost exception and not rethrown; the dialog keeps
            // the user's input.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            // Restores the cursor on success and on failure.
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void AbbruchExecute()
    {
        // Used both for cancel and after a successful save. On cancel the start account object is
        // untouched, since only SpeichernExecute writes to it.
        WeakReferenceMessenger.Default.Send(new CloseWIFinanzInstitutDetailViewMessage(MessageEnumCloseAction.Close));
    }

    /// <summary>
    /// Only per-field messages are given; the whole-object error is always null.
    /// </summary>
    public string Error => null;

    /// <summary>
    /// Description and IBAN are mandatory; the IBAN must pass its check digits and, to name the
    /// finance institution, be a Swiss or Liechtenstein one.
    /// </summary>
    public string this[string name]
    {
        get
        {
            if (name == nameof(KontoBezeichnung) && string.IsNullOrWhiteSpace(KontoBezeichnung))
                return AOResource.VAL_Bezeichnung_Muss;
            // Checks in order and returns the first failing rule: empty, country other than CH or
            // LI, length other than 21, then check digits. Example: a valid German IBAN fails on
            // the country rule before its length is checked.
            if (name == nameof(IBAN))
            {
                string iban = (IBAN ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
                if (iban.Length == 0)
                    return AOResource.VAL_IBAN_Muss;
                AALStrukIBANNummer struktur = iban.GetIBANStruktur();
                if (struktur.Laendercode != "CH" && struktur.Laendercode != "LI")
                    return AOResource.VAL_IBAN_LandCD;
                if (iban.Length != 21)
                    return AOResource.VAL_IBAN_Laenge;
                if (!AOUValidate.IsIBANPrueffZifferOK(iban))
                    return AOResource.VAL_IBAN_NichtGueltig;
            }
            return null;
        }
    }

    /// <summary>
    /// Drops the messenger registrations and deactivates the recipient.
    /// </summary>
    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}
