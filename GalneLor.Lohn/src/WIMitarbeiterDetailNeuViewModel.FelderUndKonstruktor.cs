/*
 * Holds the state and command wiring of a WPF view model for entering an employee record, with its
 * fields grouped by area, from personal and address data through payout, wage types, insurances
 * and wage statement to tasks. Field initializers run first. They fill the choice lists from
 * static GetList methods or from AALGlobal, and they read the user's font and Enter-as-Tab
 * settings. The constructor then binds each command to its handler, in some cases with a
 * CanExecute check, subscribes to ListSelectionLA changes and finally builds the validation
 * dictionary.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using DevExpress.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Oberfläche um alle neuen Mitarbeiter oder auszubildenden einem Unternehmen hinzu zu fügen.
/// </summary>
public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    #region Definition
    /// <summary>
    /// Starts as a default-constructed instance, so the field is not null when the view model is
    /// created.
    /// </summary>
    private AMAMOLOMandantLohn MAktuelleUnternehmensdaten = new ();
    /// <summary>
    /// The error element name and the error text both start as empty strings, not null.
    /// </summary>
    private string MErrorElement = string.Empty;
    private string MErrorText = string.Empty;
    /// <summary>
    /// Six mode flags, one each for Kind, QST, Vorschuss, Aufgabe, EinAustritt and Auszahlung, all
    /// start true.
    /// </summary>
    private bool MKindNeuModus = true;
    private bool MQSTNeuModus = true;
    private bool MVorschussNeuModus = true;
    private bool MAufgabeNeuModus = true;
    private bool MEinAustrittNeuModus = true;
    private bool MAuszahlungNeuModus = true;
    /// <summary>
    /// Creating a Window in a field initializer means the view model can only be constructed on an
    /// STA thread, such as the WPF UI thread. On any other thread the Window constructor throws
    /// InvalidOperationException.
    /// </summary>
    private System.Windows.Window _startOwnerWindow = new Window();

    /// <summary>
    /// _startMitarbeiter and _mitarbeiter below are two separately created instances, so a change
    /// made through one does not show in the other.
    /// </summary>
    private AMAMOLOMitarbeiter _startMitarbeiter = new ();
    private bool _mNeuModus = true;
    /// <summary>
    /// This field has no access modifier, so by C# default it is private like the others. It starts
    /// as an empty collection.
    /// </summary>
    ObservableCollection<Mehrsprachigkeit> _result = new ();
    private string _elementName = string.Empty;
    private AMAMOLOMitarbeiter _mitarbeiter = new ();
    private string _text = string.Empty;
    private bool _aktuellesKalenderjahrVorhanden = true;
    private string _buttonTextAendernAnzeigen = string.Empty;
    private string _buttonTextAendernAnzeigenShortcut = string.Empty;

    //Vorsicht nicht auf iComInvariant legen bei Converter ist siet .NetCore xamlparser eingebaut
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    /// <summary>
    /// Both start at 1.0. For a WPF Opacity value, 1.0 means fully opaque.
    /// </summary>
    private double _zoomValue = 1.0;
    private double _opacity = 1.0;

    /// <summary>
    /// Like the font family above, this is read once when the instance is created. A bool is copied
    /// by value, so a later change to the user setting does not reach this field.
    /// </summary>
    private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

    private string _titel1 = string.Empty;

    //Lohnausweis
    private string _buttonTextLohnausweis = string.Empty;

    /// <summary>
    /// The three blocked-state texts for the QST person's address, employment and civil status
    /// start empty.
    /// </summary>
    private string _qstPersonAdresseGesperrtText = string.Empty;
    private string _qstPersonBeschaeftigungGesperrtText = string.Empty;
    private string _qstPersonZivilstandGesperrtText = string.Empty;
    /// <summary>
    /// The tooltip text is read from AOResource once, at construction, not on each display.
    /// </summary>
    private string _toolTipTextHoechstePersonalNr = AOResource.TXT_Hoechste_Freie_MitarbeiterID;
    #endregion Definition

    #region Initialisation
    #region Allgemein
    //Listen für ComboBox, ButtonEdit Padloks, Arrow etc.)
    private List<AOLOAnrede> _listAnrede = AOLOAnrede.GetListAnrede();
    private string _briefanrede = string.Empty;
    /// <summary>
    /// Like _listAnrede above, the gender and residence-category lists are filled at construction
    /// from their static GetList methods.
    /// </summary>
    private List<AOLOGeschlecht> _listGeschlecht = AOLOGeschlecht.GetListGeschlecht();
    private List<AOLOAufenthaltskategorie> _listAufenthaltskategorie = AOLOAufenthaltskategorie.GetListAufenthaltskategorie();

    /// <summary>
    /// Name, first name and the other text fields start as string.Empty rather than null, so
    /// bindings and string checks see an empty value.
    /// </summary>
    private string _name = string.Empty;
    private string _vorname = string.Empty;
    /// <summary>
    /// _status and both BVG enable flags start true.
    /// </summary>
    private bool _status = true;
    private bool _isEnabledNichtBVGUnterstellt = true;
    private bool _isEnabledBVGGrid = true;
    private string _sozialversicherungsNr = string.Empty;
    /// <summary>
    /// Collapsed takes the warning button out of the layout entirely, whereas Hidden would keep its
    /// space.
    /// </summary>
    private Visibility _visibilityButtonWarnungSoazialversicherungsNr = Visibility.Collapsed;
    private bool _sozialversicherungsNrUnbekanntIsEnabled = true;
    private string _heimatort = string.Empty;
    private string _staatsAngehoerigkeitCD = string.Empty;
    private string _wohnkantonCD = string.Empty;
    #endregion Allgemein

    #region Adressdaten
    private bool _schweizerAdresse = true;
    private string _zusatz = string.Empty;
    private string _strasse = string.Empty;
    private string _postfach = string.Empty; //Postfach
    private string _lokalitaet = string.Empty; //Lokalität
    private string _textGemeinde = string.Empty;
    private string _plz = string.Empty; //Postzahl
    private string _ort = string.Empty; //Ortschaft
    private string _landCD = string.Empty;
    private string _textLand = string.Empty;

    /// <summary>
    /// Assigned from AALGlobal.GLListLand, a different global list from the AALGlobal.GLListStaaten
    /// used for _listStaaten further down.
    /// </summary>
    private ObservableCollection<ASYMOStaaten> _listAdressStaaten = AALGlobal.GLListLand;

    /// <summary>
    /// The municipality selector starts collapsed, with an empty list behind it.
    /// </summary>
    private Visibility _visibilityWohnGemeinde = Visibility.Collapsed;
    private ObservableCollection<ASYMOStrukGemeinde> _listWohnGemeinde = new ();
    #endregion Adressdaten

    #region Kommunikation
    private string _emailGeschaeft = string.Empty;
    private string _emailPrivat = string.Empty;
    private string _telefonGeschaeft = string.Empty;
    private string _telefonPrivat = string.Empty;
    private string _mobileGescaeft = string.Empty;
    private string _mobilePrivate = string.Empty;
    private string _freierText01 = string.Empty;
    private string _freierText02 = string.Empty;
    #endregion Kommunikation

    #region Ein/Austritt
    private ObservableCollection<AMAMOLOMitarbeiterEinAustritt> _listMitarbeiterEinAustritt = new ();
    private string _buttonEinAustrittTextAendernAnzeigen = string.Empty;
    private string _buttonEinAustrittTextAendernAnzeigenShortcut = string.Empty;
    #endregion Ein/Austritt

    #region Familie
    private ObservableCollection<AMAMOLOMitarbeiterKind> _listMitarbeiterKinder = new ();
    //Listen für DropDown Felder, Therorie im xaml Bereich
    private List<AOLOZivilstand> _listZvilstand = AOLOZivilstand.GetListZivilstand();
    #endregion Familie

    #region UVG
    private List<AOLOUVGVersicherungsumfang> _listUVGVersicherungsumfang = AOLOUVGVersicherungsumfang.GetListUVGVersicherungsumfang();
    private List<AOLOVerwandschaftsgradInhaber> _listVerwandtschaftsGrad = AOLOVerwandschaftsgradInhaber.GetListVerwandschaftsgradInhaber();
    #endregion UVG

    #region Auszahlung
    /// <summary>
    /// The payout type is nested in AOLOStrukturen. The list starts empty.
    /// </summary>
    private ObservableCollection<AOLOStrukturen.AALStrukMitarbeiterAuszahlung> _listMitarbeiterAuszahlung = new ();

    private Visibility _visiblityQSTPflichtigHelpKnopf = Visibility.Collapsed;

    private ObservableCollection<AALStrukQSTMitarbeiter> _listQSTMitarbeiter = new ();
    private ObservableCollection<ASYMOPlz> _listPlz = new ();
    /// <summary>
    /// GetListKonfession is called with true, while the other QST lists come from parameterless
    /// GetList calls.
    /// </summary>
    private List<AOLOKonfession> _listQSTKonfession = AOLOKonfession.GetListKonfession(true);
    private List<AOLOQSTTarifgruppe> _listQSTTarifgruppe = AOLOQSTTarifgruppe.GetListQSTTarifgruppe();
    private List<AOLOQSTSatzErmittlungsTyp> _listQSTSatzErmittlungsTyp = AOLOQSTSatzErmittlungsTyp.GetListQSTSatzErmittlungsTyp();
    private List<AOLOQSTKategorie> _listQSTKategorie = AOLOQSTKategorie.GetListQSTKategorie();
    /// <summary>
    /// new List copies the entries of AALGlobal.GLListGemeinden, so adding or removing items here
    /// leaves the global list unchanged.
    /// </summary>
    private List<ASYMOStrukGemeinde> _listGemeinde = new (AALGlobal.GLListGemeinden);
    private List<AOLORente> _listQSTRente = AOLORente.GetListRente();
    private List<AOLOKonkubinat> _listQSTKonkubinat = AOLOKonkubinat.GetListKonkubinat();
    private List<AOLOBeschaeftigung> _listQSTBeschaeftigung = AOLOBeschaeftigung.GetListBeschaeftigung();
    private List<AOLOWeitereBeschaeftigung> _listQSTWeitereBeschaeftigung = AOLOWeitereBeschaeftigung.GetListWeieterBeschaeftigung();
    private List<AOLOWeitereAGErsatzeinkuenfteTyp> _qstListWeitereAGErsatzeinkuenfteTyp = AOLOWeitereAGErsatzeinkuenfteTyp.GetListWeitereAGErsatzeinkuenfte();
    private List<AOLOPartnerEinkommen> _listQSTPartnerEinkommen = AOLOPartnerEinkommen.GetListPartnerEinkommen();
    private List<AOLOQSTEMAEintrittsGrund> _listEintrittsGrund = AOLOQSTEMAEintrittsGrund.GetListQSTEMAEintrittsGrundOhneKantonswechsel();
    private List<AOLOQSTEMAAustrittsGrund> _listAustrittsGrund = AOLOQSTEMAAustrittsGrund.GetListQSTEMAAustrittsGrundOhneKantonswechsel();
    /// <summary>
    /// The static list is copied into an ObservableCollection, so adding or removing entries raises
    /// CollectionChanged for bound controls.
    /// </summary>
    private ObservableCollection<AOLOQSTAuszahlungsTyp> _listQSTAuszahlungsTyp = new (AOLOQSTAuszahlungsTyp.GetListQSTAuszahlungstypTyp());
    /// <summary>
    /// The payout-type selector starts collapsed.
    /// </summary>
    private Visibility _visibilityQSTAuzahlungsTyp = Visibility.Collapsed;

    /// <summary>
    /// As a nullable bool this can also hold null besides true and false. It starts false.
    /// </summary>
    private bool? _eingabeIstGesperrt = false;

    #endregion Auszahlung

    #region Lohnarten
    private string _textLohnarten = string.Empty;

    private ObservableCollection<AMAMOLOLohnart> _listLohnart = new ();
    private ObservableCollection<AMAMOLOLohnart> _listSelectionLA = new ();
    private ObservableCollection<AMAMOLOMitarbeiterLA> _listMitarbeiterLA = new ();
    #endregion Lohnarten

    #region Stundenlöhner
    //Stundenlöhner
    private Visibility _visibilityOptionenStundenloehner = Visibility.Collapsed;

    private Visibility _visibilityTitelBerechnungsbasis = Visibility.Collapsed;

    /// <summary>
    /// Nullable bools for the holiday and public-holiday surcharges. Each starts false, not null.
    /// </summary>
    private bool? _stdLohnFerienZuschlagAktiv = false;
    /// <summary>
    /// The surcharge controls start Hidden rather than Collapsed, so they keep their layout space
    /// while invisible. By contrast, the options panel and the calculation-basis title above start
    /// Collapsed and take no space.
    /// </summary>
    private Visibility _visibilityStdLohnFerienZuschlag = Visibility.Hidden;

    private bool? _stdLohnFeiertagZuschlagAktiv = false;
    private Visibility _visibilityStdLohnFeiertagZuschlag = Visibility.Hidden;

    private Visibility _visibilityStdLohn13MonatslohnZuschlag = Visibility.Hidden;
    #endregion Stundenlöhner

    #region Konto/Arbeitszeit
    /// <summary>
    /// Creating a UserControl here adds the same STA-thread requirement as the Window field above.
    /// This also applies to the working-time content further down.
    /// </summary>
    private System.Windows.Controls.UserControl _contentMitarbeiterKonto = new ();

    //Vorschuss Widget
    private ObservableCollection<AALStrukMitarbeiterVorschuss> _listMitarbeiterVorschuss = new ();

    /// <summary>
    /// The six advance summary values are held as strings, all starting empty.
    /// </summary>
    private string _gewaehrteVorschuesse = string.Empty;
    private string _erfolgteRueckzahlungen = string.Empty;
    private string _saldokorrekturen = string.Empty;
    private string _saldoZuGunstenArbeitgeber = string.Empty;
    private string _geplanteRueckzahlungen = string.Empty;
    private string _ungeregelteRueckzahlungen = string.Empty;

    //Arbeitszeit Widget
    private System.Windows.Controls.UserControl _contentMitarbeiterArbeitszeit = new ();
    #endregion Konto/Arbeitszeit

    #region Versicherungen
    /// <summary>
    /// Holds the text for the insurance area and starts empty.
    /// </summary>
    private string _textVersicherungen = string.Empty;

    //Versicherungen Widget
    private ObservableCollection<AMAMOLOVersicherung> _listVersicherungAHVALV = new ();

    /// <summary>
    /// The FAK list holds AMAMOLOVersicherung entries like the AHV/ALV list. UVG, UVGZ, KTG and BVG
    /// instead use AMAMOLOVersicherungDetail.
    /// </summary>
    private ObservableCollection<AMAMOLOVersicherung> _listVersicherungFAK = new ();
    private ObservableCollection<AMAMOLOVersicherungDetail> _listVersicherungUVG = new ();
    private ObservableCollection<AMAMOLOVersicherungDetail> _listVersicherungUVGZ = new ();
    private ObservableCollection<AMAMOLOVersicherungDetail> _listVersicherungKTG = new ();
    private ObservableCollection<AMAMOLOVersicherungDetail> _listVersicherungBVG = new ();
    /// <summary>
    /// Both the AHV waiver help button and the waiver control start collapsed.
    /// </summary>
    private Visibility _visiblityAHVVerzichtFreibetragHelpKnopf = Visibility.Collapsed;
    private Visibility _visibilityAHVFreibetragVerzicht = Visibility.Collapsed;
    #endregion Versicherungen

    #region Lohnausweis
    /// <summary>
    /// The contract, position and education lists come from static GetList methods at construction.
    /// </summary>
    private List<AOLOArbeitsvertrag> _listArbeitsvertrag = AOLOArbeitsvertrag.GetListArbeitsvertrag();
    private List<AOLOBeruflicheStellung> _listBeruflicheStellung = AOLOBeruflicheStellung.GetListBeruflicheStellung();
    private List<AOLOAusbildung> _listAusbildung = AOLOAusbildung.GetListAusbildung();

    private string _ausgefuehrterBeruf = string.Empty;
    /// <summary>
    /// The list of performed professions starts empty, as do the free-text and selected profession
    /// values.
    /// </summary>
    private ObservableCollection<string> _listAusgefuehrteBerufe = new();
    private string _selectedAusgefuehrterBeruf = string.Empty;

    private List<AOLOLohnausweisRenten> listLohnausweisRenten = AOLOLohnausweisRenten.GetListLohnausweisRenten();
    private List<AOLODefinitionEinstellung> _listDefinitionEinstellung = AOLODefinitionEinstellung.GetListDefinitionEinstellung();
    private List<AOLORz52Eingehalten> _listRz52Eingehalten = AOLORz52Eingehalten.GetListRz52Eingehalten();
    private string _textEinstellungRz52Unternehmen = string.Empty;
 
    private string _weitereGehaltsnebenleistung1 = string.Empty;
    private string _weitereGehaltsnebenleistung2 = string.Empty;
    private string _lohnausweisBemerkung1 = string.Empty;
    private string _lohnausweisBemerkung2 = string.Empty;
    private string _spesenreglementKanton = string.Empty;
    private string _spesenreglementDatum = string.Empty;
    /// <summary>
    /// There are two separate visibility fields for the expense-regulation help button, and both
    /// start collapsed.
    /// </summary>
    private Visibility _visibilitySpesenreglementHelpButton = Visibility.Collapsed;
    private Visibility _visibilitySpesenreglementHelpButton1 = Visibility.Collapsed;

    private string _privatGeschaeftswagenKanton = string.Empty;
    private string _privatGeschaeftswagenDatum = string.Empty;
    private string _mitarbeiterbeteiligungKanton = string.Empty;
    private string _mitarbeiterbeteiligungDatum = string.Empty;
    private string _nameDrittgesellschaft = string.Empty;
    private string _bemerkungen = string.Empty;
    #endregion Lohnausweis

    #region Aufgaben
    //Aufgabe
    ObservableCollection<AMAMOLOAufgabe> _listMitarbeiterAufgaben = new ();
    #endregion Aufgaben

    #region Standard
    private string _helpText = string.Empty;
    /// <summary>
    /// The required-field text from AOResource is the initial value of _nullText.
    /// </summary>
    private string _nullText = AOResource.TXT_Pflichtfeld;
    private ObservableCollection<AMAMOLOAbteilung> _listAbteilung = new ();
    private ObservableCollection<AMAMOLOGruppe> _listGruppe = new ();

    private ObservableCollection<AMAMOLOSprache> _listSprache = new ();
    private List<AOLOSprache> _listLohnausweisSprache = AOLOSprache.GetListSprache();

    /// <summary>
    /// _listKanton and _listKantonMitEX come from two different global lists, GLListKantoneOhneEX
    /// and GLListKantoneMitEX.
    /// </summary>
    private ObservableCollection<ASYMOStaaten> _listStaaten = AALGlobal.GLListStaaten;
    private ObservableCollection<ASYMOKantone> _listKanton = AALGlobal.GLListKantoneOhneEX;
    private ObservableCollection<ASYMOKantone> _listKantonMitEX = AALGlobal.GLListKantoneMitEX;

    private ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail> _listArbeitsstaettenDetail = new ();
    #endregion Standard
    #endregion Initialisation

    /// <summary>
    /// Field initializers have already run when this body starts, so every list and setting above
    /// is in place before any command exists. CommunityToolkit RelayCommand raises
    /// CanExecuteChanged only when NotifyCanExecuteChanged is called, so a button bound to a
    /// command with a CanExecute check does not update its enabled state on its own.
    /// </summary>
    public WIMitarbeiterDetailNeuViewModel()
    {
        //Anlegen Commands
        //Loaded 
        LoadedCommand = new RelayCommand(OnLoaded);

        // Close Window - Esc
        CloseCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(OnClose);

        //Personalnummer
        HoechstePersonalNrCommand = new RelayCommand(SetHoechstePersonalNrExecute);

        // Save and cancel are separate commands. Only save has a CanExecute check, so cancel is
        // always enabled.
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);

        //Stammblatt Mitarbeiter
        MitarbeiterStammblatEinzelnCommand = new RelayCommand(StammblattEinzelnExecute, StammblattEinzelnCanExecute);
        MitarbeiterLohnausweisEinzelnCommand = new RelayCommand(LohnausweisEinzelnExecute, LohnausweisEinzelnCanExecute);

        // The handler attaches to the collection instance that ListSelectionLA returns at this
        // moment. If that instance were later replaced, the new collection's changes would not
        // reach ListSelectionLA_CollectionChanged.
        ListSelectionLA.CollectionChanged += ListSelectionLA_CollectionChanged;

        //Clickevent-Commands
        HelpClickQSTAuszahlungsTypCommand = new RelayCommand<RoutedEventArgs>(HelpQSTAuszahlungsTypExecute);
        // Each help command takes RoutedEventArgs. RelayCommand<T> accepts only a parameter of
        // type T or null and throws ArgumentException for any other type.
        HelpClickJahreslohnCommand = new RelayCommand<RoutedEventArgs>(HelpJahreslohnExecute);
        HelpClickSozialversicherungsNrCommand = new RelayCommand<RoutedEventArgs>(HelpClickSozialversicherungsNrExecute);
        HelpClickQSTPflichtigCommand = new RelayCommand<RoutedEventArgs>(HelpClickQSTPflichtigExecute);
        HelpClickSpesenreglementCommand = new RelayCommand<RoutedEventArgs>(HelpClickSpesenreglementExecute);
        HelpClickAHVVerzichtFreibetragCommand = new RelayCommand<RoutedEventArgs>(HelpClickAHVVerzichtFreibetragExecute);

        //Stundenlöhner Command
        BeschaeftigungsGradLostFocusCommand = new RelayCommand(LostFocusBeschaeftigungsGradExecute);
        // None of the three LostFocus commands has a CanExecute check, so each is always enabled.
        IndivArbeitsZeitProWocheLostFocusCommand = new RelayCommand(LostFocusIndivArbeitsZeitProWocheExecute);
        IndivLektionenProWocheLostFocusCommand = new RelayCommand(LostFocusIndivLektionenProWocheExecute);

        //Validierung QST-Pflichtig
        EditValueChangingQSTPflichtigCommand = new RelayCommand<EditValueChangingEventArgs>(OnChangingQSTPflichtig);

        //Bild 
        FotoValidierungCommand = new RelayCommand<EditValueChangingEventArgs>(FotoValidierungExecute);
        // Unlike the validation command above, which gets EditValueChangingEventArgs while the
        // edit is still pending, this one gets EditValueChangedEventArgs after the new value is
        // set.
        FotoChangedCommand = new RelayCommand<EditValueChangedEventArgs>(FotoChgangedExecute);

        // Each rotate command has its own CanExecute check, so its enabled state refreshes only
        // after NotifyCanExecuteChanged.
        FotoLinksDrehenCommand = new RelayCommand(FotoLinksDrehenCommandExecute, FotoLinksDrehenCommandCanExecute);
        FotoRechtsDrehenCommand = new RelayCommand(FotoRechtsDrehenCommandExecute, FotoRechtsDrehenCommandCanExecute);

        //Ein/Austritt
        EinAustrittNeuCommand = new RelayCommand(EinAustrittNeuExecute, EinAustrittNeuCanExecute);
        EinAustrittDeleteCommand = new RelayCommand(EinAustrittDeleteExecute, EinAustrittDeleteCanExecute);
        EinAustrittEditCommand = new RelayCommand(EinAustrittEditExecute, EinAustrittEditCanExecute);
        EinAustrittRefreshCommand = new RelayCommand(EinAustrittRefreshExecute, EinAustrittRefreshCanExecute);
        // The double-click reuses the edit method of EinAustrittEditCommand but has no CanExecute
        // check, so this command is always enabled.
        EinAustrittGridMouseDoubleClickCommand = new RelayCommand(EinAustrittEditExecute);

        //Familie
        //*** Kind
        KindNeuCommand = new RelayCommand(KindNeuExecute, KindNeuCanExecute);
        KindDeleteCommand = new RelayCommand(KindDeleteExecute, KindDeleteCanExecute);
        KindEditCommand = new RelayCommand(KindEditExecute, KindEditCanExecute);
        KindRefreshCommand = new RelayCommand(KindRefreshExecute, KindRefreshCanExecute);
        // As with entry/exit, the double-click runs KindEditExecute without a CanExecute check.
        KindGridMouseDoubleClickCommand = new RelayCommand(KindEditExecute);

        //Auszahlung
        QSTNeuCommand = new RelayCommand(QSTNeuExecute, QSTNeuCanExecute);
        QSTDeleteCommand = new RelayCommand(QSTDeleteExecute, QSTDeleteCanExecute);
        QSTEditCommand = new RelayCommand(QSTEditExecute, QSTEditCanExecute);
        QSTRefreshCommand = new RelayCommand(QSTRefreshExecute, QSTRefreshCanExecute);
        QSTEMAZuruecksetzenCommand = new RelayCommand(QSTEMAZuruecksetzenExecute, QSTEMAZuruecksetzenCanExecute);

        //Versicherungen
        CellValueChangedAHVALVCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChangedAHVALV);
        // The AHV/ALV, BVG, UVGZ and KTG grid commands receive DevExpress
        // CellValueChangedEventArgs and have no CanExecute check.
        CellValueChangedBVGCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChangedBVG);
        CellValueChangedUVGZCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChangedUVGZ);
        CellValueChangedKTGCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChangedKTG);

        //Auszahlung
        EditValueChangingAHVSonderfallCommand = new RelayCommand<EditValueChangingEventArgs>(OnChangingAHVSonderfall);
        //*** AELAAPrueftaetigkeit RZ210   ALV-Sonderfall hinzugefügt
        EditValueChangingALVSonderfallCommand = new RelayCommand<EditValueChangingEventArgs>(OnChangingALVSonderfall);

        //Auszahlung
        AuszahlungNeuCommand = new RelayCommand(AuszahlungNeuExecute, AuszahlungNeuCanExecute);
        AuszahlungDeleteCommand = new RelayCommand(AuszahlungDeleteExecute, AuszahlungDeleteCanExecute);
        AuszahlungEditCommand = new RelayCommand(AuszahlungEditExecute, AuszahlungEditCanExecute);
        AuszahlungRefreshCommand = new RelayCommand(AuszahlungRefreshExecute, AuszahlungRefreshCanExecute);
        // The payout double-click calls AuszahlungEditExecute directly, with no CanExecute check.
        AuszahlungGridMouseDoubleClickCommand = new RelayCommand(AuszahlungEditExecute);
        // Move up and move down each have their own CanExecute, so the two can be enabled
        // independently of each other.
        AuszahlungObenCommand = new RelayCommand(AuszahlungObenExecute, AuszahlungObenCanExecute);
        AuszahlungUntenCommand = new RelayCommand(AuszahlungUntenExecute, AuszahlungUntenCanExecute);
        // The radio-button command takes RoutedEventArgs and has no CanExecute check.
        ClickRadioButtonJahreslohnCommand = new RelayCommand<RoutedEventArgs>(ClickRadioButtonJahreslohnExecute);

        //Liste SelectionLA
        CellValueChangingCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChanging);
        // Both this command and the changing command above are typed with
        // CellValueChangedEventArgs, so each accepts only that type or null as a parameter.
        CellValueChangedCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChanged);

        //Lohnarten
        MitarbeiterLohnartZuteilenCommand = new RelayCommand(MitarbeiterLohnartZuteilenExecute, MitarbeiterLohnartZuteilenCanExecute);
        MitarbeiterLohnartEntfernenCommand = new RelayCommand(MitarbeiterLohnartEntfernenExecute, MitarbeiterLohnartEntfernenCanExecute);
        MitarbeiterLohnartRefreshCommand = new RelayCommand(MitarbeiterLohnartRefreshExecute, MitarbeiterLohnartRefreshCanExecute);
        MitarbeiterLohnartUebernehmenCommand = new RelayCommand(MitarbeiterLohnartUebernehmenExecute, MitarbeiterLohnartUebernehmenCanExecute);
        // Holiday compensation calculation is guarded by its own CanExecute check.
        FerienentschaedigungBerechnenCommand = new RelayCommand(FerienentschaedigungBerechnenExecute, FerienentschaedigungBerechnenCanExecute);

        // This command takes an AALStrukLAvonMitarbeiterKopieren as parameter and has no
        // CanExecute check, so it is always enabled. A non-null parameter of another type makes
        // RelayCommand<T> throw.
        MitarbeiterLohnartKopierenNurLACommand = new RelayCommand<AALStrukLAvonMitarbeiterKopieren>(MitarbeiterLohnartKopierenExecute);

        //Konto -> Vorschuss
        MitarbeiterVorschussNeuCommand = new RelayCommand(MitarbeiterVorschussNeuExecute, MitarbeiterVorschussNeuCanExecute);
        MitarbeiterRueckzahlungNeuCommand = new RelayCommand(MitarbeiterRueckzahlungNeuExecute, MitarbeiterRueckzahlungNeuCanExecute);
        MitarbeiterSaldokorrekturNeuCommand = new RelayCommand(MitarbeiterSaldokorrekturNeuExecute, MitarbeiterSaldokorrekturNeuCanExecute);
        MitarbeiterVorschussAendernCommand = new RelayCommand(MitarbeiterVorschussAendernExecute, MitarbeiterVorschussAendernCanExecute);
        MitarbeiterVorschussLoeschenCommand = new RelayCommand(MitarbeiterVorschussLoeschenExecute, MitarbeiterVorschussLoeschenCanExecute);
        MitarbeiterVorschussKopierenCommand = new RelayCommand(MitarbeiterVorschussKopierenExecute, MitarbeiterVorschussKopierenCanExecute);
        MitarbeiterVorschussQuittungCommand = new RelayCommand(MitarbeiterVorschussQuittungExecute, MitarbeiterVorschussQuittungCanExecute);
        MitarbeiterVorschussAktualisierenCommand = new RelayCommand(MitarbeiterVorschussAktualisierenExecute, MitarbeiterVorschussAktualisierenCanExecute);
        // The double-click reuses both the Execute and the CanExecute of
        // MitarbeiterVorschussAendernCommand, so it is disabled exactly when that command is.
        VorschussGridMouseDoubleClickCommand = new RelayCommand(MitarbeiterVorschussAendernExecute, MitarbeiterVorschussAendernCanExecute);

        //Aufgabe
        AufgabeNeuCommand = new RelayCommand(AufgabeNeuExecute, AufgabeNeuCanExecute);
        AufgabeDeleteCommand = new RelayCommand(AufgabeDeleteExecute, AufgabeDeleteCanExecute);
        AufgabeEditCommand = new RelayCommand(AufgabeEditExecute, AufgabeEditCanExecute);
        AufgabeKopierenCommand = new RelayCommand(AufgabeKopierenExecute, AufgabeKopierenCanExecute);
        AufgabeRefreshCommand = new RelayCommand(AufgabeRefreshExecute, AufgabeRefreshCanExecute);
        // Like the other grid double-clicks except Vorschuss, this one runs AufgabeEditExecute
        // without a CanExecute check.
        AufgabeGridMouseDoubleClickCommand = new RelayCommand(AufgabeEditExecute);
        // Marking a task done has its own CanExecute check.
        AufgabeErledigtCommand = new RelayCommand(AufgabeErledigtExecute, AufgabeErledigtCanExecute);

        // ValidProperties is assigned just before InitValidateDictonary runs, so that call starts
        // from a new, empty dictionary.
        ValidProperties = new Dictionary<string, bool>();
        InitValidateDictonary();
    }
}
