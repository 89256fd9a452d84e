/*
 * Holds the declarations for a partial view model behind an employee detail window: a string
 * constant naming each bindable property, and the private fields that store those properties'
 * values. The members are grouped by the window's areas: master data, address, entry and exit,
 * family, wage account, insurances, work and wage statement, notes and help. As an
 * ObservableRecipient from the CommunityToolkit.Mvvm library it can raise PropertyChanged and take
 * messenger messages while active, and as an IDataErrorInfo it can return a validation message per
 * property name to WPF bindings. Several choices are stored twice, once as an ID, code or number
 * field and once as a selected object or enum value; nothing in these declarations ties the two
 * together.
 */
using GalneLor.Model;
using GalneLor.Global;
using GalneLor.Report;
using GalneLor.Utilities;
using static GalneLor.Lohn.AOLOStrukturen;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Utils;
using DevExpress.Xpf.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Declarations
        /// <summary>
        /// Index constants for the top-level tabs; MTabIndexAllgemein equals 0, the default value
        /// of the _selectedIndex field, so an unset index and this tab coincide.
        /// </summary>
        private const int MTabIndexAllgemein = 0;
        private const int MTabIndexZusatzAngaben = 1;
        private const int MTabIndexEinAustritt = 2;
        private const int MTabIndexFamilieKinder = 3;
        private const int MTabIndexQST = 4;
        private const int MTabIndexVersicherungen = 5;
        /// <summary>
        /// The numbering jumps from MTabIndexVersicherungen = 5 to 7; no constant here has the
        /// value 6, so the values are not a dense 0..n range and cannot be turned into a count of
        /// tabs.
        /// </summary>
        private const int MTabIndexLohndaten = 7;
        private const int MTabIndexStatistik = 8;
        private const int MTabIndexLohnausweis = 9;

        /// <summary>
        /// A plain int with no initializer, so it reads 0 until something assigns it; it has no
        /// PropertyName constant and no change notification of its own.
        /// </summary>
        private int HoechstePersonalNr;
        /// <summary>
        /// These three flags are public fields rather than properties, so WPF data binding, which
        /// binds only to properties, cannot target them, and writing them raises no
        /// PropertyChanged; they repeat the names of the IsCheckedMonatslohn, IsCheckedStundenlohn
        /// and IsCheckedJahreslohn backing fields with the suffix ALT.
        /// </summary>
        public Boolean MIsCheckedMonatslohnALT;
        public Boolean MIsCheckedStundenlohnALT;
        public Boolean MIsCheckedJahreslohnALT;

        /// <summary>
        /// Explicitly initialized to false, which is also the C# default for a bool field.
        /// </summary>
        private Boolean MCloseWindow = false;

        //Liste um einzeln die Eigabefelder zu kontrollieren
        private Dictionary<String, Boolean> ValidProperties;

        /// <summary>
        /// No initializer, so this flag starts false for every new instance.
        /// </summary>
        private bool MFotoVerkleinern;

        #endregion
        //---------------------------------------------------------------------------
        #region Property Declarations
        //-----
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        //-----
        public const string StartMitarbeiterPropertyName = "StartMitarbeiter";
        //-----
        public const string StartKopierModusPropertyName = "StartKopierModus";
        /// <summary>
        /// Backing store for StartKopierModus; like every uninitialized bool here it starts false.
        /// </summary>
        private Boolean _startKopierModus;
        //-----
        public const string StartAufrufAusPropertyName = "StartAufrufAus";
        /// <summary>
        /// Enum-typed store for StartAufrufAus; with no initializer it holds the enum's zero value
        /// until assigned, whichever member that is.
        /// </summary>
        private AOLOTools.AMAMOEnumAufrufMitarbeiterDetail _StartAufrufAus;
        //-----
        public const string MNeuModusPropertyName = "MNeuModus";
        //-----
        public const string MDataChangedPropertyName = "MDataChanged";
        /// <summary>
        /// Backing store for MDataChanged; starts false, so a freshly created instance reports no
        /// unsaved changes until something sets it.
        /// </summary>
        private Boolean _mDataChanged;
        //-----
        public const string DialogResultPropertyName = "DialogResult";
        /// <summary>
        /// A non-nullable bool, so it can only hold true or false; it starts false.
        /// </summary>
        private Boolean _dialogResult;
        //-----
        public const string ResultPropertyName = "Result";
        //-----
        public const string ElementNamePropertyName = "ElementName";
        //-----
        public const string SelectedIndexPropertyName = "SelectedIndex";
        /// <summary>
        /// Starts at 0, the same value as MTabIndexAllgemein.
        /// </summary>
        private int _selectedIndex;
        //-----
        public const string SelectedQSTTabIndexPropertyName = "SelectedQSTTabIndex";
        /// <summary>
        /// The QST, insurance and wage statement sub-tab indexes each start at 0, independent of
        /// the top-level _selectedIndex.
        /// </summary>
        private int _selectedQSTTabIndex;
        //-----
        public const string SelectedVersicherungTabIndexPropertyName = "SelectedVersicherungTabIndex";
        private int _selectedVersicherungTabIndex;
        //-----
        public const string SelectedLohnausweisTabIndexPropertyName = "SelectedLohnausweisTabIndex";
        private int _selectedLohnausweisTabIndex;
        //-----
        public const string KinderTabIsSelectedPropertyName = "KinderTabIsSelected";
        /// <summary>
        /// Starts false regardless of which tab index is stored in _selectedIndex; nothing in the
        /// declarations keeps the two in step.
        /// </summary>
        private Boolean _kinderTabIsSelected;
        //---
        public const string MitarbeiterPropertyName = "Mitarbeiter";
        //-----
        public const string TextPropertyName = "Text";
        //------
        public const string AktuellesKalenderjahrVorhandenPropertyName = "AktuellesKalenderjahrVorhanden";
        //-------
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// _nurAnzeigen and _nurAnzeigenInvers are two separate fields that both start false, so
        /// right after construction they are not each other's inverse until one of them is
        /// assigned.
        /// </summary>
        private Boolean _nurAnzeigen;
        //------
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private Boolean _nurAnzeigenInvers;
        //-----
        public const String ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        //-----
        public const String ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        //-----
        public const String FontFamilyPropertyName = "FontFamily";
        public const string ZoomValuePropertyName = "ZoomValue";
        public const string OpacityPropertyName = "Opacity";
        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        //---------------------------------------------------------------------------

        //-----
        public const string Titel1PropertyName = "Titel1";
        //-------
        public const string ButtonTextLohnausweisPropertyName = "ButtonTextLohnausweis";
        //-------
        public const string QSTPersonAdresseGesperrtTextPropertyName = "QSTPersonAdresseGesperrtText";
        //-------
        public const string QSTPersonBeschaeftigungGesperrtTextPropertyName = "QSTPersonBeschaeftigungGesperrtText";
        //-------
        public const string QSTPersonZivilstandGesperrtTextPropertyName = "QSTPersonZivilstandGesperrtText";
        //---------------------------------------------------------------------------
        #region Stammdaten
        public const string MitarbeiterIDPropertyName = "MitarbeiterID";
        /// <summary>
        /// Both the ID and the personnel number start at 0 explicitly; 0 is therefore the value
        /// seen before any employee data is loaded, and the same value as HoechstePersonalNr before
        /// it is set.
        /// </summary>
        private Int32 _mitarbeiterID = 0;

        public const string PersonalnummerPropertyName = "Personalnummer";
        private Int32 _personalnummer = 0;

        public const String ToolTipTextHoechstePersonalNrPropertyName = "ToolTipTextHoechstePersonalNr";

        public const string ListAnredePropertyName = "ListAnrede"; //--- Enum-Liste

        public const string BriefanredePropertyName = "Briefanrede";

        public const string AnredeSelectedItemPropertyName = "AnredeSelectedItem";
        /// <summary>
        /// Anrede and Geschlecht start at their Unbestimmt members, while Aufenthaltskategorie
        /// below starts at Schweizer rather than an undetermined value.
        /// </summary>
        private AOLOAnrede _anredeSelectedItem = AOLOAnrede.Unbestimmt;

        public const string ListGeschlechtPropertyName = "ListGeschlecht"; //Enum-Liste

        public const string GeschlechtSelectedItemPropertyName = "GeschlechtSelectedItem";
        private AOLOGeschlecht _geschlechtSelectedItem = AOLOGeschlecht.Unbestimmt;

        public const string ListAufenthaltskategoriePropertyName = "ListAufenthaltskategorie"; //Enum

        public const string AufenthaltskategorieSelectedItemPropertyName = "AufenthaltskategorieSelectedItem";
        private AOLOAufenthaltskategorie _aufenthaltskategorieSelectedItem = AOLOAufenthaltskategorie.Schweizer;

        public const string AufenthaltsKategorieIDPropertyName = "AufenthaltsKategorieID";
        /// <summary>
        /// A nullable ID kept next to the enum _aufenthaltskategorieSelectedItem; the ID starts
        /// null while the enum starts at Schweizer, so at construction the two do not describe the
        /// same choice.
        /// </summary>
        private Int32? _aufenthaltsKategorieID;

        public const string AufenthalsbewilligungBisPropertyName = "AufenthalsbewilligungBis";
        /// <summary>
        /// Nullable, so null stands for no end date; the field name is used exactly as spelled in
        /// AufenthalsbewilligungBisPropertyName.
        /// </summary>
        private DateTime? _aufenthalsbewilligungBis;

        public const string VisibilityAufenthaltskategoriePropertyName = "VisibilityAufenthaltskategorie";
        private Boolean _visibilityAufenthaltskategorie;

        public const string FotoPropertyName = "Foto";
        /// <summary>
        /// Declared without an access modifier, so it is private by C# class-member default; null
        /// means no photo bytes are held.
        /// </summary>
        Byte[] _foto = null;

        public const string NamePropertyName = "Name";
        public const string VornamePropertyName = "Vorname";
        public const string StatusPropertyName = "Status";

        public const string VerarbeitungssperrePropertyName = "Verarbeitungssperre";
        private Boolean _verarbeitungssperre;

        public const string AHVSonderfallPropertyName = "AHVSonderfall";
        private Boolean _ahvSonderfall;

        public const string ALVSonderfallPropertyName = "ALVSonderfall";
        private Boolean _alvSonderfall;

        public const string AHVFreibetragVerzichtPropertyName = "AHVFreibetragVerzicht";
        private Boolean _ahvFreibetragVerzicht;

        public const string FAKBefreitePersonPropertyName = "FAKBefreitePerson";
        private Boolean _fakBefreitePerson;

        public const string UVGVersicherungsumfangPropertyName = "UVGVersicherungsumfang";
        /// <summary>
        /// Uses the enum nested in AMAMOLOMitarbeiter and starts at Unbestimmt;
        /// _uvgVersicherungsumfangSelectedItem further down is a different enum type,
        /// AOLOUVGVersicherungsumfang, and starts at Umfang24.
        /// </summary>
        private AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang _uvgVersicherungsumfang = AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.Unbestimmt;

        public const string NichtBVGUnterstelltPropertyName = "NichtBVGUnterstellt";
        private Boolean _nichtBVGUnterstellt;

        public const string IsEnabledNichtBVGUnterstelltPropertyName = "IsEnabledNichtBVGUnterstellt";

        public const string IsEnabledBVGGridPropertyName = "IsEnabledBVGGrid";
        
        public const string VisibilityBVGTabPropertyName = "VisibilityBVGTab";
        /// <summary>
        /// These three fields use the WPF Visibility enum, whose zero value is Visible, so the BVG,
        /// UVGZ and KTG tabs start Visible; most other Visibility-named fields in this class are
        /// Booleans and start false instead.
        /// </summary>
        private Visibility _visibilityBVGTab;

        public const string VisibilityUVGZTabPropertyName = "VisibilityUVGZTab";
        private Visibility _visibilityUVGZTab;

        public const string VisibilityKTGTabPropertyName = "VisibilityKTGTab";
        private Visibility _visibilityKTGTab;

        public const string BeschaeftigungsGradPropertyName = "BeschaeftigungsGrad";
        /// <summary>
        /// Nullable but initialized to 100, so a new instance starts with a value rather than null;
        /// null is still a legal state once assigned.
        /// </summary>
        private Int32? _beschaeftigungsGrad = 100;

        /// <summary>
        /// The constant's value is "FerientageProJahr", matching the field _ferientageProJahr
        /// rather than the constant's own identifier, so notifications and bindings that use this
        /// constant refer to a property named FerientageProJahr.
        /// </summary>
        public const string FerientagePropertyName = "FerientageProJahr";
        /// <summary>
        /// Null means no number of vacation days has been entered, which differs from 0.
        /// </summary>
        private Int32? _ferientageProJahr;

        public const string VisibilityFerientageProJahrPropertyName = "VisibilityFerientageProJahr";
        private Boolean _visibilityFerientageProJahr;

        public const string IndivArbeitsZeitProWochePropertyName = "IndivArbeitsZeitProWoche";
        /// <summary>
        /// Weekly working hours and weekly lessons are Decimal? so fractional values are kept
        /// exactly and null means not entered; each has its own Boolean visibility flag starting
        /// false.
        /// </summary>
        private Decimal? _indivArbeitsZeitProWoche;

        public const string VisibilityIndivArbeitsZeitProWochePropertyName = "VisibilityIndivArbeitsZeitProWoche";
        private Boolean _visibilityIndivArbeitsZeitProWoche;

        public const string IndivLektionenProWochePropertyName = "IndivLektionenProWoche";
        private Decimal? _indivLektionenProWoche;

        public const string VisibilityIndivLektionenProWochePropertyName = "VisibilityIndivLektionenProWoche";
        private Boolean _visibilityIndivLektionenProWoche;

        public const string LetzterAustrittPropertyName = "LetzterAustritt";
        private DateTime? _letzterAustritt;

        public const string SozialversicherungsNrPropertyName = "SozialversicherungsNr";

        public const string VisibilityButtonWarnungSoazialversicherungsNrPropertyName = "VisibilityButtonWarnungSoazialversicherungsNr";

        public const String SozialversicherungsNrUnbekanntIsEnabledPropertyName = "SozialversicherungsNrUnbekanntIsEnabled";

        public const string SozialUndAHVNrUnbekanntPropertyName = "SozialUndAHVNrUnbekannt";
        /// <summary>
        /// A single flag that starts false; SozialversicherungsNrUnbekanntIsEnabled has a constant
        /// here but no field of its own in these declarations.
        /// </summary>
        private Boolean _sozialUndAHVNrUnbekannt;

        public const string LandwirtschaftlicherAngestellterPropertyName = "LandwirtschaftlicherAngestellter";
        private Boolean _landwirtschaftlicherAngestellter;

        public const string GeburtsdatumPropertyName = "Geburtsdatum";
        private DateTime? _geburtsdatum;

        public const string HeimatortPropertyName = "Heimatort";
        #endregion
        //---------------------------------------------------------------------------   
        #region Adresse
        //---
        public const string AbteilungIDPropertyName = "AbteilungID";
        /// <summary>
        /// Nullable IDs for department and group that sit beside the _selectedAbteilung and
        /// _selectedGruppe object fields at the end of the class; both pairs start null.
        /// </summary>
        private Int32? _AbteilungID;

        public const string GruppeIDPropertyName = "GruppeID";
        private Int32? _gruppeID;

        public const string SprachCodePropertyName = "SprachCode";
        /// <summary>
        /// Language code kept as a string, separate from the _selectedSprache object; both start
        /// null.
        /// </summary>
        private String _sprachCode;

        public const string LohnausweisSprachePropertyName = "LohnausweisSprache";
        /// <summary>
        /// The wage statement language exists twice: this string starts null, while
        /// _selectedLohnausweisSprache is an enum that starts at AOLOSprache.Deutsch.
        /// </summary>
        private String _lohnausweisSprache;

        public const string StaatsangehoerigkeitCDPropertyName = "StaatsangehoerigkeitCD";

        public const string WohnkantonCDPropertyName = "WohnkantonCD";

        public const string SchweizerAdressePropertyName = "SchweizerAdresse";

        public const string ZusatzPropertyName = "Zusatz";
        //--
        public const string StrassePropertyName = "Strasse";
        //--
        public const string PostfachPropertyName = "Postfach";
        //--
        public const string LokalitaetPropertyName = "Lokalitaet";

        public const string OrdnungsNrPlzPropertyName = "OrdnungsNrPlz";
        /// <summary>
        /// Postal code order number as a nullable int, stored separately from the ASYMOPlz object
        /// in _ordnungsNrPlzSelectedItem; both start null.
        /// </summary>
        private Int32? _ordnungsNrPlz;

        public const string OrdnungsNrPlzSelectedItemPropertyName = "OrdnungsNrPlzSelectedItem";
        private ASYMOPlz _ordnungsNrPlzSelectedItem;

        public const string VisibilityGemeindeTextPropertyName = "VisibilityGemeindeText";
        private Boolean _visibilityGemeindeText;
        //--
        public const string TextGemeindePropertyName = "TextGemeinde";
        //--
        public const string PlzPropertyName = "Plz";
        //--
        public const string OrtPropertyName = "Ort";

        public const string LandCDPropertyName = "LandCD";

        public const String TextLandPropertyName = "TextLand";

        public const String ListAdressStaatenPropertyName = "ListAdressStaaten";

        public const string SelectedAdressStaatPropertyName = "SelectedAdressStaat";
        /// <summary>
        /// The address country and the nationality (_selectedStaat) are both ASYMOStaaten
        /// references but separate fields, so choosing one leaves the other unchanged.
        /// </summary>
        private ASYMOStaaten _selectedAdressStaat;

        public const string WohnGemeindeNrPropertyName = "WohnGemeindeNr";
        /// <summary>
        /// Nullable municipality number kept next to the _selectedWohnGemeinde object; null in
        /// either means none chosen.
        /// </summary>
        private Int32? _wohnGemeindeNr;

        public const string VisibilityWohnGemeindePropertyName = "VisibilityWohnGemeinde";

        public const string ListWohnGemeindePropertyName = "ListWohnGemeinde";

        public const string SelectedWohnGemeindePropertyName = "SelectedWohnGemeinde";
        private ASYMOStrukGemeinde _selectedWohnGemeinde;

        public const string EMailGeschaeftPropertyName = "EMailGeschaeft";

        public const string EMailGeschaeftVersandAktivPropertyName = "EMailGeschaeftVersandAktiv";
        /// <summary>
        /// Each e-mail address has a send flag and an enabled flag, all starting false, so both
        /// send options begin unchecked and disabled.
        /// </summary>
        private Boolean _eMailGeschaeftVersandAktiv;

        public const string IsEnabledEMailGeschaeftVersandAktivPropertyName = "IsEnabledEMailGeschaeftVersandAktiv";
        private Boolean _isEnabledEMailGeschaeftVersandAktiv;

        public const string EMailPrivatPropertyName = "EMailPrivat";

        public const string EMailPrivatVersandAktivPropertyName = "EMailPrivatVersandAktiv";
        private Boolean _eMailPrivatVersandAktiv;

        public const string IsEnabledEMailPrivatVersandAktivPropertyName = "IsEnabledEMailPrivatVersandAktiv";
        private Boolean _isEnabledEMailPrivatVersandAktiv;

        public const string TelefonGeschaeftPropertyName = "TelefonGeschaeft";

        public const string TelefonPrivatPropertyName = "TelefonPrivat";

        public const string MobileGeschaeftPropertyName = "MobileGeschaeft";

        public const string MobilePrivatPropertyName = "MobilePrivat";

        public const string FreierText01PropertyName = "FreierText01";

        public const string FreierText02PropertyName = "FreierText02";
        #endregion
        //---------------------------------------------------------------------------
        #region Ein- / Austritt
        public const string AktuellerEinAustrittPropertyName = "AktuellerEinAustritt";
        //--
        private AMAMOLOMitarbeiterEinAustritt aktuellerEinAustritt;
        //--
        public const string ListMitarbeiterEinAustrittPropertyName = "ListMitarbeiterEinAustritt";
        //--
        public const String ButtonEinAustrittTextAendernAnzeigenPropertyName = "ButtonEinAustrittTextAendernAnzeigen";
        //--
        public const String ButtonEinAustrittTextAendernAnzeigenShortcutPropertyName = "ButtonEinAustrittTextAendernAnzeigenShortcut";

        #endregion
        //---------------------------------------------------------------------------
        #region Familie
        public const string AktuellesKindPropertyName = "AktuellesKind";
        /// <summary>
        /// Null until a child entry is current; the list of children is addressed through
        /// ListMitarbeiterKinder.
        /// </summary>
        private AMAMOLOMitarbeiterKind _aktuellesKind;

        public const string ListMitarbeiterKinderPropertyName = "ListMitarbeiterKinder";

        public const string ListZivilstandPropertyName = "ListZivilstand";

        public const string ZivilstandSelectedItemPropertyName = "ZivilstandSelectedItem";
        /// <summary>
        /// No initializer, so it holds AOLOZivilstand's zero value; the nullable
        /// _zivilstandGueltigAb next to it starts null.
        /// </summary>
        private AOLOZivilstand _zivilstandSelectedItem;

        public const string ZivilstandGueltigAbPropertyName = "ZivilstandGueltigAb";
        private DateTime? _zivilstandGueltigAb;

        public const string ListUVGVersicherungsumfangPropertyName = "ListUVGVersicherungsumfang";

        public const string UVGVersicherungsumfangSelectedItemPropertyName = "UVGVersicherungsumfangSelectedItem";
        /// <summary>
        /// Starts at Umfang24, which differs from the Unbestimmt start value of
        /// _uvgVersicherungsumfang, a field of another enum type.
        /// </summary>
        private AOLOUVGVersicherungsumfang _uvgVersicherungsumfangSelectedItem = AOLOUVGVersicherungsumfang.Umfang24;

        public const string ListVerwandtschaftsGradPropertyName = "ListVerwandtschaftsGrad";

        public const string VerwandtschaftsGradSelectedItemPropertyName = "VerwandtschaftsGradSelectedItem";
        /// <summary>
        /// Enum with no initializer, so it starts at its zero value; the paired visibility flag
        /// starts false.
        /// </summary>
        private AOLOVerwandschaftsgradInhaber _verwandtschaftsGradSelectedItem;

        public const string VisibilityVerwandtschaftsGradInhaberPropertyName = "VisibilityVerwandtschaftsGradInhaber";
        private Boolean _visibilityVerwandtschaftsGradInhaber;

        public const string AlleinerziehendPropertyName = "Alleinerziehend";
        private Boolean _alleinerziehend;

        #endregion
        //---------------------------------------------------------------------------
        #region Lohnkonto
        public const string ListMitarbeiterAuszahlungPropertyName = "ListMitarbeiterAuszahlung";
        public const string AktuelleAuszahlungPropertyName = "AktuelleAuszahlung";
        /// <summary>
        /// Null until a payout row is current.
        /// </summary>
        private AALStrukMitarbeiterAuszahlung _aktuelleAuszahlung;


        public const string SelectedIndexTabQSTAngabePropertyName = "SelectedIndexTabQSTAngabe";
        /// <summary>
        /// Another sub-tab index that starts at 0, separate from _selectedQSTTabIndex.
        /// </summary>
        private int _selectedIndexTabQSTAngabe;

        public const string QSTStammdatenSperrenPropertyName = "QSTStammdatenSperren";
        /// <summary>
        /// All QST flags below start false: input not locked, not active, tab not active, not
        /// liable, checkbox not enabled.
        /// </summary>
        private Boolean _qstStammdatenSperren;

        public const string QSTAktivPropertyName = "QSTAktiv";
		    private Boolean _qstAktiv;

        public const string QSTTabAktivPropertyName = "QSTTabAktiv";
        private Boolean _qSTTabAktiv;

        public const string QSTPflichtigPropertyName = "QSTPflichtig";
        /// <summary>
        /// The field name is spelled _qstPlichtig while its property name constant is
        /// "QSTPflichtig"; both names are used as they stand.
        /// </summary>
        private Boolean _qstPlichtig;

        public const string VisiblityQSTPflichtigHelpKnopfPropertyName = "VisiblityQSTPflichtigHelpKnopf";

        public const string QSTPflichtigIsEnabledPropertyName = "QSTPflichtigIsEnabled";
        private Boolean _qstPflichtigIsEnabled;

        public const string ListQSTMitarbeiterPropertyName = "ListQSTMitarbeiter";
        
        public const string AktuelleQSTMitarbeiterPropertyName = "AktuelleQSTMitarbeiter";
        /// <summary>
        /// Null until a QST row is current in the list named by ListQSTMitarbeiter.
        /// </summary>
        private AALStrukQSTMitarbeiter _aktuelleQSTMitarbeiter;

        public const string ListPlzPropertyName = "ListPlz";

        public const String ListQSTKonfessionPropertyName = "ListQSTKonfession";

        public const String ListQSTTarifgruppePropertyName = "ListQSTTarifgruppe";

        public const String ListQSTSatzErmittlungsTypPropertyName = "ListQSTSatzErmittlungsTyp";

        public const String ListQSTKategoriePropertyName = "ListQSTKategorie";

        public const String ListGemeindePropertyName = "ListGemeinde";

        public const String ListQSTRentePropertyName = "ListQSTRente";

        public const String ListQSTKonkubinatPropertyName = "ListQSTKonkubinat";

        public const String ListQSTBeschaeftigungPropertyName = "ListQSTBeschaeftigung";

        public const String ListQSTWeitereBeschaeftigungPropertyName = "ListQSTWeitereBeschaeftigung";

        public const String QSTListWeitereAGErsatzeinkuenfteTypPropertyName = "QSTListWeitereAGErsatzeinkuenfteTyp";

        public const String ListQSTPartnerEinkommenPropertyName = "ListQSTPartnerEinkommen";

        public const string ListStaatenOhneSchweizPropertyName = "ListStaatenOhneSchweiz";
        /// <summary>
        /// A plain List, not an ObservableCollection, so adding or removing items raises no
        /// CollectionChanged; a bound control sees new contents only when a new list is assigned
        /// and ListStaatenOhneSchweiz is raised.
        /// </summary>
        private List<ASYMOStaaten> _listStaatenOhneSchweiz;

		public const string ListEintrittsGrundPropertyName = "ListEintrittsGrund"; // Enum

		public const string ListAustrittsGrundPropertyName = "ListAustrittsGrund"; // Enum

		public const string IsCheckedMonatslohnPropertyName = "IsCheckedMonatslohn";
		/// <summary>
		/// Monthly, hourly and yearly wage flags are three independent bools that all start false,
		/// so no wage form is checked at first; these declarations do not make them mutually
		/// exclusive.
		/// </summary>
		private Boolean _isCheckedMonatslohn;
		public const string IsCheckedStundenlohnPropertyName = "IsCheckedStundenlohn";
		private Boolean _isCheckedStundenlohn;
		public const string IsCheckedJahreslohnPropertyName = "IsCheckedJahreslohn";
		private Boolean _isCheckedJahreslohn;
		public const string ListQSTAuszahlungsTypPropertyName = "ListQSTAuszahlungsTyp"; //Enumliste

		public const string QSTAuszahlungsTypIDPropertyName = "QSTAuszahlungsTypID";
        /// <summary>
        /// The QST payout type is stored as a nullable ID that starts null and as an enum that
        /// starts at Normal, so before assignment the two fields disagree.
        /// </summary>
        private Int32? _qstAuszahlungsTypID;

        public const string QSTAuszahlungsTypSelectedItemPropertyName = "QSTAuszahlungsTypSelectedItem";
        private AOLOQSTAuszahlungsTyp _qstAuszahlungsTypSelectedItem = AOLOQSTAuszahlungsTyp.Normal;

        public const string VisibilityQSTAuzahlungsTypPropertyName = "VisibilityQSTAuzahlungsTyp";

        public const string EingabeIstGesperrtPropertyName = "EingabeIstGesperrt";

        public const String TextLohnartenPropertyName = "TextLohnarten";

        public const string ListLohnartPropertyName = "ListLohnart";

        public const string ListSelectionLAPropertyName = "ListSelectionLA";

        public const string ListMitarbeiterLAPropertyName = "ListMitarbeiterLA";

        public const string MitarbeiterLASelectedItemPropertyName = "MitarbeiterLASelectedItem";
        /// <summary>
        /// Null until a wage type row of the employee is current.
        /// </summary>
        private AMAMOLOMitarbeiterLA _mitarbeiterLASelectedItem;

		public const string AllowFocusMengeBasisPropertyName = "AllowFocusMengeBasis";
		/// <summary>
		/// These focus flags for quantity/basis, rate and amount all start false.
		/// </summary>
		private Boolean _allowFocusMengeBasis;

		public const string AllowFocusAnsatzPropertyName = "AllowFocusAnsatz";
		private Boolean _allowFocusAnsatz;

		public const string AllowFocusBetragPropertyName = "AllowFocusBetrag";
		private Boolean _allowFocusBetrag;

		public const string ListLAvonMitarbeiterPropertyName = "ListLAvonMitarbeiter";
		/// <summary>
		/// Two collections of the same element type AALStrukLAvonMitarbeiterKopieren, both
		/// explicitly null until something creates them.
		/// </summary>
		private ObservableCollection<AALStrukLAvonMitarbeiterKopieren> _listLAvonMitarbeiter = null;

		public const string ListLAvonMitarbeiterMitDatenPropertyName = "ListLAvonMitarbeiterMitDaten";
		private ObservableCollection<AALStrukLAvonMitarbeiterKopieren> _listLAvonMitarbeiterMitDaten = null;

		public const string VisibilityOptionenStundenloehnerPropertyName = "VisibilityOptionenStundenloehner";
		public const string VisibilityTitelBerechnungsbasisPropertyName = "VisibilityTitelBerechnungsbasis";
		public const string StdLohnFerienZuschlagAktivPropertyName = "StdLohnFerienZuschlagAktiv";
		//--
		public const string VisibilityStdLohnFerienZuschlagPropertyName = "VisibilityStdLohnFerienZuschlag";
		public const string StdLohnFerienInklFeiertagAktivPropertyName = "StdLohnFerienInklFeiertagAktiv";
		/// <summary>
		/// Boolean? gives three states; null means the option was never set and is distinct from
		/// false.
		/// </summary>
		private Boolean? _stdLohnFerienInklFeiertagAktiv;
		public const string StdLohnFerienInkl13MonatslohnAktivPropertyName = "StdLohnFerienInkl13MonatslohnAktiv";
		private Boolean? _stdLohnFerienInkl13MonatslohnAktiv;
		public const string StdLohnFerienZuschlagPropertyName = "StdLohnFerienZuschlag";
		/// <summary>
		/// The surcharges are Double?, binary floating point, while amounts such as
		/// KinderzulageBetrag and UmzugskostenBetrag below are Decimal; null here means no
		/// surcharge entered, which differs from 0.
		/// </summary>
		private Double? _stdLohnFerienZuschlag;
		public const string StdLohnFeiertagZuschlagAktivPropertyName = "StdLohnFeiertagZuschlagAktiv";
		//--
		public const string VisibilityStdLohnFeiertagZuschlagPropertyName = "VisibilityStdLohnFeiertagZuschlag";
		public const string StdLohnFeiertagInklFerienAktivPropertyName = "StdLohnFeiertagInklFerienAktiv";
		public const string StdLohnFeiertagInkl13MonatslohnAktivPropertyName = "StdLohnFeiertagInkl13MonatslohnAktiv";
		public const string StdLohnFeiertagZuschlagPropertyName = "StdLohnFeiertagZuschlag";
		private Double? _stdLohnFeiertagZuschlag;
		public const string StdLohn13MonatslohnZuschlagAktivPropertyName = "StdLohn13MonatslohnZuschlagAktiv";
		/// <summary>
		/// Holiday-inclusion, 13th-salary and surcharge fields for hourly wages are nullable, so
		/// each can be null, true or false independently.
		/// </summary>
		private Boolean? _stdLohn13MonatslohnZuschlagAktiv;
		public const string VisibilityStdLohn13MonatslohnZuschlagPropertyName = "VisibilityStdLohn13MonatslohnZuschlag";
		public const string StdLohn13MonatslohnInklFerienAktivPropertyName = "StdLohn13MonatslohnInklFerienAktiv";
		private Boolean? _stdLohn13MonatslohnInklFerienAktiv;
		public const string StdLohn13MonatslohnInklFeiertagAktivPropertyName = "StdLohn13MonatslohnInklFeiertagAktiv";
		private Boolean? _stdLohn13MonatslohnInklFeiertagAktiv;
		public const string StdLohn13MonatslohnZuschlagPropertyName = "StdLohn13MonatslohnZuschlag";
		private Double? _stdLohn13MonatslohnZuschlag;

		public const string ContentMitarbeiterKontoPropertyName = "ContentMitarbeiterKonto";
		public const string VisibilityReiterLohnKontoPropertyName = "VisibilityReiterLohnKonto";
		public const string AktuellerVorschussPropertyName = "AktuellerVorschuss";
		/// <summary>
		/// Null until an advance is selected or created.
		/// The currently selected advance. The edit, delete, copy and receipt commands depend on
		/// it.
		/// </summary>
		private AALStrukMitarbeiterVorschuss _aktuellerVorschuss = null;
		public const string ListMitarbeiterVorschussPropertyName = "ListMitarbeiterVorschuss";
		public const string ListVorschussPropertyName = "ListVorschuss";
		/// <summary>
		/// Explicitly null; once a collection is assigned, Add and Remove raise CollectionChanged
		/// so bound lists update, but assigning a different collection instance is only seen
		/// through a change notification for ListVorschuss.
		/// </summary>
		private ObservableCollection<AALStrukMitarbeiterVorschuss> _listVorschuss = null;
		public const string GewaehrteVorschuessePropertyName = "GewaehrteVorschuesse";
		public const string ErfolgteRueckzahlungenPropertyName = "ErfolgteRueckzahlungen";
		public const string SaldokorrekturenPropertyName = "Saldokorrekturen";
		
		public const string SaldoZuGunstenArbeitgeberPropertyName = "SaldoZuGunstenArbeitgeber";

		public const string GeplanteRueckzahlungenPropertyName = "GeplanteRueckzahlungen";
		
		public const string UngeregelteRueckzahlungenPropertyName = "UngeregelteRueckzahlungen";
		public const string VorschussLANrPropertyName = "VorschussLANr";
		/// <summary>
		/// Nullable&lt;Int32&gt; is the same type as Int32?. Null means no wage type has been set
		/// for advances.
		/// The wage type number used for advances. Changing it counts as an edit to the employee
		/// and sets MDataChanged.
		/// </summary>
		private Nullable<Int32> _vorschussLANr;
		public const string ListVorschussLohnartPropertyName = "ListVorschussLohnart";
		/// <summary>
		/// The list of wage types offered for advances; with no initializer it is null until
		/// filled.
		/// </summary>
		private ObservableCollection<AMAMOLOLohnart> _listVorschussLohnart;
		public const string VorschussLohnartSelectedItemPropertyName = "VorschussLohnartSelectedItem";
		/// <summary>
		/// Null when no wage type is chosen. It should match _vorschussLanr.
		/// Only the selection is raised here. It does not set MDataChanged or VorschussLANr.
		/// </summary>
		private AMAMOLOLohnart _vorschussLohnartSelectedItem = null;
		public const string VisibilityReiterArbeitszeitPropertyName = "VisibilityReiterArbeitszeit";
		/// <summary>
		/// Starts false, so the working time tab flag is off for a new instance.
		/// </summary>
		private Boolean _visibilityReiterArbeitszeit;




		public const string ContentMitarbeiterArbeitszeitPropertyName = "ContentMitarbeiterArbeitszeit";
		#endregion
		//----------------------------------------------------------------------
		#region Versicherungen
		public const String TextVersicherungenPropertyName = "TextVersicherungen";

        public const string ListVersicherungAHVALVPropertyName = "ListVersicherungAHVALV";
        public const string AktuelleVersicherungAHVALVPropertyName = "AktuelleVersicherungAHVALV";
        /// <summary>
        /// Each insurance kind keeps both an "Aktuelle" and a "SelectedItem" field. They are
        /// separate storage and can point at different entries.
        /// AktuelleVersicherung* follows the list row, while *SelectedItem is the assignment that
        /// is saved. Only the SelectedItem setters set MDataChanged.
        /// </summary>
        private AMAMOLOVersicherung _aktuelleVersicherungAHVALV;
        public const string VersicherungAHVALVSelectedItemPropertyName = "VersicherungAHVALVSelectedItem";
        /// <summary>
        /// AHV/ALV and FAK entries use the AMAMOLOVersicherung type, while UVG, UVGZ, KTG and BVG
        /// entries use AMAMOLOVersicherungDetail, so code that handles insurances generically has
        /// to deal with both types.
        /// </summary>
        private AMAMOLOVersicherung _versicherungAHVALVSelectedItem;

        public const string ListVersicherungFAKPropertyName = "ListVersicherungFAK";
        public const string AktuelleVersicherungFAKPropertyName = "AktuelleVersicherungFAK";
        private AMAMOLOVersicherung _aktuelleVersicherungFAK;
        public const string VersicherungFAKSelectedItemPropertyName = "VersicherungFAKSelectedItem";
        private AMAMOLOVersicherung _versicherungFAKSelectedItem;

        // UVG
        public const string ListVersicherungUVGPropertyName = "ListVersicherungUVG";

        public const string VersicherungUVGSelectedItemPropertyName = "VersicherungUVGSelectedItem";
        /// <summary>
        /// UVG holds a selected item and a current item but, unlike UVGZ and KTG, no collection of
        /// detail view models.
        /// </summary>
        private AMAMOLOVersicherungDetail _versicherungUVGSelectedItem;

        public const string AktuelleVersicherungUVGPropertyName = "AktuelleVersicherungUVG";
        private AMAMOLOVersicherungDetail _aktuelleVersicherungUVG;
        //---
        public const string UVGZVersicherungDetailTabSelectedItemPropertyName = "UVGZVersicherungDetailTabSelectedItem";
        /// <summary>
        /// The same view model type, WIMitarbeiterDetailVersicherungUVGZKTGViewModel, backs both
        /// the UVGZ and the KTG detail tabs; UVGZ keeps only the selected item, while KTG also
        /// stores a selected index.
        /// </summary>
        private WIMitarbeiterDetailVersicherungUVGZKTGViewModel _uvgzVersicherungDetailTabSelectedItem;

        // UVGZ
        public const string ListVersicherungUVGZPropertyName = "ListVersicherungUVGZ";

        public const string AktuelleVersicherungUVGZPropertyName = "AktuelleVersicherungUVGZ";
        private AMAMOLOVersicherungDetail _aktuelleVersicherungUVGZ;

        public const string VersicherungUVGZSelectedItemPropertyName = "VersicherungUVGZSelectedItem";
        private AMAMOLOVersicherungDetail _versicherungUVGZSelectedItem;

        public const string ListVersicherungDetailUVGZPropertyName = "ListVersicherungDetailUVGZ";
        /// <summary>
        /// Collection of per-insurance detail view models for UVGZ; null until assigned.
        /// </summary>
        private ObservableCollection<WIMitarbeiterDetailVersicherungUVGZKTGViewModel> _listVersicherungDetailUVGZ;

        public const string VisibilityUVGZEineVersicherungPropertyName = "VisibilityUVGZEineVersicherung";
        private Boolean _visibilityUVGZEineVersicherung;


        public const string ListVersicherungKTGPropertyName = "ListVersicherungKTG";

        public const string AktuelleVersicherungKTGPropertyName = "AktuelleVersicherungKTG";
        /// <summary>
        /// KTG follows the same pattern as UVGZ: a current entry, a selected entry, a list of
        /// detail view models and a flag that starts false.
        /// </summary>
        private AMAMOLOVersicherungDetail _aktuelleVersicherungKTG;

        public const string VersicherungKTGSelectedItemPropertyName = "VersicherungKTGSelectedItem";
        private AMAMOLOVersicherungDetail _versicherungKTGSelectedItem;

        public const string ListVersicherungDetailKTGPropertyName = "ListVersicherungDetailKTG";
        /// <summary>
        /// Despite ending in PropertyName, this field holds the collection of KTG detail view
        /// models, not a name string.
        /// </summary>
        private ObservableCollection<WIMitarbeiterDetailVersicherungUVGZKTGViewModel> _listVersicherungDetailKTGPropertyName;

        public const string VisibilityKTGEineVersicherungPropertyName = "VisibilityKTGEineVersicherung";
        private Boolean _visibilityKTGEineVersicherung;

        public const String KTGVersicherungDetailTabSelectedIndexPropertyName = "KTGVersicherungDetailTabSelectedIndex";
        /// <summary>
        /// Starts at 0, which selects the first detail tab when the tab control has items.
        /// </summary>
        private Int32 _ktgVersicherungDetailTabSelectedIndex;

        public const String KTGVersicherungDetailTabSelectedItemPropertyName = "KTGVersicherungDetailTabSelectedItem";
        private WIMitarbeiterDetailVersicherungUVGZKTGViewModel _ktgVersicherungDetailTabSelectedItem;

        // BVG
        //--
        public const string ListVersicherungBVGPropertyName = "ListVersicherungBVG";
        //---
        public const string AktuelleVersicherungBVGPropertyName = "AktuelleVersicherungBVG";
        /// <summary>
        /// BVG uses AMAMOLOVersicherungDetail like UVG, UVGZ and KTG, but its detail tabs use a
        /// separate view model type, WIMitarbeiterDetailVersicherungBVGViewModel.
        /// </summary>
        private AMAMOLOVersicherungDetail _aktuelleVersicherungBVG;
        //--
        public const string VersicherungBVGSelectedItemPropertyName = "VersicherungBVGSelectedItem";
        private AMAMOLOVersicherungDetail _versicherungBVGSelectedItem;

        public const string VisibilityBVGEineVersicherungPropertyName = "VisibilityBVGEineVersicherung";
        private Boolean _visibilityBVGEineVersicherung;


        //---
        public const string ListVersicherungDetailBVGPropertyName = "ListVersicherungDetailBVG";

        //---
        public const string BVGVersicherungDetailTabSelectedIndexPropertyName = "BVGVersicherungDetailTabSelectedIndex";
        /// <summary>
        /// Index and item for the BVG detail tab are separate fields; both start at their defaults,
        /// 0 and null.
        /// </summary>
        private Int32 _bvgVersicherungDetailTabSelectedIndex;
        //---
        public const string BVGVersicherungDetailTabSelectedItemPropertyName = "BVGVersicherungDetailTabSelectedItem";
        private WIMitarbeiterDetailVersicherungBVGViewModel _bvgVersicherungDetailTabSelectedItem;

        public const string VisiblityAHVVerzichtFreibetragHelpKnopfPropertyName = "VisiblityAHVVerzichtFreibetragHelpKnopf";
        //--
        public const string IsEnabledAHVFreibetragVerzichtPropertyName = "IsEnabledAHVFreibetragVerzicht";
        /// <summary>
        /// Starts false, so the AHV allowance waiver starts disabled.
        /// </summary>
        private Boolean _isEnabledAHVFreibetragVerzicht;
        //--
        public const string VisibilityAHVFreibetragVerzichtPropertyName = "VisibilityAHVFreibetragVerzicht";
        #endregion
        //-------------------------------------------------------------
        #region Arbeit
        public const string ArbeitsstaetteDetailKeyComboboxPropertyName = "ArbeitsstaetteDetailKeyCombobox";
        /// <summary>
        /// Workplace detail is held as a string key, a nullable workplace ID, a nullable detail ID
        /// and the _selectedArbeitsstaetteDetail object at the end of the class.
        /// </summary>
        private String _arbeitsstaetteDetailKeyCombobox;

        public const string ArbeitsstaetteIDPropertyName = "ArbeitsstaetteID";
        private Int32? _arbeitsstaetteID;

        public const string ArbeitsstaetteDetailIDPropertyName = "ArbeitsstaetteDetailID";
        private Int32? _arbeitsstaetteDetailID;

        public const string ListArbeitsvertragPropertyName = "ListArbeitsvertrag"; //Enum

        public const string ArbeitsvertragSelectedItemPropertyName = "ArbeitsvertragSelectedItem";
        /// <summary>
        /// These enum selections have no initializer, so each starts at its enum's zero value.
        /// </summary>
        private AOLOArbeitsvertrag _arbeitsvertragSelectedItem;

        public const string ListBeruflicheStellungPropertyName = "ListBeruflicheStellung"; //Enum

        public const string BeruflicheStellungSelectedItemPropertyName = "BeruflicheStellungSelectedItem";
        private AOLOBeruflicheStellung _beruflicheStellungSelectedItem;
                
        //--
        public const string ListAusbildungPropertyName = "ListAusbildung"; //Enum
        //--
        public const string AusbildungSelectedItemPropertyName = "AusbildungSelectedItem";
        private AOLOAusbildung _ausbildungSelectedItem;

        //--
        public const string AusgefuehrterBerufPropertyName = "AusgefuehrterBeruf";
        //--
        public const string ListAusgefuehrteBerufePropertyName = "ListAusgefuehrteBerufe";
        //--
        public const string SelectedAusgefuehrterBerufPropertyName = "SelectedAusgefuehrterBeruf";

        public const string ListLohnausweisRentenPropertyName = "ListLohnausweisRenten"; //Enum

        public const string LohnausweisRentenSelectedItemPropertyName = "LohnausweisRentenSelectedItem";
        /// <summary>
        /// Starts at Unbestimmt explicitly rather than the enum's zero value.
        /// </summary>
        private AOLOLohnausweisRenten _lohnausweisRentenSelectedItem = AOLOLohnausweisRenten.Unbestimmt;


        public const string UnentgeldlicheBefoerderungPropertyName = "UnentgeldlicheBefoerderung";
        private Boolean _unentgeldlicheBefoerderung;
        public const string KantinenverpflegungPropertyName = "Kantinenverpflegung";
        private Boolean _kantinenverpflegung;
        public const string ListDefinitionEinstellungPropertyName = "ListDefinitionEinstellung"; //Enum

        public const string DefinitionEinstellungSelectedItemPropertyName = "DefinitionEinstellungSelectedItem";
        /// <summary>
        /// Starts at EinstellungNachRz_52_ESTA, while _rz52EingehaltenSelectedItem below starts at
        /// its enum's zero value and _visibilityBedingungenRz52 starts false.
        /// </summary>
        private AOLODefinitionEinstellung _definitionEinstellungSelectedItem = AOLODefinitionEinstellung.EinstellungNachRz_52_ESTA;
        public const string ListRz52EingehaltenPropertyName = "ListRz52Eingehalten"; //Enum

        public const string Rz52EingehaltenSelectedItemPropertyName = "Rz52EingehaltenSelectedItem";
        private AOLORz52Eingehalten _rz52EingehaltenSelectedItem;

        public const String VisibilityBedingungenRz52PropertyName = "VisibilityBedingungenRz52";
        private Boolean _visibilityBedingungenRz52;

        public const String TextEinstellungRz52UnternehmenPropertyName = "TextEinstellungRz52Unternehmen";
        public const string EffektiveSpesenExpatriatePropertyName = "EffektiveSpesenExpatriate";
        private Boolean _effektiveSpesenExpatriate;
        public const string WeitereGehaltsnebenleistung1PropertyName = "WeitereGehaltsnebenleistung1";
        public const string WeitereGehaltsnebenleistung2PropertyName = "WeitereGehaltsnebenleistung2";
        public const string LohnausweisBemerkung1PropertyName = "LohnausweisBemerkung1";
        public const string LohnausweisBemerkung2PropertyName = "LohnausweisBemerkung2";
        public const string SpesenreglementPropertyName = "Spesenreglement";
        /// <summary>
        /// Expense rules, private use of a company car and employee participation each follow one
        /// pattern: a flag for the employee, a matching Unternehmen flag, and Visibility plus
        /// VisibilityDetail flags, all starting false.
        /// </summary>
        private Boolean _spesenreglement;
        public const string SpesenreglementUnternehmenPropertyName = "SpesenreglementUnternehmen";
        private Boolean _spesenreglementUnternehmen;
        public const string SpesenreglementKantonPropertyName = "SpesenreglementKanton";
        public const string SpesenreglementDatumPropertyName = "SpesenreglementDatum";
        public const string VisibilitySpesenreglementPropertyName = "VisibilitySpesenreglement";
        private Boolean _visibilitySpesenreglement;
        public const string VisibilitySpesenreglementHelpButtonPropertyName = "VisibilitySpesenreglementHelpButton";
        public const string VisibilitySpesenreglementHelpButton1PropertyName = "VisibilitySpesenreglementHelpButton1";
        public const string VisibilitySpesenreglementDetailPropertyName = "VisibilitySpesenreglementDetail";
        private Boolean _visibilitySpesenreglementDetail;
        public const string PrivatGeschaeftswagenPropertyName = "PrivatGeschaeftswagen";
        private Boolean _privatGeschaeftswagen;
        public const string PrivatGeschaeftswagenUnternehmenPropertyName = "PrivatGeschaeftswagenUnternehmen";
        private Boolean _privatGeschaeftswagenUnternehmen;
        public const string PrivatGeschaeftswagenKantonPropertyName = "PrivatGeschaeftswagenKanton";
        public const string PrivatGeschaeftswagenDatumPropertyName = "PrivatGeschaeftswagenDatum";
        public const string VisibilityPrivatGeschaeftswagenPropertyName = "VisibilityPrivatGeschaeftswagen";
        private Boolean _visibilityPrivatGeschaeftswagen;
        public const string VisibilityPrivatGeschaeftswagenDetailPropertyName = "VisibilityPrivatGeschaeftswagenDetail";
        private Boolean _visibilityPrivatGeschaeftswagenDetail;
        public const string MitarbeiterbeteiligungPropertyName = "Mitarbeiterbeteiligung";
        private Boolean _mitarbeiterbeteiligung;
        public const string MitarbeiterbeteiligungUnternehmenPropertyName = "MitarbeiterbeteiligungUnternehmen";
        private Boolean _mitarbeiterbeteiligungUnternehmen;
        public const string MitarbeiterbeteiligungKantonPropertyName = "MitarbeiterbeteiligungKanton";
        public const string MitarbeiterbeteiligungDatumPropertyName = "MitarbeiterbeteiligungDatum";
        public const string VisibilityMitarbeiterbeteiligungPropertyName = "VisibilityMitarbeiterbeteiligung";
        private Boolean _visibilityMitarbeiterbeteiligung;
        public const string VisibilityMitarbeiterbeteiligungDetailPropertyName = "VisibilityMitarbeiterbeteiligungDetail";
        private Boolean _visibilityMitarbeiterbeteiligungDetail;
        public const string PrivatanteilGeschaeftswagenPropertyName = "PrivatanteilGeschaeftswagen";
        /// <summary>
        /// Two independent flags for the company car private share that both start false.
        /// </summary>
        private Boolean _privatanteilGeschaeftswagen;
        public const string BezahltPrivatanteilGeschaeftswagenPropertyName = "BezahltPrivatanteilGeschaeftswagen";
        private Boolean _bezahltPrivatanteilGeschaeftswagen;
        public const string VisibilityOhneSteuerbaresEinkommenPropertyName = "VisibilityOhneSteuerbaresEinkommen";
        private Boolean _visibilityOhneSteuerbaresEinkommen;
        public const string OhneSteuerbaresEinkommenPropertyName = "OhneSteuerbaresEinkommen";
        private Boolean _ohneSteuerbaresEinkommen;
        public const string AnwartschaftlicheRechtePropertyName = "AnwartschaftlicheRechte";
        /// <summary>
        /// The option-related flags (prospective rights, sale restriction, options that cannot be
        /// valued, locked options) are independent and all start false.
        /// </summary>
        private Boolean _anwartschaftlicheRechte;
        public const string VeraeusserungssperrePropertyName = "Veraeusserungssperre";
        private Boolean _veraeusserungssperre;
        public const string NichtBewertbareOptionenPropertyName = "NichtBewertbareOptionen";
        private Boolean _nichtBewertbareOptionen;
        public const string GesperrteOptionenPropertyName = "GesperrteOptionen";
        private Boolean _gesperrteOptionen;
        public const string VisibilityBeteiligungDrittgesellschaftPropertyName = "VisibilityBeteiligungDrittgesellschaft";
        private Boolean _visibilityBeteiligungDrittgesellschaft;
        public const string BeteiligungDrittgesellschaftPropertyName = "BeteiligungDrittgesellschaft";
        private Boolean _beteiligungDrittgesellschaft;
        public const string NameDrittgesellschaftPropertyName = "NameDrittgesellschaft";
        public const string VisibilityKinderzulagenDirektAusgleichskassePropertyName = "VisibilityKinderzulagenDirektAusgleichskasse";
        private Boolean _visibilityKinderzulagenDirektAusgleichskasse;
        public const string KinderzulagenDirektAusgleichskassePropertyName = "KinderzulagenDirektAusgleichskasse";
        private Boolean _kinderzulagenDirektAusgleichskasse;
        public const string KinderzulageBetragPropertyName = "KinderzulageBetrag";
        /// <summary>
        /// Non-nullable Decimal, so an amount never entered and an amount of 0 look the same; the
        /// same holds for _umzugskostenBetrag.
        /// </summary>
        private Decimal _kinderzulageBetrag;
        public const string VisibilityUmzugskostenDurchArbeitgeberPropertyName = "VisibilityUmzugskostenDurchArbeitgeber";
        private Boolean _visibilityUmzugskostenDurchArbeitgeber;
        public const string UmzugskostenDurchArbeitgeberPropertyName = "UmzugskostenDurchArbeitgeber";
        private Boolean _umzugskostenDurchArbeitgeber;
        public const string UmzugskostenBetragPropertyName = "UmzugskostenBetrag";
        private Decimal _umzugskostenBetrag;
        #endregion
        //--------------------------------------------------------------
        #region Rechner
        public const string BemerkungenPropertyName = "Bemerkungen";

        public const string ListMitarbeiterAufgabenPropertyName = "ListMitarbeiterAufgaben";
        //--
        public const string AktuelleAufgabePropertyName = "AktuelleAufgabe";
        /// <summary>
        /// Null until a task row is current in the list named by ListMitarbeiterAufgaben.
        /// </summary>
        private AMAMOLOAufgabe _aktuelleAufgabe;
        #endregion
        //-------------------------------------------------
        #region Hilfe
        //--
        public const string HelpPlacementTargetPropertyName = "HelpPlacementTarget";
        /// <summary>
        /// Help state holds WPF objects directly; a UIElement is bound to the thread that created
        /// it and stays reachable as long as this field refers to it.
        /// </summary>
        private UIElement _helpPlacementTarget;
        //--
        public const string HelpIsOpenPropertyName = "HelpIsOpen";
        private Boolean _helpIsOpen;
        //--
        public const string HelpContentPropertyName = "HelpContent";
        /// <summary>
        /// Typed Object, so any content can be stored; _helpIsOpen starts false, so help starts
        /// closed.
        /// </summary>
        private Object _helpContent;
        //--
        public const string HelpStylePropertyName = "HelpStyle";
        /// <summary>
        /// A WPF Style reference; null until assigned.
        /// </summary>
        private Style _helpStyle;
        //--
        public const string HelpTextPropertyName = "HelpText";
        #endregion
        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        /// <summary>
        /// Starts false, so the form reports invalid until something sets it true.
        /// </summary>
        private Boolean _allPropertiesValid;
        public const string NullTextPropertyName = "NullText";

        public const String ListAbteilungPropertyName = "ListAbteilung";

        public const string SelectedAbteilungPropertyName = "SelectedAbteilung";
        /// <summary>
        /// Department and group objects kept next to the nullable _AbteilungID and _gruppeID fields
        /// above.
        /// </summary>
        private AMAMOLOAbteilung _selectedAbteilung;
        public const string ListGruppePropertyName = "ListGruppe";

        public const string SelectedGruppePropertyName = "SelectedGruppe";
        private AMAMOLOGruppe _selectedGruppe;
        //--
        public const string ListSprachePropertyName = "ListSprache";

        public const string SelectedSprachePropertyName = "SelectedSprache";
        private AMAMOLOSprache _selectedSprache;
        //--
        public const string ListLohnausweisSprachePropertyName = "ListLohnausweisSprache";

        public const string SelectedLohnausweisSprachePropertyName = "SelectedLohnausweisSprache";
        /// <summary>
        /// The one language field with a non-null start value, AOLOSprache.Deutsch.
        /// </summary>
        private AOLOSprache _selectedLohnausweisSprache = AOLOSprache.Deutsch;
        //--
        public const string ListStaatenPropertyName = "ListStaaten";

        public const string SelectedStaatPropertyName = "SelectedStaat";
        /// <summary>
        /// Nationality as an ASYMOStaaten reference; separate from _selectedAdressStaat, which uses
        /// the same type.
        /// </summary>
        private ASYMOStaaten _selectedStaat;
        //--
        public const string ListKantonPropertyName = "ListKanton";
        //--
        public const string ListKantonMitEXPropertyName = "ListKantonMitEX";
        public const string ListArbeitsstaettenDetailPropertyName = "ListArbeitsstaettenDetail";

        public const string SelectedArbeitsstaetteDetailPropertyName = "SelectedArbeitsstaetteDetail";
        /// <summary>
        /// Null until a workplace detail is chosen; stored next to the key and ID fields of the
        /// Arbeit group.
        /// </summary>
        private AMAMOLOMandantArbeitsstaetteDetail _selectedArbeitsstaetteDetail;
        //--------------------------------------------------------------
        #endregion
    }
}
