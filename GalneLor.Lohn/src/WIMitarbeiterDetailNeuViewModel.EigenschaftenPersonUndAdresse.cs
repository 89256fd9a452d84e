/*
 * Holds the bindable employee properties for person, social-insurance, employment, address and
 * contact data, each backed by a private field. Every setter returns early on an equal value,
 * otherwise stores it and raises PropertyChanged; setters for stored data also set MDataChanged,
 * while display-only flags (Visibility*, IsEnabled*, texts and lists) do not. Several setters
 * cascade by assigning other properties through their own setters, so those setters' side effects
 * run as well. Choosing a postcode fills in the municipality and canton, choosing a country
 * switches between Swiss and foreign address fields, and a complete social-insurance number
 * triggers a database lookup. The BVG exclusion flag decides whether the BVG grid is enabled.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn;

/// <summary>
/// Stellt die Benutzerschnittstelle zum Hinzufügen bzw. Ändern des Mitarbeiterdatensatzes zur verfügung.
/// </summary>
public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    /// <summary>
    /// An equal value returns before anything else, so rebinding the same date neither raises
    /// PropertyChanged nor sets MDataChanged; only a real change notifies and flags the record as
    /// modified.
    /// </summary>
    public System.DateTime? AufenthalsbewilligungBis
    {
        get => _aufenthalsbewilligungBis;
        set
        {
            if (_aufenthalsbewilligungBis == value) return;
            _aufenthalsbewilligungBis = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }

    /// <summary>
    /// Display-only flag: it raises PropertyChanged but never touches MDataChanged, so toggling it
    /// does not mark the record as modified.
    /// </summary>
    public bool VisibilityAufenthaltskategorie
    {
        get => _visibilityAufenthaltskategorie;
        set
        {
            if (_visibilityAufenthaltskategorie == value) return;
            _visibilityAufenthaltskategorie = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// For a byte array, == compares references, so assigning a new array with identical content
    /// still counts as a change. The rotate commands re-query CanExecute because their availability
    /// can depend on whether a photo is present.
    /// </summary>
    public byte[]? Foto
    {
        get => _foto;
        set
        {
            if (_foto == value) return;
            _foto = value;
            OnPropertyChanged();
            MDataChanged = true;
            FotoLinksDrehenCommand.NotifyCanExecuteChanged();
            FotoRechtsDrehenCommand.NotifyCanExecuteChanged();

        }
    }

    public string? Name
    {
        get => _name;
        set
        {
            if (_name == value) return;
            _name = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public string? Vorname
    {
        get => _vorname;
        set
        {
            if (_vorname == value) return;
            _vorname = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public bool Status
    {
        get => _status;
        set
        {
            if (_status == value) return;
            _status = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public bool Verarbeitungssperre
    {
        get => _verarbeitungssperre;
        set
        {
            if (_verarbeitungssperre == value) return;
            _verarbeitungssperre = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public bool AHVSonderfall
    {
        get => _ahvSonderfall;
        set
        {
            if (_ahvSonderfall == value) return;
            _ahvSonderfall = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public bool ALVSonderfall
    {
        get => _alvSonderfall;
        set
        {
            if (_alvSonderfall == value) return;
            _alvSonderfall = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public bool AHVFreibetragVerzicht
    {
        get => _ahvFreibetragVerzicht;
        set
        {
            if (_ahvFreibetragVerzicht == value) return;
            _ahvFreibetragVerzicht = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public bool FAKBefreitePerson
    {
        get => _fakBefreitePerson;
        set
        {
            if (_fakBefreitePerson == value) return;
            _fakBefreitePerson = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    /// <summary>
    /// Unlike the neighbouring data properties, this setter does not set MDataChanged, so changing
    /// only this value does not mark the record as modified.
    /// </summary>
    public AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang UVGVersicherungsumfang
    {
        get => _uvgVersicherungsumfang;
        set
        {
            if (_uvgVersicherungsumfang == value) return;

            _uvgVersicherungsumfang = value;
            OnPropertyChanged();

        }
    }

    /// <summary>
    /// Both the unchanged and the changed path derive IsEnabledBVGGrid from the flag: true enables
    /// the grid only if CheckBVGVersicherungSelektiert returns true, false always enables it.
    /// </summary>
    public bool NichtBVGUnterstellt
    {
        get => _nichtBVGUnterstellt;
        set
        {
            // When the same value arrives again, the grid state is still recomputed, but
            // PropertyChanged is not raised and MDataChanged stays untouched.
            if (_nichtBVGUnterstellt == value)
            {
                // wertänderung sonst nicht feststellbar, wird abgeändert.
                switch (_nichtBVGUnterstellt)
                {
                    // true (eingehend)
                    case true:
                        // Example: the flag is already true and true is assigned again; the grid
                        // is re-enabled or disabled from the current
                        // CheckBVGVersicherungSelektiert result, and the setter returns.
                        IsEnabledBVGGrid = CheckBVGVersicherungSelektiert();
                        break;
                    // false (eingehend)
                    default:
                        IsEnabledBVGGrid = true;
                        break;
                }

                return;
            }

            // Only a real change reaches this point, so only a real change raises PropertyChanged
            // and flags the record before the grid state is derived below.
            _nichtBVGUnterstellt = value;

            OnPropertyChanged();
            MDataChanged = true;

            // switch direkt
            switch (_nichtBVGUnterstellt)
            {
                // true (ausgehend)
                case true:
                    // Same derivation as in the equal-value branch, now using the newly stored
                    // flag.
                    IsEnabledBVGGrid = CheckBVGVersicherungSelektiert();
                    break;
                // false (ausgehend)
                default:
                    IsEnabledBVGGrid = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Enablement of the exclusion checkbox itself; display state only, so MDataChanged is not set.
    /// </summary>
    public bool IsEnabledNichtBVGUnterstellt
    {
        get => _isEnabledNichtBVGUnterstellt;
        set
        {
            if (_isEnabledNichtBVGUnterstellt == value) return;
            _isEnabledNichtBVGUnterstellt = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Written by the NichtBVGUnterstellt setter; this setter only notifies the view.
    /// </summary>
    public bool IsEnabledBVGGrid
    {
        get => _isEnabledBVGGrid;
        set
        {
            if (_isEnabledBVGGrid == value) return;
            _isEnabledBVGGrid = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// The tab visibilities use the WPF Visibility enum and are pure UI state, so they are not
    /// flagged as data changes.
    /// </summary>
    public Visibility VisibilityBVGTab
    {
        get => _visibilityBVGTab;
        set
        {
            if (_visibilityBVGTab == value) return;
            _visibilityBVGTab = value;
            OnPropertyChanged();
        }
    }
    public Visibility VisibilityUVGZTab
    {
        get => _visibilityUVGZTab;
        set
        {
            if (_visibilityUVGZTab == value) return;
            _visibilityUVGZTab = value;
            OnPropertyChanged();
        }
    }
    public Visibility VisibilityKTGTab
    {
        get => _visibilityKTGTab;
        set
        {
            if (_visibilityKTGTab == value) return;
            _visibilityKTGTab = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Besides the general MDataChanged flag, a change sets the separate
    /// MDataChangedBeschaeftigungsgrad flag, so this field's change can be detected on its own.
    /// </summary>
    public int? BeschaeftigungsGrad
    {
        get => _beschaeftigungsGrad;
        set
        {
            if (_beschaeftigungsGrad == value) return;
            _beschaeftigungsGrad = value;
            OnPropertyChanged();
            MDataChanged = true;
            MDataChangedBeschaeftigungsgrad = true;

        }
    }

    public int? FerientageProJahr
    {
        get => _ferientageProJahr;
        set
        {
            if (_ferientageProJahr == value) return;
            _ferientageProJahr = value;
            // The notification is raised under the name held in FerientagePropertyName rather than
            // the caller's member name, so bindings listening for that name are refreshed.
            OnPropertyChanged(FerientagePropertyName);
            MDataChanged = true;

        }
    }
    public bool VisibilityFerientageProJahr
    {
        get => _visibilityFerientageProJahr;
        set
        {
            if (_visibilityFerientageProJahr == value) return;
            _visibilityFerientageProJahr = value;
            OnPropertyChanged();
        }
    }

    public decimal? IndivArbeitsZeitProWoche
    {
        get => _indivArbeitsZeitProWoche;
        set
        {
            if (_indivArbeitsZeitProWoche == value) return;
            _indivArbeitsZeitProWoche = value;
            OnPropertyChanged();
            // A change here also raises PropertyChanged for IndivLektionenProWoche, so the view
            // re-reads the paired value. The two keep separate fields, and each sets its own
            // dedicated change flag.
            OnPropertyChanged(nameof(IndivLektionenProWoche));

            MDataChanged = true;
            MDataChangedIndivArbeitsZeitProWoche = true;
        }
    }

    public bool VisibilityIndivArbeitsZeitProWoche
    {
        get => _visibilityIndivArbeitsZeitProWoche;
        set
        {
            if (_visibilityIndivArbeitsZeitProWoche == value) return;
            _visibilityIndivArbeitsZeitProWoche = value;
            OnPropertyChanged();
        }
    }

    public decimal? IndivLektionenProWoche
    {
        get => _indivLektionenProWoche;
        set
        {
            if (_indivLektionenProWoche == value) return;
            _indivLektionenProWoche = value;
            OnPropertyChanged();
            // Mirror of IndivArbeitsZeitProWoche: it notifies the paired property and sets its own
            // MDataChangedIndivLektionenProWoche flag.
            OnPropertyChanged(nameof(IndivArbeitsZeitProWoche));

            MDataChanged = true;
            MDataChangedIndivLektionenProWoche = true;
        }
    }

    public bool VisibilityIndivLektionenProWoche
    {
        get => _visibilityIndivLektionenProWoche;
        set
        {
            if (_visibilityIndivLektionenProWoche == value) return;
            _visibilityIndivLektionenProWoche = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Changes notify the view but do not set MDataChanged.
    /// </summary>
    public System.DateTime? LetzterAustritt
    {
        get => _letzterAustritt;
        set
        {
            if (_letzterAustritt == value) return;
            _letzterAustritt = value;
            OnPropertyChanged();

        }
    }

    /// <summary>
    /// Each real change hides the duplicate warning first, then decides whether a database lookup
    /// is needed. The lookup runs synchronously inside the setter.
    /// </summary>
    public string? SozialversicherungsNr
    {
        get => _sozialversicherungsNr;
        set
        {
            if (_sozialversicherungsNr == value) return;
            _sozialversicherungsNr = value;
            OnPropertyChanged();
            // SozialUndAHVNrUnbekannt is notified even though its field is not written here, so
            // the view re-reads the checkbox state whenever the number changes.
            OnPropertyChanged(nameof(SozialUndAHVNrUnbekannt));
            MDataChanged = true;

            // hint bei Soazialversicherungs-Nummer
            VisibilityButtonWarnungSoazialversicherungsNr = Visibility.Hidden;

            // gültige NR?
            if (string.IsNullOrEmpty(_sozialversicherungsNr)) return;
            // Only values of exactly 13 or 16 characters reach the lookup. For example, a 12- or
            // 14-character value returns here with the warning hidden.
            if (_sozialversicherungsNr.Length != 13 && _sozialversicherungsNr.Length != 16) return;

            // suche nach genautig der gleichen SV-Nr in der Datenbank
            using var dbMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // A fresh mandant context is created from the global connection string for this single
            // check and disposed at the end of the setter by the using declaration.
            AOMandantLohnContextCore.CheckDbConnectionOpen(dbMandantLohn);

            // The current MitarbeiterID is passed along with the number. Any count above zero
            // shows the warning button; zero leaves it hidden from the reset above.
            var countSVNr =
            AMADBLOMitarbeiter.CheckExistSozialversicherungsNr(dbMandantLohn, MitarbeiterID, _sozialversicherungsNr);
            if (countSVNr > 0)
                VisibilityButtonWarnungSoazialversicherungsNr = Visibility.Visible;
        }
    }

    /// <summary>
    /// Controls the warning button for a social-insurance number that already exists; only the
    /// SozialversicherungsNr setter writes it here.
    /// </summary>
    public Visibility VisibilityButtonWarnungSoazialversicherungsNr
    {
        get => _visibilityButtonWarnungSoazialversicherungsNr;
        set
        {
            if (_visibilityButtonWarnungSoazialversicherungsNr == value) return;
            _visibilityButtonWarnungSoazialversicherungsNr = value;
            OnPropertyChanged();

        }
    }

    /// <summary>
    /// Enables or disables the number input. It is driven by SozialUndAHVNrUnbekannt and is not
    /// flagged as a data change.
    /// </summary>
    public bool SozialversicherungsNrUnbekanntIsEnabled
    {
        get => _sozialversicherungsNrUnbekanntIsEnabled;
        set
        {
            if (_sozialversicherungsNrUnbekanntIsEnabled == value) return;
            _sozialversicherungsNrUnbekanntIsEnabled = value;
            OnPropertyChanged();

        }
    }

    /// <summary>
    /// Marking the number as unknown clears it and locks the input; unmarking only unlocks the
    /// input and keeps whatever number is present.
    /// </summary>
    public bool SozialUndAHVNrUnbekannt
    {
        get => _sozialUndAHVNrUnbekannt;
        set
        {

            if (_sozialUndAHVNrUnbekannt == value) return;
            _sozialUndAHVNrUnbekannt = value;
            OnPropertyChanged();

            switch (_sozialUndAHVNrUnbekannt)
            {
                // true
                case true:
                    // The empty string goes through the SozialversicherungsNr setter, which hides
                    // the warning and returns before the lookup because the value is empty.
                    SozialversicherungsNr = string.Empty;
                    SozialversicherungsNrUnbekanntIsEnabled = false;
                    break;
                // false
                default:
                    SozialversicherungsNrUnbekanntIsEnabled = true;
                    break;
            }

            // Raised in both branches so the view refreshes the number field even when it was not
            // modified, for example when unchecking.
            OnPropertyChanged(nameof(SozialversicherungsNr));
            MDataChanged = true;


        }
    }
    /// <summary>
    /// The relationship field is shown only for agricultural employees.
    /// </summary>
    public bool LandwirtschaftlicherAngestellter
    {
        get => _landwirtschaftlicherAngestellter;
        set
        {
            if (_landwirtschaftlicherAngestellter == value) return;
            _landwirtschaftlicherAngestellter = value;
            OnPropertyChanged();
            MDataChanged = true;

            switch (_landwirtschaftlicherAngestellter)
            {
                // true
                case true:
                    VisibilityVerwandtschaftsGradInhaber = true;
                    break;
                // false
                default:
                    VisibilityVerwandtschaftsGradInhaber = false;
                    // Unchecking also clears any chosen relationship, so a hidden selection does
                    // not stay on the record.
                    VerwandtschaftsGradSelectedItem = null;
                    break;
            }
        }
    }
    public System.DateTime? Geburtsdatum
    {
        get => _geburtsdatum;
        set
        {
            if (_geburtsdatum == value) return;
            _geburtsdatum = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public string? Heimatort
    {
        get => _heimatort;
        set
        {
            if (_heimatort == value) return;
            _heimatort = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public int? AbteilungID
    {
        get => _AbteilungID;
        set
        {
            if (_AbteilungID == value) return;
            _AbteilungID = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public int? GruppeID
    {
        get => _gruppeID;
        set
        {
            if (_gruppeID == value) return;
            _gruppeID = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }

    public string? SprachCode
    {
        get => _sprachCode;
        set
        {
            if (_sprachCode == value) return;
            _sprachCode = value;
            OnPropertyChanged();
            MDataChanged = true;
        }
    }
    /// <summary>
    /// Language for the salary statement; changes notify the view without setting MDataChanged.
    /// </summary>
    public string? LohnausweisSprache
    {
        get => _lohnausweisSprache;
        set
        {
            if (_lohnausweisSprache == value) return;
            _lohnausweisSprache = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// Nationality code; no MDataChanged is set on change.
    /// </summary>
    public string? StaatsangehoerigkeitCD
    {
        get => _staatsAngehoerigkeitCD;
        set
        {
            if (_staatsAngehoerigkeitCD == value) return;
            _staatsAngehoerigkeitCD = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// Also written by the postcode, municipality and country cascades below, which set it to
    /// empty, a municipality's KantonCD, or "EX".
    /// </summary>
    public string? WohnkantonCD
    {
        get => _wohnkantonCD;
        set
        {
            if (_wohnkantonCD == value) return;
            _wohnkantonCD = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Set by SelectedAdressStaat: true for "CH", false for any other country code.
    /// </summary>
    public bool SchweizerAdresse
    {
        get => _schweizerAdresse;
        set
        {
            if (_schweizerAdresse == value) return;
            _schweizerAdresse = value;
            OnPropertyChanged();
        }
    }

    public string? Zusatz
    {
        get => _zusatz;
        set
        {
            if (_zusatz == value) return;
            _zusatz = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public string? Strasse
    {
        get => _strasse;
        set
        {
            if (_strasse == value) return;
            _strasse = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public string? Postfach
    {
        get => _postfach;
        set
        {
            if (_postfach == value) return;
            _postfach = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }

    public string? Lokalitaet
    {
        get => _lokalitaet;
        set
        {
            if (_lokalitaet == value) return;
            _lokalitaet = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }

    /// <summary>
    /// Cleared to null when a foreign country is chosen; changes do not set MDataChanged.
    /// </summary>
    public int? OrdnungsNrPlz
    {
        get => _ordnungsNrPlz;
        set
        {
            if (_ordnungsNrPlz == value) return;
            _ordnungsNrPlz = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// Selecting a postcode first resets every municipality-related value, then refills them from
    /// the postcode's Gemeinde. A single match is applied directly; several matches open a
    /// municipality choice.
    /// </summary>
    public ASYMOPlz? OrdnungsNrPlzSelectedItem
    {
        get => _ordnungsNrPlzSelectedItem;
        set
        {
            if (_ordnungsNrPlzSelectedItem == value) return;

            _ordnungsNrPlzSelectedItem = value;
            OnPropertyChanged();
            MDataChanged = true;

            // The reset runs for every change, including null, so a cleared postcode also leaves
            // the municipality text, canton, selection and list empty.
            TextGemeinde = string.Empty;
            VisibilityGemeindeText = false;

            WohnkantonCD = string.Empty;
            // Assigning null goes through the SelectedWohnGemeinde setter, which sets MDataChanged
            // but skips copying number and canton because the value is null.
            SelectedWohnGemeinde = null;
            VisibilityWohnGemeinde = Visibility.Hidden;
            ListWohnGemeinde.Clear();

            // A null postcode item, or one without a Gemeinde, ends here with everything still
            // reset.
            if (_ordnungsNrPlzSelectedItem?.Gemeinde is not null)
            {
                // The list is replaced with a new collection, so its setter raises PropertyChanged
                // for ListWohnGemeinde.
                ListWohnGemeinde =
                    ASYDBUmwandlungPlzGemeinde.SelectAlleAnhandPlz(null, _ordnungsNrPlzSelectedItem);

                // The pattern <= 1 also matches zero results, so an empty lookup still applies the
                // postcode's own Gemeinde.
                switch (ListWohnGemeinde.Count)
                {
                    // eine Gemeinde wurde zu dieser PLZ gefunden.
                    case <= 1:
                        VisibilityGemeindeText = true;
                        WohnGemeindeNr = _ordnungsNrPlzSelectedItem.Gemeinde.GemeindeNr;
                        WohnkantonCD = _ordnungsNrPlzSelectedItem.Gemeinde.KantonCD;
                        // Example: a GemeindeName of Musterdorf, KantonCD AB and GemeindeNr 1234
                        // gives "Musterdorf - AB (" followed by the TXT_BFSNr resource text, "
                        // 1234" and ")".
                        TextGemeinde = _ordnungsNrPlzSelectedItem.Gemeinde.GemeindeName + " - " +
                                        _ordnungsNrPlzSelectedItem.Gemeinde.KantonCD + " (" + AOResource.
                                            TXT_BFSNr + " " + _ordnungsNrPlzSelectedItem.Gemeinde.GemeindeNr.ToString() + ")";
                        break;
                    default:
                        // With several municipalities, WohnGemeindeNr and the canton are only set
                        // once the user picks an entry via SelectedWohnGemeinde.
                        VisibilityWohnGemeinde = Visibility.Visible;
                        break;
                }
            }
            // Raised unconditionally, so the view refreshes WohnGemeindeNr even when it did not
            // change, for example in the reset-only paths.
            OnPropertyChanged(nameof(WohnGemeindeNr));
        }
    }

    public bool VisibilityGemeindeText
    {
        get => _visibilityGemeindeText;
        set
        {
            if (_visibilityGemeindeText == value) return;
            _visibilityGemeindeText = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// Non-nullable display text; the postcode cascade sets it to string.Empty rather than null.
    /// </summary>
    public string TextGemeinde
    {
        get => _textGemeinde;
        set
        {
            if (_textGemeinde == value) return;
            _textGemeinde = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Free-text postcode, used for non-Swiss addresses; it is cleared when Switzerland is chosen.
    /// </summary>
    public string? Plz
    {
        get => _plz;
        set
        {
            if (_plz == value) return;
            _plz = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public string? Ort
    {
        get => _ort;
        set
        {
            if (_ort == value) return;
            _ort = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }

    /// <summary>
    /// Country code and display text are not flagged as data changes; TextLand is filled from the
    /// selected country.
    /// </summary>
    public string? LandCD
    {
        get => _landCD;
        set
        {
            if (_landCD == value) return;
            _landCD = value;
            OnPropertyChanged();
        }
    }
    public string? TextLand
    {
        get => _textLand;
        set
        {
            if (_textLand == value) return;
            _textLand = value;
            OnPropertyChanged();
        }
    }

    public ObservableCollection<ASYMOStaaten> ListAdressStaaten
    {
        get => _listAdressStaaten;
        set
        {
            if (_listAdressStaaten == value) return;
            _listAdressStaaten = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// Switching the country swaps between the Swiss postcode/municipality fields and the free-text
    /// Plz/Ort fields. A null selection only empties TextLand.
    /// </summary>
    public ASYMOStaaten SelectedAdressStaat
    {
        get => _selectedAdressStaat;
        set
        {
            if (_selectedAdressStaat == value) return;

            _selectedAdressStaat = value;
            OnPropertyChanged();
            MDataChanged = true;

            TextLand = string.Empty;
            if (_selectedAdressStaat != null)
            {
                TextLand = _selectedAdressStaat.ASYSTBezeichnung;
                // The pattern not "CH" also matches a null state code, so such an entry is handled
                // as a foreign address.
                switch (_selectedAdressStaat.ASYSTStaatCode)
                {
                    // kein Schweizer 
                    case not "CH":
                        SchweizerAdresse = false;
                        // Clearing the postcode runs its reset cascade, which empties
                        // WohnkantonCD. "EX" must therefore be assigned after it, or the reset
                        // would overwrite it.
                        OrdnungsNrPlzSelectedItem = null;
                        OrdnungsNrPlz = null;
                        WohnkantonCD = "EX";
                        break;
                    default:
                        WohnkantonCD = string.Empty;
                        SchweizerAdresse = true;
                        // Choosing Switzerland clears the free-text postcode and place, since
                        // Swiss addresses use the postcode selection instead.
                        Plz = string.Empty;
                        Ort = string.Empty;
                        break;
                }

                // The address fields are notified again in both branches, so the view refreshes
                // them even when a nested setter returned early on an equal value.
                OnPropertyChanged(nameof(Plz));
                OnPropertyChanged(nameof(Ort));
                OnPropertyChanged(nameof(OrdnungsNrPlz));
                OnPropertyChanged(nameof(WohnGemeindeNr));
            }
        }
    }

    /// <summary>
    /// Written by the postcode cascade and by SelectedWohnGemeinde; changes do not set
    /// MDataChanged.
    /// </summary>
    public int? WohnGemeindeNr
    {
        get => _wohnGemeindeNr;
        set
        {
            if (_wohnGemeindeNr == value) return;
            _wohnGemeindeNr = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Shown when a postcode maps to more than one municipality, and hidden again by the postcode
    /// reset.
    /// </summary>
    public Visibility VisibilityWohnGemeinde
    {
        get => _visibilityWohnGemeinde;
        set
        {
            if (_visibilityWohnGemeinde == value) return;
            _visibilityWohnGemeinde = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Replaced by the postcode cascade and cleared in place at the start of each postcode change.
    /// </summary>
    public ObservableCollection<ASYMOStrukGemeinde> ListWohnGemeinde
    {
        get => _listWohnGemeinde;
        set
        {
            if (_listWohnGemeinde == value) return;
            _listWohnGemeinde = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// A non-null choice copies its number and canton into WohnGemeindeNr and WohnkantonCD. Null
    /// changes only the selection and the modified flag.
    /// </summary>
    public ASYMOStrukGemeinde SelectedWohnGemeinde
    {
        get => _selectedWohnGemeinde;
        set
        {
            if (_selectedWohnGemeinde == value) return;
            _selectedWohnGemeinde = value;
            OnPropertyChanged();
            MDataChanged = true;

            if (_selectedWohnGemeinde is not null)
            {
                WohnGemeindeNr = _selectedWohnGemeinde.GemeindeNr;
                WohnkantonCD = _selectedWohnGemeinde.KantonCD;
            }
        }
    }

    public string? EMailGeschaeft
    {
        get => _emailGeschaeft;
        set
        {
            if (_emailGeschaeft == value) return;
            _emailGeschaeft = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public bool EMailGeschaeftVersandAktiv
    {
        get => _eMailGeschaeftVersandAktiv;
        set
        {
            if (_eMailGeschaeftVersandAktiv == value) return;
            _eMailGeschaeftVersandAktiv = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }

    /// <summary>
    /// Enablement of the business e-mail send option is UI state, so it is not flagged as a data
    /// change; the same holds for the private counterpart.
    /// </summary>
    public bool IsEnabledEMailGeschaeftVersandAktiv
    {
        get => _isEnabledEMailGeschaeftVersandAktiv;
        set
        {
            if (_isEnabledEMailGeschaeftVersandAktiv == value) return;
            _isEnabledEMailGeschaeftVersandAktiv = value;
            OnPropertyChanged();
        }
    }

    public string? EMailPrivat
    {
        get => _emailPrivat;
        set
        {
            if (_emailPrivat == value) return;
            _emailPrivat = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }

    public bool EMailPrivatVersandAktiv
    {
        get => _eMailPrivatVersandAktiv;
        set
        {
            if (_eMailPrivatVersandAktiv == value) return;
            _eMailPrivatVersandAktiv = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }

    public bool IsEnabledEMailPrivatVersandAktiv
    {
        get => _isEnabledEMailPrivatVersandAktiv;
        set
        {
            if (_isEnabledEMailPrivatVersandAktiv == value) return;
            _isEnabledEMailPrivatVersandAktiv = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The phone, mobile and free-text fields follow the plain pattern: an equal value returns, a
    /// new value notifies and sets MDataChanged.
    /// </summary>
    public string? TelefonGeschaeft
    {
        get => _telefonGeschaeft;
        set
        {
            if (_telefonGeschaeft == value) return;
            _telefonGeschaeft = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public string? TelefonPrivat
    {
        get => _telefonPrivat;
        set
        {
            if (_telefonPrivat == value) return;
            _telefonPrivat = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public string? MobileGeschaeft
    {
        get => _mobileGescaeft;
        set
        {
            if (_mobileGescaeft == value) return;
            _mobileGescaeft = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public string? MobilePrivat
    {
        get => _mobilePrivate;
        set
        {
            if (_mobilePrivate == value) return;
            _mobilePrivate = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public string? FreierText01
    {
        get => _freierText01;
        set
        {
            if (_freierText01 == value) return;
            _freierText01 = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }
    public string? FreierText02
    {
        get => _freierText02;
        set
        {
            if (_freierText02 == value) return;
            _freierText02 = value;
            OnPropertyChanged();
            MDataChanged = true;

        }
    }

    /// <summary>
    /// Selecting an entry or exit record does not set MDataChanged. Each real change, including one
    /// to null, runs the two follow-up helpers in this order before the commands are refreshed.
    /// </summary>
    public AMAMOLOMitarbeiterEinAustritt? AktuellerEinAustritt
    {
        get => aktuellerEinAustritt;
        set
        {
            if (aktuellerEinAustritt == value) return;
            aktuellerEinAustritt = value;
            OnPropertyChanged();

            MitarbeiterEinAustrittLesenNachbearbeiten();
            SetEinAustrittButtonToolTipText();

            // The delete and edit commands re-query CanExecute so their enabled state follows the
            // current selection.
            EinAustrittDeleteCommand.NotifyCanExecuteChanged();
            EinAustrittEditCommand.NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// Collection of entry and exit records that the selection above comes from; replacing it only
    /// notifies the view.
    /// </summary>
    public ObservableCollection<AMAMOLOMitarbeiterEinAustritt> ListMitarbeiterEinAustritt
    {
        get => _listMitarbeiterEinAustritt;
        set
        {
            if (_listMitarbeiterEinAustritt == value) return;
            _listMitarbeiterEinAustritt = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Button text and shortcut text are display values only, without MDataChanged.
    /// </summary>
    public string ButtonEinAustrittTextAendernAnzeigen
    {
        get => _buttonEinAustrittTextAendernAnzeigen;
        set
        {
            if (_buttonEinAustrittTextAendernAnzeigen == value) return;
            _buttonEinAustrittTextAendernAnzeigen = value;
            OnPropertyChanged();
        }
    }
    public string ButtonEinAustrittTextAendernAnzeigenShortcut
    {
        get => _buttonEinAustrittTextAendernAnzeigenShortcut;
        set
        {
            if (_buttonEinAustrittTextAendernAnzeigenShortcut == value) return;
            _buttonEinAustrittTextAendernAnzeigenShortcut = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Selecting a child does not mark the record as modified; it only refreshes CanExecute of the
    /// child delete and edit commands so they track the selection.
    /// </summary>
    public AMAMOLOMitarbeiterKind? AktuellesKind
    {
        get => _aktuellesKind;
        set
        {
            if (_aktuellesKind == value) return;
            _aktuellesKind = value;
            OnPropertyChanged();

            KindDeleteCommand.NotifyCanExecuteChanged();
            KindEditCommand.NotifyCanExecuteChanged();
        }
    }
}
