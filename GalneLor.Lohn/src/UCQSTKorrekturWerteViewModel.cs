using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

using CommunityToolkit.Mvvm.Input;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn;

/// <summary>
/// Third page of the QST correction wizard: the new values every generated correction gets (canton,
/// how the rate is set, code or open category, a preset rate for a manual code or the open
/// category) and the reasons of the correction with the dates they hold from. Canton and code start
/// from the employee's QST data (from an ELM result: its canton). The wizard checks the tariffs of
/// the canton before it generates the corrections.
/// </summary>
public class UCQSTKorrekturWerteViewModel : WizardSeiteBaseQuellensteuerKorrekturErstellen
{
    public WIQuellensteuerKorrekturErstellenViewModel ParentViewModel { get; set; }

    public RelayCommand LoadedCommand { get; }

    public ObservableCollection<ASYMOKantone> ListKanton { get; private set; } = new();
    public List<AOLOQSTSteuersatzBestimmungTyp> ListQSTSteuersatzBestimmungNeu { get; private set; } = new();
    public List<AOLOQSTEMAEintrittsGrund> ListEintrittsGrund { get; } = AOLOQSTEMAEintrittsGrund.GetListQSTEMAEintrittsGrund();
    public List<AOLOQSTEMAAustrittsGrund> ListAustrittsGrund { get; } = AOLOQSTEMAAustrittsGrund.GetListQSTEMAAustrittsGrund();

    private string _qstKantonCDNeu;
    public string QSTKantonCDNeu { get => _qstKantonCDNeu; set { if (SetProperty(ref _qstKantonCDNeu, value)) SetNavigation(); } }

    private AOLOQSTSteuersatzBestimmungTyp _selectedQSTSteuersatzBestimmungNeu;
    public AOLOQSTSteuersatzBestimmungTyp SelectedQSTSteuersatzBestimmungNeu
    {
        get => _selectedQSTSteuersatzBestimmungNeu;
        set
        {
            if (SetProperty(ref _selectedQSTSteuersatzBestimmungNeu, value))
            {
                QSTSteuersatzBestimmungNeuID = value?.ID;
                SetNavigation();
            }
        }
    }

    private int? _qstSteuersatzBestimmungNeuID;
    public int? QSTSteuersatzBestimmungNeuID { get => _qstSteuersatzBestimmungNeuID; set => SetProperty(ref _qstSteuersatzBestimmungNeuID, value); }

    private string _qstCodeNeu;
    public string QSTCodeNeu { get => _qstCodeNeu; set { if (SetProperty(ref _qstCodeNeu, value)) SetNavigation(); } }

    private string _qstOffeneKategorieNeu;
    public string QSTOffeneKategorieNeu { get => _qstOffeneKategorieNeu; set { if (SetProperty(ref _qstOffeneKategorieNeu, value)) SetNavigation(); } }

    private double? _qstVorgabeSatz;
    public double? QSTVorgabeSatz { get => _qstVorgabeSatz; set { if (SetProperty(ref _qstVorgabeSatz, value)) SetNavigation(); } }

    public bool QSTGrundEintritt { get; set; }
    public int? QSTGrundEintrittTypID { get; set; }
    public DateTime? QSTGrundEintrittGueltigAb { get; set; }
    public bool QSTGrundAustritt { get; set; }
    public int? QSTGrundAustrittTypID { get; set; }
    public DateTime? QSTGrundAustrittGueltigAb { get; set; }
    public bool QSTGrundZivilstand { get; set; }
    public DateTime? QSTGrundZivilstandGueltigAb { get; set; }
    public bool QSTGrundArbeitPartner { get; set; }
    public DateTime? QSTGrundArbeitPartnerGueltigAb { get; set; }
    public bool QSTGrundArbeitPartnerItalien { get; set; }
    public DateTime? QSTGrundArbeitPartnerItalienGueltigAb { get; set; }
    public bool QSTGrundNebenerwerb { get; set; }
    public DateTime? QSTGrundNebenerwerbGueltigAb { get; set; }
    public bool QSTGrundWohnadresse { get; set; }
    public DateTime? QSTGrundWohnadresseGueltigAb { get; set; }
    public bool QSTGrundKinderabzug { get; set; }
    public DateTime? QSTGrundKinderabzugGueltigAb { get; set; }
    public bool QSTGrundKirchensteuer { get; set; }
    public DateTime? QSTGrundKirchensteuerGueltigAb { get; set; }
    public bool QSTGrundBeschaeftigungsGrad { get; set; }
    public DateTime? QSTGrundBeschaeftigungsGradGueltigAb { get; set; }
    public bool QSTGrundAndere { get; set; }
    public DateTime? QSTGrundAndereGueltigAb { get; set; }

    public UCQSTKorrekturWerteViewModel()
    {
        Header = AOResource.TXT_Grndlagen_QST_Korrektur;
        LoadedCommand = new RelayCommand(() => { if (MDatenNeuLesen) InitKorrekturWerteDaten(); });
    }

    /// <summary>
    /// The rate choices follow the message type of the first page; canton and code come from the
    /// employee's latest QST data, or from the ELM result; the rate is set from the tariff code.
    /// </summary>
    public void InitKorrekturWerteDaten()
    {
        try
        {
            ListKanton = AOLOTools.GetListKanton();
            OnPropertyChanged(nameof(ListKanton));
            UCQSTKorrekturGrunddaten01ViewModel lGrund = ParentViewModel?.MQSTKorrekturGrunddaten01ViewModel;
            ListQSTSteuersatzBestimmungNeu = ParentViewModel?.GetListQSTSteuersatzBestimmungTyp(lGrund?.QSTKorrekturMeldungsTypSelectedItem?.ID ?? 0) ?? new List<AOLOQSTSteuersatzBestimmungTyp>();
            OnPropertyChanged(nameof(ListQSTSteuersatzBestimmungNeu));
            SelectedQSTSteuersatzBestimmungNeu = ListQSTSteuersatzBestimmungNeu.Find(f => f.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTCodeAutomatisch);

            if (ParentViewModel?.StartStrucQSTKorrektur?.AufrufArt == AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturELM)
            {
                QSTKantonCDNeu = ParentViewModel.StartStrucQSTKorrektur.TransmitterJobInstQSTResultPers?.AMATRPQSTKanton;
            }
            else if (lGrund?.SelectedMitarbeiter != null)
            {
                using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                AMAMOLOMitarbeiterQST lQST = AMADBLOMitarbeiterQST.SelectOne(lContext, lGrund.SelectedMitarbeiter.AMAMIMitarbeiterID);
                QSTKantonCDNeu = lQST?.AMAMQSTKantonCD;
                QSTCodeNeu = lQST?.AMAMQSTCode;
            }
            MErstesMalLaden = false;
            MDatenNeuLesen = false;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
    }

    /// <summary>
    /// A canton and a rate choice are needed; a code for the tariff codes, a category for the open
    /// category, a preset rate for a manual code and the open category.
    /// </summary>
    private void SetNavigation()
    {
        int? lID = SelectedQSTSteuersatzBestimmungNeu?.ID;
        bool lOk = !string.IsNullOrEmpty(QSTKantonCDNeu) && lID != null;
        if (lID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTCodeAutomatisch || lID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTCodeManuell)
            lOk &= !string.IsNullOrEmpty(QSTCodeNeu);
        if (lID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTOffeneKategorie)
            lOk &= !string.IsNullOrEmpty(QSTOffeneKategorieNeu);
        if (lID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTCodeManuell || lID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTOffeneKategorie)
            lOk &= QSTVorgabeSatz != null;
        AllPropertiesValid = lOk;
        CanNext = lOk;
    }
}
