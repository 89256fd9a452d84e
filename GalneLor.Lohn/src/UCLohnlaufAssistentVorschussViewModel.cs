/*
 * Backs the wizard page of a payroll run that lists open advances for the employees picked on the
 * selection page. Two load methods walk those employees and read their advance entries up to the
 * end date of the chosen accounting period through one shared database context.
 * AlleMitarbeiterOffeneVorschussLesen groups the entries per employee and computes an old and a
 * new carried-forward balance. AlleMitarbeiterOffeneVorschussMitAuszahlungAusstehend lists pending
 * payouts one row each and shows or collapses that grid section. Both read their inputs through
 * ParentViewModel, so the basic-data and selection pages must be filled first; unticking or
 * ticking an entry then adjusts that employee's new balance in place.
 */
namespace GalneLor.Lohn
{
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Lohn;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

    /// <summary>
    /// Wizard-Seite für die offenen Vorschüsse der Lohn-Verarbeitung.
    /// </summary>
    public class UCLohnlaufAssistentVorschussViewModel : WizardSeiteBase
    {
        /// <summary>
        /// Each property below pairs a public name constant with a backing field. Its setter
        /// returns early on an equal value, so PropertyChanged fires only for a real change.
        /// </summary>
        public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
        private bool _nurAnzeigen;

        public const string NurAnzeigenInversPropertyName = nameof(NurAnzeigenInvers);
        /// <summary>
        /// Kept independently of _nurAnzeigen; neither setter updates the other, so a caller that
        /// needs them to be opposites must set both.
        /// </summary>
        private bool _nurAnzeigenInvers;
        
        public const string FontFamilyPropertyName = nameof(FontFamily);
        /// <summary>
        /// Read once from the global user configuration when the instance is created; a later
        /// change to that configuration reaches this view model only through the setter.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string VorschussOKPropertyName = nameof(VorschussOK);
        /// <summary>
        /// InitVorschussDaten resets this to false; nothing else in this class sets it.
        /// </summary>
        private bool _vorschussOK = false;

        public const string ListMitarbeiterOffeneVorschussPropertyName = nameof(ListMitarbeiterOffeneVorschuss);
        /// <summary>
        /// Starts as an empty instance, so the Clear calls in InitVorschussDaten and in the load
        /// method always have a collection to work on until the setter replaces it.
        /// </summary>
        private ObservableCollection<AALStrukMitarbeiterOffeneVorschuesse> _listMitarbeiterOffeneVorschuss = new ObservableCollection<AALStrukMitarbeiterOffeneVorschuesse>();

        public const string SelectedMitarbeiterOffeneVorschuesseDetailPropertyName = nameof(SelectedMitarbeiterOffeneVorschuesseDetail);
        /// <summary>
        /// Stays null until the grid selects a detail row; the selection handler does nothing while
        /// it is null.
        /// </summary>
        private AALStrukMitarbeiterOffeneVorschuesseDetail? _selectedMitarbeiterOffeneVorschuesseDetail = null;

        public const string ListMitarbeiterVorschussAusstehendeAuszahlungPropertyName = nameof(ListMitarbeiterVorschussAusstehendeAuszahlung);
        private ObservableCollection<AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend> _listMitarbeiterVorschussAusstehendeAuszahlung = new ObservableCollection<AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend>();

        public const string SelectedMitarbeiterVorschussAusstehendeAuszahlungPropertyName = nameof(SelectedMitarbeiterVorschussAusstehendeAuszahlung);
        private AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend? _selectedMitarbeiterVorschussAusstehendeAuszahlung = null;

        public const string AusstehendeAuszahlungGridHeightPropertyName = nameof(AusstehendeAuszahlungGridHeight);
        /// <summary>
        /// The initial four-star height matches the value the load method sets when pending payouts
        /// exist; an empty load sets it to zero pixels.
        /// </summary>
        private GridLength _ausstehendeAuszahlungGridHeight = new GridLength(4, GridUnitType.Star);

        public const string VisibilityAusstehendeAuszahlungPropertyName = nameof(VisibilityAusstehendeAuszahlung);
        /// <summary>
        /// Starts collapsed and becomes visible only after a load finds at least one pending
        /// payout.
        /// </summary>
        private Visibility _visibilityAusstehendeAuszahlung = Visibility.Collapsed;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public UCLohnlaufAssistentVorschussViewModel() : base()
        {
            // The grid's cell events reach the view model through these commands; the changing
            // command recalculates the balance, and both expect the grid's
            // CellValueChangedEventArgs as parameter.
            this.CellValueChangingVorschussAuswahlCommand = new RelayCommand<CellValueChangedEventArgs>(this.OnCellValueChangingVorschussAuswahl);
            this.CellValueChangedVorschussAuswahlCommand = new RelayCommand<CellValueChangedEventArgs>(this.OnCellValueChangedVorschussAuswahl);
        }
        
        #region Public Properties

        /// <summary>
        /// Must be set before either load method runs; they read the accounting period from its
        /// basic-data page and the chosen employees from its selection page, and load nothing if
        /// any of these is null.
        /// </summary>
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }
        
        public override string Description
        {
            get
            {
                return GalneLor.Resources.Resources.AOResource.TXT_LohnlaufWizard_Beschreibung_OffeneVorschuesse;
            }
        }
        
        public override string Header
        {
            get
            {
                return GalneLor.Resources.Resources.AOResource.TXT_OffeneVorschuesse;
            }
        }

        public RelayCommand<CellValueChangedEventArgs> CellValueChangingVorschussAuswahlCommand { get; private set; }
        public RelayCommand<CellValueChangedEventArgs> CellValueChangedVorschussAuswahlCommand { get; private set; }

        /// <summary>
        /// Plain flag with change notification; the view model itself never reads it.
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
        
        // Allgemeine Schriftart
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
        
        // Vorschuss Eingabe ist OK
        public bool VorschussOK
        {
            get
            {
                return _vorschussOK;
            }

            set
            {
                if (_vorschussOK == value)
                {
                    return;
                }

                _vorschussOK = value;
                OnPropertyChanged(VorschussOKPropertyName);
            }
        }

        // ListMitarbeiterOffeneVorschuss
        public ObservableCollection<AALStrukMitarbeiterOffeneVorschuesse> ListMitarbeiterOffeneVorschuss
        {
            get
            {
                return _listMitarbeiterOffeneVorschuss;
            }

            set
            {
                // Collections are compared by reference, so assigning a freshly built collection
                // always raises PropertyChanged and bound grids switch to the new instance.
                if (_listMitarbeiterOffeneVorschuss == value)
                {
                    return;
                }

                _listMitarbeiterOffeneVorschuss = value;
                OnPropertyChanged(ListMitarbeiterOffeneVorschussPropertyName);
            }
        }
        
        // SelectedMitarbeiterOffeneVorschuesseDetail
        public AALStrukMitarbeiterOffeneVorschuesseDetail? SelectedMitarbeiterOffeneVorschuesseDetail
        {
            get
            {
                return _selectedMitarbeiterOffeneVorschuesseDetail;
            }

            set
            {
                if (_selectedMitarbeiterOffeneVorschuesseDetail == value)
                {
                    return;
                }

                _selectedMitarbeiterOffeneVorschuesseDetail = value;
                OnPropertyChanged(SelectedMitarbeiterOffeneVorschuesseDetailPropertyName);
            }
        }

        // ListMitarbeiterVorschussAusstehendeAuszahlung
        public ObservableCollection<AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend> ListMitarbeiterVorschussAusstehendeAuszahlung
        {
            get
            {
                return _listMitarbeiterVorschussAusstehendeAuszahlung;
            }

            set
            {
                if (_listMitarbeiterVorschussAusstehendeAuszahlung == value)
                {
                    return;
                }

                _listMitarbeiterVorschussAusstehendeAuszahlung = value;
                OnPropertyChanged(ListMitarbeiterVorschussAusstehendeAuszahlungPropertyName);
            }
        }

        // SelectedMitarbeiterVorschussAusstehendeAuszahlung
        public AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend? SelectedMitarbeiterVorschussAusstehendeAuszahlung
        {
            get
            {
                return _selectedMitarbeiterVorschussAusstehendeAuszahlung;
            }

            set
            {
                if (_selectedMitarbeiterVorschussAusstehendeAuszahlung == value)
                {
                    return;
                }

                _selectedMitarbeiterVorschussAusstehendeAuszahlung = value;
                OnPropertyChanged(SelectedMitarbeiterVorschussAusstehendeAuszahlungPropertyName);
            }
        }

        // AusstehendeAuszahlungGridHeight
        public GridLength AusstehendeAuszahlungGridHeight
        {
            get { return _ausstehendeAuszahlungGridHeight; }

            set
            {
                // GridLength compares value and unit type, so setting the same star or pixel
                // height again raises no notification.
                if (_ausstehendeAuszahlungGridHeight == value)
                {
                    return;
                }

                _ausstehendeAuszahlungGridHeight = value;
                OnPropertyChanged(AusstehendeAuszahlungGridHeightPropertyName);
            }
        }
        
        // VisibilityAusstehendeAuszahlung
        public Visibility VisibilityAusstehendeAuszahlung
        {
            get { return _visibilityAusstehendeAuszahlung; }

            set
            {
                if (_visibilityAusstehendeAuszahlung == value)
                {
                    return;
                }

                _visibilityAusstehendeAuszahlung = value;
                OnPropertyChanged(VisibilityAusstehendeAuszahlungPropertyName);
            }
        }

        #endregion Public Properties
        
        #region Private Methods

        /// <summary>
        /// Command Vorschuss Selektion Ändern
        /// </summary>
        private void OnCellValueChangingVorschussAuswahl(CellValueChangedEventArgs pParameter)
        {
            ((TableView)pParameter.Source).PostEditor();

            // PostEditor, called just above, writes the pending editor value into the row first,
            // so Selektiert already holds the new checkbox state when the balance is recalculated
            // here.
            if (this.SelectedMitarbeiterOffeneVorschuesseDetail != null)
            {
                // The detail row holds no link to its parent entry, so the employee ID is used to
                // find the matching group in ListMitarbeiterOffeneVorschuss.
                int _mitarbeiterID = this.SelectedMitarbeiterOffeneVorschuesseDetail.MitarbeiterVorschuss.AMAMIMitarbeiterID;
                // An entry without an amount counts as 0 and leaves the balance unchanged.
                var _betrag = this.SelectedMitarbeiterOffeneVorschuesseDetail.MitarbeiterVorschuss.AMAMVBetrag ?? 0;

                // Takes the first group with this employee ID; if none exists, for example after
                // the list was reloaded, the balance stays as it is.
                var _aalStrukMitarbeiterOffeneVorschuesse = this.ListMitarbeiterOffeneVorschuss.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == _mitarbeiterID).FirstOrDefault();
                if (_aalStrukMitarbeiterOffeneVorschuesse != null)
                {
                    // The sign matches the load, where a Rueckzahlung entry, the only kind with
                    // IsEnabled true, is subtracted. Example: SaldovortragNeu 800 and an entry of
                    // 200; unticking gives 1000, ticking again gives 800.
                    if (this.SelectedMitarbeiterOffeneVorschuesseDetail.Selektiert == true)
                    {
                        _aalStrukMitarbeiterOffeneVorschuesse.SaldovortragNeu = _aalStrukMitarbeiterOffeneVorschuesse.SaldovortragNeu - _betrag;
                    }
                    else
                    {
                        _aalStrukMitarbeiterOffeneVorschuesse.SaldovortragNeu = _aalStrukMitarbeiterOffeneVorschuesse.SaldovortragNeu + _betrag;
                    }
                }
            }
        }

        /// <summary>
        /// Command Vorschuesse Auswahl Changed
        /// </summary>
        private void OnCellValueChangedVorschussAuswahl(CellValueChangedEventArgs pParameter)
        {

        }

        /// <summary>
        /// Alle Privaten Property initialisieren
        /// </summary>
        public void InitVorschussDaten()
        {
            // Resets the page to its empty state; the two lists are cleared in place, so bindings
            // keep the same instances.
            this.VorschussOK = false;

            this.ListMitarbeiterOffeneVorschuss.Clear();

            this.ListMitarbeiterVorschussAusstehendeAuszahlung.Clear();
        }

        #endregion Private Methods
        
        #region Public Methods

        /// <summary>
        /// Read alle Mitarbeiter mit offenen Vorschüssen
        /// </summary>
        public void AlleMitarbeiterOffeneVorschussLesen()
        {
            // The groups are collected in a local collection and assigned to the property only at
            // the end, so the grid sees one complete, sorted list instead of a row-by-row build.
            ObservableCollection<AALStrukMitarbeiterOffeneVorschuesse> _listMitarbeiterOffeneVorschuss = new ObservableCollection<AALStrukMitarbeiterOffeneVorschuesse>();

            // The finally block restores the cursor, even when the database access throws.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // Cleared first so that a failed precondition or an exception leaves an empty list
                // on screen, not data from an earlier run.
                this.ListMitarbeiterOffeneVorschuss.Clear();

                // All five references are needed below; if any is null the method quietly leaves
                // the list empty.
                if (this.ParentViewModel != null
                    && this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null
                    && this.ParentViewModel.MLohnlaufAssistentSelektionViewModel != null
                    && this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode != null
                    && this.ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt != null)
                {
                    // Liste der ausgewählten Mitarbeiter
                    List<AMAMOLOMitarbeiter> _listMitarbeiterAusgewaehlt = new List<AMAMOLOMitarbeiter>(this.ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt);

                    // The selected employees were copied into a new list just above, so the loop
                    // walks a snapshot; one database context serves all employees and is disposed
                    // after the loop.
                    using (AOMandantLohnContextCore _dbContextMandantCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // The connection is checked before the per-employee queries that follow.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_dbContextMandantCore);
                        
                        foreach (var _aMAMOLOMitarbeiter in _listMitarbeiterAusgewaehlt)
                        {
                            var _aMAMIMitarbeiterID = _aMAMOLOMitarbeiter.AMAMIMitarbeiterID;
                            // A missing end date of the period falls back to DateTime.MinValue as
                            // the cut-off date passed to the query.
                            var _listMitarbeiterVorschuss = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAll(_dbContextMandantCore, _aMAMOLOMitarbeiter,
                                                                                                                           this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAAPDatumBis ?? DateTime.MinValue));
                            
                            // Employees without entries up to the cut-off date get no group and do
                            // not appear in the list.
                            if (_listMitarbeiterVorschuss != null && _listMitarbeiterVorschuss.Count > 0)
                            {
                                AALStrukMitarbeiterOffeneVorschuesse _aALStrukMitarbeiterOffeneVorschuesse = new AALStrukMitarbeiterOffeneVorschuesse();
                                _aALStrukMitarbeiterOffeneVorschuesse.Mitarbeiter = _aMAMOLOMitarbeiter;

                                decimal _mitarbeiterSaldo = 0;
                                
                                foreach (var _mitarbeiterVorschuss in _listMitarbeiterVorschuss)
                                {
                                    // AALStrukMitarbeiterOffeneVorschuesseDetail - Detail hinzufügen
                                    AALStrukMitarbeiterOffeneVorschuesseDetail _aALStrukMitarbeiterOffeneVorschuesseDetail = new AALStrukMitarbeiterOffeneVorschuesseDetail();
                                    // Every detail starts ticked, which matches the balance
                                    // computed below, where every entry is counted; unticking
                                    // later reverses an entry's share through the selection
                                    // handler.
                                    _aALStrukMitarbeiterOffeneVorschuesseDetail.Selektiert = true;
                                    // Only Rueckzahlung entries are marked enabled; all other
                                    // types are shown with IsEnabled false.
                                    if (_mitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung)
                                    {
                                        _aALStrukMitarbeiterOffeneVorschuesseDetail.IsEnabled = true;
                                    }
                                    else
                                    {
                                        _aALStrukMitarbeiterOffeneVorschuesseDetail.IsEnabled = false;
                                    }
                                    
                                    _aALStrukMitarbeiterOffeneVorschuesseDetail.MitarbeiterVorschuss = _mitarbeiterVorschuss;
                                    _aALStrukMitarbeiterOffeneVorschuesse.ListAALStrukMitarbeiterOffeneVorschuesseDetail.Add(_aALStrukMitarbeiterOffeneVorschuesseDetail);


                                    // The running balance adds Vorschuss and type 7 amounts and
                                    // subtracts Rueckzahlung and type 3 amounts; other types are
                                    // listed but not counted. Example: Vorschuss 300, Rueckzahlung
                                    // 200, type 3 50 gives 300 - 200 - 50 = 50.
                                    if (_mitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss) // Vorschuss addieren
                                    {
                                        _mitarbeiterSaldo = _mitarbeiterSaldo + (_mitarbeiterVorschuss.AMAMVBetrag ?? 0);
                                    }
                                    else if (_mitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung) // Bezahlt subtrahieren
                                    {
                                        _mitarbeiterSaldo = _mitarbeiterSaldo - (_mitarbeiterVorschuss.AMAMVBetrag ?? 0);
                                    }
                                    else if (_mitarbeiterVorschuss.AMAMVVorschussTyp == 3) // Korrektur subtrahieren
                                    {
                                        _mitarbeiterSaldo = _mitarbeiterSaldo - (_mitarbeiterVorschuss.AMAMVBetrag ?? 0);
                                    }
                                    else if (_mitarbeiterVorschuss.AMAMVVorschussTyp == 7) // Bezahlt Ohne Auszahlung addieren
                                    {
                                        _mitarbeiterSaldo = _mitarbeiterSaldo + (_mitarbeiterVorschuss.AMAMVBetrag ?? 0);
                                    }
                                }

                                // Same cut-off date as in the query above: the end of the chosen
                                // period, or DateTime.MinValue when it has none.
                                DateTime _maxDatumBis = this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAAPDatumBis ?? DateTime.MinValue;
                                // The old carried-forward balance comes from a separate query up
                                // to the cut-off date, so it is not derived from the entries
                                // listed here.
                                _aALStrukMitarbeiterOffeneVorschuesse.SaldovortragAlt = AMADBLOMitarbeiterVorschuss.SaldoPerDatumNurVerarbeitete(_dbContextMandantCore, _aMAMIMitarbeiterID, _maxDatumBis);
                                // New balance = old balance (null counts as 0) plus the sum of the
                                // listed entries. Example: old 1000 and sum 50 give 1050.
                                _aALStrukMitarbeiterOffeneVorschuesse.SaldovortragNeu = (_aALStrukMitarbeiterOffeneVorschuesse.SaldovortragAlt ?? 0) + _mitarbeiterSaldo;

                                // Only employees that reached this point get a group; the list
                                // holds at most one group per selected employee.
                                _listMitarbeiterOffeneVorschuss.Add(_aALStrukMitarbeiterOffeneVorschuesse);
                            }
                        }

                        // sortieren
                        _listMitarbeiterOffeneVorschuss = new ObservableCollection<AALStrukMitarbeiterOffeneVorschuesse>(_listMitarbeiterOffeneVorschuss.OrderBy(o => o.Mitarbeiter.AMAMIName).ThenBy(o => o.Mitarbeiter.AMAMIVorname));
                        // The default order is last name, then first name. If the client's
                        // standard sort is PersonalNr, the list is sorted again by personnel
                        // number; OrderBy is stable, so equal numbers keep their name order.
                        if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null)
                        {
                            if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert)
                            {
                                // Namen sind um Personalnummer erweitert
                            }
                            if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                            {
                                // Sort Personalnummer nach zahlen
                                _listMitarbeiterOffeneVorschuss = new ObservableCollection<AALStrukMitarbeiterOffeneVorschuesse>(_listMitarbeiterOffeneVorschuss.OrderBy(o => o.Mitarbeiter.AMAMIPersonalnummer));
                            }
                        }
                        
                        // Swapping in the new instance raises PropertyChanged; the empty
                        // collection cleared above is dropped.
                        this.ListMitarbeiterOffeneVorschuss = _listMitarbeiterOffeneVorschuss;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with their base exception and not rethrown, so the wizard
                // stays open with whatever list state existed when the error occurred.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Resets the cursor set at the start on every path out of the try block.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Read alle Mitarbeiter Offene Vorschuesse und Auszahlung Ausstehend
        /// </summary>
        public void AlleMitarbeiterOffeneVorschussMitAuszahlungAusstehendLesen()
        {
            // Collected locally and assigned once at the end, in the same way as the open-advances
            // load.
            ObservableCollection<AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend> _listAALStrukMitarbeiterVorschuss = new ObservableCollection<AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend>();

            AALGlobal.SetMouseCursorToWait();

            try
            {
                // Cleared and collapsed first, so a failed precondition, an exception or an empty
                // result leaves the section hidden with zero height.
                this.ListMitarbeiterVorschussAusstehendeAuszahlung.Clear();

                // Collapsing alone would keep the grid row's star height; setting it to zero
                // pixels gives the space to the rest of the page.
                this.VisibilityAusstehendeAuszahlung = Visibility.Collapsed;
                this.AusstehendeAuszahlungGridHeight = new GridLength(0, GridUnitType.Pixel);

                // Same preconditions as the open-advances load; if any is null the section stays
                // hidden.
                if (this.ParentViewModel != null
                    && this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null
                    && this.ParentViewModel.MLohnlaufAssistentSelektionViewModel != null
                    && this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode != null
                    && this.ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt != null)
                {
                    // Liste der ausgewählten Mitarbeiter
                    List<AMAMOLOMitarbeiter> _listMitarbeiterAusgewaehlt = new List<AMAMOLOMitarbeiter>(this.ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt);
                    
                    // The employees are taken from a snapshot copy, and one context serves every
                    // query in the loop, as in the open-advances load.
                    using (var _dbContextMandantCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_dbContextMandantCore);
                        
                        foreach (var _aMAMOLOMitarbeiter in _listMitarbeiterAusgewaehlt)
                        {
                            // Queries only entries whose payout is still pending, up to the period
                            // end date or DateTime.MinValue when it is missing.
                            List<AMAMOLOMitarbeiterVorschuss> _listMitarbeiterVorschuss = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAllVorschuesseAuszahlungAusstehend
                                                                                                                                (_dbContextMandantCore, _aMAMOLOMitarbeiter,
                                                                                                                                 this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAAPDatumBis ?? DateTime.MinValue));
                            
                            if (_listMitarbeiterVorschuss != null && _listMitarbeiterVorschuss.Count > 0)
                            {
                                // AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend - Detail hinzufügen
                                foreach (var _mitarbeiterVorschuss in _listMitarbeiterVorschuss)
                                {
                                    // Unlike the open-advances load there is no grouping: each
                                    // pending entry becomes its own row, carrying its employee for
                                    // display and sorting.
                                    AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend _aALStrukMitarbeiterVorschuesse = new AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend();
                                    _aALStrukMitarbeiterVorschuesse.Mitarbeiter = _aMAMOLOMitarbeiter;
                                    _aALStrukMitarbeiterVorschuesse.MitarbeiterVorschuss = _mitarbeiterVorschuss;
                                    
                                    // Bar oder KontoID
                                    if (_mitarbeiterVorschuss.AMAFIKID != null)
                                    {
                                        // The payout-type text follows only whether AMAFIKID is
                                        // set: set gives the Barauszahlung text, null gives the
                                        // Ueberweisung text.
                                        _aALStrukMitarbeiterVorschuesse.BarOderKonto = GalneLor.Resources.Resources.AOResource.TXT_Barauszahlung;
                                    }
                                    else
                                    {
                                        _aALStrukMitarbeiterVorschuesse.BarOderKonto = GalneLor.Resources.Resources.AOResource.TXT_Ueberweisung;
                                    }

                                    _listAALStrukMitarbeiterVorschuss.Add(_aALStrukMitarbeiterVorschuesse);
                                }
                            }
                        }

                        // Sorting runs only on a non-empty result; an empty collection is still
                        // assigned below.
                        if (_listAALStrukMitarbeiterVorschuss != null && _listAALStrukMitarbeiterVorschuss.Count > 0)
                        {
                            // sortieren
                            _listAALStrukMitarbeiterVorschuss = new ObservableCollection<AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend>(_listAALStrukMitarbeiterVorschuss.OrderBy(o => o.Mitarbeiter.AMAMIName).ThenBy(o => o.Mitarbeiter.AMAMIVorname));
                            // Same ordering rules as the open-advances list: by name, then by
                            // personnel number if the client's standard sort is PersonalNr.
                            if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null)
                            {
                                if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert)
                                {
                                    // Namen sind um Personalnummer erweitert
                                }
                                if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                                {
                                    // Sort Personalnummer nach zahlen
                                    _listAALStrukMitarbeiterVorschuss = new ObservableCollection<AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend>(_listAALStrukMitarbeiterVorschuss.OrderBy(o => o.Mitarbeiter.AMAMIPersonalnummer));
                                }
                            }
                        }
                        
                        // Always assigns the new instance when the preconditions held, even when
                        // it is empty.
                        this.ListMitarbeiterVorschussAusstehendeAuszahlung = _listAALStrukMitarbeiterVorschuss;
                    }
                }

                // Shows the section at four-star height only when at least one pending payout was
                // loaded; otherwise it stays in the collapsed state set at the start.
                if (this.ListMitarbeiterVorschussAusstehendeAuszahlung != null && this.ListMitarbeiterVorschussAusstehendeAuszahlung.Count > 0)
                {
                    this.VisibilityAusstehendeAuszahlung = Visibility.Visible;
                    this.AusstehendeAuszahlungGridHeight = new GridLength(4, GridUnitType.Star);
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed like in the open-advances load; rows loaded before the
                // error are not assigned, and the section stays collapsed.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        #endregion Public Methods
    }
}
