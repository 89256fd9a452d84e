/*
 * Drives the Mandant list screen. It loads every Mandant from the application database into a
 * grid, tracks the focused record in AktuellerMandant, and lets the user create, edit, delete,
 * open or annotate a record. It talks to views and other view models only through the messenger.
 * It sends messages to switch the main content, hand a record to the detail view, move grid focus
 * or refresh the grid. It listens for settings changes, saved memos and add or update notices.
 * OnLoaded must run first, and AOCleanup removes every registration when the screen is torn down.
 */
using System.Windows;
using System.Collections;
using System.Diagnostics;
using System.Collections.ObjectModel;

using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.ComponentModel;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;

using Microsoft.EntityFrameworkCore;

using GalneLor.Model;
using GalneLor.Center;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.AALKlassen;

using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using GalneLor.BelnoLor.View;

namespace GalneLor.BelnoLor.ViewModel;

/// <summary>
/// ObservableRecipient supplies the Messenger and the OnDeactivated hook used in AOCleanup, and
/// IAOCleanup is the contract that requires AOCleanup.
/// </summary>
public class UCMandantViewModel : ObservableRecipient, IAOCleanup
{
    /// <summary>
    /// The handlers are registered directly on the Messenger, so they are live from construction
    /// onward and stay live until AOCleanup runs.
    /// </summary>
    public UCMandantViewModel()
    {
        // A change of user settings re-reads the font and every caption, so a language switch
        // reaches this screen without reloading the list.
        this.Messenger.Register<UCMandantViewModel, OnChangedUCBenutzerEinstellungenViewModelMessage>(this, (r, m) => { this.OnChangedBenutzerEinstellung(); });
        // A saved memo may change whether a Mandant has internal notes, so the icons and the
        // grid's memo column are refreshed.
        this.Messenger.Register<UCMandantViewModel, OnSaveWIMandantMemoWindowMessage>(this, (r, m) => { this.OnSaveMandantMemo(m.MandantID); });
        this.Messenger.Register<UCMandantViewModel, SetOrAddInListUCMandantViewModelMessage>(this, (r, m) =>
        {
            // Update replaces the row in place and Add appends. Any other ListAction value is
            // ignored.
            if (m.ListAction == MessageEnumListAction.Update)
            {
                SetMandantInListe(m.Mandant);
            }
            else if (m.ListAction == MessageEnumListAction.Add)
            {
                AddMandantInListe(m.Mandant);
            }
        });

        // OnLoaded does the first data load, so the list stays empty until the view raises its
        // loaded event.
        this.LoadedCommand = new RelayCommand(OnLoaded);
        this.GridMouseDoubleClickCommand = new RelayCommand(ModuleExecute);
        this.GridCustomUnboundColumnDataCommand = new RelayCommand<GridColumnDataEventArgs>(CustomUnboundColumnData);
        this.AktualisierenCommand = new RelayCommand(Aktualisieren);
        // Each command is paired with its CanExecute method. NeuCanExecute always returns true, so
        // creating is never disabled.
        this.NeuCommand = new RelayCommand(NeuExecute, NeuCanExecute);
        this.AendernCommand = new RelayCommand(AendernExecute, AendernCanExecute);
        // The delete command is wired to LoechenCanExecute, which applies the same non-null test
        // as the edit command.
        this.LoeschenCommand = new RelayCommand(LoeschenExecute, LoechenCanExecute);
        // Each time WPF queries NotizWindowCanExecute, the memo button icons are also refreshed,
        // so that query has a database side effect.
        this.NotizWindowCommand = new RelayCommand(NotizWindowExecute, NotizWindowCanExecute);
    }

    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand GridMouseDoubleClickCommand { get; private set; }
    public RelayCommand<GridColumnDataEventArgs> GridCustomUnboundColumnDataCommand { get; private set; }

    public RelayCommand<IList> SelectionChangedCommand { get; private set; }
    public RelayCommand AktualisierenCommand { get; private set; }
    public RelayCommand NeuCommand { get; private set; }
    public RelayCommand AendernCommand { get; private set; }
    public RelayCommand LoeschenCommand { get; private set; }
    public RelayCommand NotizWindowCommand { get; private set; }

    /// <summary>
    /// Holds the record focused in the grid. Every action that works on one Mandant reads it.
    /// </summary>
    public AAPMOMandant AktuellerMandant
    {
        get => _aktuellerMandant;

        set
        {
            // If the value does not change, no notification fires and the commands are not
            // re-queried.
            if (_aktuellerMandant == value)
            {
                return;
            }

            _aktuellerMandant = value;
            OnPropertyChanged(AktuellerMandantPropertyName);

            // The buttons re-query their CanExecute here so they follow the selection. For
            // NotizWindowCommand, that also reloads the memo icons.
            this.LoeschenCommand.NotifyCanExecuteChanged();
            this.AendernCommand.NotifyCanExecuteChanged();
            this.NotizWindowCommand.NotifyCanExecuteChanged();
        }
    }

    public const string AktuellerMandantPropertyName = nameof(AktuellerMandant);
    /// <summary>
    /// Starts as a new empty instance rather than null, so the edit, delete and memo commands
    /// report true until another value is assigned.
    /// </summary>
    private AAPMOMandant _aktuellerMandant = new AAPMOMandant();

    /// <summary>
    /// AlleMandantenLesen replaces the whole collection through this setter. Bindings must
    /// therefore follow PropertyChanged, not just CollectionChanged.
    /// </summary>
    public ObservableCollection<AAPMOMandant> ListMandant
    {
        get => _listMandant;

        set
        {
            if (_listMandant == value)
            {
                return;
            }

            _listMandant = value;
            OnPropertyChanged(ListMandantPropertyName);
        }
    }

    public const string ListMandantPropertyName = nameof(ListMandant);
    private ObservableCollection<AAPMOMandant> _listMandant = new ObservableCollection<AAPMOMandant>();

    /// <summary>
    /// Filled once in OnLoaded from AALMandantenTyp.GetListMandatenTyp.
    /// </summary>
    public List<AALMandantenTyp> ListMandantenTyp
    {
        get => _listMandantenTyp;

        set
        {
            if (_listMandantenTyp == value)
            {
                return;
            }

            _listMandantenTyp = value;
            OnPropertyChanged(ListMandantenTypPropertyName);
        }
    }

    public const string ListMandantenTypPropertyName = nameof(ListMandantenTyp);
    private List<AALMandantenTyp> _listMandantenTyp = new List<AALMandantenTyp>();

    /// <summary>
    /// True when the user's permission allows display only. SetToolTipText reads it to choose
    /// display or edit wording.
    /// </summary>
    public bool NurAnzeigen
    {
        get => _nurAnzeigen;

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

    public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
    private bool _nurAnzeigen;

    /// <summary>
    /// Stays empty until SetToolTipText fills it with either the display or the edit caption.
    /// </summary>
    public string ButtonTextAendernAnzeigen
    {
        get => _ButtonTextAendernAnzeigen;

        set
        {
            if (_ButtonTextAendernAnzeigen == value)
            {
                return;
            }

            _ButtonTextAendernAnzeigen = value;
            OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
        }
    }

    public const string ButtonTextAendernAnzeigenPropertyName = nameof(ButtonTextAendernAnzeigen);
    string _ButtonTextAendernAnzeigen = "";

    /// <summary>
    /// The grid header captions below start from resource strings and are reassigned in
    /// OnChangedBenutzerEinstellung. A language change therefore updates each header through its
    /// setter.
    /// </summary>
    public string GridHeaderMandantID
    {
        get => _gridHeaderMandantID;

        set
        {
            if (this._gridHeaderMandantID == value)
            {
                return;
            }

            _gridHeaderMandantID = value;
            OnPropertyChanged(GridHeaderMandantIDPropertyName);
        }
    }

    public const string GridHeaderMandantIDPropertyName = nameof(GridHeaderMandantID);
    private string _gridHeaderMandantID = Resources.Resources.AOResource.TXT_Nummer;

    public string GridHeaderMandantTyp
    {
        get => _gridHeaderMandantTyp;

        set
        {
            if (this._gridHeaderMandantTyp == value)
            {
                return;
            }

            _gridHeaderMandantTyp = value;
            OnPropertyChanged(GridHeaderMandantTypPropertyName);
        }
    }

    public const string GridHeaderMandantTypPropertyName = nameof(GridHeaderMandantTyp);
    private string _gridHeaderMandantTyp = Resources.Resources.AOResource.TXT_Typ;

    public string GridHeaderFirmenname
    {
        get => _gridHeaderFirmenname;

        set
        {
            if (this._gridHeaderFirmenname == value)
            {
                return;
            }

            _gridHeaderFirmenname = value;
            OnPropertyChanged(GridHeaderFirmennamePropertyName);
        }
    }

    public const string GridHeaderFirmennamePropertyName = nameof(GridHeaderFirmenname);
    private string _gridHeaderFirmenname = Resources.Resources.AOResource.TXT_Firmenname;

    public string GridHeaderName
    {
        get => _gridHeaderName;

        set
        {
            if (this._gridHeaderName == value)
            {
                return;
            }

            _gridHeaderName = value;
            OnPropertyChanged(GridHeaderNamePropertyName);
        }
    }

    public const string GridHeaderNamePropertyName = nameof(GridHeaderName);
    private string _gridHeaderName = Resources.Resources.AOResource.TXT_Name;

    public string GridHeaderVorname
    {
        get => _gridHeaderVorname;

        set
        {
            if (this._gridHeaderVorname == value)
            {
                return;
            }

            _gridHeaderVorname = value;
            OnPropertyChanged(GridHeaderVornamePropertyVorname);
        }
    }

    public const string GridHeaderVornamePropertyVorname = nameof(GridHeaderVorname);
    private string _gridHeaderVorname = Resources.Resources.AOResource.TXT_Vorname;

    public string GridHeaderEMail
    {
        get => _gridHeaderEMail;

        set
        {
            if (this._gridHeaderEMail == value)
            {
                return;
            }

            _gridHeaderEMail = value;
            OnPropertyChanged(GridHeaderEMailPropertyName);
        }
    }

    public const string GridHeaderEMailPropertyName = nameof(GridHeaderEMail);
    private string _gridHeaderEMail = Resources.Resources.AOResource.TXT_EMail;

    public string GridHeaderStrasse
    {
        get => _gridHeaderStrasse;

        set
        {
            if (this._gridHeaderStrasse == value)
            {
                return;
            }

            _gridHeaderStrasse = value;
            OnPropertyChanged(GridHeaderStrassePropertyName);
        }
    }

    public const string GridHeaderStrassePropertyName = nameof(GridHeaderStrasse);
    private string _gridHeaderStrasse = Resources.Resources.AOResource.TXT_Strasse;

    public string GridHeaderPlz
    {
        get => _gridHeaderPlz;

        set
        {
            if (this._gridHeaderPlz == value)
            {
                return;
            }

            _gridHeaderPlz = value;
            OnPropertyChanged(GridHeaderPlzPropertyName);
        }
    }

    public const string GridHeaderPlzPropertyName = nameof(GridHeaderPlz);
    private string _gridHeaderPlz = Resources.Resources.AOResource.TXT_Plz;

    public string GridHeaderOrt
    {
        get => _gridHeaderOrt;

        set
        {
            if (this._gridHeaderOrt == value)
            {
                return;
            }

            _gridHeaderOrt = value;
            OnPropertyChanged(GridHeaderOrtPropertyName);
        }
    }

    public const string GridHeaderOrtPropertyName = nameof(GridHeaderOrt);
    private string _gridHeaderOrt = Resources.Resources.AOResource.TXT_Ort;

    public string GridHeaderSachbearbeiter
    {
        get => _gridHeaderSachbearbeiter;

        set
        {
            if (this._gridHeaderSachbearbeiter == value)
            {
                return;
            }

            _gridHeaderSachbearbeiter = value;
            OnPropertyChanged(GridHeaderSachbearbeiterPropertyName);
        }
    }

    public const string GridHeaderSachbearbeiterPropertyName = nameof(GridHeaderSachbearbeiter);
    private string _gridHeaderSachbearbeiter = Resources.Resources.AOResource.TXT_Sachbearbeiter;

    public string GridHeaderStatus
    {
        get => gridHeaderStatus;

        set
        {
            if (gridHeaderStatus == value)
            {
                return;
            }

            gridHeaderStatus = value;
            OnPropertyChanged(GridHeaderStatusPropertyName);
        }
    }

    public const string GridHeaderStatusPropertyName = nameof(GridHeaderStatus);
    /// <summary>
    /// Backs the status column header, which shows the TXT_Aktiv resource text.
    /// </summary>
    private string gridHeaderStatus = Resources.Resources.AOResource.TXT_Aktiv;

    public string GridHeaderHofkunde
    {
        get => _gridHeaderHofkunde;

        set
        {
            if (this._gridHeaderHofkunde == value)
            {
                return;
            }

            _gridHeaderHofkunde = value;
            OnPropertyChanged(GridHeaderHofkundePropertyName);
        }
    }

    public const string GridHeaderHofkundePropertyName = nameof(GridHeaderHofkunde);
    private string _gridHeaderHofkunde = Resources.Resources.AOResource.TXT_Hofkunde;

    /// <summary>
    /// The button and context menu captions below follow the same pattern: resource text at
    /// construction, re-read on a settings change.
    /// </summary>
    public string ButtonTextAktualisieren
    {
        get => _buttonTextAktualisieren;

        set
        {
            if (this._buttonTextAktualisieren == value)
            {
                return;
            }

            this._buttonTextAktualisieren = value;
            OnPropertyChanged(ButtonTextktualisierenPropertyName);
        }
    }

    public const string ButtonTextktualisierenPropertyName = nameof(ButtonTextAktualisieren);
    private string _buttonTextAktualisieren = Resources.Resources.AOResource.BUT_Refresh;

    public string ButtonTextNeu
    {
        get => this._buttonTextNeu;

        set
        {
            if (this._buttonTextNeu == value)
            {
                return;
            }

            this._buttonTextNeu = value;
            OnPropertyChanged(ButtonTextNeuPropertyName);
        }
    }

    public const string ButtonTextNeuPropertyName = nameof(ButtonTextNeu);
    private string _buttonTextNeu = Resources.Resources.AOResource.BUT_Erfassen;

    public string ButtonTextAendern
    {
        get => this._buttonTextAendern;

        set
        {
            if (this._buttonTextAendern == value)
            {
                return;
            }

            _buttonTextAendern = value;
            OnPropertyChanged(ButtonTextAendernPropertyName);
        }
    }

    public const string ButtonTextAendernPropertyName = nameof(ButtonTextAendern);
    private string _buttonTextAendern = Resources.Resources.AOResource.BUT_Aendern;

    public string ButtonTextLoeschen
    {
        get => this._buttonTextLoeschen;

        set
        {
            if (this._buttonTextLoeschen == value)
            {
                return;
            }

            _buttonTextLoeschen = value;
            OnPropertyChanged(ButtonTextLoeschenPropertyName);
        }
    }

    public const string ButtonTextLoeschenPropertyName = nameof(ButtonTextLoeschen);
    private string _buttonTextLoeschen = Resources.Resources.AOResource.BUT_Loeschen;

    public string ButtonTextMemo
    {
        get => this._buttonTextMemo;

        set
        {
            if (this._buttonTextMemo == value)
            {
                return;
            }

            this._buttonTextMemo = value;
            OnPropertyChanged(ButtonTextMemoPropertyName);
        }
    }

    public const string ButtonTextMemoPropertyName = nameof(ButtonTextMemo);
    private string _buttonTextMemo = Resources.Resources.AOResource.BUT_InterneBemerkungen;

    /// <summary>
    /// Empty until SetToolTipText runs. Its text depends on NurAnzeigen.
    /// </summary>
    public string ToolTipNotiz
    {
        get => this._toolTipNotiz;

        set
        {
            if (this._toolTipNotiz == value)
            {
                return;
            }

            _toolTipNotiz = value;
            OnPropertyChanged(ToolTipNotizPropertyName);
        }
    }

    public const string ToolTipNotizPropertyName = nameof(ToolTipNotiz);
    private string _toolTipNotiz = "";

    public string ContextMenuHeaderNeu
    {
        get => this._contextMenuHeaderNeu;

        set
        {
            if (this._contextMenuHeaderNeu == value)
            {
                return;
            }

            _contextMenuHeaderNeu = value;
            OnPropertyChanged(ContextMenuHeaderNeuPropertyName);
        }
    }

    public const string ContextMenuHeaderNeuPropertyName = nameof(ContextMenuHeaderNeu);
    private string _contextMenuHeaderNeu = Resources.Resources.AOResource.TXT_Mandanten_Neuerfassen;

    public string ContextMenuHeaderAendernAnzeigen
    {
        get => this._contextMenuHeaderAendernAnzeigen;

        set
        {
            if (this._contextMenuHeaderAendernAnzeigen == value)
            {
                return;
            }

            _contextMenuHeaderAendernAnzeigen = value;
            OnPropertyChanged(ContextMenuHeaderAendernAnzeigenPropertyName);
        }
    }

    public const string ContextMenuHeaderAendernAnzeigenPropertyName = nameof(ContextMenuHeaderAendernAnzeigen);
    /// <summary>
    /// Empty until SetToolTipText picks the display or edit wording.
    /// </summary>
    private string _contextMenuHeaderAendernAnzeigen = "";

    public string ContextMenuHeaderLoeschen
    {
        get => this._contextMenuHeaderLoeschen;

        set
        {
            if (this._contextMenuHeaderLoeschen == value)
            {
                return;
            }

            _contextMenuHeaderLoeschen = value;
            OnPropertyChanged(ContextMenuHeaderLoeschenPropertyName);
        }
    }

    public const string ContextMenuHeaderLoeschenPropertyName = nameof(ContextMenuHeaderLoeschen);
    private string _contextMenuHeaderLoeschen = Resources.Resources.AOResource.TXT_Mandanten_Loeschen;

    public string ContextMenuHeaderMemo
    {
        get => this._contextMenuHeaderMemo;

        set
        {
            if (this._contextMenuHeaderMemo == value)
            {
                return;
            }

            _contextMenuHeaderMemo = value;
            OnPropertyChanged(ContextMenuHeaderMemoPropertyName);
        }
    }

    public const string ContextMenuHeaderMemoPropertyName = nameof(ContextMenuHeaderMemo);
    /// <summary>
    /// Empty until SetToolTipText picks the display or edit wording.
    /// </summary>
    private string _contextMenuHeaderMemo = "";

    /// <summary>
    /// Copied from the user configuration in OnLoaded and again after each settings change.
    /// </summary>
    public string FontFamily
    {
        get => this._fontFamily;

        set
        {
            if (this._fontFamily == value)
            {
                return;
            }

            _fontFamily = value;
            OnPropertyChanged(FontFamilyPropertyName);
        }
    }

    public const string FontFamilyPropertyName = nameof(FontFamily);
    private string _fontFamily = "";

    /// <summary>
    /// Icon for the memo button. It stays null until NotizWindowCanExecute or
    /// SetImageInterneBemerkungen first assigns one of the two images below.
    /// </summary>
    public System.Windows.Media.ImageSource ImageInterneBemerkungen
    {
        get => _imageInterneBemerkungen;

        set
        {
            if (_imageInterneBemerkungen == value)
            {
                return;
            }

            _imageInterneBemerkungen = value;
            OnPropertyChanged(ImageInterneBemerkungenPropertyName);
        }
    }

    public const string ImageInterneBemerkungenPropertyName = nameof(ImageInterneBemerkungen);
    private System.Windows.Media.ImageSource _imageInterneBemerkungen;
    /// <summary>
    /// The first image means a memo exists for the Mandant, the second means none does. Both are
    /// loaded once per view model from the resource assembly.
    /// </summary>
    private System.Windows.Media.ImageSource cImageInterneBemerkungenVorhanden = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/GalneLor.Resources;component/Images/Paperclip.png"));
    private System.Windows.Media.ImageSource cImageInterneBemerkungenNichtVorhanden = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/GalneLor.Resources;component/Images/Align-justify.png"));

    /// <summary>
    /// Black variants of the memo icons. The grid's unbound memo column also uses the black
    /// "exists" image.
    /// </summary>
    public System.Windows.Media.ImageSource ImageInterneBemerkungenBlack
    {
        get => _imageInterneBemerkungenBlack;

        set
        {
            if (_imageInterneBemerkungenBlack == value)
            {
                return;
            }

            _imageInterneBemerkungenBlack = value;
            OnPropertyChanged(ImageInterneBemerkungenBlackPropertyName);
        }
    }

    public const string ImageInterneBemerkungenBlackPropertyName = nameof(ImageInterneBemerkungenBlack);
    private System.Windows.Media.ImageSource _imageInterneBemerkungenBlack;
    private System.Windows.Media.ImageSource cImageInterneBemerkungenVorhandenBlack = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/GalneLor.Resources;component/Images/Paperclip_Black.png"));
    private System.Windows.Media.ImageSource cImageInterneBemerkungenNichtVorhandenBlack = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/GalneLor.Resources;component/Images/Align-justify_Black.png"));

    /// <summary>
    /// Order matters. The list load also focuses the first row, and SetToolTipText must follow
    /// SetNurAnzeigen because it reads NurAnzeigen.
    /// </summary>
    private void OnLoaded()
    {
        this.FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        this.ListMandantenTyp = AALMandantenTyp.GetListMandatenTyp();
        AlleMandantenLesen();

        SetNurAnzeigen();
        SetToolTipText();
    }

    /// <summary>
    /// Reloads from the database, then sends focus back to the element named tableViewMandant. The
    /// returned message object is not used.
    /// </summary>
    private void Aktualisieren()
    {
        AlleMandantenLesen();

        SetFocusEelementUCMandantViewModelMessage message = this.Messenger.Send<SetFocusEelementUCMandantViewModelMessage>(new SetFocusEelementUCMandantViewModelMessage("tableViewMandant"));
    }

    /// <summary>
    /// Switches the main content to the detail view first, then hands it a blank AAPMOMandant.
    /// ListMandant is not touched here; a new row appears only when the Add handler registered in
    /// the constructor receives it.
    /// </summary>
    private void NeuExecute()
    {
        AALGlobal.SetMouseCursorToWait();

        // Messenger Send runs the handlers synchronously, so the detail view has been loaded
        // before the record message below is sent.
        LoadLockContentUCMainMandantViewModelMessage message = this.Messenger.Send<LoadLockContentUCMainMandantViewModelMessage>(new LoadLockContentUCMainMandantViewModelMessage("showMandantDetail"));

        AAPMOMandant mandant = new AAPMOMandant();
        SetDatenMandantDetailUCMandantDetailViewModelMessage message2 = this.Messenger.Send<SetDatenMandantDetailUCMandantDetailViewModelMessage>(new SetDatenMandantDetailUCMandantDetailViewModelMessage(mandant));

        AALGlobal.SetMouseCursorToNull();

        mandant = null;
    }

    public bool NeuCanExecute()
    {
        return true;
    }

    /// <summary>
    /// Runs on a grid double-click. With a focused record, it opens that Mandant in the main
    /// content area.
    /// </summary>
    private void ModuleExecute()
    {
        if (this.AktuellerMandant != null)
        {
            AALGlobal.SetMouseCursorToWait();

            // The global start module is set before the message is sent, so it is already in place
            // when the synchronously run handler executes.
            AALGlobal.GLStartModule = AALGlobal.AALStartModule.Wirtschaftsjahr;

            MandantLoadLockContentUCMainMandantViewModelMessage message = this.Messenger.Send<MandantLoadLockContentUCMainMandantViewModelMessage>(new MandantLoadLockContentUCMainMandantViewModelMessage(this.AktuellerMandant));

            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// Uses the same two messages as NeuExecute, but passes the focused AktuellerMandant instance
    /// instead of a blank one.
    /// </summary>
    private void AendernExecute()
    {
        if (this.AktuellerMandant != null)
        {
            AALGlobal.SetMouseCursorToWait();

            LoadLockContentUCMainMandantViewModelMessage message = this.Messenger.Send<LoadLockContentUCMainMandantViewModelMessage>(new LoadLockContentUCMainMandantViewModelMessage("showMandantDetail"));
            SetDatenMandantDetailUCMandantDetailViewModelMessage message2 = this.Messenger.Send<SetDatenMandantDetailUCMandantDetailViewModelMessage>(new SetDatenMandantDetailUCMandantDetailViewModelMessage(this.AktuellerMandant));

            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// Edit is only available while a record is focused.
    /// </summary>
    public bool AendernCanExecute()
    {
        return this.AktuellerMandant != null;
    }

    /// <summary>
    /// DevExpress asks for unbound column values row by row. Only get requests for the column whose
    /// FieldName is ImageInterneBemerkungen are answered; everything else is left untouched.
    /// </summary>
    private void CustomUnboundColumnData(GridColumnDataEventArgs? e)
    {
        if (e != null)
        {
            try
            {
                if (e.IsGetData && e.Column.FieldName == ImageInterneBemerkungenPropertyName)
                {
                    // Cleared first, so rows without a memo, and rows whose lookup throws, show no
                    // icon.
                    e.Value = null;

                    // Opens a separate database context for every row the grid asks about.
                    using (AOApplikationContextCore context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        AOApplikationContextCore.CheckDbConnectionOpen(context);

                        // ListSourceRowIndex is the row's index in the data source, which is
                        // ListMandant, so the lookup matches that row's Mandant ID.
                        bool exist = AAPDBMandantMemo.Exist(context, this.ListMandant[e.ListSourceRowIndex].AAPMAMandantID);
                        if (exist)
                        {
                            e.Value = cImageInterneBemerkungenVorhandenBlack;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception, and the grid keeps the null value
                // set above.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }
    }

    /// <summary>
    /// Delete is only available while a record is focused.
    /// </summary>
    public bool LoechenCanExecute()
    {
        return this.AktuellerMandant != null;
    }

    /// <summary>
    /// Deletion needs two separate Yes answers. Both dialogs default to No, so pressing Enter
    /// cancels.
    /// </summary>
    private void LoeschenExecute()
    {
        // Nachfrage ob Mandant wirklich geloescht werden soll
        if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Mandant_Loeschen_Text, Resources.Resources.AOResource.MSG_Box_Mandant_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
        {
            // Nachfrage ob wirklich geloescht werden soll
            if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Mandant_LoeschenBestaetigung_Text, Resources.Resources.AOResource.MSG_Box_Mandant_LoeschenBestaetigung_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                // Steps run in order: version-side data, the Mandant row plus SaveChanges, the
                // last-used ID, the per-Mandant config file, and finally the grid row. An
                // exception stops the remaining steps, leaves earlier ones done and keeps the row
                // in the list.
                try
                {
                    AALVersion.DeleteDBMandant(this.AktuellerMandant);

                    // Mandant aus der Datenbank löschen
                    using (AOApplikationContextCore context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        AOApplikationContextCore.CheckDbConnectionOpen(context);
                        AAPDBMandant.Loeschen(context, this.AktuellerMandant);

                        context.SaveChanges();
                    }

                    // Resets the stored last Mandant to 0 so it no longer points at the deleted
                    // record.
                    if (this.AktuellerMandant.AAPMAMandantID == AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenID)
                    {
                        AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenID = 0;
                    }

                    // Benutzerkonfiguration vom Datenbank Mandanten löschen
                    string Datei = "M" + this.AktuellerMandant.AAPMAMandantID.ToString("D9") + ".xml";
                    // For ID 42, "D9" yields M000000042.xml, which is joined to the user
                    // configuration folder with a backslash.
                    string MandantenKonfigurationsPfad = AALGlobal.GLBenutzerKonfigPfade + @"\" + Datei;
                    // The file is deleted only if it exists, so a Mandant without its own
                    // configuration file does not cause an error here.
                    if (AALGlobal.FileExist(MandantenKonfigurationsPfad))
                    {
                        AALGlobal.DateiLoeschen(MandantenKonfigurationsPfad);
                    }

                    // Removing the row raises CollectionChanged so the grid drops it.
                    // AktuellerMandant itself is not reassigned here.
                    ListMandant.Remove(this.AktuellerMandant);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                }
            }
        }

        // Runs whether the user confirmed, cancelled or hit an error, so keyboard focus always
        // returns to the table.
        SetFocusEelementUCMandantViewModelMessage message = this.Messenger.Send<SetFocusEelementUCMandantViewModelMessage>(new SetFocusEelementUCMandantViewModelMessage("tableViewMandant"));
    }

    /// <summary>
    /// Applies the same non-null test as AendernCanExecute.
    /// </summary>
    public bool NotizCanExecute()
    {
        return this.AktuellerMandant != null;
    }

    /// <summary>
    /// Focus is sent to the table first, then the memo window for the focused Mandant is opened or
    /// brought forward.
    /// </summary>
    private void NotizWindowExecute()
    {
        SetFocusEelementUCMandantViewModelMessage message = this.Messenger.Send<SetFocusEelementUCMandantViewModelMessage>(new SetFocusEelementUCMandantViewModelMessage("tableViewMandant"));

        if (this.AktuellerMandant != null)
        {
            AALGlobal.SetMouseCursorToWait();

            // At most one memo window per Mandant. If one is already registered,
            // FensterSuchenUndAktivieren activates it and no new window is created.
            if (AALWindow.FensterSuchenUndAktivieren(AktuellerMandant.AAPMAMandantID, AALWindow.WindowTyp.MandantInterneBemerkung) == false)
            {
                WIMandantMemoWindow window = new WIMandantMemoWindow(this.AktuellerMandant.AAPMAMandantID);
                // The window title is the Mandant's address text built by
                // AAPDBMandant.AdresseToString.
                window.Title = AAPDBMandant.AdresseToString(this.AktuellerMandant, false, false);
                // Show is non-modal, so this method returns while the window stays open.
                window.Show();

                // The window is registered after it is shown, so the next call for the same ID
                // finds it instead of opening a second one.
                AALWindow.FensterInListeEintragen(this.AktuellerMandant.AAPMAMandantID, AALWindow.WindowTyp.MandantInterneBemerkung, window);
            }

            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// Besides answering whether the memo command can run, this sets the memo icons. With no
    /// focused record, both show the "no memo" image.
    /// </summary>
    public bool NotizWindowCanExecute()
    {
        if (this.AktuellerMandant != null)
        {
            SetImageInterneBemerkungen(this.AktuellerMandant.AAPMAMandantID);
        }
        else
        {
            ImageInterneBemerkungen = cImageInterneBemerkungenNichtVorhanden;
            ImageInterneBemerkungenBlack = cImageInterneBemerkungenNichtVorhandenBlack;
        }

        return this.AktuellerMandant != null;
    }

    /// <summary>
    /// Starts from editable and switches to display-only only when the permission lookup returns
    /// Anzeigen. Any other code leaves editing allowed.
    /// </summary>
    private void SetNurAnzeigen()
    {
        this.NurAnzeigen = false;

        // Reads the logged-in user's security group ID through .Value, which throws if that
        // nullable ID has no value. The three numeric arguments are fixed identifiers passed as
        // they stand.
        AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode benutzerBerechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 10, 101000, 101010);
        if (benutzerBerechtigung == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
        {
            this.NurAnzeigen = true;
        }
    }

    /// <summary>
    /// Sets the four captions whose wording depends on NurAnzeigen: display wording when read-only,
    /// edit wording otherwise.
    /// </summary>
    private void SetToolTipText()
    {
        if (this.NurAnzeigen)
        {
            ButtonTextAendernAnzeigen = Resources.Resources.AOResource.BUT_Anzeigen;
            ToolTipNotiz = Resources.Resources.AOResource.TXT_Mandanten_Interne_Bemerkung_Anzeigen;
            ContextMenuHeaderAendernAnzeigen = Resources.Resources.AOResource.TXT_Mandanten_Anzeigen;
            ContextMenuHeaderMemo = Resources.Resources.AOResource.TXT_Mandanten_Interne_Bemerkung_Anzeigen;
        }
        else
        {
            ButtonTextAendernAnzeigen = Resources.Resources.AOResource.BUT_Aendern;
            ToolTipNotiz = Resources.Resources.AOResource.TXT_Interne_Bemerkung_Aendern;
            ContextMenuHeaderAendernAnzeigen = Resources.Resources.AOResource.TXT_Mandanten_Aendern;
            ContextMenuHeaderMemo = Resources.Resources.AOResource.TXT_Interne_Bemerkung_Aendern;
        }
    }

    /// <summary>
    /// Shows a wait cursor while the list is rebuilt from the database. Errors are logged rather
    /// than rethrown.
    /// </summary>
    private void AlleMandantenLesen()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            //Datenbank-Objekt öffnen
            using (AOApplikationContextCore context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                //Prüfung ob die Datenbankverbindung offen ist
                AOApplikationContextCore.CheckDbConnectionOpen(context);

                //Liste aller vorhandenen Mandanten erstellen
                this.ListMandant.Clear();
                // Assigns a new collection instance, so the setter raises PropertyChanged. The
                // cleared old instance is dropped.
                this.ListMandant = AAPDBMandant.SelectAll(context);
            }
        }
        catch (Exception ex)
        {
            // If the failure happens after Clear, the grid is left empty. If it happens before,
            // the previous rows remain.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            // Runs in finally, so the focus attempt and cursor reset happen even after a failed
            // load.
            SetSelektierungAufErsteZeile();

            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// Focuses row 0 only when rows exist. For an empty list, no message is sent.
    /// </summary>
    private void SetSelektierungAufErsteZeile()
    {
        if (this.ListMandant.Count > 0)
        {
            SetFocusedOnGridRowUCMandantViewModelMessage message = this.Messenger.Send<SetFocusedOnGridRowUCMandantViewModelMessage>(new SetFocusedOnGridRowUCMandantViewModelMessage(0));
        }
    }

    /// <summary>
    /// Only records with an ID above 0 are handled. The row found is the one holding
    /// AktuellerMandant, not pMandant, and pMandant takes its place.
    /// </summary>
    public void SetMandantInListe(AAPMOMandant pMandant)
    {
        if (pMandant.AAPMAMandantID > 0)
        {
            // IndexOf returns -1 when AktuellerMandant is not in the list, and then nothing is
            // replaced.
            int index = this.ListMandant.IndexOf(this.AktuellerMandant);
            if (index >= 0)
            {
                this.ListMandant.RemoveAt(index);
                // Removing and inserting at the same index keeps the position. For a focused row
                // at index 3, the new record lands at 3 and focus is moved back to 3.
                this.ListMandant.Insert(index, pMandant);

                SetFocusedRowUCMandantViewModelMessage message = this.Messenger.Send<SetFocusedRowUCMandantViewModelMessage>(new SetFocusedRowUCMandantViewModelMessage(index));
            }
        }
    }

    /// <summary>
    /// The memo icons are refreshed only when the saved memo belongs to the focused record. The
    /// grid refresh always runs so the unbound memo column is requested again.
    /// </summary>
    private void OnSaveMandantMemo(int pMandantID)
    {
        if (this.AktuellerMandant != null && this.AktuellerMandant.AAPMAMandantID == pMandantID)
        {
            SetImageInterneBemerkungen(pMandantID);
        }

        RefreshGridUCMandantViewModelMessage message = this.Messenger.Send<RefreshGridUCMandantViewModelMessage>(new RefreshGridUCMandantViewModelMessage());
    }

    /// <summary>
    /// For an ID of zero or less, no query runs and both icons keep whatever they showed before.
    /// </summary>
    private void SetImageInterneBemerkungen(int pMandantID)
    {
        if (pMandantID > 0)
        {
            using (AOApplikationContextCore context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(context);

                // Both the coloured and the black icon are switched together so the two stay
                // consistent.
                bool exist = AAPDBMandantMemo.Exist(context, pMandantID);
                if (exist)
                {
                    ImageInterneBemerkungen = cImageInterneBemerkungenVorhanden;
                    ImageInterneBemerkungenBlack = cImageInterneBemerkungenVorhandenBlack;
                }
                else
                {
                    ImageInterneBemerkungen = cImageInterneBemerkungenNichtVorhanden;
                    ImageInterneBemerkungenBlack = cImageInterneBemerkungenNichtVorhandenBlack;
                }
            }
        }
    }

    /// <summary>
    /// Appends the record, then focuses it.
    /// </summary>
    public void AddMandantInListe(AAPMOMandant pMandant)
    {
        this.ListMandant.Add(pMandant);
        // IndexOf returns the first match. That is the new last row unless an equal item already
        // sits earlier in the list.
        var newIndex = this.ListMandant.IndexOf(pMandant);

        SetFocusedRowUCMandantViewModelMessage message = this.Messenger.Send<SetFocusedRowUCMandantViewModelMessage>(new SetFocusedRowUCMandantViewModelMessage(newIndex));
    }

    /// <summary>
    /// Re-reads the font and every caption from resources. NurAnzeigen is not recalculated, so
    /// SetToolTipText reuses the permission found in OnLoaded.
    /// </summary>
    private void OnChangedBenutzerEinstellung()
    {
        this.FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        this.GridHeaderMandantID = Resources.Resources.AOResource.TXT_Nummer;
        this.GridHeaderMandantTyp = Resources.Resources.AOResource.TXT_Typ;
        this.GridHeaderFirmenname = Resources.Resources.AOResource.TXT_Firmenname;
        this.GridHeaderName = Resources.Resources.AOResource.TXT_Name;
        this.GridHeaderVorname = Resources.Resources.AOResource.TXT_Vorname;
        this.GridHeaderEMail = Resources.Resources.AOResource.TXT_EMail;
        this.GridHeaderStrasse = Resources.Resources.AOResource.TXT_Strasse;
        this.GridHeaderPlz = Resources.Resources.AOResource.TXT_Plz;
        this.GridHeaderOrt = Resources.Resources.AOResource.TXT_Ort;
        this.GridHeaderSachbearbeiter = Resources.Resources.AOResource.TXT_Sachbearbeiter;
        this.GridHeaderStatus = Resources.Resources.AOResource.TXT_Aktiv;
        this.GridHeaderHofkunde = Resources.Resources.AOResource.TXT_Hofkunde;
        // Mode-dependent captions are set through SetToolTipText instead of being assigned
        // directly.
        SetToolTipText();

        this.ButtonTextAktualisieren = Resources.Resources.AOResource.BUT_Refresh;
        this.ButtonTextNeu = Resources.Resources.AOResource.BUT_Erfassen;
        this.ButtonTextLoeschen = Resources.Resources.AOResource.BUT_Loeschen;
        this.ButtonTextMemo = Resources.Resources.AOResource.BUT_InterneBemerkungen;

        this.ContextMenuHeaderNeu = Resources.Resources.AOResource.TXT_Mandanten_Neuerfassen;
        this.ContextMenuHeaderLoeschen = Resources.Resources.AOResource.TXT_Mandanten_Loeschen;
    }

    /// <summary>
    /// Drops the three registrations made in the constructor, then any other registration for this
    /// instance, so no handler keeps running after teardown.
    /// </summary>
    public void AOCleanup()
    {
        this.Messenger.Unregister<OnChangedUCBenutzerEinstellungenViewModelMessage>(this);
        this.Messenger.Unregister<OnSaveWIMandantMemoWindowMessage>(this);
        this.Messenger.Unregister<SetOrAddInListUCMandantViewModelMessage>(this);

        this.Messenger.UnregisterAll(this);
        // Invokes ObservableRecipient's deactivation hook after the messenger registrations are
        // gone.
        OnDeactivated();
    }
}
