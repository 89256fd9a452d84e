using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

using CommunityToolkit.Mvvm.Input;

using System.Collections.Generic;

namespace GalneLor.Lohn;

/// <summary>
/// Page of the employee QST wizard for the detail data: civil status, denomination, main or side
/// job and the degree of employment. Written from the summary page and the wizard, which read
/// these members.
/// </summary>
public class UCMitarbeiterQSTDetailAngabenViewModel : WizardSeiteBaseMitarbeiterQST
{
    public WIMitarbeiterQSTErstellenViewModel ParentViewModel { get; set; }

    public override string Description => AOResource.TXT_QSTMitarbeiter_Wizzard_Desc_DetailAngaben;

    public RelayCommand LoadedCommand { get; }

    public List<AOLOZivilstand> ListZivilstand { get; } = AOLOZivilstand.GetListZivilstand();
    public List<AOLOKonfession> ListQSTKonfession { get; } = AOLOKonfession.GetListKonfession(true);
    public List<AOLOBeschaeftigung> ListQSTBeschaeftigung { get; } = AOLOBeschaeftigung.GetListBeschaeftigung();

    private int? _zivilstandID;
    public int? ZivilstandID { get => _zivilstandID; set { if (SetProperty(ref _zivilstandID, value)) Pruefen(); } }

    private AOLOKonfession _qstKonfessionSelectedItem;
    public AOLOKonfession QSTKonfessionSelectedItem { get => _qstKonfessionSelectedItem; set { if (SetProperty(ref _qstKonfessionSelectedItem, value)) Pruefen(); } }

    private AOLOBeschaeftigung _qstBeschaeftigungSelectedItem;
    public AOLOBeschaeftigung QSTBeschaeftigungSelectedItem { get => _qstBeschaeftigungSelectedItem; set { if (SetProperty(ref _qstBeschaeftigungSelectedItem, value)) Pruefen(); } }

    private int? _beschaeftigungsGrad;
    public int? BeschaeftigungsGrad { get => _beschaeftigungsGrad; set { if (SetProperty(ref _beschaeftigungsGrad, value)) Pruefen(); } }

    public UCMitarbeiterQSTDetailAngabenViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
    }

    /// <summary>
    /// On the first load the page takes the values of the record being edited; what a new record
    /// lacks comes from the employee (civil status, degree of employment).
    /// </summary>
    private void OnLoaded()
    {
        Header = ParentViewModel?.MMitarbeiterQSTErfassungsGrundViewModel?.GetHeader() ?? string.Empty;
        if (MErstesMalLaden)
            return;
        MErstesMalLaden = true;

        AMAMOLOMitarbeiterQST lQST = ParentViewModel?.MMitarbeiterQST;
        AMAMOLOMitarbeiter lMitarbeiter = ParentViewModel?.StartMitarbeiter;
        ZivilstandID = lQST?.AMAMQSTZivilstand > 0 ? lQST.AMAMQSTZivilstand : lMitarbeiter?.AMAMIZivilstand;
        QSTKonfessionSelectedItem = ListQSTKonfession.Find(f => f.ID == lQST?.AMAMQSTKonfession);
        QSTBeschaeftigungSelectedItem = ListQSTBeschaeftigung.Find(f => f.ID == lQST?.AMAMQSTBeschaeftigung);
        BeschaeftigungsGrad = lQST?.AMAMQBeschaeftigungsGrad ?? lMitarbeiter?.AMAMIBeschaeftigungsGrad;
    }

    private void Pruefen()
    {
        AllPropertiesValid = ZivilstandID > 0 && QSTKonfessionSelectedItem != null && QSTBeschaeftigungSelectedItem != null && BeschaeftigungsGrad != null;
        CanNext = AllPropertiesValid;
    }
}
