/*
 * Backs the main module content view with a window display mode for the docking layout and the
 * close commands built in the constructor. When the view loads, OnLoaded logs the opened client
 * and maps the user's configured window display string onto AnzeigeModus, which the view picks up
 * through property change notifications. Each close method broadcasts one close-window message
 * type over the default weak-reference messenger, carrying a finance or payroll function
 * identifier, so whichever recipient registered for that type does the closing. AOCleanup logs the
 * closing client and removes this instance's messenger registrations.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using System;
using System.Diagnostics;
using System.Windows;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Docking;
namespace GalneLor.BelnoLor.ViewModel;

/// <summary>
/// Derives from ObservableRecipient, whose parameterless base constructor picks
/// WeakReferenceMessenger.Default as Messenger, the same messenger the close methods send on and
/// the one AOCleanup unregisters from.
/// </summary>
public class UCMainModulContentViewModel : ObservableRecipient, IAOCleanup
{
    /// <summary>
    /// The AnzeigeModus setter passes this name to OnPropertyChanged, so it must match the property
    /// name exactly, or bindings to AnzeigeModus will not refresh.
    /// </summary>
    public const string AnzeigeModusPropertyName = "AnzeigeModus";

    /// <summary>
    /// Starts as MDI, so the layout stays MDI when OnLoaded finds a display setting it does not
    /// recognise or is never run.
    /// </summary>
    private MDIStyle _anzeigeModus = MDIStyle.MDI;

    #region Konstruktor

    public UCMainModulContentViewModel()
    {
        // Until LoadedCommand runs, AnzeigeModus keeps its initial MDI value, because OnLoaded is
        // the only place the configured display mode is applied.
        LoadedCommand = new RelayCommand(OnLoaded);

        // These commands are built without a can-execute predicate, so a RelayCommand of this kind
        // always reports that it can execute; each one only forwards to a method that sends a
        // message.
        FIClosedCommandPeriodenVerwaltung = new RelayCommand(ClosedFIPeriodenVerwaltungExecute);
        FIClosedCommandKontenVerwaltung = new RelayCommand(ClosedFIKontenVerwaltungExecute);

        LOClosedCommandKalenderjahr = new RelayCommand(ClosedLOKalenderjahrExecute);
        LOClosedCommandLohnVorerfassung = new RelayCommand(ClosedLOLohnVorerfassungExecute);
        LOClosedCommandLohnVerarbeitung = new RelayCommand(ClosedLOLohnVerarbeitungExecute);
        LOClosedCommandLohnAuszahlung = new RelayCommand(ClosedLOLohnAuszahlungExecute);
        LOClosedCommandLohnBuchungsbeleg = new RelayCommand(ClosedLOLohnBuchungsbelegExecute);
        LOClosedCommandMitarbeiterstamm = new RelayCommand(ClosedLOMitarbeiterstammExecute);
        LOClosedCommandLohnartenstamm = new RelayCommand(ClosedLOLohnartenstammExecute);
        LOClosedCommandUnternehmen = new RelayCommand(ClosedLOUnternehmenExecute);
        LOClosedCommandVersicherungen = new RelayCommand(ClosedLOVersicherungenExecute);
        LOClosedCommandCodeTabellen = new RelayCommand(ClosedLOCodeTabellenExecute);

        LOClosedCommandQuellensteuerKantoneTarife = new RelayCommand(ClosedLOQuellensteuerKantoneTarifeExecute);
        LOClosedCommandQuellensteuerKorrekturen = new RelayCommand(ClosedLOQuellensteuerKorrekturenExecute);
        LOClosedCommandQuellensteuerKorrekturenELM = new RelayCommand(ClosedLOQuellensteuerKorrekturenELMExecute);
        LOClosedCommandReportDesigner = new RelayCommand(ClosedLOReportDesignerExecute);

        LOClosedElektronischeLohnmeldung = new RelayCommand(ClosedLOElektronischeLohnmeldungExecute);
        LOClosedElektronischeLohnmeldungKonfiguration = new RelayCommand(ClosedLOElektronischeLohnmeldungKonfigurationExecute);
        LOClosedElektronischeLohnmeldungLogfile = new RelayCommand(ClosedLOElektronischeLohnmeldungLogfileExecute);
    }
    #endregion

    #region INotifyPropertyChanged

    public MDIStyle AnzeigeModus
    {
        get => _anzeigeModus;
        set
        {
            // Equal values are skipped so no redundant notification is raised, e.g. OnLoaded
            // assigning MDI while the field already holds MDI leaves the view untouched.
            if (_anzeigeModus == value) return;
            _anzeigeModus = value;
            OnPropertyChanged(AnzeigeModusPropertyName);
        }
    }
    #endregion
    #region Public Properties

    public RelayCommand LoadedCommand { get; private set; }

    public RelayCommand FIClosedCommandPeriodenVerwaltung { get; private set; }
     
    public RelayCommand FIClosedCommandKontenVerwaltung { get; private set; }

    public RelayCommand LOClosedCommandKalenderjahr { get; private set; }

    public RelayCommand LOClosedCommandLohnVorerfassung { get; private set; }

    public RelayCommand LOClosedCommandLohnLaufAssistent { get; private set; }

    public RelayCommand LOClosedCommandLohnVerarbeitung { get; private set; }

    public RelayCommand LOClosedCommandLohnAuszahlung { get; private set; }

    public RelayCommand LOClosedCommandLohnBuchungsbeleg { get; private set; }

    public RelayCommand LOClosedCommandMitarbeiter { get; private set; }

    public RelayCommand LOClosedCommandMitarbeiterstamm { get; private set; }

    public RelayCommand LOClosedCommandLohnartenstamm { get; private set; }

    public RelayCommand LOClosedCommandUnternehmen { get; private set; }

    public RelayCommand LOClosedCommandQuellensteuerKantoneTarife { get; private set; }

    public RelayCommand LOClosedCommandQuellensteuerKorrekturen { get; private set; }

    public RelayCommand LOClosedCommandQuellensteuerKorrekturenELM { get; private set; }

    public RelayCommand LOClosedCommandVersicherungen { get; private set; }

    public RelayCommand LOClosedCommandCodeTabellen { get; private set; }

    public RelayCommand LOClosedCommandReportDesigner { get; private set; }

    public RelayCommand LOClosedElektronischeLohnmeldung { get; private set; }

    public RelayCommand LOClosedElektronischeLohnmeldungKonfiguration { get; private set; }

    public RelayCommand LOClosedElektronischeLohnmeldungLogfile { get; private set; }

    #endregion

    #region Private Methods

    /// <summary>
    /// Every close method follows this pattern and differs only in the function identifier placed
    /// in the message.
    /// </summary>
    private void ClosedFIPeriodenVerwaltungExecute()
    {
        // Send delivers the message to the handlers registered for this message type synchronously
        // before returning, and simply returns if nothing is registered, so this view model never
        // learns whether a window was closed.
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.FIPeriodenVerwaltung));
    }

    private void ClosedFIKontenVerwaltungExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.FIKontenVerwaltung));
    }

    private void ClosedLOKalenderjahrExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOKalenderjahrSetzen));
    }

    private void ClosedLOLohnVorerfassungExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOLohnVorerfassung));
    }

    private void ClosedLOLohnVerarbeitungExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOLohnVerarbeitung));
    }

    private void ClosedLOLohnAuszahlungExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOLohnAuszahlung));
    }

    private void ClosedLOLohnBuchungsbelegExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOLohnBuchungsbeleg));
    }

    private void ClosedLOMitarbeiterstammExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOMitarbeiterstamm));
    }

    private void ClosedLOUnternehmenExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOUnternehmen));
    }

    private void ClosedLOVersicherungenExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOVersicherungen));
    }

    private void ClosedLOLohnartenstammExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOLohnartenstamm));
    }

    private void ClosedLOCodeTabellenExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOCodeTabellen));
    }

    private void ClosedLOQuellensteuerKantoneTarifeExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKantoneTarife));
    }

    private void ClosedLOQuellensteuerKorrekturenExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKorrekturen));
    }

    private void ClosedLOQuellensteuerKorrekturenELMExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKorrekturenELM));
    }

    private void ClosedLOReportDesignerExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOReportDesigner));
    }

    private void ClosedLOElektronischeLohnmeldungExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOElektronischeLohnmeldung));
    }

    private void ClosedLOElektronischeLohnmeldungKonfigurationExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOElektronischeLohnmeldungKonfiguration));
    }

    private void ClosedLOElektronischeLohnmeldungLogfileExecute()
    {
        WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOElektronischeLohnmeldungLogFile));
    }

    /// <summary>
    /// Runs once the view reports it has loaded; it logs first and then chooses the display mode,
    /// so the log entry appears even when the setting matches no case.
    /// </summary>
    private void OnLoaded()
    {
        // Formats the current client ID into a resource string so the log records which client was
        // opened; AOCleanup writes the matching closing entry.
        AALGlobalLog.Write(TraceLevel.Info, String.Format(AOResource.TRC_Mandant_geoeffnet, AALGlobal.GLAktuelleMandantenID), false, "");

        //Soll der MDIPanel dargestellt sein?
        switch (AALGlobal.GLBenutzerKonfigurationen.FensterDarstellung)
        {
            // The setting is compared as an exact, case-sensitive string, so a value such as
            // "tabbed", an empty string or null matches no case and leaves AnzeigeModus unchanged.
            case "Tabbed":
                AnzeigeModus = MDIStyle.Tabbed;
                break;
            // Both MDI variants map to the same MDIStyle.MDI, so this switch makes no distinction
            // between them; e.g. "MDISingle" with the initial MDI field raises no change
            // notification at all.
            case "MDIMulti":
                AnzeigeModus = MDIStyle.MDI;
                break;
            case "MDISingle":
                AnzeigeModus = MDIStyle.MDI;
                break;
        }
    }

    #endregion

    /// <summary>
    /// Cleanup hook from IAOCleanup, the counterpart of OnLoaded: it logs the closing client and
    /// then detaches this instance from messaging.
    /// </summary>
    public void AOCleanup()
    {
        AALGlobalLog.Write(TraceLevel.Info, String.Format(AOResource.TRC_Mandant_geschlossen, AALGlobal.GLAktuelleMandantenID), false, "");

        // Removes every registration this instance holds on its messenger, so no message sent
        // afterwards is delivered to it.
        Messenger.UnregisterAll(this);
        // Calling OnDeactivated directly runs the base or overriding deactivation logic without
        // changing IsActive; the base implementation unregisters all handlers for this instance
        // again, which finds nothing left after the line above.
        OnDeactivated();
    }
}
