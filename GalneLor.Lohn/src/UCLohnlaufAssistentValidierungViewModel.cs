/*
 * Runs the validation of the employees picked on the selection page as a wizard step, then decides
 * whether the wizard may go on. MitarbeiterValidierungStart locks navigation, resets the progress
 * bar and starts a new BackgroundWorker. worker_DoWork collects the run basics from the sibling
 * pages reached through ParentViewModel, calls the validation and keeps the result in
 * MListValidierungMitarbeiter. worker_RunWorkerCompleted copies that result into the bound list,
 * unlocks navigation and lets CheckCanNext set CanNext. ParentViewModel must be set before a run
 * starts, because the start and the validation read its pages directly.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.Input;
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
    /// Employee validation page of the payroll run wizard. It validates the selected employees on a
    /// BackgroundWorker (AOLOValidierungMitarbeiter) and lists the findings. Findings of error type
    /// 3 or 4 stop the run, unless FehlerhafteMINichtBeruecksichtigen leaves those employees out.
    /// </summary>
    public class UCLohnlaufAssistentValidierungViewModel : WizardSeiteBase
    {
        /// <summary>
        /// A new worker is created for each run and kept here so worker_DoWork can hand it to the
        /// validation for progress reports.
        /// </summary>
        private BackgroundWorker MWorkerMitarbeiterValidierung;
        /// <summary>
        /// Carries the result from worker_DoWork to worker_RunWorkerCompleted. It is written on the
        /// worker thread and read in the completion handler, which runs only after the work has
        /// finished.
        /// </summary>
        private List<AOLOMitarbeiterMeldung> MListValidierungMitarbeiter = new List<AOLOMitarbeiterMeldung>();

        public UCLohnlaufAssistentValidierungViewModel()
        {
            MitarbeiterValidierungCommand = new RelayCommand(MitarbeiterValidierungExecute);
        }

        #region Properties
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }

        public override string Description
        { get { return AOResource.TXT_LohnlaufWizard_Beschreibung_Validierung; } }

        public override string Header
        { get { return AOResource.TXT_Validierung; } }

        public RelayCommand MitarbeiterValidierungCommand { get; private set; }

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Starts with the font taken from the global user configuration.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            get { return _fontFamily; }
            set { if (_fontFamily == value) return; _fontFamily = value; OnPropertyChanged(FontFamilyPropertyName); }
        }

        public const string ListValidierungMitarbeiterPropertyName = "ListValidierungMitarbeiter";
        /// <summary>
        /// The completion handler replaces the whole collection rather than adding items, so this
        /// setter's change notification is what refreshes the binding.
        /// </summary>
        private ObservableCollection<AOLOMitarbeiterMeldung> _listValidierungMitarbeiter = new ObservableCollection<AOLOMitarbeiterMeldung>();
        public ObservableCollection<AOLOMitarbeiterMeldung> ListValidierungMitarbeiter
        {
            get { return _listValidierungMitarbeiter; }
            set { if (_listValidierungMitarbeiter == value) return; _listValidierungMitarbeiter = value; OnPropertyChanged(ListValidierungMitarbeiterPropertyName); }
        }

        public const string SelectedValidierungMitarbeiterPropertyName = "SelectedValidierungMitarbeiter";
        private AOLOMitarbeiterMeldung _selectedValidierungMitarbeiter;
        public AOLOMitarbeiterMeldung SelectedValidierungMitarbeiter
        {
            get { return _selectedValidierungMitarbeiter; }
            set { if (_selectedValidierungMitarbeiter == value) return; _selectedValidierungMitarbeiter = value; OnPropertyChanged(SelectedValidierungMitarbeiterPropertyName); }
        }

        public const string FehlerhafteMINichtBeruecksichtigenPropertyName = "FehlerhafteMINichtBeruecksichtigen";
        private bool _fehlerhafteMINichtBeruecksichtigen = false;
        /// <summary>
        /// When set, employees with errors are left out of the run instead of stopping it.
        /// </summary>
        public bool FehlerhafteMINichtBeruecksichtigen
        {
            get { return _fehlerhafteMINichtBeruecksichtigen; }
            // Re-evaluates CanNext at once, so ticking the box unlocks Next even while findings of
            // type 3 or 4 remain.
            set { if (_fehlerhafteMINichtBeruecksichtigen == value) return; _fehlerhafteMINichtBeruecksichtigen = value; OnPropertyChanged(FehlerhafteMINichtBeruecksichtigenPropertyName); CheckCanNext(); }
        }

        public const string ProgressbarValuePropertyName = "ProgressbarValue";
        private int _progressbarValue = 0;
        public int ProgressbarValue
        {
            get { return _progressbarValue; }
            set { if (_progressbarValue == value) return; _progressbarValue = value; OnPropertyChanged(ProgressbarValuePropertyName); }
        }

        /// <summary>
        /// Set to the number of selected employees, so ProgressbarValue counts employees, not
        /// percent.
        /// </summary>
        public const string ProgressbarMaximunPropertyName = "ProgressbarMaximun";
        private int _progressbarMaximun = 0;
        public int ProgressbarMaximun
        {
            get { return _progressbarMaximun; }
            set { if (_progressbarMaximun == value) return; _progressbarMaximun = value; OnPropertyChanged(ProgressbarMaximunPropertyName); }
        }

        public const string ProgressbarContentPropertyName = "ProgressbarContent";
        private string _progressbarContent = string.Empty;
        public string ProgressbarContent
        {
            get { return _progressbarContent; }
            set { if (_progressbarContent == value) return; _progressbarContent = value; OnPropertyChanged(ProgressbarContentPropertyName); }
        }

        public const string ProgressBarVisibilityPropertyName = "ProgressBarVisibility";
        private Visibility _progressBarVisibility = Visibility.Hidden;
        public Visibility ProgressBarVisibility
        {
            get { return _progressBarVisibility; }
            set { if (_progressBarVisibility == value) return; _progressBarVisibility = value; OnPropertyChanged(ProgressBarVisibilityPropertyName); }
        }
        #endregion

        #region Methoden
        private void MitarbeiterValidierungExecute()
        {
            // A manual start never advances on its own.
            if (ParentViewModel != null)
            {
                ParentViewModel.MNachMitarbeiterValiderungAutoWeiter = false;
            }
            MitarbeiterValidierungStart();
        }

        /// <summary>
        /// True when a finding of error type 3 or 4 is left.
        /// </summary>
        public bool CheckValidierungsMeldungenFehler()
        {
            // A finding without Meldung or FehlerLevel does not count, and neither does any other
            // error type. A list holding only type 2 findings gives false, so CheckCanNext enables
            // Next. A null list also gives false.
            return ListValidierungMitarbeiter != null && ListValidierungMitarbeiter.Any(w => w.Meldung?.FehlerLevel != null && (w.Meldung.FehlerLevel.FehlerTyp == 3 || w.Meldung.FehlerLevel.FehlerTyp == 4));
        }

        /// <summary>
        /// Validates the selected employees with the basics of the run, including the open advances
        /// of the advance page. Runs on the caller's thread; the worker only reports progress.
        /// </summary>
        public List<AOLOMitarbeiterMeldung> MitarbeiterValidieren(BackgroundWorker pWorker)
        {
            // Needs the basics page with a selected period and a selected run type. If any of
            // these is missing, the accesses below throw, and worker_DoWork logs the exception.
            UCLohnlaufAssistentGrundlagenViewModel lGrundlagen = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel;
            AALGlobalLohn.StructLohndatenMitarbeiterValidierungMehrere lStruct = new AALGlobalLohn.StructLohndatenMitarbeiterValidierungMehrere
            {
                MitarbeiterVonDBNeuLesen = true,
                Kalenderjahr = lGrundlagen.SelectedAbrechnungsPeriode.AMAKJJahr,
                Abrechnungsperiode = lGrundlagen.SelectedAbrechnungsPeriode,
                Abrechnungsdatum = lGrundlagen.AbrechnungsDatum,
                LohnlaufTyp = lGrundlagen.LohnlaufTypSelectedItem.ID,
                LohnlaufNr = lGrundlagen.LaufNr,
                ListMitarbeiter = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt),
                ListMitarbeiterOffeneVorschuss = ParentViewModel.MLohnlaufAssistentVorschussViewModel?.ListMitarbeiterOffeneVorschuss?.ToList(),
                InklusivMitarbeiterLohndaten = lGrundlagen.InklMitarbeiterLohndaten
            };
            // The worker is passed along so that the validation's progress reports arrive in
            // worker_ProgressChanged.
            return AOLOValidierungMitarbeiter.LohnlaufMitarbeiterValidierungListe(lStruct, pWorker);
        }

        public void MitarbeiterValidierungStart()
        {
            // Navigation stays disabled while the worker runs.
            ShowNext = false;
            CanNext = false;
            ShowBack = false;
            CanBack = false;
            CanCancel = false;
            AALGlobal.SetMouseCursorToWait();
            // Old findings are cleared first, so no stale result is shown while the new run is
            // going.
            ListValidierungMitarbeiter.Clear();
            ProgressbarValue = 0;
            ProgressbarMaximun = ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt.Count;
            ProgressbarContent = string.Empty;
            ProgressBarVisibility = Visibility.Visible;
            // Each run gets a fresh worker with its own handlers attached, so the next three lines
            // must come before RunWorkerAsync.
            MWorkerMitarbeiterValidierung = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            MWorkerMitarbeiterValidierung.DoWork += worker_DoWork;
            MWorkerMitarbeiterValidierung.ProgressChanged += worker_ProgressChanged;
            MWorkerMitarbeiterValidierung.RunWorkerCompleted += worker_RunWorkerCompleted;
            if (!MWorkerMitarbeiterValidierung.IsBusy)
                MWorkerMitarbeiterValidierung.RunWorkerAsync();
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on a pool thread. An exception is logged and the work ends normally, so
                // worker_RunWorkerCompleted still restores navigation.
                MListValidierungMitarbeiter = MitarbeiterValidieren(MWorkerMitarbeiterValidierung);
            }
            catch (Exception ex) { AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false); }
        }

        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressPercentage is read as the count of employees done and shown against
            // ProgressbarMaximun. Example: a report of 3 with 10 employees selected shows "3", the
            // TXT_Von text, then "10".
            ProgressbarValue = e.ProgressPercentage;
            ProgressbarContent = ProgressbarValue.ToString() + " " + AOResource.TXT_Von + " " + ProgressbarMaximun.ToString();
        }

        /// <summary>
        /// Shows the findings and restores the navigation. Started by Next from the wizard and
        /// without findings, the page moves on by itself.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ProgressbarContent = string.Empty;
                ProgressBarVisibility = Visibility.Hidden;
                ShowBack = true;
                CanBack = true;
                ShowNext = true;
                CanCancel = true;
                // A null result becomes an empty list, which counts as no findings.
                ListValidierungMitarbeiter = new ObservableCollection<AOLOMitarbeiterMeldung>(MListValidierungMitarbeiter ?? new List<AOLOMitarbeiterMeldung>());
                // Unlike the navigation flags set above, CanNext is left to CheckCanNext, so
                // blocking findings keep Next disabled.
                CheckCanNext();
                // Auto advance needs the flag from the wizard and no finding at all. Even a
                // finding that does not block keeps the page open.
                if (ParentViewModel.MNachMitarbeiterValiderungAutoWeiter && ListValidierungMitarbeiter.Count == 0)
                {
                    // Reset before moving on, so a later completion does not advance again without
                    // a new request.
                    ParentViewModel.MNachMitarbeiterValiderungAutoWeiter = false;
                    // Moves on only while this page is still the wizard's current item.
                    if (ParentViewModel.SelectedItem == this)
                    {
                        ParentViewModel.WeiterExecute(new CancelEventArgs());
                    }
                }
            }
            catch (Exception ex) { AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false); }
            finally { AALGlobal.SetMouseCursorToNull(); }
        }

        private void CheckCanNext()
        {
            // Example: with no finding of type 3 or 4, or with the box ticked, Next is enabled.
            // With one type 4 finding and the box unticked, Next stays disabled.
            CanNext = FehlerhafteMINichtBeruecksichtigen || !CheckValidierungsMeldungenFehler();
        }
        #endregion
    }
}
