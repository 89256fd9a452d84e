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
/// Page of the employee QST wizard for the partner: whether the partner's income is given, its
/// kind and, for work income, the employment, the place of work (canton or country) and the
/// period of the activity. Written from the summary page and the wizard, which read these
/// members.
/// </summary>
public class UCMitarbeiterQSTPartnerAngabenViewModel : WizardSeiteBaseMitarbeiterQST
{
    public WIMitarbeiterQSTErstellenViewModel ParentViewModel { get; set; }

    public override string Description => AOResource.TXT_QSTMitarbeiter_Wizzard_Desc_PartnerAngaben;

    public RelayCommand LoadedCommand { get; }

    public List<AOLOPartnerEinkommen> ListQSTPartnerEinkommen { get; } = AOLOPartnerEinkommen.GetListPartnerEinkommen();
    public List<AOLOBeschaeftigung> ListQSTPartnerBeschaeftigung { get; } = AOLOBeschaeftigung.GetListBeschaeftigung();
    public ObservableCollection<ASYMOKantone> ListKanton { get; } = AALGlobal.GLListKantoneOhneEX;
    public ObservableCollection<ASYMOStaaten> ListStaaten { get; } = AALGlobal.GLListStaaten;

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
    public DateTime? PartnerTaetigkeitEnde { get => _partnerTaetigkeitEnde; set { if (SetProperty(ref _partnerTaetigkeitEnde, value)) Pruefen(); } }

    public UCMitarbeiterQSTPartnerAngabenViewModel()
    {
        AllPropertiesValid = true;
        LoadedCommand = new RelayCommand(OnLoaded);
    }

    /// <summary>
    /// On the first load the page takes the partner data of the record being edited.
    /// </summary>
    private void OnLoaded()
    {
        Header = ParentViewModel?.MMitarbeiterQSTErfassungsGrundViewModel?.GetHeader() ?? string.Empty;
        if (MErstesMalLaden)
            return;
        MErstesMalLaden = true;

        AMAMOLOMitarbeiterQST lQST = ParentViewModel?.MMitarbeiterQST;
        QSTPartnerEinkommenAuswahl = lQST?.AMAMQSTPartnerEinkommenAuswahl ?? false;
        QSTPartnerEinkommenSelectedItem = ListQSTPartnerEinkommen.Find(f => f.ID == lQST?.AMAMQSTPartnerEinkommen);
        QSTPartnerBeschaeftigungSelectedItem = ListQSTPartnerBeschaeftigung.Find(f => f.ID == lQST?.AMAMQSTPartnerBeschaeftigung);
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
        bool lArbeit = QSTPartnerEinkommenSelectedItem?.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumPartnerEinkommen.LohnOderErstazeinkommen ||
            QSTPartnerEinkommenSelectedItem?.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumPartnerEinkommen.LohnOderErstazeinkommenUndRente;
        AllPropertiesValid = QSTPartnerEinkommenAuswahl != true ||
            (QSTPartnerEinkommenSelectedItem != null &&
             (!lArbeit || (QSTPartnerBeschaeftigungSelectedItem != null && (SelectedPartnerArbeitsortkanton != null || SelectedPartnerArbeitsortLand != null) && PartnerTaetigkeitBeginn != null)));
        CanNext = AllPropertiesValid;
    }
}
