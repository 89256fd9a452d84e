/*
 * Runs the payroll-run wizard as a host view model. InitData builds a fixed sequence of page view
 * models into ListeWizardSeiten, and the window shows whichever page object sits in SelectedItem.
 * WeiterExecute picks the next page from the current one: it lets the target page load its data
 * first, skips pages whose lists come back empty, and records the origin in PreviousVisitedPage so
 * that ZurueckExecute walks the same path back. StartLohndatenKopf decides between creating a new
 * run (null) and adding payslips to an existing one, which changes the title, the overview's start
 * mode and what gets deleted. Closing before BeendenExecute asks whether to delete the run created
 * so far, while finishing sets its status and notifies other views. OnLoaded must run before any
 * navigation, because the pages only exist after InitData.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using GalneLor.Utilities.Lizenzierung;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;

namespace GalneLor.Lohn;

public class WILohnverarbeitungErstellungViewModel : ObservableRecipient, IAOCleanup
{
    #region Fields
    /// <summary>
    /// Set to true in the finally block of BeendenExecute and back to false by InitData. While it
    /// is false, OnClose asks before closing and may delete the run created so far.
    /// </summary>
    public bool MLohnlaufWizardFertiggestellt;
    /// <summary>
    /// Set to true each time WeiterExecute starts the ELM message validation. It is public, so the
    /// pages, which receive this instance as ParentViewModel, can read it.
    /// </summary>
    public bool MNachELMMeldungValiderungAutoWeiter;
    /// <summary>
    /// Set to true right before each call to MitarbeiterValidierungStart in WeiterExecute. Like the
    /// ELM flag, it is reachable by the pages through ParentViewModel.
    /// </summary>
    public bool MNachMitarbeiterValiderungAutoWeiter;
    /// <summary>
    /// True only while OnZurueckExecute runs. On the overview page it makes ZurueckExecute go back
    /// to the calculation page without the delete confirmation.
    /// </summary>
    public bool MZurueckVonUebersichtNachBerechnung;
    public List<AMAMOLOMitarbeiter> MListZuVerarbeitendeMitarbeiter;
    #endregion

    #region Commands
    /// <summary>
    /// All commands are created in the constructor, and each one only forwards to a method below.
    /// The CancelEventArgs variants let the handler set e.Cancel, which tells the sender of the
    /// event whether to skip its own handling of the step.
    /// </summary>
    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
    public RelayCommand AbbruchCommand { get; private set; }
    public RelayCommand<CancelEventArgs> WeiterCommand { get; private set; }
    public RelayCommand<CancelEventArgs> ZurueckCommand { get; private set; }
    public RelayCommand<CancelEventArgs> BeendenCommand { get; private set; }
    public RelayCommand<CancelEventArgs> CancelCommand { get; private set; }
    #endregion

    #region Properties
    public const string StartLohndatenKopfPropertyName = "StartLohndatenKopf";
    AMAMOLOLohndatenKopf _startLohndatenKopf;
    /// <summary>
    /// Null means a new payroll run is being created, and a non-null head means payslips are being
    /// added to that existing run. Set it before OnLoaded, because InitData and SetTitel branch on
    /// it there, and LohnverarbeitungLoeschen and BeendenExecute branch on it later.
    /// </summary>
    public AMAMOLOLohndatenKopf StartLohndatenKopf
    {
        get
        {
            return _startLohndatenKopf;
        }

        set
        {
            if (_startLohndatenKopf == value)
            {
                return;
            }

            _startLohndatenKopf = value;
            OnPropertyChanged(StartLohndatenKopfPropertyName);
        }
    }

    public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
    /// <summary>
    /// Starts as a fresh Window instance. InitData passes the current value to the overview page,
    /// so a caller's owner window must be assigned before OnLoaded to reach that page.
    /// </summary>
    Window _startOwnerWindow = new();
    public Window StartOwnerWindow
    {
        get
        {
            return _startOwnerWindow;
        }

        set
        {
            if (_startOwnerWindow == value)
            {
                return;
            }

            _startOwnerWindow = value;
            OnPropertyChanged(StartOwnerWindowPropertyName);
        }
    }

    public const string NurAnzeigenPropertyName = "NurAnzeigen";
    bool _nurAnzeigen;
    /// <summary>
    /// Read-only flag. SetNurAnzeigen sets it and NurAnzeigenInvers to opposite values, so a
    /// binding can use either one without a converter.
    /// </summary>
    public bool NurAnzeigen
    {
        get
        {
            return _nurAnzeigen;
        }

        set
        {
            if (_nurAnzeigen == value)
            {
                return;
            }

            _nurAnzeigen = value;
            OnPropertyChanged(NurAnzeigenPropertyName);
        }
    }

    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
    bool _nurAnzeigenInvers;
    public bool NurAnzeigenInvers
    {
        get
        {
            return _nurAnzeigenInvers;
        }

        set
        {
            if (_nurAnzeigenInvers == value)
            {
                return;
            }

            _nurAnzeigenInvers = value;
            OnPropertyChanged(NurAnzeigenInversPropertyName);
        }
    }

    public const string TitelPropertyName = "Titel";
    string _titel = string.Empty;
    public string Titel
    {
        get
        {
            return _titel;
        }

        set
        {
            if (_titel == value)
            {
                return;
            }

            _titel = value;
            OnPropertyChanged(TitelPropertyName);
        }
    }

    public const string TextPropertyName = "Text";
    string _text = string.Empty;
    public string Text
    {
        get
        {
            return _text;
        }

        set
        {
            if (_text == value)
            {
                return;
            }

            _text = value;
            OnPropertyChanged(TextPropertyName);
        }
    }

    public const string FontFamilyPropertyName = "FontFamily";
    /// <summary>
    /// The initial value comes from the user configuration, and OnLoaded reads it again to pick up
    /// any change made after construction.
    /// </summary>
    string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    public string FontFamily
    {
        get
        {
            return _fontFamily;
        }

        set
        {
            if (_fontFamily == value)
            {
                return;
            }

            _fontFamily = value;
            OnPropertyChanged(FontFamilyPropertyName);
        }
    }

    public const string ZoomValuePropertyName = "ZoomValue";
    /// <summary>
    /// Starts at 1.0 and is replaced by the global zoom value in OnLoaded.
    /// </summary>
    double _zoomValue = 1.0d;
    public double ZoomValue
    {
        get
        {
            return _zoomValue;
        }

        set
        {
            if (_zoomValue == value)
            {
                return;
            }

            _zoomValue = value;
            OnPropertyChanged(ZoomValuePropertyName);
        }
    }

    public const string OpacityPropertyName = "Opacity";
    /// <summary>
    /// Only SetOpacity writes this, and SetOpacity runs when the opacity message arrives.
    /// WeiterExecute uses that message to dim the wizard while a validation message box is open,
    /// then restores it.
    /// </summary>
    double _opacity = 1.0d;
    public double Opacity
    {
        get
        {
            return _opacity;
        }

        set
        {
            if (_opacity == value)
            {
                return;
            }

            _opacity = value;
            OnPropertyChanged(OpacityPropertyName);
        }
    }

    public const string ResultPropertyName = "Result";
    /// <summary>
    /// AbbruchExecute sets this to null when the wizard is cancelled.
    /// </summary>
    ObservableCollection<Mehrsprachigkeit> _result = new();
    public ObservableCollection<Mehrsprachigkeit> Result
    {
        get
        {
            return _result;
        }

        set
        {
            if (_result == value)
            {
                return;
            }

            _result = value;
            OnPropertyChanged(ResultPropertyName);
        }
    }

    public const string ListeWizardSeitenPropertyName = "ListeWizardSeiten";
    /// <summary>
    /// InitData fixes the page order. Each WeiterExecute branch that leaves e.Cancel false prepares
    /// the page that directly follows in this order: ELM validation is followed by selection,
    /// foreign currency by calculation, calculation by overview, and overview by payment release.
    /// </summary>
    ObservableCollection<object> _listeWizardSeiten = new();
    public ObservableCollection<object> ListeWizardSeiten
    {
        get
        {
            return _listeWizardSeiten;
        }

        set
        {
            if (_listeWizardSeiten == value)
            {
                return;
            }

            _listeWizardSeiten = value;
            OnPropertyChanged(ListeWizardSeitenPropertyName);
        }
    }

    /// <summary>
    /// InitData creates every page view model anew on each Loaded, so all of them are null before
    /// the first OnLoaded and lose their state whenever the window loads again. The overview page
    /// is a UCLohndatenViewModel, not a wizard-specific type.
    /// </summary>
    public UCLohnlaufAssistentGrundlagenViewModel MLohnlaufAssistentGrundlagenViewModel { get; private set; }
    public UCLohnlaufAssistentAufgabenViewModel MLohnlaufAssistentAufgabenViewModel { get; private set; }
    public UCLohnlaufAssistentValidierungELMMeldungViewModel MLohnlaufAssistentValidierungELMMeldungViewModel { get; private set; }
    public UCLohnlaufAssistentSelektionViewModel MLohnlaufAssistentSelektionViewModel { get; private set; }
    public UCLohnlaufAssistentBeschaeftigungsPeriodeViewModel MLohnlaufAssistentBeschaeftigungsPeriodeViewModel { get; private set; }
    public UCLohnlaufAssistentVorschussViewModel MLohnlaufAssistentVorschussViewModel { get; private set; }
    public UCLohnlaufAssistentValidierungViewModel MLohnlaufAssistentValidierungViewModel { get; private set; }
    public UCLohnlaufAssistentQSTLohnNachAustrittViewModel MLohnlaufAssistentQSTLohnNachAustrittViewModel { get; private set; }
    public UCLohnlaufAssistentLohnNachAustrittViewModel MLohnlaufAssistentLohnNachAustrittViewModel { get; private set; }
    public UCLohnlaufAssistentQSTKorrekturViewModel MLohnlaufAssistentQSTKorrekturViewModel { get; private set; }
    public UCLohnlaufAssistentQSTViewModel MLohnlaufAssistentQSTViewModel { get; private set; }
    public UCLohnlaufAssistentFremdwaehrungViewModel MLohnlaufAssistentFremdwaehrungViewModel { get; private set; }
    public UCLohnlaufAssistentBerechnungViewModel MLohnlaufAssistentBerechnungViewModel { get; private set; }
    public UCLohndatenViewModel MLohnlaufAssistentUebersichtViewModel { get; private set; }
    public UCLohnlaufAssistentZahlungsfreigabeViewModel MLohnlaufAssistentZahlungsfreigabeViewModel { get; private set; }

    public const string SelectedItemPropertyName = "SelectedItem";
    object _selectedItem;
    /// <summary>
    /// Holds the current page as an object reference. All navigation in this class compares it by
    /// reference against the page properties.
    /// </summary>
    public object SelectedItem
    {
        get
        {
            return _selectedItem;
        }

        set
        {
            if (_selectedItem == value)
            {
                return;
            }

            _selectedItem = value;
            OnPropertyChanged(SelectedItemPropertyName);

            // Reaching the payment-release page makes it the final step: finish is shown and
            // enabled, and next and cancel are hidden. Nothing in this class resets these values
            // when the user goes back to the overview.
            if (SelectedItem == MLohnlaufAssistentZahlungsfreigabeViewModel)
            {
                MLohnlaufAssistentZahlungsfreigabeViewModel.ShowFinish = true;
                MLohnlaufAssistentZahlungsfreigabeViewModel.CanFinish = true;
                MLohnlaufAssistentZahlungsfreigabeViewModel.ShowNext = false;
                MLohnlaufAssistentZahlungsfreigabeViewModel.ShowCancel = false;
            }
        }
    }

    public const string SelectedIndexPropertyName = "SelectedIndex";
    /// <summary>
    /// Starts at -1, meaning no index, and this class never writes it afterwards.
    /// </summary>
    int _selectedIndex = -1;
    public int SelectedIndex
    {
        get
        {
            return _selectedIndex;
        }

        set
        {
            if (_selectedIndex == value)
            {
                return;
            }

            _selectedIndex = value;
            OnPropertyChanged(SelectedIndexPropertyName);
        }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// Only wires the commands. Pages, message handlers, title and access rights are set up later
    /// in OnLoaded.
    /// </summary>
    public WILohnverarbeitungErstellungViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
        WeiterCommand = new RelayCommand<CancelEventArgs>(WeiterExecute);
        ZurueckCommand = new RelayCommand<CancelEventArgs>(ZurueckExecute);
        BeendenCommand = new RelayCommand<CancelEventArgs>(BeendenExecute);
        CancelCommand = new RelayCommand<CancelEventArgs>(CancelExecute);
    }
    #endregion

    #region Methods
    /// <summary>
    /// Prepares the wizard once the view has loaded. It registers the two message handlers, reads
    /// display settings, builds all pages, then sets read-only state and title. InitData runs
    /// before SetTitel and SetNurAnzeigen, but neither of them depends on the pages, only on
    /// StartLohndatenKopf and the user's rights.
    /// </summary>
    private void OnLoaded()
    {
        // UnRegister older Messenger
        WeakReferenceMessenger.Default.Unregister<OnSetOpacityWILohnverarbeitungErstellungViewModelMessage>(this);
        // Register eigene Messages
        WeakReferenceMessenger.Default.Register<OnSetOpacityWILohnverarbeitungErstellungViewModelMessage>(this, delegate (object r, OnSetOpacityWILohnverarbeitungErstellungViewModelMessage m)
        {
            // The message carries the opacity in percent, and SetOpacity converts it for binding.
            SetOpacity(m.Opacity);
        });
        // Each message type is unregistered before it is registered, because
        // WeakReferenceMessenger throws when a recipient registers twice for the same message
        // type, and OnLoaded may run more than once.
        WeakReferenceMessenger.Default.Unregister<OnZurueckWILohnverarbeitungErstellungViewModelMessage>(this);
        WeakReferenceMessenger.Default.Register<OnZurueckWILohnverarbeitungErstellungViewModelMessage>(this, delegate (object r, OnZurueckWILohnverarbeitungErstellungViewModelMessage m)
        {
            // A page that sends this message triggers the back step without the delete question on
            // the overview page.
            OnZurueckExecute();
        });
        // FontFamily / ZoomValue holen
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        ZoomValue = AALGlobal.GLAktuellerZoomValue;
        // Builds every page and resets MLohnlaufWizardFertiggestellt, so a second Loaded starts
        // the wizard over.
        InitData();
        SetNurAnzeigen();
        SetTitel();

        // Hier wegen dem Busy Denken sonst wartet er bis es fertig geladen wird
        // Für das erste mal, muss das manuell gemacht werden
        AALGlobal.SetMouseCursorToNull();
    }

    private void OnClose(CancelEventArgs e)
    {
        // Closing is allowed by default, and only an unfinished wizard can veto it.
        e.Cancel = false;
        if (MLohnlaufWizardFertiggestellt == false)
        {
            // The question defaults to No, and only Yes goes on to delete the run created so far.
            if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnlauf_erstellen_Abbruch, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                // LohnverarbeitungLoeschen returns Flag true when there is no head to delete, so
                // closing before any calculation goes ahead. A failed delete keeps the window open
                // so the data is not left half-removed without notice.
                if (LohnverarbeitungLoeschen(MLohnlaufAssistentBerechnungViewModel.LohndatenKopfNachErstellung).Flag == false)
                {
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                // Answering No keeps the window open and the wizard where it is.
                e.Cancel = true;
            }
        }
    }

    /// <summary>
    /// Cancels the wizard by clearing Result and asking the view to close with the Abbruch action.
    /// It deletes nothing itself.
    /// </summary>
    private void AbbruchExecute()
    {
        Result = null;
        // Die Seite soll nicht mehr angezeigt werden
        Messenger.Send(new CloseWILohnverarbeitungErstellungViewMessage(MessageEnumCloseAction.Abbruch));
    }

    /// <summary>
    /// Advances one step. The branch is chosen by the page now in SelectedItem, and each branch
    /// loads the data of candidate target pages and shows the first one whose list is non-empty.
    /// Before the switch it sets that page's PreviousVisitedPage, which ZurueckExecute later
    /// follows. Branches that switch pages themselves set e.Cancel to true. The four branches that
    /// leave it false only prepare the page that follows in ListeWizardSeiten.
    /// </summary>
    public void WeiterExecute(CancelEventArgs e)
    {
        // Becomes true only on the selection page, when the licence limit for the number of
        // employees is reached. In that case no next page is prepared.
        bool lNichtErmittlungMehrsprachigkeit = false;
        try
        {
            if (SelectedItem == MLohnlaufAssistentGrundlagenViewModel)
            {
                if (lNichtErmittlungMehrsprachigkeit == false)
                {
                    // When CheckOffeneAufgabe reports open tasks, the tasks page is shown.
                    // Otherwise it is skipped and the run goes straight to the ELM message
                    // validation.
                    if (MLohnlaufAssistentAufgabenViewModel.CheckOffeneAufgabe() == true)
                    {
                        MLohnlaufAssistentAufgabenViewModel.PreviousVisitedPage = MLohnlaufAssistentGrundlagenViewModel;
                        SelectedItem = MLohnlaufAssistentAufgabenViewModel;
                    }
                    else
                    {
                        MLohnlaufAssistentValidierungELMMeldungViewModel.PreviousVisitedPage = MLohnlaufAssistentGrundlagenViewModel;
                        SelectedItem = MLohnlaufAssistentValidierungELMMeldungViewModel;
                        // The tasks page is skipped on this path, so its list of open tasks is
                        // emptied.
                        MLohnlaufAssistentAufgabenViewModel.ListOffeneAufgaben.Clear();
                        // The auto-forward flag is set before the validation starts, so it is
                        // already true while that validation runs.
                        MNachELMMeldungValiderungAutoWeiter = true;
                        MLohnlaufAssistentValidierungELMMeldungViewModel.ELMMeldungValidierungStart();
                    }
                }
                e.Cancel = true;
            }
            else if (SelectedItem == MLohnlaufAssistentAufgabenViewModel)
            {
                // On this path the validation starts before SelectedItem changes, which is the
                // reverse of the order in the branch above.
                MLohnlaufAssistentValidierungELMMeldungViewModel.PreviousVisitedPage = MLohnlaufAssistentAufgabenViewModel;
                MNachELMMeldungValiderungAutoWeiter = true;
                MLohnlaufAssistentValidierungELMMeldungViewModel.ELMMeldungValidierungStart();
                SelectedItem = MLohnlaufAssistentValidierungELMMeldungViewModel;
                e.Cancel = true;
            }
            else if (SelectedItem == MLohnlaufAssistentValidierungELMMeldungViewModel)
            {
                // Cancel stays false here. Selektion is the next page in ListeWizardSeiten, and
                // its Weiter call prepares it.
                MLohnlaufAssistentSelektionViewModel.PreviousVisitedPage = MLohnlaufAssistentValidierungELMMeldungViewModel;
                MLohnlaufAssistentSelektionViewModel.Weiter();
            }
            else if (SelectedItem == MLohnlaufAssistentSelektionViewModel)
            {
                lNichtErmittlungMehrsprachigkeit = false;
                // The licence check needs all three conditions: licensing active, run type with ID
                // 10, and a chosen period. The selected employees are copied into a new list and
                // checked against the year of that period.
                if (AALGlobal.GLLizenzierungAktiv == true)
                {
                    if ((MLohnlaufAssistentGrundlagenViewModel.LohnlaufTypSelectedItem.ID == 10) && (MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode != null) && (AOULizenzierungXML.CheckLizenzierungAuspraegungLohnAnzahlMitarbeiterErreicht(MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAKJJahr, [.. MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt])))
                    {
                        // Limit reached: no page is prepared, and because e.Cancel is still set to
                        // true below, the wizard stays on the selection page.
                        lNichtErmittlungMehrsprachigkeit = true;
                    }
                }
                if (lNichtErmittlungMehrsprachigkeit == false)
                {
                    if (MLohnlaufAssistentGrundlagenViewModel.LohnlaufTypSelectedItem.ID == 10)
                    {
                        // Employment periods are initialised and read only for run type ID 10. For
                        // other types the check below fails at once and the advances step follows.
                        MLohnlaufAssistentBeschaeftigungsPeriodeViewModel.InitMitarbeiterBeschaeftigungsPeriodeDaten();
                        MLohnlaufAssistentBeschaeftigungsPeriodeViewModel.AlleMitarbeiterMitarbeiterBeschaeftigungsPeriodeLesen();
                    }

                    // The employment-period page appears only for run type ID 10 with at least one
                    // entry. Otherwise the advance check follows.
                    if ((MLohnlaufAssistentGrundlagenViewModel.LohnlaufTypSelectedItem.ID == 10) && (MLohnlaufAssistentBeschaeftigungsPeriodeViewModel.ListMitarbeiterBeschaeftigungsPeriode != null) && (MLohnlaufAssistentBeschaeftigungsPeriodeViewModel.ListMitarbeiterBeschaeftigungsPeriode.Count > 0))
                    {
                        MLohnlaufAssistentBeschaeftigungsPeriodeViewModel.PreviousVisitedPage = MLohnlaufAssistentSelektionViewModel;
                        SelectedItem = MLohnlaufAssistentBeschaeftigungsPeriodeViewModel;
                    }
                    else
                    {
                        // Both advance lists are loaded before the check. The advance page appears
                        // if either list has entries, and otherwise employee validation starts
                        // with auto-forward.
                        MLohnlaufAssistentVorschussViewModel.InitVorschussDaten();
                        MLohnlaufAssistentVorschussViewModel.AlleMitarbeiterOffeneVorschussLesen();
                        MLohnlaufAssistentVorschussViewModel.AlleMitarbeiterOffeneVorschussMitAuszahlungAusstehendLesen();
                        if ((MLohnlaufAssistentVorschussViewModel.ListMitarbeiterOffeneVorschuss != null && MLohnlaufAssistentVorschussViewModel.ListMitarbeiterOffeneVorschuss.Count > 0) || (MLohnlaufAssistentVorschussViewModel.ListMitarbeiterVorschussAusstehendeAuszahlung != null && MLohnlaufAssistentVorschussViewModel.ListMitarbeiterVorschussAusstehendeAuszahlung.Count > 0))
                        {
                            MLohnlaufAssistentVorschussViewModel.PreviousVisitedPage = MLohnlaufAssistentSelektionViewModel;
                            SelectedItem = MLohnlaufAssistentVorschussViewModel;
                        }
                        else
                        {
                            MLohnlaufAssistentValidierungViewModel.PreviousVisitedPage = MLohnlaufAssistentSelektionViewModel;
                            MNachMitarbeiterValiderungAutoWeiter = true;
                            MLohnlaufAssistentValidierungViewModel.MitarbeiterValidierungStart();
                            SelectedItem = MLohnlaufAssistentValidierungViewModel;
                            e.Cancel = true;
                        }
                    }
                }
                // Set after every outcome of this branch, including the licence stop, so the
                // sender never moves on by itself from the selection page.
                e.Cancel = true;
            }
            else if (SelectedItem == MLohnlaufAssistentBeschaeftigungsPeriodeViewModel)
            {
                // The entry and exit changes for the selected employees are applied first, then
                // the same advance check as on the selection page runs.
                MLohnlaufAssistentBeschaeftigungsPeriodeViewModel.ChangeEinAustrittSelektierteMitarbeiter();
                MLohnlaufAssistentVorschussViewModel.InitVorschussDaten();
                MLohnlaufAssistentVorschussViewModel.AlleMitarbeiterOffeneVorschussLesen();
                MLohnlaufAssistentVorschussViewModel.AlleMitarbeiterOffeneVorschussMitAuszahlungAusstehendLesen();
                if ((MLohnlaufAssistentVorschussViewModel.ListMitarbeiterOffeneVorschuss != null && MLohnlaufAssistentVorschussViewModel.ListMitarbeiterOffeneVorschuss.Count > 0) || (MLohnlaufAssistentVorschussViewModel.ListMitarbeiterVorschussAusstehendeAuszahlung != null && MLohnlaufAssistentVorschussViewModel.ListMitarbeiterVorschussAusstehendeAuszahlung.Count > 0))
                {
                    MLohnlaufAssistentVorschussViewModel.PreviousVisitedPage = MLohnlaufAssistentBeschaeftigungsPeriodeViewModel;
                    SelectedItem = MLohnlaufAssistentVorschussViewModel;
                }
                else
                {
                    MLohnlaufAssistentValidierungViewModel.PreviousVisitedPage = MLohnlaufAssistentBeschaeftigungsPeriodeViewModel;
                    MNachMitarbeiterValiderungAutoWeiter = true;
                    MLohnlaufAssistentValidierungViewModel.MitarbeiterValidierungStart();
                    SelectedItem = MLohnlaufAssistentValidierungViewModel;
                    e.Cancel = true;
                }
                e.Cancel = true;
            }
            else if (SelectedItem == MLohnlaufAssistentVorschussViewModel)
            {
                // From the advance page the next step is always employee validation, with
                // auto-forward set before it starts.
                MLohnlaufAssistentValidierungViewModel.PreviousVisitedPage = MLohnlaufAssistentVorschussViewModel;
                MNachMitarbeiterValiderungAutoWeiter = true;
                MLohnlaufAssistentValidierungViewModel.MitarbeiterValidierungStart();
                SelectedItem = MLohnlaufAssistentValidierungViewModel;
                e.Cancel = true;
            }
            else if (SelectedItem == MLohnlaufAssistentValidierungViewModel)
            {
                // With no run type selected no page changes, but e.Cancel is still set below, so
                // the wizard stays on the validation page.
                if (MLohnlaufAssistentGrundlagenViewModel.LohnlaufTypSelectedItem != null)
                {
                    if (MLohnlaufAssistentGrundlagenViewModel.LohnlaufTypSelectedItem.ID == 10)
                    {
                        // With withholding tax active, the correction page is always shown, since
                        // the result of AlleQSTKorrekturenLesen is not checked for entries here.
                        if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv)
                        {
                            MLohnlaufAssistentQSTKorrekturViewModel.PreviousVisitedPage = MLohnlaufAssistentValidierungViewModel;
                            MLohnlaufAssistentQSTKorrekturViewModel.InitQSTKorrekturDaten();
                            MLohnlaufAssistentQSTKorrekturViewModel.AlleQSTKorrekturenLesen();
                            SelectedItem = MLohnlaufAssistentQSTKorrekturViewModel;
                        }
                        else
                        {
                            // Without active withholding tax the chain runs in order: the
                            // withholding tax page if employees are listed, else the foreign
                            // currency page if rates are listed, else calculation.
                            MLohnlaufAssistentQSTViewModel.AlleQSTMitarbeiterLesen();
                            if (MLohnlaufAssistentQSTViewModel.ListMitarbeiterQST != null && MLohnlaufAssistentQSTViewModel.ListMitarbeiterQST.Count > 0)
                            {
                                MLohnlaufAssistentQSTViewModel.PreviousVisitedPage = MLohnlaufAssistentValidierungViewModel;
                                SelectedItem = MLohnlaufAssistentQSTViewModel;
                            }
                            else
                            {
                                MLohnlaufAssistentFremdwaehrungViewModel.AlleFremdwaehrungenLesen();
                                if (MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs != null && MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs.Count > 0)
                                {
                                    MLohnlaufAssistentFremdwaehrungViewModel.PreviousVisitedPage = MLohnlaufAssistentValidierungViewModel;
                                    SelectedItem = MLohnlaufAssistentFremdwaehrungViewModel;
                                }
                                else
                                {
                                    MLohnlaufAssistentBerechnungViewModel.PreviousVisitedPage = MLohnlaufAssistentValidierungViewModel;
                                    // InitAbrechungDaten runs before the calculation page is
                                    // shown, on every path that lands there.
                                    MLohnlaufAssistentBerechnungViewModel.InitAbrechungDaten();
                                    SelectedItem = MLohnlaufAssistentBerechnungViewModel;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Run types other than ID 10 go first to withholding tax after exit. That
                        // page appears only if its list has entries, and otherwise the
                        // pay-after-exit page follows.
                        MLohnlaufAssistentQSTLohnNachAustrittViewModel.AlleQSTMitarbeiterNachAustrittLesen();
                        if (MLohnlaufAssistentQSTLohnNachAustrittViewModel.ListQSTMitarbeiterNachAustritt != null && MLohnlaufAssistentQSTLohnNachAustrittViewModel.ListQSTMitarbeiterNachAustritt.Count > 0)
                        {
                            MLohnlaufAssistentQSTLohnNachAustrittViewModel.PreviousVisitedPage = MLohnlaufAssistentValidierungViewModel;
                            SelectedItem = MLohnlaufAssistentQSTLohnNachAustrittViewModel;
                        }
                        else
                        {
                            MLohnlaufAssistentLohnNachAustrittViewModel.PreviousVisitedPage = MLohnlaufAssistentValidierungViewModel;
                            // Weiter on the pay-after-exit page runs before it is shown. That page
                            // has no emptiness check, so it appears on every non-10 path.
                            MLohnlaufAssistentLohnNachAustrittViewModel.Weiter();
                            SelectedItem = MLohnlaufAssistentLohnNachAustrittViewModel;
                        }
                    }
                }
                e.Cancel = true;
            }
            else if (SelectedItem == MLohnlaufAssistentQSTLohnNachAustrittViewModel)
            {
                MLohnlaufAssistentLohnNachAustrittViewModel.PreviousVisitedPage = MLohnlaufAssistentQSTLohnNachAustrittViewModel;
                MLohnlaufAssistentLohnNachAustrittViewModel.Weiter();
                SelectedItem = MLohnlaufAssistentLohnNachAustrittViewModel;
                e.Cancel = true;
            }
            else if (SelectedItem == MLohnlaufAssistentLohnNachAustrittViewModel)
            {
                // After pay-after-exit, the same chain as for run type ID 10 follows: correction
                // page if withholding tax is active, else withholding tax, foreign currency or
                // calculation.
                if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv)
                {
                    MLohnlaufAssistentQSTKorrekturViewModel.PreviousVisitedPage = MLohnlaufAssistentLohnNachAustrittViewModel;
                    MLohnlaufAssistentQSTKorrekturViewModel.InitQSTKorrekturDaten();
                    MLohnlaufAssistentQSTKorrekturViewModel.AlleQSTKorrekturenLesen();
                    SelectedItem = MLohnlaufAssistentQSTKorrekturViewModel;
                }
                else
                {
                    MLohnlaufAssistentQSTViewModel.AlleQSTMitarbeiterLesen();
                    if (MLohnlaufAssistentQSTViewModel.ListMitarbeiterQST != null && MLohnlaufAssistentQSTViewModel.ListMitarbeiterQST.Count > 0)
                    {
                        MLohnlaufAssistentQSTViewModel.PreviousVisitedPage = MLohnlaufAssistentLohnNachAustrittViewModel;
                        SelectedItem = MLohnlaufAssistentQSTViewModel;
                    }
                    else
                    {
                        MLohnlaufAssistentFremdwaehrungViewModel.AlleFremdwaehrungenLesen();
                        if (MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs != null && MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs.Count > 0)
                        {
                            MLohnlaufAssistentFremdwaehrungViewModel.PreviousVisitedPage = MLohnlaufAssistentLohnNachAustrittViewModel;
                            SelectedItem = MLohnlaufAssistentFremdwaehrungViewModel;
                        }
                        else
                        {
                            MLohnlaufAssistentBerechnungViewModel.PreviousVisitedPage = MLohnlaufAssistentLohnNachAustrittViewModel;
                            MLohnlaufAssistentBerechnungViewModel.InitAbrechungDaten();
                            SelectedItem = MLohnlaufAssistentBerechnungViewModel;
                        }
                    }
                }
                e.Cancel = true;
            }
            else if (SelectedItem == MLohnlaufAssistentQSTKorrekturViewModel)
            {
                // Becomes false when the user declines the question below or the correction
                // validation reports problems. The wizard then stays on the correction page.
                bool lDoContinue = true;

                // Es gibt QST-Korrekturen zum selektieren
                if (MLohnlaufAssistentQSTKorrekturViewModel.ListQSTKorrektur != null && MLohnlaufAssistentQSTKorrekturViewModel.ListQSTKorrektur.Count > 0)
                {
                    // If any enabled correction is not selected, the user is asked whether to go
                    // on. The question defaults to No, and No stops the step.
                    if (MLohnlaufAssistentQSTKorrekturViewModel.ListQSTKorrektur.Where(w => w.Selektiert == false && w.IsEnabled == true).Count() > 0)
                    {
                        if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_LohnlaufErstellung_QSTKorrektur_NichtAlleSelektiert, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                        {
                            lDoContinue = false;
                        }
                    }

                    // Validieren es kann maximal eine QStKorrektur pro Monat und Mitarbeiter hinzugefügt werden
                    List<AALValidierungsMeldung> lValidierungsMeldung = MLohnlaufAssistentQSTKorrekturViewModel.ValidierungQSTKorrekturen([.. MLohnlaufAssistentQSTKorrekturViewModel.ListQSTKorrektur]);
                    // The validation runs even when the user already answered No. Any message it
                    // returns also stops the step, so both checks must pass to continue.
                    if (lValidierungsMeldung != null && lValidierungsMeldung.Count > 0)
                    {
                        string lTitelWindow = AOResource.TXT_Nicht_mehrere_QSTKorrekturen_pro_Monat_und_Mitarbeiter;
                        // The wizard is dimmed to the global value by sending the opacity message
                        // to its own handler, then the messages are shown, then opacity goes back
                        // to 100 percent. The box is modal, so the restore waits until it is
                        // closed.
                        Messenger.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                        AOUTools.AOUShowMsgBox(lTitelWindow, lValidierungsMeldung);
                        lDoContinue = false;
                        Messenger.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(100));
                    }
                }

                // From here on it is the same chain as from the validation page, without the
                // correction step: withholding tax, foreign currency or calculation.
                if (lDoContinue == true)
                {
                    MLohnlaufAssistentQSTViewModel.AlleQSTMitarbeiterLesen();
                    if (MLohnlaufAssistentQSTViewModel.ListMitarbeiterQST != null && MLohnlaufAssistentQSTViewModel.ListMitarbeiterQST.Count > 0)
                    {
                        MLohnlaufAssistentQSTViewModel.PreviousVisitedPage = MLohnlaufAssistentQSTKorrekturViewModel;
                        SelectedItem = MLohnlaufAssistentQSTViewModel;
                    }
                    else
                    {
                        MLohnlaufAssistentFremdwaehrungViewModel.AlleFremdwaehrungenLesen();
                        if (MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs != null && MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs.Count > 0)
                        {
                            MLohnlaufAssistentFremdwaehrungViewModel.PreviousVisitedPage = MLohnlaufAssistentQSTKorrekturViewModel;
                            SelectedItem = MLohnlaufAssistentFremdwaehrungViewModel;
                        }
                        else
                        {
                            MLohnlaufAssistentBerechnungViewModel.PreviousVisitedPage = MLohnlaufAssistentQSTKorrekturViewModel;
                            MLohnlaufAssistentBerechnungViewModel.InitAbrechungDaten();
                            SelectedItem = MLohnlaufAssistentBerechnungViewModel;
                        }
                    }
                }
                e.Cancel = true;
            }
            else if (SelectedItem == MLohnlaufAssistentQSTViewModel)
            {
                // From the withholding tax page, the foreign currency page comes next if rates are
                // listed, and otherwise calculation.
                MLohnlaufAssistentFremdwaehrungViewModel.AlleFremdwaehrungenLesen();
                if (MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs != null && MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs.Count > 0)
                {
                    MLohnlaufAssistentFremdwaehrungViewModel.PreviousVisitedPage = MLohnlaufAssistentQSTViewModel;
                    SelectedItem = MLohnlaufAssistentFremdwaehrungViewModel;
                }
                else
                {
                    MLohnlaufAssistentBerechnungViewModel.PreviousVisitedPage = MLohnlaufAssistentQSTViewModel;
                    MLohnlaufAssistentBerechnungViewModel.InitAbrechungDaten();
                    SelectedItem = MLohnlaufAssistentBerechnungViewModel;
                }
                e.Cancel = true;
            }
            else if (SelectedItem == MLohnlaufAssistentFremdwaehrungViewModel)
            {
                // Cancel stays false here. The calculation page follows in ListeWizardSeiten, and
                // only its data is initialised.
                MLohnlaufAssistentBerechnungViewModel.PreviousVisitedPage = MLohnlaufAssistentFremdwaehrungViewModel;
                MLohnlaufAssistentBerechnungViewModel.InitAbrechungDaten();
            }
            else if (SelectedItem == MLohnlaufAssistentBerechnungViewModel)
            {
                // Cancel stays false here, and the overview follows in ListeWizardSeiten. The
                // overview receives the head that the calculation created.
                MLohnlaufAssistentUebersichtViewModel.PreviousVisitedPage = MLohnlaufAssistentBerechnungViewModel;
                MLohnlaufAssistentUebersichtViewModel.Weiter(MLohnlaufAssistentBerechnungViewModel.LohndatenKopfNachErstellung);
            }
            else if (SelectedItem == MLohnlaufAssistentUebersichtViewModel)
            {
                // The same call runs from the overview itself, with the previous page still set to
                // calculation. Payment release follows in ListeWizardSeiten.
                MLohnlaufAssistentUebersichtViewModel.PreviousVisitedPage = MLohnlaufAssistentBerechnungViewModel;
                MLohnlaufAssistentUebersichtViewModel.Weiter(MLohnlaufAssistentBerechnungViewModel.LohndatenKopfNachErstellung);
            }
        }
        catch (System.Exception ex)
        {
            // Any exception is only logged as its base exception. The step ends where it failed,
            // and e.Cancel keeps whatever value it had by then.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Goes back one step by putting the current page's PreviousVisitedPage into SelectedItem. At
    /// the end e.Cancel is set to true exactly when this method handled the step. On the first
    /// page, or on the overview with no run created, it stays false.
    /// </summary>
    public void ZurueckExecute(CancelEventArgs e)
    {
        bool lKann = false;
        try
        {
            if (SelectedItem != MLohnlaufAssistentGrundlagenViewModel)
            {
                // Nach Aufgaben
                if (SelectedItem == MLohnlaufAssistentAufgabenViewModel)
                {
                    SelectedItem = MLohnlaufAssistentAufgabenViewModel.PreviousVisitedPage;
                    lKann = true;
                }

                // Nach Validierung zu Selektion
                else if (SelectedItem == MLohnlaufAssistentValidierungELMMeldungViewModel)
                {
                    SelectedItem = MLohnlaufAssistentValidierungELMMeldungViewModel.PreviousVisitedPage;
                    lKann = true;
                }
                // Nach Selektion zu Grunglage oder Aufgabe
                else if (SelectedItem == MLohnlaufAssistentSelektionViewModel)
                {
                    SelectedItem = MLohnlaufAssistentSelektionViewModel.PreviousVisitedPage;
                    lKann = true;
                }
                // Nach Beschäftigungsperiode zu Selektion
                else if (SelectedItem == MLohnlaufAssistentBeschaeftigungsPeriodeViewModel)
                {
                    SelectedItem = MLohnlaufAssistentBeschaeftigungsPeriodeViewModel.PreviousVisitedPage;
                    lKann = true;
                }
                // Nach Vorschuss zu Selektion
                else if (SelectedItem == MLohnlaufAssistentVorschussViewModel)
                {
                    SelectedItem = MLohnlaufAssistentVorschussViewModel.PreviousVisitedPage;
                    lKann = true;
                }
                // Nach Validierung zu Selektion
                else if (SelectedItem == MLohnlaufAssistentValidierungViewModel)
                {
                    SelectedItem = MLohnlaufAssistentValidierungViewModel.PreviousVisitedPage;
                    lKann = true;
                }
                // Nach Lohn nach Austritt zu Validierung
                else if (SelectedItem == MLohnlaufAssistentLohnNachAustrittViewModel)
                {
                    SelectedItem = MLohnlaufAssistentLohnNachAustrittViewModel.PreviousVisitedPage;
                    lKann = true;
                }
                // Nach QST Korrektur zu Lohn nach Austritt
                else if (SelectedItem == MLohnlaufAssistentQSTKorrekturViewModel)
                {
                    // The correction page is the only one whose previous page is checked for null.
                    // If it is null, the wizard stays on that page and e.Cancel stays false.
                    if (MLohnlaufAssistentQSTKorrekturViewModel.PreviousVisitedPage != null)
                    {
                        SelectedItem = MLohnlaufAssistentQSTKorrekturViewModel.PreviousVisitedPage;
                        lKann = true;
                    }
                }
                // Nach QST Lohn nach Austritt
                else if (SelectedItem == MLohnlaufAssistentQSTLohnNachAustrittViewModel)
                {
                    SelectedItem = MLohnlaufAssistentQSTLohnNachAustrittViewModel.PreviousVisitedPage;
                    lKann = true;
                }
                // Nach QST zu Validierung
                else if (SelectedItem == MLohnlaufAssistentQSTViewModel)
                {
                    SelectedItem = MLohnlaufAssistentQSTViewModel.PreviousVisitedPage;
                    lKann = true;
                }
                // Nach Fremdwährung zu Validierung
                else if (SelectedItem == MLohnlaufAssistentFremdwaehrungViewModel)
                {
                    SelectedItem = MLohnlaufAssistentFremdwaehrungViewModel.PreviousVisitedPage;
                    lKann = true;
                }
                // Nach Berechnung zu QST, Fremdwährung oder Validierung
                else if (SelectedItem == MLohnlaufAssistentBerechnungViewModel)
                {
                    SelectedItem = MLohnlaufAssistentBerechnungViewModel.PreviousVisitedPage;
                    lKann = true;
                }
                // Nach Übersicht zu Berechnung
                else if (SelectedItem == MLohnlaufAssistentUebersichtViewModel)
                {
                    // A normal back step from the overview needs confirmation, because the
                    // calculation has already stored the run. Leaving means deleting it.
                    if (MZurueckVonUebersichtNachBerechnung == false)
                    {
                        // Without a created head nothing happens here, so lKann stays false.
                        if (MLohnlaufAssistentBerechnungViewModel.LohndatenKopfNachErstellung != null)
                        {
                            // Bei Hinzufügung von Lohnabrechnungen bekommt der Benutzer eine andere Meldung, damit er weis,
                            // dass werden nur die hinzugefügten gelöscht und nicht der ganze Lohnlauf!
                            string lText = AOResource.MSG_Box_Lohnverarbeitung_Wizard_Loeschen_Text;
                            string lTitel = AOResource.MSG_Box_Lohnverarbeitung_Loeschen_Titel;
                            // Es wurde eine Hinzufügung von Lohnabrechnungen gemacht
                            if (StartLohndatenKopf != null)
                            {
                                // In add mode the text explains that only the added payslips are
                                // deleted, not the whole run.
                                lText = AOResource.MSG_Box_Lohnverarbeitung_Wizard_Hinzufuegen_Loeschen_Text;
                                lTitel = AOResource.MSG_Box_Hinzugefuegte_Lohnverarbeitung_Loeschen_Titel;
                            }

                            // muss hier gemächt werden weil der Wizard nach InitAbrechungDaten. hier reinspringt und der CursorBusy hängt sonst dann seht die Messagebox solange der Busy blickt
                            AALGlobal.SetMouseCursorToNull();
                            // The question defaults to No. Both answers set lKann, so the sender
                            // never moves on by itself.
                            if (WinUIMessageBox.Show(Application.Current.MainWindow, lText, lTitel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                            {
                                // The page changes only after a successful delete. If the delete
                                // fails, the wizard stays on the overview.
                                if (LohnverarbeitungLoeschen(MLohnlaufAssistentBerechnungViewModel.LohndatenKopfNachErstellung).Flag == true)
                                {
                                    SelectedItem = MLohnlaufAssistentUebersichtViewModel.PreviousVisitedPage;
                                    // The calculation is reinitialised after the delete, so that
                                    // going forward again recalculates.
                                    MLohnlaufAssistentBerechnungViewModel.InitAbrechungDaten();
                                }
                                lKann = true;
                            }
                            else
                            {
                                // Answering No keeps the overview and the stored run unchanged.
                                lKann = true;
                            }
                        }
                    }
                    else
                    {
                        // Path used by OnZurueckExecute: it returns to the calculation page and
                        // reinitialises it without asking or deleting.
                        SelectedItem = MLohnlaufAssistentUebersichtViewModel.PreviousVisitedPage;
                        MLohnlaufAssistentBerechnungViewModel.InitAbrechungDaten();
                        lKann = true;
                    }
                }

                // Nach Zahlungsfreigabe zu Übersicht
                else if (SelectedItem == MLohnlaufAssistentZahlungsfreigabeViewModel)
                {
                    // Payment release always returns to the overview directly, not through
                    // PreviousVisitedPage.
                    SelectedItem = MLohnlaufAssistentUebersichtViewModel;
                    lKann = true;
                }
            }
            e.Cancel = lKann;
        }
        catch (System.Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Finishes the wizard. Unless payment release is flagged as not needed, it sets the created
    /// run to processed and reports a failure in a message box. In add mode it then marks the
    /// existing run's payslips as needing delivery and notifies three other views. The finally
    /// block marks the wizard as finished even after an exception.
    /// </summary>
    public void BeendenExecute(CancelEventArgs e)
    {
        try
        {
            AALGlobal.SetMouseCursorToWait();

            // Both pages are created in InitData, so this check only fails if BeendenExecute runs
            // before OnLoaded.
            if ((MLohnlaufAssistentBerechnungViewModel != null) && (MLohnlaufAssistentZahlungsfreigabeViewModel != null))
            {
                // When AusnahmeKeineZahlungsfreigabe is true, the status is not changed here.
                if (MLohnlaufAssistentZahlungsfreigabeViewModel.AusnahmeKeineZahlungsfreigabe == false)
                {
                    bool lAufrufHinzugefuegt = false;
                    if (StartLohndatenKopf != null)
                    {
                        // In add mode SetStatusLohnlauf is told that payslips were added to an
                        // existing run.
                        lAufrufHinzugefuegt = true;
                    }

                    // Es gab entweder keine Ausnahme wo die erteilung der Zahlungsfreigabe nicht notwendig ist
                    // oder das System muss aufgrund von nicht abhängigen Fehler nicht stoppen
                    AALStrukError lError = AOLOTools.SetStatusLohnlauf(MLohnlaufAssistentBerechnungViewModel.LohndatenKopfNachErstellung, AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Verarbeitet, lAufrufHinzugefuegt);
                    // The wait cursor is cleared before the error box, so the user is not shown a
                    // busy cursor over a modal message.
                    if (lError.Error == true)
                    {
                        AALGlobal.SetMouseCursorToNull();
                        WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Verarbeitung_Fehler + System.Environment.NewLine + lError.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }

                // Nach Verarbeitung die Kennzeichnung auf Alle (Zustelldienst) setzen,
                // sonst glaubt das System dass man beim Hinzufügen die vorhandenen Lohnabrechnungen nochmal senden will
                if (StartLohndatenKopf != null)
                {
                    // This runs in add mode whether or not the status update above succeeded.
                    AOLOTools.SetLohnabrechungKennzeichnung(StartLohndatenKopf, AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungKennzeichnung.ZustellungNotwendig);
                }
            }

            // The refresh messages are sent even after a failed status update, so the other views
            // reload what is actually stored.
            Messenger.Send(new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());

            Messenger.Send(new OnChangedLOLohnlaufUCLohnverarbeitungViewModelMessage());

            // QST Korrekturen wurde eventuell hinzugefügt
            Messenger.Send(new OnChangedLOUCQuellensteuerKorrekturenViewModelMessage());
        }
        catch (System.Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
            // Set even after an exception, so a later close goes through OnClose without the
            // question and without any delete.
            MLohnlaufWizardFertiggestellt = true;
        }
    }

    public void CancelExecute(CancelEventArgs e)
    {
        // The event is cancelled first, and then the wizard is cancelled through AbbruchExecute
        // like the Abbruch command.
        e.Cancel = true;
        AbbruchExecute();
    }

    /// <summary>
    /// Rebuilds all pages in a fixed order, replacing any pages from an earlier load. Each page
    /// gets this instance as ParentViewModel, which is how the pages reach the flags and pages
    /// here.
    /// </summary>
    private void InitData()
    {
        #region #### AOUCToWICode ####

        // Reset here so that a reloaded wizard again asks on close.
        MLohnlaufWizardFertiggestellt = false;

        ListeWizardSeiten = [];

        MLohnlaufAssistentGrundlagenViewModel = new UCLohnlaufAssistentGrundlagenViewModel
        {
            // MessageReceiver festlegen, so kann man Messages (sequentiel) von View <--> ViewModel schicken
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentGrundlagenViewModel);

        MLohnlaufAssistentAufgabenViewModel = new UCLohnlaufAssistentAufgabenViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentAufgabenViewModel);

        MLohnlaufAssistentValidierungELMMeldungViewModel = new UCLohnlaufAssistentValidierungELMMeldungViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentValidierungELMMeldungViewModel);

        MLohnlaufAssistentSelektionViewModel = new UCLohnlaufAssistentSelektionViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentSelektionViewModel);

        MLohnlaufAssistentBeschaeftigungsPeriodeViewModel = new UCLohnlaufAssistentBeschaeftigungsPeriodeViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentBeschaeftigungsPeriodeViewModel);

        MLohnlaufAssistentVorschussViewModel = new UCLohnlaufAssistentVorschussViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentVorschussViewModel);

        MLohnlaufAssistentValidierungViewModel = new UCLohnlaufAssistentValidierungViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentValidierungViewModel);

        MLohnlaufAssistentQSTLohnNachAustrittViewModel = new UCLohnlaufAssistentQSTLohnNachAustrittViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentQSTLohnNachAustrittViewModel);

        MLohnlaufAssistentLohnNachAustrittViewModel = new UCLohnlaufAssistentLohnNachAustrittViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentLohnNachAustrittViewModel);

        MLohnlaufAssistentQSTKorrekturViewModel = new UCLohnlaufAssistentQSTKorrekturViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentQSTKorrekturViewModel);

        MLohnlaufAssistentQSTViewModel = new UCLohnlaufAssistentQSTViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentQSTViewModel);

        MLohnlaufAssistentFremdwaehrungViewModel = new UCLohnlaufAssistentFremdwaehrungViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentFremdwaehrungViewModel);

        MLohnlaufAssistentBerechnungViewModel = new UCLohnlaufAssistentBerechnungViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentBerechnungViewModel);

        // The overview also gets the owner window, which is why StartOwnerWindow must be set
        // before OnLoaded.
        MLohnlaufAssistentUebersichtViewModel = new UCLohndatenViewModel
        {
            ParentViewModel = this,
            StartOwnerWindow = StartOwnerWindow
        };
        // The start mode of the overview follows StartLohndatenKopf: normal processing for a new
        // run, and adding for an existing one.
        if (StartLohndatenKopf == null)
        {
            MLohnlaufAssistentUebersichtViewModel.StartAufrufAus = AMAMOEnumAufrufLohndatenMitarbeiterDetail.LohnlaufVerarbeitung;
        }
        else
        {
            MLohnlaufAssistentUebersichtViewModel.StartAufrufAus = AMAMOEnumAufrufLohndatenMitarbeiterDetail.LohnlaufVerarbeitungHinzufuegen;
        }
        ListeWizardSeiten.Add(MLohnlaufAssistentUebersichtViewModel);

        // Payment release is the last page; SelectedItem turns it into the finish step.
        MLohnlaufAssistentZahlungsfreigabeViewModel = new UCLohnlaufAssistentZahlungsfreigabeViewModel
        {
            ParentViewModel = this
        };
        ListeWizardSeiten.Add(MLohnlaufAssistentZahlungsfreigabeViewModel);
        #endregion
    }

    /// <summary>
    /// Deletes what the wizard has stored and returns whether that worked. For a new run it deletes
    /// the whole head, its after-exit bases and the matching licence entry. In add mode it deletes
    /// only the temporarily added payslips, and only if all of them are still generated, then
    /// recalculates the existing head's status. Flag is false when a delete was refused or threw,
    /// and every refusal or error is also shown to the user.
    /// </summary>
    AALStrukTest LohnverarbeitungLoeschen(AMAMOLOLohndatenKopf pLohndatenKopf)
    {
        // Flag starts true, so a null head returns at once as success with nothing deleted.
        AALStrukTest lResult = new() { Flag = true };

        if (pLohndatenKopf != null)
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                using (AOMandantLohnContextCore lContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // Makes sure the database connection is open before any query in this method
                    // runs.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);

                    // Nur in der Erstellung müssen die gesamten Lohnabrechnungen gelöscht werden
                    // bei der Erweiterung nur die, die nicht verarbeitet sind
                    if (StartLohndatenKopf == null)
                    {
                        // Mitarbeiter merken für das aktualisieren der Lizenzierung weiter unten.
                        List<AMAMOLOLohndatenMitarbeiter> lListLMitarbeiterLohnabrechnungen = [.. AMADBLOLohndatenMitarbeiter.SelectAll(lContext, pLohndatenKopf)];

                        // The payslips were read into a list before the head is deleted, because
                        // that list is still needed for the after-exit bases and could not be
                        // selected afterwards.
                        lResult = AMADBLOLohndatenKopf.Loeschen(lContext, pLohndatenKopf);
                        if (lResult.Flag == true)
                        {
                            // The head delete is saved on its own, before the after-exit bases are
                            // removed.
                            lContext.SaveChanges();

                            // Toleranzzeiten löschen
                            AMADBLOLohndatenBasenNachAustrittEroeffnung.Loeschen(lContext, lListLMitarbeiterLohnabrechnungen);
                            // The after-exit bases of the remembered payslips are removed and
                            // saved in a separate SaveChanges call.
                            lContext.SaveChanges();

                            // Nach der löschung den neusten Lohnlauf suchen
                            // der neuste Lohnlauf wird als inkludierter Lohnlauf hinterlgt bei der Lizenzierung
                            AMAMOLOLohndatenKopf lLohndatenKopfLizenzierung = AMADBLOLohndatenKopf.SelectNeusterLohnlaufImJahr(lContext, AALGlobal.GLLOKalenderJahr, true);
                            // If another run remains in the payroll year, the licence entry is
                            // moved to the newest one. Otherwise the entry for the deleted head is
                            // removed.
                            if (lLohndatenKopfLizenzierung != null)
                            {
                                // Wenn es im aktuellen Lohn Jahr noch weitere Lohnabrechnungen gibt vom letzen, dann
                                // umschreiben sonst löschen
                                AAPDBLizenzierungLohn.LizenzierungLohnEintragNachfuehren(AALGlobal.GLAktuelleMandantenID, lLohndatenKopfLizenzierung);
                            }
                            else
                            {
                                AAPDBLizenzierungLohn.LizenzierungLohnEintragLoschen(AALGlobal.GLAktuelleMandantenID, pLohndatenKopf);
                            }

                            // View updaten wo die Auszahlungen zu bezahlen sind
                            Messenger.Send(new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());

                            // Neue QSTKorrektur und QSTKorrektur Historie Lesen, durch die Löschung kann ja eine neue entstanden sein
                            Messenger.Send(new OnChangedLOUCQuellensteuerKorrekturenViewModelMessage());
                        }
                        else
                        {
                            // The refusal text from Loeschen is shown, and the Flag set by
                            // Loeschen is passed back to the caller.
                            AALGlobal.SetMouseCursorToNull();
                            WinUIMessageBox.Show(Application.Current.MainWindow, lResult.Message, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    else
                    {
                        // Add mode selects only the payslips marked as temporarily added, leaving
                        // the payslips the run already had.
                        List<AMAMOLOLohndatenMitarbeiter> lLohnabrechnungListToDelete = [.. AMADBLOLohndatenMitarbeiter.SelectAllNurTmpHinzugefuegt(lContext, pLohndatenKopf)];

                        // If no payslips were added, nothing is deleted and Flag stays true.
                        if (lLohnabrechnungListToDelete != null && lLohnabrechnungListToDelete.Count > 0)
                        {
                            // The delete goes ahead only if none of the added payslips has a
                            // status other than Generiert. One processed payslip blocks the whole
                            // delete.
                            if (lLohnabrechnungListToDelete.Where(w => (w.AMALMLohnabrechnungStatus != (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Generiert)).Count() == 0)
                            {
                                foreach (AMAMOLOLohndatenMitarbeiter x in lLohnabrechnungListToDelete)
                                {
                                    AMADBLOLohndatenMitarbeiter.Loeschen(lContext, x);
                                }
                                lContext.SaveChanges();

                                // Toleranzzeiten löschen
                                AMADBLOLohndatenBasenNachAustrittEroeffnung.Loeschen(lContext, lLohnabrechnungListToDelete);
                                lContext.SaveChanges();

                                // Guckt die Ausweisung ob ein Lohnlaufkopf sofort bezahlt ist bzw. müssen die Auszahlungen bezahlt werden
                                if (AMADBLOLohndatenMitarbeiterAuszahlung.CountAnzahlKontrolleAusstehend(lContext, StartLohndatenKopf) == 0)
                                {
                                    // The status of the existing head is recalculated: paid when
                                    // no payout awaits control, and processed otherwise. Note that
                                    // StartLohndatenKopf is updated here, not the parameter.
                                    StartLohndatenKopf.AMALKVerarbeitungsStatus = (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Bezahlt;
                                }
                                else
                                {
                                    StartLohndatenKopf.AMALKVerarbeitungsStatus = (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Verarbeitet;
                                }
                                // The head is updated and saved as the last of three separate
                                // SaveChanges calls on this path.
                                AMADBLOLohndatenKopf.Update(lContext, StartLohndatenKopf, false);
                                lContext.SaveChanges();
                            }
                            else
                            {
                                // A refused delete sets both the message and Flag false, which
                                // keeps OnClose and ZurueckExecute where they were.
                                lResult.Message = AOResource.VAL_Lohnlauf_Hinzugefuegte_Lohnabrechungen_loeschen;
                                lResult.Flag = false;
                                AALGlobal.SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow, lResult.Message, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                    }
                }
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                // A database update error shows its base message and a pointer to the log file,
                // while the full text goes only to the log.
                lResult.Flag = false;

                StringBuilder sb = new();
                sb.AppendLine(ex.GetBaseException().Message);
                sb.AppendLine();
                sb.AppendLine(AOResource.MSG_Fehler_Logfile_kontrollieren);
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                WinUIMessageBox.Show(Application.Current.MainWindow, sb.ToString(), AOResource.MSG_Datenbankfehler, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (System.Exception ex)
            {
                // Any other exception shows the complete base exception text to the user and also
                // logs it.
                lResult.Flag = false;

                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                WinUIMessageBox.Show(Application.Current.MainWindow, ex.GetBaseException().ToString(), AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // The cursor is cleared on every path, including the error paths.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        return lResult;
    }

    /// <summary>
    /// Sets editable as the default, then switches to read-only when the user's right for this
    /// function reports LieseFreigabe. The method relies on the logged-in user having a security
    /// group ID, since .Value throws when it is missing.
    /// </summary>
    private void SetNurAnzeigen()
    {
        NurAnzeigen = false;
        NurAnzeigenInvers = true;
        // Nur anzeigen oder bearbeiten holen
        if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value), 60, 602000, 602030) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.LieseFreigabe)
        {
            // Only this result makes the wizard read-only, so any other right leaves it editable.
            NurAnzeigen = true;
            NurAnzeigenInvers = false;
        }
    }

    /// <summary>
    /// For a new run the title is fixed. In add mode it combines run number, period name and year,
    /// adds the description if one exists, and ends with the "ergaenzen" text. For example, run
    /// number 3 without a description gives TXT_Lohnlauf_Nr, then "3 - &lt;Periode&gt;
    /// &lt;Jahr&gt;", then TXT_ergaenzen, with single spaces between them.
    /// </summary>
    private void SetTitel()
    {
        if (StartLohndatenKopf == null)
        {
            Titel = AOResource.BUT_Lohnabrechnung_Erstellen;
        }
        else
        {
            string lAbrechnungsperiode = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(StartLohndatenKopf.AMAAPPeriodeID);
            string lLohnlaufNr = StartLohndatenKopf.AMALKLaufNr.ToString() + " - " + lAbrechnungsperiode + " " + StartLohndatenKopf.AMAKJJahr.ToString();

            if (!string.IsNullOrEmpty(StartLohndatenKopf.AMALKBezeichnung))
            {
                Titel = AOResource.TXT_Lohnlauf_Nr + " " + lLohnlaufNr + " - " + StartLohndatenKopf.AMALKBezeichnung + " " + AOResource.TXT_ergaenzen;
            }
            else
            {
                Titel = AOResource.TXT_Lohnlauf_Nr + " " + lLohnlaufNr + " " + AOResource.TXT_ergaenzen;
            }
        }
    }

    private void SetOpacity(int pOpacityInProzent)
    {
        // Converts the percent value from the opacity message into the value bound to the window.
        Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
    }

    /// <summary>
    /// Handler of the back message. The flag is true only during this call, so on the overview page
    /// ZurueckExecute returns to the calculation without asking or deleting. The fresh
    /// CancelEventArgs result is discarded, and since ZurueckExecute catches its own exceptions,
    /// the flag is always reset.
    /// </summary>
    private void OnZurueckExecute()
    {
        MZurueckVonUebersichtNachBerechnung = true;
        ZurueckExecute(new System.ComponentModel.CancelEventArgs());
        MZurueckVonUebersichtNachBerechnung = false;
    }

    public void AOCleanup()
    {
        // Dropping the page list releases all page view models to the garbage collector.
        ListeWizardSeiten = null;
        // UnRegister eigene Messenger
        WeakReferenceMessenger.Default.Unregister<OnSetOpacityWILohnverarbeitungErstellungViewModelMessage>(this);
        WeakReferenceMessenger.Default.Unregister<OnZurueckWILohnverarbeitungErstellungViewModelMessage>(this);
        // The two explicit unregisters cover the WeakReferenceMessenger.Default registrations from
        // OnLoaded, and UnregisterAll clears any other handlers this instance has on its
        // Messenger.
        Messenger.UnregisterAll(this);
        OnDeactivated();
    }
    #endregion
}
