/*
 * Runs a four-page wizard that collects input for QST corrections and stores them as
 * AMAMOLOQSTKorrektur records, each with optional AMAMOLOQSTKorrekturDetail rows. OnLoaded calls
 * InitData, which creates the four page view models, points each one's ParentViewModel back at
 * this instance and adds them in order to ListeWizardSeiten. OnLoaded then uses
 * StartStrucQSTKorrektur.AufrufArt to choose the ELM or normal layout; only the ELM path scans the
 * transmitted person data for reversal and await-correction items. WeiterExecute checks the
 * current page before the wizard moves on, and on the values page it starts generation and
 * switches to the results page itself. BeendenExecute writes every generated correction through
 * one database context and then broadcasts a change message. AOCleanup resets the pages and
 * releases them.
 */
namespace GalneLor.Lohn;

// ---------------------------------------------------------------------------------
// Imports der verwendeten Bibliotheken
// ---------------------------------------------------------------------------------

// Standard Imports
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel;
using System.Windows;

// Community-MVVM Toolkit Import
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

// Imports GalneLor
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Utilities.AOMessage;
using GalneLor.Utilities;
using GalneLor.Resources.Resources;
using GalneLor.Lohn.Version_4;

// Imports DevExpress
using DevExpress.Xpf.WindowsUI;



/// <summary>
/// ViewModel des Windows WINQSTKorrekturErstellen
/// </summary>
public class WIQuellensteuerKorrekturErstellenViewModel : ObservableRecipient, IAOCleanup
{

    /// <summary>
    /// Set to false by InitData and to true in the finally block of QSTKorrekturenFertigstellen. It
    /// therefore becomes true after every finish attempt, including one that saved nothing or
    /// failed with an exception.
    /// </summary>
    public bool MQSTKorrekturWizardFertiggestellt;

    public bool MDataChanged { get; set; }

    #region Viewbound-Properties

    /// <summary>
    /// Die View ViewModel bezogene Property StartOwnerWindowProperty
    /// </summary>
    public const string StartOwnerWindowPropertyName = "StartOwnerWindow";

    /// <summary>
    /// Starts as a new Window instance rather than null, so StartOwnerWindow is never null unless a
    /// caller assigns null.
    /// </summary>
    private Window _startOwnerWindow = new();

    /// <summary>
    /// Die View ViewModel bezogene Property StartOwnerWindow
    /// </summary>
    public Window StartOwnerWindow
    {
        get
        {
            return _startOwnerWindow;
        }

        set
        {
            // Each property setter in this class returns early when the new value equals the
            // stored one, so no PropertyChanged event is raised. For reference types such as
            // Window, collections and object, this compares references, so a different but
            // identical instance still raises the event.
            if (_startOwnerWindow == value)
            {
                return;
            }

            _startOwnerWindow = value;

            // The event is raised with the matching constant, so a binding updates only while the
            // constant's text equals the property's real name.
            OnPropertyChanged(StartOwnerWindowPropertyName);
        }
    }

    /// <summary>
    /// Der StartStruc welcher beim Aufruf dieser Klasse und der View mit übergeben wird.
    /// </summary>
    public AOLOStrukturen.AALStructQSTKorrekturWizard StartStrucQSTKorrektur { get; set; }



     /// <summary>
     /// Die View ViewModel bezogene Property NurAnzeigenPropertyName
     /// </summary>
     public const string NurAnzeigenPropertyName = "NurAnzeigen";

    /// <summary>
    /// Written only by SetNurAnzeigen during OnLoaded; until then it holds its default of false.
    /// </summary>
    private bool _nurAnzeigen;

    /// <summary>
    /// Die View ViewModel bezogene Property NurAnzeigenProperty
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


    /// <summary>
    /// Die View ViewModel bezogene Property NurAnzeigenInversPropertyName
    /// </summary>
    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

    /// <summary>
    /// SetNurAnzeigen always sets this to the opposite of NurAnzeigen, but the setter itself does
    /// not enforce that, so assigning one from elsewhere leaves the pair out of step.
    /// </summary>
    private bool _nurAnzeigenInvers;

    /// <summary>
    /// Die View ViewModel bezogene Property NurAnzeigenInvers
    /// </summary>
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



    /// <summary>
    /// Die View ViewModel bezogene Property TitelPropertyName
    /// </summary>
    public const string TitelPropertyName = "Titel";

    /// <summary>
    /// Filled once by SetTitel from the resource text when the view loads.
    /// </summary>
    private string _titel = string.Empty;

    /// <summary>
    /// Die View ViewModel bezogene Property TitelProperty
    /// </summary>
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

    

    /// <summary>
    /// Die View ViewModel bezogene Property TextPropertyName
    /// </summary>
    public const string TextPropertyName = "Text";

    private string _text = string.Empty;

    /// <summary>
    /// Die View ViewModel bezogene Property TextProperty
    /// </summary>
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



    /// <summary>
    /// Die View ViewModel bezogene Property FontFamilyPropertyName
    /// </summary>
    public const string FontFamilyPropertyName = "FontFamily";

    /// <summary>
    /// Read from the global user configuration when the instance is built, and read again in
    /// OnLoaded so that a change made in between is picked up.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

    /// <summary>
    /// Die View ViewModel bezogene Property FontFamilyProperty
    /// </summary>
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



    /// <summary>
    /// Die View ViewModel bezogene Property ZoomValuePropertyName
    /// </summary>
    public const string ZoomValuePropertyName = "ZoomValue";

    /// <summary>
    /// A factor of 1 means no scaling; OnLoaded replaces it with the global current zoom value.
    /// </summary>
    private double _zoomValue = 1;

    /// <summary>
    /// Die View ViewModel bezogene Property ZoomValueProperty
    /// </summary>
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

    

    /// <summary>
    /// Die View ViewModel bezogene Property OpacityPropertyName
    /// </summary>
    public const string OpacityPropertyName = "Opacity";

    private double _opacity = 1;

    /// <summary>
    /// Die View ViewModel bezogene Property OpacityProperty
    /// </summary>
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

    

    /// <summary>
    /// Die View ViewModel bezogene Property DialogResultPropertyName
    /// </summary>
    public const string DialogResultPropertyName = "DialogResult";

    /// <summary>
    /// Stays false on abort and on any failed save; QSTKorrekturenFertigstellen sets it to true
    /// only after all generated corrections have been written.
    /// </summary>
    private bool _dialogResult;

    /// <summary>
    /// Die View ViewModel bezogene Property DialogResultProperty
    /// </summary>
    public bool DialogResult
    {
        get
        {
            return _dialogResult;
        }

        set
        {
            if (_dialogResult == value)
            {
                return;
            }

            _dialogResult = value;

            OnPropertyChanged(DialogResultPropertyName);
        }
    }



    /// <summary>
    /// Die View ViewModel bezogene Property ListeWizardSeitenProperty
    /// </summary>
    public const string ListeWizardSeitenPropertyName = "ListeWizardSeiten";

    /// <summary>
    /// Holds the four page view models in the order InitData adds them: Grunddaten01, Grunddaten02,
    /// Werte, GenerierteKorrekturen. InitData replaces the whole collection and AOCleanup sets it
    /// to null, so any binding sees a new instance each time.
    /// </summary>
    private ObservableCollection<object> _listeWizardSeiten = new ObservableCollection<object>();

    /// <summary>
    /// Die View ViewModel bezogene Property ListeWizardSeiten
    /// </summary>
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
    /// Die View ViewModel bezogene Property SelectedItem
    /// </summary>
    public const string SelectedItemPropertyName = "SelectedItem";

    /// <summary>
    /// The current wizard page. WeiterExecute compares it by reference with the four page view
    /// model properties to decide which checks to run, and on the values page it assigns the
    /// results page here directly.
    /// </summary>
    private object _selectedItem;

    /// <summary>
    /// Die View ViewModel bezogene Property SelectedItem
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
        }
    }



    /// <summary>
    /// Die View ViewModel bezogene Property SelectedIndexPropertyName
    /// </summary>
    public const string SelectedIndexPropertyName = "SelectedIndex";

    /// <summary>
    /// A value of -1 means no page is selected before the view sets an index.
    /// </summary>
    private int _selectedIndex = -1;

    /// <summary>
    /// Die View ViewModel bezogene Property SelectedIndex
    /// </summary>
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

    /// <summary>
    /// Die View ViewModel bezogene Property IsEnbaledKorrekturNormalPropertyName
    /// </summary>
    public const string IsEnbaledKorrekturNormalPropertyName = "IsEnbaledKorrekturNormal";

    /// <summary>
    /// Defaults to true. OnLoaded sets it to true for both normal call types and to false for the
    /// ELM call type; any other call type leaves the current value unchanged.
    /// </summary>
    private bool _isEnbaledKorrekturNormal = true;

    /// <summary>
    /// Die View ViewModel bezogene Property IsEnbaledKorrekturNormal
    /// </summary>
    public bool IsEnbaledKorrekturNormal
    {
        get
        {
            return _isEnbaledKorrekturNormal;
        }

        set
        {
            if (_isEnbaledKorrekturNormal == value)
            {
                return;
            }

            _isEnbaledKorrekturNormal = value;

            OnPropertyChanged(IsEnbaledKorrekturNormalPropertyName);
        }
    }



    /// <summary>
    /// Die View ViewModel bezogene Property ListQSTKorrekturenMitStorno
    /// </summary>
    public const string ListQSTKorrekturenMitStornoPropertyName = "ListQSTKorrekturenMitStorno";

    /// <summary>
    /// Filled by GetDataFromXML with ReversalResultType items, but only when the transmitter
    /// record's correction type is KorrekturMitStorno.
    /// </summary>
    private List<ReversalResultType> _listQSTKorrekturenMitStorno = new List<ReversalResultType>();

    /// <summary>
    /// Die View ViewModel bezogene Property ListQSTKorrekturenMitStorno
    /// </summary>
    public List<ReversalResultType> ListQSTKorrekturenMitStorno
    {
        get
        {
            return _listQSTKorrekturenMitStorno;
        }

        set
        {
            if (_listQSTKorrekturenMitStorno == value)
            {
                return;
            }

            _listQSTKorrekturenMitStorno = value;

            OnPropertyChanged(ListQSTKorrekturenMitStornoPropertyName);
        }
    }



    /// <summary>
    /// Die View ViewModel bezogene Property ListQSTKorrekturenMitTarifmitteilung
    /// </summary>
    public const string ListQSTKorrekturenMitTarifmitteilungPropertyName = "ListQSTKorrekturenMitTarifmitteilung";

    /// <summary>
    /// Filled by GetDataFromXML with AwaitCorrectionFromCompanyType items, but only when the
    /// transmitter record's correction type is KorrekturMitTarifmitteilung.
    /// </summary>
    private List<AwaitCorrectionFromCompanyType> _listQSTKorrekturenMitTarifmitteilung = new List<AwaitCorrectionFromCompanyType>();

    /// <summary>
    /// Die View ViewModel bezogene Property ListQSTKorrekturenMitTarifmitteilung
    /// </summary>
    public List<AwaitCorrectionFromCompanyType> ListQSTKorrekturenMitTarifmitteilung
    {
        get
        {
            return _listQSTKorrekturenMitTarifmitteilung;
        }

        set
        {
            if (_listQSTKorrekturenMitTarifmitteilung == value)
            {
                return;
            }

            _listQSTKorrekturenMitTarifmitteilung = value;

            OnPropertyChanged(ListQSTKorrekturenMitTarifmitteilungPropertyName);
        }
    }



    /// <summary>
    /// Die View ViewModel bezogene Property VisibilityELMKorrekturPropertyName
    /// </summary>
    public const string VisibilityELMKorrekturPropertyName = "VisibilityELMKorrektur";

    /// <summary>
    /// Collapsed by default. OnLoaded collapses both layout sections again and then shows exactly
    /// one of them, or neither when the call type matches none of its three branches.
    /// </summary>
    private Visibility _visibilityELMKorrektur = Visibility.Collapsed;

    /// <summary>
    /// Die View ViewModel bezogene Property VisibilityELMKorrektur
    /// </summary>
    public Visibility VisibilityELMKorrektur
    {
        get
        {
            return _visibilityELMKorrektur;
        }

        set
        {
            if (_visibilityELMKorrektur == value)
            {
                return;
            }

            _visibilityELMKorrektur = value;

            OnPropertyChanged(VisibilityELMKorrekturPropertyName);
        }
    }



    /// <summary>
    /// Die View ViewModel bezogene Property VisibilityNormaleKorrekturPropertyName
    /// </summary>
    public const string VisibilityNormaleKorrekturPropertyName = "VisibilityNormaleKorrektur";

    private Visibility _visibilityNormaleKorrektur = Visibility.Collapsed;

    /// <summary>
    /// Die View ViewModel bezogene Property VisibilityNormaleKorrektur
    /// </summary>
    public Visibility VisibilityNormaleKorrektur
    {
        get
        {
            return _visibilityNormaleKorrektur;
        }

        set
        {
            if (_visibilityNormaleKorrektur == value)
            {
                return;
            }

            _visibilityNormaleKorrektur = value;

            OnPropertyChanged(VisibilityNormaleKorrekturPropertyName);
        }
    }


    #endregion

    #region ViewModel bezogene Properties

    /// <summary>
    /// Die View ViewModel bezogene Property UCQSTKorrekturGrunddaten01ViewModel
    /// </summary>
    public UCQSTKorrekturGrunddaten01ViewModel MQSTKorrekturGrunddaten01ViewModel { get; private set; }

    /// <summary>
    /// Die View ViewModel bezogene Property UCQSTKorrekturGrunddaten02ViewModel
    /// </summary>
    public UCQSTKorrekturGrunddaten02ViewModel MQSTKorrekturGrunddaten02ViewModel { get; private set; }

    /// <summary>
    /// Die View ViewModel bezogene Property UCQSTKorrekturWerteViewModel
    /// </summary>
    public UCQSTKorrekturWerteViewModel MQSTKorrekturWerteViewModel { get; private set; }

    /// <summary>
    /// Die View ViewModel bezogene Property UCQSTGenerierteKorrekturenViewModel
    /// </summary>
    public UCQSTGenerierteKorrekturenViewModel MQSTGenerierteKorrekturenViewModel { get; private set; }

    #endregion

    #region View Commands

    /// <summary>
    /// Der ICommand für LoadedCommand
    /// </summary>
    public RelayCommand LoadedCommand { get; private set; }

    /// <summary>
    /// Der ICommand für CloseCommand
    /// </summary>
    public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

    /// <summary>
    /// Der ICommand für AbbruchCommand
    /// </summary>
    public RelayCommand AbbruchCommand { get; private set; }

    /// <summary>
    /// Der ICommand für WeiterCommand
    /// </summary>
    public RelayCommand<CancelEventArgs> WeiterCommand { get; private set; }

    /// <summary>
    /// Der ICommand für ZurueckCommand
    /// </summary>
    public RelayCommand<CancelEventArgs> ZurueckCommand { get; private set; }

    /// <summary>
    /// Der ICommand für BeendenCommand
    /// </summary>
    public RelayCommand<CancelEventArgs> BeendenCommand { get; private set; }

    /// <summary>
    /// Der ICommand für CancelCommand
    /// </summary>
    public RelayCommand<CancelEventArgs> CancelCommand { get; private set; }

    #endregion

    #region Konstruktor

    /// <summary>
    /// COnstructor für die View Allgemeine Instanziierung
    /// </summary>
    public WIQuellensteuerKorrekturErstellenViewModel()
    {
        // Binds each command to its handler. The generic commands pass the view's CancelEventArgs
        // through, so the handlers can set Cancel to stop a page change or a close.
        LoadedCommand = new RelayCommand(OnLoaded);
        // Closing is never vetoed, because OnClose always sets Cancel to false.
        CloseCommand = new RelayCommand<CancelEventArgs>((e) => OnClose(e));
        AbbruchCommand = new RelayCommand(AbbruchExecute);
        WeiterCommand = new RelayCommand<CancelEventArgs>((e) => WeiterExecute(e));
        ZurueckCommand = new RelayCommand<CancelEventArgs>((e) => ZurueckExecute(e));
        BeendenCommand = new RelayCommand<CancelEventArgs>((e) => BeendenExecute(e));
        // The cancel path sets Cancel on the event and then runs the same abort logic as
        // AbbruchCommand.
        CancelCommand = new RelayCommand<CancelEventArgs>((e) => CancelExecute(e));
    }

    #endregion

    #region Viewbound-Methodenrümpfe

    /// <summary>
    /// Wird im Loaded-Event des UserControls aufgerufen
    /// </summary>
    private void OnLoaded()
    {
        
        // Reads font and zoom again at load so that global settings changed after construction
        // still apply to this view.
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        ZoomValue = AALGlobal.GLAktuellerZoomValue;

        // InitData has to run before GetDataFromXML, because InitData replaces both correction
        // lists; called afterwards, it would throw away the items just collected. It also creates
        // the pages that the later steps use.
        InitData();


        // Both sections are collapsed first, so a second Loaded event cannot leave both visible.
        VisibilityELMKorrektur = Visibility.Collapsed;
        VisibilityNormaleKorrektur = Visibility.Collapsed;
        // StartStrucQSTKorrektur must be assigned before the view loads. OnLoaded has no try
        // block, so a null value throws straight out of this handler.
        if (StartStrucQSTKorrektur.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturELM)
        {
            VisibilityELMKorrektur = Visibility.Visible;
            // Only the ELM call type reads the transmitted person data; the two normal call types
            // leave both correction lists empty.
            GetDataFromXML();            

        }
        else if (StartStrucQSTKorrektur.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturNormal || StartStrucQSTKorrektur.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturNormalLohnlauf)
        {
            VisibilityNormaleKorrektur = Visibility.Visible;

        }


        // Rights and title are set after the data so that the view's controls pick up their final
        // state together.
        SetNurAnzeigen();

        // Titel der View setzen
        SetTitel();

        // The normal call types enable the normal correction input; ELM disables it, because its
        // values come from the transmitted data.
        if (StartStrucQSTKorrektur.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturNormal || StartStrucQSTKorrektur.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturNormalLohnlauf)
        {
            IsEnbaledKorrekturNormal = true;
        }
        else if (StartStrucQSTKorrektur.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturELM)
        {
            IsEnbaledKorrekturNormal = false;
        }
      

        // Clears a wait cursor that may have been set before the window opened, since the steps
        // above set no cursor of their own.
        AALGlobal.SetMouseCursorToNull();
    }

    /// <summary>
    /// Wird im Closinging-Event des Windows aufgerufen
    /// </summary>
    /// <param name="e"></param>
    private void OnClose(CancelEventArgs e)
    {
        // Closing the window is always allowed; the window carries no unsaved-state check.
        e.Cancel = false;
    }

    /// <summary>
    /// Wird von der Executed Methode des AbbruchCommand aufgerufen
    /// </summary>
    private void AbbruchExecute()
    {
        // Sets DialogResult to false before the close message goes out on this recipient's
        // Messenger, so whoever handles the CloseWIQuellensteuerKorrekturErstellenViewMessage sees
        // an unsuccessful result.
        DialogResult = false;
        Messenger.Send(new CloseWIQuellensteuerKorrekturErstellenViewMessage(MessageEnumCloseAction.Close));

    }

    /// <summary>
    /// Wird von der Executed Methode des WeiterCommand aufgerufen
    /// </summary>
    public void WeiterExecute(CancelEventArgs e)
    {
        // Setting e.Cancel to true is how this handler vetoes the step. Each branch below checks
        // only the page that SelectedItem currently holds; the second page has no checks.
        try
        {
            

            // Page one: the selected accounting period is validated only when an employee has been
            // chosen. With no employee selected, the validation is skipped and only the
            // missing-period question can still stop the step.
            if (SelectedItem == MQSTKorrekturGrunddaten01ViewModel )
            {

                if (MQSTKorrekturGrunddaten01ViewModel.SelectedMitarbeiter != null)
                {
                    // The new instance is replaced at once by the validation result; only its
                    // Error and Message fields are read.
                    AALStrukError Valid = new AALStrukError();
                    Valid = MQSTKorrekturGrunddaten01ViewModel.ValidateSelectedAbrechungsperiode(MQSTKorrekturGrunddaten01ViewModel.SelectedMitarbeiter);
                    if (Valid.Error == true)
                    {
                        // Shows the validation message, and the step is cancelled so the user
                        // stays on page one.
                        AALGlobal.MsgBoxValidierung(Valid.Message);
              
                        e.Cancel = true;
                    }
                }

                // The question about a missing period is asked only when validation has not
                // already cancelled the step, so the user never gets two dialogs at once.
                if (e.Cancel == false)
                {
                    // Flag set by the page one view model when the period to be corrected is not
                    // present in the system. The user is asked whether to go on.
                    if (MQSTKorrekturGrunddaten01ViewModel.MELMAbrechungsperiodeNichtVorhanden == true)
                    {
                        // Meldung QSTKorrektur zu korrigierende Periode im System nicht vorhanden. Fortsetzen?
                        if (WinUIMessageBox.Show(Application.Current.MainWindow,
                        AOResource.MSG_Box_ELMQSTKorrektur_ZuKorrigierende_Periode_Nicht_Vorhanden,
                        AOResource.TXT_Hinweis,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question,
                        MessageBoxResult.No) == MessageBoxResult.No)
                        {

                            // The dialog's default button is No, so only an explicit Yes lets the
                            // wizard move past page one.
                            e.Cancel = true;
                        }
                    }
                }

                }
            else if (SelectedItem == MQSTKorrekturGrunddaten02ViewModel)
            {


            }
            else if (SelectedItem == MQSTKorrekturWerteViewModel)
            {
                    // Values page: the tariff check has to pass before any corrections are
                    // generated.
                    AALStrukError Valid = new AALStrukError();
                    Valid = ValidierungQSTTarife();


                    if (Valid.Error == true)
                    {
                    AALGlobal.MsgBoxValidierung(Valid.Message);
                }
                    else
                    {

                        // The results are generated first and the results page is then selected,
                        // so that page already has its content when it appears.
                        MQSTGenerierteKorrekturenViewModel.QSTKorrekturenGenerierenStart();

                        SelectedItem = MQSTGenerierteKorrekturenViewModel;
                    }
                 // Cancel is set in both outcomes. On an error the wizard stays on the values
                 // page. On success the page has already been changed through SelectedItem above,
                 // so the event's own step is not used here.
                 e.Cancel = true;


            }
        }
        catch (Exception ex)
        {
            // The innermost exception is logged. e.Cancel keeps whatever value it had when the
            // exception was thrown, so a failure before any assignment lets the step go ahead.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
    }

    /// <summary>
    /// Wird von der Executed Methode des ZurueckCommand aufgerufen
    /// </summary>
    public void ZurueckExecute(CancelEventArgs e)
    {
        // Going back is never blocked and no data is checked or rolled back; the local variable
        // only ever sets Cancel to false.
        bool Cancel = false;
        try
        {
            e.Cancel = Cancel;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
    }

    /// <summary>
    /// Wird von der Executed Methode des BeendenCommand aufgerufen
    /// </summary>
    public void BeendenExecute(CancelEventArgs e)
    {
        // The event argument is ignored. The whole save happens in QSTKorrekturenFertigstellen,
        // which catches its own exceptions, so finishing is never vetoed here.
        QSTKorrekturenFertigstellen();
       

    }

    /// <summary>
    /// Wird von der Executed Methode des CancelCommand aufgerufen
    /// </summary>
    public void CancelExecute(CancelEventArgs e)
    {
        // Cancel is set first so the event is vetoed, and AbbruchExecute then sets DialogResult to
        // false and sends the close message.
        e.Cancel = true;
        AbbruchExecute();
    }


    /// <summary>
    /// ViewModel für die View initialisieren.
    /// </summary>
    private void InitData()
    {
        // Resets the outcome flags so that a window loaded again starts out unfinished and
        // unsuccessful.
        MQSTKorrekturWizardFertiggestellt = false;
        DialogResult = false;

        // A new collection instance raises PropertyChanged, so the view rebinds to the fresh page
        // list instead of gaining duplicate pages.
        ListeWizardSeiten = new ObservableCollection<Object>();

        // Both lists are emptied before GetDataFromXML can add to them, so items from an earlier
        // load are not carried over.
        ListQSTKorrekturenMitStorno = new List<ReversalResultType>();
        ListQSTKorrekturenMitTarifmitteilung = new List<AwaitCorrectionFromCompanyType>();

        // Each page gets ParentViewModel = this so it can reach the shared state here, such as
        // StartStrucQSTKorrektur. The order of the Add calls sets the page order, indices 0 to 3.
        MQSTKorrekturGrunddaten01ViewModel = new UCQSTKorrekturGrunddaten01ViewModel();
        MQSTKorrekturGrunddaten01ViewModel.ParentViewModel = this;
        ListeWizardSeiten.Add(MQSTKorrekturGrunddaten01ViewModel);

        MQSTKorrekturGrunddaten02ViewModel = new UCQSTKorrekturGrunddaten02ViewModel();
        MQSTKorrekturGrunddaten02ViewModel.ParentViewModel = this;
        ListeWizardSeiten.Add(MQSTKorrekturGrunddaten02ViewModel);

        MQSTKorrekturWerteViewModel = new UCQSTKorrekturWerteViewModel();
        MQSTKorrekturWerteViewModel.ParentViewModel = this;
        ListeWizardSeiten.Add(MQSTKorrekturWerteViewModel);

        // The results page comes last; WeiterExecute jumps to it directly from the values page.
        MQSTGenerierteKorrekturenViewModel = new UCQSTGenerierteKorrekturenViewModel();
        MQSTGenerierteKorrekturenViewModel.ParentViewModel = this;
        ListeWizardSeiten.Add(MQSTGenerierteKorrekturenViewModel);
    }


    #endregion

    #region ViewModelMethoden

    /// <summary>
    /// Recht um den Windows öffnen zu können überprüfen
    /// </summary>
    private void SetNurAnzeigen()
    {
        // Starts from the default of false and true. Only when the rights lookup for the logged-in
        // user's security group returns AktivitaetsCode.Manage are the two flags swapped.
        // AAPSGSicherheitsGrID must hold a value, because reading .Value from an empty nullable
        // throws InvalidOperationException, and this method does not catch it.
        NurAnzeigen = false;
        NurAnzeigenInvers = true;

        if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601055) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Manage)
        {
            NurAnzeigen = true;
            NurAnzeigenInvers = false;
        }
    }

    /// <summary>
    /// TitelleistenBeschriftung setzen
    /// </summary>
    private void SetTitel()
    {
        // The title comes from the resource file, so it follows the UI language.
        Titel = AOResource.TXT_QST_Korrekturen;
    }

    /// <summary>
    /// Daten ELM einlesen und das List<ReversalResultType> und List<AwaitCorrectionFromCompanyType> füllen
    /// </summary>
    private void GetDataFromXML()
    {
        // Scans each tax-at-source salary entry of the transmitted person. An entry is kept only
        // if canton, municipality, year and month all match the transmitter record. Its correction
        // items are then sorted by runtime type into the two lists, and each is added only when
        // the record's correction type asks for that kind.
        try
        {
            // Without a Person there is nothing to scan, and both lists stay empty.
            if (StartStrucQSTKorrektur.Person != null)
            {
                foreach (TaxAtSourceSalaryConsumerType QItem in StartStrucQSTKorrektur.Person.TaxAtSourceSalaries.ToList())
                {
                    // The canton is turned into text and compared with the stored canton code
                    // using string ==, which is ordinal and case-sensitive.
                    string Kanton = QItem.TaxAtSourceCanton.ToString();
                    int? IDGemeinde = QItem.TaxAtSourceMunicipalityID;
                    string Monat = QItem.CurrentMonth;
                    // CurrentMonth is read by position: characters 0 to 3 give the year, and the
                    // two characters starting at index 5 give the month, so a four-digit year, a
                    // separator and a two-digit month are expected. A shorter or non-numeric value
                    // throws; the catch logs it and ends the scan with the lists only partly
                    // filled.
                    int Jahr = Convert.ToInt32(Monat.Substring(0, 4));
                    int ItemMonat = Convert.ToInt32(Monat.Substring(5, 2));

                    // All four conditions must hold; a mismatch at any level skips the entry
                    // without looking at its corrections.
                    if(Kanton == StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPQSTKanton)
                    {
                        if (IDGemeinde == StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPQSTGemeindeNr)
                        {
                            if (Jahr == StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPAktuellesJahr)
                            {
                                if (ItemMonat == StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPAktuellerMonat)
                                {
                                    // An entry with a null or empty Correction collection adds
                                    // nothing.
                                    if (QItem.Correction != null && QItem.Correction.Count() > 0)
                                    {
                                        // ListQSTKorrekturenMitStorno
                                        // ListQSTKorrekturenMitTarifmitteilung
                                        foreach (CorrectionResultType CRItem in QItem.Correction.ToList())
                                        {
                                            // The type test uses exact GetType equality, so a
                                            // subclass of either type matches neither branch. Each
                                            // item goes into at most one list.
                                            if (CRItem.Item.GetType() == typeof(ReversalResultType))
                                            {
                                                // A reversal item is kept only when the transmitter
                                                // record's correction type is KorrekturMitStorno;
                                                // otherwise it is dropped without notice.
                                                if (StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPKorrekturTyp == (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTKorrekturTyp.KorrekturMitStorno)
                                                {
                                                        ListQSTKorrekturenMitStorno.Add((ReversalResultType)CRItem.Item);
                                                }
                                            }
                                            else if (CRItem.Item.GetType() == typeof(AwaitCorrectionFromCompanyType))
                                            {
                                                // An await-correction item is kept only when the
                                                // correction type is KorrekturMitTarifmitteilung.
                                                if (StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPKorrekturTyp == (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTKorrekturTyp.KorrekturMitTarifmitteilung)
                                                {
                                                        ListQSTKorrekturenMitTarifmitteilung.Add((AwaitCorrectionFromCompanyType)CRItem.Item);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }
        catch (Exception ex)
        {
            // Items collected before the exception stay in the lists; OnLoaded continues normally.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
    }

    /// <summary>
    /// Abschluss des Grunddateneingabedialogs. Tasten und Eingaben auswerten 
    /// </summary>
    private void QSTKorrekturenFertigstellen()
    {
        // Cancel stays false only when the results page and its generated list exist; otherwise
        // nothing is written, although the finally block still marks the wizard as finished.
        bool Cancel = false;

        try
        {

            // Shows a wait cursor during the database work; the finally block always restores it,
            // including on the early return.
            AALGlobal.SetMouseCursorToWait();
            // Reset here so that DialogResult can become true only when the save loop below
            // completes.
            DialogResult = false;

            if (MQSTGenerierteKorrekturenViewModel == null || MQSTGenerierteKorrekturenViewModel.ListGenerierteKorrektur == null)
            {
                Cancel = true;
            }
            if (Cancel == false)
            {
                if (MQSTGenerierteKorrekturenViewModel.ListGenerierteKorrektur == null)
                {
                    Cancel = true;

                }
            }

            if (Cancel == false)
            {
                // One context, with its connection opened once, is used for all inserts and sum
                // queries. The using block disposes it when the loop ends or an exception is
                // thrown.
                using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(context);


                    // Builds one correction record per generated entry and saves it before moving
                    // on to the next.
                    foreach (UCQSTGenerierteKorrekturenDetailViewModel UpdateProt in MQSTGenerierteKorrekturenViewModel.ListGenerierteKorrektur)
                    {
                        
                        // Fields whose source object is null, such as the period, the employee or
                        // the message type, keep the defaults of the new record.
                        AMAMOLOQSTKorrektur newQSTKorrekturDaten = new AMAMOLOQSTKorrektur();
                        if (UpdateProt.QSTKorrekturAbrechnungsPeriode != null)
                        {
                            newQSTKorrekturDaten.AMAQKKorrekturJahr = UpdateProt.QSTKorrekturAbrechnungsPeriode.AMAKJJahr;
                            newQSTKorrekturDaten.AMAQKKorrekturPeriodeID = UpdateProt.QSTKorrekturAbrechnungsPeriode.AMAAPPeriodeID;
                        }
                        if (UpdateProt.Mitarbeiter != null)
                        {
                            newQSTKorrekturDaten.AMAMIMitarbeiterID = UpdateProt.Mitarbeiter.AMAMIMitarbeiterID;
                        }

                        if (UpdateProt.QSTKorrekturMeldungsTypSelectedItem != null)
                        {
                            newQSTKorrekturDaten.AMAQKKorrekturMeldungsTyp = UpdateProt.QSTKorrekturMeldungsTypSelectedItem.ID;
                        }

                        // The correction type is copied as it is, with no null check, unlike the
                        // lookup-based fields around it.
                        newQSTKorrekturDaten.AMAQKKorrekturTyp = UpdateProt.QSTKorrekturTyp;


                        // The category type IDs are set first, because the branches below read
                        // them back from the record to decide which value fields to fill.
                        if(UpdateProt.SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                        {
                            newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypAlt = UpdateProt.SelectedQSTSteuersatzBestimmungAbgerechnet.QSTCodeKategorieID;
                        }

                        if (UpdateProt.SelectedQSTSteuersatzBestimmungNeu != null)
                        {
                            newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypNeu = UpdateProt.SelectedQSTSteuersatzBestimmungNeu.QSTCodeKategorieID;
                        }

                        // The old category type decides which one of the three value fields is
                        // filled: types 1 and 4 take the code, 2 takes the predefined category ID,
                        // 3 takes the open category text, and 10 clears all three. In each branch
                        // the other fields are cleared. Any other value, including an unset one,
                        // leaves all three at their defaults.
                        if (newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypAlt == 1 || newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypAlt == 4)
                        {
                        newQSTKorrekturDaten.AMAQKQSTCodeAlt = UpdateProt.QSTCodeAbgerechnet;
                        newQSTKorrekturDaten.AMAQKQSTVordefinierteKategorieAlt = null;
                        newQSTKorrekturDaten.AMAQKQSTOffeneKategorieAlt = string.Empty;
                    }
                        else if (newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypAlt == 2)
                        {
                            // For type 2 the predefined category comes from the same selected
                            // entry that supplied the type ID.
                            if (UpdateProt.SelectedQSTSteuersatzBestimmungAbgerechnet != null)
                            {
                                newQSTKorrekturDaten.AMAQKQSTVordefinierteKategorieAlt = UpdateProt.SelectedQSTSteuersatzBestimmungAbgerechnet.QSTVordefiniertKategorieID;
                            }
                            newQSTKorrekturDaten.AMAQKQSTCodeAlt = string.Empty;
                             newQSTKorrekturDaten.AMAQKQSTOffeneKategorieAlt = string.Empty;
                    }
                        else if (newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypAlt == 3)
                        {
                        newQSTKorrekturDaten.AMAQKQSTOffeneKategorieAlt = UpdateProt.QSTOffeneKategorieAbgerechnet;
                        newQSTKorrekturDaten.AMAQKQSTCodeAlt = string.Empty;
                        newQSTKorrekturDaten.AMAQKQSTVordefinierteKategorieAlt = null;
                        }
                        else if (newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypAlt == 10)
                        {
                        newQSTKorrekturDaten.AMAQKQSTCodeAlt = string.Empty;
                        newQSTKorrekturDaten.AMAQKQSTVordefinierteKategorieAlt = null;
                        newQSTKorrekturDaten.AMAQKQSTOffeneKategorieAlt = string.Empty;
                    }

                        // The same mapping is applied to the new side, driven by
                        // AMAQSQSTCodeKategorieTypNeu and the fields of the new selection.
                        if (newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypNeu == 1 || newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypNeu == 4)
                        {
                        newQSTKorrekturDaten.AMAQKQSTCodeNeu = UpdateProt.QSTCodeNeu;
                        newQSTKorrekturDaten.AMAQKQSTVordefinierteKategorieNeu = null;
                        newQSTKorrekturDaten.AMAQKQSTOffeneKategorieNeu = string.Empty;
                    }
                        else if (newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypNeu == 2)
                        {
                            if (UpdateProt.SelectedQSTSteuersatzBestimmungNeu != null)
                            {
                                newQSTKorrekturDaten.AMAQKQSTVordefinierteKategorieNeu = UpdateProt.SelectedQSTSteuersatzBestimmungNeu.QSTVordefiniertKategorieID;
                            }
                            newQSTKorrekturDaten.AMAQKQSTCodeNeu = string.Empty;
                            newQSTKorrekturDaten.AMAQKQSTOffeneKategorieNeu = string.Empty;
                    }
                        else if (newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypNeu == 3)
                        {
                        newQSTKorrekturDaten.AMAQKQSTOffeneKategorieNeu = UpdateProt.QSTOffeneKategorieNeu;
                        newQSTKorrekturDaten.AMAQKQSTCodeNeu = string.Empty;
                        newQSTKorrekturDaten.AMAQKQSTVordefinierteKategorieNeu = null;
                        }
                        else if (newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypNeu == 10)
                        {
                        newQSTKorrekturDaten.AMAQKQSTCodeNeu = string.Empty;
                        newQSTKorrekturDaten.AMAQKQSTVordefinierteKategorieNeu = null;
                        newQSTKorrekturDaten.AMAQKQSTOffeneKategorieNeu = string.Empty;
                    }



                        // Rates, cantons, canton codes, days and wages are copied directly from
                        // the generated entry, settled side to old and new side to new.
                        newQSTKorrekturDaten.AMAQKQSTSteuersatzAlt = UpdateProt.QSTSteuersatzAbgerechnet;
                        newQSTKorrekturDaten.AMAQKQSTSteuersatzNeu = UpdateProt.QSTSteuersatzNeu;
                        newQSTKorrekturDaten.QSTKantonAlt = UpdateProt.SelectedQSTKantonAbgerechnet;
                        newQSTKorrekturDaten.QSTKantonNeu = UpdateProt.SelectedQSTKantonNeu;
                        newQSTKorrekturDaten.AMAAQQSTKantonCDAlt = UpdateProt.QSTKantonCDAbgerechnet;
                        newQSTKorrekturDaten.AMAAQQSTKantonCDNeu = UpdateProt.QSTKantonCDNeu;
                        newQSTKorrekturDaten.AMAQKQSTAnzahlEffArbeitstageAlt = UpdateProt.QSTAnzahlEffArbeitstageAbgerechnert;
                        // The generated entry is changed first: its new working-day count is
                        // overwritten with the settled count. The stored new value therefore
                        // always equals the old one, and the view model shows that change too.
                        UpdateProt.QSTAnzahlEffArbeitstageNeu = UpdateProt.QSTAnzahlEffArbeitstageAbgerechnert;
                        newQSTKorrekturDaten.AMAQKQSTAnzahlEffArbeitstageNeu = UpdateProt.QSTAnzahlEffArbeitstageNeu;
                        newQSTKorrekturDaten.AMAQKQSTLohnAlt = UpdateProt.QSTLohnAbgerechnet;
                        newQSTKorrekturDaten.AMAQKQSTLohnNeu = UpdateProt.QSTLohnNeu;
                        // The rate-determining income is stored only for category type 1, and only
                        // when the entry says the wage differs from the rate-determining wage; in
                        // every other case it is null. The new side below follows the same rule.
                        newQSTKorrekturDaten.AMAQKQSTSatzbestimmendesEinkommenAlt = null;
                        if (newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypAlt == 1)
                        {
                            if (UpdateProt.QSTLohnAbgerechnetIstGleichSatzbestimmend == false)
                            {
                               newQSTKorrekturDaten.AMAQKQSTSatzbestimmendesEinkommenAlt = UpdateProt.QSTSatzbestimmenderLohnAbgerechnet;
                            }
                        }
                        newQSTKorrekturDaten.AMAQKQSTSatzbestimmendesEinkommenNeu = null;
                        if (newQSTKorrekturDaten.AMAQSQSTCodeKategorieTypNeu == 1)
                        {
                            if (UpdateProt.QSTLohnNeuIstGleichSatzbestimmend == false)
                            {
                                newQSTKorrekturDaten.AMAQKQSTSatzbestimmendesEinkommenNeu = UpdateProt.QSTSatzbestimmenderLohnNeu;
                            }
                        }
                        newQSTKorrekturDaten.AMAQKQSTBetragAlt = UpdateProt.QSTBetragAbgerechnet;
                        newQSTKorrekturDaten.AMAQKQSTBetragNeu = UpdateProt.QSTBetragNeu;
                        // The difference text is used only to decide whether a difference is
                        // stored; the amount is recalculated as settled minus new, with null
                        // counted as 0. For example, 500 settled and 420 new gives 80, and a null
                        // new amount gives 500.
                        newQSTKorrekturDaten.AMAQKQSTBetragDifferenz = null;
                        if (!string.IsNullOrEmpty(UpdateProt.QSTBetragDifferenz))
                        {
                            newQSTKorrekturDaten.AMAQKQSTBetragDifferenz = (UpdateProt.QSTBetragAbgerechnet.GetValueOrDefault() - UpdateProt.QSTBetragNeu.GetValueOrDefault());
                        }

                        newQSTKorrekturDaten.AMATRPID = UpdateProt.TransmitterQSTResultPersID;
                        // Empties the detail collection if the model provides one, so only the
                        // rows built below go with this record.
                        if (newQSTKorrekturDaten.ListQSTKorrekturenDetail != null)
                        {
                            newQSTKorrekturDaten.ListQSTKorrekturenDetail.Clear();
                        }

                        // Detail rows and the extra sums are produced only for the
                        // Korrekturmeldung message type; for every other type QDetailListNeu stays
                        // null and only the main record is written.
                        List<AMAMOLOQSTKorrekturDetail> QDetailListNeu = null;
                        if (newQSTKorrekturDaten.AMAQKKorrekturMeldungsTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturMeldungsTyp.Korrekturmeldung)
                        {
                            // The rows are built before the record is saved, so the correction ID
                            // they copy is not yet the final one; it is set again after
                            // SaveChanges below.
                            QDetailListNeu = SetQSTKorrekturDetail(newQSTKorrekturDaten, UpdateProt);

                            // The extra amounts are summed only when both canton codes are present
                            // and differ; otherwise those amount fields stay at their defaults.
                            if(string.IsNullOrEmpty(UpdateProt.QSTKantonCDAbgerechnet) == false && string.IsNullOrEmpty(UpdateProt.QSTKantonCDNeu) == false && UpdateProt.QSTKantonCDAbgerechnet != UpdateProt.QSTKantonCDNeu)
                            {
                                string LSValue = string.Empty;
                                // GetValueOrDefault turns a missing year, period or employee into
                                // 0, and that value is passed to the sum queries. The same period
                                // ID is used for both period arguments.
                                int IntJahr = newQSTKorrekturDaten.AMAQKKorrekturJahr.GetValueOrDefault();
                                string AbgKanton = newQSTKorrekturDaten.AMAAQQSTKantonCDAlt;
                                int IntAbrPeriodeID = newQSTKorrekturDaten.AMAQKKorrekturPeriodeID.GetValueOrDefault();
                                int IntGesPeriodeID = newQSTKorrekturDaten.AMAQKKorrekturPeriodeID.GetValueOrDefault();
                                int IntMitarbeiterID = newQSTKorrekturDaten.AMAMIMitarbeiterID.GetValueOrDefault();


                                // Zuerst Kirchensteuer
                                LSValue = "C";
                                // This and the following seven SumQSTDetail calls use the same
                                // year, old canton code, period and employee and differ only in
                                // LSValue. A sum of exactly zero leaves the matching amount field
                                // unassigned instead of writing 0.
                                decimal KSteuerSummeDetail = AMADBLOLohndatenLA.SumQSTDetail(context, IntJahr, AbgKanton, IntAbrPeriodeID, IntGesPeriodeID, IntMitarbeiterID, LSValue);
                                if (KSteuerSummeDetail != decimal.Zero)
                                {
                                    newQSTKorrekturDaten.AMAQKKirchensteuer = KSteuerSummeDetail;
                                }


                                // Abgangsentschädigung
                                LSValue = "D";
                                decimal AbgSummeDetail = AMADBLOLohndatenLA.SumQSTDetail(context, IntJahr, AbgKanton, IntAbrPeriodeID, IntGesPeriodeID, IntMitarbeiterID, LSValue);
                                if (AbgSummeDetail != decimal.Zero)
                                {
                                    newQSTKorrekturDaten.AMAQKAbgangsentschaedigung = AbgSummeDetail;
                                }


                                // Unregelmässige Leistung
                                LSValue = "E";
                                decimal UnrSummeDetail = AMADBLOLohndatenLA.SumQSTDetail(context, IntJahr, AbgKanton, IntAbrPeriodeID, IntGesPeriodeID, IntMitarbeiterID, LSValue);
                                if (UnrSummeDetail != decimal.Zero)
                                {
                                    newQSTKorrekturDaten.AMAQKUnregelmaessigeLeistung = UnrSummeDetail;
                                }

                                // Beteiligungsrechte
                                LSValue = "F";
                                decimal BtlrSummeDetail = AMADBLOLohndatenLA.SumQSTDetail(context, IntJahr, AbgKanton, IntAbrPeriodeID, IntGesPeriodeID, IntMitarbeiterID, LSValue);
                                if (BtlrSummeDetail != decimal.Zero)
                                {
                                    newQSTKorrekturDaten.AMAQKBeteiligungsrechte = BtlrSummeDetail;
                                }

                                // Mit Lohn entschädigte Verwaltungsrats-Entschädigung
                                LSValue = "G";
                                decimal VRatEntSummeDetail = AMADBLOLohndatenLA.SumQSTDetail(context, IntJahr, AbgKanton, IntAbrPeriodeID, IntGesPeriodeID, IntMitarbeiterID, LSValue);
                                if (VRatEntSummeDetail != decimal.Zero)
                                {
                                    newQSTKorrekturDaten.AMAQKVerwaltungsratEntschaedigung = VRatEntSummeDetail;
                                }


                                // Familienzulage
                                LSValue = "H";
                                decimal FAKSummeDetail = AMADBLOLohndatenLA.SumQSTDetail(context, IntJahr, AbgKanton, IntAbrPeriodeID, IntGesPeriodeID, IntMitarbeiterID, LSValue);
                                if (FAKSummeDetail != decimal.Zero)
                                {
                                    newQSTKorrekturDaten.AMAQKFAKFamilienzulage = FAKSummeDetail;
                                }

                                // Effektive Spesen
                                LSValue = "I";
                                decimal EffakSpSummeDetail = AMADBLOLohndatenLA.SumQSTDetail(context, IntJahr, AbgKanton, IntAbrPeriodeID, IntGesPeriodeID, IntMitarbeiterID, LSValue);
                                if (EffakSpSummeDetail != decimal.Zero)
                                {
                                    newQSTKorrekturDaten.AMAQKEffektiveSpesen = EffakSpSummeDetail;
                                }

                                // Pauschale Spesen
                                LSValue = "J";
                                decimal PaSplSummeDetail = AMADBLOLohndatenLA.SumQSTDetail(context, IntJahr, AbgKanton, IntAbrPeriodeID, IntGesPeriodeID, IntMitarbeiterID, LSValue);
                                if (PaSplSummeDetail != decimal.Zero)
                                {
                                    newQSTKorrekturDaten.AMAQKPauschalSpesen = PaSplSummeDetail;
                                }
                            }
                        }


                        // Each record is saved right after it is built, not once at the end. An
                        // exception in a later iteration goes to the catch after the earlier
                        // iterations have already been saved.
                        AMADBLOQSTKorrektur.InsertOderUpdate(context, newQSTKorrekturDaten, true);
                        context.SaveChanges();

                        if (QDetailListNeu != null)
                        {
                            if (QDetailListNeu.Count > 0)
                            {
                                // Detail IDs continue from the highest existing ID for this
                                // correction. For example, with a highest ID of 7 and three rows,
                                // the rows get 8, 9 and 10, in the order SetQSTKorrekturDetail
                                // produced them.
                                int HighDetailID = AMADBLOQSTKorrekturDetail.SelectHoechsteID(context, newQSTKorrekturDaten);

                                foreach (AMAMOLOQSTKorrekturDetail item in QDetailListNeu)
                                {
                                    // The correction ID is read after the SaveChanges above, so
                                    // each detail row points at the record just stored, replacing
                                    // the value copied when the rows were built.
                                    item.AMAQKKorrekturID = newQSTKorrekturDaten.AMAQKKorrekturID;
                                    HighDetailID++;
                                    item.AMAQKDKorrekturDetailID = HighDetailID;
                                }


                                // Detail rows are inserted and saved as a separate step after
                                // their parent record.
                                AMADBLOQSTKorrekturDetail.InsertList(context, QDetailListNeu, true);
                                context.SaveChanges();
                            }
                        }

                    }

                    // Reached only when Cancel is false and every record was written. The change
                    // message then goes through WeakReferenceMessenger.Default rather than this
                    // recipient's Messenger, so any registered listener for
                    // OnChangedLOUCQuellensteuerKorrekturenViewModelMessage is told that new
                    // corrections exist.
                    DialogResult = true;

                    // Message schicken damit die erstellten Korrekturen in der Liste der QST-Korrekturen angezeigt werden.
                    WeakReferenceMessenger.Default.Send(new OnChangedLOUCQuellensteuerKorrekturenViewModelMessage());




                }

            }
            // The finally block still runs after this return, restoring the cursor and setting the
            // finished flag.
            return;
        }
        catch (Exception ex)
        {
            // After a failure DialogResult stays false, and the user gets no message from this
            // method.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
            // Set on every path, whether success, nothing to save or an exception.
            MQSTKorrekturWizardFertiggestellt = true;
        }
    }

    /// <summary>
    /// Builds one detail row for each reason flag that is set on the generated entry, in a fixed
    /// order: entry, exit, civil status, partner work, partner work Italy, secondary job, home
    /// address, child deduction, church tax, employment level, other. Every row takes year and
    /// period from the correction and uses the AusKorrektur mutation type. Entry and exit rows use
    /// their own declaration category and the ID of the selected reason type; all other rows use
    /// Mutation with a fixed reason code. The list is empty when an argument is null or no flag is
    /// set. After an exception, the rows built so far are returned.
    /// </summary>
    private List<AMAMOLOQSTKorrekturDetail> SetQSTKorrekturDetail(AMAMOLOQSTKorrektur pQSTKorrektur, UCQSTGenerierteKorrekturenDetailViewModel pGenerierteKorrekturDetail)
    {
        List<AMAMOLOQSTKorrekturDetail> tmpQSTKorrekturDetail = new List<AMAMOLOQSTKorrekturDetail>();

        try
        {
            // A null correction or a null generated entry produces an empty list rather than an
            // exception.
            if (pQSTKorrektur != null && pGenerierteKorrekturDetail != null)
            {
                // Grund EINTRITT
                if(pGenerierteKorrekturDetail.QSTGrundEintritt == true)
                {
                    // Entry row: its reason is left unset when no entry reason type is selected.
                    AMAMOLOQSTKorrekturDetail newQSTKorrekturDetail = new AMAMOLOQSTKorrekturDetail();
                    newQSTKorrekturDetail.AMAQKKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    newQSTKorrekturDetail.AMAQKDKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    newQSTKorrekturDetail.AMAQKDKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    newQSTKorrekturDetail.AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur;
                    newQSTKorrekturDetail.AMAQKDDeklarationsKategorie = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Eintritt;
                    if (pGenerierteKorrekturDetail.QSTSelectedGrundEintrittTyp != null)
                    {
                        newQSTKorrekturDetail.AMAQKDKorrekturGrund = pGenerierteKorrekturDetail.QSTSelectedGrundEintrittTyp.ID;
                    }
                    newQSTKorrekturDetail.AMAQKDGueltigAb = pGenerierteKorrekturDetail.QSTGrundEintrittGueltigAb;
                    tmpQSTKorrekturDetail.Add(newQSTKorrekturDetail);
                }


                // Grund AUSTRITT
                if (pGenerierteKorrekturDetail.QSTGrundAustritt == true)
                {
                    // Exit row: built the same way, with the Austritt category and the selected
                    // exit reason type.
                    AMAMOLOQSTKorrekturDetail newQSTKorrekturDetail = new AMAMOLOQSTKorrekturDetail();
                    newQSTKorrekturDetail.AMAQKKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    newQSTKorrekturDetail.AMAQKDKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    newQSTKorrekturDetail.AMAQKDKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    newQSTKorrekturDetail.AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur;
                    newQSTKorrekturDetail.AMAQKDDeklarationsKategorie = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt;
                    if (pGenerierteKorrekturDetail.QSTSelectedGrundAustrittTyp != null)
                    {
                        newQSTKorrekturDetail.AMAQKDKorrekturGrund = pGenerierteKorrekturDetail.QSTSelectedGrundAustrittTyp.ID;
                    }
                    newQSTKorrekturDetail.AMAQKDGueltigAb = pGenerierteKorrekturDetail.QSTGrundAustrittGueltigAb;
                    tmpQSTKorrekturDetail.Add(newQSTKorrekturDetail);
                }


                // Grund ZIVILSTAND
                if (pGenerierteKorrekturDetail.QSTGrundZivilstand == true)
                {
                    AMAMOLOQSTKorrekturDetail newQSTKorrekturDetail = new AMAMOLOQSTKorrekturDetail();
                    newQSTKorrekturDetail.AMAQKKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    newQSTKorrekturDetail.AMAQKDKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    newQSTKorrekturDetail.AMAQKDKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    newQSTKorrekturDetail.AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur;
                    newQSTKorrekturDetail.AMAQKDDeklarationsKategorie = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation;
                    // From civil status onward, every reason uses the Mutation category, and the
                    // reason code is a constant instead of a user selection.
                    newQSTKorrekturDetail.AMAQKDKorrekturGrund = 200;
                    newQSTKorrekturDetail.AMAQKDGueltigAb = pGenerierteKorrekturDetail.QSTGrundZivilstandGueltigAb;
                    tmpQSTKorrekturDetail.Add(newQSTKorrekturDetail);
                }


                // Grund ARBEIT PARTNER
                if (pGenerierteKorrekturDetail.QSTGrundArbeitPartner == true)
                {
                    AMAMOLOQSTKorrekturDetail newQSTKorrekturDetail = new AMAMOLOQSTKorrekturDetail();
                    newQSTKorrekturDetail.AMAQKKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    newQSTKorrekturDetail.AMAQKDKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    newQSTKorrekturDetail.AMAQKDKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    newQSTKorrekturDetail.AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur;
                    newQSTKorrekturDetail.AMAQKDDeklarationsKategorie = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation;
                    newQSTKorrekturDetail.AMAQKDKorrekturGrund = 205;
                    newQSTKorrekturDetail.AMAQKDGueltigAb = pGenerierteKorrekturDetail.QSTGrundArbeitPartnerGueltigAb;
                    tmpQSTKorrekturDetail.Add(newQSTKorrekturDetail);
                }


                // Grund ARBEIT PARTNERITALIEN
                if (pGenerierteKorrekturDetail.QSTGrundArbeitPartnerItalien == true)
                {
                    // The Italy partner-work flag gets its own row with its own code and does not
                    // reuse the row for the general partner-work flag; both rows can appear
                    // together.
                    AMAMOLOQSTKorrekturDetail newQSTKorrekturDetail = new AMAMOLOQSTKorrekturDetail();
                    newQSTKorrekturDetail.AMAQKKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    newQSTKorrekturDetail.AMAQKDKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    newQSTKorrekturDetail.AMAQKDKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    newQSTKorrekturDetail.AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur;
                    newQSTKorrekturDetail.AMAQKDDeklarationsKategorie = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation;
                    newQSTKorrekturDetail.AMAQKDKorrekturGrund = 215;
                    newQSTKorrekturDetail.AMAQKDGueltigAb = pGenerierteKorrekturDetail.QSTGrundArbeitPartnerItalienGueltigAb;
                    tmpQSTKorrekturDetail.Add(newQSTKorrekturDetail);
                }


                // Grund NEBENERWERB
                if (pGenerierteKorrekturDetail.QSTGrundNebenerwerb == true)
                {
                    AMAMOLOQSTKorrekturDetail newQSTKorrekturDetail = new AMAMOLOQSTKorrekturDetail();
                    newQSTKorrekturDetail.AMAQKKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    newQSTKorrekturDetail.AMAQKDKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    newQSTKorrekturDetail.AMAQKDKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    newQSTKorrekturDetail.AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur;
                    newQSTKorrekturDetail.AMAQKDDeklarationsKategorie = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation;
                    newQSTKorrekturDetail.AMAQKDKorrekturGrund = 210;
                    newQSTKorrekturDetail.AMAQKDGueltigAb = pGenerierteKorrekturDetail.QSTGrundNebenerwerbGueltigAb;
                    tmpQSTKorrekturDetail.Add(newQSTKorrekturDetail);
                }


                // Grund WOHNADRESSE
                if (pGenerierteKorrekturDetail.QSTGrundWohnadresse == true)
                {
                    AMAMOLOQSTKorrekturDetail newQSTKorrekturDetail = new AMAMOLOQSTKorrekturDetail();
                    newQSTKorrekturDetail.AMAQKKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    newQSTKorrekturDetail.AMAQKDKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    newQSTKorrekturDetail.AMAQKDKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    newQSTKorrekturDetail.AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur;
                    newQSTKorrekturDetail.AMAQKDDeklarationsKategorie = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation;
                    newQSTKorrekturDetail.AMAQKDKorrekturGrund = 220;
                    newQSTKorrekturDetail.AMAQKDGueltigAb = pGenerierteKorrekturDetail.QSTGrundWohnadresseGueltigAb;
                    tmpQSTKorrekturDetail.Add(newQSTKorrekturDetail);
                }

                // Grund KINDERABZUG
                if (pGenerierteKorrekturDetail.QSTGrundKinderabzug == true)
                {
                    AMAMOLOQSTKorrekturDetail newQSTKorrekturDetail = new AMAMOLOQSTKorrekturDetail();
                    newQSTKorrekturDetail.AMAQKKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    newQSTKorrekturDetail.AMAQKDKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    newQSTKorrekturDetail.AMAQKDKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    newQSTKorrekturDetail.AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur;
                    newQSTKorrekturDetail.AMAQKDDeklarationsKategorie = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation;
                    newQSTKorrekturDetail.AMAQKDKorrekturGrund = 225;
                    newQSTKorrekturDetail.AMAQKDGueltigAb = pGenerierteKorrekturDetail.QSTGrundKinderabzugGueltigAb;
                    tmpQSTKorrekturDetail.Add(newQSTKorrekturDetail);
                }

                // Grund KIRCHENSTEUER
                if (pGenerierteKorrekturDetail.QSTGrundKirchensteuer == true)
                {
                    AMAMOLOQSTKorrekturDetail newQSTKorrekturDetail = new AMAMOLOQSTKorrekturDetail();
                    newQSTKorrekturDetail.AMAQKKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    newQSTKorrekturDetail.AMAQKDKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    newQSTKorrekturDetail.AMAQKDKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    newQSTKorrekturDetail.AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur;
                    newQSTKorrekturDetail.AMAQKDDeklarationsKategorie = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation;
                    newQSTKorrekturDetail.AMAQKDKorrekturGrund = 230;
                    newQSTKorrekturDetail.AMAQKDGueltigAb = pGenerierteKorrekturDetail.QSTGrundKirchensteuerGueltigAb;
                    tmpQSTKorrekturDetail.Add(newQSTKorrekturDetail);
                }

                // Grund BESCHÄFTIGUNGSGRAD
                if (pGenerierteKorrekturDetail.QSTGrundBeschaeftigungsGrad == true)
                {
                    AMAMOLOQSTKorrekturDetail newQSTKorrekturDetail = new AMAMOLOQSTKorrekturDetail();
                    newQSTKorrekturDetail.AMAQKKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    newQSTKorrekturDetail.AMAQKDKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    newQSTKorrekturDetail.AMAQKDKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    newQSTKorrekturDetail.AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur;
                    newQSTKorrekturDetail.AMAQKDDeklarationsKategorie = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation;
                    newQSTKorrekturDetail.AMAQKDKorrekturGrund = 235;
                    newQSTKorrekturDetail.AMAQKDGueltigAb = pGenerierteKorrekturDetail.QSTGrundBeschaeftigungsGradGueltigAb;
                    tmpQSTKorrekturDetail.Add(newQSTKorrekturDetail);
                }

                // Grund ANDERE
                if (pGenerierteKorrekturDetail.QSTGrundAndere == true)
                {
                    // The catch-all reason adds its row last, so it takes the highest detail ID
                    // when both it and other reasons are set.
                    AMAMOLOQSTKorrekturDetail newQSTKorrekturDetail = new AMAMOLOQSTKorrekturDetail();
                    newQSTKorrekturDetail.AMAQKKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    newQSTKorrekturDetail.AMAQKDKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    newQSTKorrekturDetail.AMAQKDKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    newQSTKorrekturDetail.AMAQKDMutationsTyp = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur;
                    newQSTKorrekturDetail.AMAQKDDeklarationsKategorie = (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation;
                    newQSTKorrekturDetail.AMAQKDKorrekturGrund = 240;
                    newQSTKorrekturDetail.AMAQKDGueltigAb = pGenerierteKorrekturDetail.QSTGrundAndereGueltigAb;
                    tmpQSTKorrekturDetail.Add(newQSTKorrekturDetail);
                }                           
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }

        // The caller reads the returned list with a Count check, so an empty list means no detail
        // rows are written.
        return tmpQSTKorrekturDetail;

    }

    /// <summary>
    /// Prüft, ob für die gewählten Abrechnungsperioden die Quellensteuertarife des neuen Kantons vorhanden sind
    /// </summary>
    private AALStrukError ValidierungQSTTarife()
    {
        // Returned as created unless a year without tariffs is found; the caller reads only its
        // Error and Message fields.
        AALStrukError ErrVal = new AALStrukError();

        try
        {
            AALGlobal.SetMouseCursorToWait();

            // The check runs only when at least one accounting period is selected on page one.
            if (MQSTKorrekturGrunddaten01ViewModel != null && MQSTKorrekturGrunddaten01ViewModel.ListSelectedAbrechnungsPeriode != null && MQSTKorrekturGrunddaten01ViewModel.ListSelectedAbrechnungsPeriode.Count > 0)
            {
                // Only message type ID 10 requires the tariff check; every other type passes
                // without a lookup.
                if (MQSTKorrekturGrunddaten01ViewModel.QSTKorrekturMeldungsTypSelectedItem != null && MQSTKorrekturGrunddaten01ViewModel.QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                {
                    string QSTKanton = string.Empty;
                    // For ELM the canton comes from the transmitter record; otherwise it is the
                    // new canton code entered on the values page.
                    if (StartStrucQSTKorrektur.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturELM)
                    {
                        QSTKanton = StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers.AMATRPQSTKanton;
                    }
                    else
                    {
                        QSTKanton = MQSTKorrekturWerteViewModel.QSTKantonCDNeu;
                    }

                    if (!string.IsNullOrEmpty(QSTKanton) && MQSTKorrekturWerteViewModel.SelectedQSTSteuersatzBestimmungNeu != null)
                    {
                        // Only the rate determination types with IDs 100, 210 and 220 need
                        // tariffs; any other selection passes.
                        if (MQSTKorrekturWerteViewModel.SelectedQSTSteuersatzBestimmungNeu.ID == 100 || MQSTKorrekturWerteViewModel.SelectedQSTSteuersatzBestimmungNeu.ID == 210 || MQSTKorrekturWerteViewModel.SelectedQSTSteuersatzBestimmungNeu.ID == 220)
                        {
                            foreach (int ItemJahrMonatID in MQSTKorrekturGrunddaten01ViewModel.ListSelectedAbrechnungsPeriode)
                            {
                                // Each selected JahrMonatID is looked up in page one's full period
                                // list. If no period matches, reading AMAKJJahr throws, the catch
                                // logs it, and the method returns ErrVal as it stood at that
                                // point.
                                AMAMOLOAbrechnungsPeriode AbrPeriode = MQSTKorrekturGrunddaten01ViewModel.ListAbrechnungsPeriode.Find(item => item.JahrMonatID == ItemJahrMonatID);

                                int IntYear = AbrPeriode.AMAKJJahr;

                                // The loop stops at the first year without tariffs for the canton,
                                // so the message names only that canton and year.
                                if (AAPDBQuellensteuerTarife.CheckExist(IntYear, QSTKanton) == false)
                                {
                                    ErrVal.Error = true;
                                    ErrVal.Message = string.Format(AOResource.VAL_Lohnlauf_Mitarbeiter_10311, QSTKanton, IntYear.ToString());
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            // Restores the cursor on every path, because WeiterExecute does not reset it after the
            // check.
            AALGlobal.SetMouseCursorToNull();
        }

        return ErrVal;
    }

    #region AOCleanup-Interface
    /// <summary>
    /// Objekte entsorgen.
    /// </summary>
    public void AOCleanup()
    {
        // Each existing page is marked for a first load and a fresh read, and its own init methods
        // run before the reference is dropped. The second page has its flags reset but no init
        // method is called on it.
        if (MQSTKorrekturGrunddaten01ViewModel != null)
        {
            MQSTKorrekturGrunddaten01ViewModel.MErstesMalLaden = true;
            MQSTKorrekturGrunddaten01ViewModel.MDatenNeuLesen = true;
            MQSTKorrekturGrunddaten01ViewModel.InitGrunddaten01Daten();
            MQSTKorrekturGrunddaten01ViewModel.InitKorrekturAbrechungsperiodeDaten();
        }

        if (MQSTKorrekturGrunddaten02ViewModel != null)
        {
            MQSTKorrekturGrunddaten02ViewModel.MErstesMalLaden = true;
            MQSTKorrekturGrunddaten02ViewModel.MDatenNeuLesen = true;
        }


        if (MQSTKorrekturWerteViewModel != null)
        {
            MQSTKorrekturWerteViewModel.MErstesMalLaden = true;
            MQSTKorrekturWerteViewModel.MDatenNeuLesen = true;
            MQSTKorrekturWerteViewModel.InitKorrekturWerteDaten();
        }

        if (MQSTGenerierteKorrekturenViewModel != null)
        {
            MQSTGenerierteKorrekturenViewModel.MErstesMalLaden = true;
            MQSTGenerierteKorrekturenViewModel.MDatenNeuLesen = true;
            MQSTGenerierteKorrekturenViewModel.InitGenerierteKorrekturDaten();
        }
        // Releasing the pages and the page list means that any later WeiterExecute or
        // QSTKorrekturenFertigstellen on this instance sees null pages.
        MQSTKorrekturGrunddaten01ViewModel = null;
        MQSTKorrekturGrunddaten02ViewModel = null;
        MQSTKorrekturWerteViewModel = null;
  
        MQSTGenerierteKorrekturenViewModel = null;
        ListeWizardSeiten = null;
        // Removes every registration of this instance on its own Messenger; registrations on
        // WeakReferenceMessenger.Default are not touched here.
        Messenger.UnregisterAll(this);

        // ObservableRecipient's default OnDeactivated also unregisters from Messenger. Calling it
        // directly does not change IsActive.
        OnDeactivated();
    }
    #endregion

    #region Hilfsfunktionen

    /// <summary>
    /// ER die Liste von AOLOQSTSteuersatzBestimmungTyp
    /// </summary>
    /// <returns></returns>
    public List<AOLOQSTSteuersatzBestimmungTyp> GetListQSTSteuersatzBestimmungTyp(int pQSTKorrekturMeldungsTyp)
    {
        // Message type ID 10 passes true as the first argument of the list factory, and every
        // other type passes false; the second argument is always true. If the factory throws, the
        // error is logged and an empty list is returned, so callers never get null.
        List<AOLOQSTSteuersatzBestimmungTyp> tmpList = new List<AOLOQSTSteuersatzBestimmungTyp>();
        try
        {

            if (pQSTKorrekturMeldungsTyp == 10)
            {
                tmpList = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(true, true);
            }
            else
            {
                tmpList = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(false, true);
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        return tmpList;
    }

    #endregion

    #endregion
}
