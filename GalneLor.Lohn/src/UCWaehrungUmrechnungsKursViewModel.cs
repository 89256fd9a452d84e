/*
 * Keeps two lists of foreign currencies for exchange-rate entry. ListWaehrungSelektion holds
 * currencies with no stored rate, and ListWaehrungAusgewaehlt holds currencies that have a row in
 * the rate table. Both are built by WaehrungenUmrechnungsKursLesen from the full currency list,
 * minus CHF and minus codes already in the rate table. Buttons and grid drags move items between
 * the lists: adding only flags an item, while removing deletes its rate rows from the client
 * database once CheckWaehrungEntfernen finds no bank account or employee payout using the code.
 * Editing a rate cell saves it at once. Command availability follows collection-change handlers
 * and NurAnzeigen, and a messenger registration made in OnLoaded reloads both lists until
 * AOCleanup drops it.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using DevExpress.Xpf.WindowsUI;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Class UCWaehrungUmrechnungsKursViewModel.
    /// Implements the <see cref="CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient" />
    /// </summary>
    /// <seealso cref="CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient" />
    public class UCWaehrungUmrechnungsKursViewModel : ObservableRecipient, IAOCleanup
    {
        #region Properties - Public

        /// <summary>
        /// The const names are the strings passed to OnPropertyChanged. Every property setter below
        /// follows one pattern: it returns early when the new value equals the stored one, so no
        /// PropertyChanged event fires, and otherwise stores the value and notifies under that
        /// name.
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;
        /// <summary>
        /// Sets and gets the NurAnzeigen property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool NurAnzeigen
        {
            get
            {
                return _nurAnzeigen;
            }

            set
            {
                // The equality check keeps bindings from seeing an event for a value that did not
                // change, for example when SetNurAnzeigen writes false over false on a repeated
                // load.
                if (_nurAnzeigen == value)
                {
                    return;
                }

                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        /// <summary>
        /// NurAnzeigenInvers is kept as the negation of NurAnzeigen only by SetNurAnzeigen. Its own
        /// setter does not touch NurAnzeigen, so assigning either property directly lets the two
        /// drift apart.
        /// </summary>
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers;
        /// <summary>
        /// Sets and gets the NurAnzeigenInvers property.
        /// Changes to that property's value raise the PropertyChanged event. 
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

        public const string TextPropertyName = "Text";
        private string _text = string.Empty;
        /// <summary>
        /// Sets and gets the Text property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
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

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        private string _ButtonTextAendernAnzeigen = string.Empty;
        /// <summary>
        /// Sets and gets the ButtonTextAendernAnzeigen property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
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

        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;
        /// <summary>
        /// Sets and gets the ButtonTextAendernAnzeigenShortcut property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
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

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// The initial font comes from the user configuration once, when the view model is
        /// constructed. A later change to the configuration reaches the view only if this property
        /// is assigned again.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        /// <summary>
        /// Sets and gets the FontFamily property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string FontFamily
        {
            get
            {
                return _fontFamily;
            }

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

        public const string ListWaehrungSelektionPropertyName = "ListWaehrungSelektion";
        /// <summary>
        /// Holds the currencies that have no stored rate. WaehrungenUmrechnungsKursLesen fills it
        /// with items whose Kurs is null and Validierung is false. The remove commands add items
        /// back here after resetting those two fields.
        /// </summary>
        private ObservableCollection<AALStrukKursFW> _listWaehrungSelektion = new ObservableCollection<AALStrukKursFW>();
        /// <summary>
        /// Sets and gets the ListWaehrungSelektion property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ObservableCollection<AALStrukKursFW> ListWaehrungSelektion
        {
            get
            {
                return _listWaehrungSelektion;
            }

            set
            {
                if (_listWaehrungSelektion == value)
                {
                    return;
                }

                _listWaehrungSelektion = value;
                OnPropertyChanged(ListWaehrungSelektionPropertyName);
            }
        }

        public const string ListMultiSelectedPropertyName = "ListMultiSelected";
        /// <summary>
        /// Holds the rows picked on the selection side. Its count alone decides whether the
        /// single-add command can run, and that command moves exactly these items.
        /// </summary>
        private ObservableCollection<AALStrukKursFW> _listMultiSelected = new ObservableCollection<AALStrukKursFW>();
        /// <summary>
        /// Sets and gets the ListMultiSelected property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ObservableCollection<AALStrukKursFW> ListMultiSelected
        {
            get
            {
                return _listMultiSelected;
            }

            set
            {
                if (_listMultiSelected == value)
                {
                    return;
                }

                _listMultiSelected = value;
                OnPropertyChanged(ListMultiSelectedPropertyName);
            }
        }

        public const string ListWaehrungAusgewaehltPropertyName = "ListWaehrungAusgewaehlt";
        /// <summary>
        /// Holds the currencies that have a row in the rate table. Loaded items carry their stored
        /// Kurs and Validierung set to true. A rate edited here is written by
        /// OnCellValueChangedFremdwaehrungsKurs.
        /// </summary>
        private ObservableCollection<AALStrukKursFW> _listWaehrungAusgewaehlt = new ObservableCollection<AALStrukKursFW>();
        /// <summary>
        /// Sets and gets the ListWaehrungAusgewaehlt property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ObservableCollection<AALStrukKursFW> ListWaehrungAusgewaehlt
        {
            get
            {
                return _listWaehrungAusgewaehlt;
            }

            set
            {
                if (_listWaehrungAusgewaehlt == value)
                {
                    return;
                }

                _listWaehrungAusgewaehlt = value;
                OnPropertyChanged(ListWaehrungAusgewaehltPropertyName);
            }
        }

        public const string ListMultiSelectedAusgewaehltPropertyName = "ListMultiSelectedAusgewaehlt";
        /// <summary>
        /// Holds the rows that single removal, drag removal and CheckWaehrungEntfernen work on.
        /// AuswahlWaehrungEntfernenAlleExecute refills it with every chosen item before running the
        /// in-use check.
        /// </summary>
        private ObservableCollection<AALStrukKursFW> _listMultiSelectedAusgewaehlt = new ObservableCollection<AALStrukKursFW>();
        /// <summary>
        /// Sets and gets the ListMultiSelectedAusgewaehlt property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ObservableCollection<AALStrukKursFW> ListMultiSelectedAusgewaehlt
        {
            get
            {
                return _listMultiSelectedAusgewaehlt;
            }

            set
            {
                if (_listMultiSelectedAusgewaehlt == value)
                {
                    return;
                }

                _listMultiSelectedAusgewaehlt = value;
                OnPropertyChanged(ListMultiSelectedAusgewaehltPropertyName);
            }
        }
        #endregion

        #region Relaycommand

        /// <summary>
        /// Runs OnLoaded, which registers for the reload message and fills the lists on first use.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Gets the auswahl waehrung hinzufuegen einer command.
        /// </summary>
        public RelayCommand AuswahlWaehrungHinzufuegenEinerCommand { get; private set; }

        /// <summary>
        /// Gets the auswahl waehrung hinzufuegen alle command.
        /// </summary>
        public RelayCommand AuswahlWaehrungHinzufuegenAlleCommand { get; private set; }

        /// <summary>
        /// Gets the auswahl waehrung entfernen einer command.
        /// </summary>
        public RelayCommand AuswahlWaehrungEntfernenEinerCommand { get; private set; }

        /// <summary>
        /// Gets the auswahl waehrung entfernen alle command.
        /// </summary>
        public RelayCommand AuswahlWaehrungEntfernenAlleCommand { get; private set; }

        /// <summary>
        /// Gets the cell value changed command.
        /// </summary>
        public RelayCommand<CellValueChangedEventArgs> CellValueChangedFremdwaehrungsKursCommand { get; private set; }

        /// <summary>
        /// Gets the start drag selektion command.
        /// </summary>
        public RelayCommand<GridStartDragEventArgs> StartDragSelektionCommand { get; private set; }

        /// <summary>
        /// Gets the start drag ausgewaehlt command.
        /// </summary>
        public RelayCommand<GridStartDragEventArgs> StartDragAusgewaeltCommand { get; private set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Wires the commands to their handlers. The CanExecute delegates are re-evaluated only
        /// when NotifyCanExecuteChanged is called, and the collection-change handlers attached
        /// below make those calls.
        /// </summary>
        public UCWaehrungUmrechnungsKursViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);

            AuswahlWaehrungHinzufuegenEinerCommand = new RelayCommand(AuswahlWaehrungHinzufuegenEinerExecute, AuswahlWaehrungHinzufuegenEinerCanExecute);
            AuswahlWaehrungHinzufuegenAlleCommand = new RelayCommand(AuswahlWaehrungHinzufuegenAlleExecute, AuswahlWaehrungHinzufuegenAlleCanExecute);
            AuswahlWaehrungEntfernenEinerCommand = new RelayCommand(AuswahlWaehrungEntfernenEinerExecute, AuswahlWaehrungEntfernenEinerCanExecute);
            AuswahlWaehrungEntfernenAlleCommand = new RelayCommand(AuswahlWaehrungEntfernenAlleExecute, AuswahlWaehrungEntfernenAlleCanExecute);

            CellValueChangedFremdwaehrungsKursCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChangedFremdwaehrungsKurs);

            // Each handler serves one side of the UI. A change to the selection list or to its
            // multi-selection refreshes both add commands. A change to the chosen list or to its
            // multi-selection refreshes both remove commands.
            ListMultiSelected.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ListMultiSelected_CollectionChanged);
            ListMultiSelectedAusgewaehlt.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ListMultiSelectedAusgewaehlt_CollectionChanged);

            // The full lists are wired to the same handlers as their multi-selections, because
            // moving items changes the counts that the "all" commands test.
            ListWaehrungSelektion.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ListMultiSelected_CollectionChanged);
            ListWaehrungAusgewaehlt.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ListMultiSelectedAusgewaehlt_CollectionChanged);

            // The drag commands have no CanExecute delegate; OnStartDragAusgewaehltGrid blocks a
            // drag by setting CanDrag instead.
            StartDragSelektionCommand = new RelayCommand<GridStartDragEventArgs>(OnStartDragSelektionGrid);
            StartDragAusgewaeltCommand = new RelayCommand<GridStartDragEventArgs>(OnStartDragAusgewaehltGrid);
        }
        #endregion

        #region Events
        private void OnLoaded()
        {
            // Unregistering before registering lets OnLoaded run again without error.
            // WeakReferenceMessenger throws when a recipient registers a second time for the same
            // message type.
            WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this,
              (r, m) =>
              {
                  // Any OnChangedLOAlleDatenUCMainModulViewModelMessage discards both lists and
                  // reads them again from the databases.
                  OnChangedLOAlleDatenNeuLesen();
              });

            try
            {
                // The lists are read only while the selection list is empty, so a second Loaded
                // event keeps the current lists instead of reloading them. After AOCleanup has
                // cleared the lists, the next load reads again.
                if (ListWaehrungSelektion == null || ListWaehrungSelektion.Count == 0)
                {
                    WaehrungenUmrechnungsKursLesen();
                }

                // Permissions are evaluated on every load, so NurAnzeigen reflects the user who is
                // logged in at that moment.
                SetNurAnzeigen();
                AALGlobal.SetMouseCursorToNull();
            }
            catch (Exception _ex)
            {
                // A failure is logged rather than rethrown. The lists may stay partly filled, and
                // NurAnzeigen keeps its previous value if SetNurAnzeigen did not run.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
            }
        }

        private bool AuswahlWaehrungHinzufuegenEinerCanExecute()
        {
            // While NurAnzeigen is true, none of the four move commands can run, whatever is
            // selected.
            if (NurAnzeigen)
            {
                return false;
            }

            // One or more multi-selected rows enable the single add; with none selected the button
            // stays disabled.
            if (ListMultiSelected.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves the multi-selected rows to the chosen list without writing to the database. A
        /// currency gets a rate row only when a Kurs greater than zero is entered later through
        /// OnCellValueChangedFremdwaehrungsKurs.
        /// </summary>
        private void AuswahlWaehrungHinzufuegenEinerExecute()
        {
            if (ListMultiSelected != null)
            {
                // Neuer Eintrag in die MultiSelektion     
                ListMultiSelected.ToList().ForEach(item =>
                {
                    // Validierung true matches the flag that WaehrungenUmrechnungsKursLesen gives
                    // currencies that already have a stored rate.
                    item.Validierung = true;
                });

                ListMultiSelected.ToList().ForEach(item =>
                {
                    ListWaehrungAusgewaehlt.Add(item);
                });

                // Lï¿½sche die Waehrung aus der Selektion
                ListMultiSelected.ToList().ForEach(item =>
                {
                    // Removal goes by item reference, so the same objects now live only in
                    // ListWaehrungAusgewaehlt and keep their state there.
                    ListWaehrungSelektion.Remove(item);
                });
            }
        }

        private bool AuswahlWaehrungHinzufuegenAlleCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            // The add-all command needs at least one currency left on the selection side.
            if (ListWaehrungSelektion != null && ListWaehrungSelektion.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves every currency from the selection to the chosen side in one step. Like the single
        /// add, it only sets flags and writes nothing to the database.
        /// </summary>
        private void AuswahlWaehrungHinzufuegenAlleExecute()
        {
            try
            {
                // The wait cursor is restored in the finally block, so it also resets when the
                // move throws.
                AALGlobal.SetMouseCursorToWait();

                if (ListWaehrungSelektion != null)
                {
                    // Neuer Eintrag in die MultiSelektion     
                    ListWaehrungSelektion.ToList().ForEach(item =>
                    {
                        item.Validierung = true;
                    });

                    ListWaehrungSelektion.ToList().ForEach(item =>
                    {
                        ListWaehrungAusgewaehlt.Add(item);
                    });

                    // Lï¿½sche die Waehrung aus der Selektion
                    ListWaehrungSelektion.ToList().ForEach(item =>
                    {
                        ListWaehrungSelektion.Remove(item);
                    });
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        private bool AuswahlWaehrungEntfernenEinerCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            // The single remove needs at least one multi-selected row on the chosen side.
            if (ListMultiSelectedAusgewaehlt.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the multi-selected chosen currencies. It deletes their rate rows, saves once,
        /// and only then resets the items and moves them back to the selection list. When
        /// CheckWaehrungEntfernen returns false, neither the database nor the lists change.
        /// </summary>
        private void AuswahlWaehrungEntfernenEinerExecute()
        {
            try
            {
                if (ListMultiSelectedAusgewaehlt != null)
                {
                    // The in-use check covers all multi-selected rows, so one currency still in
                    // use blocks the whole batch. For example, selecting EUR and USD while USD is
                    // used by an employee payout removes neither of them.
                    if (CheckWaehrungEntfernen() == true)
                    {
                        using AOMandantLohnContextCore _context = new(AALGlobal.GLDatenbankMandantConnectionString);
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                        // Each deletion gets a new model that carries only the ISO code, and
                        // AMADBLOUmrechnungsKurs.Loeschen receives that model together with the
                        // shared context.
                        foreach (AALStrukKursFW item in ListMultiSelectedAusgewaehlt)
                        {
                            AMAMOLOUmrechnungsKurs _itemUmrechnungsKurs = new AMAMOLOUmrechnungsKurs();
                            _itemUmrechnungsKurs.AMAUKISOCode = item.WrgISOCode;
                            AMADBLOUmrechnungsKurs.Loeschen(_context, _itemUmrechnungsKurs);
                        }

                        // A single SaveChanges commits all deletions. If it throws, the catch logs
                        // the error and the lists stay as they were, because they are updated only
                        // after this call.
                        _ = _context.SaveChanges();

                        // Clearing Kurs and setting Validierung to false returns each item to the
                        // state of a freshly loaded selection item.
                        ListMultiSelectedAusgewaehlt.ToList().ForEach(item =>
                        {
                            item.Kurs = null;
                        });

                        ListMultiSelectedAusgewaehlt.ToList().ForEach(item =>
                        {
                            item.Validierung = false;
                        });

                        // Items are added to the selection before they are removed from the chosen
                        // list, so both steps work from the same ToList snapshot of the
                        // multi-selection.
                        ListMultiSelectedAusgewaehlt.ToList().ForEach(item =>
                        {
                            ListWaehrungSelektion.Add(item);
                        });

                        ListMultiSelectedAusgewaehlt.ToList().ForEach(item =>
                        {
                            ListWaehrungAusgewaehlt.Remove(item);
                        });
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
            }
        }

        private bool AuswahlWaehrungEntfernenAlleCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            // The remove-all command needs at least one chosen currency.
            if (ListWaehrungAusgewaehlt != null && ListWaehrungAusgewaehlt.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes every chosen currency. It first copies all of them into
        /// ListMultiSelectedAusgewaehlt, because CheckWaehrungEntfernen and the deletion loop read
        /// that list, then follows the same delete, save and move sequence as the single remove.
        /// </summary>
        private void AuswahlWaehrungEntfernenAlleExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (ListWaehrungAusgewaehlt != null)
                {
                    // Clearing and refilling the multi-selection raises CollectionChanged, which
                    // refreshes the remove commands along the way.
                    ListMultiSelectedAusgewaehlt.Clear();
                    ListWaehrungAusgewaehlt.ToList().ForEach(item =>
                    {
                        ListMultiSelectedAusgewaehlt.Add(item);
                    });

                    // When any chosen currency is still in use, CheckWaehrungEntfernen shows its
                    // warning, and nothing is deleted or moved.
                    if (CheckWaehrungEntfernen() == true)
                    {
                        using AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                        foreach (AALStrukKursFW item in ListMultiSelectedAusgewaehlt)
                        {
                            AMAMOLOUmrechnungsKurs _itemUmrechnungsKurs = new AMAMOLOUmrechnungsKurs();
                            _itemUmrechnungsKurs.AMAUKISOCode = item.WrgISOCode;
                            AMADBLOUmrechnungsKurs.Loeschen(_context, _itemUmrechnungsKurs);
                        }

                        // All deletions are committed together. The item state and list moves
                        // below run only after a successful save.
                        _ = _context.SaveChanges();

                        ListWaehrungAusgewaehlt.ToList().ForEach(item =>
                        {
                            item.Kurs = null;
                        });

                        ListWaehrungAusgewaehlt.ToList().ForEach(item =>
                        {
                            item.Validierung = false;
                        });

                        ListWaehrungAusgewaehlt.ToList().ForEach(item =>
                        {
                            ListWaehrungSelektion.Add(item);
                        });

                        // Iterates a copy because it removes from ListWaehrungAusgewaehlt itself.
                        // The loop leaves the chosen list empty.
                        ListWaehrungAusgewaehlt.ToList().ForEach(item =>
                        {
                            ListWaehrungAusgewaehlt.Remove(item);
                        });
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Shared by the selection list and its multi-selection. It re-evaluates both add commands
        /// so the buttons follow the current counts.
        /// </summary>
        private void ListMultiSelected_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (ListWaehrungSelektion != null)
            {
                AuswahlWaehrungHinzufuegenEinerCommand.NotifyCanExecuteChanged();
                AuswahlWaehrungHinzufuegenAlleCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Shared by the chosen list and its multi-selection. It re-evaluates both remove commands.
        /// </summary>
        private void ListMultiSelectedAusgewaehlt_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (ListWaehrungAusgewaehlt != null)
            {
                AuswahlWaehrungEntfernenEinerCommand.NotifyCanExecuteChanged();
                AuswahlWaehrungEntfernenAlleCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Called when [cell value changed fremdwaehrungs kurs].
        /// </summary>
        /// <param name="pParameter">The parameter.</param>
        private void OnCellValueChangedFremdwaehrungsKurs(CellValueChangedEventArgs? pParameter)
        {
            // Stores a rate edited in the grid at once, using its own context and save, without
            // waiting for any other action.
            try
            {
                if (pParameter != null)
                {
                    if (pParameter.Row != null)
                    {
                        // Only rows of type AALStrukKursFW are handled; other row objects and a
                        // missing row are ignored.
                        if (pParameter.Row is AALStrukKursFW)
                        {
                            AALStrukKursFW _itemUmrechnungsKurs = (AALStrukKursFW)pParameter.Row;

                            // Only a positive rate is written. A null, zero or negative Kurs stays
                            // in the item but leaves the database row unchanged; for example,
                            // typing 0 over a stored rate keeps the old value in the table.
                            if (_itemUmrechnungsKurs.Kurs != null && _itemUmrechnungsKurs.Kurs > 0)
                            {
                                using AOMandantLohnContextCore _context = new(AALGlobal.GLDatenbankMandantConnectionString);
                                AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                                // The ISO code is the lookup key. The first rate entered for a
                                // newly added currency finds no row and takes the insert branch,
                                // and later edits of that currency find the row and update it.
                                AMAMOLOUmrechnungsKurs? _UmrechnungsKurs_db = AMADBLOUmrechnungsKurs.SelectOne(_context, new AMAMOLOUmrechnungsKurs() { AMAUKISOCode = _itemUmrechnungsKurs.WrgISOCode });

                                if (_UmrechnungsKurs_db != null)
                                {
                                    // The existing entity's Kurs is overwritten in place, and
                                    // AMADBLOUmrechnungsKurs.Update receives the entity as loaded
                                    // from the same context.
                                    _UmrechnungsKurs_db.AMAUKKurs = _itemUmrechnungsKurs.Kurs;
                                    AMADBLOUmrechnungsKurs.Update(_context, _UmrechnungsKurs_db, false);
                                }
                                else
                                {
                                    AMAMOLOUmrechnungsKurs _zuEingegebenMODEL = new AMAMOLOUmrechnungsKurs();
                                    _zuEingegebenMODEL.AMAUKISOCode = _itemUmrechnungsKurs.WrgISOCode;
                                    _zuEingegebenMODEL.AMAUKKurs = _itemUmrechnungsKurs.Kurs;
                                    AMADBLOUmrechnungsKurs.Insert(_context, _zuEingegebenMODEL);
                                }

                                // The insert or update is committed here. A failure is logged, and
                                // the grid keeps showing the entered value.
                                _ = _context.SaveChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
            }
        }
        #endregion

        #region DragDrop Events
        /// <summary>
        /// Sets Validierung to true on every dragged row as the drag from the selection grid
        /// begins, which is the flag the add commands set. The handler does not move rows between
        /// the lists itself.
        /// </summary>
        private void OnStartDragSelektionGrid(GridStartDragEventArgs? pParameter)
        {
            try
            {
                if (pParameter.Manager.DraggingRows != null)
                {
                    foreach (var _item in pParameter.Manager.DraggingRows)
                    {
                        // Only AALStrukKursFW rows are flagged; any other dragged object is
                        // skipped.
                        if (_item is AALStrukKursFW)
                        {
                            ((AALStrukKursFW)_item).Validierung = true;
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Guards a drag out of the chosen grid. The in-use check runs on
        /// ListMultiSelectedAusgewaehlt, and when it fails, setting CanDrag to false cancels the
        /// drag after the warning has been shown.
        /// </summary>
        private void OnStartDragAusgewaehltGrid(GridStartDragEventArgs? pParameter)
        {
            try
            {
                if (CheckWaehrungEntfernen() == false)
                {
                    pParameter.CanDrag = false;
                }
                else
                {
                    // When the check passes, the rate row of every dragged currency is deleted as
                    // soon as the drag starts, and Kurs and Validierung are reset just as the
                    // remove commands do. The rows are not moved between lists here.
                    if (pParameter.Manager.DraggingRows != null)
                    {
                        using AOMandantLohnContextCore _context = new(AALGlobal.GLDatenbankMandantConnectionString);
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_context);
                        foreach (var _item in pParameter.Manager.DraggingRows)
                        {
                            if (_item is AALStrukKursFW)
                            {
                                AALStrukKursFW _UmrechnungsKurs = (AALStrukKursFW)_item;

                                _UmrechnungsKurs.Kurs = null;
                                _UmrechnungsKurs.Validierung = false;

                                AMAMOLOUmrechnungsKurs _dbUmrechnungsKurs = new AMAMOLOUmrechnungsKurs();
                                _dbUmrechnungsKurs.AMAUKISOCode = _UmrechnungsKurs.WrgISOCode;
                                AMADBLOUmrechnungsKurs.Loeschen(_context, _dbUmrechnungsKurs);
                            }
                        }

                        // One SaveChanges commits the deletions for all dragged rows.
                        _ = _context.SaveChanges();
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
            }
        }
        #endregion

        #region Internal - Methods
        /// <summary>
        /// Derives read-only mode from the logged-in user's permission. NurAnzeigen is first reset
        /// to false, then set to true only when GetBenutzerBerechtigung returns
        /// AktivitaetsCode.Aendern for the user's security group and the three numeric arguments,
        /// which are passed as they stand.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            // Reading AAPSGSicherheitsGrID.Value throws when the id is null. OnLoaded then catches
            // the exception, so NurAnzeigenInvers is not updated on that load.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Aendern)
            {
                NurAnzeigen = true;
            }

            // The inverse is set last so that both properties agree after every call.
            NurAnzeigenInvers = !NurAnzeigen;
        }

        /// <summary>
        /// Returns whether the multi-selected chosen currencies may be removed. An ISO code that
        /// CheckExist finds among bank accounts or employee payouts makes the result false and
        /// shows a warning.
        /// </summary>
        private bool CheckWaehrungEntfernen()
        {
            // The result starts as true, so an empty multi-selection allows removal without
            // querying the database.
            bool _returnValue = true;
            try
            {
                if (ListMultiSelectedAusgewaehlt != null)
                {
                    using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_context);
                        foreach (AALStrukKursFW item in ListMultiSelectedAusgewaehlt)
                        {
                            // The loop stops at the first code in use, whether it is found in bank
                            // accounts or in employee payouts. The remaining items are not
                            // checked, because one hit already blocks the whole batch.
                            if (AMADBLOFinanzInstitutKonto.CheckExist(_context, item.WrgISOCode) > 0)
                            {
                                _returnValue = false;
                                break;
                            }
                            if (AMADBLOMitarbeiterAuszahlung.CheckExist(_context, item.WrgISOCode) > 0)
                            {
                                _returnValue = false;
                                break;
                            }
                        }
                    }

                    if (_returnValue == false)
                    {
                        // The cursor is reset before the modal warning, so the dialog does not
                        // appear under a wait cursor that the calling command set.
                        AALGlobal.SetMouseCursorToNull();
                        _ = WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Waehrung_entfernen_nicht_moeglich, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
            }

            return _returnValue;
        }
        #endregion

        #region Internal - MessageBox Events
        /// <summary>
        /// Target of the messenger registration made in OnLoaded. It rebuilds both lists in full,
        /// which discards any unsaved flags on the items.
        /// </summary>
        private void OnChangedLOAlleDatenNeuLesen()
        {
            WaehrungenUmrechnungsKursLesen();
        }
        #endregion

        /// <summary>
        /// Rebuilds both lists. They are cleared before the try block, so a failure later on leaves
        /// them empty or partly filled rather than showing the old content.
        /// </summary>
        private void WaehrungenUmrechnungsKursLesen()
        {
            ListWaehrungSelektion.Clear();
            ListWaehrungAusgewaehlt.Clear();
            try
            {
                AALGlobal.SetMouseCursorToWait();

                // Lies die Gesamte Wï¿½hrungsliste
                List<ASYMOWaehrung>? _listWaehrung = null;
                // The cached global list is copied into a new List, so the removals below do not
                // change the cached list itself.
                if (AALGlobal.GLListWaehrung != null)
                {
                    _listWaehrung = new List<ASYMOWaehrung>(AALGlobal.GLListWaehrung);
                }
                else
                {
                    using AOSystemContextCore? _context = new(AALGlobal.GLDatenbankSystemConnectionString);
                    AOSystemContextCore.CheckDbConnectionOpen(_context);
                    // Without a cache, currencies are read from the system database in the user's
                    // configured language.
                    _listWaehrung = new List<ASYMOWaehrung>(ASYDBWaehrung.SelectAll(_context, AALGlobal.GLBenutzerKonfigurationen.Sprache));
                }

                // entferne CHF falls vorhanden
                if (_listWaehrung != null && _listWaehrung.Count > 0)
                {
                    // CHF is taken out of the full currency list, so it can appear on neither
                    // side.
                    ASYMOWaehrung? _itemWaehrungCHF = _listWaehrung.Where(w => w.ASYWRISOCode == "CHF").FirstOrDefault();
                    if (_itemWaehrungCHF != null)
                    {
                        _ = _listWaehrung.Remove(_itemWaehrungCHF);
                    }
                }

                // Hole die Umrechnungskurse
                List<AMAMOLOUmrechnungsKurs>? _listUmrechnungsKurs = null;
                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);
                    // The stored rates come from the client database, which is a different
                    // connection from the currency list.
                    _listUmrechnungsKurs = new List<AMAMOLOUmrechnungsKurs>(AMADBLOUmrechnungsKurs.SelectAll(_context));
                }

                // entferne CHF falls vorhanden
                if (_listUmrechnungsKurs != null && _listUmrechnungsKurs.Count > 0)
                {
                    // CHF is also dropped from the rate list, so a stored CHF rate never shows up
                    // on the chosen side.
                    AMAMOLOUmrechnungsKurs? _itemUmrechnungsKursCHF = _listUmrechnungsKurs.Where(w => w.AMAUKISOCode == "CHF").FirstOrDefault();
                    if (_itemUmrechnungsKursCHF != null)
                    {
                        _ = _listUmrechnungsKurs.Remove(_itemUmrechnungsKursCHF);
                    }
                }

                /// Entferne Umrechnungskurse aus der Liste der gesamten Wï¿½hrungsliste welche schon in der Umrechnungsvereinbarungliste drin sind
                if (_listUmrechnungsKurs != null && _listUmrechnungsKurs.Count > 0)
                {
                    // Each currency that already has a rate is removed from the full list, so
                    // every code appears in at most one UI list. For example, currencies EUR, USD
                    // and CHF with a stored rate for USD give a selection list of EUR and a chosen
                    // list of USD.
                    foreach (var _itemUmrechnungsKurs in _listUmrechnungsKurs)
                    {
                        ASYMOWaehrung? _itemWaehrung = _listWaehrung.Where(w => w.ASYWRISOCode == _itemUmrechnungsKurs.AMAUKISOCode).FirstOrDefault();
                        if (_itemWaehrung != null)
                        {
                            _ = _listWaehrung.Remove(_itemWaehrung);
                        }
                    }
                }

                // Verchiebe die in den UI Elementen fï¿½r die Selektion
                if (_listWaehrung != null && _listWaehrung.Count > 0)
                {
                    foreach (var _itemWaehrung in _listWaehrung)
                    {
                        // Selection items start with no rate and Validierung false.
                        AALStrukKursFW _newItem = new AALStrukKursFW();
                        _newItem.WrgISOCode = _itemWaehrung.ASYWRISOCode;
                        _newItem.Bezeichnung = _itemWaehrung.ASYWRBezeichnung;
                        _newItem.Kurs = null;
                        _newItem.Validierung = false;

                        // This only creates a collection when the property is null; normally the
                        // constructor's instance, with its CollectionChanged handler, is kept.
                        ListWaehrungSelektion ??= new();

                        ListWaehrungSelektion.Add(_newItem);
                    }
                }

                // Verchiebe die in den UI Elementen fï¿½r die Ausgewï¿½hlten
                if (_listUmrechnungsKurs != null && _listUmrechnungsKurs.Count > 0)
                {
                    foreach (var _itemUmrechnungsKurs in _listUmrechnungsKurs)
                    {
                        AALStrukKursFW _newItem = new AALStrukKursFW();
                        _newItem.WrgISOCode = _itemUmrechnungsKurs.AMAUKISOCode;
                        // The description comes from the rate row's Waehrung reference, not from
                        // the full currency list used for the selection side.
                        _newItem.Bezeichnung = _itemUmrechnungsKurs.Waehrung.ASYWRBezeichnung;
                        _newItem.Kurs = _itemUmrechnungsKurs.AMAUKKurs;
                        // Chosen items carry their stored rate and Validierung true, the same flag
                        // the add commands set.
                        _newItem.Validierung = true;

                        ListWaehrungAusgewaehlt ??= new();

                        ListWaehrungAusgewaehlt.Add(_newItem);
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                // The cursor is reset whether or not the reload succeeded.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Clean up all used ressources and MessageBox registrations
        /// </summary>
        public void AOCleanup()
        {
            // Clearing both lists means the next OnLoaded finds the selection empty and reads
            // everything again.
            ListWaehrungSelektion.Clear();
            ListWaehrungAusgewaehlt.Clear();

            // Drops the reload registration made in OnLoaded, so a later data-changed message no
            // longer rebuilds the lists of this instance.
            WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            Messenger.UnregisterAll(this);
            base.OnDeactivated();
        }
    }
}
