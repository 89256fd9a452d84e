using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn;

/// <summary>
/// Withholding tax record wizard of the employee dialog. The employee dialog hands over the
/// employee (with its unsaved address and civil status), its children, its tax records and the
/// record to change; it reads DialogResult after the window closes (true = record written).
/// Written from the employee dialog and the summary page, which read these members.
/// </summary>
public partial class WIMitarbeiterQSTErstellenViewModel : ObservableRecipient, IAOCleanup
{
    /// <summary>
    /// New record, change of the given record, or a new record copied from the given one.
    /// </summary>
    public enum EnumVerarbeitungsModus
    {
        Neu = 0,
        Aendern = 1,
        Kopieren = 2,
    }

    public WIMitarbeiterQSTErstellenViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
        WeiterCommand = new RelayCommand<CancelEventArgs>(WeiterExecute);
        ZurueckCommand = new RelayCommand<CancelEventArgs>(ZurueckExecute);
        BeendenCommand = new RelayCommand<CancelEventArgs>(BeendenExecute);
    }

    #region Start values (set by the employee dialog before the window opens)

    public Window StartOwnerWindow { get; set; }
    public bool StartMitarbeiterNeuModus { get; set; }
    public bool StartMitarbeiterQSTNeuModus { get; set; }
    public AMAMOLOVersicherung StartVersicherungFAK { get; set; }
    public AMAMOLOMitarbeiter StartMitarbeiter { get; set; }
    public ObservableCollection<AMAMOLOMitarbeiterKind> StartListKinder { get; set; }
    public List<AMAMOLOMitarbeiterQST> StartListMitarbeiterQST { get; set; }
    public AMAMOLOMitarbeiterQST StartMitarbeiterQST { get; set; }

    #endregion

    #region Wizard state (read and written by the pages)

    /// <summary>The record being edited: the given one, its copy, or a new one.</summary>
    public AMAMOLOMitarbeiterQST MMitarbeiterQST { get; set; }

    /// <summary>The given record as it was before editing; null for a new record.</summary>
    public AMAMOLOMitarbeiterQST MMitarbeiterQSTKopie { get; set; }

    public EnumVerarbeitungsModus MVearbeitungsModus { get; set; }

    public bool MDataChanged { get; set; }

    /// <summary>
    /// True when the employee already has another record in the period of the edited one.
    /// </summary>
    public bool MMehrereQSTAngabenInEinemMonat { get; set; }

    private bool? _dialogResult;

    public bool? DialogResult
    {
        get => _dialogResult;
        set => SetProperty(ref _dialogResult, value);
    }

    #endregion

    #region Pages

    public UCMitarbeiterQSTErfassungsGrundViewModel MMitarbeiterQSTErfassungsGrundViewModel { get; private set; }
    public UCMitarbeiterQSTAbrechnungsverfahrenViewModel MMitarbeiterQSTAbrechnungsverfahrenViewModel { get; private set; }
    public UCMitarbeiterQSTDetailAngabenViewModel MMitarbeiterQSTDetailAngabenViewModel { get; private set; }
    public UCMitarbeiterQSTGemeindeViewModel MMitarbeiterQSTGemeindeViewModel { get; private set; }
    public UCMitarbeiterQSTKinderViewModel MMitarbeiterQSTKinderViewModel { get; private set; }
    public UCMitarbeiterQSTPartnerAngabenViewModel MMitarbeiterQSTPartnerAngabenViewModel { get; private set; }
    public UCMitarbeiterQSTZusammenfassungViewModel MMitarbeiterQSTZusammenfassungViewModel { get; private set; }

    private ObservableCollection<WizardSeiteBaseMitarbeiterQST> _listeWizardSeiten = new();

    /// <summary>The pages in wizard order; the window shows the selected one.</summary>
    public ObservableCollection<WizardSeiteBaseMitarbeiterQST> ListeWizardSeiten
    {
        get => _listeWizardSeiten;
        set => SetProperty(ref _listeWizardSeiten, value);
    }

    private WizardSeiteBaseMitarbeiterQST _selectedItem;

    public WizardSeiteBaseMitarbeiterQST SelectedItem
    {
        get => _selectedItem;
        set => SetProperty(ref _selectedItem, value);
    }

    #endregion

    #region Commands

    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
    public RelayCommand AbbruchCommand { get; private set; }
    public RelayCommand<CancelEventArgs> WeiterCommand { get; private set; }
    public RelayCommand<CancelEventArgs> ZurueckCommand { get; private set; }
    public RelayCommand<CancelEventArgs> BeendenCommand { get; private set; }

    #endregion

    #region Methods

    /// <summary>
    /// Takes the record to work on from the start values: a new record for the employee, or a
    /// copy of the given record to change, the given one kept for comparison.
    /// </summary>
    private void OnLoaded()
    {
        InitDaten();
    }

    public void InitDaten()
    {
        MDataChanged = false;
        DialogResult = null;

        if (StartMitarbeiterQSTNeuModus || StartMitarbeiterQST == null)
        {
            MVearbeitungsModus = EnumVerarbeitungsModus.Neu;
            MMitarbeiterQSTKopie = null;
            MMitarbeiterQST = new AMAMOLOMitarbeiterQST
            {
                AMAMIMitarbeiterID = StartMitarbeiter?.AMAMIMitarbeiterID ?? 0,
                AMAMQJJahr = AALGlobal.GLLOKalenderJahr,
            };
        }
        else
        {
            MVearbeitungsModus = EnumVerarbeitungsModus.Aendern;
            MMitarbeiterQSTKopie = StartMitarbeiterQST;
            MMitarbeiterQST = StartMitarbeiterQST.DeepClone<AMAMOLOMitarbeiterQST>();
        }

        MMehrereQSTAngabenInEinemMonat = StartListMitarbeiterQST != null && StartListMitarbeiterQST.Any(w =>
            w != StartMitarbeiterQST &&
            w.AMAMQJJahr == MMitarbeiterQST.AMAMQJJahr &&
            w.AMAMQPeriodeID == MMitarbeiterQST.AMAMQPeriodeID);

        // The order of the pages is the order of the wizard; each page gets this view model as
        // parent before it is added. The summary comes last and reads all others.
        MMitarbeiterQSTErfassungsGrundViewModel = new UCMitarbeiterQSTErfassungsGrundViewModel { ParentViewModel = this };
        MMitarbeiterQSTAbrechnungsverfahrenViewModel = new UCMitarbeiterQSTAbrechnungsverfahrenViewModel { ParentViewModel = this };
        MMitarbeiterQSTDetailAngabenViewModel = new UCMitarbeiterQSTDetailAngabenViewModel { ParentViewModel = this };
        MMitarbeiterQSTGemeindeViewModel = new UCMitarbeiterQSTGemeindeViewModel { ParentViewModel = this };
        MMitarbeiterQSTKinderViewModel = new UCMitarbeiterQSTKinderViewModel { ParentViewModel = this };
        MMitarbeiterQSTPartnerAngabenViewModel = new UCMitarbeiterQSTPartnerAngabenViewModel { ParentViewModel = this };
        MMitarbeiterQSTZusammenfassungViewModel = new UCMitarbeiterQSTZusammenfassungViewModel { ParentViewModel = this };
        ListeWizardSeiten = new ObservableCollection<WizardSeiteBaseMitarbeiterQST>
        {
            MMitarbeiterQSTErfassungsGrundViewModel,
            MMitarbeiterQSTAbrechnungsverfahrenViewModel,
            MMitarbeiterQSTDetailAngabenViewModel,
            MMitarbeiterQSTGemeindeViewModel,
            MMitarbeiterQSTKinderViewModel,
            MMitarbeiterQSTPartnerAngabenViewModel,
            MMitarbeiterQSTZusammenfassungViewModel,
        };
        SelectedItem = MMitarbeiterQSTErfassungsGrundViewModel;
    }

    /// <summary>
    /// A page may be left forward only when its entries are complete.
    /// </summary>
    public void WeiterExecute(CancelEventArgs e)
    {
        e.Cancel = SelectedItem == null || !SelectedItem.CanNext;

        // The summary's reporting flags depend on the category chosen on the first page, so they
        // are set up again from the record each time that page is left.
        if (!e.Cancel && SelectedItem == MMitarbeiterQSTErfassungsGrundViewModel)
        {
            MMitarbeiterQSTZusammenfassungViewModel.InitQSTZusammenfassungDaten();
        }
    }

    public void ZurueckExecute(CancelEventArgs e)
    {
        e.Cancel = SelectedItem == null || !SelectedItem.CanBack;
    }

    /// <summary>
    /// Writes the entries of all pages into the record, stores it for an employee that is already
    /// saved, hands it to the employee dialog (added, or replacing the changed one) and closes the
    /// wizard with DialogResult true.
    /// </summary>
    public void BeendenExecute(CancelEventArgs e)
    {
        if (MMitarbeiterQSTZusammenfassungViewModel == null || !MMitarbeiterQSTZusammenfassungViewModel.CanFinish)
        {
            e.Cancel = true;
            return;
        }

        MitarbeiterQSTUebernehmen();
        MitarbeiterQSTSpeichern();
        MDataChanged = true;
        DialogResult = true;
        WeakReferenceMessenger.Default.Send(new SetOrAddInListQSTWIMitarbeiterDetailViewModelMessage(MMitarbeiterQST,
            MVearbeitungsModus == EnumVerarbeitungsModus.Aendern ? MessageEnumListAction.Update : MessageEnumListAction.Add, false));
        WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterQSTErstellenViewMessage(MessageEnumCloseAction.Save));
    }

    /// <summary>
    /// The record of an employee that is already saved is written here: a new or copied record
    /// gets the employee's next ID, a changed one is updated. Only the record itself is written,
    /// its child rows stay. A new employee's records are written with the employee by its dialog.
    /// </summary>
    public void MitarbeiterQSTSpeichern()
    {
        if (StartMitarbeiterNeuModus || StartMitarbeiter == null)
        {
            return;
        }

        // The navigations stay out of the context, so SaveChanges writes the record alone.
        var lKinder = MMitarbeiterQST.ListMitarbeiterQSTKind;
        MMitarbeiterQST.Mitarbeiter = null;
        MMitarbeiterQST.ListMitarbeiterQSTKind = null;
        MMitarbeiterQST.AMAMIMitarbeiterID = StartMitarbeiter.AMAMIMitarbeiterID;
        using (AOMandantLohnContextCore lContext = new(AALGlobal.GLDatenbankMandantConnectionString))
        {
            AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
            AMADBLOMitarbeiterQST.InsertOderUpdate(lContext, MMitarbeiterQST, MVearbeitungsModus != EnumVerarbeitungsModus.Aendern);
            lContext.SaveChanges();
        }
        MMitarbeiterQST.ListMitarbeiterQSTKind = lKinder;
    }

    private void MitarbeiterQSTUebernehmen()
    {
        AMAMOLOMitarbeiterQST q = MMitarbeiterQST;
        UCMitarbeiterQSTErfassungsGrundViewModel g = MMitarbeiterQSTErfassungsGrundViewModel;
        q.AMAMQJJahr = g.SelectedAbrechnungsPeriode?.Abrechnungsperiode?.AMAKJJahr ?? q.AMAMQJJahr;
        q.AMAMQPeriodeID = g.SelectedAbrechnungsPeriode?.Abrechnungsperiode?.AMAAPPeriodeID ?? q.AMAMQPeriodeID;
        q.AMAMQSTDeklarationsKategorie = (int)(g.IsCheckedQSTEintritt == true ? AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Eintritt
            : g.IsCheckedQSTAustritt == true ? AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt
            : g.IsCheckedQSTMutationNachAustritt == true ? AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.MutationNachAustritt
            : AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation);
        q.AMAMQSTEintrittsGrund = g.IsCheckedQSTEintritt == true ? g.QSTSelectedGrundEintrittTyp?.ID : 0;
        q.AMAMQSTAustrittsGrund = g.IsCheckedQSTAustritt == true ? g.QSTSelectedGrundAustrittTyp?.ID : 0;

        AOLOQSTSteuersatzBestimmungTyp b = MMitarbeiterQSTAbrechnungsverfahrenViewModel.SelectedQSTSteuersatzBestimmung;
        bool lManuell = b?.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTCodeManuell;
        q.AMAMQSTAbrechnungsverfahren = lManuell ? (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode : b?.QSTCodeKategorieID;
        q.AMAMQSTVordefinierteKategorie = b?.QSTVordefiniertKategorieID ?? 0;
        q.AMAMQSTSatzErmittlungsTyp = (int)(lManuell ? AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.ManuelleErfassung : AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.AutomatischGemaessTarifTabelle);
        q.AMAMQSTarifgruppe = MMitarbeiterQSTAbrechnungsverfahrenViewModel.QSTTarifgruppeSelectedItem?.Code ?? string.Empty;
        q.AMAMQSTSatzInProzent = MMitarbeiterQSTAbrechnungsverfahrenViewModel.QSTVorgabeSatz;
        q.AMAMQSTOffeneKategorie = MMitarbeiterQSTAbrechnungsverfahrenViewModel.QSTOffeneKategorie;

        UCMitarbeiterQSTDetailAngabenViewModel d = MMitarbeiterQSTDetailAngabenViewModel;
        q.AMAMQSTZivilstand = d.ZivilstandID;
        q.AMAMQSTKonfession = d.QSTKonfessionSelectedItem?.ID;
        q.AMAMQSTBeschaeftigung = d.QSTBeschaeftigungSelectedItem?.ID;
        q.AMAMQBeschaeftigungsGrad = d.BeschaeftigungsGrad;

        MitarbeiterQSTMitarbeiterUebernehmen();
        UCMitarbeiterQSTGemeindeViewModel w = MMitarbeiterQSTGemeindeViewModel;
        q.AMAMQSTWohnsitzStatus = w.QSTAufenthaltsStatusSelectedItem?.ID;
        q.AMAMQSTWohnsitzOrdnungsNrPlz = w.QSTWohnsitzSchweizOrdnungsNrPlz;
        if (q.AMAMQSTWohnsitzStatus != (int)AMAMOLOMitarbeiter.AMAMOEnumQSTWohnsitz.WohnsitzSchweiz)
        {
            q.AMAMQSTWohnsitzLandCD = w.QSTWohnsitzAuslandSelectedAdressStaat?.ASYSTStaatCode ?? string.Empty;
            q.AMAMQSTWohnsitzPlz = w.QSTWohnsitzAuslandPlz;
            q.AMAMQSTWohnsitzOrt = w.QSTWohnsitzAuslandOrt;
        }
        q.AMAMQSTWochenAufAdrZusatz = w.QSTWochenAufAdrZusatz;
        q.AMAMQSTWochenAufAdrStrasse = w.QSTWochenAufAdrStrasse;
        q.AMAMQSTWochenAufAdrPostfach = w.QSTWochenAufAdrPostfach;
        q.AMAMQSTWochenAufAdrOrdnungsNrPlz = w.QSTWochenAufAdrOrdnungsNrPlz;
        q.AMAMQSTGemeindeNr = w.QSTGemeindeNr;
        q.AMAMQSTKantonCD = w.QSTKantonCD;

        MitarbeiterQSTPartnerUebernehmen(MMitarbeiterQSTPartnerAngabenViewModel);

        UCMitarbeiterQSTZusammenfassungViewModel z = MMitarbeiterQSTZusammenfassungViewModel;
        q.AMAMQSTSpeziellQSTCode = z.QSTCodeManuellUebersteuertAktiv;
        q.AMAMQSTCode = z.QSTCodeManuellUebersteuertAktiv == true ? z.QSTCodeManuellUebersteuert : z.QSTCodeGemaessStammdaten;
        q.AMAMQSTEMAEintrittsGrundMelden = z.QSTEMAEintrittGrundMelden;
        q.AMAMQSTEMAEintrittsGrundGueltigAb = z.QSTEMAEintrittsGrundGueltigAb;
        q.AMAMQSTEMAAustrittsGrundMelden = z.QSTEMAAustrittGrundMelden;
        q.AMAMQSTEMAAustrittsGrundGueltigAb = z.QSTEMAAustrittsGrundGueltigAb;
        q.AMAMQSTEMAMutZivilstandMelden = z.QSTEMAMutZivilstandMelden;
        q.AMAMQSTEMAMutZivilstandGueltigAb = z.QSTEMAMutZivilstandGueltigAb;
        q.AMAMQSTEMAMutArbeitPartnerMelden = z.QSTEMAMutArbeitPartnerMelden;
        q.AMAMQSTEMAMutArbeitPartnerGueltigAb = z.QSTEMAMutArbeitPartnerGueltigAb;
        q.AMAMQSTEMAMutNebenerwerbMelden = z.QSTEMAMutNebenerwerbMelden;
        q.AMAMQSTEMAMutNebenerwerbGueltigAb = z.QSTEMAMutNebenerwerbGueltigAb;
        q.AMAMQSTEMAMutArbeitPartnerITMelden = z.QSTEMAMutArbeitPartnerITMelden;
        q.AMAMQSTEMAMutArbeitPartnerITGueltigAb = z.QSTEMAMutArbeitPartnerITGueltigAb;
        q.AMAMQSTEMAMutWohnadresseMelden = z.QSTEMAMutWohnadresseMelden;
        q.AMAMQSTEMAMutWohnadresseGueltigAb = z.QSTEMAMutWohnadresseGueltigAb;
        q.AMAMQSTEMAMutKinderabzugMelden = z.QSTEMAMutKinderabzugMelden;
        q.AMAMQSTEMAMutKinderabzugGueltigAb = z.QSTEMAMutKinderabzugGueltigAb;
        q.AMAMQSTEMAMutKirchensteuerMelden = z.QSTEMAMutKirchensteuerMelden;
        q.AMAMQSTEMAMutKirchensteuerGueltigAb = z.QSTEMAMutKirchensteuerGueltigAb;
        q.AMAMQSTEMAMutBeschaeftigungsgradMelden = z.QSTEMAMutBeschaeftigungsgradMelden;
        q.AMAMQSTEMAMutBeschaeftigungsgradGueltigAb = z.QSTEMAMutBeschaeftigungsgradGueltigAb;
        q.AMAMQSTEMAMutAndereMelden = z.QSTEMAMutAndereMelden;
        q.AMAMQSTEMAMutAndereGueltigAb = z.QSTEMAMutAndereGueltigAb;
    }

    /// <summary>
    /// Writes into the record what the employee dialog handed over and no page sets: the
    /// employee's residence, workplace, civil-status date, working time, lessons and holidays.
    /// </summary>
    public void MitarbeiterQSTMitarbeiterUebernehmen()
    {
        AMAMOLOMitarbeiterQST q = MMitarbeiterQST;
        AMAMOLOMitarbeiter m = StartMitarbeiter;
        q.AMAMQSTWohnsitzZusatz = m.AMAMIZusatz;
        q.AMAMQSTWohnsitzStrasse = m.AMAMIStrasse;
        q.AMAMQSTWohnsitzPostfach = m.AMAMIPostfach;
        q.AMAMQSTWohnsitzLokalitaet = m.AMAMILokalitaet;
        // A Swiss address picked from the postcode list: the dialog keeps its free-text postcode and
        // place empty, so they come from the entry, as the dialog's save takes them.
        ASYMOPlz lPlz = m.AMAMIOrdnungsNrPlz > 0 ? ASYDBPlz.SelectOneFromListOrDB(null, new ASYMOPlz { ASYPZONrp = (int)m.AMAMIOrdnungsNrPlz }) : null;
        q.AMAMQSTWohnsitzPlz = lPlz?.ASYPZPlz.ToString() ?? m.AMAMIPlz;
        q.AMAMQSTWohnsitzOrdnungsNrPlz = m.AMAMIOrdnungsNrPlz;
        q.AMAMQSTWohnsitzOrt = lPlz?.ASYPZOrt27 ?? m.AMAMIOrt;
        q.AMAMQSTWohnsitzLandCD = m.AMAMILandCD;
        q.AMAMQSTWohnsitzKantonCD = m.AMAMIWohnkantonCD;
        q.AMAMQSTWohnsitzGemeindeNr = m.AMAMIGemeindeNr;
        q.AMAMQArbeitsstaetteID = m.AMAMIArbeitsstaetteID;
        q.AMAMQArbeitsstaetteDetailID = m.AMAMIArbeitsstaetteDetailID;
        q.AMAMQSTZivilstandGueltigAb = m.AMAMIZivilstandGueltigAb;
        q.AMAMQSTIndivArbeitsZeitProWoche = m.AMAMIIndivArbeitsZeitProWoche;
        q.AMAMQSTIndivLektionenProWoche = m.AMAMIIndivLektionenProWoche;
        q.AMAMQSTFerientagProJahr = m.AMAMIFerientagProJahr;
    }

    /// <summary>
    /// Writes the entries of the partner page into the record: the partner's particulars and
    /// address, and the partner's income and work.
    /// </summary>
    public void MitarbeiterQSTPartnerUebernehmen(UCMitarbeiterQSTPartnerAngabenViewModel p)
    {
        AMAMOLOMitarbeiterQST q = MMitarbeiterQST;
        q.AMAMQSTPartnerName = p.PartnerName;
        q.AMAMQSTPartnerVorname = p.PartnerVorname;
        q.AMAMQSTPartnerGeburtsdatum = p.PartnerGeburtsdatum;
        q.AMAMQSTPartnerSozVerNrUnbekannt = p.PartnerSozVerNrUnbekannt;
        q.AMAMQSTPartnerSozialversicherungsNr = p.PartnerSozialversicherungsNr;
        q.AMAMQSTPartnerGleicheAdresse = p.PartnerGleicheAdresse;
        q.AMAMQSTPartnerZusatz = p.PartnerZusatz;
        q.AMAMQSTPartnerStrasse = p.PartnerStrasse;
        q.AMAMQSTPartnerPostfach = p.PartnerPostfach;
        q.AMAMQSTPartnerLandCD = p.SelectedPartnerLand?.ASYSTStaatCode ?? string.Empty;
        q.AMAMQSTPartnerPlz = p.PartnerPlz;
        q.AMAMQSTPartnerOrdnungsNrPlz = p.PartnerOrdnungsNrPlz;
        q.AMAMQSTPartnerOrt = p.PartnerOrt;
        q.AMAMQSTPartnerEinkommenAuswahl = p.QSTPartnerEinkommenAuswahl;
        q.AMAMQSTPartnerEinkommen = p.QSTPartnerEinkommenSelectedItem?.ID ?? 0;
        q.AMAMQSTPartnerBeschaeftigung = p.QSTPartnerBeschaeftigungSelectedItem?.ID ?? 0;
        q.AMAMQSTPartnerArbeitsortkantonCD = p.SelectedPartnerArbeitsortkanton?.ASYKAKantonCode ?? string.Empty;
        q.AMAMQSTPartnerArbeitsortLandCD = p.SelectedPartnerArbeitsortLand?.ASYSTStaatCode ?? string.Empty;
        q.AMAMQSTPartnerTaetigkeitBeginn = p.PartnerTaetigkeitBeginn;
        q.AMAMQSTPartnerTaetigkeitEnde = p.PartnerTaetigkeitEnde;
    }

    private void OnClose(CancelEventArgs e)
    {
        e.Cancel = false;
    }

    private void AbbruchExecute()
    {
        DialogResult = false;
        WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterQSTErstellenViewMessage(MessageEnumCloseAction.Abbruch));
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        Messenger.UnregisterAll(this);
        OnDeactivated();
    }

    #endregion
}
