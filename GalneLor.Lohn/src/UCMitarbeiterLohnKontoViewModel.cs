/*
 * Shows one employee's payroll account for a chosen year and lets the user print the account or
 * the payslip of a single run. On Loaded, the start year becomes the selected year. The year
 * setter then reads the wage-type and base amounts for periods 1 to 12 and folds them into one
 * grid row per wage-type number and QST code, each row holding twelve monthly amounts. The same
 * read rebuilds twelve month menus of payroll runs, and every menu entry carries the shared
 * payslip command together with its own run record. StartMitarbeiterID and StartKalenderJahr must
 * be set before Loaded, and AOCleanup sets the year back to 0 so that the next Loaded picks a year
 * again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Lohnabrechnung;
using GalneLor.Report.Lohn.Auswertungen.MitarbeiterLohnkonto;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;



namespace GalneLor.Lohn
{
    /// <summary>
    /// The view model keeps its state in its own fields. A database context is opened inside each
    /// read method and disposed before that method returns, so no context is held between calls.
    /// </summary>
    public class UCMitarbeiterLohnKontoViewModel : ObservableRecipient, IAOCleanup
    {
        #region Relaycommands

        /// <summary>
        /// Runs OnLoaded each time the view raises Loaded. OnLoaded acts only while no year is
        /// selected, so a second Loaded after a successful selection does nothing.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Receives the grid's request for each unbound cell. Only the "Total" column gets a value
        /// from here; any other unbound column is left as the grid passed it.
        /// </summary>
        public RelayCommand<GridColumnDataEventArgs> GridCustomUnboundColumnDataCommand { get; private set; }
        /// <summary>
        /// One instance serves every month menu entry. Each entry passes itself as the command
        /// parameter, which tells the handler which run to print.
        /// </summary>
        public RelayCommand<AALStrukMitarbeiterLohnkontoMonat> LohnabrechnungDruckCommand { get; private set; }
        /// <summary>
        /// Enabled only while the account list holds rows, and the list setter asks the command to
        /// check this again.
        /// </summary>
        public RelayCommand LohnkontoDruckCommand { get; private set; }

        #endregion

        #region Eigenschaftsnamen

        /// <summary>
        /// The setters raise their change notifications with these strings, so each string must
        /// match its property name exactly, or the bound view will not refresh.
        /// </summary>
        public const string StartKalenderJahrPropertyName = "StartKalenderJahr";
        public const string StartMitarbeiterIDPropertyName = "StartMitarbeiterID";
        public const string VisibilityAuswahlLohnjahrPropertyName = "VisibilityAuswahlLohnjahr";
        public const string SelectedLohnjahrPropertyName = "SelectedLohnjahr";
        public const string MinimumLohnjahrPropertyName = "MinimumLohnjahr";
        public const string MaximumLohnjahrPropertyName = "MaximumLohnjahr";
        public const string ListMitarbeiterLohnKontoPropertyName = "ListMitarbeiterLohnKonto";
        /// <summary>
        /// Each month has a pair of notifications, one for its run list and one for its toolbar
        /// visibility, and both are raised by the matching pair of properties below.
        /// </summary>
        public const string ListLohnlaufJanuarPropertyName = "ListLohnlaufJanuar";
        public const string VisibiltyToolbarJanuarPropertyName = "VisibiltyToolbarJanuar";
        public const string ListLohnlaufFebruarPropertyName = "ListLohnlaufFebruar";
        public const string VisibiltyToolbarFebruarPropertyName = "VisibiltyToolbarFebruar";
        public const string ListLohnlaufMaerzPropertyName = "ListLohnlaufMaerz";
        public const string VisibiltyToolbarMaerzPropertyName = "VisibiltyToolbarMaerz";
        public const string ListLohnlaufAprilPropertyName = "ListLohnlaufApril";
        public const string VisibiltyToolbarAprilPropertyName = "VisibiltyToolbarApril";
        public const string ListLohnlaufMaiPropertyName = "ListLohnlaufMai";
        public const string VisibiltyToolbarMaiPropertyName = "VisibiltyToolbarMai";
        public const string ListLohnlaufJuniPropertyName = "ListLohnlaufJuni";
        public const string VisibiltyToolbarJuniPropertyName = "VisibiltyToolbarJuni";
        public const string ListLohnlaufJuliPropertyName = "ListLohnlaufJuli";
        public const string VisibiltyToolbarJuliPropertyName = "VisibiltyToolbarJuli";
        public const string ListLohnlaufAugustPropertyName = "ListLohnlaufAugust";
        public const string VisibiltyToolbarAugustPropertyName = "VisibiltyToolbarAugust";
        public const string ListLohnlaufSeptemberPropertyName = "ListLohnlaufSeptember";
        public const string VisibiltyToolbarSeptemberPropertyName = "VisibiltyToolbarSeptember";
        public const string ListLohnlaufOktoberPropertyName = "ListLohnlaufOktober";
        public const string VisibiltyToolbarOktoberPropertyName = "VisibiltyToolbarOktober";
        public const string ListLohnlaufNovemberPropertyName = "ListLohnlaufNovember";
        public const string VisibiltyToolbarNovemberPropertyName = "VisibiltyToolbarNovember";
        public const string ListLohnlaufDezemberPropertyName = "ListLohnlaufDezember";
        public const string VisibiltyToolbarDezemberPropertyName = "VisibiltyToolbarDezember";
        /// <summary>
        /// Raised when the print menu label switches between the plain label and the label with the
        /// year.
        /// </summary>
        public const string MenuTextDruckLohnkontoPropertyName = "MenuTextDruckLohnkonto";

        #endregion

        /// <summary>
        /// Only SelektionLohnjahr reads this value, and it uses it to seed the selected year.
        /// Changing it afterwards does not reload anything.
        /// </summary>
        private int _startKalenderjahr;
        /// <summary>
        /// Zero, the default, counts as no employee. The year setter and the account read both skip
        /// their work while this is 0.
        /// </summary>
        private int _startMitarbeiterID;
        /// <summary>
        /// Zero counts as no year selected. OnLoaded picks a year only in this state, and AOCleanup
        /// puts it back to 0.
        /// </summary>
        private int _selectedLohnjahr;
        /// <summary>
        /// Lower bound for the year selector. It is written only when the client has more than one
        /// payroll year; otherwise it keeps whatever value it had before.
        /// </summary>
        private int _minimumLohnjahr;
        /// <summary>
        /// Upper bound for the year selector, set together with the minimum from the same sorted
        /// list of years.
        /// </summary>
        private int _maximumLohnjahr;
        /// <summary>
        /// Null until the first successful read and again after AOCleanup. The print check treats
        /// null the same as an empty list.
        /// </summary>
        private List<AALStrukMitarbeiterLohnkonto> _listMitarbeiterLohnKonto;

        // Neue Hintergrundfelder
        private Visibility _visibilityAuswahlLohnjahr = Visibility.Collapsed;

        // Neue Hintergrundfelder
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _listLohnlaufJanuar = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        /// <summary>
        /// Each month's toolbar starts hidden. It becomes visible only after a read finds at least
        /// one run for that period.
        /// </summary>
        private Visibility _visibiltyToolbarJanuar = Visibility.Collapsed;
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _listLohnlaufFebruar = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        private Visibility _visibiltyToolbarFebruar = Visibility.Collapsed;
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _listLohnlaufMaerz = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        private Visibility _visibiltyToolbarMaerz = Visibility.Collapsed;
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _listLohnlaufApril = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        private Visibility _visibiltyToolbarApril = Visibility.Collapsed;
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _listLohnlaufMai = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        private Visibility _visibiltyToolbarMai = Visibility.Collapsed;
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _listLohnlaufJuni = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        private Visibility _visibiltyToolbarJuni = Visibility.Collapsed;
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _listLohnlaufJuli = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        private Visibility _visibiltyToolbarJuli = Visibility.Collapsed;
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _listLohnlaufAugust = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        private Visibility _visibiltyToolbarAugust = Visibility.Collapsed;
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _listLohnlaufSeptember = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        private Visibility _visibiltyToolbarSeptember = Visibility.Collapsed;
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _ListLohnlaufOktober = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        private Visibility _visibiltyToolbarOktober = Visibility.Collapsed;
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _listLohnlaufNovember = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        private Visibility _visibiltyToolbarNovember = Visibility.Collapsed;
        private ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> _listLohnlaufDezember = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>();
        private Visibility _visibiltyToolbarDezember = Visibility.Collapsed;
        /// <summary>
        /// Empty until a year is set for the first time. From then on, the year setter writes
        /// either the plain label or the label followed by the year.
        /// </summary>
        private string _menuTextDruckLohnkonto = string.Empty;


        /// <summary>
        /// Each command is bound to its handler here. LohnkontoDruckCommand also gets a can-execute
        /// check that asks for a non-empty account list.
        /// </summary>
        public UCMitarbeiterLohnKontoViewModel()
        {
            // The payslip command must exist before any read runs, because
            // MitarbeiterLohnabrechungProPeriode stores this instance in every menu entry it
            // builds.
            GridCustomUnboundColumnDataCommand = new RelayCommand<GridColumnDataEventArgs>(CustomUnboundColumnData);
            LohnabrechnungDruckCommand = new RelayCommand<AALStrukMitarbeiterLohnkontoMonat>(LohnabrechnungDruckExecute);
            // Passing the can-execute method lets the view disable the account print while no rows
            // have been read.
            LohnkontoDruckCommand = new RelayCommand(LohnkontoDruckExecute, LohnkontoDruckCanExecute);
            // Loaded is routed through a command so that the year selection starts only once the
            // view is shown, after the start values have been set.
            LoadedCommand = new RelayCommand(OnLoaded);
        }

        #region Properties

        /// <summary>
        /// Holds the year that OnLoaded selects when no year is chosen yet. Setting it stores the
        /// value and notifies, but it does not start a read.
        /// </summary>
        public int StartKalenderJahr
        {
            get => _startKalenderjahr;
            set
            {
                // The equality guard skips the notification when the value is unchanged. Every
                // setter below follows the same pattern.
                if (_startKalenderjahr == value)
                    return;
                _startKalenderjahr = value;
                OnPropertyChanged(StartKalenderJahrPropertyName);
            }
        }

        /// <summary>
        /// Setting the employee alone starts no read. Only a change of SelectedLohnjahr does, so
        /// this value has to be in place before the year changes.
        /// </summary>
        public int StartMitarbeiterID
        {
            get => _startMitarbeiterID;
            set
            {
                if (_startMitarbeiterID == value)
                    return;
                _startMitarbeiterID = value;
                OnPropertyChanged(StartMitarbeiterIDPropertyName);
            }
        }

        // Neue Definitionen
        public Visibility VisibilityAuswahlLohnjahr
        {
            // Bound to the visibility of the year selector. SelektionLohnjahr hides the selector
            // first and shows it only when more than one payroll year exists.
            get => _visibilityAuswahlLohnjahr;
            set
            {
                if (_visibilityAuswahlLohnjahr == value)
                    return;
                _visibilityAuswahlLohnjahr = value;
                OnPropertyChanged(VisibilityAuswahlLohnjahrPropertyName);
            }
        }

        /// <summary>
        /// Reading the same year again needs a different value in between, because the guard
        /// returns early when nothing changes. For example, setting 2023 while 2023 is already
        /// selected reads nothing.
        /// </summary>
        public int SelectedLohnjahr
        {
            get => _selectedLohnjahr;
            set
            {
                if (_selectedLohnjahr == value)
                    return;
                _selectedLohnjahr = value;
                // The setter does more than store the year. When both the year and
                // StartMitarbeiterID are above zero, it reads the employee's account straight
                // away, so StartMitarbeiterID has to be set before the year for the first read to
                // happen.
                OnPropertyChanged(SelectedLohnjahrPropertyName);

                // The print menu text is reset to the plain label first. If the new year is 0 or
                // no employee is set, the menu then shows no stale year.
                MenuTextDruckLohnkonto = AOResource.TXT_Lohnkonto;
                if (SelectedLohnjahr > 0 && StartMitarbeiterID > 0)
                {
                    // The read runs inside the setter, so the assignment returns only after the
                    // database work and the grid and menu rebuild have finished. Errors are logged
                    // inside the read and are not passed back to the caller.
                    MitarbeiterLohnkontoLesen(SelectedLohnjahr, StartMitarbeiterID);
                    // The year is added to the menu label only after the read has run. Example:
                    // year 2023 gives the label text followed by " 2023".
                    MenuTextDruckLohnkonto = AOResource.TXT_Lohnkonto + " " + SelectedLohnjahr.ToString();
                }
            }
        }

        /// <summary>
        /// Bound as the lowest year the selector offers.
        /// </summary>
        public int MinimumLohnjahr
        {
            get => _minimumLohnjahr;
            set
            {
                if (_minimumLohnjahr == value)
                    return;
                _minimumLohnjahr = value;
                OnPropertyChanged(MinimumLohnjahrPropertyName);
            }
        }

        /// <summary>
        /// Bound as the highest year the selector offers.
        /// </summary>
        public int MaximumLohnjahr
        {
            get => _maximumLohnjahr;
            set
            {
                if (_maximumLohnjahr == value)
                    return;
                _maximumLohnjahr = value;
                OnPropertyChanged(MaximumLohnjahrPropertyName);
            }
        }

        /// <summary>
        /// The list is replaced as a whole and never changed in place. Each new read therefore
        /// hands the grid a fresh list and raises a single notification.
        /// </summary>
        public List<AALStrukMitarbeiterLohnkonto> ListMitarbeiterLohnKonto
        {
            get => _listMitarbeiterLohnKonto;
            set
            {
                // The check compares references. Each read builds a new list, so every successful
                // read notifies, even when the rows look the same as before.
                if (_listMitarbeiterLohnKonto == value)
                    return;
                _listMitarbeiterLohnKonto = value;
                OnPropertyChanged(ListMitarbeiterLohnKontoPropertyName);
                // Tells the view to ask LohnkontoDruckCanExecute again, so the print entry turns
                // on or off together with the new list.
                LohnkontoDruckCommand?.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Runs of period 1. The read clears and fills this collection in place and may swap it for
        /// a sorted copy through this setter, so views must bind to the property and not keep the
        /// instance.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufJanuar
        {
            get => _listLohnlaufJanuar;
            set
            {
                if (_listLohnlaufJanuar == value)
                    return;
                _listLohnlaufJanuar = value;
                OnPropertyChanged(ListLohnlaufJanuarPropertyName);
            }
        }

        /// <summary>
        /// Visible when period 1 has at least one run, and collapsed otherwise.
        /// </summary>
        public Visibility VisibiltyToolbarJanuar
        {
            get => _visibiltyToolbarJanuar;
            set
            {
                if (_visibiltyToolbarJanuar == value)
                    return;
                _visibiltyToolbarJanuar = value;
                OnPropertyChanged(VisibiltyToolbarJanuarPropertyName);
            }
        }

        /// <summary>
        /// Runs of period 2, cleared, filled and sorted the same way as the January list.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufFebruar
        {
            get => _listLohnlaufFebruar;
            set
            {
                if (_listLohnlaufFebruar == value)
                    return;
                _listLohnlaufFebruar = value;
                OnPropertyChanged(ListLohnlaufFebruarPropertyName);
            }
        }

        /// <summary>
        /// Visible only when period 2 has runs.
        /// </summary>
        public Visibility VisibiltyToolbarFebruar
        {
            get => _visibiltyToolbarFebruar;
            set
            {
                if (_visibiltyToolbarFebruar == value)
                    return;
                _visibiltyToolbarFebruar = value;
                OnPropertyChanged(VisibiltyToolbarFebruarPropertyName);
            }
        }

        /// <summary>
        /// Runs of period 3. A month with several runs is swapped for a copy sorted by run number.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufMaerz
        {
            get => _listLohnlaufMaerz;
            set
            {
                if (_listLohnlaufMaerz == value)
                    return;
                _listLohnlaufMaerz = value;
                OnPropertyChanged(ListLohnlaufMaerzPropertyName);
            }
        }

        /// <summary>
        /// Visible only when period 3 has runs.
        /// </summary>
        public Visibility VisibiltyToolbarMaerz
        {
            get => _visibiltyToolbarMaerz;
            set
            {
                if (_visibiltyToolbarMaerz == value)
                    return;
                _visibiltyToolbarMaerz = value;
                OnPropertyChanged(VisibiltyToolbarMaerzPropertyName);
            }
        }

        /// <summary>
        /// Runs of period 4.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufApril
        {
            get => _listLohnlaufApril;
            set
            {
                if (_listLohnlaufApril == value)
                    return;
                _listLohnlaufApril = value;
                OnPropertyChanged(ListLohnlaufAprilPropertyName);
            }
        }

        /// <summary>
        /// Visible only when period 4 has runs.
        /// </summary>
        public Visibility VisibiltyToolbarApril
        {
            get => _visibiltyToolbarApril;
            set
            {
                if (_visibiltyToolbarApril == value)
                    return;
                _visibiltyToolbarApril = value;
                OnPropertyChanged(VisibiltyToolbarAprilPropertyName);
            }
        }

        /// <summary>
        /// Runs of period 5.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufMai
        {
            get => _listLohnlaufMai;
            set
            {
                if (_listLohnlaufMai == value)
                    return;
                _listLohnlaufMai = value;
                OnPropertyChanged(ListLohnlaufMaiPropertyName);
            }
        }

        /// <summary>
        /// Visible only when period 5 has runs.
        /// </summary>
        public Visibility VisibiltyToolbarMai
        {
            get => _visibiltyToolbarMai;
            set
            {
                if (_visibiltyToolbarMai == value)
                    return;
                _visibiltyToolbarMai = value;
                OnPropertyChanged(VisibiltyToolbarMaiPropertyName);
            }
        }

        /// <summary>
        /// Runs of period 6.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufJuni
        {
            get => _listLohnlaufJuni;
            set
            {
                if (_listLohnlaufJuni == value)
                    return;
                _listLohnlaufJuni = value;
                OnPropertyChanged(ListLohnlaufJuniPropertyName);
            }
        }

        /// <summary>
        /// Visible only when period 6 has runs.
        /// </summary>
        public Visibility VisibiltyToolbarJuni
        {
            get => _visibiltyToolbarJuni;
            set
            {
                if (_visibiltyToolbarJuni == value)
                    return;
                _visibiltyToolbarJuni = value;
                OnPropertyChanged(VisibiltyToolbarJuniPropertyName);
            }
        }

        /// <summary>
        /// Runs of period 7.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufJuli
        {
            get => _listLohnlaufJuli;
            set
            {
                if (_listLohnlaufJuli == value)
                    return;
                _listLohnlaufJuli = value;
                OnPropertyChanged(ListLohnlaufJuliPropertyName);
            }
        }

        /// <summary>
        /// Visible only when period 7 has runs.
        /// </summary>
        public Visibility VisibiltyToolbarJuli
        {
            get => _visibiltyToolbarJuli;
            set
            {
                if (_visibiltyToolbarJuli == value)
                    return;
                _visibiltyToolbarJuli = value;
                OnPropertyChanged(VisibiltyToolbarJuliPropertyName);
            }
        }

        /// <summary>
        /// Runs of period 8.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufAugust
        {
            get => _listLohnlaufAugust;
            set
            {
                if (_listLohnlaufAugust == value)
                    return;
                _listLohnlaufAugust = value;
                OnPropertyChanged(ListLohnlaufAugustPropertyName);
            }
        }

        /// <summary>
        /// Visible only when period 8 has runs.
        /// </summary>
        public Visibility VisibiltyToolbarAugust
        {
            get => _visibiltyToolbarAugust;
            set
            {
                if (_visibiltyToolbarAugust == value)
                    return;
                _visibiltyToolbarAugust = value;
                OnPropertyChanged(VisibiltyToolbarAugustPropertyName);
            }
        }

        /// <summary>
        /// Runs of period 9.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufSeptember
        {
            get => _listLohnlaufSeptember;
            set
            {
                if (_listLohnlaufSeptember == value)
                    return;
                _listLohnlaufSeptember = value;
                OnPropertyChanged(ListLohnlaufSeptemberPropertyName);
            }
        }

        /// <summary>
        /// Visible only when period 9 has runs.
        /// </summary>
        public Visibility VisibiltyToolbarSeptember
        {
            get => _visibiltyToolbarSeptember;
            set
            {
                if (_visibiltyToolbarSeptember == value)
                    return;
                _visibiltyToolbarSeptember = value;
                OnPropertyChanged(VisibiltyToolbarSeptemberPropertyName);
            }
        }

        /// <summary>
        /// Runs of period 10. The getter and setter use the backing field declared for it above.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufOktober
        {
            get => _ListLohnlaufOktober;
            set
            {
                if (_ListLohnlaufOktober == value)
                    return;
                _ListLohnlaufOktober = value;
                OnPropertyChanged(ListLohnlaufOktoberPropertyName);
            }
        }

        /// <summary>
        /// Visible only when period 10 has runs.
        /// </summary>
        public Visibility VisibiltyToolbarOktober
        {
            get => _visibiltyToolbarOktober;
            set
            {
                if (_visibiltyToolbarOktober == value)
                    return;
                _visibiltyToolbarOktober = value;
                OnPropertyChanged(VisibiltyToolbarOktoberPropertyName);
            }
        }

        /// <summary>
        /// Runs of period 11.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufNovember
        {
            get => _listLohnlaufNovember;
            set
            {
                if (_listLohnlaufNovember == value)
                    return;
                _listLohnlaufNovember = value;
                OnPropertyChanged(ListLohnlaufNovemberPropertyName);
            }
        }

        /// <summary>
        /// Visible only when period 11 has runs.
        /// </summary>
        public Visibility VisibiltyToolbarNovember
        {
            get => _visibiltyToolbarNovember;
            set
            {
                if (_visibiltyToolbarNovember == value)
                    return;
                _visibiltyToolbarNovember = value;
                OnPropertyChanged(VisibiltyToolbarNovemberPropertyName);
            }
        }

        /// <summary>
        /// Runs of period 12.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterLohnkontoMonat> ListLohnlaufDezember
        {
            get => _listLohnlaufDezember;
            set
            {
                if (_listLohnlaufDezember == value)
                    return;
                _listLohnlaufDezember = value;
                OnPropertyChanged(ListLohnlaufDezemberPropertyName);
            }
        }

        /// <summary>
        /// Visible only when period 12 has runs.
        /// </summary>
        public Visibility VisibiltyToolbarDezember
        {
            get => _visibiltyToolbarDezember;
            set
            {
                if (_visibiltyToolbarDezember == value)
                    return;
                _visibiltyToolbarDezember = value;
                OnPropertyChanged(VisibiltyToolbarDezemberPropertyName);
            }
        }

        /// <summary>
        /// Label of the account print menu entry. Only the year setter writes it.
        /// </summary>
        public string MenuTextDruckLohnkonto
        {
            get => _menuTextDruckLohnkonto;
            set
            {
                if (_menuTextDruckLohnkonto == value)
                    return;
                _menuTextDruckLohnkonto = value;
                OnPropertyChanged(MenuTextDruckLohnkontoPropertyName);
            }
        }
        #endregion


        #region Ereignishandler

        /// <summary>
        /// Ereignishandler für das Loaded Ereignis
        /// </summary>
        private void OnLoaded()
        {
            // An exception from the year selection, or from the read it sets off, is logged here
            // instead of reaching the view.
            try
            {
                // Wenn das Lohnjahr noch nicht selektiert ist
                if (SelectedLohnjahr == 0)
                {
                    // This sets SelectedLohnjahr, and the property setter then triggers the
                    // account read.
                    SelektionLohnjahr();
                }

            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception, so the log shows the root cause
                // and not a wrapping exception. The same logging call is used in every catch block
                // of this class.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }


        #region Datenraster

        /// <summary>
        /// This fills the unbound "Total" column with the sum of the twelve monthly amounts of the
        /// row.
        /// </summary>
        private void CustomUnboundColumnData(GridColumnDataEventArgs e)
        {
            // A null argument is ignored, and nothing is logged for it.
            if (e != null)
            {
                try
                {
                    // IsGetData means the grid is reading a value. When the grid writes a value
                    // back, or asks for any column other than "Total", nothing is done here.
                    if ((e.IsGetData) && (e.Column.FieldName == "Total"))
                    {
                        // The value is cleared first, so that if a conversion fails and is logged,
                        // the cell stays empty and does not show a partial sum.
                        e.Value = null;

                        // Convert.ToDecimal turns a null field into 0, so a month with no amount
                        // counts as zero. Example: January 100.00, February 50.00 and all other
                        // months empty give a total of 150.00.
                        decimal _january = Convert.ToDecimal(e.GetListSourceFieldValue("BetragJanuar"));
                        decimal _february = Convert.ToDecimal(e.GetListSourceFieldValue("BetragFebruar"));
                        decimal _march = Convert.ToDecimal(e.GetListSourceFieldValue("BetragMaerz"));
                        decimal _april = Convert.ToDecimal(e.GetListSourceFieldValue("BetragApril"));
                        decimal _may = Convert.ToDecimal(e.GetListSourceFieldValue("BetragMai"));
                        decimal _june = Convert.ToDecimal(e.GetListSourceFieldValue("BetragJuni"));
                        decimal _july = Convert.ToDecimal(e.GetListSourceFieldValue("BetragJuli"));
                        decimal _august = Convert.ToDecimal(e.GetListSourceFieldValue("BetragAugust"));
                        decimal _september = Convert.ToDecimal(e.GetListSourceFieldValue("BetragSeptember"));
                        decimal _october = Convert.ToDecimal(e.GetListSourceFieldValue("BetragOktober"));
                        decimal _november = Convert.ToDecimal(e.GetListSourceFieldValue("BetragNovember"));
                        decimal _december = Convert.ToDecimal(e.GetListSourceFieldValue("BetragDezember"));

                        // The sum is done in decimal arithmetic, so cent amounts add up exactly.
                        // For example, 0.10 in each of the twelve months gives 1.20.
                        e.Value = _january + _february + _march + _april + _may + _june + _july + _august + _september + _october + _november + _december;
                    }
                }
                catch (Exception ex)
                {
                    // A failed conversion lands here, for example a text field that is not a
                    // number. The cell then keeps the null set above.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                }
            }
        }

        #endregion

        #region LohnabrechnungDruck

        /// <summary>
        /// Ereignishandler für die Funktion LohnabrechungDruck
        /// </summary>
        private void LohnabrechnungDruckExecute(AALStrukMitarbeiterLohnkontoMonat pSelectetMitarbeiterLohnkontoMonat)
        {
            // The print is dropped when no month entry is passed or the entry carries no payroll
            // record. Nothing is logged in that case.
            bool _abortAction = false;

            try
            {
                // Either condition alone stops the print. Entries built by
                // MitarbeiterLohnabrechungProPeriode have their record set when they are created,
                // so this check mainly covers a call made without a parameter.
                if ((pSelectetMitarbeiterLohnkontoMonat == null) || (pSelectetMitarbeiterLohnkontoMonat.LohndatenMitarbeiter == null))
                {
                    _abortAction = true;
                }

                // Nach der Prüfung alles OK
                if (!_abortAction)
                {
                    // The wait cursor is reset in finally, so it is also cleared when the preview
                    // throws.
                    AALGlobal.SetMouseCursorToWait();
                    // The run record of the chosen entry is the only input the payslip preview
                    // gets.
                    MitarbeiterLohnabrechnungDruckvorschau(pSelectetMitarbeiterLohnkontoMonat.LohndatenMitarbeiter);
                }
            }
            catch (Exception ex)
            {
                // A failure in the preview is logged, and the cursor is still reset in finally.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                // This also runs on the abort path, where no wait cursor was set before.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// This shows the payslip of a single payroll run for one employee. It does so only if the
        /// user picks a report in the selection dialog.
        /// </summary>
        private void MitarbeiterLohnabrechnungDruckvorschau(AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // A null record shows nothing and logs nothing.
            if (pLohndatenMitarbeiter != null)
            {
                try
                {
                    // The user picks the report layout in a dialog that is limited to the payroll
                    // security object and the payslip report type.
                    var _report = AORETool.ShowAuswahlReport((int)AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn, (int)AMAMOLOReport.AMAMOEnumReportTyp.LOLohnabrechung);
                    // When no report comes back, no payslip data is read and no preview opens.
                    if (_report != null)
                    {
                        // The header is built from the run's own year, period and run number, so
                        // the payslip data is limited to exactly that run.
                        var _lohnkopf = new AMAMOLOLohndatenKopf
                        {
                            AMAKJJahr = pLohndatenMitarbeiter.AMAKJJahr,
                            AMAAPPeriodeID = pLohndatenMitarbeiter.AMAAPPeriodeID,
                            AMALKLaufNr = pLohndatenMitarbeiter.AMALKLaufNr
                        };

                        // The list holds only this one employee record, so the payslip covers only
                        // this employee.
                        var _litsMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter> { pLohndatenMitarbeiter };

                        // Mitarbeiter stays null, so the employee is identified only through the
                        // one-entry run list.
                        var _datenLohnabrechnung = new AALStrukAufrufDatenLohnabrechnung
                        {
                            LohndatenKopf = _lohnkopf,
                            ListLohndatenMitarbeiter = _litsMitarbeiter,
                            Mitarbeiter = null
                        };

                        // The payslip data is built before the preview opens. A failure while
                        // building it leaves no preview and is logged below.
                        _report.DataSource = Lohnabrechnung.GetDatenLohnabrechnung(_datenLohnabrechnung);
                        // The second argument is passed as null for this preview; the account
                        // print passes null in the same place.
                        AORETool.ShowRibbonPrintPreview(_report, null);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                }
            }
        }
        #endregion

        #region LohnkontoDruck

        /// <summary>
        /// This returns true only when the account holds at least one wage-type row. Otherwise
        /// there is nothing to print.
        /// </summary>
        public bool LohnkontoDruckCanExecute()
        {
            // Example: a null list or 0 rows give false, and 1 row or more gives true.
            if ((ListMitarbeiterLohnKonto != null) && (ListMitarbeiterLohnKonto.Count > 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// This prints the account for the whole selected year for the current client and the start
        /// employee.
        /// </summary>
        private void LohnkontoDruckExecute()
        {
            try
            {
                // The wait cursor covers the report dialog and the data read, and finally resets
                // it even when either one throws.
                AALGlobal.SetMouseCursorToWait();

                // The selection describes a single account: the current client, the selected year
                // and the start employee.
                AALStrukRepSelektionLohnkonto pSelektion = new AALStrukRepSelektionLohnkonto();
                // The client is taken from global state at the moment of printing, not when the
                // account was read.
                pSelektion.MandantID = AALGlobal.GLAktuelleMandantenID;
                // The year shown on screen is used, so the printout covers the same year as the
                // grid.
                pSelektion.Kalenderjahr = SelectedLohnjahr;
                // Periods 1 to 12 span the whole calendar year, the same range the on-screen
                // account reads.
                pSelektion.PeriodeIDVon = 1;
                pSelektion.PeriodeIDBis = 12;
                pSelektion.Lohnkonti = 1;
                pSelektion.InklKumulierteWerte = false;
                pSelektion.InklFirmentotal = false;
                // The employee comes from StartMitarbeiterID, the same value that the on-screen
                // read uses.
                pSelektion.MitarbeiterID = StartMitarbeiterID;
                pSelektion.Sortierung = 0;    // 0 = Lohnart 1 = Lohnlaufnummer

                DevExpress.XtraReports.UI.XtraReport _zertifikat = null;
                // The report stays null when the user cancels the selection. In that case nothing
                // is printed.
                _zertifikat = AORETool.ShowAuswahlReport((int)AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn, (int)AMAMOLOReport.AMAMOEnumReportTyp.LOMitarbeiterLohnkonto);
                if (_zertifikat != null)
                {
                    // The report reads its data fresh from this selection and does not reuse the
                    // grid list.
                    _zertifikat.DataSource = MitarbeiterLohnkonto.GetDatenMitarbeiterLohnkonto(pSelektion);
                    AORETool.ShowRibbonPrintPreview(_zertifikat, null);
                }
            }
            catch (Exception ex)
            {
                // A failure in the dialog, the data read or the preview is logged here.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        #endregion
        #endregion
        #region private Methode

        /// <summary>
        /// Selektion der möglichen Lohnjahre
        /// </summary>
        private void SelektionLohnjahr()
        {
            try
            {
                // The year setter below runs MitarbeiterLohnkontoLesen, whose finally resets the
                // cursor before the year list is read here.
                AALGlobal.SetMouseCursorToWait();

                // The year is set before the database is opened. The account of the start year is
                // therefore read even if the year list later fails to load.
                SelectedLohnjahr = StartKalenderJahr;
                // The selector stays collapsed for a single year, because there is nothing to
                // choose.
                VisibilityAuswahlLohnjahr = Visibility.Collapsed;

                // This context serves only the year list. The account read started by the setter
                // above has already opened and disposed its own context.
                using (var _mandantContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The connection is checked before the first query, so a connection problem is
                    // raised here and logged below.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_mandantContext);

                    // All payroll years of the client are read and copied into a list.
                    var _listMandantLohnKalenderjahr = new List<AMAMOLOKalenderjahr>(AMADBLOKalenderjahr.SelectAll(_mandantContext));
                    // Example: a single year leaves the selector hidden and the bounds unchanged,
                    // while three years show the selector and set both bounds.
                    if (_listMandantLohnKalenderjahr != null && _listMandantLohnKalenderjahr.Count > 1)
                    {
                        VisibilityAuswahlLohnjahr = Visibility.Visible;

                        // The years are sorted so that First and Last give the minimum and the
                        // maximum. Example: 2022, 2020, 2021 give the range 2020 to 2022.
                        _listMandantLohnKalenderjahr = new List<AMAMOLOKalenderjahr>(((from o in _listMandantLohnKalenderjahr
                                                                                       orderby o.AMAKJJahr
                                                                                       select o)));

                        // After the sort, First is the lowest year.
                        MinimumLohnjahr = _listMandantLohnKalenderjahr.First().AMAKJJahr;
                        // After the sort, Last is the highest year.
                        MaximumLohnjahr = _listMandantLohnKalenderjahr.Last().AMAKJJahr;
                    }

                }

            }
            catch (Exception ex)
            {
                // A failure in the year list leaves the selector as it was set above, which is
                // collapsed.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Lesen der Lohnartendaten des Mitarbeiters über alle Lohnläufe hinweg
        /// </summary>
        /// <param name="pJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        private void MitarbeiterLohnkontoLesen(int pJahr, int pMitarbeiterID)
        {
            // These stay null unless the read runs, so the grid update at the end does nothing
            // when the read is skipped.
            List<AALStrukLohndatenLA> _ListLohndatenLAGruppiert = null;
            // Base records read for the same employee, year and periods, to be merged into the
            // wage-type list.
            List<AALStrukLohndatenLA> _ListLohndatenBasenGruppiert = null;

            try
            {
                // The wait cursor covers the whole read, and finally resets it.
                AALGlobal.SetMouseCursorToWait();

                // A year or employee of 0 or below skips the read. The grid then keeps what it
                // showed before.
                if ((pJahr > 0) && (pMitarbeiterID > 0))
                {
                    // Periods 1 to 12 cover the whole year; the account print asks for the same
                    // span.
                    int _abrechnungsperiodeVon = 1;
                    int _abrechnungsperiodeBis = 12;

                    // One context serves the wage types, both record reads and the month menus,
                    // and it is disposed when the block ends.
                    using (var _mandantContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // The connection is checked before any query, so a connection failure is
                        // logged and the grid keeps its previous rows.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_mandantContext);

                        // The selection holds the year and the period range. The date bounds are
                        // left empty.
                        AALStrukRepSelektionLohnartenRekap _selektion = new AALStrukRepSelektionLohnartenRekap();
                        _selektion.Kalenderjahr = pJahr;
                        _selektion.PeriodeIDVon = _abrechnungsperiodeVon;
                        _selektion.PeriodeIDBis = _abrechnungsperiodeBis;
                        _selektion.NurBestimmteLohnabrechnungen = false;
                        _selektion.AbrechungsdatumVon = null;
                        _selektion.AbrechungsdatumBis = null;

                        // Alle Lohnarten der Endabrechnung lesen.
                        var _listLohnart = new List<AMAMOLOLohnart>(AMADBLOLohnart.SelectAllIncludeNoTracking(_mandantContext, pJahr));

                        // Datensätze aus der Tabelle (LOHNDATEN_LA) mit der entsprechenden Selektion lesen.
                        _ListLohndatenLAGruppiert = AMADBLOLohndatenLA.SelectLohnkonto(_mandantContext, pMitarbeiterID, _listLohnart, _selektion);

                        // Datensätze aus der Tabelle (LOHNDATEN_BASEN) mit der entsprechenden Selektion lesen.
                        _ListLohndatenBasenGruppiert = AMADBLOLohndatenBasen.SelectLohnkonto(_mandantContext, pMitarbeiterID, _listLohnart, _selektion);

                        // Base records are appended to the wage-type records, so both are grouped
                        // into the one account by the same wage-type number and QST code.
                        _ListLohndatenLAGruppiert.AddRange(_ListLohndatenBasenGruppiert);

                        // Lohnabrechnung nach Perioden lesen
                        if (_ListLohndatenLAGruppiert != null)
                        {
                            // The monthly run menus are rebuilt inside the same context, before
                            // the context is disposed.
                            MitarbeiterLohnabrechungProPeriode(_mandantContext, pJahr, pMitarbeiterID);
                        }
                    }
                }

                // Erst bei vollständiger Selektion die Sicht aufbauen
                if (_ListLohndatenLAGruppiert != null)
                {
                    // The grid list is replaced only after the whole read has succeeded. If an
                    // exception is logged first, the previous account stays visible.
                    ListMitarbeiterLohnKonto = MitarbeiterLohnkontoLesenNachbearbeiten(_ListLohndatenLAGruppiert);
                }

            }
            catch (Exception ex)
            {
                // A failure at any step of the read or the menu rebuild lands here.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                // Runs after both success and failure, so the wait cursor set above never stays
                // active.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Lesen der Menü für den monatliche Lohnabrechnungsdruck
        /// </summary>
        /// <param name="pMandantLohnContext"></param>
        /// <param name="pJahr"></param>
        /// <param name="pMitarbeiterID"></param>
        private void MitarbeiterLohnabrechungProPeriode(AOMandantLohnContextCore pMandantLohnContext, int pJahr, int pMitarbeiterID)
        {
            // A failure here is logged here and does not stop MitarbeiterLohnkontoLesen from
            // building the grid afterwards.
            try
            {
                // Lohnabrechnungen des Mitarbeiters
                var _listLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>(AMADBLOLohndatenMitarbeiter.SelectAll(pMandantLohnContext, pJahr, pMitarbeiterID));
                // All month lists are emptied before they are filled, so runs from a year shown
                // before do not stay behind.
                ListLohnlaufJanuar.Clear();
                ListLohnlaufFebruar.Clear();
                ListLohnlaufMaerz.Clear();
                ListLohnlaufApril.Clear();
                ListLohnlaufMai.Clear();
                ListLohnlaufJuni.Clear();
                ListLohnlaufJuli.Clear();
                ListLohnlaufAugust.Clear();
                ListLohnlaufSeptember.Clear();
                ListLohnlaufOktober.Clear();
                ListLohnlaufNovember.Clear();
                ListLohnlaufDezember.Clear();

                // The list is created fresh from the query result just above.
                if (_listLohndatenMitarbeiter != null)
                {
                    // Each run record becomes one menu entry, and its period number decides which
                    // month it goes into.
                    foreach (AMAMOLOLohndatenMitarbeiter _lohndatenMitarbeiter in _listLohndatenMitarbeiter)
                    {
                        // A new entry is created for every run, so no entry is shared between
                        // months.
                        AALStrukMitarbeiterLohnkontoMonat _menuItem = new AALStrukMitarbeiterLohnkontoMonat();
                        // Example: run 2 in period 3 of 2023 gives the run label, then ": 2 ",
                        // then the period name from the period lookup, then "/2023".
                        _menuItem.Tooltip = AOResource.TXT_Lohnlauf
                                + ": " + _lohndatenMitarbeiter.AMALKLaufNr.ToString()
                                + " "
                                + AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_lohndatenMitarbeiter.AMAAPPeriodeID)
                                + "/"
                                + _lohndatenMitarbeiter.AMAKJJahr.ToString();
                        // The entry name is the surname, a space, and the first name.
                        _menuItem.Name = _lohndatenMitarbeiter.AMALMName + " " + _lohndatenMitarbeiter.AMALMVorname;
                        // Each entry carries the payslip command and its own payroll record, so
                        // clicking the entry prints that exact run.
                        _menuItem.ItemCommand = LohnabrechnungDruckCommand;
                        _menuItem.LohndatenMitarbeiter = _lohndatenMitarbeiter;

                        // Runs are collected in query order first, and each month is sorted
                        // afterwards.
                        switch (_lohndatenMitarbeiter.AMAAPPeriodeID)
                        {
                            case 1:
                                ListLohnlaufJanuar.Add(_menuItem);
                                break;
                            case 2:
                                ListLohnlaufFebruar.Add(_menuItem);
                                break;
                            case 3:
                                ListLohnlaufMaerz.Add(_menuItem);
                                break;
                            case 4:
                                ListLohnlaufApril.Add(_menuItem);
                                break;
                            case 5:
                                ListLohnlaufMai.Add(_menuItem);
                                break;
                            case 6:
                                ListLohnlaufJuni.Add(_menuItem);
                                break;
                            case 7:
                                ListLohnlaufJuli.Add(_menuItem);
                                break;
                            case 8:
                                ListLohnlaufAugust.Add(_menuItem);
                                break;
                            case 9:
                                ListLohnlaufSeptember.Add(_menuItem);
                                break;
                            case 10:
                                ListLohnlaufOktober.Add(_menuItem);
                                break;
                            case 11:
                                ListLohnlaufNovember.Add(_menuItem);
                                break;
                            case 12:
                                ListLohnlaufDezember.Add(_menuItem);
                                break;
                            // Periods outside 1 to 12 get no menu entry.
                            default:
                                break;
                        }
                    }
                    // A month's toolbar is shown only when it has runs. When a month has more than
                    // one run, they are sorted by run number into a new collection, which replaces
                    // the bound list and raises the change.
                    if (ListLohnlaufJanuar != null && ListLohnlaufJanuar.Count > 0)
                    {
                        VisibiltyToolbarJanuar = Visibility.Visible;
                        if (ListLohnlaufJanuar.Count > 1)
                        {
                            // Example: runs numbered 3, 1, 2 become 1, 2, 3. The new collection
                            // goes through the setter, which notifies the view of the replaced
                            // list.
                            ListLohnlaufJanuar = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufJanuar
                                                                                                                orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                                select o)));
                        }
                    }
                    else
                    {
                        // A month without runs is collapsed again, so a toolbar shown for an
                        // earlier year does not stay visible.
                        VisibiltyToolbarJanuar = Visibility.Collapsed;
                    }
                    if (ListLohnlaufFebruar != null && ListLohnlaufFebruar.Count > 0)
                    {
                        VisibiltyToolbarFebruar = Visibility.Visible;
                        if (ListLohnlaufFebruar.Count > 1)
                        {
                            ListLohnlaufFebruar = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufFebruar
                                                                                                                orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                                select o)));
                        }
                    }
                    else
                    {
                        VisibiltyToolbarFebruar = Visibility.Collapsed;
                    }
                    if (ListLohnlaufMaerz != null && ListLohnlaufMaerz.Count > 0)
                    {
                        VisibiltyToolbarMaerz = Visibility.Visible;
                        if (ListLohnlaufMaerz.Count > 1)
                        {
                            ListLohnlaufMaerz = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufMaerz
                                                                                                              orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                              select o)));
                        }
                    }
                    else
                    {
                        VisibiltyToolbarMaerz = Visibility.Collapsed;
                    }
                    if (ListLohnlaufApril != null && ListLohnlaufApril.Count > 0)
                    {
                        VisibiltyToolbarApril = Visibility.Visible;
                        if (ListLohnlaufApril.Count > 1)
                        {
                            ListLohnlaufApril = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufApril
                                                                                                               orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                               select o)));
                        }
                    }
                    else
                    {
                        VisibiltyToolbarApril = Visibility.Collapsed;
                    }
                    if (ListLohnlaufMai != null && ListLohnlaufMai.Count > 0)
                    {
                        VisibiltyToolbarMai = Visibility.Visible;
                        if (ListLohnlaufMai.Count > 1)
                        {
                            ListLohnlaufMai = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufMai
                                                                                                             orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                             select o)));
                        }
                    }
                    else
                    {
                        VisibiltyToolbarMai = Visibility.Collapsed;
                    }
                    if (ListLohnlaufJuni != null && ListLohnlaufJuni.Count > 0)
                    {
                        VisibiltyToolbarJuni = Visibility.Visible;
                        if (ListLohnlaufJuni.Count > 1)
                        {
                            ListLohnlaufJuni = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufJuni
                                                                                                              orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                              select o)));
                        }
                    }
                    else
                    {
                        VisibiltyToolbarJuni = (Visibility.Collapsed);
                    }
                    if (ListLohnlaufJuli != null && ListLohnlaufJuli.Count > 0)
                    {
                        VisibiltyToolbarJuli = Visibility.Visible;
                        if (ListLohnlaufJuli.Count > 1)
                        {
                            ListLohnlaufJuli = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufJuli
                                                                                                              orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                              select o)));
                        }
                    }
                    else
                    {
                        VisibiltyToolbarJuli = Visibility.Collapsed;
                    }
                    if (ListLohnlaufAugust != null && ListLohnlaufAugust.Count > 0)
                    {
                        VisibiltyToolbarAugust = Visibility.Visible;
                        if (ListLohnlaufAugust.Count > 1)
                        {
                            ListLohnlaufAugust = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufAugust
                                                                                                                orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                                select o)));
                        }
                    }
                    else
                    {
                        VisibiltyToolbarAugust = Visibility.Collapsed;
                    }
                    if (ListLohnlaufSeptember != null && ListLohnlaufSeptember.Count > 0)
                    {
                        VisibiltyToolbarSeptember = Visibility.Visible;
                        if (ListLohnlaufSeptember.Count > 1)
                        {
                            ListLohnlaufSeptember = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufSeptember
                                                                                                                   orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                                   select o)));
                        }
                    }
                    else
                    {
                        VisibiltyToolbarSeptember = Visibility.Collapsed;
                    }
                    if (ListLohnlaufOktober != null && ListLohnlaufOktober.Count > 0)
                    {
                        VisibiltyToolbarOktober = Visibility.Visible;
                        if (ListLohnlaufOktober.Count > 1)
                        {
                            ListLohnlaufOktober = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufOktober
                                                                                                                orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                                select o)));
                        }
                    }
                    else
                    {
                        VisibiltyToolbarOktober = (Visibility.Collapsed);
                    }
                    if (ListLohnlaufNovember != null && ListLohnlaufNovember.Count > 0)
                    {
                        VisibiltyToolbarNovember = Visibility.Visible;
                        if (ListLohnlaufNovember.Count > 1)
                        {
                            ListLohnlaufNovember = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufNovember
                                                                                                                 orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                                 select o)));
                        }
                    }
                    else
                    {
                        VisibiltyToolbarNovember = (Visibility.Collapsed);
                    }
                    if (ListLohnlaufDezember != null && ListLohnlaufDezember.Count > 0)
                    {
                        VisibiltyToolbarDezember = Visibility.Visible;
                        if (ListLohnlaufDezember.Count > 1)
                        {
                            ListLohnlaufDezember = new ObservableCollection<AALStrukMitarbeiterLohnkontoMonat>(((from o in ListLohnlaufDezember
                                                                                                                 orderby o.LohndatenMitarbeiter.AMALKLaufNr
                                                                                                                 select o)));
                        }
                    }
                    else
                    {
                        VisibiltyToolbarDezember = (Visibility.Collapsed);
                    }
                }

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Lohnkonto des Mitarbeiters nachbereiten; Lohnlaufdaten verarbeiten
        /// </summary>
        /// <param name="pListLohndatenLAGruppiert"></param>
        private List<AALStrukMitarbeiterLohnkonto> MitarbeiterLohnkontoLesenNachbearbeiten(List<AALStrukLohndatenLA> pListLohndatenLAGruppiert)
        {
            // The list is returned as it was built so far, also when an error is logged along the
            // way.
            List<AALStrukMitarbeiterLohnkonto> _listMitarbeiterLohnKonto = new List<AALStrukMitarbeiterLohnkonto>();
            // Holds the row being created for the current item. It is used only while _neuerSaldo
            // is true.
            AALStrukMitarbeiterLohnkonto _mitarbeiterLohnKonto = null;
            // True when the current item opened a new row, and false when it adds to an existing
            // one.
            bool _neuerSaldo = false;

            try
            {
                _listMitarbeiterLohnKonto.Clear();

                // Items are handled in list order, with wage-type records first and base records
                // after them. Rows therefore appear in the order of their first item.
                foreach (var _item in pListLohndatenLAGruppiert)
                {
                    // A row is matched on the wage-type number and the QST code together. The same
                    // wage type with a different QST code gets its own row.
                    int _index = _listMitarbeiterLohnKonto.FindIndex(x => x.LohnartNr == _item.Lohnart.AMALALohnartNr && x.QSTCode == _item.QSTCode);
                    // Example: three items for wage type 1000 with no QST code, in periods 1, 2
                    // and 1 with 500.00, 500.00 and 20.00, give one row with January 520.00 and
                    // February 500.00.
                    if (_index < 0)
                    {
                        _mitarbeiterLohnKonto = new AALStrukMitarbeiterLohnkonto();
                        // The row keeps the wage-type number as its first matching key for later
                        // items.
                        _mitarbeiterLohnKonto.LohnartNr = _item.Lohnart.AMALALohnartNr;

                        if (_item.Lohnart != null)
                        {
                            // The wage type is cloned so that the row does not share the instance
                            // read from the database.
                            _mitarbeiterLohnKonto.Lohnart = _item.Lohnart.DeepClone<AMAMOLOLohnart>();
                            // The mark is set only when both conditions hold, the gross-wage type
                            // and the flag set to true.
                            if (_mitarbeiterLohnKonto.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn
                                && _mitarbeiterLohnKonto.Lohnart.AMALANichtInBruttolohn == true)
                            {
                                // Only normal wage types that are not part of the gross wage get
                                // the "1)" mark.
                                _mitarbeiterLohnKonto.Kennzeichen = "1)";     // Kennzeichen wird nur bei den normalen Lohnarten Dargestellt
                                                                              // (Das Feld Kennzeichen wird auf der Report verwendet das dieser Text
                                                                              // nicht direkt angezeigt wird.)
                            }
                        }

                        // A QST code that is not empty is added to the label, so rows of the same
                        // wage type can be told apart.
                        if (string.IsNullOrEmpty(_item.QSTCode))
                        {
                            // Without a QST code, the label is the plain wage-type description.
                            _mitarbeiterLohnKonto.LohnartBezeichnung = _item.Lohnart.AMALABezeichnung;
                            if (_item.QSTCode != null)
                            {
                                // The stored code equals the source value here, empty or null
                                // alike, so later items with the same code still match this row.
                                _mitarbeiterLohnKonto.QSTCode = _item.QSTCode.Trim();
                            }
                        }
                        else
                        {
                            // Example: description D and code "A " give the label "D A".
                            _mitarbeiterLohnKonto.LohnartBezeichnung = _item.Lohnart.AMALABezeichnung + " " + _item.QSTCode.Trim();
                            // The code is stored untrimmed, as it came from the source, so the
                            // match above compares equal values.
                            _mitarbeiterLohnKonto.QSTCode = (_item.QSTCode);
                        }

                        // A new row enters the list only inside the period branch below, together
                        // with its first amount.
                        _neuerSaldo = true;
                    }
                    else
                    {
                        // The row already exists and is reached through _index in the switch
                        // below.
                        _neuerSaldo = false;
                    }

                    // An item with a period outside 1 to 12 matches no case. A new row from such
                    // an item is never added, and an existing row stays unchanged.
                    switch (_item.PeriodeID)
                    {
                        case 1:     // Januar
                            if (_neuerSaldo)
                            {
                                // Example: a new row whose first item is January 500.00 holds
                                // 500.00 for January and no amount for the other months.
                                _mitarbeiterLohnKonto.BetragJanuar = _item.TotalBetrag;
                                // The added object is the same instance that _index reaches for
                                // later items, so those items update it in place.
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                // GetValueOrDefault(0) lets an existing row take its first amount
                                // for a month it had no value for yet.
                                _listMitarbeiterLohnKonto[_index].BetragJanuar = _listMitarbeiterLohnKonto[_index].BetragJanuar.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                        case 2:     // Februar
                            if (_neuerSaldo)
                            {
                                _mitarbeiterLohnKonto.BetragFebruar = _item.TotalBetrag;
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                // Example: February 500.00 already stored, plus an item of 20.00,
                                // gives 520.00.
                                _listMitarbeiterLohnKonto[_index].BetragFebruar = _listMitarbeiterLohnKonto[_index].BetragFebruar.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                        case 3:     // März
                            if (_neuerSaldo)
                            {
                                _mitarbeiterLohnKonto.BetragMaerz = _item.TotalBetrag;
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                _listMitarbeiterLohnKonto[_index].BetragMaerz = _listMitarbeiterLohnKonto[_index].BetragMaerz.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                        case 4:     // April
                            if (_neuerSaldo)
                            {
                                _mitarbeiterLohnKonto.BetragApril = _item.TotalBetrag;
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                _listMitarbeiterLohnKonto[_index].BetragApril = _listMitarbeiterLohnKonto[_index].BetragApril.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                        case 5:     // Mai
                            if (_neuerSaldo)
                            {
                                _mitarbeiterLohnKonto.BetragMai = _item.TotalBetrag;
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                _listMitarbeiterLohnKonto[_index].BetragMai = _listMitarbeiterLohnKonto[_index].BetragMai.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                        case 6:     // Juni
                            if (_neuerSaldo)
                            {
                                _mitarbeiterLohnKonto.BetragJuni = _item.TotalBetrag;
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                _listMitarbeiterLohnKonto[_index].BetragJuni = _listMitarbeiterLohnKonto[_index].BetragJuni.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                        case 7:     // Juli
                            if (_neuerSaldo)
                            {
                                _mitarbeiterLohnKonto.BetragJuli = _item.TotalBetrag;
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                _listMitarbeiterLohnKonto[_index].BetragJuli = _listMitarbeiterLohnKonto[_index].BetragJuli.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                        case 8:     // August
                            if (_neuerSaldo)
                            {
                                _mitarbeiterLohnKonto.BetragAugust = _item.TotalBetrag;
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                _listMitarbeiterLohnKonto[_index].BetragAugust = _listMitarbeiterLohnKonto[_index].BetragAugust.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                        case 9:     // September
                            if (_neuerSaldo)
                            {
                                _mitarbeiterLohnKonto.BetragSeptember = _item.TotalBetrag;
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                _listMitarbeiterLohnKonto[_index].BetragSeptember = _listMitarbeiterLohnKonto[_index].BetragSeptember.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                        case 10:    // Oktober
                            if (_neuerSaldo)
                            {
                                _mitarbeiterLohnKonto.BetragOktober = _item.TotalBetrag;
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                _listMitarbeiterLohnKonto[_index].BetragOktober = _listMitarbeiterLohnKonto[_index].BetragOktober.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                        case 11:     // November
                            if (_neuerSaldo)
                            {
                                _mitarbeiterLohnKonto.BetragNovember = _item.TotalBetrag;
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                _listMitarbeiterLohnKonto[_index].BetragNovember = _listMitarbeiterLohnKonto[_index].BetragNovember.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                        case 12:     // Dezember
                            if (_neuerSaldo)
                            {
                                _mitarbeiterLohnKonto.BetragDezember = _item.TotalBetrag;
                                _listMitarbeiterLohnKonto.Add(_mitarbeiterLohnKonto);
                            }
                            else
                            {
                                _listMitarbeiterLohnKonto[_index].BetragDezember = _listMitarbeiterLohnKonto[_index].BetragDezember.GetValueOrDefault(0) + _item.TotalBetrag;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged, and the rows built before the failure are still returned.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            // The caller assigns this list to ListMitarbeiterLohnKonto, which notifies the grid
            // and the print command.
            return _listMitarbeiterLohnKonto;
        }

        #endregion

        #region Interface IAOCleanup
        /// <summary>
        /// Aufgaben beim schliessen des Tabs
        /// </summary>
        public void AOCleanup()
        {
            // Setting null notifies the grid and disables the account print. The month menus keep
            // their entries until the next read clears them.
            ListMitarbeiterLohnKonto = null;
            // Setting the year to 0 triggers no read, because the setter reads only for years
            // above zero. It also makes the next Loaded pick the year again.
            SelectedLohnjahr = 0;

            // Removes every messenger registration held by this instance.
            this.Messenger.UnregisterAll(this);
            // Calls the base deactivation of ObservableRecipient after the view model's own state
            // is reset.
            base.OnDeactivated();
        }
        #endregion
    }
}
