using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Version_4;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

using CommunityToolkit.Mvvm.Input;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn;

/// <summary>
/// First page of the QST correction wizard: the employee, the message type and the settled
/// periods to correct (ListSelectedAbrechnungsPeriode holds their JahrMonatID, year * 100 +
/// period). A correction from an ELM result comes with its employee and month preselected;
/// MELMAbrechungsperiodeNichtVorhanden tells that the month has no period in this client.
/// The page also builds the tree of an ELM result (reversal or tariff notice) for the generated
/// corrections.
/// </summary>
public class UCQSTKorrekturGrunddaten01ViewModel : WizardSeiteBaseQuellensteuerKorrekturErstellen
{
    public WIQuellensteuerKorrekturErstellenViewModel ParentViewModel { get; set; }

    public RelayCommand LoadedCommand { get; }

    private List<AMAMOLOMitarbeiter> _listMitarbeiter = new();
    public List<AMAMOLOMitarbeiter> ListMitarbeiter { get => _listMitarbeiter; set => SetProperty(ref _listMitarbeiter, value); }

    private AMAMOLOMitarbeiter _selectedMitarbeiter;
    public AMAMOLOMitarbeiter SelectedMitarbeiter { get => _selectedMitarbeiter; set { if (SetProperty(ref _selectedMitarbeiter, value)) SetNavigation(); } }

    public List<AOLOQSTKorrekturMeldungsTyp> ListQSTKorrekturMeldungsTyp { get; } = AOLOQSTKorrekturMeldungsTyp.GetListQSTKorrekturMeldungsTyp();

    private AOLOQSTKorrekturMeldungsTyp _qstKorrekturMeldungsTypSelectedItem;
    public AOLOQSTKorrekturMeldungsTyp QSTKorrekturMeldungsTypSelectedItem { get => _qstKorrekturMeldungsTypSelectedItem; set { if (SetProperty(ref _qstKorrekturMeldungsTypSelectedItem, value)) SetNavigation(); } }

    private List<AMAMOLOAbrechnungsPeriode> _listAbrechnungsPeriode = new();
    public List<AMAMOLOAbrechnungsPeriode> ListAbrechnungsPeriode { get => _listAbrechnungsPeriode; set => SetProperty(ref _listAbrechnungsPeriode, value); }

    private List<object> _listSelectedAbrechnungsPeriode = new();
    public List<object> ListSelectedAbrechnungsPeriode { get => _listSelectedAbrechnungsPeriode; set { if (SetProperty(ref _listSelectedAbrechnungsPeriode, value)) SetNavigation(); } }

    public bool MELMAbrechungsperiodeNichtVorhanden { get; private set; }

    public UCQSTKorrekturGrunddaten01ViewModel()
    {
        Header = AOResource.TXT_Grndlagen_QST_Korrektur;
        CanBack = ShowBack = false;
        LoadedCommand = new RelayCommand(() =>
        {
            if (MErstesMalLaden)
            {
                InitGrunddaten01Daten();
                InitKorrekturAbrechungsperiodeDaten();
            }
        });
    }

    private AOLOStrukturen.AALStructQSTKorrekturWizard Start => ParentViewModel?.StartStrucQSTKorrektur;
    private bool IsELM => Start?.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturELM;

    /// <summary>
    /// Employees of the call (all employees when the call names none); a correction message is
    /// the default. From an ELM result the employee of the result is chosen.
    /// </summary>
    public void InitGrunddaten01Daten()
    {
        if (Start?.ListMitarbeiter != null)
        {
            ListMitarbeiter = Start.ListMitarbeiter;
        }
        else
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            ListMitarbeiter = AMADBLOMitarbeiter.SelectAllOhneInclude(lContext).ToList();
        }
        QSTKorrekturMeldungsTypSelectedItem = ListQSTKorrekturMeldungsTyp.Find(f => f.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturMeldungsTyp.Korrekturmeldung);
        SelectedMitarbeiter = IsELM ? ListMitarbeiter.Find(f => f.AMAMIMitarbeiterID == Start.TransmitterJobInstQSTResultPers?.AMAMIMitarbeiterID)
            : ListMitarbeiter.Count == 1 ? ListMitarbeiter[0] : null;
        MErstesMalLaden = false;
    }

    /// <summary>
    /// The settled periods of the current and the previous year; from an ELM result the month of
    /// the result is chosen.
    /// </summary>
    public void InitKorrekturAbrechungsperiodeDaten()
    {
        try
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            ListAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectAllQSTKorrektur(lContext, AALGlobal.GLLOKalenderJahr - 1, AALGlobal.GLLOKalenderJahr, AALGlobal.GLBenutzerKonfigurationen?.Sprache).ToList();
            MELMAbrechungsperiodeNichtVorhanden = false;
            if (IsELM && Start.TransmitterJobInstQSTResultPers != null)
            {
                int lJahrMonatID = Start.TransmitterJobInstQSTResultPers.AMATRPAktuellesJahr.GetValueOrDefault() * 100 + Start.TransmitterJobInstQSTResultPers.AMATRPAktuellerMonat.GetValueOrDefault();
                MELMAbrechungsperiodeNichtVorhanden = !ListAbrechnungsPeriode.Any(a => a.JahrMonatID == lJahrMonatID);
                ListSelectedAbrechnungsPeriode = MELMAbrechungsperiodeNichtVorhanden ? new List<object>() : new List<object> { lJahrMonatID };
            }
            MDatenNeuLesen = false;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
    }

    /// <summary>
    /// At least one period must be chosen, and the employee may have no correction yet for a chosen
    /// period (one correction per month and employee).
    /// </summary>
    public AALStrukError ValidateSelectedAbrechungsperiode(AMAMOLOMitarbeiter pMitarbeiter)
    {
        AALStrukError lError = new AALStrukError();
        if (ListSelectedAbrechnungsPeriode == null || ListSelectedAbrechnungsPeriode.Count == 0)
        {
            lError.Error = true;
            lError.Message = AOResource.VAL_AbrechnungsPeriode_Muss;
            return lError;
        }
        using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
        foreach (int lJahrMonatID in ListSelectedAbrechnungsPeriode)
        {
            AMAMOLOAbrechnungsPeriode lPeriode = ListAbrechnungsPeriode.Find(f => f.JahrMonatID == lJahrMonatID);
            if (lPeriode != null && AMADBLOQSTKorrektur.CheckExist(lContext, pMitarbeiter.AMAMIMitarbeiterID, lPeriode.AMAKJJahr, lPeriode.AMAAPPeriodeID) > 0)
            {
                lError.Error = true;
                lError.Message = lPeriode.Displaytext + ": " + AOResource.TXT_Nicht_mehrere_QSTKorrekturen_pro_Monat_und_Mitarbeiter;
                return lError;
            }
        }
        return lError;
    }

    private void SetNavigation()
    {
        CanNext = SelectedMitarbeiter != null && QSTKorrekturMeldungsTypSelectedItem != null && ListSelectedAbrechnungsPeriode?.Count > 0;
    }

    /// <summary>
    /// Tree of one reversal result: month, then the old (shown negated) and new wage,
    /// rate-determining wage and tax.
    /// </summary>
    public NodeItem GetResultXMLDatenKorrekturMitStorno(ReversalResultType pStorno)
    {
        if (pStorno == null)
            return null;
        NodeItem lMonat = new NodeItem { NodeText = AOResource.TXT_Korrektur_mit_Storno + ": " + pStorno.Month };
        NodeItem Werte(string pText, TaxAtSourceOldNewResultType pWerte, decimal pFaktor)
        {
            NodeItem lKnoten = new NodeItem { NodeText = pText };
            if (pWerte?.TaxableEarningSpecified == true)
                lKnoten.Items.Add(new NodeItem { NodeText = AOResource.TXT_QST_Lohn + ": " + (pWerte.TaxableEarning * pFaktor).ToString("#,###,###,###,###,##0.00;") });
            if (pWerte?.AscertainedTaxableEarningSpecified == true)
                lKnoten.Items.Add(new NodeItem { NodeText = AOResource.TXT_QST_Satzbestimmender_Lohn + ": " + (pWerte.AscertainedTaxableEarning * pFaktor).ToString("#,###,###,###,###,##0.00;") });
            if (pWerte?.TaxAtSourceSpecified == true)
                lKnoten.Items.Add(new NodeItem { NodeText = AOResource.TXT_QST_Betrag + ": " + (pWerte.TaxAtSource * pFaktor).ToString("#,###,###,###,###,##0.00;") });
            return lKnoten;
        }
        lMonat.Items.Add(Werte(AOResource.TXT_Alt, pStorno.Old, -1));
        lMonat.Items.Add(Werte(AOResource.TXT_Neu, pStorno.New, 1));
        foreach (NotificationType lKommentar in pStorno.Comment ?? Array.Empty<NotificationType>())
            lMonat.Items.Add(new NodeItem { NodeText = AOUTools.FormatBemerkung(lKommentar.Description) + " (" + AOResource.TXT_Code + ": " + lKommentar.DescriptionCode + ")" });
        return lMonat;
    }

    /// <summary>
    /// Tree of one tariff notice: the date it is valid from, the notified code or category and the
    /// comments.
    /// </summary>
    public NodeItem GetResultXMLDatenKorrekturMitTarifmitteilung(AwaitCorrectionFromCompanyType pTarifmitteilung)
    {
        if (pTarifmitteilung == null)
            return null;
        NodeItem lKnoten = new NodeItem { NodeText = AOResource.TXT_Korrektur_gueltig_ab + ": " + pTarifmitteilung.ValidAsOf };
        if (pTarifmitteilung.TaxAtSourceCategory != null)
            lKnoten.Items.Add(new NodeItem { NodeText = AOResource.TXT_QST_Kategorie + ": " + pTarifmitteilung.TaxAtSourceCategory.Item });
        foreach (NotificationType lKommentar in pTarifmitteilung.Comment ?? Array.Empty<NotificationType>())
            lKnoten.Items.Add(new NodeItem { NodeText = AOUTools.FormatBemerkung(lKommentar.Description) + " (" + AOResource.TXT_Code + ": " + lKommentar.DescriptionCode + ")" });
        return lKnoten;
    }
}
