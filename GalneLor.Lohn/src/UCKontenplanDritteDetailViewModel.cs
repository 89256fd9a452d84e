/*
 * Edits one third-party account. Assigning StartKontoDritte loads the fields through
 * SetKontoDritte; on load, OnLoaded reads the user's permission and moves the focus. Every real
 * edit sets MDataChanged, which re-queries the save command. Saving is allowed only when the
 * IDataErrorInfo indexer reports no error for either field. It then writes through a fresh
 * database context, notifies the list, and closes StartOwnerWindow.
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
/// Editor of one third-party account (account number and description of the current calendar
/// year). StartKontoDritte null means a new account. Saving tells the account list through
/// SetOrAddInListUCKontenplanDritteViewModelMessage and closes the dialog (StartOwnerWindow is the
/// dialog window itself).
/// </summary>
public class UCKontenplanDritteDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCKontenplanDritteDetailViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    /// <summary>
    /// Starts in new mode; SetKontoDritte overwrites it whenever StartKontoDritte is assigned,
    /// including with null.
    /// </summary>
    private bool MNeuModus = true;

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public Window StartOwnerWindow { get; set; }

    private AMAMOLOKontoplanDritte _startKontoDritte;
    public AMAMOLOKontoplanDritte StartKontoDritte
    {
        get => _startKontoDritte;
        set
        {
            _startKontoDritte = value;
            // Assigning the property refills all fields at once, so it has to happen before the
            // view binds for the dialog to open with the right content.
            SetKontoDritte(value);
        }
    }

    private bool _mDataChanged;
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            // SetProperty returns true only on an actual change, so the save button is re-queried
            // only then.
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private bool _nurAnzeigen;
    public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

    private bool _nurAnzeigenInvers = true;
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    /// <summary>
    /// The account number is part of the key: it can only be typed for a new account.
    /// </summary>
    public bool NeuModus => MNeuModus && !NurAnzeigen;

    private int _jahr = AALGlobal.GLLOKalenderJahr;
    public int Jahr { get => _jahr; private set => SetProperty(ref _jahr, value); }

    private string _kontoNr = string.Empty;
    public string KontoNr
    {
        get => _kontoNr;
        // Only an actual change marks the data dirty; this also fires while SetKontoDritte fills
        // the field, which is why that method resets the flag at its end.
        set { if (SetProperty(ref _kontoNr, value)) MDataChanged = true; }
    }

    private string _bezeichnung = string.Empty;
    public string Bezeichnung
    {
        get => _bezeichnung;
        set { if (SetProperty(ref _bezeichnung, value)) MDataChanged = true; }
    }

    private void OnLoaded()
    {
        // The user is view-only when the permission lookup for this object returns Anzeigen; both
        // flags are kept so the view can bind either direction.
        NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen;
        NurAnzeigenInvers = !NurAnzeigen;
        // NeuModus is computed from MNeuModus and NurAnzeigen and has no notification of its own,
        // so it is raised by hand here.
        OnPropertyChanged(nameof(NeuModus));
        // A new account gets the cursor in the account number, an existing one in the description,
        // because its number cannot be edited.
        WeakReferenceMessenger.Default.Send(new SetFocusEelementUCKontenplanDritteDetailViewMessage(MNeuModus ? nameof(KontoNr) : nameof(Bezeichnung)));
    }

    /// <summary>
    /// Fills the fields from the given account, or empties them for a new one of the current
    /// calendar year. Loading does not count as a change.
    /// </summary>
    public void SetKontoDritte(AMAMOLOKontoplanDritte pKonto)
    {
        // Example: null gives the current calendar year with empty fields, while an existing
        // account copies its year, number and description.
        MNeuModus = pKonto == null;
        Jahr = MNeuModus ? AALGlobal.GLLOKalenderJahr : pKonto.AMAKJJahr;
        KontoNr = MNeuModus ? string.Empty : pKonto.AMAKPDKontoNr;
        Bezeichnung = MNeuModus ? string.Empty : pKonto.AMAKPDBezeichnung;
        OnPropertyChanged(nameof(NeuModus));
        MDataChanged = false;
    }

    public bool SpeichernCanExecute()
    {
        // The indexer returns null for a valid field, so both lookups must be empty; for a new
        // account this queries the database for duplicates on every call.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(KontoNr)]) && string.IsNullOrEmpty(this[nameof(Bezeichnung)]);
    }

    public void SpeichernExecute()
    {
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // An existing account is edited in place, so the instance sent to the list is the same
            // object the list already holds.
            AMAMOLOKontoplanDritte konto = MNeuModus ? new AMAMOLOKontoplanDritte() : StartKontoDritte;
            konto.AMAKJJahr = Jahr;
            konto.AMAKPDKontoNr = KontoNr;
            konto.AMAKPDBezeichnung = Bezeichnung;
            konto.Kalenderjahr = null;

            using (AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMADBLOKontenplanDritte.InsertOderUpdate(context, konto, MNeuModus);
                context.SaveChanges();
            }

            // Cleared before the message and closing, so the save button is disabled even if
            // closing does nothing because no window was set.
            MDataChanged = false;
            WeakReferenceMessenger.Default.Send(new SetOrAddInListUCKontenplanDritteViewModelMessage(konto,
                MNeuModus ? MessageEnumListAction.Add : MessageEnumListAction.Update, true));
            CloseDialog();
        }
        catch (Exception ex)
        {
            // On failure CloseDialog is skipped, so the dialog stays open with the entered data
            // for another attempt.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void AbbruchExecute()
    {
        CloseDialog();
    }

    /// <summary>
    /// Kept apart so that saving compiles without loading the window type (no dialog in tests).
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void CloseDialog()
    {
        StartOwnerWindow?.Close();
    }

    public string Error => null;

    /// <summary>
    /// Account number and description are mandatory; a new account number must not exist yet in
    /// the year.
    /// </summary>
    public string this[string name]
    {
        get
        {
            if (name == nameof(KontoNr))
            {
                if (string.IsNullOrWhiteSpace(KontoNr))
                    return AOResource.VAL_KontoNr_Muss;
                if (MNeuModus)
                {
                    using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                    // Example: in a new account for year 2024, typing a number that already exists
                    // in 2024 yields the uniqueness message and blocks saving.
                    if (AMADBLOKontenplanDritte.SelectOne(context, new AMAMOLOKontoplanDritte { AMAKJJahr = Jahr, AMAKPDKontoNr = KontoNr }) != null)
                        return AOResource.VAL_KontoNrDritte_Eindeutig;
                }
            }
            else if (name == nameof(Bezeichnung) && string.IsNullOrWhiteSpace(Bezeichnung))
            {
                return AOResource.VAL_Bezeichnung_Muss;
            }
            return null;
        }
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        // Unregisters this recipient from the messenger and then runs the base class's
        // deactivation step.
        OnDeactivated();
    }
}
