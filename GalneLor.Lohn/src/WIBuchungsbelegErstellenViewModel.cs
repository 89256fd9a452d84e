/*
 * Fills a booking-voucher form, checks it and saves it, in one of two modes chosen by whether
 * StartBuchungsbeleg is null. The caller sets the Start properties before the dialog opens;
 * assigning StartBuchungsbeleg, even to null, runs SetBuchungsbeleg and loads the fields. OnLoaded
 * then sets the title for the mode. The save command stays disabled while the IDataErrorInfo
 * indexer reports an error. After a successful save it sends the close message, and the caller
 * reads DialogResult.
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
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn;

/// <summary>
/// Dialog that creates a booking voucher from the payroll runs and payouts chosen on the voucher
/// screen (StartListLohnlauf, StartListAuszahlung), or changes number, date and clearing account
/// of an existing one (StartBuchungsbeleg). A new voucher is written by AOLOTools.BuchungsbelegErstellen
/// with its detail lines; a voucher of type Anderweitig only marks the runs and payouts as booked.
/// The client's Fibu account and contribution setting are the defaults. DialogResult tells the
/// caller whether anything was written; the window closes through CloseWIBuchungsbelegErstellenViewMessage.
/// </summary>
public class WIBuchungsbelegErstellenViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public WIBuchungsbelegErstellenViewModel()
    {
        // The save command is refreshed only by the BelegNummer and Belegdatum setters, so a later
        // change to the start lists does not re-enable it by itself.
        LoadedCommand = new RelayCommand(OnLoaded);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public Window StartOwnerWindow { get; set; }
    public List<AMAMOLOLohndatenKopf> StartListLohnlauf { get; set; }
    public List<AALStrukBuchenAuszahlung> StartListAuszahlung { get; set; }

    private AMAMOLOBuchungsbeleg _startBuchungsbeleg;
    /// <summary>
    /// Setting this, even to null, runs SetBuchungsbeleg. In new mode the caller must still assign
    /// it, or the number stays empty and Speichern stays disabled.
    /// </summary>
    public AMAMOLOBuchungsbeleg StartBuchungsbeleg
    {
        get => _startBuchungsbeleg;
        set
        {
            _startBuchungsbeleg = value;
            SetBuchungsbeleg(value);
        }
    }

    public bool DialogResult { get; private set; }
    /// <summary>
    /// Null means a new voucher is created; otherwise the given voucher is edited in place.
    /// </summary>
    private bool MNeuModus => StartBuchungsbeleg == null;

    private string _titel = string.Empty;
    public string Titel { get => _titel; set => SetProperty(ref _titel, value); }
    /// <summary>
    /// Read once when the view model is built; later configuration changes do not reach an open
    /// dialog.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen?.FontFamily;
    public string FontFamily { get => _fontFamily; set => SetProperty(ref _fontFamily, value); }

    private string _belegNummer = string.Empty;
    public string BelegNummer { get => _belegNummer; set { if (SetProperty(ref _belegNummer, value)) SpeichernCommand.NotifyCanExecuteChanged(); } }
    private DateTime? _belegdatum = DateTime.Today;
    public DateTime? Belegdatum { get => _belegdatum; set { if (SetProperty(ref _belegdatum, value)) SpeichernCommand.NotifyCanExecuteChanged(); } }
    private string _fibuDurchlaufkonto = string.Empty;
    public string FibuDurchlaufkonto { get => _fibuDurchlaufkonto; set => SetProperty(ref _fibuDurchlaufkonto, value); }
    private int _beitragsSteuerung;
    public int BeitragsSteuerung { get => _beitragsSteuerung; set => SetProperty(ref _beitragsSteuerung, value); }
    private bool _anderweitigVerbucht;
    /// <summary>The runs and payouts were booked elsewhere: no detail lines are built.</summary>
    public bool AnderweitigVerbucht { get => _anderweitigVerbucht; set => SetProperty(ref _anderweitigVerbucht, value); }

    private void OnLoaded()
    {
        Titel = MNeuModus ? AOResource.TXT_Buchungsbeleg_Erstellen : AOResource.TXT_Buchungsbeleg_Aendern;
        // Sent after the title is set, so the number box gets focus once the window is loaded.
        WeakReferenceMessenger.Default.Send(new SetFocusEelementWIBuchungsbelegErstellenViewMessage("textBelegNummer"));
    }

    /// <summary>
    /// Fills the fields from the voucher; a new voucher gets the next number, today's date and the
    /// client's settings.
    /// </summary>
    public void SetBuchungsbeleg(AMAMOLOBuchungsbeleg pBuchungsbeleg)
    {
        if (pBuchungsbeleg != null)
        {
            BelegNummer = pBuchungsbeleg.AMABBBelegNummer;
            Belegdatum = pBuchungsbeleg.AMABBBelegdatum;
            FibuDurchlaufkonto = pBuchungsbeleg.AMABBFibuDurchlaufkonto;
            BeitragsSteuerung = pBuchungsbeleg.AMABBBeitragsSteuerung;
            AnderweitigVerbucht = pBuchungsbeleg.AMABBBuchungsbelgTyp == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Anderweitig;
            return;
        }
        // The next number is the highest stored ID plus one, as text. For example, if the highest
        // ID is 41, BelegNummer becomes "42". It comes from the ID, not from existing voucher
        // numbers.
        using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
        {
            BelegNummer = (AMADBLOBuchungsbeleg.SelectHoechsteID(lContext) + 1).ToString();
        }
        Belegdatum = DateTime.Today;
        FibuDurchlaufkonto = AALGlobal.GLMandantLohn?.AMAMLFibuKonto ?? string.Empty;
        // With no client loaded, the account is empty and contributions default to the employee
        // share only.
        BeitragsSteuerung = AALGlobal.GLMandantLohn?.AMAMLBuchungsbelegBeitragssteuerung ?? (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegBeitragssteuerung.NurArbeitnehmerBeitrag;
        AnderweitigVerbucht = false;
    }

    public bool SpeichernCanExecute()
    {
        // Valid only when both fields pass the indexer. A new voucher also needs at least one run
        // or payout; null lists count as zero. An edited voucher needs no lists.
        return string.IsNullOrEmpty(this[nameof(BelegNummer)]) && string.IsNullOrEmpty(this[nameof(Belegdatum)])
            && (!MNeuModus || (StartListLohnlauf?.Count ?? 0) + (StartListAuszahlung?.Count ?? 0) > 0);
    }

    public void SpeichernExecute()
    {
        // Checked again because the command can be executed directly, not only from an enabled
        // button.
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            if (MNeuModus)
            {
                bool lLohn = StartListLohnlauf?.Count > 0;
                // A list with zero entries counts the same as a null list.
                bool lAusz = StartListAuszahlung?.Count > 0;
                // Because of SpeichernCanExecute, at least one flag is true here. With 2 runs and
                // no payouts the content type is NurLohndaten; with no runs it can only be
                // NurAuszahlungen.
                AALStrukBuchungsbelegErstellen lErstellen = new AALStrukBuchungsbelegErstellen
                {
                    BuchungsbelegTyp = (int)(AnderweitigVerbucht ? AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Anderweitig : AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Normal),
                    ListSelektLohndatenKopf = StartListLohnlauf,
                    ListSelektAuszahlungen = StartListAuszahlung,
                    Buchungsbeleg = new AMAMOLOBuchungsbeleg
                    {
                        AMABBBelegNummer = BelegNummer,
                        AMABBBelegdatum = Belegdatum,
                        AMABBFibuDurchlaufkonto = FibuDurchlaufkonto,
                        AMABBBeitragsSteuerung = BeitragsSteuerung,
                        AMABBBuchungsbelgTyp = (int)(AnderweitigVerbucht ? AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Anderweitig : AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Normal),
                        AMABBBelegInhalt = (int)(lLohn && lAusz ? AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.LohndatenUndAuszahlungen
                            : lLohn ? AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.NurLohndaten : AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.NurAuszahlungen),
                        AMABBStatus = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt
                    }
                };
                AOLOTools.BuchungsbelegErstellen(lErstellen);
                // Success is judged only by whether the voucher object holds a positive ID after
                // the call.
                DialogResult = lErstellen.Buchungsbeleg.AMABBBelegID > 0;
            }
            else
            {
                // Only number, date and clearing account are copied back. BeitragsSteuerung and
                // AnderweitigVerbucht stay as loaded, and the caller's own object is changed.
                StartBuchungsbeleg.AMABBBelegNummer = BelegNummer;
                StartBuchungsbeleg.AMABBBelegdatum = Belegdatum;
                StartBuchungsbeleg.AMABBFibuDurchlaufkonto = FibuDurchlaufkonto;
                using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                AMADBLOBuchungsbeleg.Update(lContext, StartBuchungsbeleg);
                lContext.SaveChanges();
                DialogResult = true;
            }
            // On failure nothing is sent, so the window stays open for another try.
            if (DialogResult)
                WeakReferenceMessenger.Default.Send(new CloseWIBuchungsbelegErstellenViewMessage(MessageEnumCloseAction.Close));
        }
        catch (Exception ex)
        {
            // Errors are logged, not rethrown. DialogResult keeps the value it had before the
            // failing step.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
        }
        finally
        {
            // Runs on every path, so the wait cursor is always cleared.
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void AbbruchExecute()
    {
        DialogResult = false;
        // The view closes on Abbruch without setting a dialog result, while Close sets it to true.
        WeakReferenceMessenger.Default.Send(new CloseWIBuchungsbelegErstellenViewMessage(MessageEnumCloseAction.Abbruch));
    }

    public string Error => null;

    public string this[string name]
    {
        get
        {
            switch (name)
            {
                case nameof(BelegNummer):
                    // A number made only of blanks counts as missing.
                    return string.IsNullOrWhiteSpace(BelegNummer) ? AOResource.VAL_BelegNr_Muss : null;
                case nameof(Belegdatum):
                    return Belegdatum == null ? AOResource.VAL_Belegdatum_Muss : null;
            }
            return null;
        }
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        // Unregisters first, so no message can reach this view model during deactivation.
        OnDeactivated();
    }
}
