/*
 * A wizard page view model that validates employee report entries for a monthly report and blocks
 * the next step when errors are found. The execute command needs the parent view model and its
 * transmission-type page before it calls EMAGruendeValidieren. That method uses the parent's state
 * to decide whether a monthly report applies and, if so, passes the parent's QST list to
 * AOLOValidierungMitarbeiterELM. The result replaces ListValidierungEMAGruende, whose setter
 * raises change notification and sets CanNext from CheckValidierungsEMAGruendeMeldungenFehler.
 * ParentViewModel must be set before loading or validating; without it the header falls back to
 * the plain validation text and validation does nothing.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn;

public class UCELMValidierungEMAGruendeViewModel : WizardSeiteBase1
{
    #region Properties mit RaisePropertyChanged

    /// <summary>
    /// Names passed to OnPropertyChanged; each must match its property's name so bindings refresh.
    /// </summary>
    public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
    public const string ListValidierungEMAGruendePropertyName = "ListValidierungEMAGruende";
    public const string SelectedEMAGruendeValidierungPropertyName = "SelectedEMAGruendeValidierung";

    private AOLOMitarbeiterMeldung _selectedEMAGruendeValidierung;
    /// <summary>
    /// Starts from the global user configuration value when the instance is created; later changes
    /// go through EnterKeyTraversal.
    /// </summary>
    private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
    /// <summary>
    /// Starts as an empty collection so the error check and the Clear call have a collection before
    /// the first validation.
    /// </summary>
    private ObservableCollection<AOLOMitarbeiterMeldung> _listValidierungEMAGruende = new();
    #endregion Properties mit RaisePropertyChanged

    #region public RelayCommand

    /// <summary>
    /// Initializes a new instance of the UCELMValidierungEMAGruendeViewModel class.
    /// </summary>
    public UCELMValidierungEMAGruendeViewModel()
    {
            // LoadedCommand builds the header; the validation command can always execute because
            // its CanExecute returns true.
            LoadedCommand = new RelayCommand(OnLoaded);
            MitarbeiterEMAGruendeValidierungCommand = new RelayCommand(MitarbeiterEMAGruendeValidierungExecute, MitarbeiterEMAGruendeValidierungCanExecute);
        }

    public WIElektronischeMeldungErstellenViewModel ParentViewModel { get; set; }

    public override string Description => string.Empty;

    public RelayCommand LoadedCommand { get; private set; }

    public RelayCommand MitarbeiterEMAGruendeValidierungCommand { get; private set; }


        #endregion public RelayCommand

        #region Methodum_Init

        /// <summary>
        /// Builds the header when the page loads; failures are logged and swallowed so loading goes
        /// on.
        /// </summary>
        private void OnLoaded()
        {
            try {
                Header = SetHeader();
            }
            catch (System.Exception ex) {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }


        #endregion Methodum_Init

        #region Method_CanExecute

        private bool MitarbeiterEMAGruendeValidierungCanExecute()
        {
            return true;
        }

        #endregion Method_CanExecute

        #region Method_Execute

        private void MitarbeiterEMAGruendeValidierungExecute()
        {
            try {
                // Validation needs the parent and its transmission-type page; without them the
                // command does nothing, and the cursor is still reset in finally.
                if (ParentViewModel != null && ParentViewModel.MELMUebermittlungsArtViewModel != null) {
                    AALGlobal.SetMouseCursorToWait();

                    EMAGruendeValidieren();
                }
            }
            catch (System.Exception ex) {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            } finally {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        #endregion Method_Execute

        #region Properties

        /// <summary>
        /// Gets/sets the property value which indicates, if the enterKeysTraversal should be used.
        /// </summary>
        public bool EnterKeyTraversal
        {
            get { return _enterKeyTraversal; }
            set {
                if (_enterKeyTraversal == value)
                {
                    return;
                }

                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }

        /// <summary>
        /// Gets/sets the property value which represents the value of the _listValidierungEMAGruende.
        /// </summary>
        public ObservableCollection<AOLOMitarbeiterMeldung> ListValidierungEMAGruende
        {
            get { return _listValidierungEMAGruende; }
            set
            {
                // Assigning the same instance is ignored, so CanNext is recomputed only when a new
                // collection is assigned, as EMAGruendeValidieren does.
                if (_listValidierungEMAGruende == value) {
                    return;
                }

                _listValidierungEMAGruende = value;
                OnPropertyChanged(ListValidierungEMAGruendePropertyName);

                // Any entry with an error level type of 3 or 4 blocks the next wizard step; for
                // example entries of types 1 and 3 give CanNext false, while an empty list gives
                // CanNext true.
                if (CheckValidierungsEMAGruendeMeldungenFehler())
                {
                    CanNext = false;
                    return;
                }
                CanNext = true;
            }
        }


        /// <summary>
        /// Gets/sets the property value which represents the value of the _selectedEMAGruendeValidierung.
        /// </summary>
        public AOLOMitarbeiterMeldung SelectedEMAGruendeValidierung
        {
            get { return _selectedEMAGruendeValidierung; }
            set {
                if (_selectedEMAGruendeValidierung == value) {
                    return;
                }

                _selectedEMAGruendeValidierung = value;
                OnPropertyChanged(SelectedEMAGruendeValidierungPropertyName);
            }
        }

        #endregion Properties

        #region Method

        /// <summary>
        /// Called when the wizard moves on; exceptions are logged with their base exception instead
        /// of propagating.
        /// </summary>
        public void Weiter()
        {
            try {
                InitValidierungEMAGruende();
            }
            catch (Exception ex) {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }


        public void InitValidierungEMAGruende()
        {
        }



        public void EMAGruendeValidieren()
        {
            AALGlobal.SetMouseCursorToWait();
            // Set when the run is a monthly report, which is the only case that calls the
            // validation service.
            var bDial = false;

            try {
                if (ParentViewModel != null && ParentViewModel.MELMMeldungsArtViewModel != null && ParentViewModel.MELMAuswahlEmpfaengerViewModel != null) {

                    List<AOLOMitarbeiterMeldung> myValidierungEMAGrund = new();
                    // Empties the currently bound collection first, so an exception before
                    // reassignment leaves the page with no entries instead of stale ones.
                    ListValidierungEMAGruende.Clear();

                    // For a new report the monthly-report check box decides; for a replacement
                    // report the process type of the start transmitter job head decides.
                    if (!ParentViewModel.StartErsatzmeldung) {
                        if (ParentViewModel.MELMMeldungsArtViewModel != null && ParentViewModel.MELMMeldungsArtViewModel.IsCheckedMonatsmeldung) {
                            bDial = true;
                        }
                    }
                    else {
                        if (ParentViewModel.StartTransmitterJobKopf != null && ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung) {
                            bDial = true;
                        }
                        else if (ParentViewModel.StartTransmitterJobKopf != null && ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung) {
                            bDial = true;
                        }
                    }


                    if (bDial) {
                        // Validation runs only with a non-empty QST list; the list is copied into
                        // a new List so the service works on its own copy, and MeldungsArt 200
                        // plus the replacement flag go along with it.
                        if (ParentViewModel.MELMMonatsmeldungEMAQSTViewModel != null && ParentViewModel.MELMMonatsmeldungEMAQSTViewModel.ListELMQST != null && ParentViewModel.MELMMonatsmeldungEMAQSTViewModel.ListELMQST.Count > 0) {
                            myValidierungEMAGrund = AOLOValidierungMitarbeiterELM.LohnMeldungMitarbeiterValidierungEMAGrundList(new AALTransStrukValidierungEMAGrund { MeldungsArt = 200, ErsatzMeldung = ParentViewModel.StartErsatzmeldung, ListELMQST = new List<AALStrukTransELMQST>(ParentViewModel.MELMMonatsmeldungEMAQSTViewModel.ListELMQST) });
                        }
                    }
                    // Assigned through the property so the setter notifies and recomputes CanNext;
                    // when no validation ran this is an empty list and CanNext becomes true.
                    ListValidierungEMAGruende = new ObservableCollection<AOLOMitarbeiterMeldung>(myValidierungEMAGrund);


                }
            }
            catch (System.Exception ex) {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            } finally {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public string SetHeader()
        {
            string header = string.Empty;

            if (ParentViewModel != null) {
                header = ParentViewModel.SetHeaderAllgemein();
            }

            // For example a parent header "A" gives "A - " followed by the validation error text;
            // an empty or missing header gives just that text.
            return string.IsNullOrEmpty(header) ? AOResource.TXT_Validierungsfehler : header + " - " + AOResource.TXT_Validierungsfehler;
        }


        public bool CheckValidierungsEMAGruendeMeldungenFehler()
        {
            var myMitarbeiterValidierungMeldungFehler = true;

            // Copies the list, then filters entries whose error type is 3 or 4; the result is true
            // when at least one matches and false for an empty list.
            var listEmaMeldungWarnungFehler = new List<AOLOMitarbeiterMeldung>(ListValidierungEMAGruende);
            var meldungFehler = listEmaMeldungWarnungFehler.Where(bi => bi.Meldung.FehlerLevel.FehlerTyp == 3 || bi.Meldung.FehlerLevel.FehlerTyp == 4);

            if (meldungFehler is null || meldungFehler.Count() == 0)
            {
                myMitarbeiterValidierungMeldungFehler = false;
            }



            return myMitarbeiterValidierungMeldungFehler;
        }

        #endregion Method
    }
