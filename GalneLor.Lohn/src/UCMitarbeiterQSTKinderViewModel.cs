using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;

using CommunityToolkit.Mvvm.Input;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GalneLor.Lohn;

/// <summary>
/// Page of the employee QST wizard for the children: the employee's children with a tax record
/// and how many of them entitle to the deduction in the chosen period. Written from the summary
/// page and the wizard, which read these members.
/// </summary>
public class UCMitarbeiterQSTKinderViewModel : WizardSeiteBaseMitarbeiterQST
{
    public WIMitarbeiterQSTErstellenViewModel ParentViewModel { get; set; }

    public override string Description => AOResource.TXT_QSTMitarbeiter_Wizzard_Desc_Kinder;

    public RelayCommand LoadedCommand { get; }

    private ObservableCollection<AALStrukQSTMitarbeiterKindAbzug> _listMitarbeiterKinder = new();
    public ObservableCollection<AALStrukQSTMitarbeiterKindAbzug> ListMitarbeiterKinder { get => _listMitarbeiterKinder; set => SetProperty(ref _listMitarbeiterKinder, value); }

    private int _anzahlQSTKinder;
    public int AnzahlQSTKinder { get => _anzahlQSTKinder; set => SetProperty(ref _anzahlQSTKinder, value); }

    public UCMitarbeiterQSTKinderViewModel()
    {
        AllPropertiesValid = true;
        LoadedCommand = new RelayCommand(OnLoaded);
    }

    /// <summary>
    /// Each load takes the children with a tax record from the employee dialog and counts those
    /// entitled in the period chosen on the first page (it may have changed).
    /// </summary>
    private void OnLoaded()
    {
        Header = ParentViewModel?.MMitarbeiterQSTErfassungsGrundViewModel?.GetHeader() ?? string.Empty;
        ListMitarbeiterKinder = new ObservableCollection<AALStrukQSTMitarbeiterKindAbzug>(
            (ParentViewModel?.StartListKinder ?? new ObservableCollection<AMAMOLOMitarbeiterKind>())
            .Where(w => w.MitarbeiterQSTKind != null)
            .Select(s => new AALStrukQSTMitarbeiterKindAbzug { MitarbeiterKind = s, KindQSTAbzugsberechtigt = false }));
        AnzahlQSTKinder = GetAnzahlQSTAbzugsberechtigterKinder(new List<AALStrukQSTMitarbeiterKindAbzug>(ListMitarbeiterKinder));
    }

    /// <summary>
    /// Children entitled in the period chosen on the first page; each entry's flag is set on the
    /// way.
    /// </summary>
    public int GetAnzahlQSTAbzugsberechtigterKinder(List<AALStrukQSTMitarbeiterKindAbzug> pListMitarbeiterKind)
    {
        AMAMOLOAbrechnungsPeriode lPeriode = ParentViewModel?.MMitarbeiterQSTErfassungsGrundViewModel?.SelectedAbrechnungsPeriode?.Abrechnungsperiode;
        int lAnzahl = 0;
        foreach (AALStrukQSTMitarbeiterKindAbzug lKind in pListMitarbeiterKind)
        {
            lKind.KindQSTAbzugsberechtigt = IstAbzugsberechtigt(lKind.MitarbeiterKind?.MitarbeiterQSTKind, lPeriode);
            if (lKind.KindQSTAbzugsberechtigt)
                lAnzahl++;
        }
        return lAnzahl;
    }

    /// <summary>
    /// Children entitled in the period of an earlier record (year and period ID of that record).
    /// </summary>
    public int GetAnzahlQSTAbzugsberechtigterKinderALT(List<AMAMOLOMitarbeiterQSTKind> pListMitarbeiterQSTKind, int pJahr, int pPeriodeID)
    {
        AMAMOLOAbrechnungsPeriode lPeriode;
        using (AOMandantLohnContextCore lDb = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
        {
            lPeriode = AMADBLOAbrechnungsPeriode.SelectAll(lDb, pJahr, AALGlobal.GLBenutzerKonfigurationen.Sprache).FirstOrDefault(f => f.AMAAPPeriodeID == pPeriodeID);
        }
        return pListMitarbeiterQSTKind.Count(c => IstAbzugsberechtigt(c, lPeriode));
    }

    /// <summary>
    /// Same rule as the employee dialog: the entitlement covers the whole period and is not
    /// ignored.
    /// </summary>
    private static bool IstAbzugsberechtigt(AMAMOLOMitarbeiterQSTKind pKind, AMAMOLOAbrechnungsPeriode pPeriode)
    {
        return pKind != null && pPeriode != null && pKind.AMAMIQSTKindAbzugsberechtigtIgnorieren == false &&
            pKind.AMAMIQSTKindAbzugsberechtigtVon <= pPeriode.AMAAPDatumVon && pKind.AMAMIQSTKindAbzugsberechtigtBis >= pPeriode.AMAAPDatumBis;
    }
}
