/*
 * Loads the company data of the current client into flat bindable properties, lets the user edit
 * them and writes them back. OnLoaded reads the user's right and calls Lesen, which fills the
 * lookup lists from the system DB, the client row from the application DB and the payroll settings
 * and places of work from the client DB, then clears MDataChanged. Every editable setter sets
 * MDataChanged on a real change, which enables SpeichernCommand once the indexer checks pass.
 * SpeichernExecute copies the properties back onto Mandant and MandantLohn and saves each in its
 * own context; places of work are saved through their own dialog and the delete command instead.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Company data of the payroll client (screen LOUnternehmen): name, address and UID of the client
/// (application DB, AAPMOMandant), and from the client DB its payroll settings (AMAMOLOMandantLohn:
/// deputy, contact person, salary certificate, statistics, settings), its places of work and, in
/// the Zahlstellen tab, its finance institutions (UCFinanzInstitutView). Saving writes both rows
/// and tells the other screens through OnChangedLOUnternehmenEinstellungenMessage and the module
/// through OnChangedLOUnternehmenEinstellungen (AALGlobal.GLMandantLohn holds the saved settings).
/// </summary>
public class UCUnternehmensdatenViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    /// <summary>The client DB holds one row of payroll settings.</summary>
    private const int MANDANTLOHN_ID = 1;

    /// <summary>
    /// Commands and message handlers are created here, before any data is read; the handlers stay
    /// registered until AOCleanup.
    /// </summary>
    public UCUnternehmensdatenViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
        ArbeitsstaetteAktualisierenCommand = new RelayCommand(ArbeitsstaettenLesen);
        // New and delete are disabled for view-only users; the edit command has no such check and
        // opens the dialog whenever a row is current.
        ArbeitsstaetteNeuCommand = new RelayCommand(() => ArbeitsstaetteDetail(null), () => !NurAnzeigen);
        ArbeitsstaetteAendernCommand = new RelayCommand(() => { if (AktuelleArbeitsstaette != null) ArbeitsstaetteDetail(AktuelleArbeitsstaette); });
        ArbeitsstaetteLoeschenCommand = new RelayCommand(ArbeitsstaetteLoeschenExecute, () => !NurAnzeigen);
        // Replies of the place-of-work dialog arrive here and update the grid list through
        // ArbeitsstaetteInListe.
        WeakReferenceMessenger.Default.Register<SetOrAddInListUCArbeitsstaetteDetailViewModelMessage>(this, (r, m) => ArbeitsstaetteInListe(m.Arbeitsstaette, m.ListAction));
        // The chart of accounts can be edited only while FibuVerknuepfung holds the third-party
        // option; the FibuVerknuepfung setter re-queries this.
        KontenplanBearbeitenCommand = new RelayCommand(AOLOTools.KontenplanDritteVerwalten, () => FibuVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungDritte);
        UnternehmensdatenCommand = new RelayCommand(UnternehmensdatenExecute);
        // The module content view asks before it closes this window: the answer is whether
        // unsaved changes exist, and then the user is asked.
        WeakReferenceMessenger.Default.Register<AONotificationMessageAction>(this, (r, m) =>
        {
            // Other notifications are ignored; the callback gets true when unsaved changes exist.
            if (m.Notification == "UCUnternehmensdatenViewModelCanClose")
                m.CallBack(MDataChanged);
        });
    }

    /// <summary>
    /// True when the client DB held no payroll row at the last read, so SpeichernLohn inserts
    /// instead of updating; SpeichernLohn clears it after the first save.
    /// </summary>
    private bool MNeuModusLohn;

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }
    public RelayCommand ArbeitsstaetteAktualisierenCommand { get; }
    public RelayCommand ArbeitsstaetteNeuCommand { get; }
    public RelayCommand ArbeitsstaetteAendernCommand { get; }
    public RelayCommand ArbeitsstaetteLoeschenCommand { get; }
    public RelayCommand KontenplanBearbeitenCommand { get; }
    public RelayCommand UnternehmensdatenCommand { get; }

    // Choices of the settings and the address and canton lookups (system DB).
    public List<AOLOUnternemenDarstellungNachnameVorname> ListDarstellungNameVorname { get; } = AOLOUnternemenDarstellungNachnameVorname.GetListUnterhmenDarstellungVornameNachname();
    public List<AOLOUnternemenStandardSoertierung> ListStandardSortierung { get; } = AOLOUnternemenStandardSoertierung.GetListUnterhmenStandardSortierung();
    public List<AOLOUnternemenRundung> ListRundung { get; } = AOLOUnternemenRundung.GetListUnterhmenRundung();
    public List<AOLOUnternemenFibuVerknuepfung> ListFibuVerknuepfung { get; } = AOLOUnternemenFibuVerknuepfung.GetListUnternehmenFibuVerknuepfung();
    public List<AOLOBuchungsbelegBeitragssteuerung> ListBeitragssteuerung { get; } = AOLOBuchungsbelegBeitragssteuerung.GetListBuchungsbelegBeitragssteuerung();
    public List<AOLOUnternehmenZahlungsauftragSort> ListZahlungsauftragSort { get; } = AOLOUnternehmenZahlungsauftragSort.GetListZahlungsauftragSort();
    public List<AOLOUnternehmenTextZuLohnabrechungsZeile> ListTextZuLohnabrechungsZeile { get; } = AOLOUnternehmenTextZuLohnabrechungsZeile.GetListTextLohnabrechungsZeile();
    public List<AOLOSteuerverwaltungGenehmigung> ListSteuerverwaltungGenehmigung { get; } = AOLOSteuerverwaltungGenehmigung.GetListSteuerverwaltungGenehmigung();

    /// <summary>
    /// Lookup lists from the system DB, replaced by Lesen on every read.
    /// </summary>
    private ObservableCollection<ASYMOStaaten> _listAdressStaaten = new();
    public ObservableCollection<ASYMOStaaten> ListAdressStaaten { get => _listAdressStaaten; set => SetProperty(ref _listAdressStaaten, value); }

    private ObservableCollection<ASYMOPlz> _listPlz = new();
    public ObservableCollection<ASYMOPlz> ListPlz { get => _listPlz; set => SetProperty(ref _listPlz, value); }

    private ObservableCollection<ASYMOKantone> _listKantone = new();
    public ObservableCollection<ASYMOKantone> ListKantone { get => _listKantone; set => SetProperty(ref _listKantone, value); }

    /// <summary>
    /// Accounts offered for FibuKonto; Lesen loads them for the saved Fibu link and 1 January of
    /// the payroll calendar year.
    /// </summary>
    private ObservableCollection<AALStrukFibuKonto> _listFibuKonten = new();
    public ObservableCollection<AALStrukFibuKonto> ListFibuKonten { get => _listFibuKonten; set => SetProperty(ref _listFibuKonten, value); }

    /// <summary>
    /// Null when no application DB connection string is set or no client row is found; then the
    /// client fields are neither filled nor saved and the company-name check is skipped.
    /// </summary>
    public AAPMOMandant Mandant { get; private set; }
    /// <summary>
    /// Not null after Lesen: a missing row is replaced there by a new object with MANDANTLOHN_ID.
    /// </summary>
    public AMAMOLOMandantLohn MandantLohn { get; private set; }

    private ObservableCollection<AMAMOLOMandantArbeitsstaette> _listArbeitsstaetten = new();
    public ObservableCollection<AMAMOLOMandantArbeitsstaette> ListArbeitsstaetten { get => _listArbeitsstaetten; set => SetProperty(ref _listArbeitsstaetten, value); }

    /// <summary>
    /// Selected grid row; edit, delete and ArbeitsstaetteInListe all work on it.
    /// </summary>
    private AMAMOLOMandantArbeitsstaette _aktuelleArbeitsstaette;
    public AMAMOLOMandantArbeitsstaette AktuelleArbeitsstaette { get => _aktuelleArbeitsstaette; set => SetProperty(ref _aktuelleArbeitsstaette, value); }

    /// <summary>
    /// Created once in OnLoaded and released in AOCleanup.
    /// </summary>
    private UserControl _contentFinanzInstitut;
    public UserControl ContentFinanzInstitut { get => _contentFinanzInstitut; set => SetProperty(ref _contentFinanzInstitut, value); }

    private string _text = AOResource.TXT_Unternehmen;
    public string Text { get => _text; set => SetProperty(ref _text, value); }

    /// <summary>
    /// Set by every editable property on a real change and cleared at the end of Lesen and after a
    /// full save; it also answers the close query registered in the constructor.
    /// </summary>
    private bool _mDataChanged;
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private bool _nurAnzeigen;
    public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

    /// <summary>
    /// Starts true so the fields are editable until OnLoaded has read the right.
    /// </summary>
    private bool _nurAnzeigenInvers = true;
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    private string _firmenname;
    /// <summary>
    /// Each setter below keeps the same rule: an assignment of an equal value leaves MDataChanged
    /// untouched, any other value sets it.
    /// </summary>
    public string Firmenname { get => _firmenname; set { if (SetProperty(ref _firmenname, value)) MDataChanged = true; } }

    private string _firmennameZusatz1;
    public string FirmennameZusatz1 { get => _firmennameZusatz1; set { if (SetProperty(ref _firmennameZusatz1, value)) MDataChanged = true; } }

    private string _name;
    public string Name { get => _name; set { if (SetProperty(ref _name, value)) MDataChanged = true; } }

    private string _vorname;
    public string Vorname { get => _vorname; set { if (SetProperty(ref _vorname, value)) MDataChanged = true; } }

    private string _zusatz;
    public string Zusatz { get => _zusatz; set { if (SetProperty(ref _zusatz, value)) MDataChanged = true; } }

    private string _strasse;
    public string Strasse { get => _strasse; set { if (SetProperty(ref _strasse, value)) MDataChanged = true; } }

    private string _postfach;
    public string Postfach { get => _postfach; set { if (SetProperty(ref _postfach, value)) MDataChanged = true; } }

    private string _plz;
    /// <summary>
    /// Typed text; on save a postcode found through OrdnungsNrPlz replaces it together with Ort.
    /// </summary>
    public string Plz { get => _plz; set { if (SetProperty(ref _plz, value)) MDataChanged = true; } }

    private string _ort;
    public string Ort { get => _ort; set { if (SetProperty(ref _ort, value)) MDataChanged = true; } }

    private int? _ordnungsNrPlz;
    /// <summary>
    /// Key of the chosen ASYMOPlz entry (its ASYPZONrp); SpeichernExecute uses it to take Plz and
    /// Ort from ListPlz.
    /// </summary>
    public int? OrdnungsNrPlz { get => _ordnungsNrPlz; set { if (SetProperty(ref _ordnungsNrPlz, value)) MDataChanged = true; } }

    private string _landCD;
    public string LandCD { get => _landCD; set { if (SetProperty(ref _landCD, value)) MDataChanged = true; } }

    private int? _uIDBFS;
    public int? UIDBFS { get => _uIDBFS; set { if (SetProperty(ref _uIDBFS, value)) MDataChanged = true; } }

    private bool? _uIDBFSUnbekannt;
    public bool? UIDBFSUnbekannt { get => _uIDBFSUnbekannt; set { if (SetProperty(ref _uIDBFSUnbekannt, value)) MDataChanged = true; } }

    private bool _qSTAktiv;
    public bool QSTAktiv { get => _qSTAktiv; set { if (SetProperty(ref _qSTAktiv, value)) MDataChanged = true; } }

    private bool? _qSTDetailAusgabeAktiv;
    public bool? QSTDetailAusgabeAktiv { get => _qSTDetailAusgabeAktiv; set { if (SetProperty(ref _qSTDetailAusgabeAktiv, value)) MDataChanged = true; } }

    private int? _standardSortierung;
    public int? StandardSortierung { get => _standardSortierung; set { if (SetProperty(ref _standardSortierung, value)) MDataChanged = true; } }

    private int? _darstellungNameVorname;
    public int? DarstellungNameVorname { get => _darstellungNameVorname; set { if (SetProperty(ref _darstellungNameVorname, value)) MDataChanged = true; } }

    private int _rundung;
    public int Rundung { get => _rundung; set { if (SetProperty(ref _rundung, value)) MDataChanged = true; } }

    private int? _buchungsbelegBeitragssteuerung;
    public int? BuchungsbelegBeitragssteuerung { get => _buchungsbelegBeitragssteuerung; set { if (SetProperty(ref _buchungsbelegBeitragssteuerung, value)) MDataChanged = true; } }

    private int _fibuVerknuepfung;
    /// <summary>
    /// Besides the change flag, a new link value re-queries KontenplanBearbeitenCommand so the
    /// button follows the choice.
    /// </summary>
    public int FibuVerknuepfung { get => _fibuVerknuepfung; set { if (SetProperty(ref _fibuVerknuepfung, value)) { MDataChanged = true; KontenplanBearbeitenCommand.NotifyCanExecuteChanged(); } } }

    private string _fibuKonto;
    public string FibuKonto { get => _fibuKonto; set { if (SetProperty(ref _fibuKonto, value)) MDataChanged = true; } }

    private bool _ausgabeLandBezeichnung;
    public bool AusgabeLandBezeichnung { get => _ausgabeLandBezeichnung; set { if (SetProperty(ref _ausgabeLandBezeichnung, value)) MDataChanged = true; } }

    private string _zahlungsauftragPfad;
    public string ZahlungsauftragPfad { get => _zahlungsauftragPfad; set { if (SetProperty(ref _zahlungsauftragPfad, value)) MDataChanged = true; } }

    private int? _zahlungsauftragSort;
    public int? ZahlungsauftragSort { get => _zahlungsauftragSort; set { if (SetProperty(ref _zahlungsauftragSort, value)) MDataChanged = true; } }

    private int? _textZuLohnabrechungsZeile;
    public int? TextZuLohnabrechungsZeile { get => _textZuLohnabrechungsZeile; set { if (SetProperty(ref _textZuLohnabrechungsZeile, value)) MDataChanged = true; } }

    private bool _stellvertreterAktiv;
    public bool StellvertreterAktiv { get => _stellvertreterAktiv; set { if (SetProperty(ref _stellvertreterAktiv, value)) MDataChanged = true; } }

    private string _stvFirmenname;
    public string StvFirmenname { get => _stvFirmenname; set { if (SetProperty(ref _stvFirmenname, value)) MDataChanged = true; } }

    private string _stvFirmennameZusatz1;
    public string StvFirmennameZusatz1 { get => _stvFirmennameZusatz1; set { if (SetProperty(ref _stvFirmennameZusatz1, value)) MDataChanged = true; } }

    private string _stvName;
    public string StvName { get => _stvName; set { if (SetProperty(ref _stvName, value)) MDataChanged = true; } }

    private string _stvVorname;
    public string StvVorname { get => _stvVorname; set { if (SetProperty(ref _stvVorname, value)) MDataChanged = true; } }

    private string _stvZusatz;
    public string StvZusatz { get => _stvZusatz; set { if (SetProperty(ref _stvZusatz, value)) MDataChanged = true; } }

    private string _stvStrasse;
    public string StvStrasse { get => _stvStrasse; set { if (SetProperty(ref _stvStrasse, value)) MDataChanged = true; } }

    private string _stvPostfach;
    public string StvPostfach { get => _stvPostfach; set { if (SetProperty(ref _stvPostfach, value)) MDataChanged = true; } }

    private string _stvLokalitaet;
    public string StvLokalitaet { get => _stvLokalitaet; set { if (SetProperty(ref _stvLokalitaet, value)) MDataChanged = true; } }

    private string _stvPlz;
    public string StvPlz { get => _stvPlz; set { if (SetProperty(ref _stvPlz, value)) MDataChanged = true; } }

    private string _stvOrt;
    public string StvOrt { get => _stvOrt; set { if (SetProperty(ref _stvOrt, value)) MDataChanged = true; } }

    private int? _stvOrdnungsNrPlz;
    /// <summary>
    /// Plays the same role for the deputy's address in SpeichernLohn as OrdnungsNrPlz does for the
    /// client.
    /// </summary>
    public int? StvOrdnungsNrPlz { get => _stvOrdnungsNrPlz; set { if (SetProperty(ref _stvOrdnungsNrPlz, value)) MDataChanged = true; } }

    private string _stvLandCD;
    public string StvLandCD { get => _stvLandCD; set { if (SetProperty(ref _stvLandCD, value)) MDataChanged = true; } }

    private string _stvUIDEHRAPraefix;
    public string StvUIDEHRAPraefix { get => _stvUIDEHRAPraefix; set { if (SetProperty(ref _stvUIDEHRAPraefix, value)) MDataChanged = true; } }

    private long _stvUIDEHRA;
    public long StvUIDEHRA { get => _stvUIDEHRA; set { if (SetProperty(ref _stvUIDEHRA, value)) MDataChanged = true; } }

    private string _stvUIDBFSPraefix;
    public string StvUIDBFSPraefix { get => _stvUIDBFSPraefix; set { if (SetProperty(ref _stvUIDBFSPraefix, value)) MDataChanged = true; } }

    private int _stvUIDBFS;
    public int StvUIDBFS { get => _stvUIDBFS; set { if (SetProperty(ref _stvUIDBFS, value)) MDataChanged = true; } }

    private int _lohnvereinbarung;
    public int Lohnvereinbarung { get => _lohnvereinbarung; set { if (SetProperty(ref _lohnvereinbarung, value)) MDataChanged = true; } }

    private string _kontaktPersName;
    public string KontaktPersName { get => _kontaktPersName; set { if (SetProperty(ref _kontaktPersName, value)) MDataChanged = true; } }

    private string _kontaktPersVorname;
    public string KontaktPersVorname { get => _kontaktPersVorname; set { if (SetProperty(ref _kontaktPersVorname, value)) MDataChanged = true; } }

    private string _kontaktPersEMail;
    public string KontaktPersEMail { get => _kontaktPersEMail; set { if (SetProperty(ref _kontaktPersEMail, value)) MDataChanged = true; } }

    private string _kontaktPersTelefon;
    public string KontaktPersTelefon { get => _kontaktPersTelefon; set { if (SetProperty(ref _kontaktPersTelefon, value)) MDataChanged = true; } }

    private string _kontaktPersMobile;
    public string KontaktPersMobile { get => _kontaktPersMobile; set { if (SetProperty(ref _kontaktPersMobile, value)) MDataChanged = true; } }

    private int _bedingungenRz52Eingehalten;
    public int BedingungenRz52Eingehalten { get => _bedingungenRz52Eingehalten; set { if (SetProperty(ref _bedingungenRz52Eingehalten, value)) MDataChanged = true; } }

    private int _spesenreglement;
    public int Spesenreglement { get => _spesenreglement; set { if (SetProperty(ref _spesenreglement, value)) MDataChanged = true; } }

    private string _spesenreglementKantonCD;
    public string SpesenreglementKantonCD { get => _spesenreglementKantonCD; set { if (SetProperty(ref _spesenreglementKantonCD, value)) MDataChanged = true; } }

    private DateTime? _spesenreglementDatum;
    public DateTime? SpesenreglementDatum { get => _spesenreglementDatum; set { if (SetProperty(ref _spesenreglementDatum, value)) MDataChanged = true; } }

    private int _privatGeschaeftswagen;
    public int PrivatGeschaeftswagen { get => _privatGeschaeftswagen; set { if (SetProperty(ref _privatGeschaeftswagen, value)) MDataChanged = true; } }

    private string _privatGeschaeftswagenKantonCD;
    public string PrivatGeschaeftswagenKantonCD { get => _privatGeschaeftswagenKantonCD; set { if (SetProperty(ref _privatGeschaeftswagenKantonCD, value)) MDataChanged = true; } }

    private DateTime? _privatGeschaeftswagenDatum;
    public DateTime? PrivatGeschaeftswagenDatum { get => _privatGeschaeftswagenDatum; set { if (SetProperty(ref _privatGeschaeftswagenDatum, value)) MDataChanged = true; } }

    private int _mitarbeiterbeteiligung;
    public int Mitarbeiterbeteiligung { get => _mitarbeiterbeteiligung; set { if (SetProperty(ref _mitarbeiterbeteiligung, value)) MDataChanged = true; } }

    private string _mitarbeiterbeteiligungKantonCD;
    public string MitarbeiterbeteiligungKantonCD { get => _mitarbeiterbeteiligungKantonCD; set { if (SetProperty(ref _mitarbeiterbeteiligungKantonCD, value)) MDataChanged = true; } }

    private DateTime? _mitarbeiterbeteiligungDatum;
    public DateTime? MitarbeiterbeteiligungDatum { get => _mitarbeiterbeteiligungDatum; set { if (SetProperty(ref _mitarbeiterbeteiligungDatum, value)) MDataChanged = true; } }

    private string _weitereGehaltsnebenleistung1;
    public string WeitereGehaltsnebenleistung1 { get => _weitereGehaltsnebenleistung1; set { if (SetProperty(ref _weitereGehaltsnebenleistung1, value)) MDataChanged = true; } }

    private string _weitereGehaltsnebenleistung2;
    public string WeitereGehaltsnebenleistung2 { get => _weitereGehaltsnebenleistung2; set { if (SetProperty(ref _weitereGehaltsnebenleistung2, value)) MDataChanged = true; } }

    private bool? _kTGAbzugAufLohnausweis;
    public bool? KTGAbzugAufLohnausweis { get => _kTGAbzugAufLohnausweis; set { if (SetProperty(ref _kTGAbzugAufLohnausweis, value)) MDataChanged = true; } }

    private string _kTGTextAbzugAufLohnausweis;
    public string KTGTextAbzugAufLohnausweis { get => _kTGTextAbzugAufLohnausweis; set { if (SetProperty(ref _kTGTextAbzugAufLohnausweis, value)) MDataChanged = true; } }

    private void OnLoaded()
    {
        try
        {
            // Anzeigen means view only; NurAnzeigenInvers is kept as its opposite for bindings
            // that need the inverse.
            NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen;
            NurAnzeigenInvers = !NurAnzeigen;
            // Runs on every load, so reopening the view reads all data again and overwrites
            // unsaved edits.
            Lesen();
            // The ??= keeps the finance-institution view from an earlier load instead of creating
            // a second one.
            ContentFinanzInstitut ??= new UCFinanzInstitutView();
            WeakReferenceMessenger.Default.Send(new SetFocusEelementUCUnternehmensdatenViewMessage("textEditFirmenname"));
        }
        catch (Exception ex)
        {
            // A failure while loading is only logged; properties set before the error keep their
            // new values.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
    }

    /// <summary>
    /// Reads the client row of the application DB (when one is configured), the payroll settings
    /// (a new row when the client DB holds none yet) and the places of work. Reading is no change.
    /// </summary>
    public void Lesen()
    {
        // Without an application DB connection string the client row is not read and Mandant keeps
        // its earlier value, which is null on the first load.
        if (!string.IsNullOrEmpty(AALGlobal.GLDatenbankApplikationConnectionString))
        {
            using AOApplikationContextCore lAppContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
            Mandant = AAPDBMandant.SelectOne(lAppContext, new AAPMOMandant { AAPMAMandantID = AALGlobal.GLAktuelleMandantenID });
        }
        using (AOSystemContextCore lSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
        {
            // Countries and cantons are read in the user's configured language.
            ListAdressStaaten = ASYDBStaaten.SelectAllFromListOrDB(lSystem, AALGlobal.GLBenutzerKonfigurationen.Sprache, false);
            ListPlz = ASYDBPlz.SelectAllFromListOrDB(lSystem);
            ListKantone = ASYDBKantone.SelectAllFromListOrDB(lSystem, AALGlobal.GLBenutzerKonfigurationen.Sprache, false);
        }
        // The client fields are filled only from a found row; otherwise they keep whatever they
        // held.
        if (Mandant != null)
        {
            Firmenname = Mandant.AAPMAFirmenname;
            FirmennameZusatz1 = Mandant.AAPMAFirmennameZusatz1;
            Name = Mandant.AAPMAName;
            Vorname = Mandant.AAPMAVorname;
            Zusatz = Mandant.AAPMAZusatz;
            Strasse = Mandant.AAPMAStrasse;
            Postfach = Mandant.AAPMAPostfach;
            Plz = Mandant.AAPMAPlz;
            Ort = Mandant.AAPMAOrt;
            OrdnungsNrPlz = Mandant.AAPMAOrdnungsNrPlz;
            LandCD = Mandant.AAPMALandCD;
            UIDBFS = Mandant.AAPMAUIDBFS;
            UIDBFSUnbekannt = Mandant.AAPMAUIDBFSUnbekannt;
        }
        using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
        {
            // The probe object carries only the id; the result is null when the client DB has no
            // settings row yet.
            MandantLohn = AMADBLOMandantLohn.SelectOne(lContext, new AMAMOLOMandantLohn { AMAMLMandantLohnID = MANDANTLOHN_ID });
            // With no settings row the link value 0 is used to choose the accounts.
            ListFibuKonten = new ObservableCollection<AALStrukFibuKonto>(AOUTools.GetListFibuKonten(lContext, MandantLohn?.AMAMLFibuVerknuepfung ?? 0, new DateTime(AALGlobal.GLLOKalenderJahr, 1, 1)));
        }
        // Must be taken before the ??= below, which makes MandantLohn non-null and would hide the
        // missing row.
        MNeuModusLohn = MandantLohn == null;
        MandantLohn ??= new AMAMOLOMandantLohn { AMAMLMandantLohnID = MANDANTLOHN_ID };
        QSTAktiv = MandantLohn.AMAMLQSTAktiv;
        QSTDetailAusgabeAktiv = MandantLohn.AMAMLQSTDetailAusgabeAktiv;
        StandardSortierung = MandantLohn.AMAMLStandardSortierung;
        DarstellungNameVorname = MandantLohn.AMAMLDarstellungNameVorname;
        Rundung = MandantLohn.AMAMLRundung;
        BuchungsbelegBeitragssteuerung = MandantLohn.AMAMLBuchungsbelegBeitragssteuerung;
        // Going through the setter also re-queries the chart-of-accounts command for the loaded
        // link.
        FibuVerknuepfung = MandantLohn.AMAMLFibuVerknuepfung;
        FibuKonto = MandantLohn.AMAMLFibuKonto;
        AusgabeLandBezeichnung = MandantLohn.AMAMLAusgabeLandBezeichnung;
        ZahlungsauftragPfad = MandantLohn.AMAMLZahlungsauftragPfad;
        ZahlungsauftragSort = MandantLohn.AMAMLZahlungsauftragSort;
        TextZuLohnabrechungsZeile = MandantLohn.AMAMLTextZuLohnabrechungsZeile;
        StellvertreterAktiv = MandantLohn.AMAMLStellvertreterAktiv;
        StvFirmenname = MandantLohn.AMAMLStvFirmenname;
        StvFirmennameZusatz1 = MandantLohn.AMAMLStvFirmennameZusatz1;
        StvName = MandantLohn.AMAMLStvName;
        StvVorname = MandantLohn.AMAMLStvVorname;
        StvZusatz = MandantLohn.AMAMLStvZusatz;
        StvStrasse = MandantLohn.AMAMLStvStrasse;
        StvPostfach = MandantLohn.AMAMLStvPostfach;
        StvLokalitaet = MandantLohn.AMAMLStvLokalitaet;
        StvPlz = MandantLohn.AMAMLStvPlz;
        StvOrt = MandantLohn.AMAMLStvOrt;
        StvOrdnungsNrPlz = MandantLohn.AMAMLStvOrdnungsNrPlz;
        StvLandCD = MandantLohn.AMAMLStvLandCD;
        StvUIDEHRAPraefix = MandantLohn.AMAMLStvUIDEHRAPraefix;
        StvUIDEHRA = MandantLohn.AMAMLStvUIDEHRA;
        StvUIDBFSPraefix = MandantLohn.AMAMLStvUIDBFSPraefix;
        StvUIDBFS = MandantLohn.AMAMLStvUIDBFS;
        Lohnvereinbarung = MandantLohn.AMAMLLohnvereinbarung;
        KontaktPersName = MandantLohn.AMAMLKontaktPersName;
        KontaktPersVorname = MandantLohn.AMAMLKontaktPersVorname;
        KontaktPersEMail = MandantLohn.AMAMLKontaktPersEMail;
        KontaktPersTelefon = MandantLohn.AMAMLKontaktPersTelefon;
        KontaktPersMobile = MandantLohn.AMAMLKontaktPersMobile;
        BedingungenRz52Eingehalten = MandantLohn.AMAMLBedingungenRz52Eingehalten;
        Spesenreglement = MandantLohn.AMAMLSpesenreglement;
        SpesenreglementKantonCD = MandantLohn.AMAMLSpesenreglementKantonCD;
        SpesenreglementDatum = MandantLohn.AMAMLSpesenreglementDatum;
        PrivatGeschaeftswagen = MandantLohn.AMAMLPrivatGeschaeftswagen;
        PrivatGeschaeftswagenKantonCD = MandantLohn.AMAMLPrivatGeschaeftswagenKantonCD;
        PrivatGeschaeftswagenDatum = MandantLohn.AMAMLPrivatGeschaeftswagenDatum;
        Mitarbeiterbeteiligung = MandantLohn.AMAMLMitarbeiterbeteiligung;
        MitarbeiterbeteiligungKantonCD = MandantLohn.AMAMLMitarbeiterbeteiligungKantonCD;
        MitarbeiterbeteiligungDatum = MandantLohn.AMAMLMitarbeiterbeteiligungDatum;
        WeitereGehaltsnebenleistung1 = MandantLohn.AMAMLWeitereGehaltsnebenleistung1;
        WeitereGehaltsnebenleistung2 = MandantLohn.AMAMLWeitereGehaltsnebenleistung2;
        KTGAbzugAufLohnausweis = MandantLohn.AMAMLKTGAbzugAufLohnausweis;
        KTGTextAbzugAufLohnausweis = MandantLohn.AMAMLKTGTextAbzugAufLohnausweis;
        // The places of work are read on every Lesen as well, which focuses the first one when any
        // exist.
        ArbeitsstaettenLesen();
        // Cleared last: every assignment above went through setters that set the flag.
        MDataChanged = false;
    }

    /// <summary>
    /// Replaces the whole list with a fresh read; AktuelleArbeitsstaette is not changed here.
    /// </summary>
    private void ArbeitsstaettenLesen()
    {
        using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
        ListArbeitsstaetten = AMADBLOMandantArbeitsstaette.SelectAll(lContext);
        // Focus is requested only when rows exist, since index 0 has no row in an empty grid.
        if (ListArbeitsstaetten.Count > 0)
            WeakReferenceMessenger.Default.Send(new SetFocusedOnGridArbeitsstaetteRowUCUnternehmesdatenViewMessage(0));
    }

    /// <summary>
    /// Opens the editor of a place of work (null: a new one) as a modal dialog.
    /// </summary>
    private void ArbeitsstaetteDetail(AMAMOLOMandantArbeitsstaette pArbeitsstaette)
    {
        WIArbeitsstaetteDetailView lView = new WIArbeitsstaetteDetailView { Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner };
        // The dialog gets a deep clone, so a cancelled edit leaves the grid's object as it was; a
        // null argument stays null and means a new place of work.
        lView.ucArbeitsstaetteDetail.DataContext = new UCArbeitsstaetteDetailViewModel { StartOwnerWindow = lView, StartArbeitsstaette = pArbeitsstaette?.DeepClone<AMAMOLOMandantArbeitsstaette>() };
        lView.ShowDialog();
        // Called once the modal dialog has closed, to release its messenger registrations and view
        // model.
        lView.AOCleanup();
    }

    /// <summary>
    /// A saved place of work: Add appends it, Update replaces the current row.
    /// </summary>
    public void ArbeitsstaetteInListe(AMAMOLOMandantArbeitsstaette pArbeitsstaette, MessageEnumListAction pListAction)
    {
        // -1 when no row is current or the current object is no longer in the list; an Update then
        // changes nothing in the list.
        int lIndex = ListArbeitsstaetten.IndexOf(AktuelleArbeitsstaette);
        if (pListAction == MessageEnumListAction.Update && lIndex >= 0)
            ListArbeitsstaetten[lIndex] = pArbeitsstaette;
        else if (pListAction == MessageEnumListAction.Add)
            ListArbeitsstaetten.Add(pArbeitsstaette);
        // Example: with rows [A, B] and B current, an Update with B2 gives [A, B2], B2 becomes
        // current and the view is sent index 1; an Add of C gives [A, B, C] and index 2.
        AktuelleArbeitsstaette = pArbeitsstaette;
        // The index is -1 when an Update found no current row to replace.
        WeakReferenceMessenger.Default.Send(new SetFocuseRowArbeitsstaetteRowUCUnternehmesdatenViewMessage(ListArbeitsstaetten.IndexOf(pArbeitsstaette)));
    }

    /// <summary>
    /// Deletes the current place of work after asking; one that employees or payroll data use
    /// stays, and the reason is shown.
    /// </summary>
    private void ArbeitsstaetteLoeschenExecute()
    {
        // Nothing happens without a current row or unless the user answers Yes; No is the
        // preselected answer.
        if (AktuelleArbeitsstaette == null || DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, AOResource.MSG_Box_Arbeitsstaette_Loeschen_Text,
                AOResource.MSG_Box_Arbeitsstaette_Loeschen_Titel, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No) != System.Windows.MessageBoxResult.Yes)
            return;
        using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
        // An empty or null message means the row may be deleted; otherwise it holds the reason
        // shown below and nothing is saved.
        string lMeldung = AMADBLOMandantArbeitsstaette.Loeschen(lContext, AktuelleArbeitsstaette);
        if (string.IsNullOrEmpty(lMeldung))
        {
            lContext.SaveChanges();
            // Removed from the list only after the delete has been saved.
            ListArbeitsstaetten.Remove(AktuelleArbeitsstaette);
        }
        else
        {
            DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, lMeldung, AOResource.TXT_Hinweis, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
        }
    }

    public bool SpeichernCanExecute()
    {
        // The company-name check counts only when a client row was read, the deputy check only
        // while the deputy is active.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(Firmenname)]) && string.IsNullOrEmpty(this[nameof(StvFirmenname)]);
    }

    /// <summary>
    /// Writes the client row and the payroll settings; the other screens re-read the settings.
    /// </summary>
    public void SpeichernExecute()
    {
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // The client row in the application DB is written only when it was read; the payroll
            // settings are written in any case.
            if (Mandant != null)
            {
            Mandant.AAPMAFirmenname = Firmenname;
            Mandant.AAPMAFirmennameZusatz1 = FirmennameZusatz1;
            Mandant.AAPMAName = Name;
            Mandant.AAPMAVorname = Vorname;
            Mandant.AAPMAZusatz = Zusatz;
            Mandant.AAPMAStrasse = Strasse;
            Mandant.AAPMAPostfach = Postfach;
            Mandant.AAPMAPlz = Plz;
            Mandant.AAPMAOrt = Ort;
            Mandant.AAPMAOrdnungsNrPlz = OrdnungsNrPlz;
            // A postcode chosen from the list gives Plz and Ort.
            ASYMOPlz lPlz = ListPlz.FirstOrDefault(f => f.ASYPZONrp == OrdnungsNrPlz);
            // When no list entry matches OrdnungsNrPlz, the typed Plz and Ort assigned just above
            // stay.
            if (lPlz != null)
            {
                // The list's numeric postcode is stored as text.
                Mandant.AAPMAPlz = lPlz.ASYPZPlz.ToString();
                Mandant.AAPMAOrt = lPlz.ASYPZOrt27;
            }
            Mandant.AAPMALandCD = LandCD;
            Mandant.AAPMAUIDBFS = UIDBFS;
            Mandant.AAPMAUIDBFSUnbekannt = UIDBFSUnbekannt;
                using AOApplikationContextCore lAppContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
                // Own context for the application DB; if this throws, SpeichernLohn is skipped and
                // the payroll settings stay unsaved.
                AAPDBMandant.Update(lAppContext, Mandant);
                lAppContext.SaveChanges();
            }
            // Runs after the client row, so a failure here leaves the client row stored but the
            // settings unsaved.
            SpeichernLohn();
            // Cleared only when both saves succeeded; after a failure the changes stay marked and
            // saving stays enabled.
            MDataChanged = false;
            // Both messages go out only after both saves, so receivers re-read stored data.
            WeakReferenceMessenger.Default.Send(new OnChangedLOUnternehmenEinstellungenMessage());
            WeakReferenceMessenger.Default.Send(new OnChangedLOUnternehmenEinstellungen());
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void SpeichernLohn()
    {
        // Copies every property back onto the MandantLohn object from Lesen, then inserts or
        // updates it in one client DB context.
        MandantLohn.AMAMLQSTAktiv = QSTAktiv;
        MandantLohn.AMAMLQSTDetailAusgabeAktiv = QSTDetailAusgabeAktiv;
        MandantLohn.AMAMLStandardSortierung = StandardSortierung;
        MandantLohn.AMAMLDarstellungNameVorname = DarstellungNameVorname;
        MandantLohn.AMAMLRundung = Rundung;
        MandantLohn.AMAMLBuchungsbelegBeitragssteuerung = BuchungsbelegBeitragssteuerung;
        MandantLohn.AMAMLFibuVerknuepfung = FibuVerknuepfung;
        MandantLohn.AMAMLFibuKonto = FibuKonto;
        MandantLohn.AMAMLAusgabeLandBezeichnung = AusgabeLandBezeichnung;
        MandantLohn.AMAMLZahlungsauftragPfad = ZahlungsauftragPfad;
        MandantLohn.AMAMLZahlungsauftragSort = ZahlungsauftragSort;
        MandantLohn.AMAMLTextZuLohnabrechungsZeile = TextZuLohnabrechungsZeile;
        MandantLohn.AMAMLStellvertreterAktiv = StellvertreterAktiv;
        MandantLohn.AMAMLStvFirmenname = StvFirmenname;
        MandantLohn.AMAMLStvFirmennameZusatz1 = StvFirmennameZusatz1;
        MandantLohn.AMAMLStvName = StvName;
        MandantLohn.AMAMLStvVorname = StvVorname;
        MandantLohn.AMAMLStvZusatz = StvZusatz;
        MandantLohn.AMAMLStvStrasse = StvStrasse;
        MandantLohn.AMAMLStvPostfach = StvPostfach;
        MandantLohn.AMAMLStvLokalitaet = StvLokalitaet;
        MandantLohn.AMAMLStvPlz = StvPlz;
        MandantLohn.AMAMLStvOrt = StvOrt;
        MandantLohn.AMAMLStvOrdnungsNrPlz = StvOrdnungsNrPlz;
        // As for the client, a deputy postcode found in ListPlz overrides the typed StvPlz and
        // StvOrt.
        ASYMOPlz lStvPlz = ListPlz.FirstOrDefault(f => f.ASYPZONrp == StvOrdnungsNrPlz);
        if (lStvPlz != null)
        {
            MandantLohn.AMAMLStvPlz = lStvPlz.ASYPZPlz.ToString();
            MandantLohn.AMAMLStvOrt = lStvPlz.ASYPZOrt27;
        }
        MandantLohn.AMAMLStvLandCD = StvLandCD;
        MandantLohn.AMAMLStvUIDEHRAPraefix = StvUIDEHRAPraefix;
        MandantLohn.AMAMLStvUIDEHRA = StvUIDEHRA;
        MandantLohn.AMAMLStvUIDBFSPraefix = StvUIDBFSPraefix;
        MandantLohn.AMAMLStvUIDBFS = StvUIDBFS;
        MandantLohn.AMAMLLohnvereinbarung = Lohnvereinbarung;
        MandantLohn.AMAMLKontaktPersName = KontaktPersName;
        MandantLohn.AMAMLKontaktPersVorname = KontaktPersVorname;
        MandantLohn.AMAMLKontaktPersEMail = KontaktPersEMail;
        MandantLohn.AMAMLKontaktPersTelefon = KontaktPersTelefon;
        MandantLohn.AMAMLKontaktPersMobile = KontaktPersMobile;
        MandantLohn.AMAMLBedingungenRz52Eingehalten = BedingungenRz52Eingehalten;
        MandantLohn.AMAMLSpesenreglement = Spesenreglement;
        MandantLohn.AMAMLSpesenreglementKantonCD = SpesenreglementKantonCD;
        MandantLohn.AMAMLSpesenreglementDatum = SpesenreglementDatum;
        MandantLohn.AMAMLPrivatGeschaeftswagen = PrivatGeschaeftswagen;
        MandantLohn.AMAMLPrivatGeschaeftswagenKantonCD = PrivatGeschaeftswagenKantonCD;
        MandantLohn.AMAMLPrivatGeschaeftswagenDatum = PrivatGeschaeftswagenDatum;
        MandantLohn.AMAMLMitarbeiterbeteiligung = Mitarbeiterbeteiligung;
        MandantLohn.AMAMLMitarbeiterbeteiligungKantonCD = MitarbeiterbeteiligungKantonCD;
        MandantLohn.AMAMLMitarbeiterbeteiligungDatum = MitarbeiterbeteiligungDatum;
        MandantLohn.AMAMLWeitereGehaltsnebenleistung1 = WeitereGehaltsnebenleistung1;
        MandantLohn.AMAMLWeitereGehaltsnebenleistung2 = WeitereGehaltsnebenleistung2;
        MandantLohn.AMAMLKTGAbzugAufLohnausweis = KTGAbzugAufLohnausweis;
        MandantLohn.AMAMLKTGTextAbzugAufLohnausweis = KTGTextAbzugAufLohnausweis;
        using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
        // MNeuModusLohn picks insert for a client DB that had no settings row, update otherwise.
        AMADBLOMandantLohn.InsertOderUpdate(lContext, MandantLohn, MNeuModusLohn);
        lContext.SaveChanges();
        // Later saves in the same session update the row inserted here.
        MNeuModusLohn = false;
        // The module reads the settings from here (e.g. the Fibu link that shows the third-party
        // chart of accounts).
        AALGlobal.GLMandantLohn = MandantLohn;
    }

    /// <summary>
    /// Prints the company data (report 6150) in the layout the user picks.
    /// </summary>
    private void UnternehmensdatenExecute()
    {
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // Null when the user makes no layout choice; then nothing is printed.
            DevExpress.XtraReports.UI.XtraReport lReport = AORETool.ShowAuswahlReport(60, (int)AMAMOLOReport.AMAMOEnumReportTyp.LOUnternehmensDaten);
            if (lReport != null)
            {
                // The data source is built from the payroll calendar year and a probe holding only
                // the current client id; the edited fields are not passed.
                lReport.DataSource = GalneLor.Report.Lohn.Auswertungen.Unternehmen.Unternehmensdaten.GetDatenUnternehmensdaten(AALGlobal.GLLOKalenderJahr, new AAPMOMandant { AAPMAMandantID = AALGlobal.GLAktuelleMandantenID });
                AORETool.ShowRibbonPrintPreview(lReport);
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void AbbruchExecute()
    {
        // Closing is handed to the module content view for the LOUnternehmen function; this view
        // model does not close a window itself.
        WeakReferenceMessenger.Default.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOUnternehmen));
    }

    /// <summary>
    /// No object-level error; validation is per property through the indexer.
    /// </summary>
    public string Error => null;

    /// <summary>
    /// The client needs a company name or a name; so does the deputy when one is switched on.
    /// </summary>
    public string this[string name]
    {
        get
        {
            // Either name is enough: an empty Firmenname with Name set passes, both empty returns
            // the message.
            if (name == nameof(Firmenname) && Mandant != null && string.IsNullOrWhiteSpace(Firmenname) && string.IsNullOrWhiteSpace(Name))
                return AOResource.VAL_Firmenname_UndOder_Name_Muss;
            // An inactive deputy is never checked, whatever its fields hold.
            if (name == nameof(StvFirmenname) && StellvertreterAktiv && string.IsNullOrWhiteSpace(StvFirmenname) && string.IsNullOrWhiteSpace(StvName))
                return AOResource.VAL_Firmenname_UndOder_Name_Muss;
            return null;
        }
    }

    public void AOCleanup()
    {
        (ContentFinanzInstitut as IAOCleanup)?.AOCleanup();
        // The finance-institution view is released first, then this object's own registrations,
        // including the close query.
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}
