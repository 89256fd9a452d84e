using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using AOResource = GalneLor.Resources.Resources.AOResource;

namespace GalneLor.Lohn
{
    public partial class UCVersicherungDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Stays null until a carrier is selected.
        /// </summary>
        private ASYMOVersicherung MSelectedVersicherung;
        /// <summary>
        /// Starts empty and holds the insurer number as it was before editing.
        /// </summary>
        private string OldVersichererNr = string.Empty;
        /// <summary>
        /// Screen position of the edit button. It defaults to (0,0) until set.
        /// </summary>
        private Point PositionEditButtonVersicherung;
        private bool MCloseWindow;
        /// <summary>
        /// A fresh instance starts in new mode, so a caller editing an existing carrier has to
        /// switch this off.
        /// </summary>
        private bool MNeuModus = true;
        /// <summary>
        /// This also defaults to new mode, separately from MNeuModus, so the two flags can differ.
        /// </summary>
        private bool MVersicherungDeatilNeuModus = true;
        /// <summary>
        /// Maps a property name to its validity. It is filled by InitValidateDictonary in the
        /// constructor, so it is never null after construction.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;
        /// <summary>
        /// The error element and error text start empty, meaning no error is pending.
        /// </summary>
        private string MErrorElement = string.Empty;
        private string MErrorText = string.Empty;
        /// <summary>
        /// Starts empty, meaning no help button has been clicked yet.
        /// </summary>
        private string mFirstHelpButton = string.Empty;
        #region"Commands"
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        public RelayCommand ListVersicherungCommand { get; private set; }

        public RelayCommand<KeyEventArgs> VersicherungsNrKeyDownCommand { get; private set; }
        public RelayCommand VersicherungsNrLostFocusCommand { get; private set; }
        public RelayCommand FAKAnsatzNeuCommand { get; private set; }

        public RelayCommand FAKAnsatzAendernCommand { get; private set; }

        public RelayCommand FAKAnsatzLoeschenCommand { get; private set; }

        public RelayCommand FAKAnsatzAktualisierenCommand { get; private set; }

        public RelayCommand FAKAnsatzGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand UVGNeuCommand { get; private set; }

        public RelayCommand UVGAendernCommand { get; private set; }

        public RelayCommand UVGLoeschenCommand { get; private set; }

        public RelayCommand UVGAktualisierenCommand { get; private set; }

        public RelayCommand UVGGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand UVGZNeuCommand { get; private set; }

        public RelayCommand UVGZAendernCommand { get; private set; }

        public RelayCommand UVGZLoeschenCommand { get; private set; }

        public RelayCommand UVGZAktualisierenCommand { get; private set; }

        public RelayCommand UVGZGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand KTGNeuCommand { get; private set; }

        public RelayCommand KTGAendernCommand { get; private set; }

        public RelayCommand KTGLoeschenCommand { get; private set; }

        public RelayCommand KTGAktualisierenCommand { get; private set; }

        public RelayCommand KTGGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand BVGNeuCommand { get; private set; }

        public RelayCommand BVGAendernCommand { get; private set; }

        public RelayCommand BVGLoeschenCommand { get; private set; }

        public RelayCommand BVGAktualisierenCommand { get; private set; }

        public RelayCommand BVGDetailExportCommand { get; private set; }

        public RelayCommand BVGGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand<RoutedEventArgs> HelpClickVersichererNRCommand { get; private set; }

        public RelayCommand<RoutedEventArgs> HelpClickMitgliederNrCommand { get; private set; }

        public RelayCommand<RoutedEventArgs> HelpClickSubNrCommand { get; private set; }

        public RelayCommand<RoutedEventArgs> HelpClickVertragsNrCommand { get; private set; }
        #endregion

        #region Properties
        #region Windowhandling
        /// The <see cref="StartOwnerWindow" /> property's name.
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";

        /// <summary>
        /// WPF requires Window objects to be created on an STA thread. Because this default is
        /// created during construction, the view model has to be constructed on the UI thread.
        /// </summary>
        private Window _startOwnerWindow = new Window();

        /// The <see cref="StartVersicherung" /> property's name.
        public const string StartVersicherungPropertyName = "StartVersicherung";

        /// <summary>
        /// A placeholder instance rather than null, so bindings against the start carrier never see
        /// null before real data is passed in.
        /// </summary>
        private AMAMOLOVersicherung _startVersicherung = new AMAMOLOVersicherung();

        /// The <see cref="StartVersicherungsArt" /> property's name.
        public const string StartVersicherungsArtPropertyName = "StartVersicherungsArt";

        /// <summary>
        /// Holds the insurance type the screen was opened for. It is left at the enum default until
        /// set.
        /// </summary>
        private AMAMOLOVersicherung.AMAMOEnumVersicherungsArt _startVersicherungsArt;

        /// The <see cref="MDataChanged" /> property's name.
        public const string MDataChangedPropertyName = "MDataChanged";

        /// <summary>
        /// Starts false, so a freshly opened screen counts as unchanged.
        /// </summary>
        private bool _mDataChanged;

        /// The <see cref="Titel" /> property's name.
        public const string TitelPropertyName = "Titel";

        private string _titel = string.Empty;

        /// The <see cref="Text" /> property's name.
        public const string TextPropertyName = "Text";

        private string _text = string.Empty;

        /// The <see cref="NurAnzeigen" /> property's name.
        public const string NurAnzeigenPropertyName = "NurAnzeigen";

        private bool _nurAnzeigen;

        /// The <see cref="NurAnzeigenInvers" /> property's name.
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

        private bool _nurAnzeigenInvers;

        /// The <see cref="ButtonTextAendernAnzeigen" /> property's name.
        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";

        private string _ButtonTextAendernAnzeigen = string.Empty;

        /// The <see cref="ButtonTextAendernAnzeigenShortcut" /> property's name.
        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";

        private string _buttonTextAendernAnzeigenShortcut = string.Empty;

        /// The <see cref="EnterKeyTraversal" /> property's name.
        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";

        /// <summary>
        /// This is read once from the global user configuration when the view model is created. A
        /// later change to that setting does not reach a screen that is already open.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

        /// The <see cref="VisibilityAHVALV" /> property's name.
        public const string VisibilityAHVALVPropertyName = "VisibilityAHVALV";

        /// <summary>
        /// The section visibility flags all start false, so every insurance section is hidden until
        /// the insurance type is applied.
        /// </summary>
        private bool _visibilityAHVALV;

        /// The <see cref="VisibilityFAK" /> property's name.
        public const string VisibilityFAKPropertyName = "VisibilityFAK";

        private bool _visibilityFAK;

        /// The <see cref="VisibilityUVG" /> property's name.
        public const string VisibilityUVGPropertyName = "VisibilityUVG";

        private bool _visibilityUVG;

        /// The <see cref="VisibilityUVGZ" /> property's name.
        public const string VisibilityUVGZPropertyName = "VisibilityUVGZ";

        private bool _visibilityUVGZ;

        /// The <see cref="VisibilityKTG" /> property's name.
        public const string VisibilityKTGPropertyName = "VisibilityKTG";

        private bool _visibilityKTG;

        /// The <see cref="VisibilityBVG" /> property's name.
        public const string VisibilityBVGPropertyName = "VisibilityBVG";

        private bool _visibilityBVG;

        /// The <see cref="VisibilityMitgliederNr" /> property's name.
        public const string VisibilityMitgliederNrPropertyName = "VisibilityMitgliederNr";

        private bool _visibilityMitgliederNr;

        /// The <see cref="VisibilitySubNr" /> property's name.
        public const string VisibilitySubNrPropertyName = "VisibilitySubNr";

        private bool _visibilitySubNr;

        /// The <see cref="VisibilityAusgleichskassenNr" /> property's name.
        public const string VisibilityAusgleichskassenNrPropertyName = "VisibilityAusgleichskassenNr";

        private bool _visibilityAusgleichskassenNr;

        /// The <see cref="VisibilityFAKAusgleichskassenNr" /> property's name.
        public const string VisibilityFAKAusgleichskassenNrPropertyName = "VisibilityFAKAusgleichskassenNr";

        private bool _visibilityFAKAusgleichskassenNr;

        /// The <see cref="VisibilityVersichererNr" /> property's name.
        public const string VisibilityVersichererNrPropertyName = "VisibilityVersichererNr";

        private bool _visibilityVersichererNr;

        /// The <see cref="VisibilityLabelVertragsNr" /> property's name.
        public const string VisibilityLabelVertragsNrPropertyName = "VisibilityLabelVertragsNr";

        private bool _visibilityLabelVertragsNr;

        /// The <see cref="VisibilityLabelVertragsNrHelp" /> property's name.
        public const string VisibilityLabelVertragsNrHelpPropertyName = "VisibilityLabelVertragsNrHelp";

        /// <summary>
        /// Unlike most visibility flags here, which are bool, this one is a WPF Visibility and
        /// defaults to Collapsed, so the help marker is hidden until it is set explicitly.
        /// </summary>
        private Visibility _visibilityLabelVertragsNrHelp = Visibility.Collapsed;

        /// The <see cref="VisibilityLabelVertragsSubNr" /> property's name.
        public const string VisibilityLabelVertragsSubNrPropertyName = "VisibilityLabelVertragsSubNr";

        private bool _visibilityLabelVertragsSubNr;

        /// The <see cref="VisibilityVertragsNr" /> property's name.
        public const string VisibilityVertragsNrPropertyName = "VisibilityVertragsNr";

        private bool _visibilityVertragsNr;

        /// The <see cref="VisibilityKundenNr" /> property's name.
        public const string VisibilityKundenNrPropertyName = "VisibilityKundenNr";

        private bool _visibilityKundenNr;

        /// The <see cref="VisibilityBuchungskreis" /> property's name.
        public const string VisibilityBuchungskreisPropertyName = "VisibilityBuchungskreis";

        private bool _visibilityBuchungskreis;
        #endregion

        #region Stammdaten
        /// The <see cref="Versicherung" /> property's name.
        public const string VersicherungPropertyName = "Versicherung";

        /// <summary>
        /// A placeholder instance rather than null, for the same reason as the start carrier above.
        /// </summary>
        private AMAMOLOVersicherung _versicherung = new AMAMOLOVersicherung();

        /// The <see cref="Name" /> property's name.
        public const string NamePropertyName = "Name";

        private string _name = string.Empty;

        /// The <see cref="MitgiederNr" /> property's name.
        public const string MitgiederNrPropertyName = "MitgiederNr";

        private string _mitgliederNr = string.Empty;

        /// The <see cref="SubNr" /> property's name.
        public const string SubNrPropertyName = "SubNr";

        private string _subNr = string.Empty;

        /// The <see cref="VersichererNr" /> property's name.
        public const string VersichererNrPropertyName = "VersichererNr";

        private string _versichererNr = string.Empty;

        /// The <see cref="VertragsNr" /> property's name.
        public const string VertragsNrPropertyName = "VertragsNr";

        private string _vertragNr = string.Empty;

        /// The <see cref="KundenNr" /> property's name.
        public const string KundenNrPropertyName = "KundenNr";

        private string _kundenNr = string.Empty;

        /// The <see cref="Buchungskreis" /> property's name.
        public const string BuchungskreisPropertyName = "Buchungskreis";

        private string _buchungskreis = string.Empty;

        /// The <see cref="SchweizerAdresse" /> property's name.
        public const string SchweizerAdressePropertyName = "SchweizerAdresse";

        /// <summary>
        /// New addresses default to Swiss. The postcode list in ListPlz applies to that case, while
        /// foreign addresses use LandCD and the state list.
        /// </summary>
        private bool _schweizerAdresse = true;

        /// The <see cref="Zusatz" /> property's name.
        public const string ZusatzPropertyName = "Zusatz";

        private string _zusatz = string.Empty;

        /// The <see cref="Strasse" /> property's name.
        public const string StrassePropertyName = "Strasse";

        private string _strasse = string.Empty;

        /// The <see cref="Postfach" /> property's name.
        public const string PostfachPropertyName = "Postfach";

        private string _postfach = string.Empty;

        /// The <see cref="Lokalitaet" /> property's name.
        public const string LokalitaetPropertyName = "Lokalitaet";

        private string _lokalitaet = string.Empty;

        /// The <see cref="OrdnungsNrPlz" /> property's name.
        public const string OrdnungsNrPlzPropertyName = "OrdnungsNrPlz";

        /// <summary>
        /// Nullable because a postcode entry may not be chosen, for example for foreign addresses.
        /// </summary>
        private int? _ordnungsNrPlz;

        /// The <see cref="OrdnungsNrPlzSelectedItem" /> property's name.
        public const string OrdnungsNrPlzSelectedItemPropertyName = "OrdnungsNrPlzSelectedItem";

        private ASYMOPlz _ordnungsNrPlzSelectedItem;

        /// <summary>
        /// Filled once in the constructor from the system database, never empty-initialised to
        /// null, so bindings always have a collection.
        /// </summary>
        private ObservableCollection<ASYMOPlz> _listPlz = new ObservableCollection<ASYMOPlz>();

        /// The <see cref="ListPlz" /> property's name.
        public const string ListPlzPropertyName = "ListPlz";

        /// The <see cref="Plz" /> property's name.
        public const string PlzPropertyName = "Plz";

        private string _plz = string.Empty;

        /// The <see cref="Ort" /> property's name.
        public const string OrtPropertyName = "Ort";

        private string _ort = string.Empty;

        /// The <see cref="LandCD" /> property's name.
        public const string LandCDPropertyName = "LandCD";

        private string _landCD = string.Empty;

        /// The <see cref="TextLand" /> property's name.
        public const string TextLandPropertyName = "TextLand";

        private string _textLand = string.Empty;
        private ObservableCollection<ASYMOStaaten> _listAdressStaaten = new ObservableCollection<ASYMOStaaten>();
        /// The <see cref="ListAdressStaaten" /> property's name.
        public const string ListAdressStaatenPropertyName = "ListAdressStaaten";

        private ASYMOStaaten _selectedAdressStaat;
        /// The <see cref="SelectedAdressStaat" /> property's name.
        public const string SelectedAdressStaatPropertyName = "SelectedAdressStaat";

        /// The <see cref="SachbearbeiterName" /> property's name.
        public const string SachbearbeiterNamePropertyName = "SachbearbeiterName";

        private string _sachbearbeiterName = string.Empty;

        /// The <see cref="SachbearbeiterEMail" /> property's name.
        public const string SachbearbeiterEMailPropertyName = "SachbearbeiterEMail";

        private string _sachbearbeiterEMail = string.Empty;

        /// The <see cref="SachbearbeiterTelefon" /> property's name.
        public const string SachbearbeiterTelefonPropertyName = "SachbearbeiterTelefon";

        private string _sachbearbeiterTelefon = string.Empty;

        #endregion

        #region AHV ALV

        /// The <see cref="AHVALVMannAlterAb" /> property's name.
        public const string AHVALVMannAlterAbPropertyName = "AHVALVMannAlterAb";

        private int _ahvALVMannAlterAb;

        /// The <see cref="AHVALVMannAlterBis" /> property's name.
        public const string AHVALVMannAlterBisPropertyName = "AHVALVMannAlterBis";

        private int _ahvALVMannAlterBis;

        /// The <see cref="AHVALVFrauAlterAb" /> property's name.
        public const string AHVALVFrauAlterAbPropertyName = "AHVALVFrauAlterAb";

        private int _ahvALVFrauAlterAb;

        /// The <see cref="AHVALVFrauAlterBis" /> property's name.
        public const string AHVALVFrauAlterBisPropertyName = "AHVALVFrauAlterBis";

        private int _ahvALVFrauAlterBis;

        /// The <see cref="AHVALVFrauAlterBisMonat" /> property's name.
        public const string AHVALVFrauAlterBisMonatPropertyName = "AHVALVFrauAlterBisMonat";

        private string _ahvALVFrauAlterBisMonat = string.Empty;

        /// The <see cref="VisibilityAHVALVFrauAlterBisMonat" /> property's name.
        public const string VisibilityAHVALVFrauAlterBisMonatPropertyName = "VisibilityAHVALVFrauAlterBisMonat";

        /// <summary>
        /// Visibility typed and Collapsed by default, like the contract-number help above. The
        /// month field for the women's upper age limit stays hidden until it is shown explicitly.
        /// </summary>
        private Visibility _visibilityAHVALVFrauAlterBisMonat = Visibility.Collapsed;

        /// The <see cref="AHVBeitragAN" /> property's name.
        public const string AHVBeitragANPropertyName = "AHVBeitragAN";

        /// <summary>
        /// Contribution rates are nullable double and start at 0 rather than null, so an untouched
        /// rate reads as zero instead of empty.
        /// </summary>
        private double? _ahvBeitragAN = 0;

        /// The <see cref="AHVBeitragAG" /> property's name.
        public const string AHVBeitragAGPropertyName = "AHVBeitragAG";

        private double? _ahvBeitragAG = 0;

        /// The <see cref="AHVFreibetrag" /> property's name.
        public const string AHVFreibetragPropertyName = "AHVFreibetrag";

        /// <summary>
        /// Amounts such as allowances and wage caps use decimal, while rates use double. Keep this
        /// split when adding fields so money values are not subject to binary rounding.
        /// </summary>
        private decimal? _ahvFreibetrag = 0m;

        /// The <see cref="ALVBeitragAN" /> property's name.
        public const string ALVBeitragANPropertyName = "ALVBeitragAN";

        private double? _alvBeitragAN = 0;

        /// The <see cref="ALVBeitragAG" /> property's name.
        public const string ALVBeitragAGPropertyName = "ALVBeitragAG";

        private double? _alvBeitragAG = 0;

        /// The <see cref="ALVHoechstlohnVon" /> property's name.
        public const string ALVHoechstlohnVonPropertyName = "ALVHoechstlohnVon";

        /// <summary>
        /// The wage cap range starts at 0 for both bounds, so a fresh record has an empty range
        /// until values are entered.
        /// </summary>
        private decimal? _alvHoechstlohnVon = 0m;

        /// The <see cref="ALVHoechstlohnBis" /> property's name.
        public const string ALVHoechstlohnBisPropertyName = "ALVHoechstlohnBis";

        private decimal? _aLVHoechstlohnBis = 0m;

        /// The <see cref="ALVZBeitragAktiv" /> property's name.
        public const string ALVZBeitragAktivPropertyName = "ALVZBeitragAktiv";

        /// <summary>
        /// These two flags are nullable bool, so null is a third state distinct from false. Code
        /// reading them has to handle null.
        /// </summary>
        private bool? _aLVZBeitragAktiv;

        /// The <see cref="ALVZObergrenzeAktiv" /> property's name.
        public const string ALVZObergrenzeAktivPropertyName = "ALVZObergrenzeAktiv";

        private bool? _aLVZObergrenzeAktiv;

        /// The <see cref="IsEnabledALVZBeitragAktiv" /> property's name.
        public const string IsEnabledALVZBeitragAktivPropertyName = "IsEnabledALVZBeitragAktiv";

        /// <summary>
        /// This enable flag for the supplementary unemployment contribution is a plain bool and
        /// starts false, so the option is disabled until code turns it on.
        /// </summary>
        private bool _isEnabledALVZBeitragAktiv;

        /// The <see cref="IsEnabledALVZObergrenzeAktiv" /> property's name.
        public const string IsEnabledALVZObergrenzeAktivPropertyName = "IsEnabledALVZObergrenzeAktiv";

        private bool _isEnabledALVZObergrenzeAktiv;

        /// The <see cref="ALVZBeitragAN" /> property's name.
        public const string ALVZBeitragANPropertyName = "ALVZBeitragAN";

        private double? _alvzBeitragAN = 0;

        /// The <see cref="ALVZBeitragAG" /> property's name.
        public const string ALVZBeitragAGPropertyName = "ALVZBeitragAG";

        private double? _alvzBeitragAG = 0;

        /// The <see cref="ALVZHoechstlohnVon" /> property's name.
        public const string ALVZHoechstlohnVonPropertyName = "ALVZHoechstlohnVon";

        private decimal? _alvzHoechstlohnVon = 0m;

        /// The <see cref="ALVZHoechstlohnBis" /> property's name.
        public const string ALVZHoechstlohnBisPropertyName = "ALVZHoechstlohnBis";

        private decimal? _aLVZHoechstlohnBis = 0m;
        public const string AlleLANrIsEnabledPropertyName = "AlleLANrIsEnabled";

        /// <summary>
        /// Starts true, so all wage-type selectors are editable by default.
        /// </summary>
        private bool _alleLANrIsEnabled = true;

        /// The <see cref="AHVLANr" /> property's name.
        public const string AHVLANrPropertyName = "AHVLANr";

        /// <summary>
        /// A null wage-type number means no wage type is assigned. It is kept next to the selected
        /// AMAMOLOLohnart, so the number and the selection can differ until synchronised.
        /// </summary>
        private int? _ahvLANr;

        private ObservableCollection<AMAMOLOLohnart> _listAHVLohnart = new ObservableCollection<AMAMOLOLohnart>();
        /// The <see cref="ListAHVLohnart" /> property's name.
        public const string ListAHVLohnartPropertyName = "ListAHVLohnart";

        private AMAMOLOLohnart _ahvLohnartSelectedItem;
        /// The <see cref="AHVLohnartSelectedItem" /> property's name.
        public const string AHVLohnartSelectedItemPropertyName = "AHVLohnartSelectedItem";

        /// <summary>
        /// Null means no unemployment-insurance wage type is chosen.
        /// </summary>
        private int? _alvLANr = null;
        /// The <see cref="ALVLANr" /> property's name.
        public const string ALVLANrPropertyName = "ALVLANr";

        private ObservableCollection<AMAMOLOLohnart> _listALVLohnart = new ObservableCollection<AMAMOLOLohnart>();
        /// The <see cref="ListALVLohnart" /> property's name.
        public const string ListALVLohnartPropertyName = "ListALVLohnart";

        private AMAMOLOLohnart _alvLohnartSelectedItem;
        /// The <see cref="ALVLohnartSelectedItem" /> property's name.
        public const string ALVLohnartSelectedItemPropertyName = "ALVLohnartSelectedItem";

        /// <summary>
        /// Null means no wage type is chosen for the supplementary unemployment contribution.
        /// </summary>
        private int? _alvzLANr = null;
        /// The <see cref="ALVZLANr" /> property's name.
        public const string ALVZLANrPropertyName = "ALVZLANr";

        private ObservableCollection<AMAMOLOLohnart> _listALVZLohnart = new ObservableCollection<AMAMOLOLohnart>();
        /// The <see cref="ListALVZLohnart" /> property's name.
        public const string ListALVZLohnartPropertyName = "ListALVZLohnart";

        private AMAMOLOLohnart _alvzLohnartSelectedItem;
        /// The <see cref="ALVZLohnartSelectedItem" /> property's name.
        public const string ALVZLohnartSelectedItemPropertyName = "ALVZLohnartSelectedItem";

        #endregion

        #region FAK
        /// The <see cref="FAKZulageProRataBerechnen" /> property's name.
        public const string FAKZulageProRataBerechnenPropertyName = "FAKZulageProRataBerechnen";

        /// <summary>
        /// Nullable with a default of false, so pro-rata calculation of the family allowance is off
        /// for new records.
        /// </summary>
        private bool? fakZulageProRataBerechnen = false;

        private AMAMOLOVersicherungFAKAnsatz _aktuelleFAKAnsatz;
        /// The <see cref="AktuelleFAKAnsatz" /> property's name.
        public const string AktuelleFAKAnsatzPropertyName = "AktuelleFAKAnsatz";

        private ObservableCollection<AMAMOLOVersicherungFAKAnsatz> _listFAKAnsatz = new ObservableCollection<AMAMOLOVersicherungFAKAnsatz>();
        /// The <see cref="ListFAKAnsatz" /> property's name.
        public const string ListFAKAnsatzPropertyName = "ListFAKAnsatz";
        #endregion
        #region UVG
        /// The <see cref="UVGHoechstlohnVon" /> property's name.
        public const string UVGHoechstlohnVonPropertyName = "UVGHoechstlohnVon";

        private decimal? _uvgHoechstlohnVon = 0m;

        /// The <see cref="UVGHoechstlohnBis" /> property's name.
        public const string UVGHoechstlohnBisPropertyName = "UVGHoechstlohnBis";

        private decimal? _uVGHoechstlohnBis = 0m;

        private AMAMOLOVersicherungDetail _aktuelleUVG;
        /// The <see cref="AktuelleUVG" /> property's name.
        public const string AktuelleUVGPropertyName = "AktuelleUVG";

        private ObservableCollection<AMAMOLOVersicherungDetail> _listUVG = new ObservableCollection<AMAMOLOVersicherungDetail>();
        /// The <see cref="ListUVG" /> property's name.
        public const string ListUVGPropertyName = "ListUVG";
        #endregion
        #region UVGZ
        private AMAMOLOVersicherungDetail _aktuelleUVGZ;
        /// The <see cref="AktuelleUVGZ" /> property's name.
        public const string AktuelleUVGZPropertyName = "AktuelleUVGZ";

        private ObservableCollection<AMAMOLOVersicherungDetail> _listUVGZ = new ObservableCollection<AMAMOLOVersicherungDetail>();
        /// The <see cref="ListUVGZ" /> property's name.
        public const string ListUVGZPropertyName = "ListUVGZ";
        #endregion
        #region KTG
        private AMAMOLOVersicherungDetail _aktuelleKTG;
        /// The <see cref="AktuelleKTG" /> property's name.
        public const string AktuelleKTGPropertyName = "AktuelleKTG";

        private ObservableCollection<AMAMOLOVersicherungDetail> _listKTG = new ObservableCollection<AMAMOLOVersicherungDetail>();
        /// The <see cref="ListKTG" /> property's name.
        public const string ListKTGPropertyName = "ListKTG";
        #endregion
        #region BVG
        private AMAMOLOVersicherungDetail _aktuelleBVG;
        /// The <see cref="AktuelleBVG" /> property's name.
        public const string AktuelleBVGPropertyName = "AktuelleBVG";

        private ObservableCollection<AMAMOLOVersicherungDetail> _listBVG = new ObservableCollection<AMAMOLOVersicherungDetail>();
        /// The <see cref="ListBVG" /> property's name.
        public const string ListBVGPropertyName = "ListBVG";

        #endregion
        #region Help
        /// The <see cref="HelpPlacementTarget" /> property's name.
        public const string HelpPlacementTargetPropertyName = "HelpPlacementTarget";

        /// <summary>
        /// The element the help popup is anchored to. It stays null until a help button is clicked.
        /// </summary>
        private UIElement _helpPlacementTarget;

        public const string HelpIsOpenPropertyName = "HelpIsOpen";

        private bool _helpIsOpen;

        /// The <see cref="HelpStyle" /> property's name.
        public const string HelpStylePropertyName = "HelpStyle";

        private Style _helpStyle;

        /// The <see cref="HelpContent" /> property's name.
        public const string HelpContentPropertyName = "HelpContent";

        private object _helpContent;

        /// The <see cref="HelpText" /> property's name.
        public const string HelpTextPropertyName = "HelpText";

        private string _helpText = string.Empty;

        /// The <see cref="HelpContentIsVisible" /> property's name.
        public const string HelpContentIsVisiblePropertyName = "HelpContentIsVisible";

        private bool _helpContentIsVisible;

        /// The <see cref="HelpTextWrappping" /> property's name.
        public const string HelpTextWrappingPropertyName = "HelpTextWrapping";

        /// <summary>
        /// Help text is not wrapped by default.
        /// </summary>
        private TextWrapping _helpTextWrappping = TextWrapping.NoWrap;
        #endregion
        /// The <see cref="AllPropertiesValid" /> property's name.
        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";

        /// <summary>
        /// Starts false, so anything bound to it treats the form as invalid until validation has
        /// run.
        /// </summary>
        private bool _allPropertiesValid;
        #endregion

        #region IDataErrorInfo Member
        /// The <see cref="NullText" /> property's name.
        public const string NullTextPropertyName = "NullText";

        /// <summary>
        /// The mandatory-field text is taken from the resources once per instance. A culture switch
        /// after construction does not update it.
        /// </summary>
        private string _nullText = AOResource.TXT_Pflichtfeld;
        #endregion

        public UCVersicherungDetailViewModel()
        {
            // Every command is created before the database access below. If the postcode load
            // throws, the object is never handed out, so no half-wired commands can reach the
            // view.
            LoadedCommand = new RelayCommand(OnLoaded);
            SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            ListVersicherungCommand = new RelayCommand(ListVersicherungExecute);
            VersicherungsNrKeyDownCommand = new RelayCommand<KeyEventArgs>(VersicherungsNrKeyDownExecute);
            VersicherungsNrLostFocusCommand = new RelayCommand(VersicherungsNrLostFocusExecute);

            HelpClickVersichererNRCommand = new RelayCommand<RoutedEventArgs>(HelpVersichererNrExecute);
            HelpClickMitgliederNrCommand = new RelayCommand<RoutedEventArgs>(HelpMitgliederNrExecute);
            HelpClickSubNrCommand = new RelayCommand<RoutedEventArgs>(HelpSubNrExecute);
            HelpClickVertragsNrCommand = new RelayCommand<RoutedEventArgs>(HelpVertragsNrExecute);
            HelpClickBuchungskreisCommand = new RelayCommand<RoutedEventArgs>(HelpBuchungskreisExecute);

            FAKAnsatzNeuCommand = new RelayCommand(FAKAnsatzNeuExecute, FAKAnsatzNeuCanExecute);
            FAKAnsatzAendernCommand = new RelayCommand(FAKAnsatzAendernExecute, FAKAnsatzAendernCanExecute);
            FAKAnsatzLoeschenCommand = new RelayCommand(FAKAnsatzLoeschenExecute, FAKAnsatzLoeschenCanExecute);
            FAKAnsatzAktualisierenCommand = new RelayCommand(FAKAnsatzAktualisierenExecute, FAKAnsatzAktualisierenCanExecute);
            // The grid double-click reuses the edit action but is given no CanExecute delegate. A
            // double-click therefore reaches FAKAnsatzAendernExecute even when the edit button is
            // disabled, and that method has to cope with an empty selection itself. The same holds
            // for the UVG, UVGZ, KTG and BVG double-click commands below.
            FAKAnsatzGridMouseDoubleClickCommand = new RelayCommand(FAKAnsatzAendernExecute);

            UVGNeuCommand = new RelayCommand(UVGNeuExecute, UVGNeuCanExecute);
            UVGAendernCommand = new RelayCommand(UVGAendernExecute, UVGAendernCanExecute);
            UVGLoeschenCommand = new RelayCommand(UVGLoeschenExecute, UVGLoeschenCanExecute);
            UVGAktualisierenCommand = new RelayCommand(UVGAktualisierenExecute, UVGAktualisierenCanExecute);
            UVGGridMouseDoubleClickCommand = new RelayCommand(UVGAendernExecute);

            UVGZNeuCommand = new RelayCommand(UVGZNeuExecute, UVGZNeuCanExecute);
            UVGZAendernCommand = new RelayCommand(UVGZAendernExecute, UVGZAendernCanExecute);
            UVGZLoeschenCommand = new RelayCommand(UVGZLoeschenExecute, UVGZLoeschenCanExecute);
            UVGZAktualisierenCommand = new RelayCommand(UVGZAktualisierenExecute, UVGZAktualisierenCanExecute);
            UVGZGridMouseDoubleClickCommand = new RelayCommand(UVGZAendernExecute);

            KTGNeuCommand = new RelayCommand(KTGNeuExecute, KTGNeuCanExecute);
            KTGAendernCommand = new RelayCommand(KTGAendernExecute, KTGAendernCanExecute);
            KTGLoeschenCommand = new RelayCommand(KTGLoeschenExecute, KTGLoeschenCanExecute);
            KTGAktualisierenCommand = new RelayCommand(KTGAktualisierenExecute, KTGAktualisierenCanExecute);
            KTGGridMouseDoubleClickCommand = new RelayCommand(KTGAendernExecute);

            BVGNeuCommand = new RelayCommand(BVGNeuExecute, BVGNeuCanExecute);
            BVGAendernCommand = new RelayCommand(BVGAendernExecute, BVGAendernCanExecute);
            BVGLoeschenCommand = new RelayCommand(BVGLoeschenExecute, BVGLoeschenCanExecute);
            BVGAktualisierenCommand = new RelayCommand(BVGAktualisierenExecute, BVGAktualisierenCanExecute);
            BVGDetailExportCommand = new RelayCommand(BVGDetailExportExecute, BVGDetailExportCanExecute);
            BVGGridMouseDoubleClickCommand = new RelayCommand(BVGAendernExecute);

            // The postcode and country lists are read from the system database inside the constructor, so
            // creating this view model costs a database round trip. It also needs
            // AALGlobal.GLDatenbankSystemConnectionString to be set beforehand. The context is
            // disposed right after the read, so the ASYMOPlz entries in ListPlz are detached and
            // later edits to them are not tracked.
            using (var context = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
            {
                // The connection is opened explicitly before SelectAllInclude runs, so the query
                // does not depend on the context opening it lazily.
                AOSystemContextCore.CheckDbConnectionOpen(context);
                ListPlz = ASYDBPlz.SelectAllInclude(context);
                ListAdressStaaten = ASYDBStaaten.SelectAllFromListOrDB(context, AALGlobal.GLBenutzerKonfigurationen.Sprache, false);
            }

            // The dictionary must exist before InitValidateDictonary fills it. Validation through
            // IDataErrorInfo can be asked for as soon as the view binds, so this has to finish
            // inside the constructor.
            ValidProperties = new Dictionary<string, bool>();
            InitValidateDictonary();
        }
    }
}
