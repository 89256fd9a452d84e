/*
 * Drives the license dialog of a WPF window through the machine's license store in
 * AALGlobal.GLAOLizenzierungXML, which the AOULizenzierungXML helpers load, extend and shrink.
 * OnLoaded reads the store for the current fingerprint, resets the input state, and then derives a
 * display mode from the stored license types. From that mode it builds the license tree, the panel
 * texts and which trial modules can still be picked. Commands activate a key, re-validate stored
 * keys, remove a license, order trial modules or open the login dialog. After each change that
 * touches the store, the same chain runs again: GetAnzeigeModus, LizenzXMLTreeViewLesen,
 * SetPanelTexteGemaessAnzeigeModus and mostly CheckTestphaseModule.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using GalneLor.Utilities.Lizenzierung;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Utilities
{
    /// <summary>
    /// View model for the license dialog, built on ObservableRecipient so it can send messages
    /// through its Messenger. Almost every bindable value is a private field plus a property whose
    /// setter returns early on an equal value and otherwise raises PropertyChanged. Several setters
    /// also change other properties or re-query commands, so a single assignment can cascade. That
    /// is why the order of assignments in InitData and OnLoaded matters.
    /// </summary>
    public class WILizenzierungViewModel : ObservableRecipient
    {
        #region ViewModel Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public WILizenzierungViewModel()
        {
            //ICOMMANDS
            LoadedCommand = new RelayCommand(OnLoaded);
            // The tree view passes the selected LizNodeItem, or null when nothing is selected, as
            // the command parameter. The handler uses it to decide which license buttons are
            // enabled.
            LizenezSelectedItemChangedCommand = new RelayCommand<LizNodeItem>(LizenezSelectedItemChangedExecute);
            // Only LizenzAktivierenCanExecute and TestphaseStartenCanExecute depend on state; the
            // other CanExecute methods always return true. The LizenzKey setter and the module
            // flag setters call NotifyCanExecuteChanged so that bound buttons re-query those two.
            KopieZwischenablageCommand = new RelayCommand(KopieZwischenablageExecute, KopieZwischenablageCanExecute);
            LizenzstatusAktualisierenCommand = new RelayCommand(LizenzstatusAktualisierenExecute, LizenzstatusAktualisierenCanExecute);
            LizenzKeyZwischenablageCommand = new RelayCommand(LizenzKeyZwischenablageExecute);
            LizenzEntfernenCommand = new RelayCommand(LizenzEntfernenExecute);
            LizenzAktivierenCommand = new RelayCommand(LizenzAktivierenExecute, LizenzAktivierenCanExecute);
            BenutzerkontoCommand = new RelayCommand(BenutzerkontoExecute, BenutzerkontoCanExecute);
            BenutzerkontoAnlegenCommand = new RelayCommand(BenutzerkontoAnlegenExecute, BenutzerkontoAnlegenCanExecute);
            TestphaseStartenCommand = new RelayCommand(TestphaseStartenExecute, TestphaseStartenCanExecute);
            // Bound to the window's Closing event; the handler receives its CancelEventArgs and
            // lets the close go ahead.
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
        }

        #endregion

        #region CommandsProerties

        //ICOMMANDS
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<LizNodeItem> LizenezSelectedItemChangedCommand { get; private set; }
        public RelayCommand KopieZwischenablageCommand { get; private set; }
        public RelayCommand LizenzAktivierenCommand { get; private set; }
        public RelayCommand BenutzerkontoCommand { get; private set; }
        public RelayCommand BenutzerkontoAnlegenCommand { get; private set; }
        public RelayCommand TestphaseStartenCommand { get; private set; }
        public RelayCommand LizenzstatusAktualisierenCommand { get; private set; }
        public RelayCommand LizenzKeyZwischenablageCommand { get; private set; }
        public RelayCommand LizenzEntfernenCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        #endregion

        #region WindowProerties

        /// <summary>
        /// Window that is passed as owner to most message boxes shown here, so they open modal over
        /// it. It starts as a new Window instance, and the caller replaces it through the property
        /// before showing the dialog.
        /// </summary>
        public const string StartOwnerWindowPropertyName = nameof(StartOwnerWindow);
        private Window _startOwnerWindow = new Window();


        /// <summary>
        /// Dialog result exposed for binding; InitData resets it to false on every load and no
        /// command here sets it to true.
        /// </summary>
        public const string DialogResultPropertyName = nameof(DialogResult);
        private bool _dialogResult = false;

        #endregion

        #region ViewBindings

        /// <summary>
        /// When true, TestphaseStartenCanExecute returns false whatever modules are ticked;
        /// SetNurAnzeigen sets it to false on load.
        /// </summary>
        public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
        private bool _nurAnzeigen = false;

        public const string NurAnzeigenInversPropertyName = nameof(NurAnzeigenInvers);
        private bool _nurAnzeigenInvers = false;

        public const string TitelPropertyName = nameof(Titel);
        private string _titel = string.Empty;

        public const string TextPropertyName = nameof(Text);
        private string _text = string.Empty;

        public const string Text1PropertyName = nameof(Text1);
        private string _text1 = string.Empty;

        public const string FontFamilyPropertyName = nameof(FontFamily);
        /// <summary>
        /// Starts from the user configuration when the object is created and is read again in
        /// OnLoaded, so a change made between construction and loading still shows.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string ZoomValuePropertyName = nameof(ZoomValue);
        /// <summary>
        /// Scale factor for the view; 1 means no zoom until OnLoaded copies the global zoom value.
        /// </summary>
        private double _zoomValue = 1;

        public const string OpacityPropertyName = nameof(Opacity);
        /// <summary>
        /// Window opacity as a double; SetOpacity fills it from a percentage through
        /// AALGlobal.OpacityConvertPercentToDouble, which dims the dialog while another box is
        /// open.
        /// </summary>
        private double _opacity = 1;

        public const string EnterKeyTraversalPropertyName = nameof(EnterKeyTraversal);
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

        public const string ListLizenzXMLPropertyName = nameof(ListLizenzXML);
        /// <summary>
        /// Flat module list filled by LizenzXMLLesen; InitData clears it on every load.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML> _listLizenzXML = new System.Collections.ObjectModel.ObservableCollection<GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML>();

        public const string AktuelleLizenzPropertyName = nameof(AktuelleLizenz);
        /// <summary>
        /// License node chosen in the tree; it stays null unless the selection is a node of level
        /// Lizenz. The copy-key and remove commands both read it.
        /// </summary>
        private LizNodeItem? _aktuelleLizenz;

        public const string MaschinenFingerprintPropertyName = nameof(MaschinenFingerprint);
        /// <summary>
        /// Fingerprint record of this machine or user, set once in OnLoaded; SetTitel,
        /// LizenzAktivierenExecute and LizenzEntfernenExecute read it.
        /// </summary>
        private AALStrukAktuellerMaschinenFingerprint _maschinenFingerprint;

        public const string FingerprintPropertyName = nameof(Fingerprint);
        private string _fingerprint = string.Empty;

        public const string AnzeigeModusPropertyName = nameof(AnzeigeModus);
        /// <summary>
        /// Display modes derived from the stored licenses. The numeric values only order the
        /// states; GetAnzeigeModus picks one and the AnzeigeModus setter maps it to panel
        /// visibilities.
        /// </summary>
        public enum EnumAnzeigeModus
        {
            NichtDefiniert = 0,
            KeineLizenzenVorhanden = 10,
            TestLizenzenVorhanden = 20,
            AktiveLizenzenVorhanden = 30
        }
        /// <summary>
        /// Starts at the enum default 0, which is NichtDefiniert, so the first assignment in
        /// OnLoaded always counts as a change and runs the visibility logic.
        /// </summary>
        private EnumAnzeigeModus _anzeigeModus;

        public const string IsCheckedLizenzAktivierenPropertyName = nameof(IsCheckedLizenzAktivieren);
        /// <summary>
        /// Checked state of the option to activate a license; InitData sets it to true on load.
        /// </summary>
        private bool _isCheckedLizenzAktivieren = false;

        public const string CheckedLizenzAktivierenTextPropertyName = nameof(CheckedLizenzAktivierenText);
        private string _checkedLizenzAktivierenText = string.Empty;

        public const string IsCheckedLizenzAktivierenBenutzerPropertyName = nameof(IsCheckedLizenzAktivierenBenutzer);
        private bool _isCheckedLizenzAktivierenBenutzer = false;

        public const string CheckedLizenzAktivierenBenutzerTextPropertyName = nameof(CheckedLizenzAktivierenBenutzerText);
        private string _checkedLizenzAktivierenBenutzerText = string.Empty;

        public const string IsCheckedLizenzAktivierenAdminPropertyName = nameof(IsCheckedLizenzAktivierenAdmin);
        private bool _isCheckedLizenzAktivierenAdmin = false;

        public const string CheckedLizenzAktivierenAdminTextPropertyName = nameof(CheckedLizenzAktivierenAdminText);
        private string _checkedLizenzAktivierenAdminText = string.Empty;

        public const string LizenzKeyPropertyName = nameof(LizenzKey);
        /// <summary>
        /// Key entered by the user; LizenzAktivierenCanExecute enables the activate button only
        /// when this is non-empty.
        /// </summary>
        private string _lizenzKey = string.Empty;

        public const string IsCheckedTestphaseAktivierenPropertyName = nameof(IsCheckedTestphaseAktivieren);
        private bool _isCheckedTestphaseAktivieren = false;

        public const string CheckedTestphaseAktivierenTextPropertyName = nameof(CheckedTestphaseAktivierenText);
        private string _checkedTestphaseAktivierenText = string.Empty;

        public const string IsCheckedLizenzBestellenPropertyName = nameof(IsCheckedLizenzBestellen);
        private bool _isCheckedLizenzBestellen = false;

        public const string CheckedLizenzBestellenTextPropertyName = nameof(CheckedLizenzBestellenText);
        private string _checkedLizenzBestellenText = string.Empty;

        public const string IsEnabledKnopfLizenzEntfernenPropertyName = nameof(IsEnabledKnopfLizenzEntfernen);
        private bool _isEnabledKnopfLizenzEntfernen = false;

        public const string IsEnabledKnopfLizenzKeyInZwischenablageKopierenPropertyName = nameof(IsEnabledKnopfLizenzKeyInZwischenablageKopieren);
        private bool _isEnabledKnopfLizenzKeyInZwischenablageKopieren = false;

        public const string ListNodeLizenzierungXMLPropertyName = nameof(ListNodeLizenzierungXML);
        /// <summary>
        /// Top-level nodes of the license tree. It holds null whenever LizenzXMLTreeViewLesen finds
        /// no licenses or fails, so bindings must accept a null source.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<LizNodeItem> _listNodeLizenzierungXML = new System.Collections.ObjectModel.ObservableCollection<LizNodeItem>();

        public const string AktuellerNodePropertyName = nameof(AktuellerNode);
        private LizNodeItem? _aktuellerNode;

        public const string IsCheckedAktiveLizenzAktivierenBenutzerPropertyName = nameof(IsCheckedAktiveLizenzAktivierenBenutzer);
        private bool _isCheckedAktiveLizenzAktivierenBenutzer = false;

        public const string IsCheckedAktiveLizenzAktivierenAdminPropertyName = nameof(IsCheckedAktiveLizenzAktivierenAdmin);
        private bool _isCheckedAktiveLizenzAktivierenAdmin = false;

        public const string VisibilityKeineLizenzVorhandenPropertyName = nameof(VisibilityKeineLizenzVorhanden);
        /// <summary>
        /// The four panel visibilities all start collapsed; the AnzeigeModus setter and the option
        /// setters open them.
        /// </summary>
        private Visibility _visibilityKeineLizenzVorhanden = Visibility.Collapsed;

        public const string VisibilityLizenzUebersichtPropertyName = nameof(VisibilityLizenzUebersicht);
        private Visibility _visibilityLizenzUebersicht = Visibility.Collapsed;

        public const string VisibilityMoeglicheAktionenPropertyName = nameof(VisibilityMoeglicheAktionen);
        private Visibility _visibilityMoeglicheAktionen = Visibility.Collapsed;

        public const string VisibilityLizenzAktivierenPropertyName = nameof(VisibilityLizenzAktivieren);
        private Visibility _visibilityLizenzAktivieren = Visibility.Collapsed;

        public const string ModulLohnPropertyName = nameof(ModulLohn);
        /// <summary>
        /// Trial module flags. Each setter re-queries TestphaseStartenCommand, because the order
        /// button needs at least one of these to be true.
        /// </summary>
        private bool _modulLohn = false;

        public const string ModulBuchhaltungPropertyName = nameof(ModulBuchhaltung);
        private bool _modulBuchhaltung = false;

        public const string ModulDebitorenPropertyName = nameof(ModulDebitoren);
        private bool _modulDebitoren = false;

        public const string ModulKreditorenPropertyName = nameof(ModulKreditoren);
        private bool _modulKreditoren = false;

        public const string ModulFakturierungPropertyName = nameof(ModulFakturierung);
        private bool _modulFakturierung = false;

        public const string ModulKontenabgleichPropertyName = nameof(ModulKontenabgleich);
        private bool _modulKontenabgleich = false;

        public const string ModulScanPropertyName = nameof(ModulScan);
        private bool _modulScan = false;

        public const string VisibilityTestversionAuswahlModulePropertyName = nameof(VisibilityTestversionAuswahlModule);
        private Visibility _visibilityTestversionAuswahlModule = Visibility.Collapsed;

        public const string VisibilityNeuesBenutzerKontoPropertyName = nameof(VisibilityNeuesBenutzerKonto);
        private Visibility _visibilityNeuesBenutzerKonto = Visibility.Collapsed;

        public const string IsEnabledCheckModulLohnPropertyName = nameof(IsEnabledCheckModulLohn);
        /// <summary>
        /// The enabled states of the module check boxes start true; CheckTestphaseModule turns off
        /// each module that any stored license already contains.
        /// </summary>
        private bool _isEnabledCheckModulLohn = true;

        public const string IsEnabledCheckModulBuchhaltungPropertyName = nameof(IsEnabledCheckModulBuchhaltung);
        private bool _isEnabledCheckModulBuchhaltung = true;

        public const string IsEnabledCheckModulDebitorenPropertyName = nameof(IsEnabledCheckModulDebitoren);
        private bool _isEnabledCheckModulDebitoren = true;

        public const string IsEnabledCheckModulKreditorenPropertyName = nameof(IsEnabledCheckModulKreditoren);
        private bool _isEnabledCheckModulKreditoren = true;

        public const string IsEnabledCheckModulFakturierungPropertyName = nameof(IsEnabledCheckModulFakturierung);
        private bool _isEnabledCheckModulFakturierung = true;

        public const string IsEnabledCheckModulKontenabgleichPropertyName = nameof(IsEnabledCheckModulKontenabgleich);
        private bool _isEnabledCheckModulKontenabgleich = true;

        public const string IsEnabledCheckModulScanPropertyName = nameof(IsEnabledCheckModulScan);
        private bool _isEnabledCheckModulScan = true;

        /// <summary>
        /// StartOwnerWindow
        /// </summary>
        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;

            set
            {
                // Every setter here returns on an equal value, so no PropertyChanged is raised and
                // none of the follow-up actions in the setters run. For example, assigning true to
                // IsCheckedLizenzAktivieren while it is already true does not clear the module
                // flags again.
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                // Raises PropertyChanged with the nameof-based constant, so renaming the property
                // keeps binding notifications in step.
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        /// <summary>
        /// DialogResult
        /// </summary>
        public bool DialogResult
        {
            get => _dialogResult;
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
        /// NurAnzeigen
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

        /// <summary>
        /// NurAnzeigenInvers
        /// </summary>
        public bool NurAnzeigenInvers
        {
            // Stored in its own field rather than computed from NurAnzeigen; SetNurAnzeigen
            // assigns both so they stay opposite.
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

        /// <summary>
        /// Titel
        /// </summary>
        public string Titel
        {
            get => _titel;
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
        /// Text
        /// </summary>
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
        /// Text1
        /// </summary>
        public string Text1
        {
            get => _text1;
            set
            {
                if (_text1 == value)
                {
                    return;
                }
                _text1 = value;
                OnPropertyChanged(Text1PropertyName);
            }
        }

        /// <summary>
        /// FontFamily
        /// </summary>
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

        /// <summary>
        /// ZoomValue
        /// </summary>
        public double ZoomValue
        {
            get => _zoomValue;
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
        /// Opacity
        /// </summary>
        public double Opacity
        {
            get => _opacity;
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
        /// EnterKeyTraversal
        /// </summary>
        public bool EnterKeyTraversal
        {
            get => _enterKeyTraversal;
            set
            {
                if (_enterKeyTraversal == value)
                {
                    return;
                }
                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }

        /// <summary>
        /// Generelle Lizenzierung anzeigen
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML> ListLizenzXML
        {
            // Assigning a new collection replaces the bound list and notifies. LizenzXMLLesen and
            // InitData instead clear and refill the existing instance, which ObservableCollection
            // reports itself.
            get => _listLizenzXML;

            set
            {
                if (_listLizenzXML == value)
                {
                    return;
                }

                _listLizenzXML = value;
                OnPropertyChanged(ListLizenzXMLPropertyName);
            }
        }

        /// <summary>
        /// AktuelleLizenz
        /// </summary>
        public LizNodeItem AktuelleLizenz
        {
            // Written only by the selection handler, which sets it to null first and then to the
            // node if it is a license node.
            get => _aktuelleLizenz;
            set
            {
                if (_aktuelleLizenz == value)
                {
                    return;
                }

                _aktuelleLizenz = value;
                OnPropertyChanged(AktuelleLizenzPropertyName);
            }
        }

        /// <summary>
        /// MaschinenFingerprint
        /// </summary>
        public AALStrukAktuellerMaschinenFingerprint MaschinenFingerprint
        {
            // Reference comparison for a class, value comparison for a struct; in either case an
            // equal value sends no notification.
            get => _maschinenFingerprint;
            set
            {
                if (_maschinenFingerprint == value)
                {
                    return;
                }

                _maschinenFingerprint = value;
                OnPropertyChanged(MaschinenFingerprintPropertyName);
            }
        }

        /// <summary>
        /// Fingerprint der Maschine
        /// </summary>
        public string Fingerprint
        {
            // Fingerprint string shown to the user and copied by KopieZwischenablageExecute; an
            // empty value makes the copy do nothing.
            get => _fingerprint;

            set
            {
                if (_fingerprint == value)
                {
                    return;
                }

                _fingerprint = value;
                OnPropertyChanged(FingerprintPropertyName);
            }
        }

        /// <summary>
        /// AnzeigeModus
        /// </summary>
        public EnumAnzeigeModus AnzeigeModus
        {
            get
            {
                return _anzeigeModus;
            }
            set
            {
                if (_anzeigeModus == value)
                {
                    return;
                }

                // The view state is stored and announced first, then both visibilities are derived
                // from it. As a result, listeners to AnzeigeModus see the new mode before the
                // panels change.
                _anzeigeModus = value;
                OnPropertyChanged(AnzeigeModusPropertyName);

                // Mapping: NichtDefiniert hides both panels, KeineLizenzenVorhanden shows only the
                // no-license panel, and both TestLizenzenVorhanden and AktiveLizenzenVorhanden
                // show only the overview. The test and active cases differ only in the texts
                // chosen by SetPanelTexteGemaessAnzeigeModus.
                if (AnzeigeModus == EnumAnzeigeModus.NichtDefiniert)
                {
                    VisibilityKeineLizenzVorhanden = Visibility.Collapsed;
                    VisibilityLizenzUebersicht = Visibility.Collapsed;
                }
                else if (AnzeigeModus == EnumAnzeigeModus.KeineLizenzenVorhanden)
                {
                    VisibilityKeineLizenzVorhanden = Visibility.Visible;
                    VisibilityLizenzUebersicht = Visibility.Collapsed;
                }
                else if (AnzeigeModus == EnumAnzeigeModus.TestLizenzenVorhanden)
                {
                    VisibilityKeineLizenzVorhanden = Visibility.Collapsed;
                    VisibilityLizenzUebersicht = Visibility.Visible;
                }
                else if (AnzeigeModus == EnumAnzeigeModus.AktiveLizenzenVorhanden)
                {
                    VisibilityKeineLizenzVorhanden = Visibility.Collapsed;
                    VisibilityLizenzUebersicht = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// IsCheckedLizenzAktivieren
        /// </summary>
        public bool IsCheckedLizenzAktivieren
        {
            get => _isCheckedLizenzAktivieren;
            set
            {
                if (_isCheckedLizenzAktivieren == value)
                {
                    return;
                }

                _isCheckedLizenzAktivieren = value;
                OnPropertyChanged(IsCheckedLizenzAktivierenPropertyName);

                // Collapse first and reopen only when checked, so unchecking always leaves the
                // activation panel hidden.
                VisibilityLizenzAktivieren = Visibility.Collapsed;

                if (IsCheckedLizenzAktivieren)
                {
                    VisibilityLizenzAktivieren = Visibility.Visible;
                    // Checking the activate option also selects the user variant, whose setter
                    // clears nothing; only the admin setter clears LizenzKey.
                    IsCheckedLizenzAktivierenBenutzer = true;
                }

                if (IsCheckedLizenzAktivieren)
                {
                    // Clearing all module flags here also makes every module setter re-query
                    // TestphaseStartenCommand, which then disables the trial order button.
                    InitDataTestphase();
                }
            }
        }

        /// <summary>
        /// CheckedLizenzAktivierenText
        /// </summary>
        public string CheckedLizenzAktivierenText
        {
            get => _checkedLizenzAktivierenText;
            set
            {
                if (_checkedLizenzAktivierenText == value)
                {
                    return;
                }
                _checkedLizenzAktivierenText = value;
                OnPropertyChanged(CheckedLizenzAktivierenTextPropertyName);
            }
        }

        /// <summary>
        /// IsCheckedLizenzAktivierenBenutzer
        /// </summary>
        public bool IsCheckedLizenzAktivierenBenutzer
        {
            get => _isCheckedLizenzAktivierenBenutzer;
            set
            {
                if (_isCheckedLizenzAktivierenBenutzer == value)
                {
                    return;
                }
                _isCheckedLizenzAktivierenBenutzer = value;
                OnPropertyChanged(IsCheckedLizenzAktivierenBenutzerPropertyName);
            }
        }

        /// <summary>
        /// CheckedLizenzAktivierenBenutzerText
        /// </summary>
        public string CheckedLizenzAktivierenBenutzerText
        {
            get => _checkedLizenzAktivierenBenutzerText;
            set
            {
                if (_checkedLizenzAktivierenBenutzerText == value)
                {
                    return;
                }
                _checkedLizenzAktivierenBenutzerText = value;
                OnPropertyChanged(CheckedLizenzAktivierenBenutzerTextPropertyName);
            }
        }

        /// <summary>
        /// IsCheckedLizenzAktivierenAdmin
        /// </summary>
        public bool IsCheckedLizenzAktivierenAdmin
        {
            get => _isCheckedLizenzAktivierenAdmin;
            set
            {
                if (_isCheckedLizenzAktivierenAdmin == value)
                {
                    return;
                }
                _isCheckedLizenzAktivierenAdmin = value;
                OnPropertyChanged(IsCheckedLizenzAktivierenAdminPropertyName);

                // Only the change to true clears the key; unchecking admin leaves any entered key
                // in place.
                if (IsCheckedLizenzAktivierenAdmin)
                {
                    // Going through the LizenzKey setter rather than the field also re-queries
                    // LizenzAktivierenCommand, so the activate button disables at once.
                    LizenzKey = string.Empty;
                }
            }
        }

        /// <summary>
        /// CheckedLizenzAktivierenAdminText
        /// </summary>
        public string CheckedLizenzAktivierenAdminText
        {
            get => _checkedLizenzAktivierenAdminText;
            set
            {
                if (_checkedLizenzAktivierenAdminText == value)
                {
                    return;
                }
                _checkedLizenzAktivierenAdminText = value;
                OnPropertyChanged(CheckedLizenzAktivierenAdminTextPropertyName);
            }
        }

        /// <summary>
        /// LizenzKey
        /// </summary>
        public string LizenzKey
        {
            get => _lizenzKey;

            set
            {
                if (_lizenzKey == value)
                {
                    return;
                }

                _lizenzKey = value;
                OnPropertyChanged(LizenzKeyPropertyName);
                // Without this call the activate button would keep the enabled state it had for
                // the previous key, because its CanExecute depends on this value.
                LizenzAktivierenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// IsCheckedTestphaseAktivieren
        /// </summary>
        public bool IsCheckedTestphaseAktivieren
        {
            get => _isCheckedTestphaseAktivieren;
            set
            {
                if (_isCheckedTestphaseAktivieren == value)
                {
                    return;
                }

                _isCheckedTestphaseAktivieren = value;
                OnPropertyChanged(IsCheckedTestphaseAktivierenPropertyName);

                // Same collapse-then-show pattern as the activate option: the module selection is
                // visible only while this option is true.
                VisibilityTestversionAuswahlModule = Visibility.Collapsed;

                if (IsCheckedTestphaseAktivieren)
                {
                    VisibilityTestversionAuswahlModule = Visibility.Visible;
                }

                // Runs on both checking and unchecking: module check boxes are enabled again
                // except for licensed modules, and all module flags are cleared.
                CheckTestphaseModule();
            }
        }

        /// <summary>
        /// CheckedTestphaseAktivierenText
        /// </summary>
        public string CheckedTestphaseAktivierenText
        {
            get => _checkedTestphaseAktivierenText;
            set
            {
                if (_checkedTestphaseAktivierenText == value)
                {
                    return;
                }
                _checkedTestphaseAktivierenText = value;
                OnPropertyChanged(CheckedTestphaseAktivierenTextPropertyName);
            }
        }

        /// <summary>
        /// IsCheckedLizenzBestellen
        /// </summary>
        public bool IsCheckedLizenzBestellen
        {
            get => _isCheckedLizenzBestellen;
            set
            {
                if (_isCheckedLizenzBestellen == value)
                {
                    return;
                }

                _isCheckedLizenzBestellen = value;
                OnPropertyChanged(IsCheckedLizenzBestellenPropertyName);

                if (IsCheckedLizenzBestellen)
                {
                    // Ordering a license resets the trial module choices, so ticks made under the
                    // trial option do not carry over.
                    InitDataTestphase();
                }
            }
        }

        /// <summary>
        /// CheckedLizenzBestellenText
        /// </summary>
        public string CheckedLizenzBestellenText
        {
            get => _checkedLizenzBestellenText;
            set
            {
                if (_checkedLizenzBestellenText == value)
                {
                    return;
                }
                _checkedLizenzBestellenText = value;
                OnPropertyChanged(CheckedLizenzBestellenTextPropertyName);
            }
        }



        /// <summary>
        /// IsEnabledKnopfLizenzEntfernen
        /// </summary>
        public bool IsEnabledKnopfLizenzEntfernen
        {
            get => _isEnabledKnopfLizenzEntfernen;
            set
            {
                if (_isEnabledKnopfLizenzEntfernen == value)
                {
                    return;
                }
                _isEnabledKnopfLizenzEntfernen = value;
                OnPropertyChanged(IsEnabledKnopfLizenzEntfernenPropertyName);
            }
        }

        /// <summary>
        /// IsEnabledKnopfLizenzKeyInZwischenablageKopieren
        /// </summary>
        public bool IsEnabledKnopfLizenzKeyInZwischenablageKopieren
        {
            get => _isEnabledKnopfLizenzKeyInZwischenablageKopieren;
            set
            {
                if (_isEnabledKnopfLizenzKeyInZwischenablageKopieren == value)
                {
                    return;
                }
                _isEnabledKnopfLizenzKeyInZwischenablageKopieren = value;
                OnPropertyChanged(IsEnabledKnopfLizenzKeyInZwischenablageKopierenPropertyName);
            }
        }

        /// <summary>
        /// Lizenzierung per Baumstruktur anzeigen
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<LizNodeItem> ListNodeLizenzierungXML
        {
            // Can return null: LizenzXMLTreeViewLesen returns null when there are no licenses, and
            // the setter stores that as is.
            get => _listNodeLizenzierungXML;

            set
            {
                if (_listNodeLizenzierungXML == value)
                {
                    return;
                }

                _listNodeLizenzierungXML = value;
                OnPropertyChanged(ListNodeLizenzierungXMLPropertyName);
            }
        }

        /// <summary>
        /// AktuellerNode
        /// </summary>
        public LizNodeItem AktuellerNode
        {
            get => _aktuellerNode;
            set
            {
                if (_aktuellerNode == value)
                {
                    return;
                }

                _aktuellerNode = value;
                OnPropertyChanged(AktuellerNodePropertyName);
            }
        }

        /// <summary>
        /// IsCheckedAktiveLizenzAktivierenBenutzer
        /// </summary>
        public bool IsCheckedAktiveLizenzAktivierenBenutzer
        {
            get => _isCheckedAktiveLizenzAktivierenBenutzer;
            set
            {
                if (_isCheckedAktiveLizenzAktivierenBenutzer == value)
                {
                    return;
                }
                _isCheckedAktiveLizenzAktivierenBenutzer = value;
                OnPropertyChanged(IsCheckedAktiveLizenzAktivierenBenutzerPropertyName);
                // Unlike the admin setter, this clears the key on any change, true or false, and
                // through the LizenzKey setter also re-queries the activate button.
                LizenzKey = string.Empty;
            }
        }

        /// <summary>
        /// IsCheckedAktiveLizenzAktivierenAdmin
        /// </summary>
        public bool IsCheckedAktiveLizenzAktivierenAdmin
        {
            get => _isCheckedAktiveLizenzAktivierenAdmin;
            set
            {
                if (_isCheckedAktiveLizenzAktivierenAdmin == value)
                {
                    return;
                }
                _isCheckedAktiveLizenzAktivierenAdmin = value;
                OnPropertyChanged(IsCheckedAktiveLizenzAktivierenAdminPropertyName);
            }
        }
        /// <summary>
        /// Keine Lizenzen sind am System vorhanden
        /// </summary>
        public Visibility VisibilityKeineLizenzVorhanden
        {
            get => _visibilityKeineLizenzVorhanden;
            set
            {
                if (_visibilityKeineLizenzVorhanden == value)
                {
                    return;
                }
                _visibilityKeineLizenzVorhanden = value;
                OnPropertyChanged(VisibilityKeineLizenzVorhandenPropertyName);
            }
        }

        /// <summary>
        /// Lizenzuebersicht, wenn Lizenzen vorhanden sind
        /// </summary>
        public Visibility VisibilityLizenzUebersicht
        {
            get => _visibilityLizenzUebersicht;
            set
            {
                if (_visibilityLizenzUebersicht == value)
                {
                    return;
                }
                _visibilityLizenzUebersicht = value;
                OnPropertyChanged(VisibilityLizenzUebersichtPropertyName);
            }
        }

        /// <summary>
        /// Mögliche Aktionen
        /// </summary>
        public Visibility VisibilityMoeglicheAktionen
        {
            get => _visibilityMoeglicheAktionen;
            set
            {
                if (_visibilityMoeglicheAktionen == value)
                {
                    return;
                }
                _visibilityMoeglicheAktionen = value;
                OnPropertyChanged(VisibilityMoeglicheAktionenPropertyName);
            }
        }

        /// <summary>
        /// Lizenzierung aktivieren
        /// </summary>
        public Visibility VisibilityLizenzAktivieren
        {
            get => _visibilityLizenzAktivieren;
            set
            {
                if (_visibilityLizenzAktivieren == value)
                {
                    return;
                }
                _visibilityLizenzAktivieren = value;
                OnPropertyChanged(VisibilityLizenzAktivierenPropertyName);
            }
        }

        /// <summary>
        /// ModulLohn
        /// </summary>
        public bool ModulLohn
        {
            get => _modulLohn;
            set
            {
                if (_modulLohn == value)
                {
                    return;
                }
                _modulLohn = value;
                OnPropertyChanged(ModulLohnPropertyName);
                // Lets TestphaseStartenCanExecute see the new flag; without it, ticking the first
                // module would leave the order button disabled.
                TestphaseStartenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// ModulBuchhaltung
        /// </summary>
        public bool ModulBuchhaltung
        {
            get => _modulBuchhaltung;
            set
            {
                if (_modulBuchhaltung == value)
                {
                    return;
                }
                _modulBuchhaltung = value;
                OnPropertyChanged(ModulBuchhaltungPropertyName);
                TestphaseStartenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// ModulDebitoren
        /// </summary>
        public bool ModulDebitoren
        {
            get => _modulDebitoren;
            set
            {
                if (_modulDebitoren == value)
                {
                    return;
                }
                _modulDebitoren = value;
                OnPropertyChanged(ModulDebitorenPropertyName);
                TestphaseStartenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// ModulKreditoren
        /// </summary>
        public bool ModulKreditoren
        {
            get => _modulKreditoren;
            set
            {
                if (_modulKreditoren == value)
                {
                    return;
                }
                _modulKreditoren = value;
                OnPropertyChanged(ModulKreditorenPropertyName);
                TestphaseStartenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// ModulFakturierung
        /// </summary>
        public bool ModulFakturierung
        {
            get => _modulFakturierung;
            set
            {
                if (_modulFakturierung == value)
                {
                    return;
                }
                _modulFakturierung = value;
                OnPropertyChanged(ModulFakturierungPropertyName);
                TestphaseStartenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// ModulKontenabgleich
        /// </summary>
        public bool ModulKontenabgleich
        {
            get => _modulKontenabgleich;
            set
            {
                if (_modulKontenabgleich == value)
                {
                    return;
                }
                _modulKontenabgleich = value;
                OnPropertyChanged(ModulKontenabgleichPropertyName);
                TestphaseStartenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// ModulScan
        /// </summary>
        public bool ModulScan
        {
            get => _modulScan;
            set
            {
                if (_modulScan == value)
                {
                    return;
                }
                _modulScan = value;
                OnPropertyChanged(ModulScanPropertyName);
                TestphaseStartenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// VisibilityTestversionAuswahlModule
        /// </summary>
        public Visibility VisibilityTestversionAuswahlModule
        {
            get => _visibilityTestversionAuswahlModule;
            set
            {
                if (_visibilityTestversionAuswahlModule == value)
                {
                    return;
                }

                _visibilityTestversionAuswahlModule = value;
                OnPropertyChanged(VisibilityTestversionAuswahlModulePropertyName);
            }
        }

        /// <summary>
        /// VisibilityNeuesBenutzerKonto
        /// </summary>
        public Visibility VisibilityNeuesBenutzerKonto
        {
            get => _visibilityNeuesBenutzerKonto;

            set
            {
                if (_visibilityNeuesBenutzerKonto == value)
                {
                    return;
                }

                _visibilityNeuesBenutzerKonto = value;
                OnPropertyChanged(VisibilityNeuesBenutzerKontoPropertyName);
            }
        }

        /// <summary>
        /// IsEnabledCheckModulLohn
        /// </summary>
        public bool IsEnabledCheckModulLohn
        {
            // False means the module is already in a stored license and cannot be picked again for
            // a trial; only CheckTestphaseModule changes these.
            get => _isEnabledCheckModulLohn;
            set
            {
                if (_isEnabledCheckModulLohn == value)
                {
                    return;
                }
                _isEnabledCheckModulLohn = value;
                OnPropertyChanged(IsEnabledCheckModulLohnPropertyName);
            }
        }

        /// <summary>
        /// IsEnabledCheckModulBuchhaltung
        /// </summary>
        public bool IsEnabledCheckModulBuchhaltung
        {
            get => _isEnabledCheckModulBuchhaltung;
            set
            {
                if (_isEnabledCheckModulBuchhaltung == value)
                {
                    return;
                }
                _isEnabledCheckModulBuchhaltung = value;
                OnPropertyChanged(IsEnabledCheckModulBuchhaltungPropertyName);
            }
        }

        /// <summary>
        /// IsEnabledCheckModulDebitoren
        /// </summary>
        public bool IsEnabledCheckModulDebitoren
        {
            get => _isEnabledCheckModulDebitoren;
            set
            {
                if (_isEnabledCheckModulDebitoren == value)
                {
                    return;
                }
                _isEnabledCheckModulDebitoren = value;
                OnPropertyChanged(IsEnabledCheckModulDebitorenPropertyName);
            }
        }

        /// <summary>
        /// IsEnabledCheckModulKreditoren
        /// </summary>
        public bool IsEnabledCheckModulKreditoren
        {
            get => _isEnabledCheckModulKreditoren;
            set
            {
                if (_isEnabledCheckModulKreditoren == value)
                {
                    return;
                }
                _isEnabledCheckModulKreditoren = value;
                OnPropertyChanged(IsEnabledCheckModulKreditorenPropertyName);
            }
        }

        /// <summary>
        /// IsEnabledCheckModulFakturierung
        /// </summary>
        public bool IsEnabledCheckModulFakturierung
        {
            get => _isEnabledCheckModulFakturierung;
            set
            {
                if (_isEnabledCheckModulFakturierung == value)
                {
                    return;
                }
                _isEnabledCheckModulFakturierung = value;
                OnPropertyChanged(IsEnabledCheckModulFakturierungPropertyName);
            }
        }

        /// <summary>
        /// IsEnabledCheckModulKontenabgleich
        /// </summary>
        public bool IsEnabledCheckModulKontenabgleich
        {
            get => _isEnabledCheckModulKontenabgleich;

            set
            {
                if (_isEnabledCheckModulKontenabgleich == value)
                {
                    return;
                }

                _isEnabledCheckModulKontenabgleich = value;
                OnPropertyChanged(IsEnabledCheckModulKontenabgleichPropertyName);
            }
        }

        /// <summary>
        /// IsEnabledCheckModulScan
        /// </summary>
        public bool IsEnabledCheckModulScan
        {
            get => _isEnabledCheckModulScan;

            set
            {
                if (_isEnabledCheckModulScan == value)
                {
                    return;
                }

                _isEnabledCheckModulScan = value;
                OnPropertyChanged(IsEnabledCheckModulScanPropertyName);
            }
        }
        #endregion

        #region ViewManager

        /// <summary>
        /// OnLoaded
        /// </summary>
        private void OnLoaded()
        {
            // Runs once the view has loaded. Order matters: the license file for this fingerprint
            // is read and InitData resets inputs before the mode is derived. The mode has to exist
            // before the tree is built, because LizenzXMLTreeViewLesen returns null in any mode
            // other than test or active. SetTitel relies on MaschinenFingerprint being set a few
            // lines earlier.
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            //Datei mit Lizenzierungen lesen
            AOULizenzierungXML.GetAOLizenzierungXML(AALGlobal.GLAOMaschinenFingerprint.Fingerprint);

            //Init
            InitData();

            // Prefers the globally known fingerprint when it exists and is non-empty. Otherwise it
            // asks AOUMaschinenFingerprint for the value.
            if (AALGlobal.GLAOMaschinenFingerprint != null && !string.IsNullOrEmpty(AALGlobal.GLAOMaschinenFingerprint.Fingerprint))
            {
                MaschinenFingerprint = AALGlobal.GLAOMaschinenFingerprint;
                Fingerprint = AALGlobal.GLAOMaschinenFingerprint.Fingerprint;
            }
            else
            {
                MaschinenFingerprint = AOUMaschinenFingerprint.Value();
                // Value() is called a second time here, separate from the call above, to read the
                // fingerprint string.
                Fingerprint = AOUMaschinenFingerprint.Value().Fingerprint;
            }

            // The returned mode goes through the setter, which updates the panel visibilities
            // before the tree and texts are built.
            AnzeigeModus = GetAnzeigeModus();

            // Builds the tree from the global store; the result may be null when no license is
            // present.
            ListNodeLizenzierungXML = LizenzXMLTreeViewLesen();
            SetPanelTexteGemaessAnzeigeModus();
            // Disables module check boxes already covered by any stored license and clears every
            // module flag.
            CheckTestphaseModule();
            SetNurAnzeigen();
            // Title and fingerprint line need MaschinenFingerprint, which the branch above has
            // just set.
            SetTitel();
            SetFocus();
        }

        /// <summary>
        /// OnClose
        /// </summary>
        /// <param name="e"></param>
        private void OnClose(CancelEventArgs e)
        {
            // Never cancels the close; the window always shuts when asked.
            e.Cancel = false;
        }

        private void AbbruchExecute()
        {
            // Asks the view to close through the messenger instead of touching the window; whoever
            // registered for CloseWILizenzierungViewMessage handles the close.
            Messenger.Send(new CloseWILizenzierungViewMessage(MessageEnumCloseAction.Close));
        }

        /// <summary>
        /// LizenezSelectedItemChangedExecute
        /// </summary>
        /// <param name="pNode"></param>
        private void LizenezSelectedItemChangedExecute(LizNodeItem? pNode)
        {
            try
            {
                // Both buttons and the current license are reset first, so selecting a group node,
                // a detail node or nothing leaves them disabled and null.
                IsEnabledKnopfLizenzKeyInZwischenablageKopieren = false;
                IsEnabledKnopfLizenzEntfernen = false;
                AktuelleLizenz = null;

                // Only nodes built with NodeLevel Lizenz, the per-license entries in
                // LizenzXMLTreeViewLesen, count as selectable licenses.
                if (pNode != null && pNode.NodeLevel == LizNodeItem.EnumLizNodeItemLevel.Lizenz)
                {
                    IsEnabledKnopfLizenzKeyInZwischenablageKopieren = true;

                    // Removal is offered only for productive licenses; a trial license can be
                    // copied but not removed here.
                    if (pNode.NodeLizenz.LizenzTyp == 20) //Lizenztyp 10=Testlizenz; 20=Produktive Lizenz;
                    {
                        IsEnabledKnopfLizenzEntfernen = true;
                    }

                    this.AktuelleLizenz = pNode;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so a failed selection leaves the buttons in
                // their reset state.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Fingerprint in die Zwischenablage kopieren
        /// </summary>
        private void KopieZwischenablageExecute()
        {
            try
            {
                // Wait cursor for the copy; the finally block restores it on every path, the early
                // return included.
                AALGlobal.SetMouseCursorToWait();

                if (!string.IsNullOrEmpty(this.Fingerprint))
                {
                    // Uses the Windows Forms clipboard; the empty check skips the call because
                    // Clipboard.SetText rejects null or empty text.
                    System.Windows.Forms.Clipboard.SetText(this.Fingerprint);
                }

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public bool KopieZwischenablageCanExecute()
        {
            // Always true; the copy itself checks for an empty fingerprint.
            return true;
        }


        /// <summary>
        /// LizenzstatusAktualisierenExecute
        /// </summary>
        private void LizenzstatusAktualisierenExecute()
        {
            // Re-validates every stored key against this machine and writes the results back. It
            // runs only when licenses exist and the store's fingerprint equals the current machine
            // fingerprint; otherwise it just refreshes the view.
            AALStrukError strukError = new AALStrukError();
            string _FingerprintAnfrage = string.Empty;

            try
            {
                AALGlobal.SetMouseCursorToWait();

                // The fingerprint comparison makes sure keys recorded for another machine or user
                // are not re-checked with this machine's fingerprint.
                if (AALGlobal.GLAOLizenzierungXML != null 
                    && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine != null
                    && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz != null 
                    && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count > 0
                    && AALGlobal.GLAOMaschinenFingerprint.Fingerprint == AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.value)
                {
                    _FingerprintAnfrage = AALGlobal.GLAOMaschinenFingerprint.Fingerprint;

                    List<GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineLizenz> listLizenz = new List<GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineLizenz>(AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz);
                    //Achtung, nicht AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz verwenden. Liste wird u.U. unten geändert, foreach() geht da nicht. Deshalb die kopierte Liste
                    foreach (var Lizenz in listLizenz)
                    {
                        // Each key is validated against the current fingerprint; the result
                        // carries an error struct and the license data.
                        KGStrukValidateKeyOUT keyErgebnis = KGTools.ValidateKey(Lizenz.key, _FingerprintAnfrage);

                        // Stops at the first failing key. Keys handled before it are already
                        // written, so with three keys and an error on the second, only the first
                        // is updated.
                        if (keyErgebnis.StrukError != null && keyErgebnis.StrukError.Error == true)
                        {
                            strukError = keyErgebnis.StrukError;
                            break;
                        }

                        // Packs the validation result, key and fingerprint for
                        // SetAOLizenzierungXML; KGUser stays null in this refresh.
                        StrukSetLizenzierungsXML strukLizenzierung = new StrukSetLizenzierungsXML();
                        strukLizenzierung.ValidateKeyOUT = keyErgebnis;
                        strukLizenzierung.LizenzKey = Lizenz.key;
                        strukLizenzierung.FingerprintMaschine = _FingerprintAnfrage;
                        strukLizenzierung.KGUser = null;

                        //SetAOLizenzierungXML ändert die Lizenz-Collection, deshalb wird oben über eine Kopie der Liste iteriert
                        AOULizenzierungXML.SetAOLizenzierungXML(strukLizenzierung);
                    }
                }


                // strukError stays the initial new instance unless a validation failed, so the
                // message appears only after a failure.
                if (strukError != null && strukError.Error == true)
                {
                    KGTools.ShowErrorMessage(Application.Current.MainWindow, strukError);
                }
                // Refreshes the view in the usual order even after an error, so any updates made
                // before the failure show.
                AnzeigeModus = GetAnzeigeModus();
                ListNodeLizenzierungXML = LizenzXMLTreeViewLesen();
                SetPanelTexteGemaessAnzeigeModus();
                CheckTestphaseModule();
                return;
                
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Lizenzschlüssel in die Zwischenablage kopieren
        /// </summary>
        private void LizenzKeyZwischenablageExecute()
        {
            // Copies the selected license's key; with no license selected it only sets and resets
            // the cursor through finally.
            try
            {
                if (AktuelleLizenz != null && AktuelleLizenz.NodeLizenz != null)
                {
                    AALGlobal.SetMouseCursorToWait();

                    if (!string.IsNullOrEmpty(AktuelleLizenz.NodeLizenz.key))
                    {
                        // The key is trimmed before copying, so stray spaces from the store do not
                        // reach the clipboard.
                        System.Windows.Forms.Clipboard.SetText(AktuelleLizenz.NodeLizenz.key.Trim());
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Lizenz entfernen
        /// </summary>
        private void LizenzEntfernenExecute()
        {
            try
            {
                // Works only on a license chosen in the tree; the selection handler enables the
                // button only for productive licenses.
                if (AktuelleLizenz != null && AktuelleLizenz.NodeLizenz != null)
                {
                    string strMSG = AOResource.MSG_Box_Lizenzierung_Lizenz_XML_entfernen;

                    // Nothing is removed unless the user answers Yes in the confirmation owned by
                    // StartOwnerWindow.
                    if (MessageBox.Show(StartOwnerWindow, strMSG, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();

                        // Removes by machine fingerprint and trimmed key, then rebuilds mode, tree
                        // and texts so the removed entry disappears and the panels match the
                        // remaining licenses.
                        AOULizenzierungXML.AOLizenzierungXMLLizenzEntfernen(MaschinenFingerprint, AktuelleLizenz.NodeLizenz.key.Trim());
                        AnzeigeModus = GetAnzeigeModus();
                        ListNodeLizenzierungXML = LizenzXMLTreeViewLesen();
                        SetPanelTexteGemaessAnzeigeModus();
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Always true; the refresh command can run in any state.
        /// </summary>
        public bool LizenzstatusAktualisierenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// LizenzAktivierenExecute
        /// </summary>
        private void LizenzAktivierenExecute()
        {
            // blnAktiv marks that activation must stop, either because the key is already present
            // or because one of its modules is already licensed. Later steps check it instead of
            // returning early.
            AALStrukError strukError = new AALStrukError();
            bool blnAktiv = false;
            // The fingerprint is read before the try block, from the value that OnLoaded set.
            string _FingerprintAnfrage = MaschinenFingerprint.Fingerprint;

            try
            {
                AALGlobal.SetMouseCursorToWait();

                // Nothing happens without both a key and a fingerprint; the button is already
                // disabled for an empty key.
                if (!string.IsNullOrEmpty(LizenzKey) && !string.IsNullOrEmpty(_FingerprintAnfrage))
                {
                    // The trimmed key is checked against the stored licenses first, so the same
                    // key cannot be activated twice on this computer.
                    if (AOULizenzierungXML.CheckLizenzKeyBereitsVorhanden(LizenzKey.Trim()))
                    {
                        // Each message box is wrapped the same way: dim the dialog to the global
                        // opacity, reset the cursor, show the box, then set opacity back to 100
                        // percent.
                        SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                        blnAktiv = true;
                        AALGlobal.SetMouseCursorToNull();
                        string strMSGLog = AOResource.TXT_Lizenzschluessel_auf_Computer_bereits_aktiviert;
                        System.Windows.MessageBox.Show(this.StartOwnerWindow, strMSGLog, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                        SetOpacity(100);
                    }

                    if (!blnAktiv)
                    {
                        // Only reached when the key is new; the validation returns either an error
                        // struct or metadata with a Valid flag and the license data.
                        KGStrukValidateKeyOUT keyErgebnis = KGTools.ValidateKey(LizenzKey, MaschinenFingerprint.Fingerprint);

                        // Validation errors go through KGTools.ShowErrorMessage, owned by the
                        // application's main window rather than StartOwnerWindow.
                        if (keyErgebnis.StrukError != null && keyErgebnis.StrukError.Error == true)
                        {
                            strukError = keyErgebnis.StrukError;
                            KGTools.ShowErrorMessage(Application.Current.MainWindow, strukError);
                        }
                        else
                        {
                            // A result without error can still be invalid; that case is handled in
                            // the else branch below with the metadata's Constant.
                            if (keyErgebnis.ValidateKeyMeta.Meta.Valid == true)
                            {
                                // Rejects a license whose modules are already covered; the
                                // returned message is inserted into the formatted error text.
                                AALStrukError strukAls = AOULizenzierungXML.CheckModulBereitsVorhanden(keyErgebnis.Lizenz.Data);

                                if (strukAls.Error == true)
                                {
                                    SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                                    blnAktiv = true;
                                    AALGlobal.SetMouseCursorToNull();
                                    string strErrorLog = string.Format(AOResource.MSG_Box_Fehler_Aktivierung_Lizenz, strukAls.Message);
                                    System.Windows.MessageBox.Show(this.StartOwnerWindow, strErrorLog, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                                    SetOpacity(100);
                                }

                                // Stores the activated license, shows the success box, and then
                                // restores the wait cursor for the refresh that follows.
                                if (!blnAktiv)
                                {
                                    StrukSetLizenzierungsXML strukLizenzierung = new StrukSetLizenzierungsXML();
                                    strukLizenzierung.ValidateKeyOUT = keyErgebnis;
                                    strukLizenzierung.LizenzKey = LizenzKey;
                                    strukLizenzierung.FingerprintMaschine = _FingerprintAnfrage;
                                    strukLizenzierung.KGUser = null;

                                    AOULizenzierungXML.SetAOLizenzierungXML(strukLizenzierung);
                                    SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                                    AALGlobal.SetMouseCursorToNull();
                                    string strMSG = AOResource.TXT_Lizenz_erfolgreich_aktiviert;
                                    System.Windows.MessageBox.Show(this.StartOwnerWindow, strMSG, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                                    SetOpacity(100);
                                    AALGlobal.SetMouseCursorToWait();

                                    //Felder neu einlesen
                                    LizenzKey = string.Empty;
                                    // After the key is cleared and the activate button disabled,
                                    // mode, tree, texts and module availability are rebuilt so the
                                    // new license appears and its modules can no longer be ordered
                                    // as a trial.
                                    AnzeigeModus = GetAnzeigeModus();
                                    ListNodeLizenzierungXML = LizenzXMLTreeViewLesen();
                                    SetPanelTexteGemaessAnzeigeModus();
                                    CheckTestphaseModule();
                                }
                            }
                            else
                            {
                                SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                                AALGlobal.SetMouseCursorToNull();
                                // The message appends the metadata's Constant on a new line after
                                // the generic activation error text.
                                string strErrorLog = AOResource.TXT_Fehler_beim_aktivieren_Lizenz + System.Environment.NewLine + keyErgebnis.ValidateKeyMeta.Meta.Constant;
                                System.Windows.MessageBox.Show(this.StartOwnerWindow, strErrorLog, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                                SetOpacity(100);
                            }
                        }
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Restores the cursor on every path; opacity has already been reset after each
                // message box.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public bool LizenzAktivierenCanExecute()
        {
            // Disables activation for null or empty keys; a key of only spaces still counts as
            // present here.
            if (string.IsNullOrEmpty(LizenzKey))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// BenutzerkontoExecute
        /// </summary>
        private void BenutzerkontoExecute()
        {
            // Opens the login dialog in Login mode as a modal child of the main window and dims
            // this dialog while it is open.
            AALStrukError strukError = new AALStrukError();
            string strserialLizenznehmer = string.Empty;

            try
            {
                AALGlobal.SetMouseCursorToWait();

                SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                WILizenzierungLoginView wILizenzierungLoginView = new WILizenzierungLoginView();
                WILizenzierungLoginViewModel wILizenzierungLoginViewModel = new WILizenzierungLoginViewModel();
                // The login type decides what the login dialog shows; this command uses Login and
                // BenutzerkontoAnlegenExecute uses Registrierung.
                wILizenzierungLoginViewModel.StartLoginTyp = WILizenzierungLoginViewModel.EnumLoginTyp.Login;

                // Owner and centre placement use the main window, while the login view model keeps
                // its own view as its owner window.
                wILizenzierungLoginView.Owner = Application.Current.MainWindow;
                wILizenzierungLoginView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                wILizenzierungLoginViewModel.StartOwnerWindow = wILizenzierungLoginView;
                wILizenzierungLoginView.DataContext = wILizenzierungLoginViewModel;
                // ShowDialog blocks until the login window closes; no result from it is read here.
                wILizenzierungLoginView.ShowDialog();

                if (wILizenzierungLoginView != null)
                {
                    // The view's Cleanup runs after the dialog closes and both references are
                    // dropped.
                    wILizenzierungLoginView.Cleanup();
                    wILizenzierungLoginView = null;
                    wILizenzierungLoginViewModel = null;
                }

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                // Opacity and cursor are reset in finally, so the dialog is restored even when
                // opening the login window throws.
                SetOpacity(100);
            }
        }

        public bool BenutzerkontoCanExecute()
        {
            return true;
        }

        /// <summary>
        /// BenutzerkontoAnlegenExecute
        /// </summary>
        private void BenutzerkontoAnlegenExecute()
        {
            AALStrukError strukError = new AALStrukError();
            string strserialLizenznehmer = string.Empty;

            try
            {
                AALGlobal.SetMouseCursorToWait();

                SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                WILizenzierungLoginView wILizenzierungLoginView = new WILizenzierungLoginView();
                WILizenzierungLoginViewModel wILizenzierungLoginViewModel = new WILizenzierungLoginViewModel();
                // Same flow as BenutzerkontoExecute, only in Registrierung mode to create a new
                // account.
                wILizenzierungLoginViewModel.StartLoginTyp = WILizenzierungLoginViewModel.EnumLoginTyp.Registrierung;

                wILizenzierungLoginView.Owner = Application.Current.MainWindow;
                wILizenzierungLoginView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                wILizenzierungLoginViewModel.StartOwnerWindow = wILizenzierungLoginView;
                wILizenzierungLoginView.DataContext = wILizenzierungLoginViewModel;
                wILizenzierungLoginView.ShowDialog();

                if (wILizenzierungLoginView != null)
                {
                    wILizenzierungLoginView.Cleanup();
                    wILizenzierungLoginView = null;
                    wILizenzierungLoginViewModel = null;
                }

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                SetOpacity(100);
            }
        }

        public bool BenutzerkontoAnlegenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// TestphaseStartenExecute
        /// </summary>
        private void TestphaseStartenExecute()
        {
            // Orders trial licenses for the ticked modules: it builds the list, asks for
            // confirmation, calls the order service and refreshes the view on success.
            try
            {
                SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                AALGlobal.SetMouseCursorToWait();
                List<KGStrukModulBestellen> listKGStrukModulBestellen = new List<KGStrukModulBestellen>();


                // All seven modules always go into the list, in fixed order, each with its ticked
                // state; the service receives unticked modules too, with Bestellen false.
                KGStrukModulBestellen kGStrukModulBestellen = new KGStrukModulBestellen();
                kGStrukModulBestellen.Modul = "Lohn";
                kGStrukModulBestellen.Bestellen = ModulLohn;
                listKGStrukModulBestellen.Add(kGStrukModulBestellen);
                kGStrukModulBestellen = null;

                kGStrukModulBestellen = new KGStrukModulBestellen();
                kGStrukModulBestellen.Modul = "Buchhaltung";
                kGStrukModulBestellen.Bestellen = ModulBuchhaltung;
                listKGStrukModulBestellen.Add(kGStrukModulBestellen);
                kGStrukModulBestellen = null;

                kGStrukModulBestellen = new KGStrukModulBestellen();
                kGStrukModulBestellen.Modul = "Debitoren";
                kGStrukModulBestellen.Bestellen = ModulDebitoren;
                listKGStrukModulBestellen.Add(kGStrukModulBestellen);
                kGStrukModulBestellen = null;

                kGStrukModulBestellen = new KGStrukModulBestellen();
                kGStrukModulBestellen.Modul = "Kreditoren";
                kGStrukModulBestellen.Bestellen = ModulKreditoren;
                listKGStrukModulBestellen.Add(kGStrukModulBestellen);
                kGStrukModulBestellen = null;

                kGStrukModulBestellen = new KGStrukModulBestellen();
                kGStrukModulBestellen.Modul = "Fakturierung";
                kGStrukModulBestellen.Bestellen = ModulFakturierung;
                listKGStrukModulBestellen.Add(kGStrukModulBestellen);
                kGStrukModulBestellen = null;

                kGStrukModulBestellen = new KGStrukModulBestellen();
                kGStrukModulBestellen.Modul = "Kontenabgleich";
                kGStrukModulBestellen.Bestellen = ModulKontenabgleich;
                listKGStrukModulBestellen.Add(kGStrukModulBestellen);
                kGStrukModulBestellen = null;

                kGStrukModulBestellen = new KGStrukModulBestellen();
                kGStrukModulBestellen.Modul = "Scan";
                kGStrukModulBestellen.Bestellen = ModulScan;
                listKGStrukModulBestellen.Add(kGStrukModulBestellen);
                kGStrukModulBestellen = null;

                string strMessageBoxText = string.Empty;

                // The confirmation text depends on the number of ticked modules: exactly one, for
                // example Lohn only, picks the singular text, while two, such as Lohn and Scan,
                // pick the plural one.
                if (listKGStrukModulBestellen.Where(w => w.Bestellen == true).Count() == 1)
                {
                    strMessageBoxText = AOResource.MSG_Box_Testlizenz_bestellen_starten;
                }
                else
                {
                    strMessageBoxText = AOResource.MSG_Box_Testlizenzen_bestellen_starten;
                }

                AALGlobal.SetMouseCursorToNull();

                // The default button is No, so pressing Enter does not order anything.
                if (System.Windows.MessageBox.Show(this.StartOwnerWindow, strMessageBoxText, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    AALGlobal.SetMouseCursorToWait();
                    // Error code 100 is shown as a plain warning with the service message; any
                    // other error goes through KGTools.ShowErrorMessage.
                    AALStrukError strukError = KGTools.AOTestVersionBestellen(listKGStrukModulBestellen);

                    if (strukError != null && strukError.Error == true)
                    {
                        AALGlobal.SetMouseCursorToNull();

                        if (strukError.ErrorCode == 100)
                        {
                            System.Windows.MessageBox.Show(this.StartOwnerWindow, strukError.Message, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        else
                        {
                            KGTools.ShowErrorMessage(Application.Current.MainWindow, strukError);
                        }
                    }
                    else
                    {
                        AALGlobal.SetMouseCursorToNull();
                        string strErrorLog = AOResource.TXT_Bestellte_Module_aktiviert;
                        // On success the confirmation is shown with the normal cursor, then the
                        // wait cursor returns for the refresh.
                        System.Windows.MessageBox.Show(this.StartOwnerWindow, strErrorLog, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        AALGlobal.SetMouseCursorToWait();

                        //Felder neu einlesen
                        AnzeigeModus = GetAnzeigeModus();
                        // The rebuild makes the new trial licenses appear and disables their
                        // module check boxes through CheckTestphaseModule.
                        ListNodeLizenzierungXML = LizenzXMLTreeViewLesen();
                        SetPanelTexteGemaessAnzeigeModus();
                        CheckTestphaseModule();
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                SetOpacity(100);
            }
        }

        public bool TestphaseStartenCanExecute()
        {
            // Read-only mode blocks ordering outright, whatever is ticked.
            if (NurAnzeigen)
            {
                return false;
            }

            // At least one ticked module enables the button; for example only ModulScan true is
            // enough.
            if (ModulLohn || ModulBuchhaltung || ModulDebitoren || ModulKreditoren || ModulFakturierung || ModulKontenabgleich || ModulScan)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Allgemein
        /// <summary>
        /// Init
        /// </summary>
        private void InitData()
        {
            try
            {
                // Resets all inputs for a fresh load; each property setter runs, with its
                // cascades.
                ListLizenzXML.Clear();
                // Setting this to true also shows the activation panel, ticks the user option and
                // clears the module flags.
                IsCheckedLizenzAktivieren = true;
                IsCheckedLizenzAktivierenBenutzer = true;
                IsCheckedLizenzAktivierenAdmin = false;
                IsCheckedTestphaseAktivieren = false;
                IsCheckedLizenzBestellen = false;
                // InitDataTestphase clears the module flags again explicitly, which covers the
                // case where IsCheckedLizenzAktivieren was already true and its setter did
                // nothing.
                InitDataTestphase();
                IsCheckedAktiveLizenzAktivierenBenutzer = true;
                IsCheckedAktiveLizenzAktivierenAdmin = false;
                // Clearing the key through its setter disables the activate button until the user
                // types a key.
                LizenzKey = string.Empty;
                DialogResult = false;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// InitDataTestphase
        /// </summary>
        private void InitDataTestphase()
        {
            try
            {
                // Clears all seven trial module flags; each setter re-queries the trial order
                // button, which ends disabled.
                ModulLohn = false;
                ModulBuchhaltung = false;
                ModulDebitoren = false;
                ModulKreditoren = false;
                ModulFakturierung = false;
                ModulKontenabgleich = false;
                ModulScan = false;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// CheckTestphaseModule
        /// </summary>
        private void CheckTestphaseModule()
        {
            try
            {
                // All check boxes are first enabled, so a module freed by a removed license
                // becomes selectable again.
                IsEnabledCheckModulLohn = true;
                IsEnabledCheckModulBuchhaltung = true;
                IsEnabledCheckModulDebitoren = true;
                IsEnabledCheckModulKreditoren = true;
                IsEnabledCheckModulFakturierung = true;
                IsEnabledCheckModulKontenabgleich = true;
                IsEnabledCheckModulScan = true;

                // Looks at every stored license, trial and productive alike; a module is blocked
                // as soon as one license has it.
                if (AALGlobal.GLAOLizenzierungXML != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count > 0)
                {
                    foreach (var Lizenz in AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz)
                    {
                        // Example: one license with ModulLohn and another with ModulScan disable
                        // the Lohn and Scan check boxes and leave the other five enabled.
                        if (Lizenz.ModulLohn != null)
                        {
                            IsEnabledCheckModulLohn = false;
                            ModulLohn = false;
                        }

                        if (Lizenz.ModulBuchhaltung != null)
                        {
                            IsEnabledCheckModulBuchhaltung = false;
                            ModulBuchhaltung = false;
                        }

                        if (Lizenz.ModulDebitoren != null)
                        {
                            IsEnabledCheckModulDebitoren = false;
                            ModulDebitoren = false;
                        }

                        if (Lizenz.ModulKreditoren != null)
                        {
                            IsEnabledCheckModulKreditoren = false;
                            ModulKreditoren = false;
                        }

                        if (Lizenz.ModulFakturierung != null)
                        {
                            IsEnabledCheckModulFakturierung = false;
                            ModulFakturierung = false;
                        }

                        if (Lizenz.ModulKontenabgleich != null)
                        {
                            IsEnabledCheckModulKontenabgleich = false;
                            ModulKontenabgleich = false;
                        }

                        if (Lizenz.ModulScan != null)
                        {
                            IsEnabledCheckModulScan = false;
                            ModulScan = false;
                        }
                    }
                }

                // All flags end false whether or not a license exists, so calling this always
                // leaves no module ticked and the order button disabled.
                ModulLohn = false;
                ModulBuchhaltung = false;
                ModulDebitoren = false;
                ModulKreditoren = false;
                ModulFakturierung = false;
                ModulKontenabgleich = false;
                ModulScan = false;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// SetOpacity
        /// </summary>
        /// <param name="pOpacityInProzent"></param>
        private void SetOpacity(int pOpacityInProzent)
        {
            // Takes a percentage and stores the converted double in Opacity; callers pass the
            // global opacity value to dim and 100 to restore.
            this.Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// SetTitel
        /// </summary>
        private void SetTitel()
        {
            try
            {
                // Title and overview text come from resources; only the fingerprint line differs
                // between server and local fingerprints.
                Titel = AOResource.TXT_Lizenzierung;
                Text = AOResource.TXT_Lizenzierung_Uebersicht;

                // For a server fingerprint the line names the user who registered it; otherwise it
                // labels the value as this computer's hardware ID.
                if (MaschinenFingerprint.Server == true)
                {
                    Text1 = AOResource.TXT_Eindeutiger_Fingerprint_Benutzer + " '" + MaschinenFingerprint.ServerRegistiertDurchBenutzer + "': " + MaschinenFingerprint.Fingerprint;
                }
                else
                {
                    Text1 = AOResource.TXT_Eindeutige_Hardwarekennung_dieses_Computers + ": " + MaschinenFingerprint.Fingerprint;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// SetFocus
        /// </summary>
        private void SetFocus()
        {
            // Only resets the mouse cursor; the wait cursor set earlier does not outlast loading.
            AALGlobal.SetMouseCursorToNull();
        }

        /// <summary>
        /// SetNurAnzeigen
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Keeps both flags in step as opposites: here it always switches to edit mode.
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
        }



        /// <summary>
        /// GetAnzeigeModus
        /// </summary>
        /// <returns></returns>
        private EnumAnzeigeModus GetAnzeigeModus()
        {
            // Starts from KeineLizenzenVorhanden, so an empty or missing store, or an exception,
            // gives that mode.
            EnumAnzeigeModus enumAnzeigeModus = EnumAnzeigeModus.KeineLizenzenVorhanden;

            try
            {
                // Also assigns the property directly, which runs the setter and shows the
                // no-license panel. The caller then assigns the returned mode, which runs the
                // setter again.
                AnzeigeModus = EnumAnzeigeModus.KeineLizenzenVorhanden;

                if (AALGlobal.GLAOLizenzierungXML != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count > 0)
                {
                    // Counts trial and productive licenses separately; licenses with any other
                    // type value do not count for either.
                    int intAnzahlTestLizenzen = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Where(w => w.LizenzTyp == 10).Count();
                    int intAnzahlAktiveLizenzen = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Where(w => w.LizenzTyp == 20).Count();

                    if (intAnzahlTestLizenzen > 0 && intAnzahlAktiveLizenzen == 0)
                    {
                        enumAnzeigeModus = EnumAnzeigeModus.TestLizenzenVorhanden;
                    }

                    // Productive licenses win: two trials and no productive give
                    // TestLizenzenVorhanden, while one trial plus one productive give
                    // AktiveLizenzenVorhanden.
                    if (intAnzahlAktiveLizenzen > 0)
                    {
                        enumAnzeigeModus = EnumAnzeigeModus.AktiveLizenzenVorhanden;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return enumAnzeigeModus;
        }

        /// <summary>
        /// SetPanelTexteGemaessAnzeigeModus
        /// </summary>
        private void SetPanelTexteGemaessAnzeigeModus()
        {
            try
            {
                // Chooses option texts and panel visibilities for the current mode; NichtDefiniert
                // matches no branch and leaves every value as it was.
                if (AnzeigeModus == EnumAnzeigeModus.KeineLizenzenVorhanden)
                {
                    VisibilityMoeglicheAktionen = Visibility.Visible;
                    VisibilityNeuesBenutzerKonto = Visibility.Visible;
                    CheckedLizenzAktivierenText = AOResource.TXT_Lizenzierung_KeineLizenzVorhanden_Text;
                    CheckedLizenzAktivierenBenutzerText = AOResource.TXT_Lizenzierung_KeineLizenzVorhanden_BenutzerText;
                    CheckedLizenzAktivierenAdminText = AOResource.TXT_Lizenzierung_KeineLizenzVorhanden_AdminText;
                    CheckedTestphaseAktivierenText = AOResource.TXT_Lizenzierung_KeineLizenzVorhanden_Testphase;
                    CheckedLizenzBestellenText = AOResource.TXT_Lizenzierung_KeineLizenzVorhanden_Bestellung;
                }
                else if (AnzeigeModus == EnumAnzeigeModus.TestLizenzenVorhanden)
                {
                    VisibilityMoeglicheAktionen = Visibility.Visible;
                    VisibilityNeuesBenutzerKonto = Visibility.Visible;
                    CheckedLizenzAktivierenText = AOResource.TXT_Lizenzierung_Testlizenz_Vorhanden_Text;
                    CheckedLizenzAktivierenBenutzerText = AOResource.TXT_Lizenzierung_Testlizenz_Vorhanden_BenutzerText;
                    CheckedLizenzAktivierenAdminText = AOResource.TXT_Lizenzierung_Testlizenz_Vorhanden_AdminText;
                    CheckedTestphaseAktivierenText = AOResource.TXT_Lizenzierung_Testlizenz_Vorhanden_Testphase;
                    CheckedLizenzBestellenText = AOResource.TXT_Lizenzierung_Testlizenz_Vorhanden_Kaufen;
                }
                else if (AnzeigeModus == EnumAnzeigeModus.AktiveLizenzenVorhanden)
                {
                    // With an active license the new account panel is hidden and the order text is
                    // empty, so no license order is offered.
                    VisibilityMoeglicheAktionen = Visibility.Visible;
                    VisibilityNeuesBenutzerKonto = Visibility.Collapsed;
                    CheckedLizenzAktivierenText = AOResource.TXT_Lizenzierung_AktiveLizenz_Vorhanden_Text;
                    CheckedLizenzAktivierenBenutzerText = AOResource.TXT_Lizenzierung_AktiveLizenz_Vorhanden_BenutzerText;
                    CheckedLizenzAktivierenAdminText = AOResource.TXT_Lizenzierung_AktiveLizenz_Vorhanden_AdminText;
                    CheckedTestphaseAktivierenText = AOResource.TXT_Lizenzierung_AktiveLizenz_Vorhanden_Testphase;
                    CheckedLizenzBestellenText = string.Empty;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Lizenzierungs-XML einlesen
        /// </summary>
        private void LizenzXMLLesen()
        {
            try
            {
                // Builds the flat module list: one row per module of each license, showing user,
                // validity image, module, variant and status text.
                ListLizenzXML.Clear();

                if (AnzeigeModus == EnumAnzeigeModus.AktiveLizenzenVorhanden || AnzeigeModus == EnumAnzeigeModus.TestLizenzenVorhanden)
                {
                    if (AALGlobal.GLAOLizenzierungXML != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count > 0)
                    {
                        // Sorts by type descending, so productive licenses with type 20 come
                        // before trial licenses with type 10 in the list.
                        List<GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineLizenz> listAgroLizenzierungFingerPrintMaschineLizenz = new List<GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineLizenz>(AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.OrderByDescending(o => o.LizenzTyp));

                        foreach (var Lizenz in listAgroLizenzierungFingerPrintMaschineLizenz)
                        {
                            if (Lizenz.ModulLohn != null)
                            {
                                GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML lizenzDisplayXML = new GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML();

                                // The user column shows the e-mail when present, otherwise the
                                // user ID.
                                if (!string.IsNullOrEmpty(Lizenz.UserEMail))
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserEMail;
                                }
                                else
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserID;
                                }

                                // Valid licenses get the OK image, all others the error image.
                                if (Lizenz.IstLizenzGueltig == true)
                                {
                                    lizenzDisplayXML.BildStatus = AOUImgResources.ImgOKKnopf;
                                }
                                else
                                {
                                    lizenzDisplayXML.BildStatus = AOUImgResources.ImgFehler;
                                }

                                lizenzDisplayXML.Modul = "Lohn";
                                lizenzDisplayXML.Auspraegung = Lizenz.ModulLohn.Auspraegung;
                                // The status text comes from SetLizenztypStatus, for example the
                                // remaining trial days.
                                lizenzDisplayXML.LizenzTypStatus = SetLizenztypStatus(Lizenz);

                                int intAnzahlAktiveModule = 0;

                                if (Lizenz.LizenzTyp == 10) //Lizenztyp 10=Testlizenz; 20=Produktive Lizenz
                                {
                                    // A trial module is listed only when no productive license has
                                    // the same module. Example: a trial and a productive license
                                    // both with Lohn give one Lohn row, from the productive
                                    // license.
                                    intAnzahlAktiveModule = listAgroLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulLohn != null && w.LizenzTyp == 20).Count();

                                    if (intAnzahlAktiveModule == 0)
                                    {
                                        ListLizenzXML.Add(lizenzDisplayXML);
                                    }
                                }
                                else //Aktive Lizenz
                                {
                                    ListLizenzXML.Add(lizenzDisplayXML);
                                }
                            }


                            // The six blocks that follow repeat the Lohn logic for one other
                            // module each, with its own null check and productive-count filter.
                            if (Lizenz.ModulBuchhaltung != null)
                            {
                                GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML lizenzDisplayXML = new GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML();

                                if (!string.IsNullOrEmpty(Lizenz.UserEMail))
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserEMail;
                                }
                                else
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserID;
                                }

                                if (Lizenz.IstLizenzGueltig == true)
                                {
                                    lizenzDisplayXML.BildStatus = GalneLor.Resources.Resources.AOUImgResources.ImgOKKnopf;
                                }
                                else
                                {
                                    lizenzDisplayXML.BildStatus = GalneLor.Resources.Resources.AOUImgResources.ImgFehler;
                                }

                                lizenzDisplayXML.Modul = "Buchhaltung";
                                lizenzDisplayXML.Auspraegung = Lizenz.ModulBuchhaltung.Auspraegung;
                                lizenzDisplayXML.LizenzTypStatus = SetLizenztypStatus(Lizenz);

                                int intAnzahlAktiveModule = 0;

                                if (Lizenz.LizenzTyp == 10) //Lizenztyp 10=Testlizenz; 20=Produktive Lizenz
                                {
                                    intAnzahlAktiveModule = listAgroLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulBuchhaltung != null && w.LizenzTyp == 20).Count();

                                    if (intAnzahlAktiveModule == 0)
                                    {
                                        ListLizenzXML.Add(lizenzDisplayXML);
                                    }
                                }
                                else //Aktive Lizenz
                                {
                                    ListLizenzXML.Add(lizenzDisplayXML);
                                }
                            }

                            if (Lizenz.ModulDebitoren != null)
                            {
                                GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML lizenzDisplayXML = new GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML();

                                if (!string.IsNullOrEmpty(Lizenz.UserEMail))
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserEMail;
                                }
                                else
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserID;
                                }

                                if (Lizenz.IstLizenzGueltig == true)
                                {
                                    lizenzDisplayXML.BildStatus = GalneLor.Resources.Resources.AOUImgResources.ImgOKKnopf;
                                }
                                else
                                {
                                    lizenzDisplayXML.BildStatus = GalneLor.Resources.Resources.AOUImgResources.ImgFehler;
                                }


                                lizenzDisplayXML.Modul = "Debitoren";
                                lizenzDisplayXML.Auspraegung = Lizenz.ModulDebitoren.Auspraegung;
                                lizenzDisplayXML.LizenzTypStatus = SetLizenztypStatus(Lizenz);

                                int intAnzahlAktiveModule = 0;

                                if (Lizenz.LizenzTyp == 10) //Lizenztyp 10=Testlizenz; 20=Produktive Lizenz
                                {
                                    intAnzahlAktiveModule = listAgroLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulDebitoren != null && w.LizenzTyp == 20).Count();

                                    if (intAnzahlAktiveModule == 0)
                                    {
                                        ListLizenzXML.Add(lizenzDisplayXML);
                                    }
                                }
                                else //Aktive Lizenz
                                {
                                    ListLizenzXML.Add(lizenzDisplayXML);
                                }
                            }

                            if (Lizenz.ModulKreditoren != null)
                            {
                                GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML lizenzDisplayXML = new GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML();

                                if (!string.IsNullOrEmpty(Lizenz.UserEMail))
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserEMail;
                                }
                                else
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserID;
                                }

                                if (Lizenz.IstLizenzGueltig == true)
                                {
                                    lizenzDisplayXML.BildStatus = GalneLor.Resources.Resources.AOUImgResources.ImgOKKnopf;
                                }
                                else
                                {
                                    lizenzDisplayXML.BildStatus = GalneLor.Resources.Resources.AOUImgResources.ImgFehler;
                                }

                                lizenzDisplayXML.Modul = "Kreditoren";
                                lizenzDisplayXML.Auspraegung = Lizenz.ModulKreditoren.Auspraegung;
                                lizenzDisplayXML.LizenzTypStatus = SetLizenztypStatus(Lizenz);

                                int intAnzahlAktiveModule = 0;

                                if (Lizenz.LizenzTyp == 10) //Lizenztyp 10=Testlizenz; 20=Produktive Lizenz
                                {
                                    intAnzahlAktiveModule = listAgroLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulKreditoren != null && w.LizenzTyp == 20).Count();

                                    if (intAnzahlAktiveModule == 0)
                                    {
                                        ListLizenzXML.Add(lizenzDisplayXML);
                                    }
                                }
                                else //Aktive Lizenz
                                {
                                    ListLizenzXML.Add(lizenzDisplayXML);
                                }
                            }

                            if (Lizenz.ModulFakturierung != null)
                            {
                                GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML lizenzDisplayXML = new GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML();

                                if (!string.IsNullOrEmpty(Lizenz.UserEMail))
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserEMail;
                                }
                                else
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserID;
                                }

                                if (Lizenz.IstLizenzGueltig == true)
                                {
                                    lizenzDisplayXML.BildStatus = GalneLor.Resources.Resources.AOUImgResources.ImgOKKnopf;
                                }
                                else
                                {
                                    lizenzDisplayXML.BildStatus = GalneLor.Resources.Resources.AOUImgResources.ImgFehler;
                                }

                                lizenzDisplayXML.Modul = "Fakturierung";
                                lizenzDisplayXML.Auspraegung = Lizenz.ModulFakturierung.Auspraegung;
                                lizenzDisplayXML.LizenzTypStatus = SetLizenztypStatus(Lizenz);

                                int intAnzahlAktiveModule = 0;

                                if (Lizenz.LizenzTyp == 10) //Lizenztyp 10=Testlizenz; 20=Produktive Lizenz
                                {
                                    intAnzahlAktiveModule = listAgroLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulFakturierung != null && w.LizenzTyp == 20).Count();

                                    if (intAnzahlAktiveModule == 0)
                                    {
                                        ListLizenzXML.Add(lizenzDisplayXML);
                                    }
                                }
                                else //Aktive Lizenz
                                {
                                    ListLizenzXML.Add(lizenzDisplayXML);
                                }
                            }

                            if (Lizenz.ModulKontenabgleich != null)
                            {
                                GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML lizenzDisplayXML = new GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML();

                                if (!string.IsNullOrEmpty(Lizenz.UserEMail))
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserEMail;
                                }
                                else
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserID;
                                }

                                if (Lizenz.IstLizenzGueltig == true)
                                {
                                    lizenzDisplayXML.BildStatus = AOUImgResources.ImgOKKnopf;
                                }
                                else
                                {
                                    lizenzDisplayXML.BildStatus = AOUImgResources.ImgFehler;
                                }

                                lizenzDisplayXML.Modul = "Kontenabgleich";
                                lizenzDisplayXML.Auspraegung = Lizenz.ModulKontenabgleich.Auspraegung;
                                lizenzDisplayXML.LizenzTypStatus = SetLizenztypStatus(Lizenz);

                                int intAnzahlAktiveModule = 0;

                                if (Lizenz.LizenzTyp == 10) //Lizenztyp 10=Testlizenz; 20=Produktive Lizenz
                                {
                                    intAnzahlAktiveModule = listAgroLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulKontenabgleich != null && w.LizenzTyp == 20).Count();

                                    if (intAnzahlAktiveModule == 0)
                                    {
                                        ListLizenzXML.Add(lizenzDisplayXML);
                                    }
                                }
                                else //Aktive Lizenz
                                {
                                    ListLizenzXML.Add(lizenzDisplayXML);
                                }
                            }


                            // Last module block; like the others it adds one row per license that
                            // contains Scan.
                            if (Lizenz.ModulScan != null)
                            {
                                GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML lizenzDisplayXML = new GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.LizenzDisplayXML();

                                if (!string.IsNullOrEmpty(Lizenz.UserEMail))
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserEMail;
                                }
                                else
                                {
                                    lizenzDisplayXML.Benutzer = Lizenz.UserID;
                                }

                                if (Lizenz.IstLizenzGueltig == true)
                                {
                                    lizenzDisplayXML.BildStatus = AOUImgResources.ImgOKKnopf;
                                }
                                else
                                {
                                    lizenzDisplayXML.BildStatus = AOUImgResources.ImgFehler;
                                }

                                lizenzDisplayXML.Modul = "Scan";
                                lizenzDisplayXML.Auspraegung = Lizenz.ModulScan.Auspraegung;
                                lizenzDisplayXML.LizenzTypStatus = SetLizenztypStatus(Lizenz);

                                int intAnzahlAktiveModule = 0;

                                if (Lizenz.LizenzTyp == 10) //Lizenztyp 10=Testlizenz; 20=Produktive Lizenz
                                {
                                    intAnzahlAktiveModule = listAgroLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulScan != null && w.LizenzTyp == 20).Count();

                                    if (intAnzahlAktiveModule == 0)
                                    {
                                        ListLizenzXML.Add(lizenzDisplayXML);
                                    }
                                }
                                else //Aktive Lizenz
                                {
                                    ListLizenzXML.Add(lizenzDisplayXML);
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
        }

        /// <summary>
        /// Lizenzierungs-XML per Baum Struktur einlesen
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<LizNodeItem> LizenzXMLTreeViewLesen()
        {
            // Builds the license tree and returns the children of an inner root node. It returns
            // null for modes other than test or active, when the store is empty, or when an
            // exception is logged.
            System.Collections.ObjectModel.ObservableCollection<LizNodeItem> ListNodeItems = null;

            try
            {
                // The root only collects the top entry; it is not itself returned.
                LizNodeItem liznodeitemRoot = new LizNodeItem();

                if (AnzeigeModus == EnumAnzeigeModus.AktiveLizenzenVorhanden || AnzeigeModus == EnumAnzeigeModus.TestLizenzenVorhanden)
                {
                    if (AALGlobal.GLAOLizenzierungXML != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count > 0)
                    {
                        LizNodeItem liznodeitemBenutzerComputer = new LizNodeItem();

                        // Top entry: for a server fingerprint a login image and user texts,
                        // otherwise a computer image and computer texts, with singular text for
                        // exactly one stored license.
                        if (AALGlobal.GLAOMaschinenFingerprint.Server == true)
                        {
                            liznodeitemBenutzerComputer.NodeImage = AOUImgResources.ImgLizenzierungLoginBig;


                            if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count == 1)
                            {
                                liznodeitemBenutzerComputer.NodeText = AOResource.TXT_Lizenzierung_Benutzer_Lizenz_aktiviert;
                            }
                            else
                            {
                                liznodeitemBenutzerComputer.NodeText = AOResource.TXT_Lizenzierung_Benutzer_Lizenzen_aktiviert;
                            }
                        }
                        else
                        {
                            liznodeitemBenutzerComputer.NodeImage = AOUImgResources.ImgComputer;

                            if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count == 1)
                            {
                                liznodeitemBenutzerComputer.NodeText = AOResource.TXT_lizenzierung_Computer_Lizenz_aktiviert;
                            }
                            else
                            {
                                liznodeitemBenutzerComputer.NodeText = AOResource.TXT_lizenzierung_Computer_Lizenzen_aktiviert;
                            }


                        }
                        liznodeitemBenutzerComputer.NodeImageVisibility = Visibility.Visible;
                        liznodeitemBenutzerComputer.IsExpanded = true;
                        liznodeitemRoot.Items.Add(liznodeitemBenutzerComputer);


                        // Productive licenses form the first group. This list is also used later
                        // to hide trial modules that a productive license already covers.
                        List<GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineLizenz> listLizenzierungFingerPrintMaschineLizenz = new List<GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineLizenz>(AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Where(w => w.LizenzTyp == 20));

                        if (listLizenzierungFingerPrintMaschineLizenz != null && listLizenzierungFingerPrintMaschineLizenz.Count > 0)
                        {
                            LizNodeItem liznodeitemProduktiveLizenzen = new LizNodeItem();
                            liznodeitemProduktiveLizenzen.NodeImage = AOUImgResources.ImgLizenzAktiv;
                            liznodeitemProduktiveLizenzen.NodeImageVisibility = Visibility.Visible;
                            liznodeitemProduktiveLizenzen.NodeText = AOResource.TXT_Lizenzierung_Produktive_Lizenzen;
                            liznodeitemProduktiveLizenzen.IsExpanded = true;
                            liznodeitemBenutzerComputer.Items.Add(liznodeitemProduktiveLizenzen);

                            // Each productive license gets one node with a modules child and a
                            // details child.
                            foreach (var Lizenz in listLizenzierungFingerPrintMaschineLizenz)
                            {
                                LizNodeItem liznodeitemProduktiveLizenz = new LizNodeItem();
                                liznodeitemProduktiveLizenz.NodeSort = 10;
                                liznodeitemProduktiveLizenz.NodeLizenz = Lizenz;
                                // NodeLevel Lizenz makes this node selectable for copy and remove;
                                // NodeLizenz keeps the stored license for those commands.
                                liznodeitemProduktiveLizenz.NodeLevel = LizNodeItem.EnumLizNodeItemLevel.Lizenz;

                                if (Lizenz.IstLizenzGueltig == true)
                                {
                                    liznodeitemProduktiveLizenz.NodeImage = AOUImgResources.ImgOKKnopf;
                                }
                                else
                                {
                                    liznodeitemProduktiveLizenz.NodeImage = AOUImgResources.ImgFehler;
                                }

                                liznodeitemProduktiveLizenz.NodeImageVisibility = Visibility.Visible;
                                // Productive licenses are labelled by their name, trial licenses
                                // further down by their key.
                                liznodeitemProduktiveLizenz.NodeText = Lizenz.LizenzName;
                                liznodeitemProduktiveLizenz.IsExpanded = false;
                                liznodeitemProduktiveLizenzen.Items.Add(liznodeitemProduktiveLizenz);

                                // The modules node is collapsed; its text switches to the singular
                                // form when exactly one module is added below.
                                LizNodeItem liznodeitemModule = new LizNodeItem();
                                liznodeitemModule.NodeImage = AOUImgResources.ImgTreeView;
                                liznodeitemModule.NodeImageVisibility = Visibility.Visible;
                                liznodeitemModule.NodeText = AOResource.TXT_Lizenzierung_Lizenzierte_Module;
                                liznodeitemModule.IsExpanded = false;
                                liznodeitemProduktiveLizenz.Items.Add(liznodeitemModule);

                                int intAnzahlModule = 0;

                                if (Lizenz.ModulLohn != null)
                                {
                                    LizNodeItem liznodeitemModulLohn = new LizNodeItem();
                                    liznodeitemModulLohn.NodeImage = AOUImgResources.ImgLohnverarbeitung;
                                    liznodeitemModulLohn.NodeImageVisibility = Visibility.Visible;

                                    // Only Lohn has a variant here: its JSON is parsed into head
                                    // count of employees and clients; when parsing gives null the
                                    // plain module name is shown.
                                    ModulAuspraegungLohn ModulAuspraegungLohn = ModulAuspraegungLohn.FromJson(Lizenz.ModulLohn.Auspraegung);

                                    if (ModulAuspraegungLohn != null)
                                    {
                                        liznodeitemModulLohn.NodeText = AOResource.TXT_Lohn + " (" + AOResource.TXT_Lizenzierung_AuspraegungLohn_AnzahlMitarbeiter + ": " + ModulAuspraegungLohn.AnzahlMitarbeiter + " / " + AOResource.TXT_Lizenzierung_AuspraegungLohn_AnzahlMandanten + ": " + ModulAuspraegungLohn.AnzahlMandanten + ")";
                                    }
                                    else
                                    {
                                        liznodeitemModulLohn.NodeText = AOResource.TXT_Lohn;
                                    }

                                    liznodeitemModulLohn.IsExpanded = false;
                                    liznodeitemModule.Items.Add(liznodeitemModulLohn);
                                    intAnzahlModule++;
                                }


                                if (Lizenz.ModulBuchhaltung != null)
                                {
                                    LizNodeItem liznodeitemModulBuchhaltung = new LizNodeItem();
                                    liznodeitemModulBuchhaltung.NodeImage = AOUImgResources.ImgKontenplan;
                                    liznodeitemModulBuchhaltung.NodeImageVisibility = Visibility.Visible;
                                    // The other modules show a fixed note that no variant is
                                    // present.
                                    liznodeitemModulBuchhaltung.NodeText = AOResource.TXT_Buchhaltung + " (" + AOResource.TXT_Lizenzierung_keine_Auspraegung_vorhanden + ")";
                                    liznodeitemModulBuchhaltung.IsExpanded = false;
                                    liznodeitemModule.Items.Add(liznodeitemModulBuchhaltung);
                                    intAnzahlModule++;
                                }


                                if (Lizenz.ModulDebitoren != null)
                                {
                                    LizNodeItem liznodeitemModulDebitoren = new LizNodeItem();
                                    liznodeitemModulDebitoren.NodeImage = AOUImgResources.ImgWeitereStammdaten;
                                    liznodeitemModulDebitoren.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulDebitoren.NodeText = AOResource.TXT_Debitoren + " (" + AOResource.TXT_Lizenzierung_keine_Auspraegung_vorhanden + ")";
                                    liznodeitemModulDebitoren.IsExpanded = false;
                                    liznodeitemModule.Items.Add(liznodeitemModulDebitoren);
                                    intAnzahlModule++;
                                }

                                if (Lizenz.ModulKreditoren != null)
                                {
                                    LizNodeItem liznodeitemModulKreditoren = new LizNodeItem();
                                    liznodeitemModulKreditoren.NodeImage = AOUImgResources.ImgWeitereStammdaten;
                                    liznodeitemModulKreditoren.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulKreditoren.NodeText = AOResource.TXT_Kreditoren + " (" + AOResource.TXT_Lizenzierung_keine_Auspraegung_vorhanden + ")";
                                    liznodeitemModulKreditoren.IsExpanded = false;
                                    liznodeitemModule.Items.Add(liznodeitemModulKreditoren);
                                    intAnzahlModule++;
                                }

                                if (Lizenz.ModulFakturierung != null)
                                {
                                    LizNodeItem liznodeitemModulFakturierung = new LizNodeItem();
                                    liznodeitemModulFakturierung.NodeImage = AOUImgResources.ImgWeitereStammdaten;
                                    liznodeitemModulFakturierung.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulFakturierung.NodeText = AOResource.TXT_Fakturierung + " (" + AOResource.TXT_Lizenzierung_keine_Auspraegung_vorhanden + ")";
                                    liznodeitemModulFakturierung.IsExpanded = false;
                                    liznodeitemModule.Items.Add(liznodeitemModulFakturierung);
                                    intAnzahlModule++;
                                }

                                if (Lizenz.ModulKontenabgleich != null)
                                {
                                    LizNodeItem liznodeitemModulKontenabgleich = new LizNodeItem();
                                    liznodeitemModulKontenabgleich.NodeImage = AOUImgResources.ImgWeitereStammdaten;
                                    liznodeitemModulKontenabgleich.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulKontenabgleich.NodeText = AOResource.TXT_Kontenabgleich + " (" + AOResource.TXT_Lizenzierung_keine_Auspraegung_vorhanden + ")";
                                    liznodeitemModulKontenabgleich.IsExpanded = false;
                                    liznodeitemModule.Items.Add(liznodeitemModulKontenabgleich);
                                    intAnzahlModule++;
                                }

                                if (Lizenz.ModulScan != null)
                                {
                                    LizNodeItem liznodeitemModulScan = new LizNodeItem();
                                    liznodeitemModulScan.NodeImage = AOUImgResources.ImgWeitereStammdaten;
                                    liznodeitemModulScan.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulScan.NodeText = AOResource.TXT_Scan + " (" + AOResource.TXT_Lizenzierung_keine_Auspraegung_vorhanden + ")";
                                    liznodeitemModulScan.IsExpanded = false;
                                    liznodeitemModule.Items.Add(liznodeitemModulScan);
                                    intAnzahlModule++;
                                }


                                // Example: a license with only Buchhaltung gives intAnzahlModule 1
                                // and the singular heading; two modules keep the plural heading
                                // set above.
                                if (intAnzahlModule == 1)
                                {
                                    liznodeitemModule.NodeText = AOResource.TXT_Lizenzierung_Lizenziertes_Modul;
                                }


                                // The details node is labelled with the e-mail, or the user ID
                                // when there is no e-mail.
                                LizNodeItem liznodeitemDetails = new LizNodeItem();
                                liznodeitemDetails.NodeImage = AOUImgResources.ImgTool;
                                liznodeitemDetails.NodeImageVisibility = Visibility.Visible;
                                string strUserText = string.Empty;
                                bool blnUserHasEmail = false;

                                // blnUserHasEmail is set to true in the branch with no e-mail; the
                                // user ID row below is added only while it stays false, that is,
                                // when an e-mail exists.
                                if (!string.IsNullOrEmpty(Lizenz.UserEMail))
                                {
                                    strUserText = Lizenz.UserEMail;
                                }
                                else
                                {
                                    blnUserHasEmail = true;
                                    strUserText = Lizenz.UserID;
                                }

                                liznodeitemDetails.NodeText = AOResource.TXT_Lizenzdetails + " (" + strUserText + ")";
                                liznodeitemDetails.IsExpanded = false;

                                liznodeitemProduktiveLizenz.Items.Add(liznodeitemDetails);

                                LizNodeItem liznodeitemLizenzID = new LizNodeItem();
                                liznodeitemLizenzID.NodeImage = null;
                                liznodeitemLizenzID.NodeImageVisibility = Visibility.Collapsed;
                                // Detail rows hide their image and show one field each: ID, key,
                                // licensee and contact addresses, creation date and last check.
                                liznodeitemLizenzID.NodeText = AOResource.TXT_Lizenz_ID + ": " + Lizenz.LizenzID.ToString();
                                liznodeitemLizenzID.IsExpanded = false;
                                liznodeitemDetails.Items.Add(liznodeitemLizenzID);

                                LizNodeItem liznodeitemLizenzKey = new LizNodeItem();
                                liznodeitemLizenzKey.NodeImage = null;
                                liznodeitemLizenzKey.NodeImageVisibility = Visibility.Collapsed;
                                liznodeitemLizenzKey.NodeText = AOResource.TXT_Lizenz_Key + ": " + Lizenz.key.ToString();
                                liznodeitemLizenzKey.IsExpanded = false;
                                liznodeitemDetails.Items.Add(liznodeitemLizenzKey);

                                LizNodeItem liznodeitemAdresseLizenznehmer = new LizNodeItem();
                                liznodeitemAdresseLizenznehmer.NodeImage = null;
                                liznodeitemAdresseLizenznehmer.NodeImageVisibility = Visibility.Collapsed;
                                liznodeitemAdresseLizenznehmer.NodeText = AOResource.TXT_Adresse_Lizenznehmer + ": " + Lizenz.AdresseLizenznehmer;
                                liznodeitemAdresseLizenznehmer.IsExpanded = false;
                                liznodeitemDetails.Items.Add(liznodeitemAdresseLizenznehmer);

                                LizNodeItem liznodeitemAdresseAnsprechpartner = new LizNodeItem();
                                liznodeitemAdresseAnsprechpartner.NodeImage = null;
                                liznodeitemAdresseAnsprechpartner.NodeImageVisibility = Visibility.Collapsed;
                                liznodeitemAdresseAnsprechpartner.NodeText = AOResource.TXT_Adresse_Ansprechpartner + ": " + Lizenz.AdresseAnsprechpartner;
                                liznodeitemAdresseAnsprechpartner.IsExpanded = false;
                                liznodeitemDetails.Items.Add(liznodeitemAdresseAnsprechpartner);

                                LizNodeItem liznodeitemErstellDatum = new LizNodeItem();
                                liznodeitemErstellDatum.NodeImage = null;
                                liznodeitemErstellDatum.NodeImageVisibility = Visibility.Collapsed;
                                liznodeitemErstellDatum.NodeText = AOResource.TXT_Erstelldatum + ": " + Lizenz.ErstellDatum.ToString();
                                liznodeitemErstellDatum.IsExpanded = false;
                                liznodeitemDetails.Items.Add(liznodeitemErstellDatum);


                                LizNodeItem liznodeitemLetztmalsVerifziert = new LizNodeItem();
                                liznodeitemLetztmalsVerifziert.NodeImage = null;
                                liznodeitemLetztmalsVerifziert.NodeImageVisibility = Visibility.Collapsed;
                                liznodeitemLetztmalsVerifziert.NodeText = AOResource.TXT_Letztmals_verifiziert + ": " + Lizenz.LetzteUeberpruefung.ToString();
                                liznodeitemLetztmalsVerifziert.IsExpanded = false;
                                liznodeitemDetails.Items.Add(liznodeitemLetztmalsVerifziert);




                                // Adds the user ID as its own row when the label above already
                                // shows the e-mail.
                                if (blnUserHasEmail == false)
                                {
                                    LizNodeItem liznodeitemUserBenutzerID = new LizNodeItem();
                                    liznodeitemUserBenutzerID.NodeImage = null;
                                    liznodeitemUserBenutzerID.NodeImageVisibility = Visibility.Collapsed;
                                    liznodeitemUserBenutzerID.NodeText = AOResource.TXT_Benutzer_ID + ": " + Lizenz.UserID;
                                    liznodeitemUserBenutzerID.IsExpanded = false;
                                    liznodeitemDetails.Items.Add(liznodeitemUserBenutzerID);
                                }
                            }
                        }



                        //Testlizenzen einlesen
                        List<GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineLizenz> listAgroLizenzierungFingerPrintMaschineLizenzTestansichtSchlissel = new List<GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineLizenz>(AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Where(w => w.LizenzTyp == 10));

                        if (listAgroLizenzierungFingerPrintMaschineLizenzTestansichtSchlissel != null && listAgroLizenzierungFingerPrintMaschineLizenzTestansichtSchlissel.Count > 0)
                        {
                            // One time stamp is taken for all trial licenses, so their remaining
                            // days are computed against the same moment.
                            System.DateTime dtNow = DateTime.Now;
                            int restlaufzeit = 0;


                            // Here this variable holds the trial group node; it is removed again
                            // further down if none of its licenses stays.
                            LizNodeItem liznodeitemProduktiveLizenzen = new LizNodeItem();
                            liznodeitemProduktiveLizenzen.NodeImage = AOUImgResources.ImgLizenzTest;
                            liznodeitemProduktiveLizenzen.NodeImageVisibility = Visibility.Visible;
                            liznodeitemProduktiveLizenzen.NodeText = AOResource.TXT_Lizenzierung_Testlizenzen;
                            liznodeitemProduktiveLizenzen.IsExpanded = true;
                            liznodeitemBenutzerComputer.Items.Add(liznodeitemProduktiveLizenzen);

                            foreach (var Lizenz in listAgroLizenzierungFingerPrintMaschineLizenzTestansichtSchlissel)
                            {
                                LizNodeItem liznodeitemProduktiveLizenz = new LizNodeItem();
                                liznodeitemProduktiveLizenz.NodeSort = 10;
                                liznodeitemProduktiveLizenz.NodeLizenz = Lizenz;
                                liznodeitemProduktiveLizenz.NodeLevel = LizNodeItem.EnumLizNodeItemLevel.Lizenz;

                                if (Lizenz.IstLizenzGueltig == true)
                                {
                                    liznodeitemProduktiveLizenz.NodeImage = AOUImgResources.ImgOKKnopf;
                                }
                                else
                                {
                                    liznodeitemProduktiveLizenz.NodeImage = AOUImgResources.ImgFehler;
                                }

                                liznodeitemProduktiveLizenz.NodeImageVisibility = Visibility.Visible;
                                // Trial licenses are labelled by their key rather than by a name.
                                liznodeitemProduktiveLizenz.NodeText = Lizenz.key;
                                liznodeitemProduktiveLizenz.IsExpanded = false;
                                liznodeitemProduktiveLizenzen.Items.Add(liznodeitemProduktiveLizenz);

                                LizNodeItem liznodeitemNochVerbleibendeTage = new LizNodeItem();
                                liznodeitemNochVerbleibendeTage.NodeImage = null;
                                liznodeitemNochVerbleibendeTage.NodeImageVisibility = Visibility.Collapsed;
                                liznodeitemNochVerbleibendeTage.NodeText = AOResource.TXT_Lizenzierung_Start_Testphase + ": " + Lizenz.ErstellDatum.ToString();
                                liznodeitemNochVerbleibendeTage.IsExpanded = false;
                                liznodeitemProduktiveLizenz.Items.Add(liznodeitemNochVerbleibendeTage);

                                LizNodeItem liznodeitemRestlaufzeit = new LizNodeItem();
                                liznodeitemRestlaufzeit.NodeImage = null;
                                liznodeitemRestlaufzeit.NodeImageVisibility = Visibility.Collapsed;
                                // An expiry date in the past shows 0 days left.
                                if (Lizenz.AblaufDatum < dtNow)
                                {
                                    restlaufzeit = 0;
                                }
                                else
                                {
                                    // TimeSpan.Days drops the fraction: 3 days and 5 hours give 3,
                                    // and 10 hours give 0, which the line below raises to 1.
                                    restlaufzeit = (Lizenz.AblaufDatum.GetValueOrDefault() - dtNow).Days;
                                    if (restlaufzeit == 0)
                                    {
                                        restlaufzeit = 1; //Tageshälfte drüber weil .Days abruft
                                    }
                                }
                                liznodeitemRestlaufzeit.NodeText = AOResource.TXT_Restlaufzeit + ": " + restlaufzeit + " Tage verbleiben";
                                liznodeitemRestlaufzeit.IsExpanded = false;
                                liznodeitemProduktiveLizenz.Items.Add(liznodeitemRestlaufzeit);

                                LizNodeItem liznodeitemModule = new LizNodeItem();
                                liznodeitemModule.NodeImage = AOUImgResources.ImgTreeView;
                                liznodeitemModule.NodeImageVisibility = Visibility.Visible;
                                // Heading for the trial modules; switches to the singular text
                                // when exactly one module stays.
                                liznodeitemModule.NodeText = AOResource.TXT_Testphase_folgende_Module_gestartet;
                                liznodeitemModule.IsExpanded = false;
                                liznodeitemProduktiveLizenz.Items.Add(liznodeitemModule);



                                int intAnzahlModule = 0;

                                if (Lizenz.ModulLohn != null)
                                {
                                    LizNodeItem liznodeitemModulLohn = new LizNodeItem();
                                    liznodeitemModulLohn.NodeImage = AOUImgResources.ImgLohnverarbeitung;
                                    liznodeitemModulLohn.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulLohn.NodeText = AOResource.TXT_Lohn;
                                    liznodeitemModulLohn.IsExpanded = false;

                                    // A trial module appears only when no productive license has
                                    // it, the same rule as in LizenzXMLLesen.
                                    if (listLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulLohn != null).Count() == 0)
                                    {
                                        liznodeitemModule.Items.Add(liznodeitemModulLohn);
                                        intAnzahlModule++;
                                    }
                                }


                                if (Lizenz.ModulBuchhaltung != null)
                                {
                                    LizNodeItem liznodeitemModulBuchhaltung = new LizNodeItem();
                                    liznodeitemModulBuchhaltung.NodeImage = AOUImgResources.ImgKontenplan;
                                    liznodeitemModulBuchhaltung.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulBuchhaltung.NodeText = AOResource.TXT_Buchhaltung;
                                    liznodeitemModulBuchhaltung.IsExpanded = false;

                                    if (listLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulBuchhaltung != null).Count() == 0)
                                    {
                                        liznodeitemModule.Items.Add(liznodeitemModulBuchhaltung);
                                        intAnzahlModule++;
                                    }
                                }


                                if (Lizenz.ModulDebitoren != null)
                                {
                                    LizNodeItem liznodeitemModulDebitoren = new LizNodeItem();
                                    liznodeitemModulDebitoren.NodeImage = AOUImgResources.ImgWeitereStammdaten;
                                    liznodeitemModulDebitoren.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulDebitoren.NodeText = AOResource.TXT_Debitoren;
                                    liznodeitemModulDebitoren.IsExpanded = false;

                                    if (listLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulDebitoren != null).Count() == 0)
                                    {
                                        liznodeitemModule.Items.Add(liznodeitemModulDebitoren);
                                        intAnzahlModule++;
                                    }
                                }

                                if (Lizenz.ModulKreditoren != null)
                                {
                                    LizNodeItem liznodeitemModulKreditoren = new LizNodeItem();
                                    liznodeitemModulKreditoren.NodeImage = AOUImgResources.ImgWeitereStammdaten;
                                    liznodeitemModulKreditoren.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulKreditoren.NodeText = AOResource.TXT_Kreditoren;
                                    liznodeitemModulKreditoren.IsExpanded = false;

                                    if (listLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulKreditoren != null).Count() == 0)
                                    {
                                        liznodeitemModule.Items.Add(liznodeitemModulKreditoren);
                                        intAnzahlModule++;
                                    }
                                }

                                if (Lizenz.ModulFakturierung != null)
                                {
                                    LizNodeItem liznodeitemModulFakturierung = new LizNodeItem();
                                    liznodeitemModulFakturierung.NodeImage = AOUImgResources.ImgWeitereStammdaten;
                                    liznodeitemModulFakturierung.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulFakturierung.NodeText = AOResource.TXT_Fakturierung;
                                    liznodeitemModulFakturierung.IsExpanded = false;

                                    if (listLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulFakturierung != null).Count() == 0)
                                    {
                                        liznodeitemModule.Items.Add(liznodeitemModulFakturierung);
                                        intAnzahlModule++;
                                    }
                                }

                                if (Lizenz.ModulKontenabgleich != null)
                                {
                                    LizNodeItem liznodeitemModulKontenabgleich = new LizNodeItem();
                                    liznodeitemModulKontenabgleich.NodeImage = AOUImgResources.ImgWeitereStammdaten;
                                    liznodeitemModulKontenabgleich.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulKontenabgleich.NodeText = AOResource.TXT_Kontenabgleich;
                                    liznodeitemModulKontenabgleich.IsExpanded = false;

                                    if (listLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulKontenabgleich != null).Count() == 0)
                                    {
                                        liznodeitemModule.Items.Add(liznodeitemModulKontenabgleich);
                                        intAnzahlModule++;
                                    }
                                }

                                if (Lizenz.ModulScan != null)
                                {
                                    LizNodeItem liznodeitemModulScan = new LizNodeItem();
                                    liznodeitemModulScan.NodeImage = AOUImgResources.ImgWeitereStammdaten;
                                    liznodeitemModulScan.NodeImageVisibility = Visibility.Visible;
                                    liznodeitemModulScan.NodeText = AOResource.TXT_Scan;
                                    liznodeitemModulScan.IsExpanded = false;

                                    if (listLizenzierungFingerPrintMaschineLizenz.Where(w => w.ModulScan != null).Count() == 0)
                                    {
                                        liznodeitemModule.Items.Add(liznodeitemModulScan);
                                        intAnzahlModule++;
                                    }
                                }

                                // Counts only modules actually added, so hidden modules do not
                                // affect singular or plural.
                                if (intAnzahlModule == 1)
                                {
                                    liznodeitemModule.NodeText = AOResource.TXT_Testphase_folgendes_Modul_gestartet;
                                }

                                //Testlizenz entfernen, wenn alle ihre Module bereits als Produktive Lizenz aktiv sind
                                if (liznodeitemModule.Items == null || liznodeitemModule.Items.Count == 0)
                                {
                                    // A trial whose modules are all covered by productive licenses
                                    // disappears from the tree together with its date and
                                    // remaining-days rows.
                                    liznodeitemProduktiveLizenzen.Items.Remove(liznodeitemProduktiveLizenz);
                                }
                            }

                            //Testlizenzen Oberpunkt entfernen, wenn alle Testlizenzen entfernt sind
                            if (liznodeitemProduktiveLizenzen.Items == null || liznodeitemProduktiveLizenzen.Items.Count == 0)
                            {
                                // If every trial license was removed this way, the whole trial
                                // group goes too and only the productive group remains.
                                liznodeitemBenutzerComputer.Items.Remove(liznodeitemProduktiveLizenzen);
                            }
                        }

                        // Copies the root's children into a new collection; the Benutzer or
                        // Computer entry is its only item.
                        ListNodeItems = new System.Collections.ObjectModel.ObservableCollection<LizNodeItem>(liznodeitemRoot.Items);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return ListNodeItems;
        }

        /// <summary>
        /// SetLizenztypStatus
        /// </summary>
        /// <param name="pLizenzXML"></param>
        /// <returns></returns>
        private string SetLizenztypStatus(GalneLor.Global.Lizenzierung.V01.AgroLizenzierungFingerPrintMaschineLizenz pLizenzXML)
        {
            // Builds the status text for a license; null input, an unknown type or an exception
            // gives an empty string.
            string spStatus = string.Empty;
            string strRueckgabe = string.Empty;

            try
            {
                if (pLizenzXML != null)
                {
                    System.DateTime dtNow = DateTime.Now;

                    // Trial: the text carries the remaining days, and with no expiry date the
                    // count stays 0.
                    if (pLizenzXML.LizenzTyp == 10) //Lizenztyp 10=Testlizenz; 20=Produktive Lizenz
                    {
                        int restlaufzeit = 0;
                        strRueckgabe = "Testversion";
                        if (pLizenzXML.AblaufDatum != null)
                        {
                            if (pLizenzXML.AblaufDatum < dtNow)
                            {
                                restlaufzeit = 0;
                            }
                            else
                            {
                                // Same rounding as in the tree: a remaining part of a day that
                                // truncates to 0 is shown as 1.
                                restlaufzeit = (int)(pLizenzXML.AblaufDatum - dtNow).Value.Days;
                                if (restlaufzeit == 0)
                                {
                                    restlaufzeit = 1; //Tageshälfte drüber weil .Days abruft
                                }
                            }
                        }
                        strRueckgabe = "Testversion (" + restlaufzeit + " Tage übrig)";


                        // Suspension is appended only when the license is invalid and its status
                        // is exactly SUSPENDED.
                        if (pLizenzXML.IstLizenzGueltig == false && pLizenzXML.ValidierungsStatus == "SUSPENDED")
                        {
                            strRueckgabe = strRueckgabe + " / Suspendierte Lizenz";
                        }
                    }
                    else if (pLizenzXML.LizenzTyp == 20) //Lizenztyp 10=Testlizenz; 20=Produktive Lizenz
                    {
                        // Productive: a valid license is active; an invalid one is labelled by its
                        // status, and any status other than EXPIRED or SUSPENDED gives an empty
                        // text.
                        if (pLizenzXML.IstLizenzGueltig == true)
                        {
                            strRueckgabe = "Aktive Lizenz";
                        }
                        else if (pLizenzXML.ValidierungsStatus == "EXPIRED")
                        {
                            strRueckgabe = "Abgelaufene Lizenz";
                        }
                        else if (pLizenzXML.ValidierungsStatus == "SUSPENDED")
                        {
                            strRueckgabe = "Suspendierte Lizenz";
                        }
                    }
                }

                // Assigned only after the branches finish, so an exception leaves the empty
                // result.
                spStatus = strRueckgabe;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return spStatus;
        }


        /// <summary>
        /// Cleanup
        /// </summary>
        public void Cleanup()
        {
            // Unregisters this instance from every message on its Messenger, then runs the
            // recipient's deactivation hook; call it when the dialog is torn down.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        #endregion
    }
}
