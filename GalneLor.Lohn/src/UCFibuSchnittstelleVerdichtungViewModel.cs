/*
 * Turns the saved Fibu interface settings into the page's choices and lets the user change them:
 * two groups of flags, one for payroll lines and one for payout lines, and beside them the fixed
 * posting texts, free texts and text types that belong to each choice. The Loaded command runs
 * InitData only while MDatenNeuLesen is set, and InitData clears that flag. Missing settings at
 * any level fall back to no condensing, empty free texts, the generic payout text and the first
 * entry of each text type list.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

using CommunityToolkit.Mvvm.Input;

using System.Collections.Generic;
using System.Linq;

namespace GalneLor.Lohn;

/// <summary>
/// Condensing page of the Fibu posting wizard: how the payroll lines (none, per account pair, per
/// wage type, per employee and wage type) and the payout lines (none, per account pair, per
/// employee) are summed up, and which posting texts the summed lines get. The choices start from
/// the user's last Fibu export settings; the bookings page builds the lines from them.
/// </summary>
public class UCFibuSchnittstelleVerdichtungViewModel : WizardSeiteBaseBuchungsbelegErstellen
{
    public WIAOBuchungsbelegErstellenWizardViewModel ParentViewModel { get; set; }

    /// <summary>
    /// The three text type lists are built once per page instance and hold the choices for the
    /// matching SelectedItem properties; InitData uses entry 0 as the fallback, so each list must
    /// hold at least one entry.
    /// </summary>
    public List<AOLOFibuBuchungstextTypLohndatenLohnart> ListBuchungstextLohndatenLohnart { get; } = AOLOFibuBuchungstextTypLohndatenLohnart.GetListFibuBuchungstextTypLohndatenLohnartTyp();
    public List<AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart> ListBuchungstextLohndatenMitarbeiterLohnart { get; } = AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart.GetListFibuBuchungstextTypLohndatenMitarbeiterLohnartTyp();
    public List<AOLOFibuBuchungstextTypAuszahlungmMtarbeiter> ListBuchungstextAuszahlungMitarbeiter { get; } = AOLOFibuBuchungstextTypAuszahlungmMtarbeiter.GetListFibuBuchungstextTypAuzahlungMitarbeiterTyp();

    /// <summary>
    /// Payroll condensing flags. The setters only store and notify and do not clear the other
    /// flags; only InitData sets all four together, with Keine true exactly when none of the other
    /// three matched.
    /// </summary>
    private bool _isCheckedVerdichtungKeine;
    public bool IsCheckedVerdichtungKeine { get => _isCheckedVerdichtungKeine; set => SetProperty(ref _isCheckedVerdichtungKeine, value); }
    private bool _isCheckedVerdichtungFibuKonto;
    public bool IsCheckedVerdichtungFibuKonto { get => _isCheckedVerdichtungFibuKonto; set => SetProperty(ref _isCheckedVerdichtungFibuKonto, value); }
    private bool _isCheckedVerdichtungLohnart;
    public bool IsCheckedVerdichtungLohnart { get => _isCheckedVerdichtungLohnart; set => SetProperty(ref _isCheckedVerdichtungLohnart, value); }
    private bool _isCheckedVerdichtungMitarbeiterLohnart;
    public bool IsCheckedVerdichtungMitarbeiterLohnart { get => _isCheckedVerdichtungMitarbeiterLohnart; set => SetProperty(ref _isCheckedVerdichtungMitarbeiterLohnart, value); }

    /// <summary>
    /// Payout condensing flags, handled like the payroll ones: InitData sets all three, and Keine
    /// is true only when neither Wrg nor Mitarbeiter matched.
    /// </summary>
    private bool _isCheckedVerdichtungAuszahlungKeine;
    public bool IsCheckedVerdichtungAuszahlungKeine { get => _isCheckedVerdichtungAuszahlungKeine; set => SetProperty(ref _isCheckedVerdichtungAuszahlungKeine, value); }
    private bool _isCheckedVerdichtungAuszahlungWrg;
    public bool IsCheckedVerdichtungAuszahlungWrg { get => _isCheckedVerdichtungAuszahlungWrg; set => SetProperty(ref _isCheckedVerdichtungAuszahlungWrg, value); }
    private bool _isCheckedVerdichtungAuszahlungMitarbeiter;
    public bool IsCheckedVerdichtungAuszahlungMitarbeiter { get => _isCheckedVerdichtungAuszahlungMitarbeiter; set => SetProperty(ref _isCheckedVerdichtungAuszahlungMitarbeiter, value); }

    /// <summary>
    /// Text for payroll lines condensed per Fibu account pair, and the free text for condensing per
    /// wage type; the selected items below choose the text type for the wage type variant and for
    /// the employee and wage type variant.
    /// </summary>
    private string _buchungstextFibuKonto = string.Empty;
    public string BuchungstextFibuKonto { get => _buchungstextFibuKonto; set => SetProperty(ref _buchungstextFibuKonto, value); }
    private string _freierTextLohndatenLohnart = string.Empty;
    public string FreierTextLohndatenLohnart { get => _freierTextLohndatenLohnart; set => SetProperty(ref _freierTextLohndatenLohnart, value); }
    private AOLOFibuBuchungstextTypLohndatenLohnart _buchngstextLohndatenLohnartSelectedItem;
    public AOLOFibuBuchungstextTypLohndatenLohnart BuchngstextLohndatenLohnartSelectedItem { get => _buchngstextLohndatenLohnartSelectedItem; set => SetProperty(ref _buchngstextLohndatenLohnartSelectedItem, value); }
    private AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart _buchngstextLohndatenMitarbeiterLohnartSelectedItem;
    public AOLOFibuBuchungstextTypLohndatenMitarbeiterLohnart BuchngstextLohndatenMitarbeiterLohnartSelectedItem { get => _buchngstextLohndatenMitarbeiterLohnartSelectedItem; set => SetProperty(ref _buchngstextLohndatenMitarbeiterLohnartSelectedItem, value); }

    /// <summary>
    /// Payout texts come in three kinds, wage payment, advance and repayment. Each kind has a text
    /// for condensing per account pair and a free text for condensing per employee, where the
    /// selected text type also applies.
    /// </summary>
    private string _buchungstextAuszahlungFibuKontoLohn = string.Empty;
    public string BuchungstextAuszahlungFibuKontoLohn { get => _buchungstextAuszahlungFibuKontoLohn; set => SetProperty(ref _buchungstextAuszahlungFibuKontoLohn, value); }
    private string _buchungstextAuszahlungFibuKontoVorschuss = string.Empty;
    public string BuchungstextAuszahlungFibuKontoVorschuss { get => _buchungstextAuszahlungFibuKontoVorschuss; set => SetProperty(ref _buchungstextAuszahlungFibuKontoVorschuss, value); }
    private string _buchungstextAuszahlungFibuKontoRueckzahlung = string.Empty;
    public string BuchungstextAuszahlungFibuKontoRueckzahlung { get => _buchungstextAuszahlungFibuKontoRueckzahlung; set => SetProperty(ref _buchungstextAuszahlungFibuKontoRueckzahlung, value); }
    private AOLOFibuBuchungstextTypAuszahlungmMtarbeiter _buchngstextAuszahlungMitarbeiterSelectedItem;
    public AOLOFibuBuchungstextTypAuszahlungmMtarbeiter BuchngstextAuszahlungMitarbeiterSelectedItem { get => _buchngstextAuszahlungMitarbeiterSelectedItem; set => SetProperty(ref _buchngstextAuszahlungMitarbeiterSelectedItem, value); }
    private string _freierTextAuszahlungMitarbeiterLohn = string.Empty;
    public string FreierTextAuszahlungMitarbeiterLohn { get => _freierTextAuszahlungMitarbeiterLohn; set => SetProperty(ref _freierTextAuszahlungMitarbeiterLohn, value); }
    private string _freierTextAuszahlungMitarbeiterVorschuss = string.Empty;
    public string FreierTextAuszahlungMitarbeiterVorschuss { get => _freierTextAuszahlungMitarbeiterVorschuss; set => SetProperty(ref _freierTextAuszahlungMitarbeiterVorschuss, value); }
    private string _freierTextAuszahlungMitarbeiterRueckzahlung = string.Empty;
    public string FreierTextAuszahlungMitarbeiterRueckzahlung { get => _freierTextAuszahlungMitarbeiterRueckzahlung; set => SetProperty(ref _freierTextAuszahlungMitarbeiterRueckzahlung, value); }

    public RelayCommand LoadedCommand { get; }

    public UCFibuSchnittstelleVerdichtungViewModel()
    {
        Header = AOResource.TXT_Buchungsbeleg_GalneLor_Fibu_verbuchen;
        // Loaded fires each time the page is shown. Without this guard, every return to the page
        // would overwrite the user's choices with the saved ones.
        LoadedCommand = new RelayCommand(() => { if (MDatenNeuLesen) InitData(); });
    }

    /// <summary>
    /// Sets the choices from the saved settings; with none saved, nothing is condensed.
    /// </summary>
    public void InitData()
    {
        // Any level of this settings path may be null; a null anywhere makes lKonfig null, and
        // every value below then takes its fallback.
        AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle lKonfig = AALGlobal.GLBenutzerMandantKonfigurationen?.LOHNBenutzerMandantKonfigurationen?.FibuSchnittstelle;
        // 0 is used when nothing is saved. Any value that matches none of the three enum members,
        // 0 included, leaves only Keine set. Example: a saved Lohnart value sets
        // IsCheckedVerdichtungLohnart true, the other two false, and therefore Keine false.
        int lLohn = lKonfig?.Lohndaten?.VerdichtungsTyp ?? 0;
        IsCheckedVerdichtungFibuKonto = lLohn == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypLohndaten.FibuKonto;
        IsCheckedVerdichtungLohnart = lLohn == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypLohndaten.Lohnart;
        IsCheckedVerdichtungMitarbeiterLohnart = lLohn == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypLohndaten.MitarbeiterLohnart;
        IsCheckedVerdichtungKeine = !IsCheckedVerdichtungFibuKonto && !IsCheckedVerdichtungLohnart && !IsCheckedVerdichtungMitarbeiterLohnart;
        // A saved empty string stays empty; only a null value takes the fallback.
        BuchungstextFibuKonto = lKonfig?.Lohndaten?.FibuKontoBuchungstext ?? string.Empty;
        FreierTextLohndatenLohnart = lKonfig?.Lohndaten?.LohnartFreierText ?? string.Empty;
        // The saved type ID is matched against the list's IDs. With no settings the comparison is
        // against null and finds nothing, as does an ID no longer in the list, so the first entry
        // is chosen.
        BuchngstextLohndatenLohnartSelectedItem = ListBuchungstextLohndatenLohnart.FirstOrDefault(f => f.ID == lKonfig?.Lohndaten?.LohnartBuchungsTyp) ?? ListBuchungstextLohndatenLohnart[0];
        BuchngstextLohndatenMitarbeiterLohnartSelectedItem = ListBuchungstextLohndatenMitarbeiterLohnart.FirstOrDefault(f => f.ID == lKonfig?.Lohndaten?.MitarbeiterBuchungsTyp) ?? ListBuchungstextLohndatenMitarbeiterLohnart[0];

        int lAusz = lKonfig?.Auszahlungen?.VerdichtungsTyp ?? 0;
        IsCheckedVerdichtungAuszahlungWrg = lAusz == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypAuszahlung.FibuKonto;
        IsCheckedVerdichtungAuszahlungMitarbeiter = lAusz == (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumFibuVerdichtungsTypAuszahlung.Mitarbeiter;
        IsCheckedVerdichtungAuszahlungKeine = !IsCheckedVerdichtungAuszahlungWrg && !IsCheckedVerdichtungAuszahlungMitarbeiter;
        // Unlike the free texts, the three per-account payout texts fall back to the generic
        // payout resource text rather than to an empty string.
        BuchungstextAuszahlungFibuKontoLohn = lKonfig?.Auszahlungen?.FibuKontoBuchungstextLohnZahlung ?? AOResource.TXT_Auszahlung;
        BuchungstextAuszahlungFibuKontoVorschuss = lKonfig?.Auszahlungen?.FibuKontoBuchungstextVorschuss ?? AOResource.TXT_Auszahlung;
        BuchungstextAuszahlungFibuKontoRueckzahlung = lKonfig?.Auszahlungen?.FibuKontoBuchungstextRueckzahlung ?? AOResource.TXT_Auszahlung;
        BuchngstextAuszahlungMitarbeiterSelectedItem = ListBuchungstextAuszahlungMitarbeiter.FirstOrDefault(f => f.ID == lKonfig?.Auszahlungen?.MitarbeiterBuchungsTyp) ?? ListBuchungstextAuszahlungMitarbeiter[0];
        FreierTextAuszahlungMitarbeiterLohn = lKonfig?.Auszahlungen?.MitarbeiterFreierTextLohnZahlung ?? string.Empty;
        FreierTextAuszahlungMitarbeiterVorschuss = lKonfig?.Auszahlungen?.MitarbeiterFreierTextVorschuss ?? string.Empty;
        FreierTextAuszahlungMitarbeiterRueckzahlung = lKonfig?.Auszahlungen?.MitarbeiterFreierTextRueckzahlung ?? string.Empty;
        // Clearing MDatenNeuLesen is what stops the Loaded command from rereading the settings the
        // next time the page is shown.
        MDatenNeuLesen = false;
        MErstesMalLaden = false;
    }
}
