using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;

using System.Collections.ObjectModel;

namespace GalneLor.Lohn;

/// <summary>
/// Validation page of the Fibu posting wizard: every voucher line must carry numeric debit and
/// credit accounts, and the voucher a numeric clearing account, because the interface file holds
/// accounts as numbers. The wizard shows the page only when there are messages; errors keep it
/// from going on.
/// </summary>
public class UCFibuSchnittstelleValidierungViewModel : WizardSeiteBaseBuchungsbelegErstellen
{
    public WIAOBuchungsbelegErstellenWizardViewModel ParentViewModel { get; set; }

    public ObservableCollection<AALValidierungsMeldung> ListValidierungsMeldungen { get; private set; } = new();

    public UCFibuSchnittstelleValidierungViewModel()
    {
        Header = AOResource.TXT_Buchungsbeleg_GalneLor_Fibu_verbuchen;
    }

    public void InitData()
    {
        ListValidierungsMeldungen = new ObservableCollection<AALValidierungsMeldung>();
        OnPropertyChanged(nameof(ListValidierungsMeldungen));
        MErstesMalLaden = false;
    }

    public void BuchungenValidieren(AMAMOLOBuchungsbeleg pBuchungsbeleg)
    {
        if (pBuchungsbeleg == null)
            return;
        if (!int.TryParse(pBuchungsbeleg.AMABBFibuDurchlaufkonto, out _))
            ListValidierungsMeldungen.Add(new AALValidierungsMeldung { ValidierungsMeldung = AOResource.VAL_FibuDurchlaufkonto_Muss, ValidierungCancel = true });

        using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
        foreach (AMAMOLOBuchungsbelegDetail lDetail in AMADBLOBuchungsbelegDetail.SelectAllBuchungsbelegDetail(lContext, pBuchungsbeleg))
        {
            if (!int.TryParse(lDetail.AMALAFibuKontoSoll, out _) || !int.TryParse(lDetail.AMALAFibuKontoHaben, out _))
                ListValidierungsMeldungen.Add(new AALValidierungsMeldung { ValidierungsMeldung = AOResource.VAL_Buchungsbeleg_Fibu_Konto_Leer + ": " + lDetail.AMABBDBuchungstext, ValidierungCancel = true, ValidierungsObjekt = lDetail });
        }
        CanNext = !ListValidierungsMeldungen.Any(a => a.ValidierungCancel);
        MDatenNeuLesen = false;
    }
}
