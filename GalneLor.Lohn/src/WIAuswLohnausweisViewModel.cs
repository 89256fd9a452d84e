/*
 * Collects the choices of the salary certificate dialog and validates them through IDataErrorInfo.
 * On OK it builds an evaluation request for the year and hands its serialized XML to the
 * certificate viewer. OnLoaded fills the employee and canton lists and then asks the view to focus
 * the OK button. OK is enabled only while every entry in ValidProperties is true, and the indexer
 * updates these entries each time a binding asks for an error. OK and Abbruch both close the
 * dialog by sending CloseWIAuswLohnausweisViewMessage, which the view handles.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V5_1;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// View model of the salary certificate dialog. The certificates of the year come from the
    /// salary declaration XML (evaluation run, as AOLOViewgen.Lohnausweise builds it) rendered by
    /// the viewer: for all employees with wage data, one chosen employee or those of one canton
    /// (CantonOnly), with the chosen address position. Called from the employee dialog, only
    /// StartMitarbeiter is printed.
    /// </summary>
    public class WIAuswLohnausweisViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Keys shared by ValidProperties, ValidationDetail and the change notifications raised for
        /// revalidation.
        /// </summary>
        public const string MitarbeiterIDPropertyName = "MitarbeiterID";
        public const string KantonCDPropertyName = "KantonCD";

        /// <summary>
        /// Holds validity per property name. Both keys start false, so OK stays disabled until the
        /// indexer has been read for each of them.
        /// </summary>
        private readonly Dictionary<string, bool> ValidProperties = new();

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand OKCommand { get; private set; }

        public WIAuswLohnausweisViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // Closing is never cancelled.
            CloseCommand = new RelayCommand<CancelEventArgs>(e => e.Cancel = false);
            OKCommand = new RelayCommand(OKExecute, OKCanExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            ValidProperties.Add(MitarbeiterIDPropertyName, false);
            ValidProperties.Add(KantonCDPropertyName, false);
        }

        #region Properties

        private Window _startOwnerWindow;
        public Window StartOwnerWindow { get => _startOwnerWindow; set => SetProperty(ref _startOwnerWindow, value); }

        private int _startKalenderjahr;
        public int StartKalenderjahr { get => _startKalenderjahr; set => SetProperty(ref _startKalenderjahr, value); }

        private AALEnumLohnausweisAufrufart _startAufrufart;
        public AALEnumLohnausweisAufrufart StartAufrufart { get => _startAufrufart; set => SetProperty(ref _startAufrufart, value); }

        private AMAMOLOMitarbeiter _startMitarbeiter;
        public AMAMOLOMitarbeiter StartMitarbeiter { get => _startMitarbeiter; set => SetProperty(ref _startMitarbeiter, value); }

        private bool _dialogResult;
        public bool DialogResult { get => _dialogResult; set => SetProperty(ref _dialogResult, value); }

        private string _titel;
        public string Titel { get => _titel; set => SetProperty(ref _titel, value); }

        private string _text;
        public string Text { get => _text; set => SetProperty(ref _text, value); }

        private string _fontFamily;
        public string FontFamily { get => _fontFamily; set => SetProperty(ref _fontFamily, value); }

        private double _zoomValue;
        public double ZoomValue { get => _zoomValue; set => SetProperty(ref _zoomValue, value); }

        private double _opacity = 1;
        public double Opacity { get => _opacity; set => SetProperty(ref _opacity, value); }

        private bool _enterKeyTraversal;
        public bool EnterKeyTraversal { get => _enterKeyTraversal; set => SetProperty(ref _enterKeyTraversal, value); }

        private bool _allPropertiesValid;
        public bool AllPropertiesValid { get => _allPropertiesValid; set => SetProperty(ref _allPropertiesValid, value); }

        /// <summary>0 all employees, 1 one employee, 2 the employees of one canton.</summary>
        private int _selectedIndexMitarbeiterselektion;
        public int SelectedIndexMitarbeiterselektion
        {
            get => _selectedIndexMitarbeiterselektion;
            set
            {
                // Only a real change updates the visibilities and re-raises both validated names,
                // so bindings ask the indexer again. For example, switching from 1 to 0 clears a
                // missing-employee error.
                if (SetProperty(ref _selectedIndexMitarbeiterselektion, value))
                {
                    VisibilityMitarbeiter = value == 1 ? Visibility.Visible : Visibility.Collapsed;
                    VisibilityKanton = value == 2 ? Visibility.Visible : Visibility.Collapsed;
                    OnPropertyChanged(MitarbeiterIDPropertyName);
                    OnPropertyChanged(KantonCDPropertyName);
                }
            }
        }

        private ObservableCollection<AMAMOLOMitarbeiter> _listMitarbeiter;
        public ObservableCollection<AMAMOLOMitarbeiter> ListMitarbeiter { get => _listMitarbeiter; set => SetProperty(ref _listMitarbeiter, value); }

        private int _mitarbeiterID;
        public int MitarbeiterID { get => _mitarbeiterID; set => SetProperty(ref _mitarbeiterID, value); }

        private ObservableCollection<ASYMOKantone> _listKantone;
        public ObservableCollection<ASYMOKantone> ListKantone { get => _listKantone; set => SetProperty(ref _listKantone, value); }

        private string _kantonCD;
        public string KantonCD { get => _kantonCD; set => SetProperty(ref _kantonCD, value); }

        /// <summary>Address position on the certificate, as index of Brirelio's Alignment (left, right, new address frame).</summary>
        private int _selectedIndexDruckpositionAdresse = (int)Brirelio.Elm.Viewgen.Shared.Alignment.Right;
        /// <summary>
        /// OKExecute casts this index straight to Alignment, so it must hold a value that exists in
        /// that enum.
        /// </summary>
        public int SelectedIndexDruckpositionAdresse { get => _selectedIndexDruckpositionAdresse; set => SetProperty(ref _selectedIndexDruckpositionAdresse, value); }

        private Visibility _visibilitySelektion = Visibility.Visible;
        public Visibility VisibilitySelektion { get => _visibilitySelektion; set => SetProperty(ref _visibilitySelektion, value); }

        private Visibility _visibilityMitarbeiter = Visibility.Collapsed;
        public Visibility VisibilityMitarbeiter { get => _visibilityMitarbeiter; set => SetProperty(ref _visibilityMitarbeiter, value); }

        private Visibility _visibilityKanton = Visibility.Collapsed;
        public Visibility VisibilityKanton { get => _visibilityKanton; set => SetProperty(ref _visibilityKanton, value); }

        #endregion Properties

        #region Commands

        private void OnLoaded()
        {
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // InitData reads StartKalenderjahr and StartAufrufart, so both must be set before the
            // view loads.
            InitData();
            Titel = StartAufrufart == AALEnumLohnausweisAufrufart.LohnausweisWIMitarbeiter ? AOResource.TXT_Lohnausweis_Mitarbeiter_einzeln : AOResource.TXT_Lohnausweise_Jahr_drucken;
            Text = AOUTools.SetKalenderjahrText().KalenderjahrText;
            AALGlobal.SetMouseCursorToNull();
            // The view registered on WeakReferenceMessenger.Default and resolves "buttonOK" with
            // FindName.
            WeakReferenceMessenger.Default.Send(new SetFocusEelementWIAuswLohnausweisViewMessage("buttonOK"));
        }

        /// <summary>
        /// The employees whose certificates are printed: the called employee, the chosen one, or
        /// all with wage data in the year (a canton is filtered by the viewer).
        /// </summary>
        public List<AMAMOLOMitarbeiter> GetSelektierteMitarbeiter()
        {
            if (StartAufrufart == AALEnumLohnausweisAufrufart.LohnausweisWIMitarbeiter)
            {
                return new List<AMAMOLOMitarbeiter> { StartMitarbeiter };
            }

            // Index 1 keeps the employee whose ID equals MitarbeiterID. With MitarbeiterID 0 the
            // list is empty, but validation keeps OK disabled in that case.
            if (SelectedIndexMitarbeiterselektion == 1)
            {
                return ListMitarbeiter.Where(w => w.AMAMIMitarbeiterID == MitarbeiterID).ToList();
            }

            // Index 0 and index 2 both return every loaded employee; for 2 the canton filter is
            // applied later through CantonOnly. The result is null when ListMitarbeiter was never
            // loaded.
            return ListMitarbeiter?.ToList();
        }

        private void OKExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                List<AMAMOLOMitarbeiter> lListMitarbeiter = GetSelektierteMitarbeiter();
                // The canton is passed only for index 2 outside the employee-dialog call;
                // otherwise an empty string goes to CantonOnly.
                string lKanton = SelectedIndexMitarbeiterselektion == 2 && StartAufrufart != AALEnumLohnausweisAufrufart.LohnausweisWIMitarbeiter ? KantonCD : string.Empty;

                // The employee list and the canton were read above, before this message closes the
                // dialog.
                Messenger.Send(new CloseWIAuswLohnausweisViewMessage(MessageEnumCloseAction.CloseAndOpenNextWI));

                // Evaluation run of the year, nothing is transmitted.
                AALStrukCreateBrirelioXML lParameter = new AALStrukCreateBrirelioXML()
                {
                    MeldungsArt = AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                    Kalenderjahr = StartKalenderjahr,
                    PeriodeID = null,
                    MandantID = AALGlobal.GLAktuelleMandantenID,
                    MonitoringID = null,
                    UebertragungsDatum = DateTime.Now,
                    TestMeldung = false,
                    ErsatzMeldung = false,
                    ErsatzUrsprungDeclareID = string.Empty,
                    EndbenutzerBenachrichtigung = null,
                    ListInstitution = null,
                    ListELMAHV = null,
                    ListELMQST = null,
                    ViewgenAuswertungen = { Lohnausweis = true },
                    ListMitarbeiter = lListMitarbeiter
                };

                AALTestGetSalaryDeclarationRequest lResponse = AOLOViewgen.CreateXML_Version_5(lParameter);
                // The request is used only when processing was not aborted and a request object
                // came back. Otherwise nothing is shown and no message is raised here.
                if (lResponse.Verarbeitung.Abbruch == false && lResponse.SalaryDeclarationRequest != null)
                {
                    // The viewer receives the request as serialized XML, with the address position
                    // cast from the selected index and CantonOnly never null.
                    AOLOViewgen.LohnausweiseMitSignatur(new AALStrukAufrufViewgenLohnausweis()
                    {
                        XML = lResponse.SalaryDeclarationRequest.Serialize(),
                        ParameterViewgenLohnausweis = { AlignmentOfAddress = (Brirelio.Elm.Viewgen.Shared.Alignment)SelectedIndexDruckpositionAdresse, CantonOnly = lKanton ?? string.Empty }
                    });
                }
            }
            catch (Exception ex)
            {
                // Any failure, in building the request or in the viewer, is logged with its
                // innermost exception. If it happens after the close message, the dialog is
                // already gone.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // The wait cursor is reset on both paths.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Reads the flag kept by the indexer, which also calls NotifyCanExecuteChanged so the
        /// bound button refreshes.
        /// </summary>
        public bool OKCanExecute()
        {
            return AllPropertiesValid;
        }

        /// <summary>
        /// Cancels by sending the same close message as OK, without building anything.
        /// </summary>
        private void AbbruchExecute()
        {
            Messenger.Send(new CloseWIAuswLohnausweisViewMessage(MessageEnumCloseAction.CloseAndOpenNextWI));
        }

        #endregion Commands

        #region Methods

        /// <summary>
        /// Resets the selection to all employees and hides the selection for a call from the
        /// employee dialog. It then loads the employees with wage data in StartKalenderjahr and the
        /// cantons in the user's language.
        /// </summary>
        private void InitData()
        {
            try
            {
                DialogResult = false;
                MitarbeiterID = 0;
                KantonCD = null;
                // Setting 0 raises no change when the index is already 0, so the initial Collapsed
                // visibilities stay as they are.
                SelectedIndexMitarbeiterselektion = 0;
                VisibilitySelektion = StartAufrufart == AALEnumLohnausweisAufrufart.LohnausweisWIMitarbeiter ? Visibility.Collapsed : Visibility.Visible;

                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    // A null result becomes an empty collection, so ListMitarbeiter is non-null
                    // after a successful load.
                    ListMitarbeiter = new ObservableCollection<AMAMOLOMitarbeiter>(GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten(lContext, StartKalenderjahr) ?? new List<AMAMOLOMitarbeiter>());
                }

                using (AOSystemContextCore lContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                {
                    ListKantone = ASYDBKantone.SelectAllFromListOrDB(lContextSystem, AALGlobal.GLBenutzerKonfigurationen.Sprache, false);
                }
            }
            catch (Exception ex)
            {
                // A load failure is logged, and the lists keep whatever was set before the
                // failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Returns the error text for one property name, or null when it is valid.
        /// </summary>
        public string ValidationDetail(string name)
        {
            // A call from the employee dialog has no selection to validate.
            if (StartAufrufart == AALEnumLohnausweisAufrufart.LohnausweisWIMitarbeiter)
            {
                return null;
            }

            // The employee is required only for index 1 and the canton only for index 2. For
            // example, index 2 with KantonCD null or empty returns VAL_Kanton_Muss.
            if (name == MitarbeiterIDPropertyName && SelectedIndexMitarbeiterselektion == 1 && MitarbeiterID == 0)
            {
                return AOResource.VAL_Mitarbeiter_Muss;
            }

            if (name == KantonCDPropertyName && SelectedIndexMitarbeiterselektion == 2 && string.IsNullOrEmpty(KantonCD))
            {
                return AOResource.VAL_Kanton_Muss;
            }

            return null;
        }

        /// <summary>
        /// There is no object-level error; only the per-property indexer reports errors.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Each read validates one name and stores the outcome in ValidProperties, adding the name
        /// if it was not there. It then recomputes AllPropertiesValid over all entries and
        /// refreshes OKCommand.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string result = ValidationDetail(name);
                ValidProperties[name] = string.IsNullOrEmpty(result);
                AllPropertiesValid = ValidProperties.Values.All(a => a);
                OKCommand.NotifyCanExecuteChanged();
                return result;
            }
        }

        /// <summary>
        /// Removes every registration this view model holds on Messenger, then deactivates the
        /// recipient.
        /// </summary>
        public void AOCleanup()
        {
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        #endregion Methods
    }
}
