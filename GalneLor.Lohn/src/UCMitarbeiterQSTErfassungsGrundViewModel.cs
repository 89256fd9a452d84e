using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

using CommunityToolkit.Mvvm.Input;

using System.Collections.Generic;
using System.Linq;

namespace GalneLor.Lohn;

/// <summary>
/// First page of the employee QST wizard: why the record is entered (entry, change, exit, change
/// after exit), the reason of an entry or exit, and the pay period from which it applies.
/// Written from the summary page and the wizard, which read these members.
/// </summary>
public class UCMitarbeiterQSTErfassungsGrundViewModel : WizardSeiteBaseMitarbeiterQST
{
    public WIMitarbeiterQSTErstellenViewModel ParentViewModel { get; set; }

    public override string Description => AOResource.TXT_QSTMitarbeiter_Wizzard_Desc_Erfassungsgrund;

    public RelayCommand LoadedCommand { get; }

    public List<AOLOQSTEMAEintrittsGrund> ListQSTGrundEintrittTyp { get; } = AOLOQSTEMAEintrittsGrund.GetListQSTEMAEintrittsGrund();
    public List<AOLOQSTEMAAustrittsGrund> ListQSTGrundAustrittTyp { get; } = AOLOQSTEMAAustrittsGrund.GetListQSTEMAAustrittsGrund();

    private List<AOLOStrukturen.AALStrukQSTMitarbeiterAbrechnungsperiode> _listAbrechnungsPeriode = new();
    public List<AOLOStrukturen.AALStrukQSTMitarbeiterAbrechnungsperiode> ListAbrechnungsPeriode { get => _listAbrechnungsPeriode; set => SetProperty(ref _listAbrechnungsPeriode, value); }

    private AOLOStrukturen.AALStrukQSTMitarbeiterAbrechnungsperiode _selectedAbrechnungsPeriode;
    public AOLOStrukturen.AALStrukQSTMitarbeiterAbrechnungsperiode SelectedAbrechnungsPeriode { get => _selectedAbrechnungsPeriode; set { if (SetProperty(ref _selectedAbrechnungsPeriode, value)) Pruefen(); } }

    private bool? _isCheckedQSTEintritt = false;
    public bool? IsCheckedQSTEintritt { get => _isCheckedQSTEintritt; set { if (SetProperty(ref _isCheckedQSTEintritt, value)) Pruefen(); } }

    private bool? _isCheckedQSTMutation = false;
    public bool? IsCheckedQSTMutation { get => _isCheckedQSTMutation; set { if (SetProperty(ref _isCheckedQSTMutation, value)) Pruefen(); } }

    private bool? _isCheckedQSTAustritt = false;
    public bool? IsCheckedQSTAustritt { get => _isCheckedQSTAustritt; set { if (SetProperty(ref _isCheckedQSTAustritt, value)) Pruefen(); } }

    private bool? _isCheckedQSTMutationNachAustritt = false;
    public bool? IsCheckedQSTMutationNachAustritt { get => _isCheckedQSTMutationNachAustritt; set { if (SetProperty(ref _isCheckedQSTMutationNachAustritt, value)) Pruefen(); } }

    private AOLOQSTEMAEintrittsGrund _qstSelectedGrundEintrittTyp;
    public AOLOQSTEMAEintrittsGrund QSTSelectedGrundEintrittTyp { get => _qstSelectedGrundEintrittTyp; set { if (SetProperty(ref _qstSelectedGrundEintrittTyp, value)) Pruefen(); } }

    private AOLOQSTEMAAustrittsGrund _qstSelectedGrundAustrittTyp;
    public AOLOQSTEMAAustrittsGrund QSTSelectedGrundAustrittTyp { get => _qstSelectedGrundAustrittTyp; set { if (SetProperty(ref _qstSelectedGrundAustrittTyp, value)) Pruefen(); } }

    public UCMitarbeiterQSTErfassungsGrundViewModel()
    {
        // First page: nothing to go back to.
        CanBack = false;
        LoadedCommand = new RelayCommand(OnLoaded);
    }

    /// <summary>
    /// On the first load the periods of the calendar year are read and the page takes the
    /// category, reasons and period of the record being edited.
    /// </summary>
    private void OnLoaded()
    {
        Header = GetHeader();
        if (MErstesMalLaden)
            return;
        MErstesMalLaden = true;

        AMAMOLOMitarbeiterQST lQST = ParentViewModel?.MMitarbeiterQST;
        using (AOMandantLohnContextCore lDb = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
        {
            ListAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectAll(lDb, lQST?.AMAMQJJahr ?? AALGlobal.GLLOKalenderJahr, AALGlobal.GLBenutzerKonfigurationen.Sprache)
                .Select(s => new AOLOStrukturen.AALStrukQSTMitarbeiterAbrechnungsperiode { Abrechnungsperiode = s, Text = s.Bezeichnung }).ToList();
        }
        if (lQST == null)
            return;

        SelectedAbrechnungsPeriode = ListAbrechnungsPeriode.Find(f => f.Abrechnungsperiode.AMAAPPeriodeID == lQST.AMAMQPeriodeID);
        IsCheckedQSTEintritt = lQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Eintritt;
        IsCheckedQSTMutation = lQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation;
        IsCheckedQSTAustritt = lQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt;
        IsCheckedQSTMutationNachAustritt = lQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.MutationNachAustritt;
        QSTSelectedGrundEintrittTyp = ListQSTGrundEintrittTyp.Find(f => f.ID == lQST.AMAMQSTEintrittsGrund);
        QSTSelectedGrundAustrittTyp = ListQSTGrundAustrittTyp.Find(f => f.ID == lQST.AMAMQSTAustrittsGrund);
        Header = GetHeader();
    }

    /// <summary>
    /// Header of the wizard pages: the chosen category and period.
    /// </summary>
    public string GetHeader()
    {
        string lKategorie = IsCheckedQSTEintritt == true ? AOResource.TXT_Eintritt
            : IsCheckedQSTAustritt == true ? AOResource.TXT_Austritt
            : string.Empty;
        return (lKategorie + " " + (SelectedAbrechnungsPeriode?.Text ?? string.Empty)).Trim();
    }

    /// <summary>
    /// Next is offered once a period and a category are chosen, and for an entry or exit its
    /// reason.
    /// </summary>
    private void Pruefen()
    {
        bool lKategorie = IsCheckedQSTEintritt == true || IsCheckedQSTMutation == true || IsCheckedQSTAustritt == true || IsCheckedQSTMutationNachAustritt == true;
        bool lGrund = (IsCheckedQSTEintritt != true || QSTSelectedGrundEintrittTyp != null) && (IsCheckedQSTAustritt != true || QSTSelectedGrundAustrittTyp != null);
        AllPropertiesValid = SelectedAbrechnungsPeriode != null && lKategorie && lGrund;
        CanNext = AllPropertiesValid;
    }
}
