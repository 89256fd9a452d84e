/*
 * Backs the ELM transmitter configuration screen. It loads the stored target system, endpoint URL,
 * monitoring ID, compatibility operand and certificates, lets the user switch targets, and runs
 * connection tests against the values on screen. A target switch, whether from the combo box or
 * from a reset command, goes through OnChangeZielsystem; that method rewrites the single
 * configuration row and then reloads everything through GetELMKonfiguration, so the screen then
 * shows what was stored. AdminModus follows from the target and decides whether the URL can be
 * edited, while the IDataErrorInfo indexer validates the URL and keeps AllPropertiesValid, which
 * gates saving when a field loses focus. Ping and compatibility checks pick the version 4 or
 * version 5 transmitter from a global setting and record each call as a test job header and detail
 * row. AOCleanup resets the state, so the next Loaded event reads fresh data.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Lohn.ELM.V5_1;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using System.Windows.Interop;

namespace GalneLor.Lohn;
public class UCElektronischeLohnmeldungKonfigurationViewModel : ObservableRecipient, IAOCleanup, System.ComponentModel.IDataErrorInfo
{
    /// <summary>
    /// Wires every command to its handler and prepares validation. Ping and the compatibility check
    /// get can-execute functions that always return true, so the commands never disable those
    /// buttons. The other commands have no can-execute function at all.
    /// </summary>
    public UCElektronischeLohnmeldungKonfigurationViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
        ZurueckProduktionCommand = new RelayCommand(ZurueckProduktionExecute);
        ZurueckShowcaseCommand = new RelayCommand(ZurueckShowcaseExecute);
        EndpointURLCommand = new RelayCommand(EndpointURLExecute);

        RefAppsELM4URLCommand = new RelayCommand(RefAppsELM4Execute);
        RefAppsELM5URLCommand = new RelayCommand(RefAppsELM5Execute);
        QualitytoolURLCommand = new RelayCommand(QulitytoolELM5Execute);

        PingCommand = new RelayCommand(PingExecute, PingCanExecute);
        InteroperabilitaetCommand = new RelayCommand(InteroperabilitaetExecute, InteroperabilitaetCanExecute);

        // These two commands receive the editor's event arguments. The changing handler can
        // therefore cancel a selection before it takes effect, and the changed handler runs after
        // it has taken effect.
        EditValueChangingZielsystemCommand = new RelayCommand<DevExpress.Xpf.Editors.EditValueChangingEventArgs>(EditValueChangingZielsystemExecute);
        EditValueChangedZielsystemCommand = new RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs>(EditValueChangedZielsystemExecute);

        // The focus-loss commands receive the routed event arguments but save from the view
        // model's own properties, not from the arguments.
        LostFocusEndpointUrlCommand = new RelayCommand<RoutedEventArgs>(LostFocusEndpointUrlExecute);
        LostFocusMonitoringIDCommand = new RelayCommand<RoutedEventArgs>(LostFocusMonitoringIDExecute);
        ELMKonfigurationClientZertifikatCommand = new RelayCommand(ELMKonfigurationClientZertifikatExecute);
        ELMKonfigurationServiceZertifikatCommand = new RelayCommand(ELMKonfigurationServiceZertifikatExecute);

        // The dictionary must exist before InitValidateDictonary runs, because that method calls
        // Clear on it; with a null field the constructor would throw a NullReferenceException
        // there.
        ValidProperties = [];
        InitValidateDictonary();
    }

    #region Command
    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand AbbruchCommand { get; private set; }
    public RelayCommand ZurueckProduktionCommand { get; private set; }
    public RelayCommand ZurueckShowcaseCommand { get; private set; }
    public RelayCommand EndpointURLCommand { get; private set; }
    public RelayCommand RefAppsELM4URLCommand { get; private set; }
    public RelayCommand RefAppsELM5URLCommand { get; private set; }
    public RelayCommand QualitytoolURLCommand { get; private set; }
    public RelayCommand PingCommand { get; private set; }
    public RelayCommand InteroperabilitaetCommand { get; private set; }
    public RelayCommand<DevExpress.Xpf.Editors.EditValueChangingEventArgs> EditValueChangingZielsystemCommand { get; private set; }
    public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> EditValueChangedZielsystemCommand { get; private set; }
    public RelayCommand<RoutedEventArgs> LostFocusEndpointUrlCommand { get; private set; }
    public RelayCommand<RoutedEventArgs> LostFocusMonitoringIDCommand { get; private set; }
    public RelayCommand? ELMKonfigurationClientZertifikatCommand { get; private set; }
    public RelayCommand? ELMKonfigurationServiceZertifikatCommand { get; private set; }
    #endregion Command

    #region Properties
    public const string AktuellesKalenderjahrVorhandenPropertyName = "AktuellesKalenderjahrVorhanden";
    private bool _aktuellesKalenderjahrVorhanden = true;
    public bool AktuellesKalenderjahrVorhanden
    {
        get => _aktuellesKalenderjahrVorhanden;

        set
        {
            if (_aktuellesKalenderjahrVorhanden == value)
            {
                return;
            }

            _aktuellesKalenderjahrVorhanden = value;
            OnPropertyChanged(AktuellesKalenderjahrVorhandenPropertyName);
        }
    }

    public const string NurAnzeigenPropertyName = "NurAnzeigen";
    /// <summary>
    /// Set only by SetNurAnzeigen on each load. Two things read it: the AdminModus setter, when it
    /// decides whether the URL is editable, and SetToolTipText, when it picks the button captions.
    /// It must therefore be set before either runs.
    /// </summary>
    private bool _nurAnzeigen;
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

    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
    /// <summary>
    /// Kept equal to the negation of NurAnzeigen by SetNurAnzeigen. Nothing else in this class
    /// writes it.
    /// </summary>
    private bool _nurAnzeigenInvers;
    public bool NurAnzeigenInvers
    {
        get => _nurAnzeigenInvers;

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

    public const string TextPropertyName = "Text";
    private string _text = string.Empty;
    public string Text
    {
        get => _text;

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
    /// The caption below and its shortcut text are chosen together by SetToolTipText from
    /// NurAnzeigen. Both stay empty until the first load.
    /// </summary>
    public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
    private string _ButtonTextAendernAnzeigen = string.Empty;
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

    public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
    private string _buttonTextAendernAnzeigenShortcut = string.Empty;
    public string ButtonTextAendernAnzeigenShortcut
    {
        get => _buttonTextAendernAnzeigenShortcut;

        set
        {
            if (_buttonTextAendernAnzeigenShortcut == value)
            {
                return;
            }

            _buttonTextAendernAnzeigenShortcut = value;
            OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
        }
    }

    public const string FontFamilyPropertyName = "FontFamily";
    /// <summary>
    /// Initialised from the global user configuration when the instance is created, and read from
    /// there again on each OnLoaded.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    public string FontFamily
    {
        get => _fontFamily;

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

    public const string AdminModusPropertyName = "AdminModus";
    /// <summary>
    /// Null means no configuration has been loaded yet, and OnLoaded uses that to decide whether to
    /// read data. GetELMKonfiguration sets false for targets 10 and 20 and true for any other
    /// target. OnChangeZielsystem sets false for 10 and 20 and true for 30 and 40. InitData returns
    /// it to null.
    /// </summary>
    private bool? _adminModus;
    public bool? AdminModus
    {
        get => _adminModus;

        set
        {
            if (_adminModus == value)
            {
                return;
            }

            _adminModus = value;
            OnPropertyChanged(AdminModusPropertyName);

            // In view-only mode the URL can never be edited. Otherwise null means not editable,
            // and true or false is passed on unchanged.
            if (NurAnzeigen == true)
            {
                // NurAnzeigen is read only at the moment AdminModus changes. A later change of
                // NurAnzeigen on its own does not recompute EndpointUrlEnabled.
                EndpointUrlEnabled = false;
            }
            else
            {
                //Bearbeitung
                if (_adminModus == null)
                {
                    EndpointUrlEnabled = false;
                }
                else
                {
                    EndpointUrlEnabled = AdminModus.Value;
                }
            }
        }
    }

    public const string ListZielsystemPropertyName = "ListZielsystem";
    /// <summary>
    /// GetListZielsystem and InitData clear and refill this same instance instead of assigning a
    /// new one. The setter's change notification is therefore not raised on those paths, and
    /// consumers follow the collection's own change events.
    /// </summary>
    private ObservableCollection<AOLOELMKonfigurationZielsystem> _listZielsystem = [];
    public ObservableCollection<AOLOELMKonfigurationZielsystem> ListZielsystem
    {
        get => _listZielsystem;

        set
        {
            if (_listZielsystem == value)
            {
                return;
            }

            _listZielsystem = value;
            OnPropertyChanged(ListZielsystemPropertyName);
        }
    }

    public const string ZielsystemSelectedItemPropertyName = "ZielsystemSelectedItem";
    /// <summary>
    /// The selected entry of the target list. Its setter is where a user's choice turns into a
    /// database write through OnChangeZielsystem.
    /// </summary>
    private AOLOELMKonfigurationZielsystem _zielsystemSelectedItem;
    public AOLOELMKonfigurationZielsystem ZielsystemSelectedItem
    {
        get => _zielsystemSelectedItem;

        set
        {
            if (_zielsystemSelectedItem == value)
            {
                return;
            }

            _zielsystemSelectedItem = value;
            OnPropertyChanged(ZielsystemSelectedItemPropertyName);

            // A non-null selection made by the user saves at once, through OnChangeZielsystem.
            // Setting null, as the reset commands do first, only clears the selection and touches
            // no data.
            if (_zielsystemSelectedItem != null)
            {
                if (MOnChangeZielsystemInaktif == false)
                {
                    //Aktuelle Einstellungen löschen
                    OnChangeZielsystem(_zielsystemSelectedItem.ID);
                }
            }
        }
    }

    public const string ZielsystemIDPropertyName = "ZielsystemID";
    /// <summary>
    /// The target system as stored in the configuration. GetELMKonfiguration sets it and InitData
    /// resets it to 0. GetListZielsystem filters by it, and ValidationDetail checks the URL only
    /// for 30 and 40. With 0, neither applies a rule: the list keeps every entry and the URL is
    /// never flagged.
    /// </summary>
    private int _zielsystemID;
    public int ZielsystemID
    {
        get => _zielsystemID;

        set
        {
            if (_zielsystemID == value)
            {
                return;
            }

            _zielsystemID = value;
            OnPropertyChanged(ZielsystemIDPropertyName);
        }
    }

    public const string EndpointUrlPropertyName = "EndpointUrl";
    /// <summary>
    /// Holds the URL exactly as typed. It is sent unchanged with pings and compatibility checks and
    /// saved on focus loss. OnChangeZielsystem also copies it into the row when switching while
    /// AdminModus is already true and the new target is 30 or 40.
    /// </summary>
    private string _endpointUrl = string.Empty;
    public string EndpointUrl
    {
        get => _endpointUrl;

        set
        {
            if (_endpointUrl == value)
            {
                return;
            }

            _endpointUrl = value;
            OnPropertyChanged(EndpointUrlPropertyName);
        }
    }

    public const string EndpointUrlEnabledPropertyName = "EndpointUrlEnabled";
    /// <summary>
    /// Written only by the AdminModus setter. To change when the URL may be edited, change the rule
    /// in that setter.
    /// </summary>
    private bool _endpointUrlEnabled;
    public bool EndpointUrlEnabled
    {
        get => _endpointUrlEnabled;

        set
        {
            if (_endpointUrlEnabled == value)
            {
                return;
            }

            _endpointUrlEnabled = value;
            OnPropertyChanged(EndpointUrlEnabledPropertyName);
        }
    }

    public const string ClientCertificatePropertyName = "ClientCertificate";
    /// <summary>
    /// Comes from the loaded transmitter configuration. It is passed into every ping and
    /// compatibility request and is opened by the client certificate command. ClientZertifikatText
    /// is its summary from GetZertifikatText and is always set together with it.
    /// </summary>
    private X509Certificate2? _clientCertificate;
    public X509Certificate2? ClientCertificate
    {
        get => _clientCertificate;

        set
        {
            if (_clientCertificate == value)
            {
                return;
            }

            _clientCertificate = value;
            OnPropertyChanged(ClientCertificatePropertyName);
        }
    }

    public const string ClientZertifikatTextPropertyName = "ClientZertifikatText";
    private string _clientZertifikatText = string.Empty;
    public string ClientZertifikatText
    {
        get => _clientZertifikatText;

        set
        {
            if (_clientZertifikatText == value)
            {
                return;
            }

            _clientZertifikatText = value;
            OnPropertyChanged(ClientZertifikatTextPropertyName);
        }
    }

    public const string ServiceCertificatePropertyName = "ServiceCertificate";
    /// <summary>
    /// Set together with ServiceZertifikatText in GetELMKonfiguration and cleared with it in
    /// InitData. While it is null, the service certificate command does nothing.
    /// </summary>
    private X509Certificate2? _serviceCertificate;
    public X509Certificate2? ServiceCertificate
    {
        get => _serviceCertificate;

        set
        {
            if (_serviceCertificate == value)
            {
                return;
            }

            _serviceCertificate = value;
            OnPropertyChanged(ServiceCertificatePropertyName);
        }
    }

    public const string ServiceZertifikatTextPropertyName = "ServiceZertifikatText";
    private string _serviceZertifikatText = string.Empty;
    public string ServiceZertifikatText
    {
        get => _serviceZertifikatText;

        set
        {
            if (_serviceZertifikatText == value)
            {
                return;
            }

            _serviceZertifikatText = value;
            OnPropertyChanged(ServiceZertifikatTextPropertyName);
        }
    }

    //ELM 5.0

    public const string MonitoringIDPropertyName = "MonitoringID";
    /// <summary>
    /// Sent with every ping and compatibility request, with an empty value turned into null. It is
    /// saved when either field loses focus, but only the monitoring ID handler trims it.
    /// </summary>
    private string _monitoringID = string.Empty;
    public string MonitoringID
    {
        get => _monitoringID;

        set
        {
            if (_monitoringID == value)
            {
                return;
            }

            _monitoringID = value;
            OnPropertyChanged(MonitoringIDPropertyName);
        }
    }

    public const string ModusPropertyName = "Modus";
    private int _modus;
    public int Modus
    {
        get => _modus;

        set
        {
            if (_modus == value)
            {
                return;
            }

            _modus = value;
            OnPropertyChanged(ModusPropertyName);
        }
    }

    public const string IOPOperand2PropertyName = "IOPOperand2";
    /// <summary>
    /// Loaded from the configuration and sent only with the compatibility check. No method in this
    /// class writes it back to the database.
    /// </summary>
    private decimal _iopOperand2;
    public decimal IOPOperand2
    {
        get => _iopOperand2;

        set
        {
            if (_iopOperand2 == value)
            {
                return;
            }

            _iopOperand2 = value;
            OnPropertyChanged(IOPOperand2PropertyName);
        }
    }

    public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
    /// <summary>
    /// ValidateProperties recomputes this after every indexer query. Both focus-loss handlers write
    /// to the database only while it is true.
    /// </summary>
    private bool _allPropertiesValid;
    public bool AllPropertiesValid
    {
        get => _allPropertiesValid;

        set
        {
            if (_allPropertiesValid == value)
            {
                return;
            }

            _allPropertiesValid = value;
            OnPropertyChanged(AllPropertiesValidPropertyName);
        }
    }

    private string MErrorElement = string.Empty;
    private string MErrorText = string.Empty;

    public const string NullTextPropertyName = "NullText";
    /// <summary>
    /// Starts with the mandatory-field text from the resources.
    /// </summary>
    private string _nullText = AOResource.TXT_Pflichtfeld;
    public string NullText
    {
        get => _nullText;

        set
        {
            if (_nullText == value)
            {
                return;
            }

            _nullText = value;
            OnPropertyChanged(NullTextPropertyName);
        }
    }

    #endregion Properties

    #region Methods
    /// <summary>
    /// Read only by the ZielsystemSelectedItem setter. OnChangeZielsystem sets it around its own
    /// work, and InitData clears it.
    /// </summary>
    private bool MOnChangeZielsystemInaktif = false;

    /// <summary>
    /// Data is loaded only while AdminModus is null. That holds on the first load and after
    /// AOCleanup. A second Loaded event on the same instance keeps the values already on screen.
    /// </summary>
    private void OnLoaded()
    {
        // Read again on each load, so a font changed in the global user configuration since
        // construction is picked up.
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        // Permissions are set before SetToolTipText, because the button text depends on
        // NurAnzeigen.
        SetNurAnzeigen();

        //Es wird bereinigt
        if (AdminModus == null)
        {
            // The configuration must be read before the list is built, because GetListZielsystem
            // filters by the ZielsystemID set here. In the other order, the first load would
            // filter by 0 and show every entry.
            GetELMKonfiguration();
            GetListZielsystem();
        }

        // The title and captions are set on every load, even when the loaded data was kept.
        SetTitel();
        SetToolTipText();

        AALGlobal.SetMouseCursorToNull();
    }

    private void AbbruchExecute()
    {

        // Nothing is saved here. Changes are stored as they are made, either by a target switch or
        // when a field loses focus.
        CloseFenster();
    }

    /// <summary>
    /// Resets the target to production (10). The selection is cleared first, so the following
    /// switch is not hidden by the unchanged-value check in the setter. The list is rebuilt
    /// afterwards because which entries it hides depends on the new ZielsystemID.
    /// </summary>
    private void ZurueckProduktionExecute()
    {
        try
        {
            //Aktuelle Einstellungen löschen
            ZielsystemSelectedItem = null;

            //Standarteinstellung laden
            OnChangeZielsystem(10);

            // The rebuild must come after OnChangeZielsystem, because that call's reload sets the
            // ZielsystemID this filter reads. Done earlier, the list would still reflect the
            // previous target.
            GetListZielsystem();

            //Nur wenn Zertifikate nicht vorhanden sind
            if (!AOUTools.CheckELMZertifikate())
            {
                GetELMKonfiguration();
            }
        }
        catch (Exception ex)
        {
            // Errors are only logged, and no message box is shown.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Same steps as the production reset, but with showcase (20) as the target.
    /// </summary>
    private void ZurueckShowcaseExecute()
    {
        try
        {
            //Aktuelle Einstellungen löschen
            ZielsystemSelectedItem = null;

            //Standarteinstellung laden
            OnChangeZielsystem(20);

            // Same ordering rule as the production reset: rebuild the list only after the target
            // switch has reloaded ZielsystemID.
            GetListZielsystem();

            //Nur wenn Zertifikate nicht vorhanden sind
            if (!AOUTools.CheckELMZertifikate())
            {
                GetELMKonfiguration();
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Opens the password dialog, and only on DialogResult true switches to the RefApps target
    /// (30). The opacity message is sent before the dialog, and the finally block always restores
    /// it to 100, even after an error.
    /// </summary>
    private void EndpointURLExecute()
    {
        // Becomes true only when the dialog reports DialogResult true. The target switch below
        // depends on nothing else.
        bool LIsPWRight = false;

        // The opacity message sent first carries the current global opacity value, before the
        // modal dialog opens. The finally block later sends 100.
        try
        {
            //Opacity beim Fenster auf max setzen
            _ = IMessengerExtensions.Send(WeakReferenceMessenger.Default, new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

            WIKennwortAbfrageWindow LKennwortAbfrageWindow = new();
            WIKennwortAbfrageViewModel? LKennwortAbfrageViewModel = null;

            // The type test is exact, so a DataContext of any other type, including a derived one,
            // is replaced by a new view model.
            if (LKennwortAbfrageWindow.DataContext != null && LKennwortAbfrageWindow.DataContext.GetType() == typeof(WIKennwortAbfrageViewModel))
            {
                LKennwortAbfrageViewModel = (WIKennwortAbfrageViewModel)LKennwortAbfrageWindow.DataContext;
            }
            else
            {
                LKennwortAbfrageViewModel = new();
                LKennwortAbfrageWindow.DataContext = LKennwortAbfrageViewModel;
            }

            // The title and prompt text are set before the dialog is shown, because ShowDialog
            // blocks until it closes.
            LKennwortAbfrageWindow.Title = AOResource.TXT_Kennwortabfrage;
            LKennwortAbfrageViewModel.Text = AOResource.TXT_Transmitter_AdminModus_Text1;

            //Hier Fix geholt - erst ab Version 2.x aktiv
            LKennwortAbfrageViewModel.InputAltesKennwort = "<ADMIN_PASSWORD>";
            LKennwortAbfrageViewModel.StartGalneLorPWAbfrage = true;
            // With the main window as owner, the dialog is centred on it and stays in front of it.
            LKennwortAbfrageWindow.Owner = Application.Current.MainWindow;
            LKennwortAbfrageWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            LKennwortAbfrageViewModel.StartOwnerWindow = LKennwortAbfrageWindow; //Nur für den Send Befehl

            // ShowDialog blocks until the window closes. Its return value is ignored, and
            // DialogResult is read from the window afterwards.
            _ = LKennwortAbfrageWindow.ShowDialog();
            bool? LDialogResult = LKennwortAbfrageWindow.DialogResult;

            if (LDialogResult == true)
            {
                LIsPWRight = true;
            }

            // A cancelled or closed dialog leaves the current target and data untouched.
            if (LIsPWRight == true)
            {
                //Aktuelle Einstellungen löschen
                ZielsystemSelectedItem = null;

                //Standarteinstellung laden
                OnChangeZielsystem(AALGlobal.AALELMKonfigurationZielSystem.ID30.DefaultInt);

                // By this point OnChangeZielsystem has switched to target 30. When coming from 10
                // or 20, AdminModus was false during that call, so the default URL and monitoring
                // ID were written; when coming from 40, the values on screen were kept.
                GetListZielsystem();

                //Nur wenn Zertifikate nicht vorhanden sind
                if (!AOUTools.CheckELMZertifikate())
                {
                    GetELMKonfiguration();
                }
            }

            LKennwortAbfrageWindow = null;
            LKennwortAbfrageViewModel = null;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
        finally
        {
            //Opacity beim Fenster wieder auf max setzen
            _ = IMessengerExtensions.Send(WeakReferenceMessenger.Default, new OpacityChangedUCMainModuleViewModelMessage(100));
        }
    }

    private void RefAppsELM4Execute()
    {
        //Nur Refapps Url 
        EndpointUrl = AALGlobal.GLELMKonfiguration_Version_4_0.RefApps2_EndpointURL;

        // Only the on-screen URL changes here, and nothing is written to the database. The message
        // names the field the view should focus.
        string LFieldName = "textURLDistributors";
        _ = IMessengerExtensions.Send(WeakReferenceMessenger.Default, new SetFocusEelementUCElektronischeLohnmeldungKonfigurationViewMessage(LFieldName));
    }

    private void RefAppsELM5Execute()
    {
        //Nur Refapps Url 
        EndpointUrl = AALGlobal.GLELMKonfiguration_Version_5_0.RefApps2_EndpointURL;

        // Same as the version 4 command, but with the version 5 RefApps URL.
        string LFieldName = "textURLDistributors";
        _ = IMessengerExtensions.Send(WeakReferenceMessenger.Default, new SetFocusEelementUCElektronischeLohnmeldungKonfigurationViewMessage(LFieldName));
    }

    private void QulitytoolELM5Execute()
    {
        //Nur Refapps Url 
        EndpointUrl = AALGlobal.GLELMKonfiguration_Version_5_0.Qulitytool_EndpointURL;

        // Same pattern, with the version 5 quality tool URL.
        string LFieldName = "textURLDistributors";
        _ = IMessengerExtensions.Send(WeakReferenceMessenger.Default, new SetFocusEelementUCElektronischeLohnmeldungKonfigurationViewMessage(LFieldName));
    }

    /// <summary>
    /// Always true, so the ping button stays enabled whatever is loaded.
    /// </summary>
    public bool PingCanExecute()
    {
        return true;
    }

    /// <summary>
    /// A version of 40 uses the transmitter API version 4. Any other value falls through to version
    /// 5.
    /// </summary>
    private void PingExecute()
    {
        //ELM4 -ELM-3.4.0-Brirelio_Transmitter_API_v4
        if (AALGlobal.GLELMVersion == 40)
        {
            // Only the exact value 40 selects version 4. Any other value, for example 50 or 0,
            // runs the version 5 ping.
            PingExecute_ELM4();
            return;
        }

        //ELM5
        PingExecute_ELM5();
    }

    /// <summary>
    /// Sends a ping and records it as a test job: first a header row, then a detail row in a
    /// separate context. The detail row needs the job ID that the saved header returns, so the
    /// order cannot change. An empty monitoring ID is passed as null.
    /// </summary>
    private void PingExecute_ELM4()
    {
        // The request is built from the values on screen, not from the database, so unsaved edits
        // to the URL and monitoring ID are what gets tested.
        AOTransStrukELMEinstellungen LTransStruk = new();

        if (!string.IsNullOrEmpty(MonitoringID))
        {
            LTransStruk.MonitoringID = MonitoringID;
        }
        else
        {
            LTransStruk.MonitoringID = null;
        }

        LTransStruk.URLDistributor = EndpointUrl;
        LTransStruk.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.ELM;
        LTransStruk.ClientCertification = ClientCertificate;
        LTransStruk.ServiceCertification = ServiceCertificate;
        LTransStruk.XMLDateiPfadUndName = string.Empty;

        //Request Response für
        AALGlobal.GLRequest = string.Empty;
        AALGlobal.GLResponse = string.Empty;
        AALGlobal.GLRequestXMLNurSign = string.Empty;
        AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

        // The global request and response fields were emptied just above. Whatever the transmitter
        // call leaves in them is copied into the detail row, so that row holds only this call's
        // exchange.
        try
        {

            // Set before the call. On the success path it is reset before the first message box
            // appears.
            AALGlobal.SetMouseCursorToWait();

            //Request

            DateTime LJobStart = DateTime.Now;

            Brirelio.Transmitter._20130514.AOTransStrukELMPing LELMPing = AOLOELM.Ping(LTransStruk);

            // Start and end times bracket only the transmitter call, not the database writes that
            // follow.
            DateTime LJobEnde = DateTime.Now;

            //Jobkopf speichern
            AMAMOLOTransmitterJobKopf LJobKopf = new()
            {
                AMAKJJahr = AALGlobal.GLLOKalenderJahr,
                AMATKInterneBezeichnung = string.Empty,
                AMAMTKJobDatum = DateTime.Now,
                AMATKELMVersion = "4.0",
                AMATKVorgangsTyp = (int)AALGlobal.IOP.VorgangsTyp100Ping,
                AMATKELMVerfahren = (int)AALGlobal.IOP.ELMVerfahren0,
                AMATKTestMeldung = true,
                AMAMTKSubstitionJobID = null,
                AMAMTKJobKey = string.Empty,
                AMAMTKDeclareID = string.Empty
            };

            // The header's date comes from a fresh DateTime.Now, so it can differ slightly from
            // the start and end times stored in the detail.
            AMAMOLOTransmitterJobKopf? LJobKopfSingle = null;

            // Header and detail are saved through two separate contexts. If the detail save fails,
            // the header stays saved.
            using (AOMandantLohnContextCore LMandantContext = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(LMandantContext);

                LJobKopfSingle = AMADBLOTransmitterJobKopf.Insert(LMandantContext, LJobKopf);

                _ = LMandantContext.SaveChanges();
            }

            // If the header insert gives nothing back, no detail row is written. The result is
            // still shown.
            if (LJobKopfSingle != null)
            {
                AMAMOLOTransmitterJobDetail LJobDetail = new()
                {
                    AMAKJJahr = LJobKopfSingle.AMAKJJahr,
                    AMATKJobID = LJobKopfSingle.AMATKJobID,
                    AMATDJobStart = LJobStart,
                    AMATDJobEnde = LJobEnde,
                    AMATDBrirelioFunktion = (int)AALGlobal.IOP.BrirelioFunktion1Ping,
                    AMATDRequestID = string.Empty,
                    AMATDResponseID = string.Empty,
                    AMATDRequest = AALGlobal.GLRequest,
                    AMATDResponse = AALGlobal.GLResponse,
                    //XML nicht Verschlüsselt
                    AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt
                };

                using (AOMandantLohnContextCore LClientContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(LClientContext);

                    AMADBLOTransmitterJobDetail.Insert(LClientContext, LJobDetail);

                    _ = LClientContext.SaveChanges();
                }
            }

            // The cursor is reset only on the success path. An exception here is only logged, and
            // the wait cursor stays.
            AALGlobal.SetMouseCursorToNull();

            // Success needs both PingOK and a response object. If PingOK is true but Response is
            // null, the error box with Fehlermeldung is shown.
            if (LELMPing.PingOK && LELMPing.Response != null)
            {
                System.Text.StringBuilder LSb = new();
                LSb.AppendLine(AOResource.VAL_PING_Zeitunderschied01);
                LSb.AppendLine("");
                // Client and server times use the default DateTime format of the current culture.
                LSb.AppendLine(AOResource.VAL_PING_Zeitunderschied03 + ": " + LELMPing.SystemzeitClient.ToString());
                LSb.AppendLine(AOResource.VAL_PING_Zeitunderschied04 + ": " + LELMPing.SystemzeitServer.ToString());

                _ = WinUIMessageBox.Show(Application.Current.MainWindow, LSb.ToString(), AOResource.MSG_BOX_PingTest_Titel, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                _ = WinUIMessageBox.Show(Application.Current.MainWindow, LELMPing.Fehlermeldung, AOResource.MSG_BOX_PingTest_Titel, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            //Warnung - Systemzeitdifferenz
            if (!string.IsNullOrEmpty(LELMPing.Warnung))
            {
                // The warning is checked independently of the result, so it can follow either the
                // success box or the error box.
                _ = WinUIMessageBox.Show(Application.Current.MainWindow, LELMPing.Warnung, "Systemzeitdifferenz Warnung", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        catch (Exception ex)
        {
            // Any exception, from the call or from the database, is only logged, and no message
            // box appears.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Same steps as the version 4 ping, using the version 5 transmitter and logged as ELM version
    /// "5.0".
    /// </summary>
    private void PingExecute_ELM5()
    {
        // The request setup matches the version 4 ping. Only the transmitter call and the logged
        // version string differ.
        AOTransStrukELMEinstellungen LTransStruk = new();

        if (!string.IsNullOrEmpty(MonitoringID))
        {
            LTransStruk.MonitoringID = MonitoringID;
        }
        else
        {
            LTransStruk.MonitoringID = null;
        }

        LTransStruk.URLDistributor = EndpointUrl;
        LTransStruk.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.ELM;
        LTransStruk.ClientCertification = ClientCertificate;
        LTransStruk.ServiceCertification = ServiceCertificate;
        LTransStruk.XMLDateiPfadUndName = string.Empty;

        //Request Response für
        AALGlobal.GLRequest = string.Empty;
        AALGlobal.GLResponse = string.Empty;
        AALGlobal.GLRequestXMLNurSign = string.Empty;
        AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

        try
        {

            AALGlobal.SetMouseCursorToWait();

            //Request

            DateTime LJobStart = DateTime.Now;

            //ELM 5
            Brirelio.Transmitter._20200220.AOTransStrukELMPing LELMPing = AOLOELMV5_1.Ping(LTransStruk);

            // The version 5 call returns its own ping result type, but it is read the same way as
            // in version 4.
            DateTime LJobEnde = DateTime.Now;

            //Jobkopf speichern
            AMAMOLOTransmitterJobKopf LJobKopf = new()
            {
                AMAKJJahr = AALGlobal.GLLOKalenderJahr,
                AMATKInterneBezeichnung = string.Empty,
                AMAMTKJobDatum = DateTime.Now,
                AMATKELMVersion = "5.0",
                AMATKVorgangsTyp = (int)AALGlobal.IOP.VorgangsTyp100Ping,
                AMATKELMVerfahren = (int)AALGlobal.IOP.ELMVerfahren0,
                AMATKTestMeldung = true,
                AMAMTKSubstitionJobID = null,
                AMAMTKJobKey = string.Empty,
                AMAMTKDeclareID = string.Empty
            };

            AMAMOLOTransmitterJobKopf? LJobKopfSingle = null;

            using (AOMandantLohnContextCore LMandantContext = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(LMandantContext);

                LJobKopfSingle = AMADBLOTransmitterJobKopf.Insert(LMandantContext, LJobKopf);

                _ = LMandantContext.SaveChanges();
            }

            if (LJobKopfSingle != null)
            {
                AMAMOLOTransmitterJobDetail LJobDetail = new()
                {
                    AMAKJJahr = LJobKopfSingle.AMAKJJahr,
                    AMATKJobID = LJobKopfSingle.AMATKJobID,
                    AMATDJobStart = LJobStart,
                    AMATDJobEnde = LJobEnde,
                    AMATDBrirelioFunktion = (int)AALGlobal.IOP.BrirelioFunktion1Ping,
                    AMATDRequestID = string.Empty,
                    AMATDResponseID = string.Empty,
                    AMATDRequest = AALGlobal.GLRequest,
                    AMATDResponse = AALGlobal.GLResponse,
                    //XML nicht Verschlüsselt
                    AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt
                };

                using (AOMandantLohnContextCore LClientContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(LClientContext);

                    AMADBLOTransmitterJobDetail.Insert(LClientContext, LJobDetail);

                    _ = LClientContext.SaveChanges();
                }
            }

            AALGlobal.SetMouseCursorToNull();

            if (LELMPing.PingOK && LELMPing.Response != null)
            {
                System.Text.StringBuilder LSb = new();
                LSb.AppendLine(AOResource.VAL_PING_Zeitunderschied01);
                LSb.AppendLine("");
                LSb.AppendLine(AOResource.VAL_PING_Zeitunderschied03 + ": " + LELMPing.SystemzeitClient.ToString());
                LSb.AppendLine(AOResource.VAL_PING_Zeitunderschied04 + ": " + LELMPing.SystemzeitServer.ToString());

                _ = WinUIMessageBox.Show(Application.Current.MainWindow, LSb.ToString(), AOResource.MSG_BOX_PingTest_Titel, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                _ = WinUIMessageBox.Show(Application.Current.MainWindow, LELMPing.Fehlermeldung, AOResource.MSG_BOX_PingTest_Titel, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            //Warnung - Systemzeitdifferenz
            if (!string.IsNullOrEmpty(LELMPing.Warnung))
            {
                _ = WinUIMessageBox.Show(Application.Current.MainWindow, LELMPing.Warnung, "Systemzeitdifferenz Warnung", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        catch (Exception ex)
        {
            // Errors are logged without a message box, as in the version 4 ping.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Always true, like PingCanExecute, so the button is never disabled by the command.
    /// </summary>
    public bool InteroperabilitaetCanExecute()
    {
        return true;
    }

    private void InteroperabilitaetExecute()
    {
        //ELM4 -ELM-3.4.0-Brirelio_Transmitter_API_v4
        if (AALGlobal.GLELMVersion == 40)
        {
            // Same version rule as PingExecute: only 40 selects version 4, and every other value
            // runs version 5.
            InteroperabilitaetExecute_ELM4();
            return;
        }

        //ELM5
        InteroperabilitaetExecute_ELM5();
    }

    /// <summary>
    /// Runs the compatibility check with IOPOperand2 and logs it as a test job with type 110. It
    /// runs only when CheckELMZertifikate returns false; otherwise it does nothing and shows
    /// nothing.
    /// </summary>
    private void InteroperabilitaetExecute_ELM4()
    {
        //Nur wenn Einstellungen vorhanden sind
        if (!AOUTools.CheckELMZertifikate())
        {
            AOTransStrukELMEinstellungen LTransStruk = new();

            if (!string.IsNullOrEmpty(MonitoringID))
            {
                LTransStruk.MonitoringID = MonitoringID;
            }
            else
            {
                LTransStruk.MonitoringID = null;
            }

            // The compatibility check is the only request in this class that carries IOPOperand2.
            // The ping leaves it at its default.
            LTransStruk.IOPOperand2 = IOPOperand2;
            LTransStruk.URLDistributor = EndpointUrl;
            LTransStruk.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.ELM;
            LTransStruk.ClientCertification = ClientCertificate;
            LTransStruk.ServiceCertification = ServiceCertificate;
            LTransStruk.XMLDateiPfadUndName = string.Empty;

            //Request Response für
            AALGlobal.GLRequest = string.Empty;
            AALGlobal.GLResponse = string.Empty;
            AALGlobal.GLRequestXMLNurSign = string.Empty;
            AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

            try
            {

                AALGlobal.SetMouseCursorToWait();

                //Request
                DateTime LJobStart = DateTime.Now;

                // Only the call and its result type differ from the ping. The request fields and
                // the cleared globals are prepared in the same way.
                Brirelio.Transmitter._20130514.AOTransStrukELMInteroperabilitaet LELMInteroperabilitaet =
                    AOLOELM.Interoperabilitaet(LTransStruk);

                DateTime LJobEnde = DateTime.Now;

                //Jobkopf speichern
                AMAMOLOTransmitterJobKopf LJobKopf = new()
                {
                    AMAKJJahr = AALGlobal.GLLOKalenderJahr,
                    AMATKInterneBezeichnung = string.Empty,
                    AMAMTKJobDatum = DateTime.Now,
                    AMATKELMVersion = "4.0",
                    AMATKVorgangsTyp = (int)AALGlobal.IOP.VorgangsTyp110Operand2,
                    AMATKELMVerfahren = (int)AALGlobal.IOP.ELMVerfahren0,
                    AMATKTestMeldung = true,
                    AMAMTKSubstitionJobID = null,
                    AMAMTKJobKey = string.Empty,
                    AMAMTKDeclareID = string.Empty
                };

                AMAMOLOTransmitterJobKopf? LJobKopfSingle = null;

                using (AOMandantLohnContextCore LMandantContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(LMandantContext);

                    LJobKopfSingle = AMADBLOTransmitterJobKopf.Insert(LMandantContext, LJobKopf);

                    _ = LMandantContext.SaveChanges();
                }

                if (LJobKopfSingle != null)
                {
                    // The detail row uses the operand-check function code instead of the ping
                    // code, while the header uses type 110.
                    AMAMOLOTransmitterJobDetail LJobDetail = new()
                    {
                        AMAKJJahr = LJobKopfSingle.AMAKJJahr,
                        AMATKJobID = LJobKopfSingle.AMATKJobID,
                        AMATDJobStart = LJobStart,
                        AMATDJobEnde = LJobEnde,
                        AMATDBrirelioFunktion = (int)AALGlobal.IOP.BrirelioFunktion2Operand2,
                        AMATDRequestID = string.Empty,
                        AMATDResponseID = string.Empty,
                        AMATDRequest = AALGlobal.GLRequest,
                        AMATDResponse = AALGlobal.GLResponse,
                        //XML nicht Verschlüsselt
                        AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt
                    };

                    using (AOMandantLohnContextCore LClientContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(LClientContext);

                        AMADBLOTransmitterJobDetail.Insert(LClientContext, LJobDetail);

                        _ = LClientContext.SaveChanges();
                    }
                }

                AALGlobal.SetMouseCursorToNull();
                // Unlike the ping, success depends on InteroperabilitaetOK alone, and no response
                // object is checked.
                if (LELMInteroperabilitaet.InteroperabilitaetOK)
                {
                    _ = WinUIMessageBox.Show(Application.Current.MainWindow, "Die Systemvorausetzung wurde erfolgreich geprüft", "Systemvoraussetzungen prüfen", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    _ = WinUIMessageBox.Show(Application.Current.MainWindow, LELMInteroperabilitaet.Fehlermeldung, "Systemvoraussetzungen Fehler", MessageBoxButton.OK, MessageBoxImage.Error);
                }

                //Warnung - Systemzeitdifferenz
                if (!string.IsNullOrEmpty(LELMInteroperabilitaet.Warnung))
                {
                    _ = WinUIMessageBox.Show(Application.Current.MainWindow, LELMInteroperabilitaet.Warnung, "Systemzeitdifferenz Warnung", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex1)
            {
                // Unlike the ping, errors here are shown to the user with the exception message,
                // and the cursor is reset.
                AALGlobal.SetMouseCursorToNull();
                _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex1.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // The finally block resets the cursor on every path, so on success and on error it
                // is reset twice, with no further effect.
                AALGlobal.SetMouseCursorToNull();
            }
        }
    }

    /// <summary>
    /// Same steps as the version 4 compatibility check, using the version 5 transmitter and logged
    /// as "5.0".
    /// </summary>
    private void InteroperabilitaetExecute_ELM5()
    {
        //Nur wenn Einstellungen vorhanden sind
        if (!AOUTools.CheckELMZertifikate())
        {
            // Nothing is sent or shown when CheckELMZertifikate returns true, the same as in
            // version 4.
            AOTransStrukELMEinstellungen LTransStruk = new();

            if (!string.IsNullOrEmpty(MonitoringID))
            {
                LTransStruk.MonitoringID = MonitoringID;
            }
            else
            {
                LTransStruk.MonitoringID = null;
            }

            // The operand is sent from the screen value loaded by GetELMKonfiguration.
            LTransStruk.IOPOperand2 = IOPOperand2;
            LTransStruk.URLDistributor = EndpointUrl;
            LTransStruk.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.ELM;
            LTransStruk.ClientCertification = ClientCertificate;
            LTransStruk.ServiceCertification = ServiceCertificate;
            LTransStruk.XMLDateiPfadUndName = string.Empty;

            //Request Response für
            AALGlobal.GLRequest = string.Empty;
            AALGlobal.GLResponse = string.Empty;
            AALGlobal.GLRequestXMLNurSign = string.Empty;
            AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

            try
            {

                AALGlobal.SetMouseCursorToWait();

                //Request
                DateTime LJobStart = DateTime.Now;

                //ELM 5
                Brirelio.Transmitter._20200220.AOTransStrukELMInteroperabilitaet LELMInteroperabilitaet =
                    AOLOELMV5_1.Interoperabilitaet(LTransStruk);

                DateTime LJobEnde = DateTime.Now;

                //Jobkopf speichern
                AMAMOLOTransmitterJobKopf LJobKopf = new()
                {
                    AMAKJJahr = AALGlobal.GLLOKalenderJahr,
                    AMATKInterneBezeichnung = string.Empty,
                    AMAMTKJobDatum = DateTime.Now,
                    AMATKELMVersion = "5.0",
                    AMATKVorgangsTyp = (int)AALGlobal.IOP.VorgangsTyp110Operand2,
                    AMATKELMVerfahren = (int)AALGlobal.IOP.ELMVerfahren0,
                    AMATKTestMeldung = true,
                    AMAMTKSubstitionJobID = null,
                    AMAMTKJobKey = string.Empty,
                    AMAMTKDeclareID = string.Empty
                };

                AMAMOLOTransmitterJobKopf? LJobKopfSingle = null;

                using (AOMandantLohnContextCore LMandantContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(LMandantContext);

                    LJobKopfSingle = AMADBLOTransmitterJobKopf.Insert(LMandantContext, LJobKopf);

                    _ = LMandantContext.SaveChanges();
                }

                if (LJobKopfSingle != null)
                {
                    AMAMOLOTransmitterJobDetail LJobDetail = new()
                    {
                        AMAKJJahr = LJobKopfSingle.AMAKJJahr,
                        AMATKJobID = LJobKopfSingle.AMATKJobID,
                        AMATDJobStart = LJobStart,
                        AMATDJobEnde = LJobEnde,
                        AMATDBrirelioFunktion = (int)AALGlobal.IOP.BrirelioFunktion2Operand2,
                        AMATDRequestID = string.Empty,
                        AMATDResponseID = string.Empty,
                        AMATDRequest = AALGlobal.GLRequest,
                        AMATDResponse = AALGlobal.GLResponse,
                        //XML nicht Verschlüsselt
                        AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt
                    };

                    using (AOMandantLohnContextCore LClientContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(LClientContext);

                        AMADBLOTransmitterJobDetail.Insert(LClientContext, LJobDetail);

                        _ = LClientContext.SaveChanges();
                    }
                }

                AALGlobal.SetMouseCursorToNull();
                if (LELMInteroperabilitaet.InteroperabilitaetOK)
                {
                    _ = WinUIMessageBox.Show(Application.Current.MainWindow, "Die Systemvorausetzung wurde erfolgreich geprüft", "Systemvoraussetzungen prüfen", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    _ = WinUIMessageBox.Show(Application.Current.MainWindow, LELMInteroperabilitaet.Fehlermeldung, "Systemvoraussetzungen Fehler", MessageBoxButton.OK, MessageBoxImage.Error);
                }

                //Warnung - Systemzeitdifferenz
                if (!string.IsNullOrEmpty(LELMInteroperabilitaet.Warnung))
                {
                    _ = WinUIMessageBox.Show(Application.Current.MainWindow, LELMInteroperabilitaet.Warnung, "Systemzeitdifferenz Warnung", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex1)
            {
                AALGlobal.SetMouseCursorToNull();
                // As in version 4, the exception message is shown to the user rather than logged.
                _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex1.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
    }

    private void EditValueChangingZielsystemExecute(DevExpress.Xpf.Editors.EditValueChangingEventArgs? pParameter)
    {
        bool LChangeOK = false;

        try
        {
            // A null argument does nothing, and the change goes ahead.
            if (pParameter != null)
            {
                // Convert.ToInt32 returns 0 for a null old or new value, so a first selection
                // never matches case 1.
                int LOldValue = Convert.ToInt32(pParameter.OldValue);
                int LNewValue = Convert.ToInt32(pParameter.NewValue);

                //Nochmaliger Abruf erklärt unter welcher Bedingung die LChangeOK auf true ist
                if (LChangeOK == false)
                {
                    //Fall 1
                    if (AdminModus == false && LOldValue == AALGlobal.AALELMKonfigurationZielSystem.ID10.DefaultInt
                        && LNewValue == AALGlobal.AALELMKonfigurationZielSystem.ID20.DefaultInt)
                    {
                        // Only case 1 asks a question: AdminModus false, old value 10, new value
                        // 20. For example, a switch from 10 to 20 asks; a switch from 20 to 10
                        // does not; with AdminModus null or true, nothing is asked at all.
                        AALGlobal.SetMouseCursorToNull();

                        // The last argument makes No the default result of the question.
                        MessageBoxResult LMBRag = WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Transmitter_Showcase_wechseln,
                        AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

                        // Setting IsCancel keeps the editor on its old value. Answering Yes leaves
                        // the arguments untouched, and the change proceeds.
                        if (LMBRag == MessageBoxResult.No)
                        {
                            //nicht ändern also NOChange
                            pParameter.IsCancel = true;
                            pParameter.Handled = true;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobal.SetMouseCursorToNull();
            // Errors, such as a value that Convert.ToInt32 cannot convert, are shown to the user,
            // and the change is not cancelled.
            _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    private void EditValueChangedZielsystemExecute(DevExpress.Xpf.Editors.EditValueChangedEventArgs? pParameter)
    {
        try
        {
            // A null selection, as the reset commands leave it, reloads nothing. With a selection,
            // the configuration is read again only when CheckELMZertifikate returns false.
            if (ZielsystemSelectedItem != null)
            {
                //Nur wenn Zertifikate nicht vorhanden sind
                if (!AOUTools.CheckELMZertifikate())
                {
                    GetELMKonfiguration();
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobal.SetMouseCursorToNull();
            _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// Saves the URL and monitoring ID as soon as the field loses focus, but only while validation
    /// passes. The value used is the last result of the indexer, so the URL has to have been
    /// validated by the binding first.
    /// </summary>
    private void LostFocusEndpointUrlExecute(RoutedEventArgs? pParameter)
    {
        try
        {
            // False while the URL has not been validated or is invalid. In that case the edit
            // stays on screen only and is not stored.
            if (AllPropertiesValid == true)
            {
                using AOMandantLohnContextCore LMandantContext = new(AALGlobal.GLDatenbankMandantConnectionString);

                AOMandantLohnContextCore.CheckDbConnectionOpen(LMandantContext);

                // Only the single row with version ID 1 is updated. If that row does not exist
                // yet, nothing is saved, because only OnChangeZielsystem creates it.
                AMAMOLOTransmitterKonfiguration? LTransmitterKonfigurationSingle = AMADBLOTransmitterKonfiguration
                .SelectOne(LMandantContext, new() { AMATKVersionID = (int)AALGlobal.IOP.VersionID1 });

                if (LTransmitterKonfigurationSingle != null)
                {
                    // The URL and monitoring ID are stored exactly as typed, without trimming. The
                    // monitoring ID handler below trims both.
                    LTransmitterKonfigurationSingle.AMATKEndpointUrl = EndpointUrl;
                    LTransmitterKonfigurationSingle.AMATKMonitoringID = MonitoringID;

                    AMADBLOTransmitterKonfiguration.Update(LMandantContext, LTransmitterKonfigurationSingle, false);

                    _ = LMandantContext.SaveChanges();
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobal.SetMouseCursorToNull();
            _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    //NEU ELM5.0
    private void LostFocusMonitoringIDExecute(RoutedEventArgs? pParameter)
    {
        try
        {
            // Same gate as the URL handler: nothing is stored while AllPropertiesValid is false.
            if (AllPropertiesValid == true)
            {
                using AOMandantLohnContextCore LMandantContext = new(AALGlobal.GLDatenbankMandantConnectionString);

                AOMandantLohnContextCore.CheckDbConnectionOpen(LMandantContext);

                AMAMOLOTransmitterKonfiguration? LTransmitterKonfigurationSingle = AMADBLOTransmitterKonfiguration
                .SelectOne(LMandantContext, new() { AMATKVersionID = (int)AALGlobal.IOP.VersionID1 });

                if (LTransmitterKonfigurationSingle != null)
                {
                    // Both values are trimmed before saving. The monitoring ID on screen is also
                    // replaced by its trimmed form, so the screen and the database match.
                    LTransmitterKonfigurationSingle.AMATKEndpointUrl = EndpointUrl.Trim();
                    MonitoringID = MonitoringID.Trim();
                    LTransmitterKonfigurationSingle.AMATKMonitoringID = MonitoringID.Trim();

                    AMADBLOTransmitterKonfiguration.Update(LMandantContext, LTransmitterKonfigurationSingle, false);

                    _ = LMandantContext.SaveChanges();
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobal.SetMouseCursorToNull();
            _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    private void ELMKonfigurationClientZertifikatExecute()
    {
        try
        {
            // With no certificate loaded, the command does nothing.
            if (ClientCertificate != null)
            {
                //Hier wird das Zertifikat gezeigt
                IntPtr LWindow = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                // The main window's native handle becomes the owner of the certificate dialog.
                X509Certificate2UI.DisplayCertificate(ClientCertificate, LWindow);
            }
        }
        catch (Exception ex)
        {
            AALGlobal.SetMouseCursorToNull();
            _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    private void ELMKonfigurationServiceZertifikatExecute()
    {
        try
        {
            if (ServiceCertificate != null)
            {
                //Hier wird das Zertifikat gezeigt
                IntPtr LWindow = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                // Same display as for the client certificate, owned by the main window.
                X509Certificate2UI.DisplayCertificate(ServiceCertificate, LWindow);
            }
        }
        catch (Exception ex)
        {
            AALGlobal.SetMouseCursorToNull();
            _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// Message zum Schliessen des Fensters absenden
    /// </summary>
    private void CloseFenster()
    {
        // The function identifier tells the main module which content to close. This view model
        // closes nothing itself.
        _ = IMessengerExtensions.Send(WeakReferenceMessenger.Default, new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.ElektronischeLohnmeldungELMKonfiguration));
    }

    /// <summary>
    /// Only the "Anzeige" activity code for this permission object gives view-only mode. Any other
    /// code allows editing. The user's security group ID must be set; a null value throws here.
    /// </summary>
    private void SetNurAnzeigen()
    {
        // Starts from editable on each call, so only a current Anzeige result makes the screen
        // view-only.
        NurAnzeigen = false;

        if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!.Value,
            60, 604000, 604000) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeige)
        {
            NurAnzeigen = true;
        }

        //Invers
        NurAnzeigenInvers = !NurAnzeigen;
    }

    private void SetTitel()
    {
        // The title text comes from the resources. A failure here is logged and leaves the
        // previous title.
        try
        {
            //Text
            Text = AOResource.TXT_ELM_Konfiguration;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    private void SetToolTipText()
    {
        // Caption and shortcut text are chosen together from NurAnzeigen, so SetNurAnzeigen must
        // run first, as it does in OnLoaded.
        if (NurAnzeigen == true)
        {
            ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
            ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Anzeigen_Shortcut;
        }
        else
        {
            ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
            ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Aendern_Shortcut;
        }
    }

    /// <summary>
    /// Resets every value to empty. AdminModus is set to null so the next OnLoaded loads the data
    /// again.
    /// </summary>
    private void InitData()
    {
        try
        {
            // Cleared first, so that selection changes on a reused instance are saved again.
            MOnChangeZielsystemInaktif = false;

            // Setting null turns EndpointUrlEnabled off in both branches of the AdminModus setter.
            AdminModus = null;

            // Clears the existing collection in place, keeping the instance the property returns.
            ListZielsystem.Clear();

            // A null selection does not trigger a save in the setter, so this reset writes nothing
            // to the database.
            ZielsystemSelectedItem = null;
            // With ZielsystemID at 0, the URL rules in ValidationDetail no longer apply until data
            // is loaded again.
            ZielsystemID = 0;

            //Neu ELM 5.0
            MonitoringID = string.Empty;

            IOPOperand2 = 0;
            EndpointUrl = string.Empty;

            ClientCertificate = null;
            ClientZertifikatText = string.Empty;

            ServiceCertificate = null;
            ServiceZertifikatText = string.Empty;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// ELM Konfiguration
    /// </summary>
    private void GetELMKonfiguration()
    {
        try
        {
            //Daten aus ELM Konfiguration
            AOTransStrukELMEinstellungen? LTransStruktur = AOUTools.GetTransmitterKonfiguration();

            // A null result leaves every value on screen unchanged, including AdminModus.
            if (LTransStruktur != null)
            {
                ZielsystemID = LTransStruktur.Zielsystem;

                //Zurücksetzen
                AdminModus = null;

                // The null assignment just above makes the setter below run even when the value
                // ends up the same, so EndpointUrlEnabled is recomputed against the current
                // NurAnzeigen. For example, 10 or 20 gives false, while 30, 40 or any other value,
                // including 0, gives true.
                if (ZielsystemID == AALGlobal.AALELMKonfigurationZielSystem.ID10.DefaultInt ||
                        ZielsystemID == AALGlobal.AALELMKonfigurationZielSystem.ID20.DefaultInt)
                {
                    //Produktiv & Showcase
                    AdminModus = false;
                }
                else
                {
                    //RefApps & Wunsch Url
                    AdminModus = true;
                }

                // The URL and monitoring ID are copied as stored, without trimming.
                EndpointUrl = LTransStruktur.URLDistributor;

                //Neu ELM5
                MonitoringID = LTransStruktur.MonitoringID;

                IOPOperand2 = LTransStruktur.IOPOperand2;

                // A certificate and its text are always set as a pair, so a missing certificate
                // also clears text left from an earlier load.
                if (LTransStruktur.ClientCertification != null)
                {
                    //Evtl. zuerste Löschen !!
                    ClientCertificate = LTransStruktur.ClientCertification;

                    ClientZertifikatText = GetZertifikatText(LTransStruktur.ClientCertification);
                }
                else
                {
                    ClientCertificate = null;
                    ClientZertifikatText = string.Empty;
                }

                // Same pairing for the service certificate and its text.
                if (LTransStruktur.ServiceCertification != null)
                {
                    //Evtl. zuerste Löschen !!
                    ServiceCertificate = LTransStruktur.ServiceCertification;

                    ServiceZertifikatText = GetZertifikatText(LTransStruktur.ServiceCertification);
                }
                else
                {
                    ServiceCertificate = null;
                    ServiceZertifikatText = string.Empty;
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Zertifikat Text setzen
    /// </summary>
    /// <param name="pClientCertification"></param>
    /// <returns></returns>
    private string GetZertifikatText(X509Certificate2 pClientCertification)
    {
        // LResult is assigned only after the whole text is built, so any exception returns an
        // empty string instead of a partial text.
        string LResult = string.Empty;
        string LText = string.Empty;

        try
        {
            //Client
            if (pClientCertification != null)
            {
                // The issuer part uses the issuer's simple name. It is skipped when the issuer's
                // distinguished name is empty, and the text then starts with the " / " separator
                // of the subject part.
                if (!string.IsNullOrEmpty(pClientCertification.IssuerName.Name))
                {
                    LText = LText + AOResource.TXT_Ausgestellt_von + ": " +
                        pClientCertification.GetNameInfo(X509NameType.SimpleName, true);
                }

                if (!string.IsNullOrEmpty(pClientCertification.SubjectName.Name))
                {
                    LText = LText + " / " + AOResource.TXT_Ausgestellt_fuer + ": "
                        + pClientCertification.GetNameInfo(X509NameType.SimpleName, false) + ", ";
                }

                // A DateTime always gives a non-empty string, so both date parts are always added.
                if (!string.IsNullOrEmpty(pClientCertification.NotBefore.ToString()))
                {
                    // Dates use the fixed dd.MM.yyyy pattern. NotBefore and NotAfter are returned
                    // in local time by the certificate class.
                    LText = LText + AOResource.TXT_GueltigAb + " " +
                        pClientCertification.NotBefore.ToString("dd.MM.yyyy") + " ";
                }

                if (!string.IsNullOrEmpty(pClientCertification.NotAfter.ToString()))
                {
                    LText = LText + AOResource.TXT_Bis + " " +
                        pClientCertification.NotAfter.ToString("dd.MM.yyyy") + ", ";
                }

                // SerialNumber is already a hexadecimal string, and an empty one skips the serial
                // part.
                if (!string.IsNullOrEmpty(pClientCertification.SerialNumber.ToString()))
                {
                    LText = LText + AOResource.TXT_Seriennummer + ": " + pClientCertification.SerialNumber + " ";
                }

                // For an issuer named CA, a subject named Client and serial 0A1B, the text has the
                // shape "<issued by>: CA / <issued for>: Client, <valid from> dd.MM.yyyy <to>
                // dd.MM.yyyy, <serial>: 0A1B ". Each label comes from the resources, and a space
                // trails the text.
                LResult = LText;
            }

        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }

        return LResult;
    }

    /// <summary>
    /// Rebuilds the selectable targets. While the target is 10 or 20, entries 30 and 40 are left
    /// out; while it is 30 or 40, entries 10 and 20 are left out. For example, with target 10 the
    /// list holds 10 and 20 only. Any other ZielsystemID keeps every entry. An empty source list
    /// leaves the current list unchanged.
    /// </summary>
    private void GetListZielsystem()
    {
        try
        {
            bool LListAdd = false;

            // A null source makes the collection constructor throw. The catch logs that, and the
            // list stays as it was.
            ObservableCollection<AOLOELMKonfigurationZielsystem> LList = new(AOLOELMKonfigurationZielsystem.GetListELMKonfigurationZielsystem());

            if (LList != null && LList.Count > 0)
            {
                ListZielsystem.Clear();

                // Entries keep the order of the source list. Only the filter decides which ones
                // are added.
                foreach (AOLOELMKonfigurationZielsystem LELMKonfigurationZielsystemSingle in LList)
                {
                    // Reset for each entry, so the decision for one entry never carries over to
                    // the next.
                    LListAdd = false;

                    //Ausblenden ConfigID = 10 oder 20
                    if (ZielsystemID == AALGlobal.AALELMKonfigurationZielSystem.ID10.DefaultInt ||
                        ZielsystemID == AALGlobal.AALELMKonfigurationZielSystem.ID20.DefaultInt)
                    {
                        if (LELMKonfigurationZielsystemSingle.ID != AALGlobal.AALELMKonfigurationZielSystem.ID10.DefaultInt &&
                        LELMKonfigurationZielsystemSingle.ID != AALGlobal.AALELMKonfigurationZielSystem.ID20.DefaultInt)
                        {
                            LListAdd = true;
                        }
                    }

                    //Ausblenden ConfigID = 30 oder 40
                    if (ZielsystemID == AALGlobal.AALELMKonfigurationZielSystem.ID30.DefaultInt ||
                        ZielsystemID == AALGlobal.AALELMKonfigurationZielSystem.ID40.DefaultInt)
                    {
                        if (LELMKonfigurationZielsystemSingle.ID != AALGlobal.AALELMKonfigurationZielSystem.ID30.DefaultInt &&
                        LELMKonfigurationZielsystemSingle.ID != AALGlobal.AALELMKonfigurationZielSystem.ID40.DefaultInt)
                        {
                            LListAdd = true;
                        }
                    }

                    // LListAdd true means "hide". Only entries where it stays false are added.
                    if (LListAdd == false)
                    {
                        ListZielsystem.Add(LELMKonfigurationZielsystemSingle);
                    }
                }

                // Raises a change for EndpointUrl, not for the list, so the binding reads the URL
                // again and its validation runs once more.
                OnPropertyChanged(EndpointUrlPropertyName);
            }
        }
        catch (Exception ex)
        {
            // Errors are only logged. An exception during the loop can leave the list partly
            // filled.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Switches the stored target system and rewrites the single transmitter configuration row
    /// (version ID 1). Values at or below zero do nothing. While it runs,
    /// MOnChangeZielsystemInaktif is true, so setting ZielsystemSelectedItem from inside does not
    /// call this method again.
    /// </summary>
    private void OnChangeZielsystem(int pZielsystem)
    {
        if (pZielsystem > 0)
        {
            using AOMandantLohnContextCore LMandantContext = new(AALGlobal.GLDatenbankMandantConnectionString);

            AOMandantLohnContextCore.CheckDbConnectionOpen(LMandantContext);

            //Hier wird das gesetzt das der Zielsystemwechsel keine Datenbankzugriff hat
            MOnChangeZielsystemInaktif = true;

            //ELM-5.0-Brirelio_Transmitter_API
            AMAMOLOTransmitterKonfiguration? LTransmitterKonfigurationSingle = AMADBLOTransmitterKonfiguration
                .SelectOne(LMandantContext, new() { AMATKVersionID = (int)AALGlobal.IOP.VersionID1 });

            // A client without a configuration row gets it with the first target chosen.
            if (LTransmitterKonfigurationSingle == null)
            {
                // The insert is saved at once, so the row exists before it is changed and updated
                // below.
                LTransmitterKonfigurationSingle = AMADBLOTransmitterKonfiguration.Insert(LMandantContext, new() { AMATKVersionID = (int)AALGlobal.IOP.VersionID1 });
                _ = LMandantContext.SaveChanges();
            }

            // If the insert returns null, nothing is written or reloaded, and only the flag is
            // reset.
            if (LTransmitterKonfigurationSingle != null)
            {
                //10 - Produktivsystem
                if (pZielsystem == AALGlobal.AALELMKonfigurationZielSystem.ID10.DefaultInt)
                {
                    // Setting false here also turns EndpointUrlEnabled off through the setter,
                    // before the reload sets AdminModus again.
                    AdminModus = false;

                    LTransmitterKonfigurationSingle.AMATDZielsystem = AALGlobal.AALELMKonfigurationZielSystem.ID10.DefaultInt;
                    LTransmitterKonfigurationSingle.AMATKEndpointUrl = string.Empty;
                    // Production and showcase keep no custom URL or monitoring ID. Both are
                    // cleared, so a later reload shows them empty.
                    LTransmitterKonfigurationSingle.AMATKMonitoringID = null;
                }
                else if (pZielsystem == AALGlobal.AALELMKonfigurationZielSystem.ID20.DefaultInt)
                {
                    //20 - Showcase
                    AdminModus = false;
                    LTransmitterKonfigurationSingle.AMATDZielsystem = AALGlobal.AALELMKonfigurationZielSystem.ID20.DefaultInt;
                    LTransmitterKonfigurationSingle.AMATKEndpointUrl = string.Empty;
                    LTransmitterKonfigurationSingle.AMATKMonitoringID = null;
                }
                else
                {
                    // A positive target other than 10 to 40, for example 50, changes no field: the
                    // row is updated unchanged and the data is reloaded. For 30 and 40, the
                    // defaults come from the version 4.0 settings, whatever GLELMVersion is.
                    if (pZielsystem == AALGlobal.AALELMKonfigurationZielSystem.ID30.DefaultInt)
                    {
                        //30 - RefApps
                        LTransmitterKonfigurationSingle.AMATDZielsystem = AALGlobal.AALELMKonfigurationZielSystem.ID30.DefaultInt;

                        // AdminModus is read here before it is forced to true below. On the first
                        // switch into 30 or 40 it is still false, so the defaults are written.
                        // Once already in 30 or 40, the URL and monitoring ID from the screen are
                        // kept.
                        if (AdminModus == true)
                        {
                            //Aus der Datenbank holen
                            LTransmitterKonfigurationSingle.AMATKEndpointUrl = EndpointUrl;

                            LTransmitterKonfigurationSingle.AMATKMonitoringID = MonitoringID;
                        }
                        else
                        {
                            //Default setzen
                            LTransmitterKonfigurationSingle.AMATKEndpointUrl = AALGlobal.GLELMKonfiguration_Version_4_0.RefApps2_EndpointURL;
                            LTransmitterKonfigurationSingle.AMATKMonitoringID = AALGlobal.GLELMKonfiguration_Version_4_0.MonitoringID;
                        }

                        // This must stay after the branch above. Moving it earlier would make the
                        // default branch unreachable.
                        AdminModus = true;
                    }
                    else if (pZielsystem == AALGlobal.AALELMKonfigurationZielSystem.ID40.DefaultInt)
                    {
                        //40 - Wunsch URL
                        LTransmitterKonfigurationSingle.AMATDZielsystem = AALGlobal.AALELMKonfigurationZielSystem.ID40.DefaultInt;

                        // Same rule as for 30: the screen values are kept only when the current
                        // target is already 30 or 40. For example, a switch from 30 to 40 keeps
                        // the URL typed for 30, while a switch from 10 to 40 writes the RefApps
                        // default.
                        if (AdminModus == true)
                        {
                            //Aus der Datenbank holen
                            LTransmitterKonfigurationSingle.AMATKEndpointUrl = EndpointUrl;

                            LTransmitterKonfigurationSingle.AMATKMonitoringID = MonitoringID;
                        }
                        else
                        {
                            //Default setzen
                            LTransmitterKonfigurationSingle.AMATKEndpointUrl = AALGlobal.GLELMKonfiguration_Version_4_0.RefApps2_EndpointURL;
                            LTransmitterKonfigurationSingle.AMATKMonitoringID = AALGlobal.GLELMKonfiguration_Version_4_0.MonitoringID;
                        }

                        AdminModus = true;
                    }
                }

                // The changed row is updated and saved in this context before GetELMKonfiguration
                // reads the configuration back.
                AMADBLOTransmitterKonfiguration.Update(LMandantContext, LTransmitterKonfigurationSingle, false);

                _ = LMandantContext.SaveChanges();

                // Reloads from the database so the screen matches what was just saved. That
                // includes AdminModus, which GetELMKonfiguration sets from the target system.
                GetELMKonfiguration();
            }

            // This reset is skipped if an exception leaves the method. The flag would then stay
            // true, and later selection changes would no longer be saved.
            MOnChangeZielsystemInaktif = false;
        }
    }

    #endregion Methods

    #region valid

    //OK = true
    private bool IsValidateOK()
    {
        bool LResult = true;
        string LErrorText = String.Empty;

        MErrorElement = string.Empty;
        MErrorText = string.Empty;

        return LResult;
    }

    /// <summary>
    /// Holds the validation result for each property that is checked. It must contain each key
    /// before the indexer writes to it; the indexer adds any other name it is asked about.
    /// </summary>
    private Dictionary<string, bool> ValidProperties;

    /// <summary>
    /// EndpointUrl starts as invalid, so AllPropertiesValid stays false, and focus-loss saves are
    /// skipped, until the binding first validates the URL.
    /// </summary>
    private void InitValidateDictonary()
    {
        ValidProperties.Clear();
        ValidProperties.Add(nameof(EndpointUrl), false);
    }

    private void ValidateProperties()
    {
        // Stops at the first false entry. For example, EndpointUrl true and MonitoringID true
        // gives true, while one false entry anywhere gives false.
        foreach (bool LPropertiesSingle in ValidProperties.Values)
        {
            // falls in der Liste ein property nicht OK ist
            if (!LPropertiesSingle)
            {
                AllPropertiesValid = false;

                return;
            }
        }

        // wenn in der Liste alle properies wahr sind ok
        AllPropertiesValid = true;
    }

    // Validierung der einelnen Zeilnen
    public string ValidationDetail(string name)
    {
        // Null means valid. Each failing rule returns its own resource message at once.
        string LResult = null;

        //Ist bei Zielsystem 30 oder 40
        if (name == nameof(EndpointUrl))
        {
            // For targets 10 and 20 the URL is not checked, so an empty URL is valid there. For
            // example, target 30 with an empty or blank URL returns the mandatory message.
            if (ZielsystemID == AALGlobal.AALELMKonfigurationZielSystem.ID30.DefaultInt
                || ZielsystemID == AALGlobal.AALELMKonfigurationZielSystem.ID40.DefaultInt)
            {
                // The field is checked rather than the property, and both hold the same value.
                if (String.IsNullOrWhiteSpace(_endpointUrl))
                {
                    return AOResource.VAL_EndpointUrl_Muss;
                }

                //Produktiv URL nicht erlaubt
                if (_endpointUrl.Equals(AALGlobal.GLELMKonfiguration_Version_4_0.Prod_EndpointUrl))
                {
                    // Equals is an exact, case-sensitive ordinal comparison. Only the version 4.0
                    // production and showcase URLs are compared against.
                    return AOResource.VAL_EndpointUrl_Gleich_ProduktivURL;
                }
                //Showcase URL nicht erlaubt
                else if (_endpointUrl.Equals(AALGlobal.GLELMKonfiguration_Version_4_0.Showcase_EndpointUrl))
                {
                    return AOResource.VAL_EndpointUrl_Gleich_ShowcaseURL;
                }
            }
        }

        return LResult;
    }

    public string Error
    {
        // Returning null means there is no object-level error. Errors are reported per property
        // through the indexer.
        get { return null; }
    }

    /// <summary>
    /// Each binding query stores its own result and then recalculates AllPropertiesValid, so
    /// validation is a side effect of the view reading errors.
    /// </summary>
    public string this[string name]
    {
        get
        {
            string result = null;
            result = ValidationDetail(name);
            // Every queried name is stored, so the dictionary grows with each property the view
            // validates. Every name other than EndpointUrl is stored as true, because
            // ValidationDetail returns null for it.
            ValidProperties[name] = String.IsNullOrEmpty(result) ? true : false;
            ValidateProperties();
            return result;
        }
    }

    #endregion valid

    #region IAOCleanup
    /// <summary>
    /// Clears the data before unregistering the messages, so an instance that is reused loads fresh
    /// data on its next load.
    /// </summary>
    public void AOCleanup()
    {
        InitData();

        //Wird benötigt bei ObservableRecipients
        Messenger.UnregisterAll(this);
        // OnDeactivated is called directly, after the explicit unregister.
        OnDeactivated();
    }
    #endregion
}
