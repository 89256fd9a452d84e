/*
 * Drives the voucher screen of the payroll module. It reads the checked payroll runs of the
 * current calendar year, the payouts ready for booking (grouped by payment order or by kind) and
 * all stored vouchers, and exposes them as observable collections for the grids. Check marks and
 * the run multi-selection enable the two create actions. One opens the create dialog with copies
 * of the selection, the other writes an Anderweitig voucher directly, and both then reread all
 * three lists and notify the payroll processing and payout screens through the messenger.
 * Selecting a voucher recomputes button visibility from its type and status, the client's
 * accounting link and the user's read-only right, and refreshes the voucher commands. OnLoaded
 * must run before anything else, because it registers the messages, applies the right and does the
 * first read; AOCleanup removes the registrations again.
 */
#pragma warning disable IDE0007 // Use implicit type
#pragma warning disable IDE0028 // Collection initialization can be simplified
#pragma warning disable IDE0066 // Convert switch statement to expression

namespace GalneLor.Lohn
{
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
    using DevExpress.Xpf.WindowsUI;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    /// <summary>
    /// This view model lists checked payroll runs and open payouts, creates vouchers from them, and
    /// drives change, print, delete, post, mark as booked, reset and reversal for the selected
    /// voucher. It must be created after the user configuration is loaded, because the font field
    /// reads it on construction.
    /// </summary>
    public class UCBuchungsbelegViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Outcome of the last create or change dialog. StartBuchungsbelegErstellen sets it to true
        /// or false when the dialog closes, and the create and change actions read it directly
        /// after that call to decide whether anything must be reread. It starts null, which none of
        /// the callers treat as confirmed.
        /// </summary>
        private bool? MBuchungsbelegErstellenDialogResult = null;
        /// <summary>
        /// Mode passed to the create dialog: true builds a new voucher from the current selection,
        /// false opens an existing voucher for change. Each caller assigns it just before calling
        /// StartBuchungsbelegErstellen and passes the same value as the argument, so field and
        /// argument agree during a call.
        /// </summary>
        private bool MNeuModus = true;
        private bool MAlleDatenNeuLesen = true;
        #region INPC Properties
        /// <summary>
        /// Each property below pairs a public name constant with a private backing field. The
        /// setter returns early on an equal value and otherwise stores it and raises
        /// PropertyChanged with the constant. A binding is therefore only notified through the
        /// setter, and renaming a property without its constant breaks its updates.
        /// </summary>
        public const string AktuellesKalenderjahrVorhandenPropertyName = "AktuellesKalenderjahrVorhanden";
        private bool _aktuellesKalenderjahrVorhanden = true;

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// Read-only flag for this screen. It starts false and is only set from the user's right in
        /// SetNurAnzeigen, which runs in OnLoaded.
        /// </summary>
        private bool _nurAnzeigen = false;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Starts false like NurAnzeigen, so the pair is only each other's inverse once
        /// SetNurAnzeigen has run.
        /// </summary>
        private bool _nurAnzeigenInvers = false;

        public const string TextPropertyName = "Text";
        /// <summary>
        /// Window title text, which SetTitel fills on each load.
        /// </summary>
        private string _text = string.Empty;

        public const string FontFamilyPropertyName = "FontFamily";
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen!.FontFamily!;

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        /// <summary>
        /// Label of the change button and its shortcut text. SetToolTipText chooses between the
        /// change wording and the show wording from NurAnzeigen.
        /// </summary>
        private string _ButtonTextAendernAnzeigen = string.Empty;

        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;

        public const string ListLohnlaufPropertyName = "ListLohnlauf";
        /// <summary>
        /// Runs offered for booking. It starts as an empty collection, but GetLohnlauf sets it to
        /// null before each read and assigns a new collection only when runs exist. After a load it
        /// can therefore be null, and readers check for that.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenLohnlauf> _listLohnlauf = new System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenLohnlauf>();

        public const string AktuellerLohnlaufPropertyName = "AktuellerLohnlauf";
        private AALStrukBuchenLohnlauf? _aktuellerLohnlauf = null;

        public const string ListLohnlauftMultiSelectedPropertyName = "ListLohnlauftMultiSelected";
        /// <summary>
        /// Runs selected in the run grid. This code only empties it in place with Clear and never
        /// assigns a new collection, so the setter's command refresh runs only when a new
        /// collection is assigned; after a Clear the callers refresh the create commands
        /// themselves.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenLohnlauf> _listLohnlauftMultiSelected = new System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenLohnlauf>();

        public const string ListSelectedLohnlaufPropertyName = "ListSelectedLohnlauf";
        private System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenLohnlauf> _listSelectedLohnlauf = new System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenLohnlauf>();

        public const string ListAuszahlungPropertyName = "ListAuszahlung";
        /// <summary>
        /// Payout groups, each with optional detail lines. Once GetAuszahlungen has read
        /// successfully it is never empty, because a placeholder row is added when nothing is
        /// found.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenAuszahlung> _listAuszahlung = new System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenAuszahlung>();

        public const string ListBuchungsbelegePropertyName = "ListBuchungsbelege";
        /// <summary>
        /// Voucher grid contents. It is null before the first read and also after a read that finds
        /// no voucher, since GetBuchungsbeleg assigns a collection only when at least one voucher
        /// exists.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<AALStrukBuchungsbeleg>? _listBuchungsbelege = null;

        public const string AktuellerBuchungsbelegPropertyName = "AktuellerBuchungsbeleg";
        /// <summary>
        /// Voucher selected in the grid. Always assign it through AktuellerBuchungsbeleg, because
        /// only the setter updates button visibility and command state.
        /// </summary>
        private AALStrukBuchungsbeleg? _aktuellerBuchungsbeleg = null;

        public const string VisibilityButtonAendernPropertyName = "VisibilityButtonAendern";
        /// <summary>
        /// Every voucher button starts hidden. Only the AktuellerBuchungsbeleg setter shows them,
        /// after a voucher has been selected.
        /// </summary>
        private System.Windows.Visibility _visibilityButtonAendern = System.Windows.Visibility.Hidden;

        public const string VisibilityButtonBuchenPropertyName = "VisibilityButtonBuchen";
        private System.Windows.Visibility _visibilityButtonBuchen = System.Windows.Visibility.Hidden;

        public const string VisibilityButtonBuchenDrittePropertyName = "VisibilityButtonBuchenDritte";
        private System.Windows.Visibility _visibilityButtonBuchenDritte = System.Windows.Visibility.Hidden;

        public const string VisibilityButtonLoeschenPropertyName = "VisibilityButtonLoeschen";
        private System.Windows.Visibility _visibilityButtonLoeschen = System.Windows.Visibility.Hidden;

        public const string VisibilityButtonZurueckPropertyName = "VisibilityButtonZurueck";
        private System.Windows.Visibility _visibilityButtonZurueck = System.Windows.Visibility.Hidden;

        public const string VisibilityButtonTelriVelFibuStornoPropertyName = "VisibilityButtonTelriVelFibuStorno";
        private System.Windows.Visibility _visibilityButtonTelriVelFibuStorno = System.Windows.Visibility.Hidden;

        public const string VisibilityButtonDruckenPropertyName = "VisibilityButtonDrucken";
        private System.Windows.Visibility _visibilityButtonDrucken = System.Windows.Visibility.Hidden;
        #endregion
        #region RelayCommand
        /// <summary>
        /// The two selection-change commands have no CanExecute. They exist only to make the create
        /// commands re-evaluate when check boxes in the grids change.
        /// </summary>
        public RelayCommand CellValueSelectionChangedCommand { get; private set; }
        public RelayCommand NodeCheckStateChangedCommand { get; private set; }
        /// <summary>
        /// Runs OnLoaded. Until it has run, the lists hold their initial values, no messages are
        /// received and the read-only right has not been applied.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand BuchungsbelegErstellenCommand { get; private set; }
        public RelayCommand BuchungenAnderweitigErstellenCommand { get; private set; }
        public RelayCommand GenerierteBuchungsbelegeAendernCommand { get; private set; }
        public RelayCommand GridMouseDoubleClickCommand { get; private set; }
        public RelayCommand GenerierteBuchungsbelegeBuchenWizardCommand { get; private set; }
        public RelayCommand GenerierteBuchungsbelegeBuchenDritteCommand { get; private set; }
        public RelayCommand GenerierteBuchungsbelegeLoeschenCommand { get; private set; }
        public RelayCommand GenerierteBuchungsbelegeStornoWizardCommand { get; private set; }
        public RelayCommand GenerierteBuchungsbelegeZurueckCommand { get; private set; }
        public RelayCommand GenerierteBuchungsbelegeDruckenCommand { get; private set; }
        public RelayCommand GenerierteBuchungsbelegeAktualisierenCommand { get; private set; }
        #endregion
        /// <summary>
        /// The constructor only wires commands to their methods. It reads no data and registers no
        /// messages; both happen in OnLoaded. A RelayCommand built without a CanExecute method
        /// reports itself as always executable.
        /// </summary>
        public UCBuchungsbelegViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            // The two create commands share the same enabling rule and differ only in what they
            // do. This one opens the create dialog; the next one writes an Anderweitig voucher
            // without a dialog.
            BuchungsbelegErstellenCommand = new RelayCommand(BuchungsbelegErstellenExecute, BuchungsbelegErstellenCanExecute);
            BuchungenAnderweitigErstellenCommand = new RelayCommand(BuchungenAnderweitigErstellenExecute, BuchungenAnderweitigErstellenCanExecute);
            GenerierteBuchungsbelegeAendernCommand = new RelayCommand(GenerierteBuchungsbelegeAendernExecute, GenerierteBuchungsbelegeAendernCanExecute);
            // A double click opens the same change dialog. It has no CanExecute, so the execute
            // method repeats the status check.
            GridMouseDoubleClickCommand = new RelayCommand(GenerierteBuchungsbelegeAendernExecute);
            // Each voucher command below has its own CanExecute that reads AktuellerBuchungsbeleg.
            // The setter of that property calls NotifyCanExecuteChanged on all of them except the
            // refresh command, which is always enabled.
            GenerierteBuchungsbelegeBuchenWizardCommand = new RelayCommand(GenerierteBuchungsbelegeBuchenWizardExecute, GenerierteBuchungsbelegeBuchenWizardCanExecute);
            GenerierteBuchungsbelegeBuchenDritteCommand = new RelayCommand(GenerierteBuchungsbelegeBuchenDritteExecute, GenerierteBuchungsbelegeBuchenDritteCanExecute);
            GenerierteBuchungsbelegeLoeschenCommand = new RelayCommand(GenerierteBuchungsbelegeLoeschenExecute, GenerierteBuchungsbelegeLoeschenCanExecute);
            GenerierteBuchungsbelegeStornoWizardCommand = new RelayCommand(GenerierteBuchungsbelegeStornoWizardExecute, GenerierteBuchungsbelegeStornoWizardCanExecute);
            GenerierteBuchungsbelegeZurueckCommand = new RelayCommand(GenerierteBuchungsbelegeZurueckExecute, GenerierteBuchungsbelegeZurueckCanExecute);
            GenerierteBuchungsbelegeDruckenCommand = new RelayCommand(GenerierteBuchungsbelegeDruckenExecute, GenerierteBuchungsbelegeDruckenCanExecute);
            GenerierteBuchungsbelegeAktualisierenCommand = new RelayCommand(GenerierteBuchungsbelegeAktualisierenExecute, GenerierteBuchungsbelegeAktualisierenCanExecute);
            CellValueSelectionChangedCommand = new RelayCommand(CellValueSelectionChangedExecute);
            NodeCheckStateChangedCommand = new RelayCommand(NodeCheckStateChangedExecute);
        }
        public bool AktuellesKalenderjahrVorhanden
        {
            get
            {
                return _aktuellesKalenderjahrVorhanden;
            }
            set
            {
                // Equal values return early without a notification. The same guard appears in
                // every setter of this class.
                if (_aktuellesKalenderjahrVorhanden == value)
                {
                    return;
                }

                _aktuellesKalenderjahrVorhanden = value;
                OnPropertyChanged(AktuellesKalenderjahrVorhandenPropertyName);
            }
        }
        /// <summary>
        /// The AktuellerBuchungsbeleg setter reads this flag whenever a voucher is selected.
        /// Changing it later does not redraw the buttons until a voucher is selected again.
        /// </summary>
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
            }
        }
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
        /// <summary>
        /// The same button serves as change button and, in read-only mode, as show button. Only its
        /// label changes here.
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
        public System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenLohnlauf> ListLohnlauf
        {
            get
            {
                return _listLohnlauf;
            }
            set
            {
                // The comparison is by reference, so assigning a new collection notifies the view
                // even when it holds the same runs.
                if (_listLohnlauf == value)
                {
                    return;
                }

                _listLohnlauf = value;
                OnPropertyChanged(ListLohnlaufPropertyName);
            }
        }
        public AALStrukBuchenLohnlauf? AktuellerLohnlauf
        {
            get
            {
                return _aktuellerLohnlauf;
            }
            set
            {
                if (_aktuellerLohnlauf == value)
                {
                    return;
                }
                _aktuellerLohnlauf = value;
                OnPropertyChanged(AktuellerLohnlaufPropertyName);
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenLohnlauf> ListLohnlauftMultiSelected
        {
            get
            {
                return _listLohnlauftMultiSelected;
            }
            set
            {
                // Only a different collection instance passes this guard. Adding or removing items
                // inside the same collection never reaches the command refresh below.
                if (_listLohnlauftMultiSelected == value)
                {
                    return;
                }
                _listLohnlauftMultiSelected = value;
                OnPropertyChanged(ListLohnlauftMultiSelectedPropertyName);
                // Replacing the selection changes what can be created. Both create commands must
                // recheck.
                BuchungsbelegErstellenCommand.NotifyCanExecuteChanged();
                BuchungenAnderweitigErstellenCommand.NotifyCanExecuteChanged();
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenLohnlauf> ListSelectedLohnlauf
        {
            get
            {
                return _listSelectedLohnlauf;
            }
            set
            {
                if (_listSelectedLohnlauf == value)
                {
                    return;
                }

                _listSelectedLohnlauf = value;
                OnPropertyChanged(ListSelectedLohnlaufPropertyName);
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenAuszahlung> ListAuszahlung
        {
            get
            {
                return _listAuszahlung;
            }
            set
            {
                if (_listAuszahlung == value)
                {
                    return;
                }

                _listAuszahlung = value;
                OnPropertyChanged(ListAuszahlungPropertyName);
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<AALStrukBuchungsbeleg>? ListBuchungsbelege
        {
            get
            {
                return _listBuchungsbelege;
            }
            set
            {
                if (_listBuchungsbelege == value)
                {
                    return;
                }

                _listBuchungsbelege = value;
                OnPropertyChanged(ListBuchungsbelegePropertyName);
            }
        }
        /// <summary>
        /// Selected voucher wrapper. The setter does more than store the value: it recomputes all
        /// seven button visibilities and refreshes seven voucher commands. SetFocusBuchungsbeleg
        /// and GetBuchungsbeleg both rely on this side effect.
        /// </summary>
        public AALStrukBuchungsbeleg? AktuellerBuchungsbeleg
        {
            get
            {
                return _aktuellerBuchungsbeleg;
            }
            set
            {
                // The check is by reference. Assigning the same wrapper again returns here and
                // keeps the current visibility, even if NurAnzeigen or the voucher's status has
                // changed meanwhile. The status-changing actions reload the list, which produces
                // new wrappers.
                if (_aktuellerBuchungsbeleg == value)
                {
                    return;
                }
                _aktuellerBuchungsbeleg = value;
                OnPropertyChanged(AktuellerBuchungsbelegPropertyName);

                VisibilityButtonAendern = System.Windows.Visibility.Hidden;
                VisibilityButtonBuchen = System.Windows.Visibility.Hidden;
                VisibilityButtonBuchenDritte = System.Windows.Visibility.Hidden;
                VisibilityButtonLoeschen = System.Windows.Visibility.Hidden;
                VisibilityButtonZurueck = System.Windows.Visibility.Hidden;
                VisibilityButtonTelriVelFibuStorno = System.Windows.Visibility.Hidden;
                VisibilityButtonDrucken = System.Windows.Visibility.Hidden;
                // A null selection, as set by GetBuchungsbeleg before each read, or a wrapper
                // without its voucher leaves every button hidden and every voucher command
                // disabled.
                if (_aktuellerBuchungsbeleg != null && _aktuellerBuchungsbeleg.Buchungsbeleg != null)
                {
                    // Buttons are shown per voucher type and status. Type 10 is a voucher created
                    // from payroll data; type 20 only records that the bookings were made
                    // elsewhere. Status 10 is created, 20 booked, 30 booked in the GalneLor
                    // accounting, and 31 done but not booked there. Every button is hidden first,
                    // so any case not matched below leaves it hidden.
                    if (_aktuellerBuchungsbeleg.Buchungsbeleg.AMABBBuchungsbelgTyp == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Normal)
                    {
                        // Change and print are shown for every Normal voucher whatever its status.
                        // Whether they can be clicked is still decided by CanExecute, so for a
                        // booked voucher the change button is visible but disabled.
                        VisibilityButtonAendern = System.Windows.Visibility.Visible;
                        VisibilityButtonDrucken = System.Windows.Visibility.Visible;
                        // In the read-only view only Change/Show and Print stay visible. The
                        // CanExecute methods do not read NurAnzeigen, so this view relies on the
                        // buttons' visibility alone.
                        if (!NurAnzeigen)
                        {
                            // The client's accounting link decides which booking button appears: 1
                            // shows the posting wizard and 3 shows "booked by third party". Any
                            // other value shows neither.
                            if (AALGlobal.GLMandantLohn!.AMAMLFibuVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungMitGalneLorFinanz)
                            {
                                VisibilityButtonBuchen = System.Windows.Visibility.Visible;
                            }
                            else if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungDritte)
                            {
                                VisibilityButtonBuchenDritte = System.Windows.Visibility.Visible;
                            }
                            // These status checks run in order and each touches different buttons.
                            // Status 10 allows delete, 20 and 31 allow reset, and 30 allows
                            // reversal. Reset and reversal are never visible together.
                            if (_aktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt)
                            {
                                VisibilityButtonLoeschen = System.Windows.Visibility.Visible;
                                VisibilityButtonZurueck = System.Windows.Visibility.Hidden;
                                VisibilityButtonTelriVelFibuStorno = System.Windows.Visibility.Hidden;
                            }
                            // Example: a Normal voucher with status VerbuchtDritte under link
                            // VerknuepfungDritte ends with change, print, BuchenDritte and reset
                            // visible, and delete hidden. Change and BuchenDritte are visible but
                            // disabled, since their CanExecute needs Erstellt.
                            if (_aktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.VerbuchtDritte || _aktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.ErledigtGalneLorFibu)
                            {
                                VisibilityButtonLoeschen = System.Windows.Visibility.Hidden;
                                VisibilityButtonZurueck = System.Windows.Visibility.Visible;
                            }
                            // Example: a Normal voucher with status VerbuchtGalneLorFibu under
                            // link VerknuepfungMitGalneLorFinanz shows change, print, Buchen and
                            // the reversal button. Change and Buchen stay disabled because their
                            // CanExecute requires Erstellt, so reversal and print are the enabled
                            // actions.
                            if (_aktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.VerbuchtGalneLorFibu)
                            {
                                VisibilityButtonLoeschen = System.Windows.Visibility.Hidden;
                                VisibilityButtonTelriVelFibuStorno = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                    else if (_aktuellerBuchungsbeleg.Buchungsbeleg.AMABBBuchungsbelgTyp == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Anderweitig)
                    {
                        VisibilityButtonAendern = System.Windows.Visibility.Hidden;
                        VisibilityButtonBuchen = System.Windows.Visibility.Hidden;
                        VisibilityButtonBuchenDritte = System.Windows.Visibility.Hidden;
                        VisibilityButtonLoeschen = System.Windows.Visibility.Visible;
                        VisibilityButtonZurueck = System.Windows.Visibility.Hidden;
                        VisibilityButtonDrucken = System.Windows.Visibility.Hidden;
                    }
                }

                // Every voucher command's CanExecute reads AktuellerBuchungsbeleg. Without these
                // calls the buttons would keep the enabled state of the previously selected
                // voucher.
                GenerierteBuchungsbelegeAendernCommand.NotifyCanExecuteChanged();
                GenerierteBuchungsbelegeBuchenWizardCommand.NotifyCanExecuteChanged();
                GenerierteBuchungsbelegeBuchenDritteCommand.NotifyCanExecuteChanged();
                GenerierteBuchungsbelegeLoeschenCommand.NotifyCanExecuteChanged();
                GenerierteBuchungsbelegeStornoWizardCommand.NotifyCanExecuteChanged();
                GenerierteBuchungsbelegeZurueckCommand.NotifyCanExecuteChanged();
                GenerierteBuchungsbelegeDruckenCommand.NotifyCanExecuteChanged();
            }
        }
        public System.Windows.Visibility VisibilityButtonAendern
        {
            get
            {
                return _visibilityButtonAendern;
            }
            set
            {
                if (_visibilityButtonAendern == value)
                {
                    return;
                }

                _visibilityButtonAendern = value;
                OnPropertyChanged(VisibilityButtonAendernPropertyName);
            }
        }
        public System.Windows.Visibility VisibilityButtonBuchen
        {
            get
            {
                return _visibilityButtonBuchen;
            }
            set
            {
                if (_visibilityButtonBuchen == value)
                {
                    return;
                }

                _visibilityButtonBuchen = value;
                OnPropertyChanged(VisibilityButtonBuchenPropertyName);
            }
        }
        public System.Windows.Visibility VisibilityButtonBuchenDritte
        {
            get
            {
                return _visibilityButtonBuchenDritte;
            }
            set
            {
                if (_visibilityButtonBuchenDritte == value)
                {
                    return;
                }

                _visibilityButtonBuchenDritte = value;
                OnPropertyChanged(VisibilityButtonBuchenDrittePropertyName);
            }
        }
        public System.Windows.Visibility VisibilityButtonLoeschen
        {
            get
            {
                return _visibilityButtonLoeschen;
            }
            set
            {
                if (_visibilityButtonLoeschen == value)
                {
                    return;
                }

                _visibilityButtonLoeschen = value;
                OnPropertyChanged(VisibilityButtonLoeschenPropertyName);
            }
        }
        public System.Windows.Visibility VisibilityButtonZurueck
        {
            get
            {
                return _visibilityButtonZurueck;
            }
            set
            {
                if (_visibilityButtonZurueck == value)
                {
                    return;
                }

                _visibilityButtonZurueck = value;
                OnPropertyChanged(VisibilityButtonZurueckPropertyName);
            }
        }
        public System.Windows.Visibility VisibilityButtonTelriVelFibuStorno
        {
            get
            {
                return _visibilityButtonTelriVelFibuStorno;
            }
            set
            {
                if (_visibilityButtonTelriVelFibuStorno == value)
                {
                    return;
                }

                _visibilityButtonTelriVelFibuStorno = value;
                OnPropertyChanged(VisibilityButtonTelriVelFibuStornoPropertyName);
            }
        }
        public System.Windows.Visibility VisibilityButtonDrucken
        {
            get
            {
                return _visibilityButtonDrucken;
            }
            set
            {
                if (_visibilityButtonDrucken == value)
                {
                    return;
                }

                _visibilityButtonDrucken = value;
                OnPropertyChanged(VisibilityButtonDruckenPropertyName);
            }
        }
        #region Commands Execute/CanExecute

        /// <summary>
        /// Cancel saves nothing and rereads nothing. It only asks for the window to be closed
        /// through CloseFenster.
        /// </summary>
        private void AbbruchExecute()
        {
            CloseFenster();
        }
        /// <summary>
        /// Creating is allowed when at least one payroll run is multi-selected, or when at least
        /// one payout group or payout line is checked.
        /// </summary>
        public bool BuchungsbelegErstellenCanExecute()
        {
            // The run count is checked first because it is cheap; the payout check walks every
            // group and every detail line. Example: with no run selected and one checked detail
            // line under the other-payouts group, the method still returns true through
            // CheckAuswahlAuszahlungenSelektiert.
            if (ListLohnlauftMultiSelected != null && ListLohnlauftMultiSelected.Count >= 1)
            {
                return true;
            }
            return CheckAuswahlAuszahlungenSelektiert();
        }
        /// <summary>
        /// Opens the create dialog in new mode with the selected runs and the checked payouts.
        /// After a confirmed dialog it rereads all three lists and notifies the other screens. Only
        /// a null run selection stops it, so with no run selected the dialog opens with payouts
        /// alone.
        /// </summary>
        private void BuchungsbelegErstellenExecute()
        {
            try
            {
                if (ListLohnlauftMultiSelected != null)
                {
                    MNeuModus = true;
                    // A copy of the selection is passed, so changes to the selection while the
                    // dialog is open do not affect what is handed to it.
                    StartBuchungsbelegErstellen(new List<AALStrukBuchenLohnlauf>(ListLohnlauftMultiSelected), null, MNeuModus);
                    // StartBuchungsbelegErstellen stores the dialog result in this field. Data is
                    // reread and the other screens are notified only when the user confirmed the
                    // dialog.
                    if (MBuchungsbelegErstellenDialogResult == true)
                    {
                        // The wait cursor covers the full reread of runs, payouts and vouchers
                        // that follows.
                        AALGlobal.SetMouseCursorToWait();
                        AlleDatenLesen();
                        MAlleDatenNeuLesen = true;
                        // ListLohnlauftMultiSelected.Clear in GetLohnlauf does not go through the
                        // property setter. These calls are needed so the create buttons reflect
                        // the now empty selection.
                        BuchungsbelegErstellenCommand.NotifyCanExecuteChanged();
                        BuchungenAnderweitigErstellenCommand.NotifyCanExecuteChanged();

                        // The payroll processing screen and the payout main screen are told to
                        // reread, in the same way as after the Anderweitig create action and after
                        // delete.
                        Messenger.Send(new OnChangedLOLohnlaufUCLohnverarbeitungViewModelMessage());
                        Messenger.Send(new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the innermost exception's text and are not rethrown, so
                // the screen keeps whatever state it had reached. Every catch block in this class
                // follows the same pattern.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            finally
            {
                // The wait cursor set after the dialog is reset here, even when creating or
                // rereading throws.
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// This uses the same rule as BuchungsbelegErstellenCanExecute: at least one run or one
        /// checked payout.
        /// </summary>
        public bool BuchungenAnderweitigErstellenCanExecute()
        {
            if (ListLohnlauftMultiSelected != null && ListLohnlauftMultiSelected.Count >= 1)
            {
                return true;
            }
            return CheckAuswahlAuszahlungenSelektiert();
        }
        /// <summary>
        /// This records the selected runs and payouts as booked elsewhere by creating a type 20
        /// voucher directly, without a dialog.
        /// </summary>
        private void BuchungenAnderweitigErstellenExecute()
        {
            // Both lists stay null until an entry is added, so a null list means no entries. The
            // content code below treats null and empty the same way.
            List<AMAMOLOLohndatenKopf>? lsl = null;
            List<AALStrukBuchenAuszahlung>? la = null;
            if (ListLohnlauftMultiSelected != null)
            {
                foreach (var item in ListLohnlauftMultiSelected)
                {
                    // The list is created on the first run, so an empty run selection leaves lsl
                    // null.
                    if (lsl == null)
                    {
                        lsl = new List<AMAMOLOLohndatenKopf>();
                    }
                    // LohndatenKopf is expected to be set for every listed run. GetLohnlauf always
                    // fills it.
                    lsl.Add(item.LohndatenKopf!);
                }
            }
            if (ListAuszahlung != null)
            {
                la = GetNurSelektierteAuszahlungen();
            }
#pragma warning disable IDE0011 // Add braces
            // GetNurSelektierteAuszahlungen always returns a list, possibly empty. So this block
            // runs whenever ListAuszahlung is set, even when nothing is selected.
            if (lsl != null || la != null)
#pragma warning restore IDE0011 // Add braces
            {
                // Type 20 marks a voucher for bookings done outside this program. It carries no
                // contribution setting and no clearing account. Its voucher number is the resource
                // text, not a running number.
                var bb = new AMAMOLOBuchungsbeleg
                {
                    AMABBBuchungsbelgTyp = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Anderweitig,
                    AMABBBeitragsSteuerung = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegBeitragssteuerung.NichtDefiniert,
                    AMABBBelegdatum = DateTime.Now.Date,
                    AMABBBelegNummer = AOResource.TXT_Buchungen_anderweitig_ausgeloest,
                    AMABBFibuDurchlaufkonto = null
                };
                // The content code follows which lists have entries. For example, two runs and no
                // payouts give 10, no runs and one payout group give 20, and both give 30. If both
                // lists are empty, no code is assigned.
                if (lsl != null && lsl.Count > 0 && (la == null || la.Count == 0))
                {
                    bb.AMABBBelegInhalt = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.NurLohndaten;
                }
                else if (la != null && la.Count > 0 && (lsl == null || lsl.Count == 0))
                {
                    bb.AMABBBelegInhalt = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.NurAuszahlungen;
                }
                else if (lsl != null && lsl.Count > 0 && la != null && la.Count > 0)
                {
                    bb.AMABBBelegInhalt = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.LohndatenUndAuszahlungen;
                }
                // It starts as created, so it can still be deleted. Its status text reads
                // "triggered elsewhere" until it is marked as booked.
                bb.AMABBStatus = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt;
                // The create structure carries the voucher and copies of both selections. A
                // selection that is null leaves its property on the structure unassigned.
                AALStrukBuchungsbelegErstellen bbe = new AALStrukBuchungsbelegErstellen
                {
                    Buchungsbeleg = bb
                };
                if (lsl != null)
                {
                    bbe.ListSelektLohndatenKopf = new List<AMAMOLOLohndatenKopf>(lsl);
                }
                if (la != null)
                {
                    bbe.ListSelektAuszahlungen = new List<AALStrukBuchenAuszahlung>(la);
                }
                bbe.BuchungsbelegTyp = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Anderweitig;
                // AOLOTools creates the voucher; a failure is logged. All three lists are then
                // reread, because the used runs and payouts should no longer be offered for
                // booking, and after a failure the runs and payouts show their stored state again.
                try
                {
                    AOLOTools.BuchungsbelegErstellen(bbe);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
                }
                AlleDatenLesen();
                MAlleDatenNeuLesen = true;
                BuchungsbelegErstellenCommand.NotifyCanExecuteChanged();
                BuchungenAnderweitigErstellenCommand.NotifyCanExecuteChanged();

                // Other screens show the same payroll runs and payouts. They are told to reread so
                // their state matches the new voucher.
                Messenger.Send(new OnChangedLOLohnlaufUCLohnverarbeitungViewModelMessage());
                Messenger.Send(new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());
            }
        }
        /// <summary>
        /// Only a voucher in status 10 (created) can be changed. Booked or reversed vouchers must
        /// first be reset or reversed.
        /// </summary>
        public bool GenerierteBuchungsbelegeAendernCanExecute()
        {
            if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
            {
                if (AktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// The double-click command shares this method but has no CanExecute. That is why the type
        /// and status are checked again here.
        /// </summary>
        private void GenerierteBuchungsbelegeAendernExecute()
        {
            try
            {
                if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
                {
                    // A voucher type other than Normal does nothing. This matters for a double
                    // click on an Anderweitig row, which reaches this method without any
                    // CanExecute check.
                    if (AktuellerBuchungsbeleg.Buchungsbeleg.AMABBBuchungsbelgTyp == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Normal)
                    {
                        // A voucher that is no longer Erstellt is ignored without a message, so
                        // double-clicking a booked voucher does nothing.
                        if (AktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt)
                        {
                            // The context lives for the whole action. It stays open while the
                            // dialog is shown, is reused for the voucher reread afterwards, and is
                            // then disposed by the using block.
                            using (AOMandantLohnContextCore cMla = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(cMla);
                                // The voucher is reread from the database before the dialog opens.
                                // If it was deleted elsewhere, the user sees a not-found message
                                // and no dialog.
                                if (AMADBLOBuchungsbeleg.SelectOne(cMla, AktuellerBuchungsbeleg.Buchungsbeleg) != null)
                                {
                                    MNeuModus = false;
                                    // In edit mode only the voucher is passed. The dialog gets no
                                    // run or payout lists.
                                    StartBuchungsbelegErstellen(null, AktuellerBuchungsbeleg.Buchungsbeleg, MNeuModus);
                                    if (MBuchungsbelegErstellenDialogResult == true)
                                    {
                                        AALGlobal.SetMouseCursorToWait();
                                        // After a change only the voucher list is reread. Runs and
                                        // payouts stay as they were, because the voucher still
                                        // uses the same ones.
                                        GetBuchungsbeleg(cMla);
                                        MAlleDatenNeuLesen = true;
                                    }
                                }
                                else
                                {
                                    AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            finally
            {
                // The cursor is reset here on every path, including a cancelled dialog where no
                // wait cursor was set.
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Posting through the wizard is offered only for created vouchers (status 10).
        /// </summary>
        public bool GenerierteBuchungsbelegeBuchenWizardCanExecute()
        {
            if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
            {
                if (AktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// This opens the posting wizard for the current voucher with the GalneLor accounting
        /// interface. The main module is dimmed while the modal wizard is open.
        /// </summary>
        private void GenerierteBuchungsbelegeBuchenWizardExecute()
        {
            try
            {
                if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
                {
                    // The restore message sits in the finally block, so the main module is
                    // undimmed even if creating the wizard or the reload throws.
                    Messenger.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                    WIAOBuchungsbelegErstellenWizardView fe = new WIAOBuchungsbelegErstellenWizardView();
                    WIAOBuchungsbelegErstellenWizardViewModel? vie = null;
                    // The view may create its own view model in XAML. That instance is reused.
                    // Otherwise a new one is attached, so the values below always reach the
                    // instance the view uses.
                    if (fe.DataContext != null && fe.DataContext.GetType() == typeof(WIAOBuchungsbelegErstellenWizardViewModel))
                    {
                        vie = (WIAOBuchungsbelegErstellenWizardViewModel)fe.DataContext;
                    }
                    else
                    {
                        vie = new WIAOBuchungsbelegErstellenWizardViewModel();
                        fe.DataContext = vie;
                    }
                    vie.StartBuchungsbeleg = AktuellerBuchungsbeleg.Buchungsbeleg;
                    // LohndatenBuchung selects the posting interface. The reversal action opens
                    // the same wizard with FibuStorno instead.
                    vie.StartFibuSchnittstellenTyp = AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.LohndatenBuchung;
                    // The wizard is owned by the main window and centred over it, which keeps it
                    // above that window while it is shown modally.
                    fe.Owner = Application.Current.MainWindow;
                    fe.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                    vie.StartOwnerWindow = fe;
                    // The cursor is reset before ShowDialog, because the dialog blocks until it is
                    // closed.
                    AALGlobal.SetMouseCursorToNull();
                    fe.ShowDialog();
                    // The confirmation is read from the wizard's view model, whereas
                    // StartBuchungsbelegErstellen reads DialogResult from the window itself. A
                    // cancelled wizard leaves the list untouched.
                    if (vie.DialogResult == true)
                    {
                        using (AOMandantLohnContextCore cMla = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(cMla);
                            // The ID is read before GetBuchungsbeleg, because GetBuchungsbeleg
                            // sets AktuellerBuchungsbeleg to null and rebuilds the list.
                            // SetFocusBuchungsbeleg then selects the same voucher again in the new
                            // list.
                            int? belegId = 0;
                            if (AktuellerBuchungsbeleg != null)
                            {
                                belegId = AktuellerBuchungsbeleg.Buchungsbeleg!.AMABBBelegID;
                            }

                            // The wizard has changed the voucher's status in the database, so the
                            // list is reloaded to show it.
                            GetBuchungsbeleg(cMla);

                            SetFocusBuchungsbeleg(belegId!.Value);
                        }
                    }
                    // The wizard is cleaned up whether or not it was confirmed.
                    fe.AOCleanup();
                    vie = null;
                    fe = null!;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            finally
            {
                // The dimming is always removed, even when the wizard throws.
                Messenger.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }
        /// <summary>
        /// Marking as booked by a third party is allowed only from status 10.
        /// </summary>
        public bool GenerierteBuchungsbelegeBuchenDritteCanExecute()
        {
            if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
            {
                if (AktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// With the accounting link set to 3, the bookings are made outside this program. So the
        /// status goes straight from 10 to 20 without a wizard.
        /// </summary>
        private void GenerierteBuchungsbelegeBuchenDritteExecute()
        {
            try
            {
                if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
                {
                    // The wait cursor is set before the database work and reset in the finally
                    // block on every path.
                    AALGlobal.SetMouseCursorToWait();
                    using (AOMandantLohnContextCore cMla = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(cMla);
                        // jetzt den Status auf 20 setzen
                        AktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.VerbuchtDritte;
                        // The status is changed on the object the grid shows. If saving fails, the
                        // object keeps status 20 until the next reload.
                        AMADBLOBuchungsbeleg.Update(cMla, AktuellerBuchungsbeleg.Buchungsbeleg, false);
                        // The change is persisted by this SaveChanges on the same context, before
                        // the list is reread from it. Unlike create and delete, this action sends
                        // no messages to the other screens after the status change.
                        cMla.SaveChanges();

                        // The reload clears the selection and focuses the first row. Unlike the
                        // reset action, this method does not restore the previous voucher.
                        GetBuchungsbeleg(cMla);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Deleting is allowed only while a voucher is in status 10. Booked vouchers must be reset
        /// first.
        /// </summary>
        public bool GenerierteBuchungsbelegeLoeschenCanExecute()
        {
            if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
            {
                if (AktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Asks for confirmation, deletes the voucher, rereads all three lists and notifies the
        /// payroll processing and payout screens. A No answer leaves everything unchanged and sets
        /// no wait cursor.
        /// </summary>
        private void GenerierteBuchungsbelegeLoeschenExecute()
        {
            try
            {
                if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
                {
                    // The default answer is No, so pressing Enter does not delete.
                    if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Buchungsbeleg_Loeschen_Text, AOResource.MSG_Box_Buchungsbeleg_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();

                        using (AOMandantLohnContextCore cMla = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(cMla);
                            AMADBLOBuchungsbeleg.Loeschen(cMla, AktuellerBuchungsbeleg.Buchungsbeleg);

                            // After deleting, all three lists are reread, because the voucher's
                            // runs and payouts can be offered for booking again.
                            AlleDatenLesen();
                        }

                        // The messages are sent after cMla has been disposed, once both the delete
                        // and this screen's reread are done.
                        Messenger.Send(new OnChangedLOLohnlaufUCLohnverarbeitungViewModelMessage());
                        Messenger.Send(new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Reversal applies only to vouchers booked in the GalneLor accounting (status 30).
        /// </summary>
        public bool GenerierteBuchungsbelegeStornoWizardCanExecute()
        {
            if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
            {
                if (AktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.VerbuchtGalneLorFibu)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// This uses the same wizard as posting, but with the reversal interface type. The wizard
        /// sets the resulting status.
        /// </summary>
        private void GenerierteBuchungsbelegeStornoWizardExecute()
        {
            try
            {
                if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
                {
                    // Follows the same flow as the posting wizard: dim, build or reuse the wizard
                    // view model, show it modally, reload and reselect on confirmation, and undim
                    // in finally. Only the interface type differs.
                    Messenger.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                    WIAOBuchungsbelegErstellenWizardView fe = new WIAOBuchungsbelegErstellenWizardView();
                    WIAOBuchungsbelegErstellenWizardViewModel? vie = null;
                    if (fe.DataContext != null && fe.DataContext.GetType() == typeof(WIAOBuchungsbelegErstellenWizardViewModel))
                    {
                        vie = (WIAOBuchungsbelegErstellenWizardViewModel)fe.DataContext;
                    }
                    else
                    {
                        vie = new WIAOBuchungsbelegErstellenWizardViewModel();
                        fe.DataContext = vie;
                    }
                    vie.StartBuchungsbeleg = AktuellerBuchungsbeleg.Buchungsbeleg;
                    vie.StartFibuSchnittstellenTyp = AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegSchnittstelleTyp.FibuStorno;
                    fe.Owner = Application.Current.MainWindow;
                    fe.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                    vie.StartOwnerWindow = fe;
                    AALGlobal.SetMouseCursorToNull();
                    fe.ShowDialog();
                    if (vie.DialogResult == true)
                    {
                        using (AOMandantLohnContextCore cMla = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(cMla);
                            // The ID is saved before the reload for the same reason as in the
                            // posting wizard. GetBuchungsbeleg clears the current voucher.
                            int? belegId = 0;
                            if (AktuellerBuchungsbeleg != null)
                            {
                                belegId = AktuellerBuchungsbeleg.Buchungsbeleg!.AMABBBelegID;
                            }

                            GetBuchungsbeleg(cMla);

                            // Reselecting the voucher after the reload recomputes its buttons. If
                            // the wizard left the voucher in a status other than
                            // VerbuchtGalneLorFibu, the reversal command is now disabled.
                            SetFocusBuchungsbeleg(belegId!.Value);
                        }
                    }
                    fe.AOCleanup();
                    vie = null;
                    fe = null!;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            finally
            {
                Messenger.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }
        /// <summary>
        /// Reset applies to status 20 (booked) and 31 (done but not booked in GalneLor accounting).
        /// Status 30 must be reversed instead.
        /// </summary>
        public bool GenerierteBuchungsbelegeZurueckCanExecute()
        {
            if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
            {
                if (AktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.VerbuchtDritte || AktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.ErledigtGalneLorFibu)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Resetting sets the status back to 10 (created). This makes the voucher changeable,
        /// bookable and deletable again.
        /// </summary>
        private void GenerierteBuchungsbelegeZurueckExecute()
        {
            try
            {
                if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
                {
                    AALGlobal.SetMouseCursorToWait();
                    using (AOMandantLohnContextCore cMla = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(cMla);
                        // Status auf 10 setzen
                        AktuellerBuchungsbeleg.Buchungsbeleg.AMABBStatus = (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt;
                        AMADBLOBuchungsbeleg.Update(cMla, AktuellerBuchungsbeleg.Buchungsbeleg, false);
                        // The change is saved before the reload, so GetBuchungsbeleg reads the
                        // voucher with its new status.
                        cMla.SaveChanges();
                        // The ID is read after the save but before GetBuchungsbeleg clears the
                        // selection. This keeps the reset voucher selected.
                        int? belegId = 0;
                        if (AktuellerBuchungsbeleg != null)
                        {
                            belegId = AktuellerBuchungsbeleg.Buchungsbeleg!.AMABBBelegID;
                        }

                        GetBuchungsbeleg(cMla);

                        // Reselecting assigns the new wrapper with the same ID, which recomputes
                        // the buttons. Example: after a reset from VerbuchtDritte, a Normal
                        // voucher shows delete and hides reset, and change, booking and delete are
                        // enabled again.
                        SetFocusBuchungsbeleg(belegId!.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Only type 10 vouchers can be printed. Type 20 vouchers have no booking lines of their
        /// own.
        /// </summary>
        public bool GenerierteBuchungsbelegeDruckenCanExecute()
        {
            if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
            {
                if (AktuellerBuchungsbeleg.Buchungsbeleg.AMABBBuchungsbelgTyp == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Normal)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Printing changes nothing and reloads nothing. It hands the selected voucher to
        /// AOLOAuswertungen.Buchungsbeleg.
        /// </summary>
        private void GenerierteBuchungsbelegeDruckenExecute()
        {
            // Here the wait cursor is set before the try block, and the finally block resets it on
            // every path.
            AALGlobal.SetMouseCursorToWait();
            try
            {
                if (AktuellerBuchungsbeleg != null && AktuellerBuchungsbeleg.Buchungsbeleg != null)
                {
                    Auswertungen.AOLOAuswertungen.Buchungsbeleg(AktuellerBuchungsbeleg.Buchungsbeleg);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Refreshing is allowed at all times, even with no voucher selected or an empty grid.
        /// </summary>
        public bool GenerierteBuchungsbelegeAktualisierenCanExecute()
        {
            return true;
        }
        /// <summary>
        /// This rereads only the voucher list. Runs and payouts are not refreshed here.
        /// </summary>
        private void GenerierteBuchungsbelegeAktualisierenExecute()
        {
            // The reload focuses the first row, so the voucher selected before the refresh is not
            // restored.
            AALGlobal.SetMouseCursorToWait();
            using (AOMandantLohnContextCore cMla = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(cMla);
                GetBuchungsbeleg(cMla);
            }
            AALGlobal.SetMouseCursorToNull();
        }
        #endregion

        #region Methods - Load
        /// <summary>
        /// Runs each time LoadedCommand is executed. The order is: message registrations, font,
        /// right, data read, button labels, title, then the cursor reset.
        /// </summary>
        private void OnLoaded()
        {
            // Unregister comes before Register because Loaded can fire more than once, for example
            // when the view is shown again. The toolkit messenger throws if the same recipient
            // registers twice for one message type.
            Messenger.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
            // A change of business year, a change to a voucher elsewhere, or a request to reload
            // all data each leads to a full reread of runs, payouts and vouchers.
            Messenger.Register<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this, (r, m) => { OnChangedLOGeschaeftsJahr(); });
            Messenger.Unregister<OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage>(this);
            Messenger.Register<OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage>(this, (r, m) => { OnChangedLOBuchungsbelegNeuLesen(); });
            Messenger.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            Messenger.Register<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this, (r, m) => { OnChangedLOBuchungsbelegNeuLesen(); });

            // The font is read again on every load, so a font changed in the user configuration
            // since construction is applied here.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen!.FontFamily!;

            // Rights must be set before the data is read and before the button texts are chosen.
            // AlleDatenLesen selects a voucher, and that step reads NurAnzeigen to decide which
            // buttons to show.
            SetNurAnzeigen();

            // Any check marks or run selection made before this point are lost, because the run
            // and payout lists are rebuilt from the database.
            AlleDatenLesen();

            SetToolTipText();
            // SetTitel catches its own errors, so a failure to build the title does not stop the
            // rest of the load.
            SetTitel();

            AALGlobal.SetMouseCursorToNull();
        }
        /// <summary>
        /// The grids raise these commands when a check box changes. The create commands depend on
        /// the checked state, which the toolkit cannot observe by itself.
        /// </summary>
        private void CellValueSelectionChangedExecute()
        {
            BuchungsbelegErstellenCommand.NotifyCanExecuteChanged();
            BuchungenAnderweitigErstellenCommand.NotifyCanExecuteChanged();
        }
        /// <summary>
        /// Performs the same refresh as CellValueSelectionChangedExecute, raised for node check
        /// boxes.
        /// </summary>
        private void NodeCheckStateChangedExecute()
        {
            BuchungsbelegErstellenCommand.NotifyCanExecuteChanged();
            BuchungenAnderweitigErstellenCommand.NotifyCanExecuteChanged();
        }
        private void OnKeyDown(System.Windows.Input.KeyEventArgs pEventArgs)
        {
        }
        #endregion

        /// <summary>
        /// Schliessen des Fensters
        /// </summary>
        private void CloseFenster()
        {
            // The window is identified by FensterBuchungsbeleg. No cleanup runs here; AOCleanup is
            // a separate call.
            Messenger.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.FensterBuchungsbeleg));
        }
        /// <summary>
        /// Rechte setzen
        /// </summary>
        private void SetNurAnzeigen()
        {
            // The flag is reset first, so a user who no longer has the display-only right regains
            // editing on the next load.
            NurAnzeigen = false;
            // Group 60, function 602000 and object 602050 form the permission key for this screen.
            // Only the display-only activity code switches to the read-only view. Any other result
            // leaves editing enabled. The logged-on user and the user's security group must be
            // set, or the cast throws.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer!.AAPSGSicherheitsGrID!, 60, 602000, 602050) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AnzeigeSicherheitsGrBerechtigung)
            {
                NurAnzeigen = true;
            }
            // This is kept as a separate property so the view can bind IsEnabled-style settings
            // without a converter. It must be updated every time NurAnzeigen changes.
            NurAnzeigenInvers = !NurAnzeigen;
        }
        /// <summary>
        /// Tooltiptext
        /// </summary>
        private void SetToolTipText()
        {
            // Only the change/show label and its shortcut text change. The other buttons are
            // hidden in read-only mode by the AktuellerBuchungsbeleg setter instead.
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
        /// <summary>
        /// Titel
        /// </summary>
        private void SetTitel()
        {
            // With a calendar year the title is the payout text plus the year text. Without one,
            // only the text supplied by SetKalenderjahrText is shown.
            try
            {
                AALStrukKalenderjahr r = AOUTools.SetKalenderjahrText();
                if (r.KalenderjahrVorhanden == true)
                {
                    Text = AOResource.TXT_Auszahlung + " - " + r.KalenderjahrText;
                }
                else
                {
                    Text = r.KalenderjahrText;
                }
            }
            catch (Exception ex)
            {
                // On error the title keeps its previous value, which is empty on the first load.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
        }
        /// <summary>
        /// Alle Daten lesen
        /// </summary>
        private void AlleDatenLesen()
        {
            using (AOMandantLohnContextCore cMla = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(cMla);
                GetLohnlauf(cMla);
                GetAuszahlungen(cMla);
                GetBuchungsbeleg(cMla);
            }
        }
        /// <summary>
        /// Buchungsbeleg
        /// </summary>
        private void OnChangedLOBuchungsbelegNeuLesen()
        {
            // Both message handlers reread everything, which also drops the user's check marks and
            // the current voucher selection.
            AlleDatenLesen();
        }
        /// <summary>
        /// Neuer Geschäftsjahr
        /// </summary>
        private void OnChangedLOGeschaeftsJahr()
        {
            AlleDatenLesen();
        }
        /// <summary>
        /// Lohnläufe
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        private void GetLohnlauf(AOMandantLohnContextCore? pContextMandantLohn)
        {
            // If no checked runs exist for the year, ListLohnlauf stays null rather than empty.
            // The multi-selection is cleared in every case.
            ListLohnlauf = null;
            ListLohnlauftMultiSelected.Clear();
            if (pContextMandantLohn != null)
            {
                // Only runs that have been checked, in the calendar year currently set, are
                // offered for booking.
                List<AMAMOLOLohndatenKopf> lLohndatenKopf = new List<AMAMOLOLohndatenKopf>(AMADBLOLohndatenKopf.SelectAlleKontrollierte(pContextMandantLohn, AALGlobal.GLLOKalenderJahr));
                List<AALStrukBuchenLohnlauf> lBuchenLohnlauf = new List<AALStrukBuchenLohnlauf>();
                try
                {
                    if (lLohndatenKopf != null && lLohndatenKopf.Count > 0)
                    {
                        foreach (var item in lLohndatenKopf)
                        {
                            string? bezeichnung = string.Empty;
                            // Every run starts unchecked; check states from the previous list are
                            // not carried over.
                            AALStrukBuchenLohnlauf BuchenLohnlauf = new AALStrukBuchenLohnlauf
                            {
                                Selektion = false
                            };
                            // If the period was not loaded with the run, it is read separately in
                            // the user's language. If that read also finds nothing, the label
                            // starts with an empty period name.
                            if (item.Periode == null)
                            {
                                AMAMOLOAbrechnungsPeriode p = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = item.AMAKJJahr, AMAAPPeriodeID = item.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen!.Sprache);
                                if (p != null)
                                {
                                    bezeichnung = p.Bezeichnung;
                                }
                            }
                            else
                            {
                                // A period loaded with the run is used directly, without a second
                                // read.
                                bezeichnung = item.Periode.Bezeichnung;
                            }
                            // The payslip count is queried once per run, so each listed run costs
                            // an extra database call.
                            BuchenLohnlauf.AnzahlLohnabrechnungen = AMADBLOLohndatenMitarbeiter.CountAlleLohnabrechnungenEinesLohnlaufes(pContextMandantLohn, item);
                            // For example, period "Januar" and run number 3 give "Januar - <run
                            // text> 3".
                            BuchenLohnlauf.Bezeichnung = bezeichnung + " - " + AOResource.TXT_Lohnlauf_Nr + " " + item.AMALKLaufNr.ToString();
                            // LohndatenKopf is the record the create actions pass on. The wrapper
                            // only adds display fields around it.
                            BuchenLohnlauf.LohndatenKopf = item;
                            lBuchenLohnlauf.Add(BuchenLohnlauf);
                        }
                        // The collection is replaced rather than refilled, so the view rebinds
                        // through the setter's notification.
                        ListLohnlauf = new System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenLohnlauf>(lBuchenLohnlauf);
                        // The old selection refers to items of the replaced list, so it is dropped
                        // together with it.
                        ListLohnlauftMultiSelected.Clear();
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
                }
            }
        }
        /// <summary>
        /// Hat der Benutzer mind. einen Lohnlauf selektiert?
        /// </summary>
        /// <returns></returns>
        private bool CheckLohnlaufSelektiert()
        {
            bool retVal = false;
            try
            {
                if (ListLohnlauf != null && ListLohnlauf.Count > 0)
                {
                    foreach (var item in ListLohnlauf)
                    {
                        if (item.Selektion == true)
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            return retVal;
        }
        /// <summary>
        /// Erstellen eines Buchungsbelegs
        /// </summary>
        /// <param name="pListSelektierteLohnlaeufe"></param>
        private void StartBuchungsbelegErstellen(List<AALStrukBuchenLohnlauf>? pListSelektierteLohnlaeufe, AMAMOLOBuchungsbeleg? pBuchungsbeleg, bool pNeuModus)
        {
            try
            {
                // The main module is dimmed while the modal dialog is open. The finally block
                // restores full opacity.
                Messenger.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                WIBuchungsbelegErstellenView fe = new WIBuchungsbelegErstellenView();
                WIBuchungsbelegErstellenViewModel? vie = null;
                if (fe.DataContext != null && fe.DataContext.GetType() == typeof(WIBuchungsbelegErstellenViewModel))
                {
                    vie = (WIBuchungsbelegErstellenViewModel)fe.DataContext;
                }
                else
                {
                    vie = new WIBuchungsbelegErstellenViewModel();
                    fe.DataContext = vie;
                }

                if (pNeuModus == false)
                {
                    // In change mode only the voucher and the run list are assigned.
                    // StartListAuszahlung is left as the view model holds it.
                    vie.StartBuchungsbeleg = pBuchungsbeleg;
                    vie.StartListLohnlauf = null;
                }
                else
                {
                    vie.StartBuchungsbeleg = null;
                    List<AMAMOLOLohndatenKopf>? lsl = null;
                    List<AALStrukBuchenAuszahlung>? la = null;
                    // Each selected run contributes its LohndatenKopf. An empty selection leaves
                    // lsl null, so StartListLohnlauf stays null.
                    foreach (var item in pListSelektierteLohnlaeufe!)
                    {
                        if (lsl == null)
                        {
                            lsl = new List<AMAMOLOLohndatenKopf>();
                        }
                        lsl.Add(item.LohndatenKopf!);
                    }
                    vie.StartListLohnlauf = null;
                    if (lsl != null)
                    {
                        vie.StartListLohnlauf = new List<AMAMOLOLohndatenKopf>(lsl);
                    }

                    // The payouts checked on the screen are passed together with the runs. The
                    // dialog receives null for either list only when nothing is selected there.
                    la = GetNurSelektierteAuszahlungen();
                    vie.StartListAuszahlung = null;
                    if (la != null)
                    {
                        vie.StartListAuszahlung = new List<AALStrukBuchenAuszahlung>(la);
                    }
                }

                fe.Owner = Application.Current.MainWindow;
                fe.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                vie.StartOwnerWindow = fe;
                AALGlobal.SetMouseCursorToNull();
                fe.ShowDialog();
                // The result is stored in a field because the callers read it after this method
                // returns.
                if (fe.DialogResult == true)
                {
                    MBuchungsbelegErstellenDialogResult = true;
                    MAlleDatenNeuLesen = true;
                }
                else
                {
                    // Cancelling or closing the window leaves its DialogResult false or null, and
                    // both are stored as false.
                    MBuchungsbelegErstellenDialogResult = false;
                }
                // AOCleanup is called after the result has been read from the window.
                fe.AOCleanup();
                vie = null;
                fe = null!;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            finally
            {
                Messenger.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }
        /// <summary>
        /// Auszahlungen lesen
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        private void GetAuszahlungen(AOMandantLohnContextCore pContextMandantLohn)
        {
            List<AALStrukBuchenAuszahlung> lAuszahlungZahlungsauftrag = new List<AALStrukBuchenAuszahlung>();
            List<AALStrukBuchenAuszahlung> lAuszahlungSonstige = new List<AALStrukBuchenAuszahlung>();
            List<AALStrukBuchenAuszahlung> lAuszahlungen = new List<AALStrukBuchenAuszahlung>();
            // The list is cleared first. If the context is null or a read throws before the
            // assignment below, it stays null and no placeholder row is added.
            ListAuszahlung = null;
            try
            {
                if (pContextMandantLohn != null)
                {
                    lAuszahlungZahlungsauftrag = GetAuszahlungenZahlungsauftrag(pContextMandantLohn);
                    lAuszahlungSonstige = GetAuszahlungenSonstige(pContextMandantLohn);
                    // Both helpers return a list even when nothing is found, so these checks only
                    // skip empty results.
                    if (lAuszahlungZahlungsauftrag != null && lAuszahlungZahlungsauftrag.Count > 0)
                    {
                        lAuszahlungen.AddRange(lAuszahlungZahlungsauftrag);
                    }
                    if (lAuszahlungSonstige != null && lAuszahlungSonstige.Count > 0)
                    {
                        lAuszahlungen.AddRange(lAuszahlungSonstige);
                    }
                    ListAuszahlung = new System.Collections.ObjectModel.ObservableCollection<AALStrukBuchenAuszahlung>(lAuszahlungen);

                    // Wenn keine Datensätze vorhanden sind dann einen eigenen Infotext für das Grid erstellen
                    if (ListAuszahlung != null && ListAuszahlung.Count == 0)
                    {
                        // The placeholder cannot be checked, since CheckBoxEingabeErlaubt is
                        // false. It also has no detail lines, so
                        // CheckAuswahlAuszahlungenSelektiert never counts it.
                        AALStrukBuchenAuszahlung a = new AALStrukBuchenAuszahlung
                        {
                            Selektion = false,
                            CheckBoxEingabeErlaubt = false,
                            Bezeichnung = AOResource.TXT_KeineDatenImGrid
                        };
                        ListAuszahlung.Add(a);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
        }
        /// <summary>
        /// Auszahlungen - Zahlungsauftrag
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        private List<AALStrukBuchenAuszahlung> GetAuszahlungenZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn)
        {
            List<AALStrukBuchenAuszahlung> lAuszahlung = new List<AALStrukBuchenAuszahlung>();
            // Only approved payment orders are listed, with their payout details loaded.
            List<AMAMOLOZahlungsAuftrag> lZahlungsauftrag = new List<AMAMOLOZahlungsAuftrag>(AMADBLOZahlungsAuftrag.SelectAllInklusivAuszahlungsDetails(pContextMandantLohn, AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Uebermittelt));
            try
            {
                if (lZahlungsauftrag != null && lZahlungsauftrag.Count > 0)
                {
                    foreach (var item in lZahlungsauftrag)
                    {
                        AALStrukBuchenAuszahlung a = new AALStrukBuchenAuszahlung
                        {
                            Selektion = false,
                            CheckBoxEingabeErlaubt = true,
                            Typ = (int)AALStrukBuchenAuszahlung.AALEnumBuchenAuszahlungTyp.Zahlungsauftrag,
                            AnzahlAuszahlungen = item.AMAZAAnzahlZahlungen,
                            Bezeichnung = AOResource.TXT_Zahlungsauftrag + ": " + item.AMAZABezeichnung,
                            Zahlungsauftrag = item
                        };
                        if (item.ListLohndatenMitarbeiterAuszahlung != null && item.ListLohndatenMitarbeiterAuszahlung.Count > 0)
                        {
                            // The detail list is created on first need, so an order with neither
                            // payouts nor advances keeps a null ListAuszahlungsDetail.
                            if (a.ListAuszahlungsDetail == null)
                            {
                                a.ListAuszahlungsDetail = new List<AALStrukBuchenAuszahlungDetail>();
                            }
                            foreach (var auszahlung in item.ListLohndatenMitarbeiterAuszahlung)
                            {
                                // LohndatenMitarbeiter must be loaded with each payout. If one is
                                // missing, the access throws and the catch returns only the orders
                                // completed before the current one, since a group is added to the
                                // result only after its details.
                                AALStrukBuchenAuszahlungDetail b = new AALStrukBuchenAuszahlungDetail
                                {
                                    Selektion = false,
                                    CheckBoxEingabeErlaubt = false,
                                    Herkunft = (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung,
                                    Quelle = AOResource.TXT_Lohnabrechnung,
                                    Personalnummer = auszahlung.LohndatenMitarbeiter!.AMALMPersonalnummer,
                                    Name = auszahlung.LohndatenMitarbeiter.AMALMVorname + " " + auszahlung.LohndatenMitarbeiter.AMALMName,
                                    WrgISOCode = auszahlung.AMALMAWrgISOCode,
                                    Betrag = auszahlung.AMALMAAuszahlungsBetrag,
                                    BetragFW = auszahlung.AMALMAAuszahlungsBetragFW,
                                    Kurs = auszahlung.AMALMAKurs
                                };
                                // CHF amounts show the base amount; other currencies show the
                                // foreign amount. For example, CHF 1200 shows 1200, and EUR 1000
                                // at rate 0.95 shows 1000, not 950.
                                if (b.WrgISOCode == "CHF")
                                {
                                    b.DisplayBetrag = b.Betrag;
                                }
                                else
                                {
                                    b.DisplayBetrag = b.BetragFW;
                                }
                                b.AuszahlungsDatum = auszahlung.AMALMAAuszahlungsDatum;
                                // A missing payout date becomes the default date, so the label
                                // then starts with "01.01.0001".
                                b.Bezeichnung = b.AuszahlungsDatum.GetValueOrDefault().Date.ToString("dd.MM.yyyy") + " " + b.Name;
                                b.LohndatenMitarbeiterAuszahlung = auszahlung;
                                a.ListAuszahlungsDetail.Add(b);
                            }
                        }
                        // Advances of the order are appended after its payroll payouts, into the
                        // same detail list.
                        if (item.ListMitarbeiterVorschuss != null && item.ListMitarbeiterVorschuss.Count > 0)
                        {
                            if (a.ListAuszahlungsDetail == null)
                            {
                                a.ListAuszahlungsDetail = new List<AALStrukBuchenAuszahlungDetail>();
                            }
                            foreach (var vorschuss in item.ListMitarbeiterVorschuss)
                            {
                                AALStrukBuchenAuszahlungDetail b = new AALStrukBuchenAuszahlungDetail
                                {
                                    Selektion = false,
                                    CheckBoxEingabeErlaubt = false,
                                    Herkunft = (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss,
                                    Quelle = AOResource.TXT_Vorschuess,
                                    Personalnummer = vorschuss.Mitarbeiter!.AMAMIPersonalnummer,
                                    Name = vorschuss.Mitarbeiter.AMAMIVorname + " " + vorschuss.Mitarbeiter.AMAMIName,
                                    WrgISOCode = vorschuss.AMAMVKWrgISOCode,
                                    Betrag = vorschuss.AMAMVBetrag,
                                    BetragFW = vorschuss.AMAMVBetragFW,
                                    Kurs = vorschuss.AMAMVKurs
                                };
                                if (b.WrgISOCode == "CHF")
                                {
                                    b.DisplayBetrag = b.Betrag;
                                }
                                else
                                {
                                    b.DisplayBetrag = b.BetragFW;
                                }
                                b.AuszahlungsDatum = vorschuss.AMAMVAusRueckZahlungdatum;
                                b.Bezeichnung = b.AuszahlungsDatum.GetValueOrDefault().Date.ToString("dd.MM.yyyy") + " " + b.Name;
                                b.MitarbeiterVorschuss = vorschuss;
                                a.ListAuszahlungsDetail.Add(b);
                            }
                        }
                        lAuszahlung.Add(a);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            return lAuszahlung;
        }
        /// <summary>
        /// Auszahlungen - Sonstige
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        private List<AALStrukBuchenAuszahlung> GetAuszahlungenSonstige(AOMandantLohnContextCore pContextMandantLohn)
        {
            List<AALStrukBuchenAuszahlung> lAuszahlung = new List<AALStrukBuchenAuszahlung>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    // check1 collects ordinary payouts from payroll or advances into one group
                    // (Typ 20). check2 collects extraordinary repayments into their own group (Typ
                    // 30). A group is created only when it has entries.
                    bool check1 = false;
                    bool check2 = false;
                    // Payroll payouts and advances both set check1, so either one alone is enough
                    // for the other-payouts group.
                    List<AMAMOLOLohndatenMitarbeiterAuszahlung> lSonstigeLM = AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllSonstigenAuszahlungenZumBuchen(pContextMandantLohn);
                    if (lSonstigeLM != null && lSonstigeLM.Count > 0)
                    {
                        check1 = true;
                    }
                    List<AMAMOLOMitarbeiterVorschuss> lSonstigeMV = AMADBLOMitarbeiterVorschuss.SelectAllSonstigenAuszahlungenZumBuchen(pContextMandantLohn);
                    if (lSonstigeMV != null && lSonstigeMV.Count > 0)
                    {
                        check1 = true;
                    }
                    List<AMAMOLOMitarbeiterVorschuss> lSonstigeRE = AMADBLOMitarbeiterVorschuss.SelectAllAusserordentlicheRueckzahlungenZumBuchen(pContextMandantLohn);
                    if (lSonstigeRE != null && lSonstigeRE.Count > 0)
                    {
                        check2 = true;
                    }

                    if (check1 == true)
                    {
                        // AnzahlAuszahlungen is 0 for these groups and is not updated from the
                        // number of detail lines.
                        AALStrukBuchenAuszahlung a = new AALStrukBuchenAuszahlung
                        {
                            Selektion = false,
                            CheckBoxEingabeErlaubt = true,
                            Typ = (int)AALStrukBuchenAuszahlung.AALEnumBuchenAuszahlungTyp.SonstigeAuszahlungen,
                            AnzahlAuszahlungen = 0,
                            Bezeichnung = AOResource.TXT_Sonstige_Auszahlungen,
                            Zahlungsauftrag = null
                        };
                        // The group is added before its details are filled. If a detail throws,
                        // the returned list still holds this group with the lines built so far.
                        lAuszahlung.Add(a);
                        if (lSonstigeLM != null && lSonstigeLM.Count > 0)
                        {
                            if (a.ListAuszahlungsDetail == null)
                            {
                                a.ListAuszahlungsDetail = new List<AALStrukBuchenAuszahlungDetail>();
                            }
                            foreach (var item in lSonstigeLM)
                            {
                                AALStrukBuchenAuszahlungDetail b = new AALStrukBuchenAuszahlungDetail
                                {
                                    Selektion = false,
                                    CheckBoxEingabeErlaubt = true,
                                    Herkunft = (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung,
                                    Quelle = AOResource.TXT_Lohnabrechnung,
                                    Personalnummer = item.LohndatenMitarbeiter!.AMALMPersonalnummer,
                                    Name = item.LohndatenMitarbeiter.AMALMVorname + " " + item.LohndatenMitarbeiter.AMALMName,
                                    WrgISOCode = item.AMALMAWrgISOCode,
                                    Betrag = item.AMALMAAuszahlungsBetrag,
                                    BetragFW = item.AMALMAAuszahlungsBetragFW,
                                    Kurs = item.AMALMAKurs
                                };
                                if (b.WrgISOCode == "CHF")
                                {
                                    b.DisplayBetrag = b.Betrag;
                                }
                                else
                                {
                                    b.DisplayBetrag = b.BetragFW;
                                }
                                b.AuszahlungsDatum = item.AMALMAAuszahlungsDatum;
                                b.Bezeichnung = b.AuszahlungsDatum.GetValueOrDefault().Date.ToString("dd.MM.yyyy") + " " + b.Name;
                                b.LohndatenMitarbeiterAuszahlung = item;
                                a.ListAuszahlungsDetail.Add(b);
                            }
                        }
                        // Advances follow the payroll payouts in the same group, under one
                        // heading.
                        if (lSonstigeMV != null && lSonstigeMV.Count > 0)
                        {
                            if (a.ListAuszahlungsDetail == null)
                            {
                                a.ListAuszahlungsDetail = new List<AALStrukBuchenAuszahlungDetail>();
                            }
                            foreach (var vorschuss in lSonstigeMV)
                            {
                                AALStrukBuchenAuszahlungDetail b = new AALStrukBuchenAuszahlungDetail
                                {
                                    Selektion = false,
                                    CheckBoxEingabeErlaubt = true,
                                    Herkunft = (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss,
                                    Quelle = AOResource.TXT_Vorschuess,
                                    Personalnummer = vorschuss.Mitarbeiter!.AMAMIPersonalnummer,
                                    Name = vorschuss.Mitarbeiter.AMAMIVorname + " " + vorschuss.Mitarbeiter.AMAMIName,
                                    WrgISOCode = vorschuss.AMAMVKWrgISOCode,
                                    Betrag = vorschuss.AMAMVBetrag,
                                    BetragFW = vorschuss.AMAMVBetragFW,
                                    Kurs = vorschuss.AMAMVKurs,
                                };
                                if (b.WrgISOCode == "CHF")
                                {
                                    b.DisplayBetrag = b.Betrag;
                                }
                                else
                                {
                                    b.DisplayBetrag = b.BetragFW;
                                }
                                b.AuszahlungsDatum = vorschuss.AMAMVAusRueckZahlungdatum;
                                b.Bezeichnung = b.AuszahlungsDatum.GetValueOrDefault().Date.ToString("dd.MM.yyyy") + " " + b.Name;
                                b.MitarbeiterVorschuss = vorschuss;
                                a.ListAuszahlungsDetail.Add(b);
                            }
                        }
                    }
                    if (check2 == true)
                    {
                        AALStrukBuchenAuszahlung a = new AALStrukBuchenAuszahlung
                        {
                            Selektion = false,
                            CheckBoxEingabeErlaubt = true,
                            Typ = (int)AALStrukBuchenAuszahlung.AALEnumBuchenAuszahlungTyp.AusserordentlicheRueckzahlung,
                            AnzahlAuszahlungen = 0,
                            Bezeichnung = AOResource.TXT_Ausserordentliche_Rueckzahlungen,
                            Zahlungsauftrag = null
                        };
                        lAuszahlung.Add(a);
                        if (lSonstigeRE != null && lSonstigeRE.Count > 0)
                        {
                            if (a.ListAuszahlungsDetail == null)
                            {
                                a.ListAuszahlungsDetail = new List<AALStrukBuchenAuszahlungDetail>();
                            }
                            foreach (var rueckzahlung in lSonstigeRE)
                            {
                                AALStrukBuchenAuszahlungDetail b = new AALStrukBuchenAuszahlungDetail
                                {
                                    Selektion = false,
                                    CheckBoxEingabeErlaubt = true,
                                    Herkunft = (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss,
                                    Quelle = AOResource.TXT_Vorschuess,
                                    Personalnummer = rueckzahlung.Mitarbeiter!.AMAMIPersonalnummer,
                                    Name = rueckzahlung.Mitarbeiter.AMAMIVorname + " " + rueckzahlung.Mitarbeiter.AMAMIName,
                                    WrgISOCode = rueckzahlung.AMAMVKWrgISOCode,
                                    Betrag = rueckzahlung.AMAMVBetrag,
                                    BetragFW = rueckzahlung.AMAMVBetragFW,
                                    Kurs = rueckzahlung.AMAMVKurs
                                };
                                if (b.WrgISOCode == "CHF")
                                {
                                    b.DisplayBetrag = b.Betrag;
                                }
                                else
                                {
                                    b.DisplayBetrag = b.BetragFW;
                                }
                                b.AuszahlungsDatum = rueckzahlung.AMAMVAusRueckZahlungdatum;
                                b.Bezeichnung = b.AuszahlungsDatum.GetValueOrDefault().Date.ToString("dd.MM.yyyy") + " " + b.Name;
                                b.MitarbeiterVorschuss = rueckzahlung;
                                a.ListAuszahlungsDetail.Add(b);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            return lAuszahlung;
        }
        /// <summary>
        /// Auszahlung: prüfen, ob mind. ein Datensatz selektiert wurde
        /// </summary>
        /// <returns></returns>
        private bool CheckAuswahlAuszahlungenSelektiert()
        {

            try
            {
                if (ListAuszahlung != null && ListAuszahlung.Count > 0)
                {
                    foreach (var item in ListAuszahlung)
                    {
                        if (item.Selektion == true)
                        {
                            return true;
                        }
                        else
                        {
                            if (item.ListAuszahlungsDetail != null && item.ListAuszahlungsDetail.Count > 0)
                            {
                                foreach (var detail in item.ListAuszahlungsDetail)
                                {
                                    if (detail.Selektion == true)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            return false;
        }
        /// <summary>
        /// Auszahlung: holt die selektierten Datensätze
        /// </summary>
        /// <returns></returns>
        private List<AALStrukBuchenAuszahlung>? GetNurSelektierteAuszahlungen()
        {
            List<AALStrukBuchenAuszahlung>? lAuszahlung = new List<AALStrukBuchenAuszahlung>();
            try
            {
                if (ListAuszahlung != null)
                {
                    foreach (var item in ListAuszahlung)
                    {
                        // A payment order counts only when its group row is checked, because its
                        // lines cannot be checked individually.
                        if (item.Typ == (int)AALStrukBuchenAuszahlung.AALEnumBuchenAuszahlungTyp.Zahlungsauftrag)
                        {
                            if (item.Selektion == true)
                            {
                                if (lAuszahlung == null)
                                {
                                    lAuszahlung = new List<AALStrukBuchenAuszahlung>();
                                }
                                lAuszahlung.Add(item);
                            }
                        }
                        else if (item.Typ == (int)AALStrukBuchenAuszahlung.AALEnumBuchenAuszahlungTyp.SonstigeAuszahlungen)
                        {
                            if (item.Selektion == true)
                            {
                                if (lAuszahlung == null)
                                {
                                    lAuszahlung = new List<AALStrukBuchenAuszahlung>();
                                }
                                lAuszahlung.Add(item);
                            }
                            else
                            {
                                if (item.ListAuszahlungsDetail != null && item.ListAuszahlungsDetail.Count > 0)
                                {
                                    List<AALStrukBuchenAuszahlungDetail>? laLoc = null;
                                    foreach (var detail in item.ListAuszahlungsDetail)
                                    {
                                        if (detail.Selektion == true)
                                        {
                                            if (laLoc == null)
                                            {
                                                laLoc = new List<AALStrukBuchenAuszahlungDetail>();
                                            }
                                            laLoc.Add(detail);
                                        }
                                    }
                                    if (laLoc != null && laLoc.Count > 0)
                                    {
                                        // The copy keeps the group's display fields and count but
                                        // carries only the checked lines. The grid's own group
                                        // object is left unchanged.
                                        AALStrukBuchenAuszahlung? a = new AALStrukBuchenAuszahlung
                                        {
                                            Selektion = item.Selektion,
                                            CheckBoxEingabeErlaubt = item.CheckBoxEingabeErlaubt,
                                            Typ = item.Typ,
                                            Bezeichnung = item.Bezeichnung,
                                            AnzahlAuszahlungen = item.AnzahlAuszahlungen,
                                            Zahlungsauftrag = null,
                                            ListAuszahlungsDetail = laLoc
                                        };

                                        if (lAuszahlung == null)
                                        {
                                            lAuszahlung = new List<AALStrukBuchenAuszahlung>();
                                        }
                                        lAuszahlung.Add(a);
                                    }
                                }
                            }
                        }
                        else if (item.Typ == (int)AALStrukBuchenAuszahlung.AALEnumBuchenAuszahlungTyp.AusserordentlicheRueckzahlung)
                        {
                            if (item.Selektion == true)
                            {
                                if (lAuszahlung == null)
                                {
                                    lAuszahlung = new List<AALStrukBuchenAuszahlung>();
                                }
                                lAuszahlung.Add(item);
                            }
                            else
                            {
                                if (item.ListAuszahlungsDetail != null && item.ListAuszahlungsDetail.Count > 0)
                                {
                                    List<AALStrukBuchenAuszahlungDetail>? laLoc = null;
                                    foreach (var detail in item.ListAuszahlungsDetail)
                                    {
                                        if (detail.Selektion == true)
                                        {
                                            if (laLoc == null)
                                            {
                                                laLoc = new List<AALStrukBuchenAuszahlungDetail>();
                                            }
                                            laLoc.Add(detail);
                                        }
                                    }
                                    if (laLoc != null && laLoc.Count > 0)
                                    {
                                        AALStrukBuchenAuszahlung? a = new AALStrukBuchenAuszahlung
                                        {
                                            Selektion = item.Selektion,
                                            CheckBoxEingabeErlaubt = item.CheckBoxEingabeErlaubt,
                                            Typ = item.Typ,
                                            Bezeichnung = item.Bezeichnung,
                                            AnzahlAuszahlungen = item.AnzahlAuszahlungen,
                                            Zahlungsauftrag = null,
                                            ListAuszahlungsDetail = laLoc
                                        };

                                        if (lAuszahlung == null)
                                        {
                                            lAuszahlung = new List<AALStrukBuchenAuszahlung>();
                                        }
                                        lAuszahlung.Add(a);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            return lAuszahlung;
        }
        /// <summary>
        /// Buchungsbeleg
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        private void GetBuchungsbeleg(AOMandantLohnContextCore pContextMandantLohn)
        {
            // The list and the current voucher are cleared before reading. If reading fails, the
            // grid stays empty and no buttons are visible, rather than showing stale data.
            ListBuchungsbelege = null;
            // Going through the setter also refreshes every voucher command, which then report not
            // executable until a voucher is selected again.
            AktuellerBuchungsbeleg = null;
            try
            {
                List<AMAMOLOBuchungsbeleg>? lBuchungsbeleg = null;
                lBuchungsbeleg = new List<AMAMOLOBuchungsbeleg>(AMADBLOBuchungsbeleg.SelectAll(pContextMandantLohn));
                List<AALStrukBuchungsbeleg> lBuchungsbelege = new List<AALStrukBuchungsbeleg>();

                if (lBuchungsbeleg != null && lBuchungsbeleg.Count > 0)
                {
                    foreach (var item in lBuchungsbeleg!)
                    {
                        AALStrukBuchungsbeleg Buchungsbeleg = new AALStrukBuchungsbeleg();

                        // Only 10 and 20 are mapped to a contribution text. Type 20 vouchers are
                        // created with 0, so their Beitragssteuerung text stays unset.
                        if (item.AMABBBeitragsSteuerung == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegBeitragssteuerung.NurArbeitnehmerBeitrag)
                        {
                            Buchungsbeleg.Beitragssteuerung = AOResource.COM_NurArbeitnehmerBeitraege;
                        }
                        if (item.AMABBBeitragsSteuerung == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegBeitragssteuerung.ArbeitnehmerUndArbeitgeberBeitrag)
                        {
                            Buchungsbeleg.Beitragssteuerung = AOResource.COM_ArbeitnehmerUndArbeitgeberBeitraege;
                        }

                        // The status text depends on both the type and the status. Combinations
                        // not listed here, such as type 20 with status 30, get no status text.
                        if (item.AMABBBuchungsbelgTyp == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Normal)
                        {
                            if (item.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt)
                            {
                                Buchungsbeleg.Status = AOResource.TXT_Erstellt;
                            }
                            else if (item.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.VerbuchtGalneLorFibu)
                            {
                                Buchungsbeleg.Status = AOResource.TXT_In_GalneLor_Fibu_verbucht;
                            }
                            else if (item.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.ErledigtGalneLorFibu)
                            {
                                Buchungsbeleg.Status = AOResource.TXT_Erledigt_nicht_In_GalneLor_Fibu_verbucht;
                            }
                            else if (item.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.VerbuchtDritte)
                            {
                                Buchungsbeleg.Status = AOResource.TXT_Verbucht;
                            }
                        }
                        else if (item.AMABBBuchungsbelgTyp == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Anderweitig)
                        {
                            if (item.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt)
                            {
                                Buchungsbeleg.Status = AOResource.TXT_Buchungen_anderweitig_ausgeloest;
                            }
                            else if (item.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.VerbuchtDritte)
                            {
                                Buchungsbeleg.Status = AOResource.TXT_Anderweitig_verbucht;
                            }
                        }
                        // The content code means 10 for payroll data only, 20 for payouts only,
                        // and 30 for both. It is the same code that
                        // BuchungenAnderweitigErstellenExecute assigns.
                        if (item.AMABBBelegInhalt == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.NurLohndaten)
                        {
                            Buchungsbeleg.BelegInhalt = AOResource.TXT_Nur_Lohndaten;
                        }
                        else if (item.AMABBBelegInhalt == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.NurAuszahlungen)
                        {
                            Buchungsbeleg.BelegInhalt = AOResource.TXT_Nur_Auszahlungen;
                        }
                        else if (item.AMABBBelegInhalt == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegInhaltsTyp.LohndatenUndAuszahlungen)
                        {
                            Buchungsbeleg.BelegInhalt = AOResource.TXT_Lohndaten_und_Auszahlungen;
                        }
                        // The wrapper keeps the database object itself. The voucher actions read
                        // and change it through this reference.
                        Buchungsbeleg.Buchungsbeleg = item;
                        lBuchungsbelege.Add(Buchungsbeleg);
                    }
                    // This line is reached only when vouchers exist, so with none the collection
                    // stays null and no row is focused.
                    ListBuchungsbelege = new System.Collections.ObjectModel.ObservableCollection<AALStrukBuchungsbeleg>(lBuchungsbelege);
                    // The view is asked to focus the first row, so after each reload a voucher is
                    // selected and its buttons are shown. Callers that need a particular voucher
                    // call SetFocusBuchungsbeleg afterwards.
                    if (ListBuchungsbelege.Count > 0)
                    {
                        // The focus request goes to the view through the messenger; this method
                        // does not assign AktuellerBuchungsbeleg itself.
                        Messenger.Send(new SetFocusedOnGridRowUCBuchungsbelegViewViewMessage(0));
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
        }
        /// <summary>
        /// Fokus auf gewünschten Buchungsbeleg im Grid setzen
        /// </summary>
        /// <param name="pBelegID">BelegID</param>
        private void SetFocusBuchungsbeleg(int pBelegID)
        {
            try
            {
                // An ID of 0 or less, which is the default in the callers, leaves the selection
                // made by the reload unchanged.
                if (pBelegID > 0 && ListBuchungsbelege != null)
                {
                    // If the voucher no longer exists after the reload, for example because it was
                    // deleted elsewhere, the first-row focus from GetBuchungsbeleg remains.
                    AALStrukBuchungsbeleg? l = ListBuchungsbelege.Where(w => w.Buchungsbeleg!.AMABBBelegID == pBelegID).FirstOrDefault();
                    if (l != null)
                    {
                        // Assigning through the property recomputes visibility and command state
                        // for the chosen voucher. No focus message is sent, so this method does
                        // not move the grid's focused row.
                        AktuellerBuchungsbeleg = l;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
        }

        /// <summary>
        /// UnregisterAll already removes the three registrations above. OnDeactivated then runs the
        /// recipient's deactivation, and the view model stops receiving messages.
        /// </summary>
        public void AOCleanup()
        {
            Messenger.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
            Messenger.Unregister<OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage>(this);
            Messenger.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            Messenger.UnregisterAll(this);
            // Called directly, OnDeactivated does not change IsActive.
            OnDeactivated();
        }
    }
}
#pragma warning restore IDE0007 // Use implicit type
#pragma warning restore IDE0028 // Collection initialization can be simplified
#pragma warning restore IDE0066 // Convert switch statement to expression
