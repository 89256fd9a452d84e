/*
 * Holds the partner data of the employee QST record and decides when the wizard may move on.
 * OnLoaded copies the parent's record into the fields once, and later loads only refresh the
 * header, so edits survive going back and forth between pages. The name, address and social
 * security fields are plain values. Picking a postcode order number fills the postcode and place
 * from the postcode list. A change to the income choice, its kind, the employment, the place of
 * work or the activity dates runs Pruefen, which sets AllPropertiesValid and CanNext.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

using CommunityToolkit.Mvvm.Input;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GalneLor.Lohn;

/// <summary>
/// Page of the employee QST wizard for the partner: name, first name, birth date, social security
/// number (or unknown), whether the partner lives at the same address and else the partner's
/// address; whether the partner's income is given, its kind and, for work income, the employment,
/// the place of work (canton or country) and the period of the activity. Written from the summary
/// page and the wizard, which read these members.
/// </summary>
public class UCMitarbeiterQSTPartnerAngabenViewModel : WizardSeiteBaseMitarbeiterQST
{
    /// <summary>
    /// Must be set before the page loads; if it is null, every field gets its default.
    /// </summary>
    public WIMitarbeiterQSTErstellenViewModel ParentViewModel { get; set; }

    public override string Description => AOResource.TXT_QSTMitarbeiter_Wizzard_Desc_PartnerAngaben;

    public RelayCommand LoadedCommand { get; }

    /// <summary>
    /// The choice lists are taken once, when the page is created. OnLoaded matches the record's
    /// codes and IDs against them.
    /// </summary>
    public List<AOLOPartnerEinkommen> ListQSTPartnerEinkommen { get; } = AOLOPartnerEinkommen.GetListPartnerEinkommen();
    public List<AOLOBeschaeftigung> ListQSTPartnerBeschaeftigung { get; } = AOLOBeschaeftigung.GetListBeschaeftigung();
    public ObservableCollection<ASYMOKantone> ListKanton { get; } = AALGlobal.GLListKantoneOhneEX;
    public ObservableCollection<ASYMOStaaten> ListStaaten { get; } = AALGlobal.GLListStaaten;
    public ObservableCollection<ASYMOStaaten> ListAdressStaaten { get; } = AALGlobal.GLListLand;
    public ObservableCollection<ASYMOPlz> ListPlz { get; } = AALGlobal.GLListPlz;

    private string _partnerName = string.Empty;
    public string PartnerName { get => _partnerName; set => SetProperty(ref _partnerName, value); }

    private string _partnerVorname = string.Empty;
    public string PartnerVorname { get => _partnerVorname; set => SetProperty(ref _partnerVorname, value); }

    private DateTime? _partnerGeburtsdatum;
    public DateTime? PartnerGeburtsdatum { get => _partnerGeburtsdatum; set => SetProperty(ref _partnerGeburtsdatum, value); }

    /// <summary>
    /// Nullable. OnLoaded turns a stored null into false here, and into true for the same-address
    /// flag below.
    /// </summary>
    private bool? _partnerSozVerNrUnbekannt = false;
    public bool? PartnerSozVerNrUnbekannt { get => _partnerSozVerNrUnbekannt; set => SetProperty(ref _partnerSozVerNrUnbekannt, value); }

    private string _partnerSozialversicherungsNr = string.Empty;
    public string PartnerSozialversicherungsNr { get => _partnerSozialversicherungsNr; set => SetProperty(ref _partnerSozialversicherungsNr, value); }

    private bool? _partnerGleicheAdresse = true;
    public bool? PartnerGleicheAdresse { get => _partnerGleicheAdresse; set => SetProperty(ref _partnerGleicheAdresse, value); }

    private string _partnerZusatz = string.Empty;
    public string PartnerZusatz { get => _partnerZusatz; set => SetProperty(ref _partnerZusatz, value); }

    private string _partnerStrasse = string.Empty;
    public string PartnerStrasse { get => _partnerStrasse; set => SetProperty(ref _partnerStrasse, value); }

    private string _partnerPostfach = string.Empty;
    public string PartnerPostfach { get => _partnerPostfach; set => SetProperty(ref _partnerPostfach, value); }

    private ASYMOStaaten _selectedPartnerLand;
    public ASYMOStaaten SelectedPartnerLand { get => _selectedPartnerLand; set => SetProperty(ref _selectedPartnerLand, value); }

    private string _partnerPlz = string.Empty;
    public string PartnerPlz { get => _partnerPlz; set => SetProperty(ref _partnerPlz, value); }

    private int? _partnerOrdnungsNrPlz;
    // A postcode picked from the list gives postcode and place, as for the employee's own address.
    public int? PartnerOrdnungsNrPlz
    {
        get => _partnerOrdnungsNrPlz;
        set
        {
            // Runs only on a real change, and only when the order number is in the list. A null or
            // unknown number leaves the postcode and place as they are.
            if (SetProperty(ref _partnerOrdnungsNrPlz, value) && ListPlz.FirstOrDefault(f => f.ASYPZONrp == value) is ASYMOPlz lPlz)
            {
                PartnerPlz = lPlz.ASYPZPlz.ToString();
                PartnerOrt = lPlz.ASYPZOrt27;
            }
        }
    }

    private string _partnerOrt = string.Empty;
    public string PartnerOrt { get => _partnerOrt; set => SetProperty(ref _partnerOrt, value); }

    /// <summary>
    /// Starts false, and with no income given the page is valid without further input.
    /// </summary>
    private bool? _qstPartnerEinkommenAuswahl = false;
    public bool? QSTPartnerEinkommenAuswahl { get => _qstPartnerEinkommenAuswahl; set { if (SetProperty(ref _qstPartnerEinkommenAuswahl, value)) Pruefen(); } }

    private AOLOPartnerEinkommen _qstPartnerEinkommenSelectedItem;
    public AOLOPartnerEinkommen QSTPartnerEinkommenSelectedItem { get => _qstPartnerEinkommenSelectedItem; set { if (SetProperty(ref _qstPartnerEinkommenSelectedItem, value)) Pruefen(); } }

    private AOLOBeschaeftigung _qstPartnerBeschaeftigungSelectedItem;
    public AOLOBeschaeftigung QSTPartnerBeschaeftigungSelectedItem { get => _qstPartnerBeschaeftigungSelectedItem; set { if (SetProperty(ref _qstPartnerBeschaeftigungSelectedItem, value)) Pruefen(); } }

    private ASYMOKantone _selectedPartnerArbeitsortkanton;
    public ASYMOKantone SelectedPartnerArbeitsortkanton { get => _selectedPartnerArbeitsortkanton; set { if (SetProperty(ref _selectedPartnerArbeitsortkanton, value)) Pruefen(); } }

    private ASYMOStaaten _selectedPartnerArbeitsortLand;
    public ASYMOStaaten SelectedPartnerArbeitsortLand { get => _selectedPartnerArbeitsortLand; set { if (SetProperty(ref _selectedPartnerArbeitsortLand, value)) Pruefen(); } }

    private DateTime? _partnerTaetigkeitBeginn;
    public DateTime? PartnerTaetigkeitBeginn { get => _partnerTaetigkeitBeginn; set { if (SetProperty(ref _partnerTaetigkeitBeginn, value)) Pruefen(); } }

    private DateTime? _partnerTaetigkeitEnde;
    /// <summary>
    /// The end of the activity is optional; Pruefen checks only the start.
    /// </summary>
    public DateTime? PartnerTaetigkeitEnde { get => _partnerTaetigkeitEnde; set { if (SetProperty(ref _partnerTaetigkeitEnde, value)) Pruefen(); } }

    public UCMitarbeiterQSTPartnerAngabenViewModel()
    {
        // Valid from the start, because Pruefen runs only after a watched field changes and no
        // income is given yet.
        AllPropertiesValid = true;
        LoadedCommand = new RelayCommand(OnLoaded);
    }

    /// <summary>
    /// On the first load the page takes the partner data of the record being edited.
    /// </summary>
    private void OnLoaded()
    {
        // Read on every load, before the first-load guard, so the header follows changes made on
        // the first page.
        Header = ParentViewModel?.MMitarbeiterQSTErfassungsGrundViewModel?.GetHeader() ?? string.Empty;
        if (MErstesMalLaden)
            return;
        MErstesMalLaden = true;

        // Every value below falls back to its default when the parent or its record is null; for
        // example, the same-address flag becomes true.
        AMAMOLOMitarbeiterQST lQST = ParentViewModel?.MMitarbeiterQST;
        PartnerName = lQST?.AMAMQSTPartnerName ?? string.Empty;
        PartnerVorname = lQST?.AMAMQSTPartnerVorname ?? string.Empty;
        PartnerGeburtsdatum = lQST?.AMAMQSTPartnerGeburtsdatum;
        PartnerSozVerNrUnbekannt = lQST?.AMAMQSTPartnerSozVerNrUnbekannt ?? false;
        PartnerSozialversicherungsNr = lQST?.AMAMQSTPartnerSozialversicherungsNr ?? string.Empty;
        PartnerGleicheAdresse = lQST?.AMAMQSTPartnerGleicheAdresse ?? true;
        PartnerZusatz = lQST?.AMAMQSTPartnerZusatz ?? string.Empty;
        PartnerStrasse = lQST?.AMAMQSTPartnerStrasse ?? string.Empty;
        PartnerPostfach = lQST?.AMAMQSTPartnerPostfach ?? string.Empty;
        SelectedPartnerLand = ListAdressStaaten?.FirstOrDefault(f => f.ASYSTStaatCode == lQST?.AMAMQSTPartnerLandCD);
        // Order matters here. The stored postcode is set first, then the order-number setter may
        // overwrite the postcode and place from the list, and the stored place, set last, wins
        // over the list's place.
        PartnerPlz = lQST?.AMAMQSTPartnerPlz ?? string.Empty;
        PartnerOrdnungsNrPlz = lQST?.AMAMQSTPartnerOrdnungsNrPlz;
        PartnerOrt = lQST?.AMAMQSTPartnerOrt ?? string.Empty;
        // Each of these setters runs Pruefen, so validity is settled by the last of them. The
        // income choice is set before its kind and details.
        QSTPartnerEinkommenAuswahl = lQST?.AMAMQSTPartnerEinkommenAuswahl ?? false;
        // With no record the match compares each ID with null and finds nothing, so the selection
        // stays empty.
        QSTPartnerEinkommenSelectedItem = ListQSTPartnerEinkommen.Find(f => f.ID == lQST?.AMAMQSTPartnerEinkommen);
        QSTPartnerBeschaeftigungSelectedItem = ListQSTPartnerBeschaeftigung.Find(f => f.ID == lQST?.AMAMQSTPartnerBeschaeftigung);
        // The canton and country of the place of work are matched by code. A code not in the list
        // leaves the selection null.
        SelectedPartnerArbeitsortkanton = ListKanton?.FirstOrDefault(f => f.ASYKAKantonCode == lQST?.AMAMQSTPartnerArbeitsortkantonCD);
        SelectedPartnerArbeitsortLand = ListStaaten?.FirstOrDefault(f => f.ASYSTStaatCode == lQST?.AMAMQSTPartnerArbeitsortLandCD);
        PartnerTaetigkeitBeginn = lQST?.AMAMQSTPartnerTaetigkeitBeginn;
        PartnerTaetigkeitEnde = lQST?.AMAMQSTPartnerTaetigkeitEnde;
    }

    /// <summary>
    /// With the income given its kind is needed; work income (with or without an annuity) also
    /// needs the employment, a place of work and the start of the activity.
    /// </summary>
    private void Pruefen()
    {
        // Work income means either of the two wage kinds, with or without an annuity.
        bool lArbeit = QSTPartnerEinkommenSelectedItem?.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumPartnerEinkommen.LohnOderErstazeinkommen ||
            QSTPartnerEinkommenSelectedItem?.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumPartnerEinkommen.LohnOderErstazeinkommenUndRente;
        // Any income choice other than a ticked one (false or null) is valid. Otherwise a kind is
        // needed, and work income also needs the employment, a canton or a country, and the start
        // date. For example, wage income with employment and canton but no start date stays
        // invalid.
        AllPropertiesValid = QSTPartnerEinkommenAuswahl != true ||
            (QSTPartnerEinkommenSelectedItem != null &&
             (!lArbeit || (QSTPartnerBeschaeftigungSelectedItem != null && (SelectedPartnerArbeitsortkanton != null || SelectedPartnerArbeitsortLand != null) && PartnerTaetigkeitBeginn != null)));
        // Next is allowed exactly when the page is valid.
        CanNext = AllPropertiesValid;
    }
}
