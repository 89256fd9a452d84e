/*
 * Gives one calendar year the fields and checks of its dialog. LoadedCommand runs OnLoaded, which
 * sets the read-only flag from the user's permission, fills the fields through SetKalenderjahr and
 * then picks the title. MNeuModus is set in SetKalenderjahr and is read by the Jahr setter, the
 * validation indexer, the title and the save. The window's Closing event runs CloseCommand, which
 * asks about unsaved edits and can cancel the close. Saving is allowed only while the indexer
 * reports no error for Jahr.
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
/// Dialog model for opening a new calendar year (StartKalenderjahr null) or changing the
/// description and status of an existing one. A new year is opened through
/// AOLOTools.KalenderjahrEroeffnen with the chosen take-over options; the year list is told
/// through SetOrAddInListUCKalenderjahrViewModelMessage.
/// </summary>
public class WIKalenderjahrDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public WIKalenderjahrDetailViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    /// <summary>
    /// Starts as true, so the form counts as a new year until SetKalenderjahr decides from
    /// StartKalenderjahr.
    /// </summary>
    private bool MNeuModus = true;

    public RelayCommand LoadedCommand { get; }
    public RelayCommand<CancelEventArgs> CloseCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public Window StartOwnerWindow { get; set; }

    /// <summary>
    /// Null means a new year. It must be set before LoadedCommand runs, because OnLoaded reads it
    /// only once.
    /// </summary>
    public AMAMOLOKalenderjahr StartKalenderjahr { get; set; }

    /// <summary>
    /// Result of the last opening run (messages of KalenderjahrEroeffnen).
    /// </summary>
    public AALStrukVerarbeitung Verarbeitung { get; private set; }

    private bool _mDataChanged;
    /// <summary>
    /// Edits to Jahr, Bezeichnung and Status set this flag; the take-over options do not. It drives
    /// both the Save button and the unsaved-data question in OnClose.
    /// </summary>
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            // The Save button re-evaluates only when the flag really changes value.
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private bool _nurAnzeigen;
    public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

    /// <summary>
    /// Starts as true to match NurAnzeigen false; SetNurAnzeigen keeps the two opposite.
    /// </summary>
    private bool _nurAnzeigenInvers = true;
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    /// <summary>
    /// The year and the take-over options can only be chosen when a new year is opened.
    /// </summary>
    public bool NeuModus => MNeuModus && !NurAnzeigen;

    private string _titel = string.Empty;
    public string Titel { get => _titel; set => SetProperty(ref _titel, value); }

    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    public string FontFamily { get => _fontFamily; set => SetProperty(ref _fontFamily, value); }

    private double _zoomValue = 1d;
    public double ZoomValue { get => _zoomValue; set => SetProperty(ref _zoomValue, value); }

    private double _opacity = 1d;
    /// <summary>
    /// The value is a factor from 0 to 1, and SetOpacity converts a percentage into it.
    /// </summary>
    public double Opacity { get => _opacity; set => SetProperty(ref _opacity, value); }

    private int _jahr;
    public int Jahr
    {
        get => _jahr;
        set
        {
            // Setting Bezeichnung here also sets MDataChanged. Example: the year goes from 2024 to
            // 2025 while the description is the resource text plus " 2024". The description
            // becomes the text plus " 2025". A description typed as anything else stays as it is.
            if (SetProperty(ref _jahr, value))
            {
                MDataChanged = true;
                // The description follows the year as long as it was not typed in by hand.
                if (MNeuModus && (string.IsNullOrEmpty(Bezeichnung) || Bezeichnung.StartsWith(AOResource.TXT_Kalenderjahr + " ")))
                    Bezeichnung = AOResource.TXT_Kalenderjahr + " " + value;
            }
        }
    }

    private string _bezeichnung = string.Empty;
    public string Bezeichnung
    {
        get => _bezeichnung;
        set { if (SetProperty(ref _bezeichnung, value)) MDataChanged = true; }
    }

    /// <summary>
    /// A year that is filled from an existing record overwrites this value in SetKalenderjahr.
    /// </summary>
    private int _status = (int)AMAMOLOKalenderjahr.AMAMOEnumGJStatus.Offen;
    public int Status
    {
        get => _status;
        set { if (SetProperty(ref _status, value)) MDataChanged = true; }
    }

    /// <summary>
    /// Defaults to false; SetKalenderjahr turns it on when no earlier year exists.
    /// </summary>
    private bool _uebernahmeLohnartenXML;
    public bool UebernahmeLohnartenXML { get => _uebernahmeLohnartenXML; set => SetProperty(ref _uebernahmeLohnartenXML, value); }

    private bool _uebernahmeLohnarten = true;
    public bool UebernahmeLohnarten { get => _uebernahmeLohnarten; set => SetProperty(ref _uebernahmeLohnarten, value); }

    private bool _uebernahmeMitarbeiterLohnarten = true;
    public bool UebernahmeMitarbeiterLohnarten { get => _uebernahmeMitarbeiterLohnarten; set => SetProperty(ref _uebernahmeMitarbeiterLohnarten, value); }

    private bool _uebernahmeVersicherungen = true;
    public bool UebernahmeVersicherungen { get => _uebernahmeVersicherungen; set => SetProperty(ref _uebernahmeVersicherungen, value); }

    private bool _uebernahmeMitarbeiterVersicherungen = true;
    public bool UebernahmeMitarbeiterVersicherungen { get => _uebernahmeMitarbeiterVersicherungen; set => SetProperty(ref _uebernahmeMitarbeiterVersicherungen, value); }

    private bool _uebernahmeLohnKontoplan = true;
    public bool UebernahmeLohnKontoplan { get => _uebernahmeLohnKontoplan; set => SetProperty(ref _uebernahmeLohnKontoplan, value); }

    private bool _uebernahmeQSTKantone = true;
    public bool UebernahmeQSTKantone { get => _uebernahmeQSTKantone; set => SetProperty(ref _uebernahmeQSTKantone, value); }

    private void OnLoaded()
    {
        // Registering the same recipient twice for one message type throws. Unregistering first
        // lets Loaded run again without failing.
        WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIKalenderjahrDetailViewModelMessage>(this);
        WeakReferenceMessenger.Default.Register<OnSetOpacityWIKalenderjahrDetailViewModelMessage>(this, (r, m) => SetOpacity(m.Opacity));

        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        ZoomValue = AALGlobal.GLAktuellerZoomValue;

        // SetTitel reads both NurAnzeigen and MNeuModus, so it must run after these two calls.
        SetNurAnzeigen();
        SetKalenderjahr(StartKalenderjahr);
        SetTitel();
    }

    /// <summary>
    /// Fills the fields from the given year, or proposes the year after the highest one for a new
    /// year. Loading does not count as a change.
    /// </summary>
    public void SetKalenderjahr(AMAMOLOKalenderjahr pKalenderjahr)
    {
        // This is set before any field, because the Jahr setter reads it to decide whether to
        // propose a description.
        MNeuModus = pKalenderjahr == null;
        if (MNeuModus)
        {
            // If the query fails, the value stays 0. The proposal then falls back to the current
            // year and to the standard wage-type list.
            int hoechstes = 0;
            try
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                hoechstes = AMADBLOKalenderjahr.SelectHoechsteGeschaeftsJahr(context);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            // The description is cleared before the year is set, so the Jahr setter fills in the
            // proposed text. Example: the highest year is 2024, so Jahr becomes 2025 and the
            // description becomes the resource text plus " 2025".
            Bezeichnung = string.Empty;
            Jahr = hoechstes > 0 ? hoechstes + 1 : DateTime.Now.Year;
            Status = (int)AMAMOLOKalenderjahr.AMAMOEnumGJStatus.Offen;
            // Without an earlier year the wage types come from the standard list.
            UebernahmeLohnartenXML = hoechstes == 0;
        }
        else
        {
            // The backing field is written directly so the Jahr setter neither rewrites the
            // description nor marks a change. The change notification follows below.
            _jahr = pKalenderjahr.AMAKJJahr;
            Bezeichnung = pKalenderjahr.AMAKJBezeichnung;
            Status = pKalenderjahr.AMAKJStatus;
            OnPropertyChanged(nameof(Jahr));
        }
        // NeuModus is computed, so its change notice has to be raised by hand.
        OnPropertyChanged(nameof(NeuModus));
        // The setters above have set the flag, so it is reset here. Loading therefore never counts
        // as an edit.
        MDataChanged = false;
    }

    private void SetNurAnzeigen()
    {
        NurAnzeigen = false;
        // Only the Lesen activity code makes the dialog read-only; every other result keeps it
        // editable.
        if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!.Value, 60, 601000, 601070) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Lesen)
        {
            NurAnzeigen = true;
        }
        NurAnzeigenInvers = !NurAnzeigen;
    }

    private void SetTitel()
    {
        // A new year always gets the entry title, even for a user who may only read.
        Titel = MNeuModus ? AOResource.TXT_Kalenderjahr_Erfassen
            : NurAnzeigen ? AOResource.TXT_Kalenderjahr_Anzeigen : AOResource.TXT_Kalenderjahr_Aendern;
    }

    public bool SpeichernCanExecute()
    {
        // Through the indexer, each evaluation for a new year runs a database query for that year.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(Jahr)]);
    }

    /// <summary>
    /// Opens the new year (with periods and the chosen take-overs) or updates the existing one,
    /// then tells the list and closes the dialog. An aborted opening keeps the dialog open.
    /// </summary>
    public void SpeichernExecute()
    {
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // A new entity is built from the fields instead of StartKalenderjahr. This same object
            // goes to the year list afterwards.
            AMAMOLOKalenderjahr kalenderjahr = new()
            {
                AMAKJJahr = Jahr,
                AMAKJBezeichnung = Bezeichnung,
                AMAKJStatus = Status
            };

            using (AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                if (MNeuModus)
                {
                    // UebernahmeMitarbeiterStatus is fixed at 1 and is not offered in the dialog.
                    ALOStrukturKalenderjahrEroeffnen parameter = new()
                    {
                        Jahr = kalenderjahr,
                        UebernahmeLohnartenXML = UebernahmeLohnartenXML,
                        UebernahmeLohnarten = UebernahmeLohnarten,
                        UebernahmeMitarbeiterLohnarten = UebernahmeMitarbeiterLohnarten,
                        UebernahmeVersicherungen = UebernahmeVersicherungen,
                        UebernahmeMitarbeiterVersicherungen = UebernahmeMitarbeiterVersicherungen,
                        UebernahmeLohnKontoplan = UebernahmeLohnKontoplan,
                        UebernahmeQSTKantone = UebernahmeQSTKantone,
                        UebernahmeMitarbeiterStatus = 1
                    };
                    Verarbeitung = GalneLor.Utilities.AOLOTools.KalenderjahrEroeffnen(context, parameter);
                    // On an abort the messages are logged and SaveChanges is skipped. The dialog
                    // stays open, and MDataChanged stays true.
                    if (Verarbeitung.Abbruch == true)
                    {
                        AALGlobalLog.Write(TraceLevel.Warning, string.Join(Environment.NewLine, Verarbeitung.ListMessages), true, "");
                        return;
                    }
                }
                else
                {
                    AMADBLOKalenderjahr.Update(context, kalenderjahr);
                }
                // One SaveChanges call commits both the opening and the update path.
                context.SaveChanges();
            }

            // The flag is reset before the close message so that OnClose, run from the window's
            // Closing, does not ask about unsaved data.
            MDataChanged = false;
            WeakReferenceMessenger.Default.Send(new SetOrAddInListUCKalenderjahrViewModelMessage(kalenderjahr,
                MNeuModus ? MessageEnumListAction.Add : MessageEnumListAction.Update, true));
            WeakReferenceMessenger.Default.Send(new CloseWIKalenderjahrDetailViewMessage(MessageEnumCloseAction.Close));
        }
        catch (Exception ex)
        {
            // Any failure is logged and the dialog stays open with its edits still marked as
            // changed.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void AbbruchExecute()
    {
        // The window's Closing still runs OnClose, so Cancel with pending edits asks first.
        WeakReferenceMessenger.Default.Send(new CloseWIKalenderjahrDetailViewMessage(MessageEnumCloseAction.Close));
    }

    private void OnClose(CancelEventArgs e)
    {
        // The close is allowed unless the user answers No below.
        e.Cancel = false;
        if (MDataChanged)
        {
            // The window is dimmed while the message box is up and restored to 100 percent
            // afterwards, whatever the answer.
            SetOpacity(AALGlobal.GLAktuellerOpacityValue);
            if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                e.Cancel = true;
            SetOpacity(100);
        }
    }

    private void SetOpacity(int pOpacityInProzent)
    {
        Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
    }

    /// <summary>
    /// There is no object-level error, only the per-field error of Jahr.
    /// </summary>
    public string Error => null;

    /// <summary>
    /// The year is mandatory, has four digits and, for a new year, must not exist yet.
    /// </summary>
    public string this[string name]
    {
        get
        {
            // Only Jahr is checked; every other field is always valid.
            if (name != nameof(Jahr))
                return null;
            // Example: 0 gives Muss, 999 gives zuKlein, and 2025 gives BereitsVorhanden when a
            // year 2025 exists. Any value of 1000 or more passes the size check.
            if (Jahr == 0)
                return AOResource.VAL_Kalenderjahr_Muss;
            if (Jahr < 1000)
                return AOResource.VAL_Kalenderjahr_zuKlein;
            // An existing year is its own record, so only a new year is checked for a duplicate.
            if (MNeuModus)
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                if (AMADBLOKalenderjahr.SelectOne(context, new AMAMOLOKalenderjahr { AMAKJJahr = Jahr }) != null)
                    return AOResource.VAL_Kalenderjahr_BereitsVorhanden;
            }
            return null;
        }
    }

    public void AOCleanup()
    {
        // OnDeactivated is called after the explicit unregister. The opacity registration made in
        // OnLoaded is removed here.
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}
