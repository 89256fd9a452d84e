/*
 * Drives a three-page wizard for importing an account chart: it builds the page view models,
 * decides which page follows the first one, and on finish stores the chosen target directory in
 * the per-user client configuration. OnLoaded must run first, because InitData creates the three
 * page view models that WeiterExecute and SetBenutzerMandantKonfiguration read; until then they
 * are null. Each page gets this object as ParentViewModel, and SelectedItem holds the page
 * currently shown. Errors in the handlers are logged rather than rethrown. Cancelling or aborting
 * sends a close message over the messenger instead of closing anything directly.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Utilities;
using System.Collections.ObjectModel;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Fibu;

/// <summary>
/// Implements IAOCleanup so that AOCleanup can release the page list and the messenger
/// registrations of this instance.
/// </summary>
public class WIKontenImportierenViewModel : ObservableRecipient, IAOCleanup
{

    public WIKontenImportierenViewModel()
    {
        // The commands are created once and stay bound for the lifetime of the instance, while the
        // pages they act on are created later in OnLoaded.
        LoadedCommand = new RelayCommand(OnLoaded);
        CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
        // The Weiter, Zurueck, Beenden and Cancel commands receive the CancelEventArgs of the
        // navigation step, so a handler can veto the default step by setting Cancel or allow it by
        // leaving Cancel alone.
        WeiterCommand = new RelayCommand<CancelEventArgs>(WeiterExecute);
        ZurueckCommand = new RelayCommand<CancelEventArgs>(ZurueckExecute);
        BeendenCommand = new RelayCommand<CancelEventArgs>(BeendenExecute);
        CancelCommand = new RelayCommand<CancelEventArgs>(CancelExecute);
    }

    public UCKontenImportGrunddatenViewModel MKontenImportGrunddatenViewModel { get; private set; }

    public UCKontenImportValidierungViewModel MKontenImportValidierungViewModel { get; private set; }

    public UCKontenImportVerarbeitungViewModel MKontenImportVerarbeitungViewModel { get; private set; }

    /// <summary>
    /// Reset to false on every load and set to true once BeendenExecute has run, even if saving the
    /// configuration failed; it is a public field, so changing it raises no notification.
    /// </summary>
    public bool MKontenImportierenWizardFertiggestellt;

    #region RelayCommands

    public RelayCommand LoadedCommand { get; private set; }

    public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

    public RelayCommand AbbruchCommand { get; private set; }

    public RelayCommand<CancelEventArgs> WeiterCommand { get; private set; }

    public RelayCommand<CancelEventArgs> ZurueckCommand { get; private set; }

    public RelayCommand<CancelEventArgs> BeendenCommand { get; private set; }

    public RelayCommand<CancelEventArgs> CancelCommand { get; private set; }

    #endregion

    #region ObservableProperties

    public const string DialogResultPropertyName = "DialogResult";
    /// <summary>
    /// Nothing shown here sets it to true: InitData, CancelExecute and AbbruchExecute all set it to
    /// false.
    /// </summary>
    private bool _dialogResult = false;
    public bool DialogResult
    {
        get { return _dialogResult; }
        set
        {
            // Each setter in this class compares first and returns early, so PropertyChanged is
            // raised only on a real change and assigning the same value does nothing.
            if (_dialogResult == value)
                return;
            _dialogResult = value;

            OnPropertyChanged(DialogResultPropertyName);
        }
    }

    public const string ListeWizardSeitenPropertyName = "ListeWizardSeiten";
    /// <summary>
    /// InitData replaces it with a fresh collection and AOCleanup sets it to null, so bindings see
    /// null after cleanup.
    /// </summary>
    private ObservableCollection<object> _listeWizardSeiten = new ObservableCollection<object>();

    public ObservableCollection<object> ListeWizardSeiten
    {
        get { return _listeWizardSeiten; }

        set
        {
            if (_listeWizardSeiten == value)
                return;

            _listeWizardSeiten = value;
            OnPropertyChanged(ListeWizardSeitenPropertyName);
        }
    }

    public const string SelectedItemPropertyName = "SelectedItem";
    private object _selectedItem;
    public object SelectedItem
    {
        get
        {
            return _selectedItem;
        }

        set
        {
            // This is a reference comparison; WeiterExecute selects pages by assigning the same
            // page view model instances that are held in ListeWizardSeiten.
            if (_selectedItem == value)
                return;

            _selectedItem = value;
            OnPropertyChanged(SelectedItemPropertyName);
        }
    }

    public const string SelectedIndexPropertyName = "SelectedIndex";
    /// <summary>
    /// -1 means no page is selected; nothing in this class changes it, because page selection here
    /// goes through SelectedItem.
    /// </summary>
    private int _selectedIndex = -1;
    public int SelectedIndex
    {
        get
        {
            return _selectedIndex;
        }

        set
        {
            if (_selectedIndex == value)
                return;

            _selectedIndex = value;
            OnPropertyChanged(SelectedIndexPropertyName);
        }
    }

    public const string NurAnzeigenPropertyName = "NurAnzeigen";
    private bool _nurAnzeigen;
    public bool NurAnzeigen
    {
        get
        {
            return _nurAnzeigen;
        }

        set
        {
            if (_nurAnzeigen == value)
                return;

            _nurAnzeigen = value;
            OnPropertyChanged(NurAnzeigenPropertyName);
        }
    }

    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
    private bool _nurAnzeigenInvers;
    public bool NurAnzeigenInvers
    {
        get
        {
            return _nurAnzeigenInvers;
        }

        set
        {
            if (_nurAnzeigenInvers == value)
                return;

            _nurAnzeigenInvers = value;
            OnPropertyChanged(NurAnzeigenInversPropertyName);
        }
    }

    public const string TitelPropertyName = "Titel";
    private string _titel = string.Empty;
    public string Titel
    {
        get
        {
            return _titel;
        }

        set
        {
            if (_titel == value)
                return;

            _titel = value;
            OnPropertyChanged(TitelPropertyName);
        }
    }

    public const string TextPropertyName = "Text";
    private string _text = string.Empty;
    public string Text
    {
        get
        {
            return _text;
        }

        set
        {
            if (_text == value)
                return;

            _text = value;
            OnPropertyChanged(TextPropertyName);
        }
    }

    public const string FontFamilyPropertyName = "FontFamily";
    /// <summary>
    /// Taken from the user configuration at construction and read again in OnLoaded, so a change
    /// made in between is picked up when the window loads.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    public string FontFamily
    {
        get
        {
            return _fontFamily;
        }

        set
        {
            if (_fontFamily == value)
                return;

            _fontFamily = value;
            OnPropertyChanged(FontFamilyPropertyName);
        }
    }

    public const string ZoomValuePropertyName = "ZoomValue";
    private double _zoomValue = 1;
    public double ZoomValue
    {
        get
        {
            return _zoomValue;
        }

        set
        {
            if (_zoomValue == value)
                return;

            _zoomValue = value;
            OnPropertyChanged(ZoomValuePropertyName);
        }
    }

    public const string OpacityPropertyName = "Opacity";
    private double _opacity = 1;
    public double Opacity
    {
        get
        {
            return _opacity;
        }

        set
        {
            if (_opacity == value)
                return;

            _opacity = value;
            OnPropertyChanged(OpacityPropertyName);
        }
    }

    #endregion

    #region ShowWindow ViewModel

    /// <summary>
    /// Runs the load sequence in order: display settings, fresh pages, access rights, title, and
    /// finally the mouse cursor reset. An exception in any step is logged and skips the remaining
    /// steps, including the cursor reset.
    /// </summary>
    public void OnLoaded()
    {
        try
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            InitData();
            SetNurAnzeigen();
            SetTitel();

            AALGlobal.SetMouseCursorToNull();
        }
        catch (Exception m_Exception)
        {
            AALGlobalLog.Write(TraceLevel.Error, m_Exception.GetBaseException().ToString(), true, "");
        }
    }

    private void OnClose(CancelEventArgs e)
    {
        // Never vetoes closing; leaving Cancel false lets the close go ahead.
        e.Cancel = false;
    }

    /// <summary>
    /// Handles only the step away from the first page: the validation page is prepared and checked,
    /// and the next page is chosen from its result. For example, two validation messages lead to
    /// the validation page, while an empty or null list jumps straight to the processing page. On
    /// any other page e is left untouched, so the default step applies.
    /// </summary>
    public void WeiterExecute(CancelEventArgs e)
    {
        try
        {
            if( SelectedItem == MKontenImportGrunddatenViewModel )
            {
                MKontenImportValidierungViewModel.InitData();
                MKontenImportValidierungViewModel.ValidierungPerioden();

				// Falls dort keine Validierungsmeldungen anstehen, schlägt er gleich auf die letzte Seite mit Ausführung vor
				if (MKontenImportValidierungViewModel.ListValidierungsMeldungen != null && MKontenImportValidierungViewModel.ListValidierungsMeldungen.Count > 0)
                {
                    SelectedItem = MKontenImportValidierungViewModel;
                    
                }
                else
                {
                    SelectedItem = MKontenImportVerarbeitungViewModel;
                }

                // Marks the step as handled, because SelectedItem has already been set to the
                // chosen page.
                e.Cancel = true;
            }
        }
        catch (Exception m_Exception)
        {
            AALGlobalLog.Write(TraceLevel.Error, m_Exception.GetBaseException().ToString(), true, "");
        }
    }

    public void ZurueckExecute(CancelEventArgs e)
    {

    }

    public void BeendenExecute(CancelEventArgs e)
    {
        try
        {
            // Saves the directory first; the finally block then marks the wizard as finished
            // whether or not saving threw.
            SetBenutzerMandantKonfiguration();
        }
        catch (Exception m_Exception)
        {
            AALGlobalLog.Write(TraceLevel.Error, m_Exception.GetBaseException().ToString(), true, "");
        }
        finally
        {
            MKontenImportierenWizardFertiggestellt = true;
        }
    }

    public void CancelExecute(CancelEventArgs e)
    {
        // Vetoes the default cancel and routes through AbbruchExecute, so both cancel paths end in
        // the same close message.
        e.Cancel = true;
        DialogResult = false;
        AbbruchExecute();
    }

    public void AbbruchExecute()
    {
        DialogResult = false;
        // Closing is left to whoever receives this message; MessageEnumCloseAction.Abbruch marks
        // the close as an abort.
        Messenger.Send(new CloseWIKontenImportierenMessage(MessageEnumCloseAction.Abbruch));
    }

    #endregion

    #region Methoden

    /// <summary>
    /// Rebuilds the wizard from scratch: it resets the flags and creates a new page list plus three
    /// new page view models, each linked back to this object before it is added. The order of the
    /// adds fixes the page order: Grunddaten, then Validierung, then Verarbeitung.
    /// </summary>
    private void InitData()
    {
        MKontenImportierenWizardFertiggestellt = false;
        DialogResult = false;

        ListeWizardSeiten = new ObservableCollection<object>();

        MKontenImportGrunddatenViewModel = new UCKontenImportGrunddatenViewModel();
        MKontenImportGrunddatenViewModel.ParentViewModel = this;
        ListeWizardSeiten.Add(MKontenImportGrunddatenViewModel);

        MKontenImportValidierungViewModel = new UCKontenImportValidierungViewModel();
        MKontenImportValidierungViewModel.ParentViewModel = this;
        ListeWizardSeiten.Add(MKontenImportValidierungViewModel);

        MKontenImportVerarbeitungViewModel = new UCKontenImportVerarbeitungViewModel();
        MKontenImportVerarbeitungViewModel.ParentViewModel = this;
        ListeWizardSeiten.Add(MKontenImportVerarbeitungViewModel);

    }

    /// <summary>
    /// The wizard starts read-only. Editing is allowed only once the rights lookup returns a code
    /// other than AendernNurImmerAnzeigen. NurAnzeigenInvers is kept as the exact opposite of NurAnzeigen for
    /// bindings.
    /// </summary>
    private void SetNurAnzeigen()
    {
        NurAnzeigen = true;
        NurAnzeigenInvers = false;
        // Nullable .Value throws when the signed-in user has no security group ID; the exception
        // ends in OnLoaded's catch and leaves the wizard read-only, since NurAnzeigen was already
        // set to true above.
        AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode _AktivitaetsCode = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 20, 201000, 201020);
        if (_AktivitaetsCode != AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AendernNurImmerAnzeigen)
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
        }
    }

    private void SetTitel()
    {
        Titel = Resources.Resources.AOResource.TXT_Kontenplan_importieren;
    }

    private void SetBenutzerMandantKonfiguration()
    {
        try
        {
            // Every condition must hold: a payroll client exists, its AMAMLFibuVerknuepfung equals
            // VerknuepfungMitGalneLorFinanz, the first page has a non-empty ZielVerzeichnis, and
            // both configuration objects exist. If any one fails, nothing is stored.
            if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungMitGalneLorFinanz && !String.IsNullOrEmpty(MKontenImportGrunddatenViewModel.ZielVerzeichnis) && AALGlobal.GLBenutzerMandantKonfigurationen != null && AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen != null)
            {
                // FibuSchnittstelle kann ungleich Null sein, da Properties immer mit Null vorbelegt sind
                // es wird aber nur dann in der JSON-Datei gespeichert, wenn es ein Property innerhalb mit einem Eintrag ungleich Null gibt
                if (AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle == null)
                {
                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle = new AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle();
                }
                // Only the in-memory configuration object is changed here; this method does not
                // write it anywhere.
                AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Verzeichnis = MKontenImportGrunddatenViewModel.ZielVerzeichnis;
            }
        }
        catch (Exception m_Exception)
        {
            AALGlobalLog.Write(TraceLevel.Error, m_Exception.GetBaseException().ToString(), true, "");
        }
    }

    #endregion

    #region Cleanup

    public void AOCleanup()
    {
        // Setting the list to null drops this object's hold on the three page view models through
        // the collection.
        ListeWizardSeiten = null;

        // Removes the registrations for two message types on the shared weak-reference messenger,
        // then removes every registration of this recipient on its own Messenger.
        WeakReferenceMessenger.Default.Unregister<OnSetOpacityWILohnverarbeitungErstellungViewModelMessage>(this);
        WeakReferenceMessenger.Default.Unregister<OnZurueckWILohnverarbeitungErstellungViewModelMessage>(this);

        // Deactivate the view model.
        Messenger.UnregisterAll(this);

        OnDeactivated();
    }

    #endregion

}
