/*
 * Holds the residence status, the foreign and weekly-stay addresses, and the QST municipality and
 * canton for the employee QST record, and decides when the wizard may move on. OnLoaded fills the
 * fields once from the parent's record, and later loads only refresh the header. A change to the
 * status, the foreign country or the canton runs Pruefen. Pruefen shows or hides the municipality
 * picker, takes the canton from the employee's home or from the chosen municipality, and sets
 * AllPropertiesValid and CanNext. Pruefen writes QSTKantonCD, whose setter calls Pruefen again, so
 * a canton change ends one pass and the nested pass does the validation.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

using CommunityToolkit.Mvvm.Input;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn;

/// <summary>
/// Page of the employee QST wizard for the residence and the QST municipality: residence status
/// (Switzerland, abroad as daily or weekly stayer), the foreign address or the weekly stay
/// address, and the municipality and canton the tax goes to. Written from the summary page and
/// the wizard, which read these members.
/// </summary>
public class UCMitarbeiterQSTGemeindeViewModel : WizardSeiteBaseMitarbeiterQST
{
    /// <summary>
    /// Must be set before the page loads. Every read goes through ?., so without it the page starts
    /// as a new record with residence in Switzerland and an empty canton.
    /// </summary>
    public WIMitarbeiterQSTErstellenViewModel ParentViewModel { get; set; }

    public override string Description => AOResource.TXT_QSTMitarbeiter_Wizzard_Desc_Gemeinde;

    public RelayCommand LoadedCommand { get; }

    /// <summary>
    /// The choice lists are taken once, when the page is created. The municipality list serves both
    /// the home lookup in Pruefen and the picker.
    /// </summary>
    public List<AOLOQSTAufenthalter> ListQSTAufenthaltsStatus { get; } = AOLOQSTAufenthalter.GetListQSTAufenthalter();
    public ObservableCollection<ASYMOStaaten> ListAdressStaaten { get; } = AALGlobal.GLListLand;
    public List<ASYMOStrukGemeinde> ListQSTGemeinde { get; } = AALGlobal.GLListGemeinden;

    private AOLOQSTAufenthalter _qstAufenthaltsStatusSelectedItem;
    /// <summary>
    /// Pruefen runs only when SetProperty reports a real change. The country and canton setters
    /// follow the same rule.
    /// </summary>
    public AOLOQSTAufenthalter QSTAufenthaltsStatusSelectedItem { get => _qstAufenthaltsStatusSelectedItem; set { if (SetProperty(ref _qstAufenthaltsStatusSelectedItem, value)) Pruefen(); } }

    private int? _qstWohnsitzSchweizOrdnungsNrPlz;
    public int? QSTWohnsitzSchweizOrdnungsNrPlz { get => _qstWohnsitzSchweizOrdnungsNrPlz; set => SetProperty(ref _qstWohnsitzSchweizOrdnungsNrPlz, value); }

    private ASYMOStaaten _qstWohnsitzAuslandSelectedAdressStaat;
    public ASYMOStaaten QSTWohnsitzAuslandSelectedAdressStaat { get => _qstWohnsitzAuslandSelectedAdressStaat; set { if (SetProperty(ref _qstWohnsitzAuslandSelectedAdressStaat, value)) Pruefen(); } }

    private string _qstWohnsitzAuslandPlz = string.Empty;
    public string QSTWohnsitzAuslandPlz { get => _qstWohnsitzAuslandPlz; set => SetProperty(ref _qstWohnsitzAuslandPlz, value); }

    private string _qstWohnsitzAuslandOrt = string.Empty;
    public string QSTWohnsitzAuslandOrt { get => _qstWohnsitzAuslandOrt; set => SetProperty(ref _qstWohnsitzAuslandOrt, value); }

    private string _qstWochenAufAdrZusatz = string.Empty;
    public string QSTWochenAufAdrZusatz { get => _qstWochenAufAdrZusatz; set => SetProperty(ref _qstWochenAufAdrZusatz, value); }

    private string _qstWochenAufAdrStrasse = string.Empty;
    public string QSTWochenAufAdrStrasse { get => _qstWochenAufAdrStrasse; set => SetProperty(ref _qstWochenAufAdrStrasse, value); }

    private string _qstWochenAufAdrPostfach = string.Empty;
    public string QSTWochenAufAdrPostfach { get => _qstWochenAufAdrPostfach; set => SetProperty(ref _qstWochenAufAdrPostfach, value); }

    private int? _qstWochenAufAdrOrdnungsNrPlz;
    public int? QSTWochenAufAdrOrdnungsNrPlz { get => _qstWochenAufAdrOrdnungsNrPlz; set => SetProperty(ref _qstWochenAufAdrOrdnungsNrPlz, value); }

    /// <summary>
    /// Starts collapsed, so a municipality set before Pruefen has run does not touch the canton.
    /// </summary>
    private Visibility _visibilityQSTGemeindeAuswahl = Visibility.Collapsed;
    public Visibility VisibilityQSTGemeindeAuswahl { get => _visibilityQSTGemeindeAuswahl; set => SetProperty(ref _visibilityQSTGemeindeAuswahl, value); }

    private ASYMOStrukGemeinde _selectedQSTGemeinde;
    public ASYMOStrukGemeinde SelectedQSTGemeinde
    {
        get => _selectedQSTGemeinde;
        set
        {
            // The choice decides the canton only while the picker is shown; with residence in
            // Switzerland the canton comes from the employee. Clearing the choice empties the
            // canton, and the canton setter then makes the page invalid.
            if (SetProperty(ref _selectedQSTGemeinde, value) && VisibilityQSTGemeindeAuswahl == Visibility.Visible)
            {
                QSTKantonCD = value?.KantonCD ?? string.Empty;
            }
        }
    }

    private string _qstGemeindeText = string.Empty;
    public string QSTGemeindeText { get => _qstGemeindeText; set => SetProperty(ref _qstGemeindeText, value); }

    private string _qstKantonCD = string.Empty;
    public string QSTKantonCD { get => _qstKantonCD; set { if (SetProperty(ref _qstKantonCD, value)) Pruefen(); } }

    public UCMitarbeiterQSTGemeindeViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
    }

    /// <summary>
    /// On the first load the page takes the residence of the record being edited; a new record
    /// starts with residence in Switzerland at the employee's address.
    /// </summary>
    private void OnLoaded()
    {
        // Read on every load, before the first-load guard, so the header follows changes made on
        // the first page.
        Header = ParentViewModel?.MMitarbeiterQSTErfassungsGrundViewModel?.GetHeader() ?? string.Empty;
        if (MErstesMalLaden)
            return;
        MErstesMalLaden = true;

        AMAMOLOMitarbeiterQST lQST = ParentViewModel?.MMitarbeiterQST;
        // A stored status that is null or 0 counts as residence in Switzerland, so a new record
        // with no status gets WohnsitzSchweiz.
        int lStatus = lQST?.AMAMQSTWohnsitzStatus > 0 ? lQST.AMAMQSTWohnsitzStatus.Value : (int)AMAMOLOMitarbeiter.AMAMOEnumQSTWohnsitz.WohnsitzSchweiz;
        // The country setter already runs Pruefen while no status is chosen, which counts as not
        // Swiss and shows the picker. Setting the status below settles visibility and validity
        // again.
        QSTWohnsitzAuslandSelectedAdressStaat = ListAdressStaaten?.FirstOrDefault(f => f.ASYSTStaatCode == lQST?.AMAMQSTWohnsitzLandCD);
        QSTWohnsitzAuslandPlz = lQST?.AMAMQSTWohnsitzPlz ?? string.Empty;
        QSTWohnsitzAuslandOrt = lQST?.AMAMQSTWohnsitzOrt ?? string.Empty;
        QSTWochenAufAdrZusatz = lQST?.AMAMQSTWochenAufAdrZusatz ?? string.Empty;
        QSTWochenAufAdrStrasse = lQST?.AMAMQSTWochenAufAdrStrasse ?? string.Empty;
        QSTWochenAufAdrPostfach = lQST?.AMAMQSTWochenAufAdrPostfach ?? string.Empty;
        QSTWochenAufAdrOrdnungsNrPlz = lQST?.AMAMQSTWochenAufAdrOrdnungsNrPlz;
        // A status missing from the list leaves the selection null, which Pruefen treats as
        // residence abroad and as invalid.
        QSTAufenthaltsStatusSelectedItem = ListQSTAufenthaltsStatus.Find(f => f.ID == lStatus);
        // Pruefen set the visibility for the status just chosen, so the stored municipality comes
        // back only for residence abroad. Its setter then copies the canton.
        if (VisibilityQSTGemeindeAuswahl == Visibility.Visible && lQST?.AMAMQSTGemeindeNr > 0)
        {
            SelectedQSTGemeinde = ListQSTGemeinde?.Find(f => f.GemeindeNr == lQST.AMAMQSTGemeindeNr);
        }
    }

    /// <summary>
    /// With residence in Switzerland the QST municipality is the employee's home municipality;
    /// living abroad it is chosen from the list (the municipality of the place of work).
    /// </summary>
    private void Pruefen()
    {
        bool lSchweiz = QSTAufenthaltsStatusSelectedItem?.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTWohnsitz.WohnsitzSchweiz;
        VisibilityQSTGemeindeAuswahl = lSchweiz ? Visibility.Collapsed : Visibility.Visible;
        if (lSchweiz)
        {
            AMAMOLOMitarbeiter lMitarbeiter = ParentViewModel?.StartMitarbeiter;
            // If the employee or the home municipality number is not in the list, the municipality
            // text stays empty.
            ASYMOStrukGemeinde lGemeinde = ListQSTGemeinde?.Find(f => f.GemeindeNr == lMitarbeiter?.AMAMIGemeindeNr);
            QSTWohnsitzSchweizOrdnungsNrPlz = lMitarbeiter?.AMAMIOrdnungsNrPlz;
            QSTGemeindeText = lGemeinde?.DisplayText ?? string.Empty;
            // On a canton change the setter reruns Pruefen, which now finds the canton equal and
            // validates; returning here leaves the validation to that nested pass. Example: the
            // canton is empty and the home canton is ZH, so it is set to ZH, the nested pass
            // validates, and the outer pass ends.
            if (QSTKantonCD != (lMitarbeiter?.AMAMIWohnkantonCD ?? string.Empty))
            {
                QSTKantonCD = lMitarbeiter?.AMAMIWohnkantonCD ?? string.Empty;
                return;
            }
        }
        else if (SelectedQSTGemeinde != null && QSTKantonCD != SelectedQSTGemeinde.KantonCD)
        {
            // Residence abroad follows the same pattern: the chosen municipality's canton is taken
            // and the nested pass validates. With no municipality chosen, the canton stays as it
            // was.
            QSTKantonCD = SelectedQSTGemeinde.KantonCD;
            return;
        }
        // The page needs a status and a canton. Residence in Switzerland or a weekly stay abroad
        // needs nothing more; any other status abroad also needs the foreign country.
        AllPropertiesValid = QSTAufenthaltsStatusSelectedItem != null && !string.IsNullOrEmpty(QSTKantonCD) &&
            (lSchweiz || QSTAufenthaltsStatusSelectedItem.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTWohnsitz.ImAuslandWochenaufenthalter || QSTWohnsitzAuslandSelectedAdressStaat != null);
        CanNext = AllPropertiesValid;
    }

    /// <summary>
    /// Municipality number the record keeps: the home municipality or the chosen one.
    /// </summary>
    public int? QSTGemeindeNr => VisibilityQSTGemeindeAuswahl == Visibility.Visible ? SelectedQSTGemeinde?.GemeindeNr : ParentViewModel?.StartMitarbeiter?.AMAMIGemeindeNr;
}
