using GalneLor.Resources.Resources;
using GalneLor.Lohn.Version_4;

using CommunityToolkit.Mvvm.Input;

using System;
using System.Collections.Generic;
using System.Linq;

namespace GalneLor.Lohn;

/// <summary>
/// Second page of the QST correction wizard: what the call brings along, shown before the values
/// are entered: for a correction from an ELM result its warnings and information and the date up
/// to which changes were taken into account; otherwise nothing is shown and the page only leads
/// on.
/// </summary>
public class UCQSTKorrekturGrunddaten02ViewModel : WizardSeiteBaseQuellensteuerKorrekturErstellen
{
    public WIQuellensteuerKorrekturErstellenViewModel ParentViewModel { get; set; }

    public RelayCommand LoadedCommand { get; }

    private List<string> _listHinweise = new();
    public List<string> ListHinweise { get => _listHinweise; set => SetProperty(ref _listHinweise, value); }

    private DateTime? _aenderungBeruecksichtigtBis;
    public DateTime? AenderungBeruecksichtigtBis { get => _aenderungBeruecksichtigtBis; set => SetProperty(ref _aenderungBeruecksichtigtBis, value); }

    public UCQSTKorrekturGrunddaten02ViewModel()
    {
        Header = AOResource.TXT_Grndlagen_QST_Korrektur;
        LoadedCommand = new RelayCommand(() => { if (MDatenNeuLesen) InitData(); });
    }

    public void InitData()
    {
        AOLOStrukturen.AALStructQSTKorrekturWizard lStart = ParentViewModel?.StartStrucQSTKorrektur;
        IEnumerable<NotificationType1> lMeldungen = (lStart?.ListWarnung ?? new List<NotificationType1>()).Concat(lStart?.ListInformation ?? new List<NotificationType1>());
        ListHinweise = lMeldungen.Select(s => s.Description).ToList();
        AenderungBeruecksichtigtBis = lStart?.AenderungBeruecksichtigtBis;
        MErstesMalLaden = false;
        MDatenNeuLesen = false;
    }
}
