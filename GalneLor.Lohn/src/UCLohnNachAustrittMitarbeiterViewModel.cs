/*
 * Lets the user step through a set of employees one at a time and view each one's list of base
 * detail rows, with the entry date clipped to the relevant calendar year. The caller fills the
 * Start properties (owner window, the list of employee bases, the employee DataTable and the
 * starting ID) before LoadedCommand runs. OnLoaded builds an ascending ID list from the table and
 * sets AktuelleMitarbeiterID, whose setter loads that employee's data, dates, title and
 * previous-year column flag. The next and back commands move through the sorted ID list and
 * broadcast the new index so a list view can focus that row. Changing a detail row opens a modal
 * detail window, and AOCleanup resets the state and drops message registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public class UCLohnNachAustrittMitarbeiterViewModel: ObservableRecipient, IAOCleanup
    {
        //**********************************************
        #region Start-Variable und Properties
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Set as Owner of the detail dialog so that it opens centred over this window.
        /// </summary>
        private Window _startOwnerWindow = new Window();

        public const string StartMitarbeiterLABasenPropertyName = "StartListStartMitarbeiterBasen";
        /// <summary>
        /// Each entry pairs one employee with its detail rows; GetMitarbeiter finds the entry for
        /// the current ID by matching Mitarbeiter.AMAMIMitarbeiterID.
        /// </summary>
        private List<AALStrukMitarbeiterLABasen> _startListStartMitarbeiterBasen = new List<AALStrukMitarbeiterLABasen>();

        public const string StartAbrechnungsPeriodePropertyName = "StartAbrechnungsPeriode";
        private AMAMOLOAbrechnungsPeriode _startAbrechnungsPeriode;

        public const string StartMitarbeiterIDPropertyName = "StartMitarbeiterID";
        /// <summary>
        /// OnLoaded passes this to GetStartParameter, which builds the ID list around it and makes
        /// it the current employee.
        /// </summary>
        private int _startMitarbeiterID;

        public const string StartListMitarbeiterPropertyName = "StartListMitarbeiter";
        /// <summary>
        /// GetStartParameter filters this table on a column named MitarbeiterID and reads the ID of
        /// each row from column index 1.
        /// </summary>
        private DataTable _startListMitarbeiter = new DataTable();
        #endregion
        #region Aktuell-Variable und Properties
        public const string AktuelleMitarbeiterIDPropertyName = "AktuelleMitarbeiterID";
        /// <summary>
        /// Positive values cause the property setter to load the matching employee; 0 clears the
        /// selection without loading anything.
        /// </summary>
        private int _aktuelleMitarbeiterID;

        public const string AktuellerMitarbeiterPropertyName = "AktuellerMitarbeiter";
        private AMAMOLOMitarbeiter _aktuellerMitarbeiter = new AMAMOLOMitarbeiter();

        public const string SelectedMitarbeiterDataRowPropertyName = "SelectedMitarbeiterDataRow";
        private DataRow[] _selectedMitarbeiterDataRow;

        public const string MitarbeiterTextPropertyName = "MitarbeiterText";
        private string _mitarbeiterText = String.Empty;

        public const string ListMitarbeiterIDPropertyName = "ListMitarbeiterID";
        /// <summary>
        /// IDs in ascending order; the next and back commands walk this list, so its order sets the
        /// browsing order.
        /// </summary>
        private List<int> _listMitarbeiterID = new List<int>();

        public const string EintrittsDatumPropertyName = "EintrittsDatum";
        /// <summary>
        /// Holds the employee's entry date, moved forward to January 1 of a later year when the
        /// employment started before it (see GetMitarbeiter).
        /// </summary>
        private DateTime? _eintrittsDatum = null;

        public const string AustrittsDatumPropertyName = "AustrittsDatum";
        private DateTime? _austrittsDatum = null;

        public const string ListMitarbeiterLABasenDetailPropertyName = "ListMitarbeiterLABasenDetail";
        private List<AALStrukMitarbeiterLABasenDetail> _listMitarbeiterLABasenDetail;

        public const string SelectedMitarbeiterLABasenDetailPropertyName = "SelectedMitarbeiterLABasenDetail";
        private AALStrukMitarbeiterLABasenDetail _selectedMitarbeiterLABasenDetail;

        public const string VisibilityColumnVorjahrPropertyName = "VisibilityColumnVorjahr";
        /// <summary>
        /// True when the exit year differs from the global calendar year (see
        /// SetVisibilityVorjahr).
        /// </summary>
        private bool _visibilityColumnVorjahr = false;

        public const string HelpContentPropertyName = "HelpContent";
        private UserControl _helpContent;

        public const string HelpTextPropertyName = "HelpText";
        private string _helpText = String.Empty;

        public const string HelpContentIsVisiblePropertyName = "HelpContentIsVisible";
        private bool _helpContentIsVisible = false;

        public const string HelpTextWrappingPropertyName = "HelpTextWrapping";
        private TextWrapping _helpTextWrappping = TextWrapping.Wrap;

        public const string TitelPropertyName = "Titel";
        private string _titel = String.Empty;

        public const string TextPropertyName = "Text";
        private string _text = String.Empty;

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen = false;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers = false;

        public const string NeuModusPropertyName = "NeuModus";
        private bool _neuModus = false;

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        private string _ButtonTextAendernAnzeigen = String.Empty;
        #endregion
        #region TastaturSteuerung Variable und Properties
        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Starts from the global keyboard setting; OnLoaded reads the setting again in case it
        /// changed after construction.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
        #endregion
        //**********************************************

        public UCLohnNachAustrittMitarbeiterViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            // CanExecute results are cached by the UI and re-queried only when the setters below
            // call NotifyCanExecuteChanged.
            MitarbeiterBasenAendernCommand = new RelayCommand(MitarbeiterBasenAendernExecute, MitarbeiterBasenAendernCanExecute);
            MitarbeiterWeiterCommand = new RelayCommand(MitarbeiterWeiterExecute, MitarbeiterWeiterCanExecute);
            MitarbeiterZurueckCommand = new RelayCommand(MitarbeiterZurueckExecute, MitarbeiterZurueckCanExecute);
        }

        #region Commands
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand MitarbeiterBasenAendernCommand { get; private set; }
        public RelayCommand MitarbeiterWeiterCommand { get; private set; }
        public RelayCommand MitarbeiterZurueckCommand { get; private set; }
        public RelayCommand ButtonCloseHelpCommand { get; private set; }
        public RelayCommand HelpMitgliederNrCommand { get; private set; }
        public RelayCommand HelpSubNrCommand { get; private set; }
        #endregion

        #region Start-Variable und Properties
        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;
            set
            {
                // The equality check skips notification when the same value or instance is
                // assigned again; this pattern repeats in every setter below.
                if (_startOwnerWindow == value) return;
                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        public List<AALStrukMitarbeiterLABasen> StartListStartMitarbeiterBasen
        {
            get => _startListStartMitarbeiterBasen;
            set
            {
                // Lists and tables compare by reference, so assigning the same instance after
                // changing its contents raises no change notification.
                if (_startListStartMitarbeiterBasen == value) return;
                _startListStartMitarbeiterBasen = value;
                OnPropertyChanged(StartMitarbeiterLABasenPropertyName);
            }
        }

        public AMAMOLOAbrechnungsPeriode StartAbrechnungsPeriode
        {
            get => _startAbrechnungsPeriode;
            set
            {
                if (_startAbrechnungsPeriode == value) return;
                _startAbrechnungsPeriode = value;
                OnPropertyChanged(StartAbrechnungsPeriodePropertyName);
            }
        }

        public int StartMitarbeiterID
        {
            get => _startMitarbeiterID;
            set
            {
                if (_startMitarbeiterID == value) return;
                _startMitarbeiterID = value;
                OnPropertyChanged(StartMitarbeiterIDPropertyName);
            }
        }

        public DataTable StartListMitarbeiter
        {
            get => _startListMitarbeiter;
            set
            {
                if (_startListMitarbeiter == value) return;
                _startListMitarbeiter = value;
                OnPropertyChanged(StartListMitarbeiterPropertyName);
            }
        }
        #endregion
        #region Aktuell-Variable und Properties
        public int AktuelleMitarbeiterID
        {
            get => _aktuelleMitarbeiterID;
            set
            {
                if (_aktuelleMitarbeiterID == value) return;
                _aktuelleMitarbeiterID = value;
                OnPropertyChanged(AktuelleMitarbeiterIDPropertyName);

                // Only positive IDs load data. 0 (set by InitData) and negative IDs just refresh
                // the buttons, and the previous employee's fields stay in place.
                if (AktuelleMitarbeiterID > 0)
                {
                    // Must run before the next two calls: it sets AustrittsDatum, which
                    // SetVisibilityVorjahr reads, and MitarbeiterText, which SetTitel copies. If
                    // the ID is absent from the start list, nothing is changed.
                    GetMitarbeiter(AktuelleMitarbeiterID, AALGlobal.GLLOKalenderJahr);

                    // A missing exit date gives year 1 through GetValueOrDefault, which never
                    // equals the calendar year, so the previous-year column is shown.
                    SetVisibilityVorjahr(AALGlobal.GLLOKalenderJahr, AustrittsDatum.GetValueOrDefault().Year);

                    SetTitel();
                }
                // Both navigation buttons depend on the current ID's position in the list, so they
                // are re-evaluated after every change.
                MitarbeiterZurueckCommand.NotifyCanExecuteChanged();
                MitarbeiterWeiterCommand.NotifyCanExecuteChanged();
            }
        }

        public AMAMOLOMitarbeiter AktuellerMitarbeiter
        {
            get => _aktuellerMitarbeiter;
            set
            {
                if (_aktuellerMitarbeiter == value) return;
                _aktuellerMitarbeiter = value;
                OnPropertyChanged(AktuellerMitarbeiterPropertyName);
            }
        }

        public DataRow[] SelectedMitarbeiterDataRow
        {
            get => _selectedMitarbeiterDataRow;
            set
            {
                if (_selectedMitarbeiterDataRow == value) return;
                _selectedMitarbeiterDataRow = value;
                OnPropertyChanged(SelectedMitarbeiterDataRowPropertyName);
            }
        }

        public string MitarbeiterText
        {
            get => _mitarbeiterText;
            set
            {
                if (_mitarbeiterText == value) return;
                _mitarbeiterText = value;
                OnPropertyChanged(MitarbeiterTextPropertyName);
            }
        }

        public List<int> ListMitarbeiterID
        {
            get => _listMitarbeiterID;
            set
            {
                if (_listMitarbeiterID == value) return;
                _listMitarbeiterID = value;
                OnPropertyChanged(ListMitarbeiterIDPropertyName);
            }
        }

        public DateTime? EintrittsDatum
        {
            get => _eintrittsDatum;
            set
            {
                if (_eintrittsDatum == value) return;
                _eintrittsDatum = value;
                OnPropertyChanged(EintrittsDatumPropertyName);
            }
        }

        public DateTime? AustrittsDatum
        {
            get => _austrittsDatum;
            set
            {
                if (_austrittsDatum == value) return;
                _austrittsDatum = value;
                OnPropertyChanged(AustrittsDatumPropertyName);
            }
        }

        public List<AALStrukMitarbeiterLABasenDetail> ListMitarbeiterLABasenDetail
        {
            get => _listMitarbeiterLABasenDetail;
            set
            {
                if (_listMitarbeiterLABasenDetail == value) return;
                _listMitarbeiterLABasenDetail = value;
                OnPropertyChanged(ListMitarbeiterLABasenDetailPropertyName);
            }
        }

        public AALStrukMitarbeiterLABasenDetail SelectedMitarbeiterLABasenDetail
        {
            get => _selectedMitarbeiterLABasenDetail;
            set
            {
                if (_selectedMitarbeiterLABasenDetail == value) return;
                _selectedMitarbeiterLABasenDetail = value;
                OnPropertyChanged(SelectedMitarbeiterLABasenDetailPropertyName);

                // The change command is enabled only while a detail row is selected.
                MitarbeiterBasenAendernCommand.NotifyCanExecuteChanged();
            }
        }

        public bool VisibilityColumnVorjahr
        {
            get => _visibilityColumnVorjahr;
            set
            {
                if (_visibilityColumnVorjahr == value) return;
                _visibilityColumnVorjahr = value;
                OnPropertyChanged(VisibilityColumnVorjahrPropertyName);
            }
        }

        public UserControl HelpContent
        {
            get => _helpContent;
            set
            {
                if (_helpContent == value) return;
                _helpContent = value;
                OnPropertyChanged(HelpContentPropertyName);
            }
        }

        public string HelpText
        {
            get => _helpText;
            set
            {
                if (_helpText == value) return;
                _helpText = value;
                OnPropertyChanged(HelpTextPropertyName);
            }
        }

        public Boolean HelpContentIsVisible
        {
            get => _helpContentIsVisible;
            set
            {
                if (_helpContentIsVisible == value) return;
                _helpContentIsVisible = value;
                OnPropertyChanged(HelpContentIsVisiblePropertyName);
            }
        }

        public TextWrapping HelpTextWrapping
        {
            get => _helpTextWrappping;
            set
            {
                if (_helpTextWrappping == value) return;
                _helpTextWrappping = value;
                OnPropertyChanged(HelpTextWrappingPropertyName);
            }
        }

        public string Titel
        {
            get => _titel;
            set
            {
                if (_titel == value) return;
                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                if (_text == value) return;
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        public bool NurAnzeigen
        {
            get => _nurAnzeigen;
            set
            {
                if (_nurAnzeigen == value) return;
                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        public bool NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;
            set
            {
                if (_nurAnzeigenInvers == value) return;
                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }

        public bool NeuModus
        {
            get => _neuModus;
            set
            {
                if (_neuModus == value) return;
                _neuModus = value;
                OnPropertyChanged(NeuModusPropertyName);
            }
        }

        public string ButtonTextAendernAnzeigen
        {
            get => _ButtonTextAendernAnzeigen;
            set
            {
                if (_ButtonTextAendernAnzeigen == value) return;
                _ButtonTextAendernAnzeigen = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
            }
        }
        #endregion

        #region TastaturSteuerung Variable und Properties
        public bool EnterKeyTraversal
        {
            get => _enterKeyTraversal;

            set
            {
                if (_enterKeyTraversal == value)
                    return;

                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }
        #endregion

        //************************
        #region Actions
        //------------------------
        private void OnLoaded()
        {
            try
            {
                EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

                // Builds the ID list and sets the current employee. If StartMitarbeiterID is 0,
                // the setter returns early and nothing is loaded.
                GetStartParameter(StartMitarbeiterID);

                // Runs again after the setter has already done so, which also covers the case
                // where the setter returned early because the ID had not changed.
                SetTitel();

            }
            catch (Exception err)
            {
                // Errors are logged as the innermost exception and not rethrown, so a failed load
                // leaves the view partly filled.
                AALGlobalLog.Write(TraceLevel.Error, err.GetBaseException().ToString(), true, "");
            }
        }
        //------------------------
        private void AbbruchExecute()
        {
            // Uses the recipient's own messenger; whatever handles this message closes the window
            // with a cancel result.
            Messenger.Send(new CloseWILohnNachAustrittMitarbeiterViewMessage(MessageEnumCloseAction.Cancel));
        }
        //------------------------
        private void MitarbeiterBasenAendernExecute()
        {
            try
            {
                // Repeats the CanExecute check because the method can still run when invoked
                // directly.
                if (SelectedMitarbeiterLABasenDetail != null) 
                {
                    // A fresh window is created on every call; its XAML may already have created a
                    // view model.
                    GalneLor.Lohn.WILohnNachAustrittMitarbeiterDetailView wiLohnNachAustrittMitarbeiterDetailView = new();
                    WILohnNachAustrittMitarbeiterDetailViewModel uCLohnNachAustrittMitarbeiterDetailViewModel = null;

                    //Pruefen ob im View der ViewModel gesetzt ist
                    if (wiLohnNachAustrittMitarbeiterDetailView.DataContext != null && wiLohnNachAustrittMitarbeiterDetailView.DataContext.GetType() == typeof(WILohnNachAustrittMitarbeiterDetailViewModel))
                    {
                        //vorhandenen View Model setzen
                        uCLohnNachAustrittMitarbeiterDetailViewModel = (WILohnNachAustrittMitarbeiterDetailViewModel)wiLohnNachAustrittMitarbeiterDetailView.DataContext;
                    }
                    else
                    {
                        //einen neuen View Model bilden und dem View zuweisen
                        uCLohnNachAustrittMitarbeiterDetailViewModel = new WILohnNachAustrittMitarbeiterDetailViewModel();
                        // Builds and attaches a view model when the window has none or its
                        // DataContext is of another exact type (GetType comparison, so subclasses
                        // do not match).
                        wiLohnNachAustrittMitarbeiterDetailView.DataContext = uCLohnNachAustrittMitarbeiterDetailViewModel;
                    }

                    // Both start values are set after the DataContext is resolved and before
                    // ShowDialog, so the detail view model has them when the window loads.
                    uCLohnNachAustrittMitarbeiterDetailViewModel.StartMitarbeiter = AktuellerMitarbeiter;
                    uCLohnNachAustrittMitarbeiterDetailViewModel.StartMitarbeiterLABasenDetail = SelectedMitarbeiterLABasenDetail;

                    wiLohnNachAustrittMitarbeiterDetailView.Owner = StartOwnerWindow;
                    wiLohnNachAustrittMitarbeiterDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // Blocks until the dialog closes, so the cleanup below always runs after the
                    // user has finished.
                    wiLohnNachAustrittMitarbeiterDetailView.ShowDialog();

                    // Cleanup runs only if the window implements IAOCleanup; otherwise the as-cast
                    // gives null and the call is skipped.
                    IAOCleanup wILohnNachAustrittMitarbeiterDetailView = wiLohnNachAustrittMitarbeiterDetailView as IAOCleanup;
                    wILohnNachAustrittMitarbeiterDetailView?.AOCleanup();
                    uCLohnNachAustrittMitarbeiterDetailViewModel = null;
                    wiLohnNachAustrittMitarbeiterDetailView = null;
                }
            }
            catch (Exception err)
            {
                AALGlobalLog.Write(TraceLevel.Error, err.GetBaseException().ToString(), true, "");
            }
        }
        //------------------------
        public bool MitarbeiterBasenAendernCanExecute()
        {
            // Mirrors the guard in MitarbeiterBasenAendernExecute; the setter of
            // SelectedMitarbeiterLABasenDetail triggers re-evaluation.
            if (SelectedMitarbeiterLABasenDetail != null)
                return true;

            return false;
        }
        //------------------------
        private void MitarbeiterWeiterExecute()
        {
            int index = 0;

            AALGlobal.SetMouseCursorToWait();

            try
            {
                //naechster Mitarbeiter in der Liste holen
                index = GetMitarbeiterIndex(AktuelleMitarbeiterID);
                // Setting the new ID inside this call fires the AktuelleMitarbeiterID setter,
                // which loads the next employee before the message below goes out.
                index = SetMitarbeiterToNextIndex(index);

                // Broadcasts the new position in the sorted ID list on the default weak messenger
                // so the list view can move its focused row.
                WeakReferenceMessenger.Default.Send<SetFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage>(new SetFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage(index));

            }
            catch (Exception err)
            {
                AALGlobalLog.Write(TraceLevel.Error, err.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        //------------------------
        public bool MitarbeiterWeiterCanExecute()
        {
            // Disabled at the last position. With an empty list, Count - 1 is -1 and the index is
            // 0, so the command stays enabled; running it then changes nothing and sends index 0.
            if (GetMitarbeiterIndex(AktuelleMitarbeiterID) == ListMitarbeiterID.Count - 1)
                return false;

            return true;
        }
        //------------------------
        private void MitarbeiterZurueckExecute()
        {
            int index = 0;

            AALGlobal.SetMouseCursorToWait();

            try
            {
                //vorheriger Mitarbeiter in der Liste holen
                index = GetMitarbeiterIndex(AktuelleMitarbeiterID);
                // Loads the previous employee through the AktuelleMitarbeiterID setter, the same
                // way as MitarbeiterWeiterExecute.
                index = SetMitarbeiterToPreviousIndex(index);

                WeakReferenceMessenger.Default.Send<SetFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage>(new SetFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage(index));
            }
            catch (Exception err)
            {
                AALGlobalLog.Write(TraceLevel.Error, err.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        //------------------------
        public bool MitarbeiterZurueckCanExecute()
        {
            // Also disabled when the current ID is not in the list, because GetMitarbeiterIndex
            // maps unknown IDs to 0.
            if (GetMitarbeiterIndex(AktuelleMitarbeiterID) == 0)
                return false;

            return true;
        }
        //------------------------
        #endregion Action
        //************************

        //************************
        #region GetMethodes
        //------------------------
        private int GetMitarbeiterIndex(int pMitarbeiterID)
        {
            // Non-positive or unknown IDs give 0, the same result as the first position.
            int index = 0;

            if (pMitarbeiterID > 0 && ListMitarbeiterID != null)
            {
                int iIndex = ListMitarbeiterID.FindIndex(w => w.Equals(pMitarbeiterID));
                if (iIndex >= 0)
                    index = iIndex;
            }

            return index;
        }
        //------------------------
        private int SetMitarbeiterToNextIndex(int pIndex)
        {
            int index = 0;

            if (pIndex >=  0 && ListMitarbeiterID != null && ListMitarbeiterID.Count > 0)
            {
                // Example: pIndex 2 and Count 3 give 3, which is not below 3, so the ID stays
                // unchanged but 3 is still returned.
                index = pIndex + 1;

                if (index < ListMitarbeiterID.Count) 
                {
                    AktuelleMitarbeiterID = ListMitarbeiterID[index];
                }
            }
            return index;
        }
        //------------------------
        private int SetMitarbeiterToPreviousIndex(int pIndex)
        {
            int index = 0;

            if (pIndex >= 0 && ListMitarbeiterID != null && ListMitarbeiterID.Count > 0)
            {
                // Example: pIndex 0 gives -1; the ID stays unchanged and -1 is returned to the
                // caller.
                index = pIndex - 1;

                if (index >= 0)
                {
                    AktuelleMitarbeiterID = ListMitarbeiterID[index];
                }
            }
            return index;
        }
        //------------------------
        private void GetMitarbeiter(int pMitarbeiterID, int pAktuellesJahr)
        {
            if (pMitarbeiterID > 0)
            {
                // Takes the first entry with a matching ID. The null-forgiving operator only
                // silences the compiler, so an entry with a null Mitarbeiter makes this lambda
                // throw.
                AALStrukMitarbeiterLABasen? aALStrukMitarbeiterLABasen = StartListStartMitarbeiterBasen.Where(w => w.Mitarbeiter!.AMAMIMitarbeiterID == pMitarbeiterID).FirstOrDefault();
                if (aALStrukMitarbeiterLABasen != null)
                {
                    AktuellerMitarbeiter = aALStrukMitarbeiterLABasen.Mitarbeiter;

                    MitarbeiterText = String.Empty;
                    if (AktuellerMitarbeiter != null) 
                    {
                        // Produces text such as "123 - Name Vorname", which SetTitel later copies
                        // into Text.
                        MitarbeiterText = AktuellerMitarbeiter.AMAMIPersonalnummer.ToString() + " - " + AktuellerMitarbeiter.AMAMIName + " " + AktuellerMitarbeiter.AMAMIVorname;
                    }

                    //-------------------------------
                    //das alte Jahr im neuen ausschliessen!
                    //-------------------------------
                    EintrittsDatum = AktuellerMitarbeiter.BeschaeftigungVon;
                    AustrittsDatum = AktuellerMitarbeiter.BeschaeftigungBis;

                    // Example for year 2024: entry 2019-03-01 and exit 2024-04-23 give entry
                    // 2024-01-01. Entry 2019 and exit 2022-06-30 give entry 2022-01-01. If both
                    // dates fall in one earlier year, nothing changes. A null entry counts as year
                    // 1, so it is treated as earlier.
                    if (EintrittsDatum.GetValueOrDefault().Year < pAktuellesJahr)
                    {
                        if (AustrittsDatum.GetValueOrDefault().Year < pAktuellesJahr)
                        {
                            if (EintrittsDatum.GetValueOrDefault().Year < AustrittsDatum.GetValueOrDefault().Year)
                            {
                                EintrittsDatum = new DateTime(AustrittsDatum.GetValueOrDefault().Year, 1, 1);
                            }                            
                        }
                        else 
                        {
                            EintrittsDatum = new DateTime(pAktuellesJahr, 1, 1);
                        }
                    }
                    //-------------------------------
                    //-------------------------------
                    ListMitarbeiterLABasenDetail = aALStrukMitarbeiterLABasen.ListMitarbeiterLABasenDetail;

                    // Runs after the detail list is assigned, so the view focuses the first row of
                    // the new employee's list.
                    SetSelektierungAufErsteZeile();
                }
            }
        }
        //------------------------
        private AALStrukSumBetragLAAustritt SumBetrag(AOMandantLohnContextCore pContextMandantLohn, int pAktuellesJahr, AMAMOLOAbrechnungsPeriode pAbrechnungsPeriode, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOVersicherung pVersicherung, AMAMOLOVersicherungDetail pVersicherungDetail, int pLohnartNr)
        {
            //Bsp: austritt am 23.04. 
            //Monat vor 3 - 4
            //Monat nach 5 - 12

            AALStrukSumBetragLAAustritt aALStrukSumBetragLAAustritt = new AALStrukSumBetragLAAustritt();
            decimal? betragVorAustritt = null;
            decimal? betragNachAustritt = null;

            int monatVon = 0;
            int monatBis = 0;

            DateTime? beschaeftigungVon = null;
            DateTime? beschaeftigungBis = null;

            bool isSetValueToVariable = false;

            try
            {
                // A zero year, a missing employee or a zero wage type number skips the calculation
                // and returns the empty result with null amounts.
                if (pAktuellesJahr.Equals(0) || pMitarbeiter == null || pLohnartNr.Equals(0))
                {
                    isSetValueToVariable = true;
                }

                //Erfassende Monat von und bis ermitteln
                if (isSetValueToVariable == false)
                {
                    beschaeftigungVon = pMitarbeiter.BeschaeftigungVon;
                    beschaeftigungBis = pMitarbeiter.BeschaeftigungBis;

                    // Amounts are summed only when the exit falls in the given year; otherwise the
                    // result stays empty.
                    if (pAktuellesJahr == beschaeftigungBis.GetValueOrDefault().Year)
                    {
                        //-------------------------------
                        //das alte Jahr im neuen ausschliessen!
                        //-------------------------------
                        if (beschaeftigungVon.GetValueOrDefault().Year < pAktuellesJahr)
                        {
                            beschaeftigungVon = new DateTime(pAktuellesJahr, 1, 1);
                        }
                        //-------------------------------

                        //Vormonat-1
                        monatVon = beschaeftigungVon.GetValueOrDefault().Month;
                        // Example for year 2024: entry 2023-11-01, exit 2024-04-23 and a period
                        // ending 2024-12-31 give months 1 to 4 for the sum before the exit, then
                        // months 5 to 12 for the sum after.
                        monatBis = beschaeftigungBis.GetValueOrDefault().Month;
                        betragVorAustritt = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, null, pAktuellesJahr, monatVon, monatBis, pLohnartNr);

                        //Nachmonat+1
                        monatVon = beschaeftigungBis.GetValueOrDefault().Month+1;
                        monatBis = pAbrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault().Month;
                        betragNachAustritt = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pMitarbeiter.EinAustrittID.GetValueOrDefault(), pVersicherung, pVersicherungDetail, null, pAktuellesJahr, monatVon, monatBis, pLohnartNr);

                        aALStrukSumBetragLAAustritt.BetragVorAustritt = betragVorAustritt;
                        aALStrukSumBetragLAAustritt.BetragNachAustritt = betragNachAustritt;
                        // Nullable addition gives null when either sum is null.
                        aALStrukSumBetragLAAustritt.BetragTotal = betragVorAustritt + betragNachAustritt;
                    }
                }
            }
            catch (Exception err)
            {
                // On an error the result keeps whatever was assigned before the failure and is
                // still returned.
                AALGlobalLog.Write(TraceLevel.Error, err.GetBaseException().ToString(), true, "");
            }

            return aALStrukSumBetragLAAustritt;
        }
        //------------------------
        #endregion
        //************************   

        //************************
        #region SetMethodes
        //------------------------
        private void InitData()
        {
            // Clears the dates first. Setting the ID to 0 then runs the setter, which loads
            // nothing but refreshes both navigation buttons.
            EintrittsDatum = null;
            AustrittsDatum = null;
            AktuelleMitarbeiterID = 0;
            AktuellerMitarbeiter = null;
            SelectedMitarbeiterDataRow = null;
        }
        //------------------------
        private void GetStartParameter(int pMitarbeiterID)
        {
            //Aktueller Mitarbeiter selektieren
            //Liste von Mitarbeiter ID
            if (pMitarbeiterID > 0 && StartListMitarbeiter != null)
            {
                // DataTable.Select returns an empty array when no row matches, so the property is
                // never null after this line.
                SelectedMitarbeiterDataRow = StartListMitarbeiter.Select("MitarbeiterID =" + pMitarbeiterID.ToString());

                List<int> list = new List<int>();

                for (int j = 0; j < StartListMitarbeiter.Rows.Count; j++)
                {
                    // Reads the ID by position (column 1), not by name. A DBNull cell makes
                    // Convert.ToInt32 throw, and OnLoaded logs the exception.
                    int iMitarbeiterID = Convert.ToInt32(StartListMitarbeiter.Rows[j].ItemArray[1]);
                    list.Add(iMitarbeiterID);
                }

                if (ListMitarbeiterID != null)
                {
                    // Sorts ascending and keeps duplicates. A new list instance is assigned, so
                    // the setter's reference check lets the notification through.
                    ListMitarbeiterID = new List<int>(((from o in list orderby o select o)).ToList());
                }

            }

            // Runs even when the ID or table check fails, so the requested ID always becomes
            // current.
            AktuelleMitarbeiterID = pMitarbeiterID;
        }
        //------------------------
        private void SetVisibilityVorjahr(int pAktuellesKalenderJahr, int pAustrittKalenderJahr)
        {
            try
            {
                // Example: calendar year 2024 and exit year 2024 hide the previous-year column;
                // exit year 2023 shows it.
                if (pAktuellesKalenderJahr == pAustrittKalenderJahr)
                {
                    VisibilityColumnVorjahr = false;
                }
                else
                {
                    VisibilityColumnVorjahr = true;
                }
            }
            catch (Exception err)
            {
                AALGlobalLog.Write(TraceLevel.Error, err.GetBaseException().ToString(), true, "");
            }
        }
        //------------------------
        private void SetTitel()
        {
            try
            {
                // Only Text is updated here; Titel keeps its value.
                Text = MitarbeiterText;
            }
            catch (Exception err)
            {
                AALGlobalLog.Write(TraceLevel.Error, err.GetBaseException().ToString(), true, "");
            }
        }
        //------------------------
        private void SetSelektierungAufErsteZeile()
        {
            if (ListMitarbeiterLABasenDetail != null && ListMitarbeiterLABasenDetail.Count > 0)
            {
                // Sent on the default weak messenger, so this is received regardless of which
                // messenger this recipient uses; 0 targets the first detail row.
                WeakReferenceMessenger.Default.Send<SetFocusedRowUCLohnNachAustrittMitarbeiterViewMessage>(new SetFocusedRowUCLohnNachAustrittMitarbeiterViewMessage(0));
            }
        }
        #endregion
        //************************

        //**********************************************
        public void AOCleanup()
        {
            // Resets the fields before the messaging teardown. The ID reset inside InitData still
            // calls NotifyCanExecuteChanged on the commands.
            InitData();
            // Removes every registration this view model holds on its own messenger, so no further
            // messages reach it.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
