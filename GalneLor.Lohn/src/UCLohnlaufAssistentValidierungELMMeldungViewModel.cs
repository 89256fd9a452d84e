/*
 * A payroll wizard page that checks the ELM reports of the chosen payroll run on a
 * BackgroundWorker and then lists the findings. ELMMeldungValidierungStart locks the wizard
 * buttons, resets the progress display and starts the worker. worker_DoWork calls
 * ELMMeldungenValidieren, which packs the run data into a struct and hands it to
 * AOLOValidierungELMMeldung.LohnlaufELMMeldungValidierung together with the worker. Progress
 * reports update the bar through worker_ProgressChanged. worker_RunWorkerCompleted unlocks the
 * buttons and copies the result into the bound collection; if the parent's auto-advance flag is
 * set and nothing was found, it moves on to the selection page.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.Input;
using Brirelio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public class UCLohnlaufAssistentValidierungELMMeldungViewModel : WizardSeiteBase
    {
        /// <summary>
        /// A new instance is created on every ELMMeldungValidierungStart. DoWork passes it to the
        /// validation, so progress reported through it reaches worker_ProgressChanged on this page.
        /// </summary>
        private BackgroundWorker MWorkerELMMeldungValidierung;
        /// <summary>
        /// Written by worker_DoWork on the worker thread and read only in
        /// worker_RunWorkerCompleted, which copies it into ListValidierungELMMeldung. The bound
        /// collection is therefore never touched from the worker thread.
        /// </summary>
        private List<AOLOValidierungELMMeldung> MListValidierungELMMeldung = new List<AOLOValidierungELMMeldung>();

        public UCLohnlaufAssistentValidierungELMMeldungViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // The CanExecute delegate always returns true, so the validation button is never
            // disabled by the command itself. Instead, the wizard buttons are locked while a run
            // is in progress.
            ELMMeldungValidierungCommand = new RelayCommand(ELMMeldungValidierungExecute, ELMMeldungValidierungCanExecute);
        }

        #region Properties

        /// <summary>
        /// Must be assigned before the page loads, because OnLoaded reads it without a null check.
        /// Most other methods reach the Grundlagen page and the selection page through it.
        /// </summary>
        public WILohnverarbeitungErstellungViewModel ParentViewModel
        { get; set; }

        public override string Description
        { get { return AOResource.TXT_Hinweis_pendente_Aufgaben_Bereich_ELM; } }

        public override string Header
        { get { return AOResource.TXT_Validierung_ELM; } }

        public RelayCommand LoadedCommand
        { get; private set; }

        public RelayCommand ELMMeldungValidierungCommand
        { get; private set; }

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen = false;
        /// <summary>
        /// This setter, like every property setter below, raises PropertyChanged only when the
        /// value really changes. Assigning the same value again does not refresh the bindings.
        /// </summary>
        public bool NurAnzeigen
        {
            get
            { return _nurAnzeigen; }
            set
            {
                if (_nurAnzeigen == value)
                    return;

                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers = false;
        public bool NurAnzeigenInvers
        {
            get
            { return _nurAnzeigenInvers; }
            set
            {
                if (_nurAnzeigenInvers == value)
                    return;

                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Taken once from the user configuration when the view model is constructed. Later changes
        /// to the configuration are not picked up.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            get
            { return _fontFamily; }
            set
            {
                if (_fontFamily == value)
                    return;

                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        public const string VisibilityValidierteELMMeldungPropertyName = "VisibilityValidierteELMMeldung";
        /// <summary>
        /// Hidden until a run finishes, so no result list is shown before the first validation.
        /// Unlike Collapsed, Hidden keeps the layout space.
        /// </summary>
        private Visibility _visibilityValidierteELMMeldung = Visibility.Hidden;
        public Visibility VisibilityValidierteELMMeldung
        {
            get
            { return _visibilityValidierteELMMeldung; }
            set
            {
                if (_visibilityValidierteELMMeldung == value)
                    return;
                _visibilityValidierteELMMeldung = value;
                OnPropertyChanged(VisibilityValidierteELMMeldungPropertyName);
            }
        }

        public const string ListValidierungELMMeldungPropertyName = "ListValidierungELMMeldung";
        /// <summary>
        /// ELMMeldungValidierungStart clears it, and worker_RunWorkerCompleted replaces it with a
        /// new instance through the setter, which notifies the bindings of the swap.
        /// </summary>
        private ObservableCollection<AOLOValidierungELMMeldung> _listValidierungELMMeldung = new ObservableCollection<AOLOValidierungELMMeldung>();
        public ObservableCollection<AOLOValidierungELMMeldung> ListValidierungELMMeldung
        {
            get
            { return _listValidierungELMMeldung; }
            set
            {
                if (_listValidierungELMMeldung == value)
                    return;
                _listValidierungELMMeldung = value;
                OnPropertyChanged(ListValidierungELMMeldungPropertyName);
            }
        }

        public const string SelectedELMMeldungValidierungPropertyName = "SelectedELMMeldungValidierung";
        private AOLOValidierungELMMeldung _selectedELMMeldungValidierung = null;
        public AOLOValidierungELMMeldung SelectedELMMeldungValidierung
        {
            get
            { return _selectedELMMeldungValidierung; }
            set
            {
                if (_selectedELMMeldungValidierung == value)
                    return;
                _selectedELMMeldungValidierung = value;
                OnPropertyChanged(SelectedELMMeldungValidierungPropertyName);
            }
        }

        public const string ProgressELMMeldungValidierungTextPropertyName = "ProgressELMMeldungValidierungText";
        private string _progressELMMeldungValidierungText = string.Empty;
        public string ProgressELMMeldungValidierungText
        {
            get
            { return _progressELMMeldungValidierungText; }
            set
            {
                if (_progressELMMeldungValidierungText == value)
                    return;
                _progressELMMeldungValidierungText = value;
                OnPropertyChanged(ProgressELMMeldungValidierungTextPropertyName);
            }
        }

        public const string ProgressbarValuePropertyName = "ProgressbarValue";
        private int _progressbarValue = 0;
        public int ProgressbarValue
        {
            get
            { return _progressbarValue; }
            set
            {
                if (_progressbarValue == value)
                    return;
                _progressbarValue = value;
                OnPropertyChanged(ProgressbarValuePropertyName);
            }
        }

        public const string ProgressbarMaximunPropertyName = "ProgressbarMaximun";
        /// <summary>
        /// Set from the period number in worker_DoWork, possibly overridden by "Max" progress
        /// reports, and reset to 0 when a run starts and when it completes.
        /// </summary>
        private int _progressbarMaximun = 0;
        public int ProgressbarMaximun
        {
            get
            { return _progressbarMaximun; }
            set
            {
                if (_progressbarMaximun == value)
                    return;
                _progressbarMaximun = value;
                OnPropertyChanged(ProgressbarMaximunPropertyName);
            }
        }

        public const string ProgressbarContentPropertyName = "ProgressbarContent";
        private string _progressbarContent = string.Empty;
        public string ProgressbarContent
        {
            get
            { return _progressbarContent; }
            set
            {
                if (_progressbarContent == value)
                    return;
                _progressbarContent = value;
                OnPropertyChanged(ProgressbarContentPropertyName);
            }
        }

        public const string ProgressBarVisibilityPropertyName = "ProgressBarVisibility";
        /// <summary>
        /// Visible only between ELMMeldungValidierungStart and worker_RunWorkerCompleted.
        /// </summary>
        private Visibility _progressBarVisibility = Visibility.Hidden;
        public Visibility ProgressBarVisibility
        {
            get
            { return _progressBarVisibility; }
            set
            {
                if (_progressBarVisibility == value)
                    return;

                _progressBarVisibility = value;
                OnPropertyChanged(ProgressBarVisibilityPropertyName);
            }
        }

        #endregion

        #region Methoden

        private void OnLoaded()
        { 
            // Clears the parent's "data changed" flag for this check once the page is shown. The
            // flag is left alone when it is already false.
            if (ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.MDataChangedValidierungELMMeldung)
                ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.MDataChangedValidierungELMMeldung = false;
        }

        private bool ELMMeldungValidierungCanExecute()
        {
            return true;
        }

        private void ELMMeldungValidierungExecute()
        {
            try
            {
                if (ParentViewModel != null && ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null)
                {
                    // A manual start switches auto-advance off, so when the run finishes without
                    // findings the user stays on this page instead of being moved to the selection
                    // page.
                    ParentViewModel.MNachELMMeldungValiderungAutoWeiter = false;
                    ELMMeldungValidierungStart();
                }
            }
            catch (Exception ex) { AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, ""); }
        }

        private void InitELMMeldungValidierungDaten()
        {
            ListValidierungELMMeldung.Clear();
        }

        public List<AOLOValidierungELMMeldung> ELMMeldungenValidieren(int pJahr, AMAMOLOAbrechnungsPeriode pAbrechnungsperiode, int pLohnlaufTyp, bool? pInklMitarbeiterLohndaten, int pLohnlaufNr, BackgroundWorker pWorkerELMMeldungValidierung)
        {
            // Returned unchanged as an empty list when the parent view models are missing or
            // validation throws. A throw also turns auto-advance off, so the wizard stays here.
            List<AOLOValidierungELMMeldung> mListValidierungenELMMeldung = new List<AOLOValidierungELMMeldung>();
            try
            {
                if (ParentViewModel != null && ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null)
                {
                    // The year, period, run type and run number go into the struct.
                    // pInklMitarbeiterLohndaten is not part of it.
                    var LohndatenELMMeldungValidierung = new AALGlobalLohn.StructLohndatenELMMeldungValidierung
                    {
                        Kalenderjahr = pJahr,
                        Abrechnungsperiode = pAbrechnungsperiode,
                        LohnlaufTyp = pLohnlaufTyp,
                        LohnlaufNr = pLohnlaufNr
                    };
                    // The worker is handed on with the data. Inside this method it is the only way
                    // for progress to be reported while the run is going.
                    mListValidierungenELMMeldung = AOLOValidierungELMMeldung.LohnlaufELMMeldungValidierung(LohndatenELMMeldungValidierung, pWorkerELMMeldungValidierung);
                }
            }
            catch (Exception ex)
            {
                if (ParentViewModel != null)
                    ParentViewModel.MNachELMMeldungValiderungAutoWeiter = false;
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }
            return mListValidierungenELMMeldung;
        }

        /// <summary>
        /// This page's PreviousVisitedPage is copied to the selection page, so going Back from
        /// there skips this validation page. The selection page is then made current, and its
        /// Weiter is called, which moves the wizard one step further.
        /// </summary>
        private void NextPageKeineELMMeldungValidierungsFehler()
        {
            try
            {
                ParentViewModel.MLohnlaufAssistentSelektionViewModel.PreviousVisitedPage = ParentViewModel.MLohnlaufAssistentValidierungELMMeldungViewModel.PreviousVisitedPage;
                ParentViewModel.SelectedItem = ParentViewModel.MLohnlaufAssistentSelektionViewModel; //NextStep.
                ParentViewModel.MLohnlaufAssistentSelektionViewModel.Weiter();
            }
            catch (Exception ex) { AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, ""); }
        }

        /// <summary>
        /// Must run on the UI thread. It changes bound properties, and the worker it creates raises
        /// its ProgressChanged and RunWorkerCompleted events through the context that is current
        /// when the worker starts. The wait cursor set here is reset in the finally block of
        /// worker_RunWorkerCompleted.
        /// </summary>
        public void ELMMeldungValidierungStart()
        {
            ShowNext = false;
            CanNext = false;
            ShowBack = false;
            CanBack = false;
            CanCancel = false;
            AALGlobal.SetMouseCursorToWait();
            ListValidierungELMMeldung.Clear();
            ProgressbarValue = 0;
            ProgressbarMaximun = 0;
            ProgressELMMeldungValidierungText = string.Empty;
            ProgressBarVisibility = Visibility.Visible;
            VisibilityValidierteELMMeldung = Visibility.Hidden;
            // Progress reporting must be enabled here, because ReportProgress on a worker without
            // it throws. All three handlers are attached before RunWorkerAsync, so no event is
            // missed.
            MWorkerELMMeldungValidierung = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            MWorkerELMMeldungValidierung.DoWork += worker_DoWork;
            MWorkerELMMeldungValidierung.ProgressChanged += worker_ProgressChanged;
            MWorkerELMMeldungValidierung.RunWorkerCompleted += worker_RunWorkerCompleted;
            // The worker was created on the line above, so IsBusy is false at this point and the
            // run always starts.
            if (!MWorkerELMMeldungValidierung.IsBusy)
                MWorkerELMMeldungValidierung.RunWorkerAsync(); // starte den asynchronen Vorgang
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (ParentViewModel != null && ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null && ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode != null)
                {
                    // The default maximum is the selected period's ID minus one; for example,
                    // period ID 5 gives a maximum of 4. A later "Max" progress report replaces
                    // this value.
                    var langMaxProgress = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID - 1;
                    ProgressbarMaximun = langMaxProgress;
                }
                // The result is stored in the field rather than in e.Result. Because any exception
                // is caught here, e.Error stays null, and the completion handler always takes its
                // normal path.
                MListValidierungELMMeldung = ELMMeldungenValidieren(AALGlobal.GLLOKalenderJahr, ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode, ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.LohnlaufTypSelectedItem.ID, ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.InklMitarbeiterLohndaten, ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.LaufNr, MWorkerELMMeldungValidierung);
            }
            catch (Exception ex) { AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, ""); }
        }

        /// <summary>
        /// Runs after DoWork ends, whether it succeeded or failed. It re-enables every wizard
        /// button that Start disabled, hides the progress bar and shows the results.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ProgressbarContent = string.Empty;
                ProgressbarMaximun = 0;
                ProgressBarVisibility = Visibility.Hidden;
                VisibilityValidierteELMMeldung = Visibility.Visible;
                ShowBack = true;
                CanBack = true;
                ShowNext = true;
                CanNext = true;
                CanCancel = true;
                // The collection is built from a copy of the worker's list, so the grid receives a
                // new instance and its selection starts empty.
                ListValidierungELMMeldung = new ObservableCollection<AOLOValidierungELMMeldung>(MListValidierungELMMeldung);
                if (ParentViewModel.MNachELMMeldungValiderungAutoWeiter)
                {
                    // The wizard advances only when auto-advance is still on and the run produced
                    // no entries. Any finding keeps the user here to review it.
                    if (ListValidierungELMMeldung == null || ListValidierungELMMeldung.Count == 0)
                        NextPageKeineELMMeldungValidierungsFehler();
                }
            }
            catch (Exception ex) { AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, ""); }
            finally { AALGlobal.SetMouseCursorToNull(); }
        }

        /// <summary>
        /// ProgressPercentage carries two meanings. With UserState "Max" it is the new maximum;
        /// otherwise it is the current step count. For example, a "Max" report with 12 followed by
        /// a report with 3 shows 3, then the TXT_Von text, then 12.
        /// </summary>
        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e != null && e.UserState != null)
                {
                    // UserState is compared as a string, so any object whose ToString returns
                    // "Max" is treated as a maximum report.
                    if (e.UserState.ToString() == "Max")
                    {
                        ProgressbarMaximun = e.ProgressPercentage;
                        ProgressbarContent = string.Empty;
                    }
                    else
                    {
                        // The exact type is compared, so an object of a derived type does not
                        // update the period text. The step value below is still applied in that
                        // case.
                        if (e.UserState.GetType() == typeof(AMAMOLOAbrechnungsPeriode))
                        {
                            AMAMOLOAbrechnungsPeriode lABRPe = (AMAMOLOAbrechnungsPeriode)e.UserState;
                            // Shows the period ID and the calendar year, separated by " - ".
                            ProgressELMMeldungValidierungText = lABRPe.AMAAPPeriodeID.ToString() + " - " + lABRPe.AMAKJJahr.ToString();
                        }
                        ProgressbarValue = e.ProgressPercentage;
                        ProgressbarContent = ProgressbarValue.ToString() + " " + AOResource.TXT_Von + " " + ProgressbarMaximun.ToString();
                    }
                }
            }
            catch (Exception ex) { AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, ""); }
        }
        #endregion
    }
}
