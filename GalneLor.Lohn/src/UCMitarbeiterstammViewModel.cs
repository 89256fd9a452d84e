/*
 * Backs the employee master list screen. It reads employees from the client payroll database,
 * filtered by a selection status and by either one reference date or a from/to range. Its commands
 * open the employee detail dialog for new, change and copy, delete a record after confirmation,
 * and print master sheets or the employee list. Status and date setters reload through
 * AktualisierenExecute, gated by MPanelGeladen (set at the end of OnLoaded) and MNeuLesen (set
 * once a status has been applied). The view model talks to its view and the main module only
 * through messages, and AOCleanup removes its registrations and stops further reloads.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using Microsoft.EntityFrameworkCore;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv;
using Brirelio.Elm.Viewgen.Plugin.Report.Qst;
using Brirelio.Elm.Viewgen.Plugin.Report.Uvg;
using Brirelio.Elm.Viewgen.Plugin.Report.Uvgz;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using static GalneLor.Global.AALGlobal;
using static GalneLor.Lohn.Auswertungen.AOLOAuswertungen;


namespace GalneLor.Lohn
{
    /// <summary>
    /// Implements IAOCleanup so that AOCleanup can be called from outside to stop reloads, empty
    /// the lists and drop every messenger registration of this recipient.
    /// </summary>
    public class UCMitarbeiterstammViewModel : ObservableRecipient, IAOCleanup
    {
        #region 1. LOCAL VARIABLES
        //**********************************************************
        //* 1. LOCAL VARIABLES
        //**********************************************************
        private bool MPanelGeladen;
        /// <summary>
        /// MNeuLesen is checked by AktualisierenExecute. It stays false until the first non-null
        /// status has been applied in the MitarbeiterAuswahlStatusSelectedItem setter, and that
        /// setter holds it false while it rewrites the dates. MPanelGeladen above becomes true only
        /// at the end of OnLoaded, and it is the second condition that the status and date setters
        /// check before calling AktualisierenExecute.
        /// </summary>
        private bool MNeuLesen;
        /// <summary>
        /// Set to true for new and to false for change or copy right before each
        /// StartMitarbeiterDetailNeu call, then passed as that call's argument; nothing else reads
        /// it.
        /// </summary>
        private bool MNeuModus = true; //UCMitarbeiterstammViewModel
        #endregion

        #region 2. PROPERTIES
        //**********************************************************
        //* 2. PROPERTIES                                            
        //**********************************************************       
        #region ----- ShowLoadingPanelMitarbeiter -----
        public const string ShowLoadingPanelMitarbeiterPropertyName = "ShowLoadingPanelMitarbeiter";
        private bool _showLoadingPanelMitarbeiter = false;
        #endregion

        #region ----- MitarbeiterHasVisibleRows -----
        public const string MitarbeiterHasVisibleRowsPropertyName = "MitarbeiterHasVisibleRows";
        private bool _mitarbeiterHasVisibleRows = false;
        #endregion

        #region ----- AktuellerMitarbeiter -----
        public const string AktuellerMitarbeiterPropertyName = "AktuellerMitarbeiter";
        /// <summary>
        /// Starts as an empty employee instead of null, so the null checks in the CanExecute
        /// methods pass before any grid row has been selected.
        /// </summary>
        private AMAMOLOMitarbeiter _aktuellerMitarbeiterPropertyName = new AMAMOLOMitarbeiter();
        #endregion

        #region ----- ListMitarbeiter -----
        public const string ListMitarbeiterPropertyName = "ListMitarbeiter";
        /// <summary>
        /// Rows of the grid. AlleMitarbeiterLesen replaces the whole collection through the
        /// property, while the message handlers, LoeschenExecute and AOCleanup change the existing
        /// collection in place.
        /// </summary>
        private ObservableCollection<AMAMOLOMitarbeiter> _listMitarbeiter = new ObservableCollection<AMAMOLOMitarbeiter>();
        #endregion

        #region ----- ListSelectionMitarbeiter -----
        public const string ListSelectionMitarbeiterPropertyName = "ListSelectionMitarbeiter";
        /// <summary>
        /// Selected grid rows; the change and delete commands are disabled whenever this holds more
        /// than one item.
        /// </summary>
        private ObservableCollection<AMAMOLOMitarbeiter> _listSelectionMitarbeiter = new ObservableCollection<AMAMOLOMitarbeiter>();
        #endregion

        #region ----- NurAnzeigen -----
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen = false;
        #endregion

        #region ----- NurAnzeigenInvvers -----
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers;
        #endregion

        #region ----- Text -----
        public const string TextPropertyName = "Text";
        private string _text = string.Empty;
        #endregion

        #region ----- ButtonTextAendernAnzeigen -----
        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        private string _ButtonTextAendernAnzeigen = string.Empty;
        #endregion

        #region ----- ButtonTextAendernAnzeigenShortcut -----
        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;
        #endregion

        #region ----- FontFamily_ -----
        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Taken from the user configuration at construction and read again in every OnLoaded.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        #endregion

        #region ----- ListMitarbeiterAuswahlStaus -----
        public const string ListMitarbeiterAuswahlStatusPropertyName = "ListMitarbeiterAuswahlStatus";
        /// <summary>
        /// Filled once at construction; OnLoaded picks the entry whose ID equals the stored user
        /// setting.
        /// </summary>
        private List<AOLOMitarbeiterAuswahlStatus> _listMitarbeiterAuswahlStatus
            = AOLOMitarbeiterAuswahlStatus.GetListMitarbeiterAuswahlStatus(true);
        #endregion

        #region ----- MitarbeiterAuswahlStatusSelectedItem -----
        public const string MitarbeiterAuswahlStatusSelectedItemPropertyName = "MitarbeiterAuswahlStatusSelectedItem";
        /// <summary>
        /// Null until OnLoaded restores it; while it is null, AlleMitarbeiterLesen reads nothing.
        /// </summary>
        private AOLOMitarbeiterAuswahlStatus _mitarbeiterAuswahlStatusSelectedItem;
        #endregion

        #region ----- MitarbeiterAuswahlPerDatum -----
        public const string MitarbeiterAuswahlPerDatumPropertyName = "MitarbeiterAuswahlPerDatum";
        /// <summary>
        /// Defaults to today without a time part. The status setter clears or fills the dates so
        /// that the per date and the from/to pair match the chosen status.
        /// </summary>
        private DateTime? _mitarbeiterAuswahlPerDatum = DateTime.Now.Date;
        #endregion

        #region ----- MitarbeiterAuswahlVonDatum -----
        public const string MitarbeiterAuswahlVonDatumPropertyName = "MitarbeiterAuswahlVonDatum";
        /// <summary>
        /// Stays null until the from/to status is chosen, which fills it with the first day of year
        /// GLLOKalenderJahr.
        /// </summary>
        private DateTime? _mitarbeiterAuswahlVonDatum = null;
        #endregion

        #region ----- MitarbeiterAuswahlBisDatum -----
        public const string MitarbeiterAuswahlBisDatumPropertyName = "MitarbeiterAuswahlBisDatum";
        private DateTime? _mitarbeiterAuswahlBisDatum = null;
        #endregion

        #region ----- VisibilityAuswahlPerDatum -----
        public const string VisibilityAuswahlPerDatumPropertyName = "VisibilityAuswahlPerDatum";
        /// <summary>
        /// The per date picker is visible and the range pickers are hidden by default, matching the
        /// default per date above.
        /// </summary>
        private bool _visibilityAuswahlPerDatum = true;
        #endregion

        #region ----- VisibilityAuswahlVonBisDatum -----
        public const string VisibilityAuswahlVonBisDatumPropertyName = "VisibilityAuswahlVonBisDatum";
        private bool _visibilityAuswahlVonBisDatum = false;
        #endregion

        #region ----- TotalAnzahlMitarbeiter -----
        public const string TotalAnzahlMitarbeiterPropertyName = "TotalAnzahlMitarbeiter";
        /// <summary>
        /// OnLoaded sets this to a format string with a {0} placeholder; nothing in this class
        /// fills the placeholder.
        /// </summary>
        private string _totalAnzahlMitarbeiter = string.Empty;
        #endregion
        #endregion
        #region 4. CONCTRUCTOR,SETUP,INIT
        //**********************************************************
        //* 4. CONCTRUCTOR,SETUP,INIT
        //**********************************************************

        /// <summary>
        /// Konstruktor UCMitarbeiterstammViewModel
        /// </summary>
        public UCMitarbeiterstammViewModel()
        {
            // Handles employees sent back to this list. A set action replaces the row of the
            // current employee, an add action appends a row, and any other ListAction is ignored.
            // The lambda is static and gets the recipient as r, so the registration does not
            // capture this; AOCleanup removes it.
            Messenger.Register<UCMitarbeiterstammViewModel, SetOrAddInListUCMitarbeiterstammViewModelMessage>(
                    this,
                    static (r, m) =>
                    {
                        if (m.ListAction == MessageEnumListAction.set)
                        {
                            r.SetMitarbeiterInListe(m.Mitarbeiter, true);
                        }
                        else if (m.ListAction == MessageEnumListAction.add)
                        {
                            r.AddMitarbeiterInListe(m.Mitarbeiter);
                        }
                        return;
                    });


            // Each command is created once here and the properties have private setters, so
            // bindings keep the same instances; the property setters refresh their enabled state
            // with NotifyCanExecuteChanged.
            LoadedCommand = new RelayCommand(OnLoaded);
            KeyDownCommand = new RelayCommand<KeyEventArgs>(OnKeyDown);
            MitarbeiterAktualisierenCommand = new RelayCommand(
                                                execute: AktualisierenExecute,
                                                canExecute: AktualisierenCanExecute);
            // Double-click runs the same method as the change command but has no CanExecute. It
            // therefore opens the detail even when several rows are selected or in view-only mode,
            // using whichever employee is current.
            GridMouseDoubleClickCommand = new RelayCommand(execute: AendernExecute);
            MitarbeiterNeuCommand = new RelayCommand(
                                    execute: NeuExecute,
                                    canExecute: NeuCanExecute);
            MitarbeiterAendernCommand = new RelayCommand(
                                        execute: AendernExecute,
                                        canExecute: AendernCanExecute);
            MitarbeiterLoeschenCommand = new RelayCommand(
                                         execute: LoeschenExecute,
                                         canExecute: LoeschenCanExecute);
            MitarbeiterKopierenCommand = new RelayCommand(
                                         execute: KopierenExecute,
                                         canExecute: KopierenCanExecute);
            MitarbeiterStammblattCommand = new RelayCommand(
                                           execute: StammblattExecute,
                                           canExecute: StammblattCanExecute);
            MitarbeiterStammblatEinzelnCommand = new RelayCommand(
                                                execute: StammblattEinzelnExecute,
                                                canExecute: StammblattEinzelnCanExecute);
            MitarbeiterStammblatLeerEinzelnCommand = new RelayCommand(
                                                     execute: StammblattLeerEinzelnExecute,
                                                     canExecute: StammblattLeerEinzelnCanExecute);
            MitarbeiterMitarbeiterlisteCommand = new RelayCommand(
                                                 execute: MitarbeiterlisteExecute,
                                                 canExecute: MitarbeiterlisteCanExecute);
            // Cancel only sends the close message and is always enabled.
            AbbruchCommand = new RelayCommand(execute: AbbruchExecute);
        }
        #endregion

        #region 5. COMMMANDS
        //**********************************************************       
        //* 5. COMMMANDS                                            
        //**********************************************************

        #region ----- LoadedCommand -----
        public RelayCommand LoadedCommand { get; private set; }
        #endregion

        #region ----- KeyDownCommand -----
        /// <summary>
        /// The handler bound to this command, OnKeyDown, has an empty body.
        /// </summary>
        public RelayCommand<KeyEventArgs> KeyDownCommand { get; private set; }
        #endregion

        #region ----- MitarbeiterAktualisierenCommand -----
        public RelayCommand MitarbeiterAktualisierenCommand { get; private set; }
        #endregion

        #region ----- GridMouseDoubleClickCommand -----
        public RelayCommand GridMouseDoubleClickCommand { get; private set; }
        #endregion

        #region ----- MitarbeiterNeuCommand -----
        public RelayCommand MitarbeiterNeuCommand { get; private set; }
        #endregion

        #region ----- MitarbeiterAendernCommand -----
        public RelayCommand MitarbeiterAendernCommand { get; private set; }
        #endregion

        #region ----- MitarbeiterLoeschenCommand -----
        public RelayCommand MitarbeiterLoeschenCommand { get; private set; }
        #endregion

        #region ----- MitarbeiterKopierenCommand -----
        public RelayCommand MitarbeiterKopierenCommand { get; private set; }
        #endregion

        #region ----- MitarbeiterStammblattCommand -----
        public RelayCommand MitarbeiterStammblattCommand { get; private set; }
        #endregion

        #region ----- MitarbeiterStammblattEinzelnCommand -----
        public RelayCommand MitarbeiterStammblatEinzelnCommand { get; private set; }
        #endregion

        #region ----- MitarbeiterStammblatLeerEinzelnCommand -----
        public RelayCommand MitarbeiterStammblatLeerEinzelnCommand { get; private set; }
        #endregion

        #region ----- MitarbeiterMitarbeiterlisteCommand -----
        public RelayCommand MitarbeiterMitarbeiterlisteCommand { get; private set; }
        #endregion

        #region ----- AbbruchCommand -----
        public RelayCommand AbbruchCommand { get; private set; }
        #endregion

        #region 6. PROPERTIS SETTER AND GETTER
        //**********************************************************
        //* 6. PROPERTIS SETTER AND GETTER
        //********************************************************** 
        public bool ShowLoadingPanelMitarbeiter
        {
            get
            {
                return _showLoadingPanelMitarbeiter;
            }
            set
            {
                // The equality check keeps an assignment of the same value from raising
                // PropertyChanged; the other setters below use the same guard.
                if (_showLoadingPanelMitarbeiter == value)
                {
                    return;
                }
                _showLoadingPanelMitarbeiter = value;
                OnPropertyChanged(ShowLoadingPanelMitarbeiterPropertyName);
            }
        }
        public bool MitarbeiterHasVisibleRows
        {
            get
            {
                return _mitarbeiterHasVisibleRows;
            }
            set
            {
                if (_mitarbeiterHasVisibleRows == value)
                {
                    return;
                }
                _mitarbeiterHasVisibleRows = value;
                OnPropertyChanged(MitarbeiterHasVisibleRowsPropertyName);
            }
        }
        public AMAMOLOMitarbeiter AktuellerMitarbeiter
        {
            get
            {
                return _aktuellerMitarbeiterPropertyName;
            }
            set
            {
                if (_aktuellerMitarbeiterPropertyName == value)
                {
                    return;
                }
                _aktuellerMitarbeiterPropertyName = value;
                OnPropertyChanged(AktuellerMitarbeiterPropertyName);
                // A new current employee changes the CanExecute result of change, delete, copy and
                // the full master sheet command, so those four are refreshed here.
                MitarbeiterAendernCommand.NotifyCanExecuteChanged();
                MitarbeiterLoeschenCommand.NotifyCanExecuteChanged();
                MitarbeiterKopierenCommand.NotifyCanExecuteChanged();
                MitarbeiterStammblattCommand.NotifyCanExecuteChanged();

            }
        }
        public ObservableCollection<AMAMOLOMitarbeiter> ListMitarbeiter
        {
            get
            {
                return _listMitarbeiter;
            }
            set
            {
                if (_listMitarbeiter == value)
                {
                    return;
                }
                _listMitarbeiter = value;
                OnPropertyChanged(ListMitarbeiterPropertyName);
                // MitarbeiterlisteCanExecute tests Count, but it is re-evaluated here only when
                // the collection is replaced, not when rows are added to or removed from it in
                // place.
                MitarbeiterMitarbeiterlisteCommand.NotifyCanExecuteChanged();
            }
        }
        public ObservableCollection<AMAMOLOMitarbeiter> ListSelectionMitarbeiter
        {
            get
            {
                return _listSelectionMitarbeiter;
            }
            set
            {
                if (_listSelectionMitarbeiter == value)
                {
                    return;
                }
                _listSelectionMitarbeiter = value;
                OnPropertyChanged(ListSelectionMitarbeiterPropertyName);
            }
        }
        public bool NurAnzeigen
        {
            get
            {
                return _nurAnzeigen;
            }
            set
            {
                if (_nurAnzeigen == value)
                {
                    return;
                }
                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
                // View-only mode changes the CanExecute of new, delete and copy. The change
                // command stays enabled; only its caption changes, in SetToolTipText.
                MitarbeiterNeuCommand.NotifyCanExecuteChanged();
                MitarbeiterLoeschenCommand.NotifyCanExecuteChanged();
                MitarbeiterKopierenCommand.NotifyCanExecuteChanged();
            }
        }
        /// <summary>
        /// SetNurAnzeigen keeps this as the negation of NurAnzeigen; the setter itself does not
        /// enforce that.
        /// </summary>
        public bool NurAnzeigenInvers
        {
            get
            {
                return _nurAnzeigenInvers;
            }
            set
            {
                if (_nurAnzeigenInvers == value)
                {
                    return;
                }
                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (_text == value)
                {
                    return;
                }
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }
        public string ButtonTextAendernAnzeigen
        {
            get
            {
                return _ButtonTextAendernAnzeigen;
            }
            set
            {
                if (_ButtonTextAendernAnzeigen == value)
                {
                    return;
                }
                _ButtonTextAendernAnzeigen = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
            }
        }
        public string ButtonTextAendernAnzeigenShortcut
        {
            get
            {
                return _buttonTextAendernAnzeigenShortcut;
            }
            set
            {
                if (_buttonTextAendernAnzeigenShortcut == value)
                {
                    return;
                }
                _buttonTextAendernAnzeigenShortcut = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
            }
        }
        public string FontFamily
        {
            get { return _fontFamily; }
            set
            {
                if (_fontFamily == value)
                {
                    return;
                }
                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }
        public List<AOLOMitarbeiterAuswahlStatus> ListMitarbeiterAuswahlStatus
        {
            get
            {
                return _listMitarbeiterAuswahlStatus;
            }
            set
            {
                if (_listMitarbeiterAuswahlStatus == value)
                {
                    return;
                }
                _listMitarbeiterAuswahlStatus = value;
                OnPropertyChanged(ListMitarbeiterAuswahlStatusPropertyName);

            }
        }
        public AOLOMitarbeiterAuswahlStatus MitarbeiterAuswahlStatusSelectedItem
        {
            get
            {
                return _mitarbeiterAuswahlStatusSelectedItem;
            }
            set
            {
                if (_mitarbeiterAuswahlStatusSelectedItem == value)
                {
                    return;
                }
                _mitarbeiterAuswahlStatusSelectedItem = value;
                OnPropertyChanged(MitarbeiterAuswahlStatusSelectedItemPropertyName);
                // A null selection, for example when OnLoaded finds no stored match, only stores
                // the field. No date changes, no reload happens and the stored setting is left as
                // it was.
                if (_mitarbeiterAuswahlStatusSelectedItem != null)
                {
                    // Blocks AktualisierenExecute while the dates below are rewritten. Once the
                    // panel is loaded, each date setter would otherwise start its own read, giving
                    // several reads for one status change.
                    MNeuLesen = false;
                    // The "all" status clears all three dates and hides both pickers, so the query
                    // receives no date.
                    if (_mitarbeiterAuswahlStatusSelectedItem.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.Alle) //Alle
                    {
                        MitarbeiterAuswahlPerDatum = null;
                        MitarbeiterAuswahlVonDatum = null;
                        MitarbeiterAuswahlBisDatum = null;
                        VisibilityAuswahlPerDatum = false;
                        VisibilityAuswahlVonBisDatum = false;
                    }
                    else if (_mitarbeiterAuswahlStatusSelectedItem.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktivenVovBis) //Von-Bis Datum
                    {
                        // Only a missing date is filled: from becomes the first day of year
                        // GLLOKalenderJahr and to becomes today, while an existing value is kept.
                        if (MitarbeiterAuswahlVonDatum == null || MitarbeiterAuswahlBisDatum == null)
                        {
                            if (MitarbeiterAuswahlVonDatum == null)
                            {
                                MitarbeiterAuswahlVonDatum = new DateTime(GLLOKalenderJahr, 1, 1);
                            }
                            if (MitarbeiterAuswahlBisDatum == null)
                            {
                                MitarbeiterAuswahlBisDatum = DateTime.Now.Date;
                            }
                        }

                        VisibilityAuswahlPerDatum = false;
                        VisibilityAuswahlVonBisDatum = true;
                    }
                    else //Alle anderen
                    {
                        // Every other status uses a single reference date: the range is cleared,
                        // and the per date defaults to today if it is empty.
                        MitarbeiterAuswahlVonDatum = null;
                        MitarbeiterAuswahlBisDatum = null;
                        if (MitarbeiterAuswahlPerDatum == null)
                        {
                            MitarbeiterAuswahlPerDatum = DateTime.Now.Date;
                        }

                        VisibilityAuswahlPerDatum = true;
                        VisibilityAuswahlVonBisDatum = false;
                    }
                    // With the dates settled, reading is enabled again and one reload runs, but
                    // only once OnLoaded has finished; during OnLoaded the read is left to
                    // OnLoaded itself.
                    MNeuLesen = true;
                    if (MPanelGeladen)
                    {
                        AktualisierenExecute();
                    }
                    // The chosen ID is written back to the user and client configuration, which
                    // OnLoaded reads to restore the selection.
                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.MitarbeiterAuswahlStatus = MitarbeiterAuswahlStatusSelectedItem.ID;
                }
            }
        }
        public DateTime? MitarbeiterAuswahlPerDatum
        {
            get
            {
                return _mitarbeiterAuswahlPerDatum;
            }
            set
            {
                if (_mitarbeiterAuswahlPerDatum == value)
                {
                    return;
                }
                _mitarbeiterAuswahlPerDatum = value;
                OnPropertyChanged(MitarbeiterAuswahlPerDatumPropertyName);
                // Once the panel is loaded, each date edit reloads the list, subject to the
                // MNeuLesen gate in AktualisierenExecute.
                if (MPanelGeladen)
                {
                    AktualisierenExecute();
                }
            }
        }
        public DateTime? MitarbeiterAuswahlVonDatum
        {
            get
            {
                return _mitarbeiterAuswahlVonDatum;
            }
            set
            {
                if (_mitarbeiterAuswahlVonDatum == value)
                {
                    return;
                }
                _mitarbeiterAuswahlVonDatum = value;
                OnPropertyChanged(MitarbeiterAuswahlVonDatumPropertyName);
                if (MPanelGeladen)
                {
                    AktualisierenExecute();
                }
            }
        }
        public DateTime? MitarbeiterAuswahlBisDatum
        {
            get
            {
                return _mitarbeiterAuswahlBisDatum;
            }
            set
            {
                if (_mitarbeiterAuswahlBisDatum == value)
                {
                    return;
                }
                _mitarbeiterAuswahlBisDatum = value;
                OnPropertyChanged(MitarbeiterAuswahlBisDatumPropertyName);
                if (MPanelGeladen)
                {
                    AktualisierenExecute();
                }
            }
        }
        public bool VisibilityAuswahlPerDatum
        {
            get
            {
                return _visibilityAuswahlPerDatum;
            }
            set
            {
                if (_visibilityAuswahlPerDatum == value)
                {
                    return;
                }
                _visibilityAuswahlPerDatum = value;
                OnPropertyChanged(VisibilityAuswahlPerDatumPropertyName);
            }
        }
        public bool VisibilityAuswahlVonBisDatum
        {
            get
            {
                return _visibilityAuswahlVonBisDatum;
            }
            set
            {
                if (_visibilityAuswahlVonBisDatum == value)
                {
                    return;
                }
                _visibilityAuswahlVonBisDatum = value;
                OnPropertyChanged(VisibilityAuswahlVonBisDatumPropertyName);
            }
        }
        public string TotalAnzahlMitarbeiter
        {
            get
            {
                return _totalAnzahlMitarbeiter;
            }
            set
            {
                if (_totalAnzahlMitarbeiter == value)
                {
                    return;
                }
                _totalAnzahlMitarbeiter = value;
                OnPropertyChanged(TotalAnzahlMitarbeiterPropertyName);
            }
        }
        #endregion

        #region 7. FUNCTIONS
        //**********************************************************
        //* 7. FUNCTIONS
        //********************************************************** 
        private void AktualisierenExecute()
        {
            // A read needs both conditions: the setters check MPanelGeladen before calling here,
            // and this method checks MNeuLesen. A refresh before any status has been applied
            // therefore does nothing.
            if (MNeuLesen)
            {
                AlleMitarbeiterLesen();
            }
        }
        public bool AktualisierenCanExecute()
        {
            // The refresh button is always enabled; MNeuLesen decides whether it actually reads.
            return true;
        }
        private bool NeuCanExecute()
        {
            // View-only users cannot create employees.
            if (NurAnzeigen)
            {
                return false;
            }
            return true;
        }
        private void NeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {

                // A new employee is refused while the client has no work place records, that is,
                // while the count comes back as zero.
                int lAnzahl = 0;
                using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The context lives only for the count, so no connection stays open while the
                    // warning or the dialog is shown.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);
                    lAnzahl = AMADBLOMandantArbeitsstaette.Count(lMandantLohnContextCore);
                }

                if (lAnzahl == 0)
                {
                    // The wait cursor is reset before the warning is shown; the finally block
                    // resets it again after the early return.
                    AALGlobal.SetMouseCursorToNull();
                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow,
                    AOResource.TXT_ZuerstArbeitsort_Erfassen,
                    AOResource.TXT_Hinweis,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                    return;
                }

                // New mode hands the dialog no employee.
                MNeuModus = true;
                StartMitarbeiterDetailNeu(MNeuModus);
            }
            catch (Exception ex)
            {
                // Errors are written to the log from the innermost exception, and the method then
                // ends normally.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }

        }
        private void AendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // Nothing happens when no employee is current.
                if (AktuellerMitarbeiter != null)
                {
                    int lAnzahl = 0;
                    using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);
                        // The record is checked on the database before the dialog opens. A row
                        // deleted since the list was read gives the not-found message instead of
                        // an edit dialog.
                        lAnzahl = AMADBLOMitarbeiter.CheckExist(lMandantLohnContextCore, AktuellerMitarbeiter);
                    }
                    if (lAnzahl > 0)
                    {
                        // Change mode hands the dialog a clone of the current employee.
                        MNeuModus = false;
                        StartMitarbeiterDetailNeu(MNeuModus);
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        public bool AendernCanExecute()
        {
            // Only a single selection can be changed; zero or one selected rows pass as long as a
            // current employee exists.
            if (ListSelectionMitarbeiter.Count > 1)
            {
                return false;
            }
            if (AktuellerMitarbeiter == null)
            {
                return false;
            }
            return true;
        }

        private void KopierenExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                if (AktuellerMitarbeiter != null)
                {
                    AMAMOLOMitarbeiter lMitarbeiter = null;
                    using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

                        // The reloaded record is used only as an existence check; the dialog still
                        // receives a clone of AktuellerMitarbeiter from the list, not
                        // lMitarbeiter.
                        lMitarbeiter = AMADBLOMitarbeiter.SelectOne(lMandantLohnContextCore, AktuellerMitarbeiter);
                    }
                    if (lMitarbeiter != null)
                    {
                        MNeuModus = false;
                        // Copy runs in change mode with pKopierModus true; that combination is the
                        // only one that sets StartKopierModus on the dialog view model.
                        StartMitarbeiterDetailNeu(MNeuModus, true);
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        public bool KopierenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            // Copy is blocked in view-only mode and when no employee is current. Unlike change and
            // delete, it ignores how many rows are selected.
            return AktuellerMitarbeiter == null ? false : true;
        }
        private void StammblattExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // The full master sheet run passes no employee; Mitarbeiterstammblatt decides
                // which employees it covers.
                Auswertungen.AOLOAuswertungen.Mitarbeiterstammblatt(AALEnumMitarbeiterstammblattAufrufart.Stammblatt1_ALL, Application.Current.MainWindow, null);

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        public bool StammblattCanExecute()
        {
            // Enabled whenever a current employee exists, even though the run passes none.
            return AktuellerMitarbeiter == null ? false : true;
        }
        private void StammblattEinzelnExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // The single sheet is printed for the current employee.
                Auswertungen.AOLOAuswertungen.Mitarbeiterstammblatt(AALEnumMitarbeiterstammblattAufrufart.Stammblatt2_Einzeln, Application.Current.MainWindow, AktuellerMitarbeiter);

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        public bool StammblattEinzelnCanExecute()
        {
            // Same test as the full sheet, but the setter of AktuellerMitarbeiter does not refresh
            // this command.
            return AktuellerMitarbeiter == null ? false : true;
        }
        private void StammblattLeerEinzelnExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // The blank sheet needs no employee, and its command is always enabled.
                Auswertungen.AOLOAuswertungen.MitarbeiterstammblattLeer();

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        public bool StammblattLeerEinzelnCanExecute()
        {
            return true;
        }

        private void MitarbeiterlisteExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // Prints the employee list report; it is enabled only while the grid has rows.
                Auswertungen.AOLOAuswertungen.Mitarbeiterstammblatt(AALEnumMitarbeiterstammblattAufrufart.Stammdatenliste, Application.Current.MainWindow, null);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        public bool MitarbeiterlisteCanExecute()
        {
            // A null or empty list disables the report.
            if (ListMitarbeiter != null && ListMitarbeiter.Count > 0)
            {
                return true;
            }
            return false;
        }
        private void StartMitarbeiterDetailNeu(bool pNeuModus, bool pKopierModus = false)
        {
            IAOCleanup lWIMitarbeiterDetailNeu = null;
            try
            {
                // A new dialog window is built for every call.
                WIMitarbeiterDetailNeuView lWIMitarbeiterDetailNeuView = new WIMitarbeiterDetailNeuView();

                WIMitarbeiterDetailNeuViewModel lWIMitarbeiterDetailNeuViewModel;
                // An existing DataContext is reused only when its runtime type is exactly
                // WIMitarbeiterDetailNeuViewModel. Any other value, including a derived type, is
                // replaced by a fresh view model.
                if (lWIMitarbeiterDetailNeuView.DataContext != null && lWIMitarbeiterDetailNeuView.DataContext.GetType() == typeof(WIMitarbeiterDetailNeuViewModel))
                {
                    lWIMitarbeiterDetailNeuViewModel = (WIMitarbeiterDetailNeuViewModel)(lWIMitarbeiterDetailNeuView.DataContext);
                }
                else
                {
                    lWIMitarbeiterDetailNeuViewModel = new WIMitarbeiterDetailNeuViewModel();
                    lWIMitarbeiterDetailNeuView.DataContext = lWIMitarbeiterDetailNeuViewModel;
                }
                // Copy mode is reset first and set again only in the copy branch. It is therefore
                // true only when pNeuModus is false and pKopierModus is true.
                lWIMitarbeiterDetailNeuViewModel.StartKopierModus = false;
                if (pNeuModus)
                {
                    lWIMitarbeiterDetailNeuViewModel.StartMitarbeiter = null;
                }
                else
                {
                    // The dialog receives the result of Clone, not the list item itself.
                    lWIMitarbeiterDetailNeuViewModel.StartMitarbeiter = AktuellerMitarbeiter.Clone<AMAMOLOMitarbeiter>();
                    if (pKopierModus)
                    {
                        lWIMitarbeiterDetailNeuViewModel.StartKopierModus = true;
                    }
                }
                // These start values are set before ShowDialog because the call blocks until the
                // dialog closes.
                lWIMitarbeiterDetailNeuViewModel.StartAufrufAus = AOLOTools.AMAMOEnumAufrufMitarbeiterDetail.AusMitarbeiterstamm;
                lWIMitarbeiterDetailNeuView.Owner = Application.Current.MainWindow;
                lWIMitarbeiterDetailNeuView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // The view model also gets its own window as StartOwnerWindow.
                lWIMitarbeiterDetailNeuViewModel.StartOwnerWindow = lWIMitarbeiterDetailNeuView;
                // This method reads no result from the dialog. Employees returned to the list are
                // applied by the SetOrAddInList handler registered in the constructor.
                lWIMitarbeiterDetailNeuView.ShowDialog();

                // The view is treated as IAOCleanup so that its AOCleanup runs after the dialog
                // has closed; the local references are dropped afterwards.
                lWIMitarbeiterDetailNeu = lWIMitarbeiterDetailNeuView;
                if (lWIMitarbeiterDetailNeu != null)
                {
                    lWIMitarbeiterDetailNeu.AOCleanup();
                }
                lWIMitarbeiterDetailNeuViewModel = null;
                lWIMitarbeiterDetailNeuView = null;

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                // Runs even when opening the dialog failed: the cursor is reset, and an
                // OpacityChangedUCMainModuleViewModelMessage with the value 100 is sent.
                var lSendMessage = new OpacityChangedUCMainModuleViewModelMessage(100);
                WeakReferenceMessenger.Default.Send<OpacityChangedUCMainModuleViewModelMessage>(lSendMessage);
            }
        }
        private void LoeschenExecute()
        {
            // An empty text returned by AMADBLOMitarbeiter.Loeschen means success; any other text
            // is shown as a warning and nothing is saved.
            string lFehlerText = string.Empty;
            if (AktuellerMitarbeiter != null)
            {
                AMAMOLOMitarbeiter lMitarbeiter = null;
                using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The employee is read again first, so a record already gone from the database
                    // gives the not-found message instead of the confirmation.
                    lMitarbeiter = AMADBLOMitarbeiter.SelectOne(lMandantLohnContextCore, AktuellerMitarbeiter);
                }
                if (lMitarbeiter != null)
                {
                    // No is passed as the default result of the question, and only an explicit Yes
                    // goes on to delete.
                    if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow,
                        AOResource.MSG_Box_Mitabeiter_Loeschen_Text,
                        AOResource.MSG_Box_Mitarbeiter_Loeschen_Titel,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question,
                        MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        try
                        {
                            using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

                                // SaveChanges is called only after Loeschen returned an empty
                                // text, and the grid row is removed only after SaveChanges
                                // returns. A failing save therefore leaves the row in place, and
                                // the error is logged.
                                lFehlerText = AMADBLOMitarbeiter.Loeschen(lMandantLohnContextCore, AktuellerMitarbeiter);
                                if (string.IsNullOrEmpty(lFehlerText))
                                {
                                    lMandantLohnContextCore.SaveChanges();
                                    ListMitarbeiter.Remove(AktuellerMitarbeiter);
                                }
                                else
                                {
                                    AALGlobal.SetMouseCursorToNull();
                                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow,
                                    lFehlerText,
                                    AOResource.TXT_Hinweis,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                        }
                    }
                }
                else
                {
                    AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                }
            }
        }
        public bool LoeschenCanExecute()
        {
            // Delete needs edit rights, at most one selected row and a current employee.
            if (NurAnzeigen)
            {
                return false;
            }
            if (ListSelectionMitarbeiter.Count > 1)
            {
                return false;
            }
            if (AktuellerMitarbeiter == null)
            {
                return false;
            }
            return true;
        }
        private void AbbruchExecute()
        {
            CloseFenster();
        }
        #endregion

        #region ------ Funktion auf Loaded ------
        /// <summary>
        /// Funktion Loaded
        /// </summary>
        private void OnLoaded()
        {
            // The CommunityToolkit messenger throws when the same recipient registers twice for
            // one message type. Any earlier registration is removed first because Loaded can fire
            // more than once for the same view model.
            Messenger.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            Messenger.Register<UCMitarbeiterstammViewModel, OnChangedLOAlleDatenUCMainModulViewModelMessage>(
                    this,
                    static (r, m) =>
                    {
                        // A reload request from the main module reads the list directly, bypassing
                        // the MPanelGeladen and MNeuLesen gates.
                        r.OnChangedLOAlleDatenNeuLesen();
                        return;
                    });

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

            // Sets the count text to a {0} format string built from the resource text.
            TotalAnzahlMitarbeiter = AOResource.TXT_Anzahl + ": {0}";

            //Den letzten Benutzerdefinierten Wert wieder setzen
            if (ListMitarbeiterAuswahlStatus != null)
            {
                // Find returns null when no entry has the stored ID, and the setter then changes
                // nothing else. Because MPanelGeladen is still false here, a matching status does
                // not reload by itself either.
                MitarbeiterAuswahlStatusSelectedItem = ListMitarbeiterAuswahlStatus.Find(f => f.ID == AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.MitarbeiterAuswahlStatus);
            }

            // The first read happens only when the grid is empty, so a view model loaded again
            // keeps its rows; SetFocus is called only in this case.
            if (ListMitarbeiter.Count == 0)
            {
                AlleMitarbeiterLesen();
                SetFocus();
            }
            // SetNurAnzeigen must run before SetToolTipText, which picks the button caption from
            // NurAnzeigen.
            SetNurAnzeigen();

            SetTitel();

            SetToolTipText();
            // Set last, so none of the assignments above starts an extra reload.
            MPanelGeladen = true;
            AALGlobal.SetMouseCursorToNull();
        }
        #endregion

        #region ------ Funktion auf KeyDown ------
        /// <summary>
        /// Funktion KeyDown
        /// </summary>
        /// <param name="pEventArgs"></param>
        private void OnKeyDown(KeyEventArgs pEventArgs)
        {
        }
        #endregion

        #region ------ OnChangedLOAlleDatenNeuLesen ------
        /// <summary>
        /// OnChangedLOAlleDatenNeuLesen
        /// </summary>
        private void OnChangedLOAlleDatenNeuLesen()
        {
            AlleMitarbeiterLesen();
        }
        #endregion

        #region ------ CloseFenster ------
        /// <summary>
        /// CloseFenster
        /// </summary>
        private void CloseFenster()
        {
            // The close request names this screen by the function constant
            // BT_lohn_MitarbeiterVerwalung and carries no other data.
            var lSendMessage = new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.BT_lohn_MitarbeiterVerwalung);
            WeakReferenceMessenger.Default.Send<AllCloseFensterExecuteUCMainModulContentViewMessage>(lSendMessage);
        }
        #endregion

        #region ------ AlleMitarbeiterLesen ------
        /// <summary>
        /// AlleMitarbeiterLesen
        /// </summary>
        private void AlleMitarbeiterLesen()
        {
            AALGlobal.SetMouseCursorToWait();
            // Set when this method fills in a missing or inconsistent date. The query is then
            // skipped, because the date setter has already started its own read through
            // AktualisierenExecute if the panel is loaded. During OnLoaded, while MPanelGeladen is
            // false, such a pass reads nothing.
            bool lDatenNeuLesen = false;
            try
            {
                if (MitarbeiterAuswahlStatusSelectedItem != null)
                {
                    // Status IDs 2 and 3 need a per date. A missing one is set to DateTime.Now,
                    // which, unlike the other defaults, keeps the time of day.
                    if (MitarbeiterAuswahlStatusSelectedItem.ID == 2 || MitarbeiterAuswahlStatusSelectedItem.ID == 3) //Stichtag, Anstellungsdatum
                    {
                        if (MitarbeiterAuswahlPerDatum == null)
                        {
                            MitarbeiterAuswahlPerDatum = DateTime.Now;
                            lDatenNeuLesen = true;
                        }
                    }
                    else if (MitarbeiterAuswahlStatusSelectedItem.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktivenVovBis) //Von-Bis Datum
                    {
                        // The range status gets the same defaults as in the status setter, so a
                        // range cleared elsewhere is filled again before reading.
                        if (MitarbeiterAuswahlVonDatum == null)
                        {
                            MitarbeiterAuswahlVonDatum = new DateTime(GLLOKalenderJahr, 1, 1);
                            lDatenNeuLesen = true;
                        }
                        if (MitarbeiterAuswahlBisDatum == null)
                        {
                            MitarbeiterAuswahlBisDatum = DateTime.Now.Date;
                            lDatenNeuLesen = true;
                        }
                        // If from is the first day of the calendar year and to was entered as an
                        // earlier day, to is moved up to from, giving a one-day range. The
                        // setter's nested reload then queries with that corrected range.
                        if (MitarbeiterAuswahlBisDatum < MitarbeiterAuswahlVonDatum)
                        {
                            MitarbeiterAuswahlBisDatum = MitarbeiterAuswahlVonDatum;
                            lDatenNeuLesen = true;
                        }
                    }
                    if (!lDatenNeuLesen)
                    {
                        // The old collection is emptied before the query, so if the query throws,
                        // the grid is left empty rather than showing old rows.
                        ListMitarbeiter.Clear();
                        using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // The new collection replaces the old one through the property setter,
                            // which raises PropertyChanged and refreshes the list report command.
                            ListMitarbeiter = AMADBLOMitarbeiter.SelectAllMitAuswahlStatus(lMandantLohnContextCore, MitarbeiterAuswahlStatusSelectedItem.ID,
                                                                                                MitarbeiterAuswahlPerDatum, MitarbeiterAuswahlVonDatum,
                                                                                                MitarbeiterAuswahlBisDatum);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Runs on every path, including skipped reads and errors, so the first row gets
                // focus whenever the list has rows. A nested call from a date setter resets the
                // cursor in its own finally.
                SetSelektierungAufErsteZeile();
                AALGlobal.SetMouseCursorToNull();
            }

        }
        #endregion

        #region ------ SetSelektierungAufErsteZeile ------
        /// <summary>
        /// SetSelektierungAufErsteZeile
        /// </summary>
        private void SetSelektierungAufErsteZeile()
        {
            // An empty list sends no focus message.
            if (ListMitarbeiter.Count > 0)
            {
                var lSetFocusedOnGridRowUCMitarbeiterstammViewModelMessage = new SetFocusedOnGridRowUCMitarbeiterstammViewModelMessage(0);
                WeakReferenceMessenger.Default.Send<SetFocusedOnGridRowUCMitarbeiterstammViewModelMessage>(lSetFocusedOnGridRowUCMitarbeiterstammViewModelMessage);
            }
        }
        #endregion

        #region ------ AddMitarbeiterInListe ------
        /// <summary>
        /// AddMitarbeiterInListe
        /// </summary>
        public void AddMitarbeiterInListe(AMAMOLOMitarbeiter pMitarbeiter)
        {
            // IndexOf returns the first equal item. If an equal employee is already in the list,
            // focus goes to that earlier row rather than to the appended one.
            ListMitarbeiter.Add(pMitarbeiter);
            int lIndex = ListMitarbeiter.IndexOf(pMitarbeiter);
            var lSetFocusedRowUCMitarbeiterstammViewModelMessage = new SetFocusedRowUCMitarbeiterstammViewModelMessage(lIndex);
            WeakReferenceMessenger.Default.Send<SetFocusedRowUCMitarbeiterstammViewModelMessage>(lSetFocusedRowUCMitarbeiterstammViewModelMessage);
        }
        #endregion

        #region ------ SetMitarbeiterInListe ------
        /// <summary>
        /// SetMitarbeiterInListe
        /// </summary>
        public void SetMitarbeiterInListe(AMAMOLOMitarbeiter pMitarbeiter, bool pAufrufAusEinAustritt)
        {
            // Replaces the row holding the current employee, not a row found by the incoming
            // employee's ID. Nothing happens if either employee is null, if the incoming ID is not
            // positive, or if the current employee is no longer in the list.
            if (AktuellerMitarbeiter != null && pMitarbeiter != null)
            {
                if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                {
                    int lIndex = ListMitarbeiter.IndexOf(AktuellerMitarbeiter);
                    if (lIndex >= 0)
                    {
                        // The message handler always passes true. Related objects that the
                        // incoming employee lacks are deep-cloned from the current row, so the new
                        // row keeps AMAMOAbteilung, AMAMOGruppe, AMAMOSprache and
                        // AMAMOLOMandantArbeitsstaetteDetail.
                        if (pAufrufAusEinAustritt)
                        {
                            // Each copy needs three things: the incoming key is present (HasValue
                            // or a non-empty code), the incoming object is null, and the current
                            // row has the object.
                            if (pMitarbeiter.AMAMIAbteilungID.HasValue && pMitarbeiter.AMAMOAbteilung == null && AktuellerMitarbeiter.AMAMOAbteilung != null)
                            {
                                pMitarbeiter.AMAMOAbteilung = AktuellerMitarbeiter.AMAMOAbteilung.DeepClone<AMAMOLOAbteilung>();
                            }
                            if (pMitarbeiter.AMAMIGruppeID.HasValue && pMitarbeiter.AMAMOGruppe == null && AktuellerMitarbeiter.AMAMOGruppe != null)
                            {
                                pMitarbeiter.AMAMOGruppe = AktuellerMitarbeiter.AMAMOGruppe.DeepClone<AMAMOLOGruppe>();
                            }
                            if (!string.IsNullOrEmpty(pMitarbeiter.AMAMISprachCode) && pMitarbeiter.AMAMOSprache == null && AktuellerMitarbeiter.AMAMOSprache != null)
                            {
                                pMitarbeiter.AMAMOSprache = AktuellerMitarbeiter.AMAMOSprache.DeepClone<AMAMOLOSprache>();
                            }
                            if (pMitarbeiter.AMAMIArbeitsstaetteID.HasValue && pMitarbeiter.AMAMOLOMandantArbeitsstaetteDetail == null && AktuellerMitarbeiter.AMAMOLOMandantArbeitsstaetteDetail != null)
                            {
                                pMitarbeiter.AMAMOLOMandantArbeitsstaetteDetail = AktuellerMitarbeiter.AMAMOLOMandantArbeitsstaetteDetail.DeepClone<AMAMOLOMandantArbeitsstaetteDetail>();
                            }
                        }

                        // RemoveAt followed by Insert at the same index keeps the row position.
                        // For example, a current employee at index 3 is replaced at index 3, and
                        // row 3 is focused again.
                        ListMitarbeiter.RemoveAt(lIndex);
                        ListMitarbeiter.Insert(lIndex, pMitarbeiter);
                        var lSetFocusedRowUCMitarbeiterstammViewModelMessage = new SetFocusedRowUCMitarbeiterstammViewModelMessage(lIndex);
                        WeakReferenceMessenger.Default.Send<SetFocusedRowUCMitarbeiterstammViewModelMessage>(lSetFocusedRowUCMitarbeiterstammViewModelMessage);
                    }
                }
            }
        }
        #endregion

        #region ------ SetNurAnzeigen ------
        /// <summary>
        /// SetNurAnzeigen
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Reset first, so each load recomputes view-only mode from the current rights instead
            // of keeping an earlier value.
            NurAnzeigen = false;
            // View-only applies when the permission lookup for the logged-in user's security group
            // returns AktivitaetsCode.Anzeigen for the fixed IDs passed; any other result leaves
            // full rights.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value,
                    60,
                    601000,
                    601010) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
            }
            // Kept in step here, for bindings that need the opposite flag.
            NurAnzeigenInvers = !NurAnzeigen;

        }
        #endregion

        #region ------ SetToolTipText ------
        /// <summary>
        /// SetToolTipText
        /// </summary>
        private void SetToolTipText()
        {
            // Despite the method name, this sets the caption and shortcut of the change button:
            // the Anzeigen texts in view-only mode and the Aendern texts otherwise.
            if (NurAnzeigen)
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Anzeigen_Shortcut;

            }
            else
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Aendern_Shortcut;
            }
        }
        #endregion

        #region ------ SetFocus ------
        /// <summary>
        /// SetFocus
        /// </summary>
        private void SetFocus()
        {
            // Focus moves to a button only when the grid has no rows; with rows,
            // SetSelektierungAufErsteZeile sends the row focus instead.
            if (ListMitarbeiter == null || ListMitarbeiter.Count <= 0)
            {
                if (NurAnzeigen)
                {
                    // The element name strings are sent unchanged and are resolved on the view
                    // side.
                    var lSetFocusEelementMessage = new SetFocusEelementUCMitarbeiterstammViewMessage("buttonMitarbeiterAendern");
                    WeakReferenceMessenger.Default.Send<SetFocusEelementUCMitarbeiterstammViewMessage>(lSetFocusEelementMessage);
                }
                else
                {
                    var lSetFocusEelementMessage = new SetFocusEelementUCMitarbeiterstammViewMessage("buttonMitarbeiterErfassen");
                    WeakReferenceMessenger.Default.Send<SetFocusEelementUCMitarbeiterstammViewMessage>(lSetFocusEelementMessage);
                }
            }
        }
        #endregion

        #region ------ SetTitel ------
        /// <summary>
        /// SetTitel
        /// </summary>
        private void SetTitel()
        {

            try
            {
                // Text holds the title from the resources; a failure is only logged.
                Text = AOResource.TXT_Mitarbeiterverwaltung_Titel;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }
        #endregion

        #region ------ AOCleanup ------
        /// <summary>
        /// AOCleanup
        /// </summary>
        public void AOCleanup()
        {
            // Cleared first, so the null assignment to MitarbeiterAuswahlPerDatum below does not
            // start a reload.
            MPanelGeladen = false;

            // The collections are emptied in place, so anything still bound to them sees no rows.
            ListMitarbeiter.Clear();
            ListSelectionMitarbeiter.Clear();
            MitarbeiterAuswahlPerDatum = null;

            // UnregisterAll below also covers these two types, and ObservableRecipient's
            // OnDeactivated unregisters all messages of this recipient as well.
            Messenger.Unregister<SetOrAddInListUCMitarbeiterstammViewModelMessage>(this);
            Messenger.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);

            Messenger.UnregisterAll(this);

            this.OnDeactivated();
        }
        #endregion
        #endregion
    }
}
