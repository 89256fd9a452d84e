using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

using CommunityToolkit.Mvvm.Input;

using System.Collections.Generic;

namespace GalneLor.Lohn;

/// <summary>
/// Page of the employee QST wizard for the settlement method: how the rate is determined
/// (tariff code, predefined category, open category), the tariff group, the open category and the
/// given rate. Written from the summary page and the wizard, which read these members.
/// </summary>
public class UCMitarbeiterQSTAbrechnungsverfahrenViewModel : WizardSeiteBaseMitarbeiterQST
{
    public WIMitarbeiterQSTErstellenViewModel ParentViewModel { get; set; }

    public override string Description => AOResource.TXT_QSTMitarbeiter_Wizzard_Desc_Abrechungsverfahren;

    public RelayCommand LoadedCommand { get; }

    public List<AOLOQSTSteuersatzBestimmungTyp> ListQSTSteuersatzBestimmung { get; } = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(true, false);
    public List<AOLOQSTTarifgruppe> ListQSTTarifgruppe { get; } = AOLOQSTTarifgruppe.GetListQSTTarifgruppeNeu();

    private AOLOQSTSteuersatzBestimmungTyp _selectedQSTSteuersatzBestimmung;
    public AOLOQSTSteuersatzBestimmungTyp SelectedQSTSteuersatzBestimmung { get => _selectedQSTSteuersatzBestimmung; set { if (SetProperty(ref _selectedQSTSteuersatzBestimmung, value)) Pruefen(); } }

    private AOLOQSTTarifgruppe _qstTarifgruppeSelectedItem;
    public AOLOQSTTarifgruppe QSTTarifgruppeSelectedItem { get => _qstTarifgruppeSelectedItem; set { if (SetProperty(ref _qstTarifgruppeSelectedItem, value)) Pruefen(); } }

    private double? _qstVorgabeSatz;
    public double? QSTVorgabeSatz { get => _qstVorgabeSatz; set { if (SetProperty(ref _qstVorgabeSatz, value)) Pruefen(); } }

    private string _qstOffeneKategorie = string.Empty;
    public string QSTOffeneKategorie { get => _qstOffeneKategorie; set { if (SetProperty(ref _qstOffeneKategorie, value)) Pruefen(); } }

    public UCMitarbeiterQSTAbrechnungsverfahrenViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
    }

    /// <summary>
    /// On the first load the page takes the method of the record being edited; a new record
    /// starts with the tariff table.
    /// </summary>
    private void OnLoaded()
    {
        Header = ParentViewModel?.MMitarbeiterQSTErfassungsGrundViewModel?.GetHeader() ?? string.Empty;
        if (MErstesMalLaden)
            return;
        MErstesMalLaden = true;

        AMAMOLOMitarbeiterQST lQST = ParentViewModel?.MMitarbeiterQST;
        SelectedQSTSteuersatzBestimmung = ListQSTSteuersatzBestimmung.Find(f => !f.IsSeparator &&
            f.QSTCodeKategorieID == (lQST?.AMAMQSTSatzErmittlungsTyp == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.ManuelleErfassung ? 4 : lQST?.AMAMQSTAbrechnungsverfahren) &&
            f.QSTVordefiniertKategorieID == (lQST?.AMAMQSTVordefinierteKategorie > 0 ? lQST.AMAMQSTVordefinierteKategorie : null))
            ?? ListQSTSteuersatzBestimmung[0];
        QSTTarifgruppeSelectedItem = ListQSTTarifgruppe.Find(f => f.Code == lQST?.AMAMQSTarifgruppe);
        QSTVorgabeSatz = lQST?.AMAMQSTSatzInProzent;
        QSTOffeneKategorie = lQST?.AMAMQSTOffeneKategorie ?? string.Empty;
    }

    /// <summary>
    /// The tariff table needs a tariff group; a manual rate, a predefined or open category needs
    /// a rate; the open category also its name.
    /// </summary>
    private void Pruefen()
    {
        int lID = SelectedQSTSteuersatzBestimmung?.ID ?? 0;
        AllPropertiesValid = lID switch
        {
            (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTCodeAutomatisch => QSTTarifgruppeSelectedItem != null,
            (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTCodeManuell => QSTTarifgruppeSelectedItem != null && QSTVorgabeSatz != null,
            (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTOffeneKategorie => !string.IsNullOrEmpty(QSTOffeneKategorie) && QSTVorgabeSatz != null,
            0 => false,
            _ => QSTVorgabeSatz != null,
        };
        CanNext = AllPropertiesValid;
    }
}
