/*
 * Builds and runs the recipient page of the electronic-report wizard. It reads insurers, family
 * compensation funds, withholding-tax cantons and fixed tax-office and statistics entries from the
 * client payroll database into a two-level list of groups and detail rows, each row with a
 * transmit flag. Loading always goes through GetEmpfaenger, which OnLoaded starts for replacement
 * reports and Weiter starts otherwise; it picks one of four builders by annual or monthly report
 * and by normal or replacement mode. Every builder replaces ListEmpfaenger and ListExpandedItems,
 * then recomputes whether any row is checked, which drives CanNext. ParentViewModel must be set
 * before the page loads.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.Datenbank;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Viewmodel für die Benutzerseite UCELMAuswahlEmpfaenger -> Auswahl der Institution -> Wizard -> Elektronische Meldung erstellen 
    /// </summary>
    public class UCELMAuswahlEmpfaengerViewModel : WizardSeiteBase1
    {
        #region *** Public Fields ***
        #endregion

        #region *** Private Fields ***
        #endregion

        #region *** Public Properties ***

        #region Observable Properties (Von CommunityToolkit.Mvvm) - [ObservableProperty]
        /// <summary>
        /// Mindestens ein Empfänger ist zur Übermittlung aktiviert.
        /// </summary>
        public const string ValidateUebermittlungMinEinEmpfangerAktivPropertyName = "ValidateUebermittlungMinEinEmpfangerAktiv";
        /// <summary>
        /// Starts as null, so the first computed result, true or false, always differs from it and
        /// passes the setter's change check; that first assignment is what sets CanNext for the
        /// first time.
        /// </summary>
        private bool? _validateUebermittlungMinEinEmpfangerAktiv;

        /// <summary>
        /// Liste der Empfaengerdaten.
        /// </summary>
        public const string ListEmpfaengerPropertyName = "ListEmpfaenger";
        /// <summary>
        /// Null until a builder has run, and null again after InitEmpfangerDaten; OnLoaded treats
        /// null as not loaded yet.
        /// </summary>
        private ObservableCollection<AALStrukEmpfaengerInstitution> _listEmpfaenger;

        /// <summary>
        /// Liste der expanded Items in Treelist
        /// </summary>
        public const string ListExpandedItemsPropertyName = "ListExpandedItems";
        /// <summary>
        /// Starts as an empty collection; each builder replaces it with a new collection holding
        /// every group of ListEmpfaenger, so after a load all groups are in this list.
        /// </summary>
        private ObservableCollection<AALStrukEmpfaengerInstitution> _listExpandedItems = new();

        /// <summary>
        /// Text für Hinweise auf der Seite (Übermitteln oder Ersatzmeldung erstellen )
        /// </summary>
        public const string UebermittelnOderErsatzPropertyName = "UebermittelnOderErsatz";
        /// <summary>
        /// Filled by SetHeader with the transmit text in normal mode or the replacement text
        /// otherwise.
        /// </summary>
        private string _uebermittelnOderErsatz = string.Empty;

        /// <summary>
        /// Der selektierte ELMEmpfaenger
        /// </summary>
        public const string SelectedELMEmpfaengerPropertyName = "SelectedELMEmpfaenger";
        private AALStrukEmpfaengerInstitution _selectedELMEmpfaenger;

        public const string SelectedELMEmpfaengerDetailPropertyName = "SelectedELMEmpfaengerDetail";
        /// <summary>
        /// Detail row the help button works on; HelpEmpfaengerExecute shows nothing while this is
        /// null.
        /// </summary>
        private AALStrukEmpfaengerInstitutionDetail _selectedELMEmpfaengerDetail;

        public const string HelpPlacementTargetPropertyName = "HelpPlacementTarget";
        /// <summary>
        /// Element the help popup is anchored to, taken from the OriginalSource of the help click.
        /// </summary>
        private UIElement _helpPlacementTarget;

        public const string HelpIsOpenPropertyName = "HelpIsOpen";
        /// <summary>
        /// Popup visibility; HelpEmpfaengerExecute sets it to false before deciding whether to open
        /// it again.
        /// </summary>
        private bool _helpIsOpen;

        public const string HelpStylePropertyName = "HelpStyle";
        /// <summary>
        /// Further help popup state with change notification, starting as no style, no content,
        /// empty text, false and no wrapping; of these, the help command here sets only
        /// HelpContent.
        /// </summary>
        private Style _helpStyle = null;

        public const string HelpContentPropertyName = "HelpContent";
        private object _helpContent = default;

        public const string HelpTextPropertyName = "HelpText";
        private string _helpText = string.Empty;

        public const string HelpContentIsVisiblePropertyName = "HelpContentIsVisible";
        private bool _helpContentIsVisible;

        public const string HelpTextWrappingPropertyName = "HelpTextWrapping";
        private TextWrapping _helpTextWrappping = TextWrapping.NoWrap;

        #endregion
        /// <summary>
        /// Wizard host that supplies the start settings StartErsatzmeldung, StartKalenderjahr and
        /// StartTransmitterJobKopf and the view models of the other pages. Most methods here skip
        /// their work when it is null, but SetHeader reads it directly and the normal branch of
        /// GetEmpfaenger reads its MELMMeldungsArtViewModel directly, so both must be set before
        /// the page loads.
        /// </summary>
        public WIElektronischeMeldungErstellenViewModel ParentViewModel
        {
            get;
            set;
        }
        public override string Description
        {
            // Overrides the base page text with the recipient step text from the resources.
            get { return AOResource.TXT_Wizard_ELMErstellen_Empfaenger; }
        }
        #endregion

        /// <summary>
        /// Only wires the commands; no data is read here, so loading waits for the Loaded command
        /// or for Weiter.
        /// </summary>
        public UCELMAuswahlEmpfaengerViewModel()
        {
            // Each command forwards to a private method below; all three take their arguments as
            // supplied by the view.
            LoadedCommand = new RelayCommand(OnLoaded);
            EditValueChangedUebermittlungCommand = new RelayCommand<AALStrukEmpfaengerInstitutionDetail>(OnEditValueChangedUebermittlung);
            HelpClickEmpfaengerCommand = new RelayCommand<RoutedEventArgs>(HelpEmpfaengerExecute);
        }

        /// <summary>
        /// Load-Event der Benutzerseite
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Raised with the detail row whose transmit value was edited; a null row still triggers
        /// revalidation but flags no reread.
        /// </summary>
        public RelayCommand<AALStrukEmpfaengerInstitutionDetail> EditValueChangedUebermittlungCommand { get; private set; }
        /// <summary>
        /// Takes the routed event of the help button click; a null argument only closes the popup.
        /// </summary>
        public RelayCommand<RoutedEventArgs> HelpClickEmpfaengerCommand { get; private set; }

        #region *** List ***

        /// <summary>
        /// Mindestens ein Empfänger aktiv - steuert den Weiter-Button
        /// </summary>
        public bool? ValidateUebermittlungMinEinEmpfangerAktiv
        {
            get { return _validateUebermittlungMinEinEmpfangerAktiv; }
            set
            {
                // Because of this early return, CanNext is touched only when the validation value
                // actually changes.
                if (_validateUebermittlungMinEinEmpfangerAktiv == value)
                    return;

                _validateUebermittlungMinEinEmpfangerAktiv = value;
                OnPropertyChanged(ValidateUebermittlungMinEinEmpfangerAktivPropertyName);
                // Only true enables Next; false and null both disable it.
                if (_validateUebermittlungMinEinEmpfangerAktiv == true)
                {
                    CanNext = true;
                    return;
                }
                CanNext = false;
            }
        }

        /// <summary>
        /// Liste der Empfaengerdaten
        /// </summary>
        public ObservableCollection<AALStrukEmpfaengerInstitution> ListEmpfaenger
        {
            get { return _listEmpfaenger; }
            set
            {
                // Reference comparison; the builders always pass a new collection, so every load
                // raises the change notification.
                if (_listEmpfaenger == value)
                    return;

                _listEmpfaenger = value;
                OnPropertyChanged(ListEmpfaengerPropertyName);
            }
        }

        /// <summary>
        /// Liste der expanded Items in Treelist
        /// </summary>
        public ObservableCollection<AALStrukEmpfaengerInstitution> ListExpandedItems
        {
            get { return _listExpandedItems; }
            set
            {
                // Same reference check; each builder passes a fresh copy, so the view is always
                // told about the new expanded list.
                if (_listExpandedItems == value)
                    return;

                _listExpandedItems = value;
                OnPropertyChanged(ListExpandedItemsPropertyName);
            }
        }
        #endregion

        /// <summary>
        /// Text für Hinweise auf der Seite (Übermitteln oder Ersatzmeldung erstellen )
        /// </summary>
        public string UebermittelnOderErsatz
        {
            get { return _uebermittelnOderErsatz; }
            set
            {
                // String comparison by value, so setting the same resource text twice raises no
                // notification.
                if (_uebermittelnOderErsatz == value)
                    return;

                _uebermittelnOderErsatz = value;
                OnPropertyChanged(UebermittelnOderErsatzPropertyName);
            }
        }
        /// <summary>
        /// Selected group row; like every setter after it, it notifies only when the new value
        /// differs from the old one.
        /// </summary>
        public AALStrukEmpfaengerInstitution SelectedELMEmpfaenger
        {
            get { return _selectedELMEmpfaenger; }
            set
            {
                if (_selectedELMEmpfaenger == value)
                    return;

                _selectedELMEmpfaenger = value;
                OnPropertyChanged(SelectedELMEmpfaengerPropertyName);
            }
        }

        public AALStrukEmpfaengerInstitutionDetail SelectedELMEmpfaengerDetail
        {
            get { return _selectedELMEmpfaengerDetail; }
            set
            {
                // Reference comparison; reselecting the same row object raises no notification.
                if (_selectedELMEmpfaengerDetail == value)
                    return;

                _selectedELMEmpfaengerDetail = value;
                OnPropertyChanged(SelectedELMEmpfaengerDetailPropertyName);
            }
        }

        public UIElement HelpPlacementTarget
        {
            get { return _helpPlacementTarget; }
            set
            {
                if (_helpPlacementTarget == value)
                    return;

                _helpPlacementTarget = value;
                OnPropertyChanged(HelpPlacementTargetPropertyName);
            }
        }

        public bool HelpIsOpen
        {
            get { return _helpIsOpen; }
            set
            {
                // Because of this check, the help command must pass through false before true to
                // make the view see a reopening.
                if (_helpIsOpen == value)
                    return;

                _helpIsOpen = value;
                OnPropertyChanged(HelpIsOpenPropertyName);
            }
        }

        public Style HelpStyle
        {
            get { return _helpStyle; }
            set
            {
                if (_helpStyle == value)
                    return;

                _helpStyle = value;
                OnPropertyChanged(HelpStylePropertyName);
            }
        }

        public object HelpContent
        {
            get { return _helpContent; }
            set
            {
                // Reference comparison; each help click builds a new AALStrukHelp, so the content
                // always counts as changed.
                if (_helpContent == value)
                    return;

                _helpContent = value;
                OnPropertyChanged(HelpContentPropertyName);
            }
        }

        public string HelpText
        {
            get { return _helpText; }
            set
            {
                if (_helpText == value)
                    return;

                _helpText = value;
                OnPropertyChanged(HelpTextPropertyName);
            }
        }

        public bool HelpContentIsVisible
        {
            get { return _helpContentIsVisible; }
            set
            {
                if (_helpContentIsVisible == value)
                    return;

                _helpContentIsVisible = value;
                OnPropertyChanged(HelpContentIsVisiblePropertyName);
            }
        }

        public TextWrapping HelpTextWrapping
        {
            get { return _helpTextWrappping; }
            set
            {
                if (_helpTextWrappping == value)
                    return;

                _helpTextWrappping = value;
                OnPropertyChanged(HelpTextWrappingPropertyName);
            }
        }

        #region *** Commands ***

        #region *** Command-Methoden ***

        /// <summary>
        /// Load-Event der Benutzerseite
        /// </summary>
        private void OnLoaded()
        {
            try
            {
                // Recomputed on every load; SetHeader also sets UebermittelnOderErsatz as a side
                // effect.
                Header = SetHeader();
                if(ParentViewModel != null)
                {
                    // Only replacement reports load on this event; in the normal flow the list is
                    // built by Weiter.
                    if(ParentViewModel.StartErsatzmeldung == true)
                    {
                        // Back navigation is hidden while a replacement report is started.
                        ShowBack = false;
                        // Loads only on the first Loaded event; once a list exists, later Loaded
                        // events keep the user's checkbox choices.
                        if (ListEmpfaenger == null)
                        {
                            InitEmpfangerDaten();
                            // InitEmpfangerDaten runs before GetEmpfaenger here in the same order
                            // Weiter uses, so both paths start from a null list.
                            GetEmpfaenger();
                        }                        
                    }
                }                
            }
            catch (Exception ex)
            {
                // Errors are only logged with the base exception; the page keeps whatever state it
                // had reached.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// EditValue-Event der Benutzerseite
        /// </summary>        
        private void OnEditValueChangedUebermittlung(AALStrukEmpfaengerInstitutionDetail pStrukEmpfaengerInstitutionDetail)
        {
            // Rechecked after every edit: unchecking the last checked row sets the flag to false
            // and so disables Next.
            ValidateUebermittlungMinEinEmpfangerAktiv = IsMinimumEinEmpfaengerAktiviert();

            if (ParentViewModel != null)
            {
                if (ParentViewModel.MELMMeldungsArtViewModel != null)
                {
                    // For monthly reports a changed recipient selection marks the QST and AHV
                    // monthly data pages to reread their data; the annual path flags nothing here.
                    if (ParentViewModel.MELMMeldungsArtViewModel.IsCheckedMonatsmeldung == true)
                    {
                        if (ParentViewModel != null)
                        {
                            if (ParentViewModel.MELMMonatsmeldungEMAQSTViewModel != null)
                            {
                                // Only when the command supplied the edited row; a null row
                                // revalidates but requests no reread.
                                if (pStrukEmpfaengerInstitutionDetail != null)
                                {
                                    ParentViewModel.MELMMonatsmeldungEMAQSTViewModel.MDatenNeuLesen = true;
                                    ParentViewModel.MELMMonatsmeldungEMAAHVViewModel.MDatenNeuLesen = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method für den ButtonClickedCommand im ButtonEditPart
        /// </summary>        
        private void HelpEmpfaengerExecute(RoutedEventArgs pParameter)
        {
            // Closing first means the later assignment of true always raises a change, so a click
            // on another row reopens the popup; without an event, a source or a selected row the
            // popup stays closed.
            HelpIsOpen = false;
            if (pParameter != null)
            {
                if (pParameter.OriginalSource != null)
                {
                    // The help always describes the selected detail row, not the row the clicked
                    // button belongs to, so selection must be set before the click is handled.
                    if (SelectedELMEmpfaengerDetail != null)
                    {
                        // The as-cast yields null when the source is not a FrameworkElement; the
                        // popup is still opened in that case.
                        HelpPlacementTarget = pParameter.OriginalSource as FrameworkElement;
                        // Among the builders here only the tax-office rows set HilfeTitel and
                        // HilfeText; other rows pass whatever the detail class holds by default.
                        AALStrukHelp _strukHelp = new AALStrukHelp();
                        _strukHelp.Titel = SelectedELMEmpfaengerDetail.HilfeTitel;
                        _strukHelp.Text = SelectedELMEmpfaengerDetail.HilfeText;
                        _strukHelp.TitelBild = AOUImgResources.ImgHilfe;
                        _strukHelp.VisibilityTitelBild = Visibility.Visible;
                        // The help shows the title image and hides the link area.
                        _strukHelp.VisibilityLink = Visibility.Collapsed;
                        HelpContent = _strukHelp;
                        // Opened last, after target and content are set, so the popup appears with
                        // its final content.
                        HelpIsOpen = true;
                    }
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Sets the list to null, which notifies the view when a list was loaded and makes OnLoaded
        /// treat the page as not loaded; the transmit flag and CanNext stay unchanged until a
        /// builder recomputes them.
        /// </summary>
        public void InitEmpfangerDaten()
        {
            ListEmpfaenger = null;
        }

        /// <summary>
        /// Weiter wird im Vergleich zu den anderen Seiten über WizardNavigationButton() weiter abgewickelt!
        /// Ohne Meldungsart-Seite werden die Empfängerdaten immer neu geladen.
        /// </summary>
        public void Weiter()
        {
            try
            {
                // With a report-kind page present, data is reloaded only when that page reports a
                // changed kind, so moving forward again without a change keeps the user's checks.
                if (ParentViewModel != null && ParentViewModel.MELMMeldungsArtViewModel != null)
                {
                    if (ParentViewModel.MELMMeldungsArtViewModel.MMeldungsArtGeaendert == true)
                    {                            
                        InitEmpfangerDaten();
                        //Neue Empfängerdaten holen!
                        GetEmpfaenger();
                        // Cleared after loading; GetEmpfaenger logs its own errors and does not
                        // rethrow, so the flag is cleared even when loading failed.
                        ParentViewModel.MELMMeldungsArtViewModel.MMeldungsArtGeaendert = false;
                    }
                }
                else
                {
                    // Without a report-kind page there is nothing to compare, so each call reloads
                    // and discards earlier checks.
                    InitEmpfangerDaten();
                    //Neue Empfängerdaten holen!
                    GetEmpfaenger();
                }
            }
            catch (Exception ex)
            {
                // Only reached for errors outside GetEmpfaenger, such as from InitEmpfangerDaten
                // or the flag access; they are logged.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        public string SetHeader()
        {
            // Any value other than false selects the replacement text.
            if (ParentViewModel.StartErsatzmeldung == false)
            {                
                UebermittelnOderErsatz = AOResource.TXT_Uebermitteln;       
            }
            else
            {                
                UebermittelnOderErsatz = AOResource.TXT_Ersatz;                
            }

            // Example: when SetHeaderAllgemein returns A, the header becomes A, a spaced dash and
            // the recipient text; a null or empty result gives the recipient text alone.
            string result = string.Empty;
            if (ParentViewModel != null)
            {                
                // Without a host the general part stays empty, but the check above has already
                // read the host.
                result = ParentViewModel.SetHeaderAllgemein();
            }

            if (String.IsNullOrEmpty(result))
            {
                return AOResource.TXT_Empfaenger;
            }
            else
            {
                return result + " - " + AOResource.TXT_Empfaenger;
            }
        }

        private void GetEmpfaenger()
        {
            try
            {
                if (ParentViewModel != null)
                {
                    // One context serves the whole load: opened with the client connection string,
                    // handed to the chosen builder for all its queries, and disposed when the
                    // builder returns.
                    using (AOMandantLohnContextCore _mandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // DB-Connection öffnen
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_mandantLohnContext);

                        // Normal mode follows the annual or monthly choice on the report-kind
                        // page; with neither chosen no builder runs and ListEmpfaenger stays null
                        // after InitEmpfangerDaten.
                        if (ParentViewModel.StartErsatzmeldung == false)
                        {
                            if (ParentViewModel.MELMMeldungsArtViewModel.IsCheckedJahresmeldung)
                            {
                                // JM
                                GetEmpfaengerJMNormal(_mandantLohnContext, ParentViewModel.StartKalenderjahr);
                            }
                            else if (ParentViewModel.MELMMeldungsArtViewModel.IsCheckedMonatsmeldung)
                            {
                                // MM
                                GetEmpfaengerMMNormal(_mandantLohnContext, ParentViewModel.StartKalenderjahr);
                            }
                        }
                        else
                        {
                            //Ersatzmeldung
                            //Empfänger aus TransmitterJobInstitution bzw. Lohndaten prüfen!                                                    
                            if (ParentViewModel.StartTransmitterJobKopf != null)
                            {
                                // Replacement mode takes the kind from the stored job header:
                                // original and replacement annual types both lead to the annual
                                // builders, and likewise for monthly. A null header or any other
                                // type builds nothing.
                                if (ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung || ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresmeldungErsatz) //JM
                                {
                                    // Value 1 rebuilds from the institutions stored with the job;
                                    // any other value rebuilds from current payroll data, where
                                    // every row then starts unchecked because the start is a
                                    // replacement.
                                    if (ParentViewModel.StartTransmitterJobKopf.AMATKELMVerfahren == 1)
                                    {
                                        //Ersatzmeldung Lohnausweis
                                        GetEmpfaengerJMErsatzmeldung(_mandantLohnContext, ParentViewModel.StartKalenderjahr, ParentViewModel.StartTransmitterJobKopf);
                                    }
                                    else
                                    {
                                        // Same builder as the normal annual path; only the
                                        // transmit defaults differ.
                                        GetEmpfaengerJMNormal(_mandantLohnContext, ParentViewModel.StartKalenderjahr);
                                    }
                                }
                                else if(ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung || ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.MonatsmeldungErsatz) //MM
                                {
                                    // Same choice as for annual reports: value 1 uses the stored
                                    // institutions, any other value current data.
                                    if (ParentViewModel.StartTransmitterJobKopf.AMATKELMVerfahren == 1)
                                    {
                                        //Ersatzmeldung Monatsmeldung
                                        GetEmpfaengerMMErsatzmeldung(_mandantLohnContext, ParentViewModel.StartKalenderjahr, ParentViewModel.StartTransmitterJobKopf);
                                    }
                                    else
                                    {
                                        GetEmpfaengerMMNormal(_mandantLohnContext, ParentViewModel.StartKalenderjahr);
                                    }
                                }
                            }
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                // Errors from opening the connection or from the dispatch are logged; errors
                // inside a builder are caught there.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }        

        /// <summary>
        /// Annual report from current data: one Versicherungen group, a family compensation fund
        /// group when any fund applies, and a Weitere group with the tax-office and statistics
        /// rows.
        /// </summary>
        private void GetEmpfaengerJMNormal(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr)
        {
            // Collects only the insurers that pass the payroll checks below; stays empty when none
            // do.
            List<AMAMOLOVersicherung> _listVersicherung = new List<AMAMOLOVersicherung>();
            try
            {
                if (ParentViewModel != null)
                {
                    //Sortiert!
                    List<AMAMOLOVersicherung> _listAMAMOLOVersicherungOrg = new List<AMAMOLOVersicherung>(AMADBLOVersicherung.SelectAll(pContextMandantLohn, pKalenderjahr));
                    // Each insurer of the year is tested against the year's data before it is
                    // listed.
                    if (_listAMAMOLOVersicherungOrg != null)
                    {
                        foreach (AMAMOLOVersicherung _sel in _listAMAMOLOVersicherungOrg)
                        {                            
                            // An insurer is listed only if CheckExist reports a count above zero
                            // for that year and insurer.
                            if (AMADBLOLohndatenMitarbeiterVersicherung.CheckExist(pContextMandantLohn, pKalenderjahr, _sel.AMAVEVersicherungID) > 0)
                            {
                                // FAK insurers need a second count above zero from
                                // CheckExistNichtFAKBefreit; other kinds pass on the first test.
                                if ((AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)_sel.AMAVEVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK)
                                {
                                    // Wird FAK Versicherung überall befreit, ist {AMAMOLOLohndatenMitarbeiterVersicherung} nicht vorhanden und muss nicht separat geprüft werden
                                    if (AMADBLOLohndatenMitarbeiterVersicherung.CheckExistNichtFAKBefreit(pContextMandantLohn, pKalenderjahr, _sel.AMAVEVersicherungID) > 0)
                                    {
                                        //Ist FAK und hat auch eine Verwendung 
                                        _listVersicherung.Add(_sel);
                                    }
                                }
                                else
                                {
                                    // Every non-FAK insurer that passed the first test is kept,
                                    // including BVG, which is filtered out again when the groups
                                    // are filled.
                                    _listVersicherung.Add(_sel);
                                }                                
                            }                            
                        }
                        // Sorted by numeric kind; OrderBy is stable, so insurers of the same kind
                        // keep the SelectAll order.
                        _listVersicherung = new List<AMAMOLOVersicherung>(_listVersicherung.OrderBy(o => o.AMAVEVersicherungsArt));
                    }
                    // Final group order is Versicherungen, then the fund group if any, then
                    // Weitere.
                    List<AALStrukEmpfaengerInstitution> _listStrukEmpfaengerInstitution = new List<AALStrukEmpfaengerInstitution>();
                    //START==============================================    
                    AALStrukEmpfaengerInstitution _strukEmpfaengerInstitutionVersicherungen = new AALStrukEmpfaengerInstitution();
                    _strukEmpfaengerInstitutionVersicherungen.Bezeichnung = AOResource.TXT_Versicherungen;
                    AALStrukEmpfaengerInstitution _strukEmpfaengerInstitutionFAK = new AALStrukEmpfaengerInstitution();
                    _strukEmpfaengerInstitutionFAK.Bezeichnung = AOResource.TXT_Familienausgleichskassen;

                    foreach (AMAMOLOVersicherung _sel in _listVersicherung)
                    {
                        //Die AHV-Kasse wird auch mit einer AMAMOLOVersicherung-Versicherung dargestellt
                        //AHV-Daten sind hierdurch für die weitere Verarbeitung ebenfalls sehr einfach auszuwerten!
                        //Auch die Übermittlungsansicht wird so einfacher!
                        AALStrukEmpfaengerInstitutionDetail _strukEmpfaengerDetail = new AALStrukEmpfaengerInstitutionDetail();
                        // Checked by default in normal mode, unchecked when this builder is
                        // reached from a replacement report.
                        if (ParentViewModel.StartErsatzmeldung == false)
                        {
                            _strukEmpfaengerDetail.Uebermitteln = true;
                        }
                        else
                        {
                            _strukEmpfaengerDetail.Uebermitteln = false;
                        }
                        _strukEmpfaengerDetail.Versicherung = _sel;

                        // FAK rows show the plain insurer name and go to their own group; the
                        // other kinds get a combined kind-and-name label from AOLOTools.
                        if ((AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)_sel.AMAVEVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK)
                        {
                            _strukEmpfaengerDetail.Name = _sel.AMAVEName;
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_FAK;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK;
                            _strukEmpfaengerInstitutionFAK.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);
                        }
                        else if ((AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)_sel.AMAVEVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_ALV)
                        {
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_AHV_ALV;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_ALV;
                            // AHV/ALV is shown as an ordinary insurer row, so later steps can
                            // treat it like any other insurer.
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel);
                        }
                        //Unfallversicherung
                        else if ((AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)_sel.AMAVEVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG)
                        {
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_UVG;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG;
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel);
                        }
                        else if ((AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)_sel.AMAVEVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ)
                        {
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_UVGZ;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ;
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel);
                        }
                        else if ((AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)_sel.AMAVEVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG)
                        {
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_KTG;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG;
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel);
                        }
                        else if ((AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)_sel.AMAVEVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG)
                        {
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_BVG;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG;
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel);
                        }

                        // Only kinds other than BVG and FAK join the Versicherungen group; BVG
                        // rows get labels but join no group, so they are not listed.
                        if ((AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)_sel.AMAVEVersicherungsArt != AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG && (AMAMOLOVersicherung.AMAMOEnumVersicherungsArt)_sel.AMAVEVersicherungsArt != AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK)
                        {
                            _strukEmpfaengerInstitutionVersicherungen.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);                            
                        }
                    }
                    // Added even when empty, so this group always comes first.
                    _listStrukEmpfaengerInstitution.Add(_strukEmpfaengerInstitutionVersicherungen);

                    // The fund group appears only when it has at least one row.
                    if (_strukEmpfaengerInstitutionFAK.ListEmpfaengerDetail != null)
                    {
                        if (_strukEmpfaengerInstitutionFAK.ListEmpfaengerDetail.Count > 0)
                        {
                            _listStrukEmpfaengerInstitution.Add(_strukEmpfaengerInstitutionFAK);
                        }
                    }
                    //Ende Versicherungen----------

                    //START==============================================
                    AALStrukEmpfaengerInstitution _strukEmpfaengerInstitutionWeitere = new AALStrukEmpfaengerInstitution();
                    _strukEmpfaengerInstitutionWeitere.Bezeichnung = AOResource.TXT_WeitereEmpfaenger;

                    // Fixed tax-office row, always present in the annual list; it carries the help
                    // title and text and a visible image, which makes it the row the help command
                    // can describe.
                    AALStrukEmpfaengerInstitutionDetail _strukEmpfaengerDetailTax = new AALStrukEmpfaengerInstitutionDetail();
                    _strukEmpfaengerDetailTax.Name = AOResource.TXT_Kantonales_Steueraemter;
                    _strukEmpfaengerDetailTax.VersicherungArtText = "TAX";
                    // The codes 7 here and 8 below are the same literal values the annual
                    // replacement builder writes for stored TAX and STATISTIC rows.
                    _strukEmpfaengerDetailTax.VersicherungArt = 7;
                    _strukEmpfaengerDetailTax.VisibilityImage = Visibility.Visible;
                    _strukEmpfaengerDetailTax.HilfeTitel = AOResource.HLP_ELMEmpfaenger_Titel;
                    _strukEmpfaengerDetailTax.HilfeText = AOResource.HLP_ELMEmpfaenger;
                    if (ParentViewModel.StartErsatzmeldung == false)
                    {
                        _strukEmpfaengerDetailTax.Uebermitteln = true;
                    }
                    else
                    {
                        _strukEmpfaengerDetailTax.Uebermitteln = false;
                    }
                    // Tax row comes first in Weitere, before the statistics row.
                    _strukEmpfaengerInstitutionWeitere.ListEmpfaengerDetail.Add(_strukEmpfaengerDetailTax);

                    AALStrukEmpfaengerInstitutionDetail _strukEmpfaengerDetailStatistic = new AALStrukEmpfaengerInstitutionDetail();
                    _strukEmpfaengerDetailStatistic.Name = AOResource.TXT_Bundesamt_Statistik_Lohnstrukturerhebung;
                    _strukEmpfaengerDetailStatistic.VersicherungArtText = "STATISTIC";
                    _strukEmpfaengerDetailStatistic.VersicherungArt = 8;
                    // Starts unchecked in either mode, unlike the tax row.
                    _strukEmpfaengerDetailStatistic.Uebermitteln = false;
                    _strukEmpfaengerInstitutionWeitere.ListEmpfaengerDetail.Add(_strukEmpfaengerDetailStatistic);

                    // Weitere is always the last group of the annual list.
                    _listStrukEmpfaengerInstitution.Add(_strukEmpfaengerInstitutionWeitere);
                    //Ende Weitere Empfänger===============================

                    if (ListEmpfaenger != null)
                    {
                        // The old collection is emptied before it is replaced, so any code still
                        // holding it sees no rows.
                        ListEmpfaenger.Clear();
                    }
                    ListEmpfaenger = new ObservableCollection<AALStrukEmpfaengerInstitution>(_listStrukEmpfaengerInstitution);

                    #region Grid Expanded Properties
                    // Example: in normal mode the tax row alone is already checked, so the check
                    // that follows yields true and Next is enabled even for a year without
                    // insurers; in replacement mode every row is unchecked and Next stays disabled
                    // until the user checks one.
                    ListExpandedItems = new ObservableCollection<AALStrukEmpfaengerInstitution>(ListEmpfaenger);
                    #endregion

                    // Reihenfolge beachten: Nach dem ListEmpfaenger! MinimumEinEmpfaengerAktiviert() greift auf ListEmpfaenger zu
                    ValidateUebermittlungMinEinEmpfangerAktiv = IsMinimumEinEmpfaengerAktiviert();
                }
            }
            catch (Exception ex)
            {
                // On failure ListEmpfaenger keeps its previous value, null after
                // InitEmpfangerDaten, and the transmit flag is not recomputed.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Annual replacement report: rebuilds the three groups from the institutions stored with
        /// the original job, with every row unchecked.
        /// </summary>
        private void GetEmpfaengerJMErsatzmeldung(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, AMAMOLOTransmitterJobKopf pTransmitterJobKopf)
        {
            List<AMAMOLOTransmitterJobInstitution> _listTransmitterJobInstitution = new List<AMAMOLOTransmitterJobInstitution>();
            try
            {
                // With a year of zero or less or without a job header nothing is built, and the
                // list stays null.
                if (pKalenderjahr > 0 && pTransmitterJobKopf != null)
                {
                    //TransmitterJobInstitution holen
                    _listTransmitterJobInstitution = new List<AMAMOLOTransmitterJobInstitution>(AMADBLOTransmitterJobInstitution.SelectAll(pContextMandantLohn, pTransmitterJobKopf));

                    if (_listTransmitterJobInstitution != null)
                    {
                        // Ordered by institution ID so rows follow the job's stored order.
                        _listTransmitterJobInstitution = new List<AMAMOLOTransmitterJobInstitution>(_listTransmitterJobInstitution.OrderBy(o => o.AMATIJobInstitutionID));
                    }

                    List<AALStrukEmpfaengerInstitution> _listStrukEmpfaengerInstitution = new List<AALStrukEmpfaengerInstitution>();
                    AALStrukEmpfaengerInstitution _strukEmpfaengerInstitutionVersicherungen = new AALStrukEmpfaengerInstitution();
                    _strukEmpfaengerInstitutionVersicherungen.Bezeichnung = AOResource.TXT_Versicherungen;
                    AALStrukEmpfaengerInstitution _strukEmpfaengerInstitutionFAK = new AALStrukEmpfaengerInstitution();
                    _strukEmpfaengerInstitutionFAK.Bezeichnung = AOResource.TXT_Familienausgleichskassen;
                    AALStrukEmpfaengerInstitution _strukEmpfaengerInstitutionWeitere = new AALStrukEmpfaengerInstitution();
                    _strukEmpfaengerInstitutionWeitere.Bezeichnung = AOResource.TXT_WeitereEmpfaenger;

                    foreach (AMAMOLOTransmitterJobInstitution _sel in _listTransmitterJobInstitution)
                    {
                        AALStrukEmpfaengerInstitutionDetail _strukEmpfaengerDetail = new AALStrukEmpfaengerInstitutionDetail();
                        // Every row starts unchecked; only rows whose stored processing status is
                        // 10 can be checked.
                        _strukEmpfaengerDetail.Uebermitteln = false;
                        if (_sel.AMATIGetResultVerarbeitungsStatus == 10)
                        {
                            _strukEmpfaengerDetail.IsEnabled = true;
                        }
                        else
                        {
                            _strukEmpfaengerDetail.IsEnabled = false;
                        }

                        // Insurer kinds take name and label from the linked Versicherung, which
                        // must be loaded for these rows.
                        if (_sel.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK)
                        {
                            _strukEmpfaengerDetail.Versicherung = _sel.Versicherung;
                            _strukEmpfaengerDetail.Name = _sel.Versicherung.AMAVEName;
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_FAK;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK;
                            // Unlike the normal builder, a stored FAK row is listed without any
                            // payroll check.
                            _strukEmpfaengerInstitutionFAK.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);
                        }
                        else if (_sel.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_ALV)
                        {
                            _strukEmpfaengerDetail.Versicherung = _sel.Versicherung;
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_AHV_ALV;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_ALV;
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel.Versicherung);
                            _strukEmpfaengerInstitutionVersicherungen.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);
                        }
                        else if (_sel.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG)
                        {
                            _strukEmpfaengerDetail.Versicherung = _sel.Versicherung;
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_UVG;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG;
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel.Versicherung);
                            _strukEmpfaengerInstitutionVersicherungen.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);
                        }
                        else if (_sel.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ)
                        {
                            _strukEmpfaengerDetail.Versicherung = _sel.Versicherung;
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_UVGZ;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ;
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel.Versicherung);
                            _strukEmpfaengerInstitutionVersicherungen.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);
                        }
                        else if (_sel.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG)
                        {
                            _strukEmpfaengerDetail.Versicherung = _sel.Versicherung;
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_KTG;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG;
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel.Versicherung);
                            _strukEmpfaengerInstitutionVersicherungen.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);
                        }
                        else if (_sel.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG)
                        {
                            // A stored BVG row is listed in Versicherungen here, whereas the
                            // normal annual builder lists none.
                            _strukEmpfaengerDetail.Versicherung = _sel.Versicherung;
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_BVG;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG;
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel.Versicherung);
                            _strukEmpfaengerInstitutionVersicherungen.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);
                        }
                        else if (_sel.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.TAX)
                        {
                            // Only added while the Weitere group is still empty, so at most one
                            // tax row appears however many TAX institutions the job holds.
                            if (_strukEmpfaengerInstitutionWeitere.ListEmpfaengerDetail.Count == 0)
                            {
                                _strukEmpfaengerDetail.Versicherung = null;
                                _strukEmpfaengerDetail.Name = AOResource.TXT_Kantonales_Steueraemter;
                                _strukEmpfaengerDetail.VersicherungArtText = "TAX";
                                _strukEmpfaengerDetail.VersicherungArt = 7;
                                _strukEmpfaengerDetail.VisibilityImage = Visibility.Visible;
                                _strukEmpfaengerDetail.HilfeTitel = AOResource.HLP_ELMEmpfaenger_Titel;
                                _strukEmpfaengerDetail.HilfeText = AOResource.HLP_ELMEmpfaenger;
                                _strukEmpfaengerInstitutionWeitere.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);
                            }
                        }
                        else if (_sel.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.STATISTIC)
                        {
                            // Statistics rows carry no insurer and are all added, each unchecked
                            // like the rest.
                            _strukEmpfaengerDetail.Versicherung = null;
                            _strukEmpfaengerDetail.VersicherungArtText = "STATISTIC";
                            _strukEmpfaengerDetail.VersicherungArt = 8;
                            _strukEmpfaengerDetail.Name = AOResource.TXT_Bundesamt_Statistik_Lohnstrukturerhebung;                            
                            _strukEmpfaengerInstitutionWeitere.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);
                        }
                    }
                    // All three groups are added even when empty, unlike the normal annual
                    // builder.
                    _listStrukEmpfaengerInstitution.Add(_strukEmpfaengerInstitutionVersicherungen);
                    _listStrukEmpfaengerInstitution.Add(_strukEmpfaengerInstitutionFAK);
                    _listStrukEmpfaengerInstitution.Add(_strukEmpfaengerInstitutionWeitere);
                    // The previous collection is replaced without being cleared first.
                    ListEmpfaenger = new ObservableCollection<AALStrukEmpfaengerInstitution>(_listStrukEmpfaengerInstitution);

                    #region Grid Expanded Properties
                    ListExpandedItems = new ObservableCollection<AALStrukEmpfaengerInstitution>(ListEmpfaenger);
                    #endregion

                    // Every row is unchecked here, so this yields false and Next stays disabled
                    // until the user checks an enabled row.
                    ValidateUebermittlungMinEinEmpfangerAktiv = IsMinimumEinEmpfaengerAktiviert();
                }

            }
            catch (Exception ex)
            {
                // Logged only; a failure before the assignments leaves the list null.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Monthly report from current data: a group of AHV/ALV insurers for entries and exits,
        /// plus a withholding-tax group with one row per active canton when the client has
        /// withholding tax switched on.
        /// </summary>
        private void GetEmpfaengerMMNormal(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr)
        {
            List<AALStrukEmpfaengerInstitution> _listStrukEmpfaengerInstitution = new List<AALStrukEmpfaengerInstitution>();
            try
            {
                if (ParentViewModel != null)
                {
                    // Eintritt/Austritt Ausgleichskasse
                    List<AMAMOLOVersicherung> _listVersicherung = new List<AMAMOLOVersicherung>(AMADBLOVersicherung.SelectAll(pContextMandantLohn, pKalenderjahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_ALV));
                    if (_listVersicherung != null)
                    {
                        AALStrukEmpfaengerInstitution _strukEmpfaengerInstitution = new AALStrukEmpfaengerInstitution();
                        _strukEmpfaengerInstitution.Bezeichnung = AOResource.TXT_Eintritt_Austritt_Ausgleichkasse;
                        foreach (AMAMOLOVersicherung _sel in _listVersicherung)
                        {
                            AALStrukEmpfaengerInstitutionDetail _strukEmpfaengerDetail = new AALStrukEmpfaengerInstitutionDetail();
                            // Checked by default in normal mode, unchecked when reached from a
                            // replacement report.
                            if (ParentViewModel.StartErsatzmeldung == false)
                            {
                                _strukEmpfaengerDetail.Uebermitteln = true;
                            }
                            else
                            {
                                _strukEmpfaengerDetail.Uebermitteln = false;
                            }
                            _strukEmpfaengerDetail.Versicherung = _sel;
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_AHV_ALV;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_ALV;
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel);

                            _strukEmpfaengerInstitution.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);

                        }
                        // Added even when no insurer was found, so the entry/exit group always
                        // comes first.
                        _listStrukEmpfaengerInstitution.Add(_strukEmpfaengerInstitution);
                    }
                    //Quellensteuerabrecheung
                    // Mandanteneinstellung Quellensteuer
                    if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv == true)
                    {
                        //Mandanteneinstellungen für Kantone QST                        
                        List<AMAMOLOMandantQST> _listAMAMOLOMandantQST = new List<AMAMOLOMandantQST>(AMADBLOMandantQST.SelectAll(pContextMandantLohn, pKalenderjahr));
                        // Stays null unless the canton settings are read; only settings with
                        // AMAMQStatusAktiv true are kept. The whole section runs only when the
                        // client's AMAMLQSTAktiv setting is true.
                        List<AMAMOLOMandantQST> _listAMAMOLOMandantQSTAktiv = null;
                        if (_listAMAMOLOMandantQST != null)
                        {
                            _listAMAMOLOMandantQSTAktiv = new List<AMAMOLOMandantQST>(_listAMAMOLOMandantQST.Where(w => w.AMAMQStatusAktiv == true));
                        }                        

                        if (_listAMAMOLOMandantQSTAktiv != null)
                        {
                            // The group is added whenever the section runs, even with no active
                            // canton.
                            AALStrukEmpfaengerInstitution _strukAMAMOQSTInstitution = new AALStrukEmpfaengerInstitution();
                            _strukAMAMOQSTInstitution.Bezeichnung = AOResource.TXT_Quellensteuerabrechnung;

                            foreach (AMAMOLOMandantQST _sel in _listAMAMOLOMandantQSTAktiv)
                            {
                                AALStrukEmpfaengerInstitutionDetail _strukAMAMOQSTDetail = new AALStrukEmpfaengerInstitutionDetail();
                                // Same default as the insurer rows: checked in normal mode,
                                // unchecked otherwise.
                                if (ParentViewModel.StartErsatzmeldung == false)
                                {
                                    _strukAMAMOQSTDetail.Uebermitteln = true;
                                }
                                else
                                {
                                    _strukAMAMOQSTDetail.Uebermitteln = false;
                                }
                                // Rows link the canton setting instead of an insurer, so
                                // Versicherung stays unset.
                                _strukAMAMOQSTDetail.MandantQST = _sel;                                
                                _strukAMAMOQSTDetail.VersicherungArtText = AOResource.TXT_QST;
                                _strukAMAMOQSTDetail.VersicherungArt = 9;
                                // Example: for canton code BE the row reads the canton text, a
                                // space and BE.
                                _strukAMAMOQSTDetail.Name = AOResource.TXT_Kanton + " " + _sel.AMAMQQSTKantonCD;
                                _strukAMAMOQSTInstitution.ListEmpfaengerDetail.Add(_strukAMAMOQSTDetail);
                            }
                            _listStrukEmpfaengerInstitution.Add(_strukAMAMOQSTInstitution);
                        }                
                    }

                    if (ListEmpfaenger != null)
                    {
                        // The old collection is emptied before it is replaced, as in the annual
                        // builder.
                        ListEmpfaenger.Clear();
                    }
                    ListEmpfaenger = new ObservableCollection<AALStrukEmpfaengerInstitution>(_listStrukEmpfaengerInstitution);

                    #region Grid Expanded Properties
                    // Example: with withholding tax off and no AHV/ALV insurer the list holds one
                    // empty group, the check below returns false and Next stays disabled.
                    ListExpandedItems = new ObservableCollection<AALStrukEmpfaengerInstitution>(ListEmpfaenger);
                    #endregion

                    // Reihenfolge beachten: Nach dem ListEmpfaenger! MinimumEinEmpfaengerAktiviert() greift auf ListEmpfaenger zu
                    ValidateUebermittlungMinEinEmpfangerAktiv = IsMinimumEinEmpfaengerAktiviert();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Monthly replacement report: rebuilds the entry/exit and withholding-tax groups from the
        /// job's stored institutions, with every row unchecked.
        /// </summary>
        private void GetEmpfaengerMMErsatzmeldung(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, AMAMOLOTransmitterJobKopf pTransmitterJobKopf)
        {
            List<AMAMOLOTransmitterJobInstitution> _listTransmitterJobInstitution = new List<AMAMOLOTransmitterJobInstitution>();
            try
            {
                // With a year of zero or less or without a job header nothing is built.
                if (pKalenderjahr > 0 && pTransmitterJobKopf != null)
                {
                    //TransmitterJobInstitution holen
                    _listTransmitterJobInstitution = new List<AMAMOLOTransmitterJobInstitution>(AMADBLOTransmitterJobInstitution.SelectAll(pContextMandantLohn, pTransmitterJobKopf));
                    if (_listTransmitterJobInstitution != null)
                    {
                        // Ordered by institution ID so rows follow the job's stored order.
                        _listTransmitterJobInstitution = new List<AMAMOLOTransmitterJobInstitution>(_listTransmitterJobInstitution.OrderBy(o => o.AMATIJobInstitutionID));
                    }

                    List<AALStrukEmpfaengerInstitution> _listStrukEmpfaengerInstitution = new List<AALStrukEmpfaengerInstitution>();
                    AALStrukEmpfaengerInstitution _strukEmpfaengerInstitutionVersicherungen = new AALStrukEmpfaengerInstitution();
                    _strukEmpfaengerInstitutionVersicherungen.Bezeichnung = AOResource.TXT_Eintritt_Austritt_Ausgleichkasse;
                    AALStrukEmpfaengerInstitution _strukEmpfaengerInstitutionQST = new AALStrukEmpfaengerInstitution();
                    _strukEmpfaengerInstitutionQST.Bezeichnung = AOResource.TXT_Quellensteuerabrechnung;

                    foreach (AMAMOLOTransmitterJobInstitution _sel in _listTransmitterJobInstitution)
                    {
                        AALStrukEmpfaengerInstitutionDetail _strukEmpfaengerDetail = new AALStrukEmpfaengerInstitutionDetail();
                        // Every row starts unchecked; only rows with stored processing status 10
                        // are enabled.
                        _strukEmpfaengerDetail.Uebermitteln = false;
                        if (_sel.AMATIGetResultVerarbeitungsStatus == 10)
                        {
                            _strukEmpfaengerDetail.IsEnabled = true;
                        }
                        else
                        {
                            _strukEmpfaengerDetail.IsEnabled = false;
                        }

                        // Only AHV_ALV and QST institutions produce rows; every other kind is
                        // dropped.
                        if (_sel.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_ALV)
                        {
                            _strukEmpfaengerDetail.Versicherung = _sel.Versicherung;
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_AHV_ALV;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV_ALV;
                            _strukEmpfaengerDetail.Name = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(_sel.Versicherung);
                            _strukEmpfaengerInstitutionVersicherungen.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);

                        }
                        //QST
                        else if (_sel.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QST)
                        {
                            _strukEmpfaengerDetail.Versicherung = _sel.Versicherung;
                            _strukEmpfaengerDetail.VersicherungArtText = AOResource.TXT_QST;
                            _strukEmpfaengerDetail.VersicherungArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QST;
                            // The canton name comes from the stored institution, not from the
                            // current client settings.
                            _strukEmpfaengerDetail.Name = AOResource.TXT_Kanton + " " + _sel.AMATIKanton;
                            _strukEmpfaengerInstitutionQST.ListEmpfaengerDetail.Add(_strukEmpfaengerDetail);

                        }
                    }
                    // Both groups are added even when empty.
                    _listStrukEmpfaengerInstitution.Add(_strukEmpfaengerInstitutionVersicherungen);
                    _listStrukEmpfaengerInstitution.Add(_strukEmpfaengerInstitutionQST);

                    // The previous collection is replaced without being cleared first.
                    ListEmpfaenger = new ObservableCollection<AALStrukEmpfaengerInstitution>(_listStrukEmpfaengerInstitution);

                    #region Grid Expanded Properties
                    // All rows are unchecked, so the check below returns false and Next stays
                    // disabled until the user checks an enabled row.
                    ListExpandedItems = new ObservableCollection<AALStrukEmpfaengerInstitution>(ListEmpfaenger);
                    #endregion

                    // Reihenfolge beachten: Nach dem ListEmpfaenger! MinimumEinEmpfaengerAktiviert() greift auf ListEmpfaenger zu
                    ValidateUebermittlungMinEinEmpfangerAktiv = IsMinimumEinEmpfaengerAktiviert();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Scans groups and their rows in order and stops at the first row whose Uebermitteln is
        /// true. Example: groups with rows (false, false) and (true) return true at the third row.
        /// A null or empty list gives false, and so does any exception, which is logged.
        /// </summary>
        private bool IsMinimumEinEmpfaengerAktiviert()
        {
            bool result = false;
            try
            {
                if (ListEmpfaenger != null)
                {
                    if (ListEmpfaenger.Count > 0)
                    {                        
                        foreach (AALStrukEmpfaengerInstitution _sel in ListEmpfaenger)
                        {
                            // Each group's detail list is expected to be non-null; the builders
                            // here always add rows to it without a null check.
                            foreach (AALStrukEmpfaengerInstitutionDetail _selDetail in _sel.ListEmpfaengerDetail)
                            {
                                if (_selDetail.Uebermitteln == true)
                                {
                                    result = true;
                                    return result;
                                }                                
                            }
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // Reached with false when no row was checked or the scan failed.
            return result;
        }
    }
}
