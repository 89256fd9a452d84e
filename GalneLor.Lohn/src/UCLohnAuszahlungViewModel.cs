/*
 * Backs a WPF payroll payout screen with several tabs of payment grids: payments without a payment
 * method, pending payments, payment orders, pending cash payments, and completed orders and
 * payments. Each tab has a collection for its grid, a focused-row property and sometimes a
 * multi-selection collection or a date. The setters raise change notifications and re-query the
 * commands whose enabled state depends on that value. The constructor creates every RelayCommand
 * and pairs it with its execute and can-execute methods. Changing SelectedIndex starts
 * ZahlungsDatenNeuLesen for the new tab once MErstesMal has been cleared.
 */
#region Using Directives
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Report;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Dialogs;
using System;
using DevExpress.Xpf.Grid;
using System.Drawing.Printing;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;


#endregion

namespace GalneLor.Lohn
{
    public partial class UCLohnAuszahlungViewModel : ObservableRecipient, IAOCleanup
    {
        #region Felder

        /// <summary>
        /// These three dialog outcome flags have no initializer, so each starts as false until it
        /// is assigned.
        /// </summary>
        private bool MZahlwegAnpassenDialogResult;
        private bool MZahlungsAuftragDialogResult;
        private bool MZahlungsAuftragUeberweisenDialogResult;

        /// <summary>
        /// Starts true. While it stays true, the SelectedIndex setter only raises the change
        /// notification and skips ZahlungsDatenNeuLesen, so tab switches before this flag is
        /// cleared trigger no data read.
        /// </summary>
        private bool MErstesMal = true;
        /// <summary>
        /// There is one re-read flag per group of tab data. All of them start as true, so every
        /// group begins marked as needing a read.
        /// </summary>
        private bool MAuszahlungenOhneZahlwegDatenNeuLesen = true;
        private bool MAuszahlungenPendentDatenNeuLesen = true;
        private bool MAuszahlungenZahlungsauftragDatenNeuLesen = true;
        private bool MAuszahlungenPendentBarDatenNeuLesen = true;
        private bool MErledigteDatenNeuLesen = true;

        #endregion

        #region Properties

        #region Reiter Index

        /// <summary>
        /// Holds the same text as the property name for code that refers to the property by string.
        /// The setter raises its notification through nameof and not through this constant, so
        /// renaming the property does not update the constant. The same pattern applies to every
        /// PropertyName constant below.
        /// </summary>
        public const string SelectedIndexPropertyName = "SelectedIndex";
        /// <summary>
        /// A nullable tab index that starts at 0. It is the only property here whose setter goes
        /// beyond notifying and re-querying commands.
        /// </summary>
        public int? SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                var oldValue = _selectedIndex;
                // An unchanged value returns at once, so selecting the current tab again neither
                // notifies nor reloads. For example, 0 to 0 stops here, while 0 to 2 continues to
                // the notification and the read.
                if (oldValue == value) { return; }
                _selectedIndex = value;
                OnPropertyChanged(nameof(SelectedIndex));
                // The notification runs synchronously before the read, so PropertyChanged handlers
                // see the new index first. The read itself is skipped while MErstesMal is still
                // true.
                if (!MErstesMal)
                {
                    // Passes the index just stored, which may be null. Switching to the third tab
                    // (index 2) calls ZahlungsDatenNeuLesen(2).
                    ZahlungsDatenNeuLesen(SelectedIndex);
                }
            }
        }
        /// <summary>
        /// Starts at 0, so the first tab is the initial selection, and assigning 0 before any other
        /// value does nothing.
        /// </summary>
        private int? _selectedIndex = 0;

        #endregion

        #region Start

        public const string AktuellesKalenderjahrVorhandenPropertyName = "AktuellesKalenderjahrVorhanden";
        /// <summary>
        /// Starts true. The setter only notifies and neither reads data nor re-queries any command.
        /// </summary>
        public bool AktuellesKalenderjahrVorhanden
        {
            get => _aktuellesKalenderjahrVorhanden;
            set
            {
                if (_aktuellesKalenderjahrVorhanden == value) { return; }
                _aktuellesKalenderjahrVorhanden = value;
                OnPropertyChanged(nameof(AktuellesKalenderjahrVorhanden));
            }
        }
        private bool _aktuellesKalenderjahrVorhanden = true;

        #endregion

        #region allgemein

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// NurAnzeigen and NurAnzeigenInvers have separate backing fields. Setting one never
        /// changes the other, so any relation between the two is kept only by whoever assigns them.
        /// </summary>
        public bool NurAnzeigen
        {
            get => _nurAnzeigen;
            set
            {
                if (_nurAnzeigen == value) { return; }
                _nurAnzeigen = value;
                OnPropertyChanged(nameof(NurAnzeigen));
            }
        }
        private bool _nurAnzeigen;


        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        public bool NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;
            set
            {
                if (_nurAnzeigenInvers == value) { return; }
                _nurAnzeigenInvers = value;
                OnPropertyChanged(nameof(NurAnzeigenInvers));
            }
        }
        private bool _nurAnzeigenInvers;

        public const string TextPropertyName = "Text";
        /// <summary>
        /// Starts as an empty string, not null. The string == in the setter compares by value, so
        /// assigning equal text raises no notification.
        /// </summary>
        public string Text
        {
            get => _text;
            set
            {
                if (_text == value) { return; }
                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }
        private string _text = string.Empty;

        #endregion

        #region Main Tabpage

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// The backing field copies the user configuration's font family once, when the view model
        /// is constructed. Later changes to that configuration value are not seen here unless this
        /// property is set again.
        /// </summary>
        public string FontFamily
        {
            get => _fontFamily;
            set
            {
                if (_fontFamily == value) { return; }
                _fontFamily = value;
                OnPropertyChanged(nameof(FontFamily));
            }
        }
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        /// <summary>
        /// Both button texts start empty. Neither setter derives one text from the other, so each
        /// must be assigned on its own.
        /// </summary>
        public string ButtonTextAendernAnzeigen
        {
            get => _ButtonTextAendernAnzeigen;
            set
            {
                if (_ButtonTextAendernAnzeigen == value) { return; }
                _ButtonTextAendernAnzeigen = value;
                OnPropertyChanged(nameof(ButtonTextAendernAnzeigen));
            }
        }
        private string _ButtonTextAendernAnzeigen = string.Empty;

        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        public string ButtonTextAendernAnzeigenShortcut
        {
            get => _buttonTextAendernAnzeigenShortcut;
            set
            {
                if (_buttonTextAendernAnzeigenShortcut == value) { return; }
                _buttonTextAendernAnzeigenShortcut = value;
                OnPropertyChanged(nameof(ButtonTextAendernAnzeigenShortcut));
            }
        }
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;

        #endregion

        #region Reiter Auszahlungen ohne Zahlweg

        public const string ReiterMarginAuszahlungenOhneZahlwegPropertyName = "ReiterMarginAuszahlungenOhneZahlweg";
        /// <summary>
        /// Thickness is a struct whose == compares all four sides. A margin that differs in only
        /// one side still notifies.
        /// </summary>
        public Thickness ReiterMarginAuszahlungenOhneZahlweg
        {
            get => _reiterMarginAuszahlungenOhneZahlweg;
            set
            {
                if (_reiterMarginAuszahlungenOhneZahlweg == value) { return; }
                _reiterMarginAuszahlungenOhneZahlweg = value;
                OnPropertyChanged(nameof(ReiterMarginAuszahlungenOhneZahlweg));
            }
        }
        private Thickness _reiterMarginAuszahlungenOhneZahlweg;

        public const string VisibilityUnbestimmteZahlwegePropertyName = "VisibilityUnbestimmteZahlwege";
        /// <summary>
        /// The Visibility backing fields have no initializer, so each starts at the enum's default,
        /// Visible, until it is assigned.
        /// </summary>
        public Visibility VisibilityUnbestimmteZahlwege
        {
            get => _visibilityUnbestimmteZahlwege;
            set
            {
                if (_visibilityUnbestimmteZahlwege == value) { return; }
                _visibilityUnbestimmteZahlwege = value;
                OnPropertyChanged(nameof(VisibilityUnbestimmteZahlwege));
            }
        }
        private Visibility _visibilityUnbestimmteZahlwege;

        public const string ListAuszahlungOhneZahlwegPropertyName = "ListAuszahlungOhneZahlweg";
        /// <summary>
        /// The setter compares collections by reference. Assigning a new collection notifies even
        /// when its items match the old ones. Adding or removing items in the same collection never
        /// reaches this setter and relies only on the collection's own change events.
        /// </summary>
        public ObservableCollection<AALStrukAuszahlung> ListAuszahlungOhneZahlweg
        {
            get => _listAuszahlungOhneZahlweg;
            set
            {
                if(_listAuszahlungOhneZahlweg == value) { return; }
                _listAuszahlungOhneZahlweg = value;
                OnPropertyChanged(nameof(ListAuszahlungOhneZahlweg));
            }
        }
        /// <summary>
        /// Has no initializer, so the list is null until it is first assigned. The same holds for
        /// every tab's main list below.
        /// </summary>
        private ObservableCollection<AALStrukAuszahlung> _listAuszahlungOhneZahlweg;

        public const string AktuelleAuszahlungOhneZahlwegPropertyName = "AktuelleAuszahlungOhneZahlweg";
        /// <summary>
        /// The focused row of the no-method grid. Each change re-queries the adjust command, so its
        /// enabled state follows the focused row and not the multi-selection.
        /// </summary>
        public AALStrukAuszahlung AktuelleAuszahlungOhneZahlweg
        {
            get => _aktuelleAuszahlungOhneZahlweg;
            set
            {
                if (_aktuelleAuszahlungOhneZahlweg == value) { return; }
                _aktuelleAuszahlungOhneZahlweg = value;
                OnPropertyChanged(nameof(AktuelleAuszahlungOhneZahlweg));
                // Only the adjust command is refreshed. The double-click command shares its
                // execute method but has no can-execute delegate, so it needs no refresh.
                AuszahlungOhneZahlwegAnpassenCommand.NotifyCanExecuteChanged();
            }
        }
        private AALStrukAuszahlung _aktuelleAuszahlungOhneZahlweg;
        public const string ListAuszahlungOhneZahlwegMultiSelectedPropertyName = "ListAuszahlungOhneZahlwegMultiSelected";
        /// <summary>
        /// Starts as an empty collection, not null, unlike the tab's main list. Only assigning a
        /// whole new collection re-queries the completion command from here.
        /// </summary>
        public ObservableCollection<AALStrukAuszahlung> ListAuszahlungOhneZahlwegMultiSelected
        {
            get => _listAuszahlungOhneZahlwegMultiSelected;
            set
            {
                if (_listAuszahlungOhneZahlwegMultiSelected == value) { return; }
                _listAuszahlungOhneZahlwegMultiSelected = value;
                OnPropertyChanged(nameof(ListAuszahlungOhneZahlwegMultiSelected));
                // Completion depends on this multi-selection, while adjusting depends on the
                // focused row. The two commands are refreshed from different setters.
                AuszahlungOhneZahlwegErledigtCommand.NotifyCanExecuteChanged();
            }
        }
        private ObservableCollection<AALStrukAuszahlung> _listAuszahlungOhneZahlwegMultiSelected = new();

        #endregion

        #region Reiter Auszahlungen pendent

        public const string ReiterMarginAuszahlungenPendentPropertyName = "ReiterMarginAuszahlungenPendent";
        /// <summary>
        /// Same margin rule as the no-method tab: a change in any of the four sides notifies.
        /// </summary>
        public Thickness ReiterMarginAuszahlungenPendent
        {
            get => _reiterMarginAuszahlungenPendent;
            set
            {
                if (_reiterMarginAuszahlungenPendent == value) { return; }
                _reiterMarginAuszahlungenPendent = value;
                OnPropertyChanged(nameof(ReiterMarginAuszahlungenPendent));
            }
        }
        private Thickness _reiterMarginAuszahlungenPendent;

        public const string ListAuszahlungPendentPropertyName = "ListAuszahlungPendent";
        public ObservableCollection<AALStrukAuszahlung> ListAuszahlungPendent
        {
            get => _listAuszahlungPendent;
            set
            {
                if(_listAuszahlungPendent == value) { return; }
                _listAuszahlungPendent = value;
                OnPropertyChanged(nameof(ListAuszahlungPendent));
            }
        }
        private ObservableCollection<AALStrukAuszahlung> _listAuszahlungPendent;

        public const string AktuelleAuszahlungPendentPropertyName = "AktuelleAuszahlungPendent";
        /// <summary>
        /// The focused row of the pending grid refreshes the adjust command only. The pending
        /// double-click command reuses the adjust execute method without any can-execute delegate.
        /// </summary>
        public AALStrukAuszahlung AktuelleAuszahlungPendent
        {
            get => _aktuelleAuszahlungPendent;
            set
            {
                if (_aktuelleAuszahlungPendent == value) { return; }
                _aktuelleAuszahlungPendent = value;
                OnPropertyChanged(nameof(AktuelleAuszahlungPendent));
                AuszahlungPendentAnpassenCommand.NotifyCanExecuteChanged();
            }
        }
        private AALStrukAuszahlung _aktuelleAuszahlungPendent;
        public const string ListAuszahlungPendentMultiSelectedPropertyName = "ListAuszahlungPendentMultiSelected";
        public ObservableCollection<AALStrukAuszahlung> ListAuszahlungPendentMultiSelected
        {
            get => _listAuszahlungPendentMultiSelected;
            set
            {
                if (_listAuszahlungPendentMultiSelected == value) { return; }
                _listAuszahlungPendentMultiSelected = value;
                OnPropertyChanged(nameof(ListAuszahlungPendentMultiSelected));
                // Completing, creating a payment order and changing the payout date all depend on
                // the pending multi-selection, so all three are re-evaluated together.
                // Changes inside the same collection do not reach this setter; the grid's
                // selection handler re-queries the commands instead.
                AuszahlungPendentErledigtCommand.NotifyCanExecuteChanged();
                AuszahlungPendentZahlungsauftragErstellenCommand.NotifyCanExecuteChanged();
                AuszahlungPendentAuszahlungsDatumAendernCommand.NotifyCanExecuteChanged();
            }
        }
        /// <summary>
        /// Starts empty rather than null, so the commands tied to it can be queried before any
        /// selection has been assigned.
        /// </summary>
        private ObservableCollection<AALStrukAuszahlung> _listAuszahlungPendentMultiSelected = new();

        public const string AuszahlungPendentAuszahlungsDatumPropertyName = "AuszahlungPendentAuszahlungsDatum";
        /// <summary>
        /// The new payout date for the pending selection. The lifted == treats null and a date as
        /// unequal, so clearing a set date, or setting one from null, notifies and re-queries the
        /// change-date command.
        /// </summary>
        public DateTime? AuszahlungPendentAuszahlungsDatum
        {
            get => _auszahlungPendentAuszahlungsDatum;
            set
            {
                if (_auszahlungPendentAuszahlungsDatum == value) { return; }
                _auszahlungPendentAuszahlungsDatum = value;
                OnPropertyChanged(nameof(AuszahlungPendentAuszahlungsDatum));
                // The change-date command is re-queried from two setters, this one and the pending
                // multi-selection setter, so it is re-evaluated when either the date or the
                // selection collection is replaced.
                AuszahlungPendentAuszahlungsDatumAendernCommand.NotifyCanExecuteChanged();
            }
        }
        private DateTime? _auszahlungPendentAuszahlungsDatum;

        #endregion

        #region Reiter Zahlungsaufträg erstellen

        public const string ListZahlungsauftragPropertyName = "ListZahlungsauftrag";
        /// <summary>
        /// Typed as AALStrukZahlungsauftrag, unlike the payout lists, and null until assigned.
        /// </summary>
        public ObservableCollection<AALStrukZahlungsauftrag> ListZahlungsauftrag
        {
            get => _listZahlungsauftrag;
            set
            {
                if (_listZahlungsauftrag == value) { return; }
                _listZahlungsauftrag = value;
                OnPropertyChanged(nameof(ListZahlungsauftrag));
            }
        }
        private ObservableCollection<AALStrukZahlungsauftrag> _listZahlungsauftrag;

        public const string AktuellerZahlungsauftragPropertyName = "AktuellerZahlungsauftrag";
        /// <summary>
        /// Changing the focused order re-queries four order commands at once: change, print, delete
        /// and transfer. The order refresh command has its own can-execute but is not re-queried
        /// here.
        /// </summary>
        public AALStrukZahlungsauftrag AktuellerZahlungsauftrag
        {
            get => _aktuellerZahlungsauftrag;
            set
            {
                if (_aktuellerZahlungsauftrag == value) { return; }
                _aktuellerZahlungsauftrag = value;
                OnPropertyChanged(nameof(AktuellerZahlungsauftrag));
                // Any new order command that depends on the focused order needs its own
                // NotifyCanExecuteChanged call in this setter, or its button keeps a stale enabled
                // state.
                ZahlungsauftragAendernCommand.NotifyCanExecuteChanged();
                ZahlungsauftragDruckenCommand.NotifyCanExecuteChanged();
                ZahlungsauftragLoeschenCommand.NotifyCanExecuteChanged();
                ZahlungsauftragUeberweisenCommand.NotifyCanExecuteChanged();
            }
        }
        private AALStrukZahlungsauftrag _aktuellerZahlungsauftrag;

        public const string AktuelleAuszahlungPropertyName = "AktuelleAuszahlung";
        /// <summary>
        /// The focused payout on the order tab. The setter only notifies and re-queries no command.
        /// </summary>
        public AALStrukAuszahlung AktuelleAuszahlung
        {
            get => _aktuelleAuszahlung;
            set
            {
                if (_aktuelleAuszahlung == value) { return; }
                _aktuelleAuszahlung = value;
                OnPropertyChanged(nameof(AktuelleAuszahlung));
            }
        }
        private AALStrukAuszahlung _aktuelleAuszahlung;

        #endregion

        #region Reiter Barauszahlungen zum erstellen der Quittungen

        public const string VisibilityPendenteBarauszahlungenPropertyName = "VisibilityPendenteBarauszahlungen";
        /// <summary>
        /// Left at the default Visible until assigned, like the other tab visibilities.
        /// </summary>
        public Visibility VisibilityPendenteBarauszahlungen
        {
            get => _visibilityPendenteBarauszahlungen;
            set
            {
                if (_visibilityPendenteBarauszahlungen == value) { return; }
                _visibilityPendenteBarauszahlungen = value;
                OnPropertyChanged(nameof(VisibilityPendenteBarauszahlungen));
            }
        }
        private Visibility _visibilityPendenteBarauszahlungen;

        public const string ListAuszahlungPendentBarPropertyName = "ListAuszahlungPendentBar";
        public ObservableCollection<AALStrukAuszahlung> ListAuszahlungPendentBar
        {
            get => _listAuszahlungPendentBar;
            set
            {
                if (_listAuszahlungPendentBar == value) { return; }
                _listAuszahlungPendentBar = value;
                OnPropertyChanged(nameof(ListAuszahlungPendentBar));
            }
        }
        private ObservableCollection<AALStrukAuszahlung> _listAuszahlungPendentBar;

        public const string AktuelleAuszahlungPendentBarPropertyName = "AktuelleAuszahlungPendentBar";
        /// <summary>
        /// The focused row of the pending cash grid refreshes only the cash adjust command. The
        /// cash completion and receipt commands are not re-queried from this setter.
        /// </summary>
        public AALStrukAuszahlung AktuelleAuszahlungPendentBar
        {
            get => _aktuelleAuszahlungPendentBar;
            set
            {
                if (_aktuelleAuszahlungPendentBar == value) { return; }
                _aktuelleAuszahlungPendentBar = value;
                OnPropertyChanged(nameof(AktuelleAuszahlungPendentBar));
                AuszahlungPendentBarAnpassenCommand.NotifyCanExecuteChanged();
            }
        }
        private AALStrukAuszahlung _aktuelleAuszahlungPendentBar;
        public const string ListAuszahlungPendentBarMultiSelectedPropertyName = "ListAuszahlungPendentBarMultiSelected";
        /// <summary>
        /// Starts as an empty collection, like the other multi-selection lists.
        /// </summary>
        private ObservableCollection<AALStrukAuszahlung> _listAuszahlungPendentBarMultiSelected = new();

        public const string AuszahlungPendentBarAuszahlungsDatumPropertyName = "AuszahlungPendentBarAuszahlungsDatum";
        /// <summary>
        /// The cash counterpart of the pending payout date. Any change to this date re-queries only
        /// the cash change-date command.
        /// </summary>
        public DateTime? AuszahlungPendentBarAuszahlungsDatum
        {
            get => _auszahlungPendentBarAuszahlungsDatum;
            set
            {
                if (_auszahlungPendentBarAuszahlungsDatum == value) { return; }
                _auszahlungPendentBarAuszahlungsDatum = value;
                OnPropertyChanged(nameof(AuszahlungPendentBarAuszahlungsDatum));
                AuszahlungPendentBarAuszahlungsDatumAendernCommand.NotifyCanExecuteChanged();
            }
        }
        private DateTime? _auszahlungPendentBarAuszahlungsDatum;

        #endregion

        #region Reiter erledigte Zahlungsaufträgen

        public const string ListErledigteZahlungsauftraegePropertyName = "ListErledigteZahlungsauftraege";
        /// <summary>
        /// Compared by reference like the other lists, and null until its first assignment.
        /// </summary>
        public ObservableCollection<AALStrukZahlungsauftrag> ListErledigteZahlungsauftraege
        {
            get => _listErledigteZahlungsauftraege;
            set
            {
                if (_listErledigteZahlungsauftraege == value) { return; }
                _listErledigteZahlungsauftraege = value;
                OnPropertyChanged(nameof(ListErledigteZahlungsauftraege));
            }
        }
        private ObservableCollection<AALStrukZahlungsauftrag> _listErledigteZahlungsauftraege;

        public const string AktuellerErledigterZahlungsauftragPropertyName = "AktuellerErledigterZahlungsauftrag";
        public AALStrukZahlungsauftrag AktuellerErledigterZahlungsauftrag
        {
            get => _aktuellerErledigterZahlungsauftrag;
            set
            {
                if (_aktuellerErledigterZahlungsauftrag == value) { return; }
                _aktuellerErledigterZahlungsauftrag = value;
                OnPropertyChanged(nameof(AktuellerErledigterZahlungsauftrag));
                // Reset and reversal for completed orders have no can-execute delegate, so they
                // are not refreshed here and are always enabled.
                // The print command for done orders depends only on whether one is selected.
                ErledigteZahlungsauftragDruckenCommand.NotifyCanExecuteChanged();
            }
        }
        private AALStrukZahlungsauftrag _aktuellerErledigterZahlungsauftrag;

        public const string AktuelleErledigteZahlungsauftragAuszahlungPropertyName = "AktuelleErledigteZahlungsauftragAuszahlung";
        /// <summary>
        /// The focused payout on the completed-orders tab. The setter only notifies and re-queries
        /// no command.
        /// </summary>
        public AALStrukAuszahlung AktuelleErledigteZahlungsauftragAuszahlung
        {
            get => _aktuelleErledigteZahlungsauftragAuszahlung;
            set
            {
                if (_aktuelleErledigteZahlungsauftragAuszahlung == value) { return; }
                _aktuelleErledigteZahlungsauftragAuszahlung = value;
                OnPropertyChanged(nameof(AktuelleErledigteZahlungsauftragAuszahlung));
            }
        }
        private AALStrukAuszahlung _aktuelleErledigteZahlungsauftragAuszahlung;

        #endregion

        #region Reiter Erlegidte Auszahlungen ohne Zahlungsauftrag

        public const string VisibilityErledigteAuszahlungenOhneZahlungsAuftragPropertyName = "VisibilityErledigteAuszahlungenOhneZahlungsAuftrag";
        public Visibility VisibilityErledigteAuszahlungenOhneZahlungsAuftrag
        {
            get => _visibilityErledigteAuszahlungenOhneZahlungsAuftrag;
            set
            {
                if (_visibilityErledigteAuszahlungenOhneZahlungsAuftrag == value) { return; }
                _visibilityErledigteAuszahlungenOhneZahlungsAuftrag = value;
                OnPropertyChanged(nameof(VisibilityErledigteAuszahlungenOhneZahlungsAuftrag));
            }
        }
        private Visibility _visibilityErledigteAuszahlungenOhneZahlungsAuftrag;

        public const string ListEAOhneZahlungsauftragPropertyName = "ListEAOhneZahlungsauftrag";
        /// <summary>
        /// Completed payments that have no payment order. The list has no multi-selection and no
        /// command re-evaluation.
        /// Replaced with a new collection on every reload instead of being changed in place.
        /// </summary>
        public ObservableCollection<AALStrukAuszahlung> ListEAOhneZahlungsauftrag
        {
            get => _listEAOhneZahlungsauftrag;
            set
            {
                if(_listEAOhneZahlungsauftrag == value) { return; }
                _listEAOhneZahlungsauftrag = value;
                OnPropertyChanged(nameof(ListEAOhneZahlungsauftrag));
            }
        }
        private ObservableCollection<AALStrukAuszahlung> _listEAOhneZahlungsauftrag;

        public const string AktuellerEAOhneZahlungsauftragPropertyName = "AktuellerEAOhneZahlungsauftrag";
        /// <summary>
        /// The focused row of the completed-without-order list. The setter re-queries nothing, and
        /// the back command for this tab has no can-execute delegate.
        /// </summary>
        public AALStrukAuszahlung AktuellerEAOhneZahlungsauftrag
        {
            get => _aktuellerEAOhneZahlungsauftrag;
            set
            {
                if (_aktuellerEAOhneZahlungsauftrag == value) { return; }
                _aktuellerEAOhneZahlungsauftrag = value;
                OnPropertyChanged(nameof(AktuellerEAOhneZahlungsauftrag));
            }
        }
        private AALStrukAuszahlung _aktuellerEAOhneZahlungsauftrag;

        #endregion

        #region Reiter Erlegidte Auszahlungen ohne Zahlweg

        public const string VisibilityErledigteAuszahlungenOhneZahlwegPropertyName = "VisibilityErledigteAuszahlungenOhneZahlweg";
        public Visibility VisibilityErledigteAuszahlungenOhneZahlweg
        {
            get => _visibilityErledigteAuszahlungenOhneZahlweg;
            set
            {
                if (_visibilityErledigteAuszahlungenOhneZahlweg == value) { return; }
                _visibilityErledigteAuszahlungenOhneZahlweg = value;
                OnPropertyChanged(nameof(VisibilityErledigteAuszahlungenOhneZahlweg));
            }
        }
        private Visibility _visibilityErledigteAuszahlungenOhneZahlweg;

        public const string ListEAOhneZahlwegPropertyName = "ListEAOhneZahlweg";
        /// <summary>
        /// Completed payments that had no payment method.
        /// Replaced with a new collection on every reload, like the list without a payment order.
        /// </summary>
        public ObservableCollection<AALStrukAuszahlung> ListEAOhneZahlweg
        {
            get => _listEAOhneZahlweg;
            set
            {
                if(_listEAOhneZahlweg == value) { return; }
                _listEAOhneZahlweg = value;
                OnPropertyChanged(nameof(ListEAOhneZahlweg));
            }
        }
        private ObservableCollection<AALStrukAuszahlung> _listEAOhneZahlweg;

        public const string AktuellerEAOhneZahlwegPropertyName = "AktuellerEAOhneZahlweg";
        /// <summary>
        /// The focused row of the completed-without-method list. Like the list before it, it only
        /// notifies.
        /// </summary>
        public AALStrukAuszahlung AktuellerEAOhneZahlweg
        {
            get => _aktuellerEAOhneZahlweg;
            set
            {
                if (_aktuellerEAOhneZahlweg == value) { return; }
                _aktuellerEAOhneZahlweg = value;
                OnPropertyChanged(nameof(AktuellerEAOhneZahlweg));
            }
        }
        private AALStrukAuszahlung _aktuellerEAOhneZahlweg;

        #endregion

        #region Reiter erledigte Barauszahlungen

        public const string VisibilityErledigteBarauszahlungenPropertyName = "VisibilityErledigteBarauszahlungen";
        /// <summary>
        /// Left at the default Visible until assigned.
        /// </summary>
        public Visibility VisibilityErledigteBarauszahlungen
        {
            get => _visibilityErledigteBarauszahlungen;
            set
            {
                if (_visibilityErledigteBarauszahlungen == value) { return; }
                _visibilityErledigteBarauszahlungen = value;
                OnPropertyChanged(nameof(VisibilityErledigteBarauszahlungen));
            }
        }
        private Visibility _visibilityErledigteBarauszahlungen;

        public const string ListErledigteBarauszahlungenPropertyName = "ListErledigteBarauszahlungen";
        /// <summary>
        /// Completed cash payments. Its receipt command is refreshed by the focused-row setter.
        /// </summary>
        public ObservableCollection<AALStrukAuszahlung> ListErledigteBarauszahlungen
        {
            get => _listErledigteBarauszahlungen;
            set
            {
                if (_listErledigteBarauszahlungen == value) { return; }
                _listErledigteBarauszahlungen = value;
                OnPropertyChanged(nameof(ListErledigteBarauszahlungen));
            }
        }
        private ObservableCollection<AALStrukAuszahlung> _listErledigteBarauszahlungen;

        public const string AktuelleErledigteBarauszahlungPropertyName = "AktuelleErledigteBarauszahlung";
        /// <summary>
        /// No initializer, so it is null until assigned.
        /// </summary>
        private AALStrukAuszahlung _aktuelleErledigteBarauszahlung;

        #endregion

        #endregion

        #region Commands

        /// <summary>
        /// LoadedCommand runs OnLoaded only when the command is executed. Neither it nor
        /// AbbruchCommand has a can-execute delegate, so both always report CanExecute as true.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        #region Reiter Auszahlungen ohne zahlweg

        /// <summary>
        /// Every command is assigned once in the constructor. The private setters keep outside code
        /// from replacing them, so the NotifyCanExecuteChanged calls in the property setters always
        /// reach the instances the view is bound to.
        /// </summary>
        public RelayCommand AuszahlungOhneZahlwegAnpassenCommand { get; private set; }
        public RelayCommand AuszahlungOhneZahlwegErledigtCommand { get; private set; }
        /// <summary>
        /// Double-click commands reuse the adjust execute method but are created without a
        /// can-execute delegate.
        /// </summary>
        public RelayCommand AuszahlungOhneZahlwegMouseDoubleClickCommand { get; private set; }
        public RelayCommand AuszahlungOhneZahlwegAktualisierenCommand { get; private set; }
        public RelayCommand AuszahlungOhneZahlwegCellValueSelectionChangedCommand { get; private set; }

        #endregion

        #region Reiter Auszahlungen pendent

        public RelayCommand AuszahlungPendentAnpassenCommand { get; private set; }
        public RelayCommand AuszahlungPendentErledigtCommand { get; private set; }
        public RelayCommand AuszahlungPendentMouseDoubleClickCommand { get; private set; }
        /// <summary>
        /// Declared with the pending commands but created among the cash-tab commands in the
        /// constructor. No property setter above re-queries it.
        /// </summary>
        public RelayCommand AuszahlungPendentBarQuittungCommand { get; private set; }
        public RelayCommand AuszahlungPendentAktualisierenCommand { get; private set; }

        public RelayCommand AuszahlungPendentZahlungsauftragErstellenCommand { get; private set; }
        public RelayCommand AuszahlungPendentAuszahlungsDatumAendernCommand { get; private set; }
        public RelayCommand AuszahlungPendentCellValueSelectionChangedCommand { get; private set; }

        #endregion

        #region Reiter Zahlungsaufträge

        public RelayCommand ZahlungsauftragAendernCommand { get; private set; }
        public RelayCommand ZahlungsauftragUeberweisenCommand { get; private set; }
        public RelayCommand ZahlungsauftragLoeschenCommand { get; private set; }
        public RelayCommand ZahlungsauftragDruckenCommand { get; private set; }
        public RelayCommand ZahlungsauftragAktualisierenCommand { get; private set; }
        /// <summary>
        /// A generic command: the payout to remove arrives as the command parameter, and no
        /// can-execute delegate is given.
        /// </summary>
        public RelayCommand<AALStrukAuszahlung> ZahlungsauftragAuszahlungEntfernenCommand { get; private set; }
        /// <summary>
        /// Receives the DevExpress grid's CellValueChangedEventArgs, so its handler gets the edited
        /// cell's event data, not a bound property.
        /// </summary>
        public RelayCommand<CellValueChangedEventArgs> ZahlungsauftragCellValueChangedCommand { get; private set; }

        #endregion

        #region Reiter Auszahlungen pendent Bar

        public RelayCommand AuszahlungPendentBarAnpassenCommand { get; private set; }
        public RelayCommand AuszahlungPendentBarErledigtCommand { get; private set; }
        public RelayCommand AuszahlungPendentBarMouseDoubleClickCommand { get; private set; }
        public RelayCommand AuszahlungPendentBarAktualisierenCommand { get; private set; }

        public RelayCommand AuszahlungPendentBarAuszahlungsDatumAendernCommand { get; private set; }
        public RelayCommand AuszahlungPendentBarCellValueSelectionChangedCommand { get; private set; }

        #endregion

        #region Reiter erledigte Zahlungsaufträge

        public RelayCommand ErledigteZahlungsauftraegeZuruecksetzenCommand { get; private set; }
        public RelayCommand ErledigteZahlungsauftraegeAuszahlungStornoCommand { get; private set; }
        public RelayCommand ErledigteZahlungsauftragDruckenCommand { get; private set; }
        public RelayCommand ErledigteZahlungsauftraegeAktualisierenCommand { get; private set; }
        /// <summary>
        /// Receives the DevExpress grid's RowAllowEventArgs for the master row that is being
        /// expanded.
        /// </summary>
        public RelayCommand<RowAllowEventArgs> ErledigteZahlungsauftraegeMasterRowExpandingCommand { get; private set; }

        #endregion

        #region Reiter Erledigte Auszahlungen ohne Zahlungsauftrag

        /// <summary>
        /// The back commands on the completed tabs have no can-execute delegate. Only the refresh
        /// commands on these tabs are guarded.
        /// </summary>
        public RelayCommand ErledigteAuszahlungenOhneZahlauftragZurueckCommand { get; private set; }

        public RelayCommand ErledigteAuszahlungenOhneZahlauftragAktualisierenCommand { get; private set; }

        #endregion

        #region Reiter Erledigte Auszahlungen ohne Zahlweg

        public RelayCommand ErledigteAuszahlungenOhneZahlwegZurueckCommand { get; private set; }
        public RelayCommand ErledigteAuszahlungenOhneZahlwegAktualisierenCommand { get; private set; }

        #endregion

        #region Reiter erledigte Barauszahlungen

        public RelayCommand ErledigteBarAuszahlungenZurueckCommand { get; private set; }
        public RelayCommand ErledigteBarAuszahlungenQuittungCommand { get; private set; }
        public RelayCommand ErledigteBarAuszahlungenAktualisierenCommand { get; private set; }

        #endregion
        #endregion

        #region Contructor
        /// <summary>
        /// Only creates commands and reads no data. Field initializers have already run by then, so
        /// the re-read flags, the empty multi-selection collections and FontFamily are set before
        /// the first command exists.
        /// </summary>
        public UCLohnAuszahlungViewModel() 
        {
            //init Commands
            LoadedCommand = new(OnLoaded);
            // Each command pairs an execute method with an optional can-execute method. A
            // RelayCommand built without one always reports CanExecute as true.
            AbbruchCommand = new(AbbruchExecute);

            #region Reiter Auszahlung ohne Zahlweg
            // These must be assigned before any focused-row or selection setter runs, because
            // those setters call NotifyCanExecuteChanged on them and would dereference null
            // otherwise.
            AuszahlungOhneZahlwegAnpassenCommand = new(AuszahlungOhneZahlwegAnpassenExecute, AuszahlungOhneZahlwegAnpassenCanExecute);
            AuszahlungOhneZahlwegErledigtCommand = new(AuszahlungOhneZahlwegErledigtExecute, AuszahlungOhneZahlwegErledigtCanExecute);
            // The double-click command shares the adjust execute method with the button command,
            // but the can-execute check applies only to the button.
            AuszahlungOhneZahlwegMouseDoubleClickCommand = new(AuszahlungOhneZahlwegAnpassenExecute);
            // The refresh commands have their own can-execute methods, but none of the property
            // setters above re-queries them.
            AuszahlungOhneZahlwegAktualisierenCommand = new(AuszahlungOhneZahlwegAktualisierenExecute, AuszahlungOhneZahlwegAktualisierenCanExecute);
            // Selection-changed commands are created without a can-execute delegate, so they run
            // whenever they are executed.
            AuszahlungOhneZahlwegCellValueSelectionChangedCommand = new(AuszahlungOhneZahlwegCellValueSelectionChangedExecute);
            #endregion

            #region Reiter Auszahlungen pendent
            AuszahlungPendentAnpassenCommand = new(AuszahlungPendentAnpassenExecute, AuszahlungPendentAnpassenCanExecute);
            AuszahlungPendentErledigtCommand = new(AuszahlungPendentErledigtExecute, AuszahlungPendentErledigtCanExecute);
            AuszahlungPendentMouseDoubleClickCommand = new(AuszahlungPendentAnpassenExecute);
            AuszahlungPendentAktualisierenCommand = new(AuszahlungPendentAktualisierenExecute, AuszahlungPendentAktualisierenCanExecute);
            // Creating an order and changing the date both have guards that the pending
            // multi-selection setter re-queries. The date command is also re-queried by the date
            // setter.
            AuszahlungPendentZahlungsauftragErstellenCommand = new(AuszahlungPendentZahlungsauftragErstellenExecute, AuszahlungPendentZahlungsauftragErstellenCanExecute);
            AuszahlungPendentAuszahlungsDatumAendernCommand = new(AuszahlungPendentAuszahlungsDatumAendernExecute, AuszahlungPendentAuszahlungsDatumAendernCanExecute);
            AuszahlungPendentCellValueSelectionChangedCommand = new(AuszahlungPendentCellValueSelectionChangedExecute);
            #endregion

            #region Reiter Zahlungsaufträge
            // All four guarded order commands are refreshed together from the focused-order
            // setter.
            ZahlungsauftragAendernCommand = new(ZahlungsauftragAendernExecute, ZahlungsauftragAendernCanExecute);
            ZahlungsauftragUeberweisenCommand = new(ZahlungsauftragUeberweisenExecute, ZahlungsauftragUeberweisenCanExecute);
            ZahlungsauftragLoeschenCommand = new(ZahlungsauftragLoeschenExecute, ZahlungsauftragLoeschenCanExecute);
            ZahlungsauftragDruckenCommand = new(ZahlungsauftragDruckenExecute, ZahlungsauftragDruckenCanExecute);
            ZahlungsauftragAktualisierenCommand = new(ZahlungsauftragAktualisierenExecute, ZahlungsauftragAktualisierenCanExecute);
            // Generic commands take their input as a typed parameter. Neither of these two has a
            // can-execute delegate.
            ZahlungsauftragAuszahlungEntfernenCommand = new(ZahlungsauftragAuszahlungEntfernenExecute);
            ZahlungsauftragCellValueChangedCommand = new(OnZahlungsauftragCellValueChanged);
            #endregion

            #region Reiter Auszahlung pendent Bar
            AuszahlungPendentBarAnpassenCommand = new(AuszahlungPendentBarAnpassenExecute, AuszahlungPendentBarAnpassenCanExecute);
            AuszahlungPendentBarErledigtCommand = new(AuszahlungPendentBarErledigtExecute, AuszahlungPendentBarErledigtCanExecute);
            AuszahlungPendentBarMouseDoubleClickCommand = new(AuszahlungPendentBarAnpassenExecute);
            // Created here among the cash commands, although its property is declared with the
            // pending ones.
            AuszahlungPendentBarQuittungCommand = new(AuszahlungPendentBarQuittungExecute, AuszahlungPendentBarQuittungCanExecute);
            AuszahlungPendentBarAktualisierenCommand = new(AuszahlungPendentBarAktualisierenExecute, AuszahlungPendentBarAktualisierenCanExecute);
            AuszahlungPendentBarAuszahlungsDatumAendernCommand = new(AuszahlungPendentBarAuszahlungsDatumAendernExecute, AuszahlungPendentBarAuszahlungsDatumAendernCanExecute);
            AuszahlungPendentBarCellValueSelectionChangedCommand = new(AuszahlungPendentBarCellValueSelectionChangedExecute);

            #endregion

            #region Reiter erledigte Zahlungsaufträge
            ErledigteZahlungsauftraegeZuruecksetzenCommand = new(ErledigteZahlungsauftraegeZuruecksetzenExecute);
            ErledigteZahlungsauftraegeAuszahlungStornoCommand = new(ErledigteZahlungsauftraegeAuszahlungStornoExecute);
            ErledigteZahlungsauftragDruckenCommand = new(ErledigteZahlungsauftragDruckenExecute, ErledigteZahlungsauftragDruckenCanExecute);
            ErledigteZahlungsauftraegeAktualisierenCommand = new(ErledigteZahlungsauftraegeAktualisierenExecute, ErledigteZahlungsauftraegeAktualisierenCanExecute);
            // The generic master-row command takes the grid's expanding event arguments and has no
            // can-execute delegate.
            ErledigteZahlungsauftraegeMasterRowExpandingCommand = new(ErledigteZahlungsauftraegeMasterRowExpandingExecute);
            #endregion

            #region Reiter Erledigte Auszahlungen ohne Zahlauftrag

            // Back commands have no guard. The refresh command next to each one is guarded but not
            // re-queried by any setter above.
            ErledigteAuszahlungenOhneZahlauftragZurueckCommand = new(ErledigteAuszahlungenOhneZahlauftragZurueckExecute);
            ErledigteAuszahlungenOhneZahlauftragAktualisierenCommand = new(ErledigteAuszahlungenOhneZahlauftragAktualisierenExecute, ErledigteAuszahlungenOhneZahlauftragAktualisierenCanExecute);

            #endregion

            #region Reiter erledigte Auszahlungen ohne Zahlweg
            ErledigteAuszahlungenOhneZahlwegZurueckCommand = new(ErledigteAuszahlungenOhneZahlwegZurueckExecute);
            ErledigteAuszahlungenOhneZahlwegAktualisierenCommand = new(ErledigteAuszahlungenOhneZahlwegAktualisierenExecute, ErledigteAuszahlungenOhneZahlwegAktualisierenCanExecute);
            #endregion

            #region Reiter erledigte Barauszahlungen
            ErledigteBarAuszahlungenZurueckCommand = new(ErledigteBarAuszahlungenZurueckExecute);
            // The receipt command for completed cash payments has a can-execute method, and the
            // completed-cash back command has none.
            ErledigteBarAuszahlungenQuittungCommand = new(ErledigteBarAuszahlungenQuittungExecute, ErledigteBarAuszahlungenQuittungCanExecute);
            ErledigteBarAuszahlungenAktualisierenCommand = new(ErledigteBarAuszahlungenAktualisierenExecute, ErledigteBarAuszahlungenAktualisierenCanExecute);
            #endregion

        }
        #endregion
    }
}
