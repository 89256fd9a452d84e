using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows;

using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.ComponentModel;

using GalneLor.Global;
using GalneLor.Utilities.AOMessage;
using GalneLor.Datenbank;
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// </summary>
    public class WIMandantDatenbankWaitViewModel : ObservableRecipient
    {
        /// <summary>
        /// Created on every Loaded and set back to null by Cleanup.
        /// </summary>
        private BackgroundWorker? MWorkerMandatenDBUpgrade;

        /// <summary>
        /// Receives the result of the background work, or the error of a run that threw. It is only
        /// handed to Result on completion.
        /// </summary>
        private AALStrukError MWorkerMandatenDBUpgradeTest = new AALStrukError();

        public WIMandantDatenbankWaitViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }

        /// <summary>
        /// Gets the LoadedCommand.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Gets the CloseCommand.
        /// </summary>
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        #region Fields

        private Window _startOwnerWindow = new Window();

        /// <summary>
        /// The <see cref="StartOwnerWindow" /> property's name.
        /// </summary>
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";

        /// <summary>
        /// Gets the StartOwnerWindow property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public Window StartOwnerWindow
        {
            get
            {
                return _startOwnerWindow;
            }

            set
            {
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        #endregion

        #region Fields

        private AALStrukMandantDBCreateMigration _startStrukMandantDBCreateMigration;

        /// <summary>
        /// The <see cref="StartStrukMandantDBCreateMigration" /> property's name.
        /// </summary>
        public const string StartStrukMandantDBCreateMigrationPropertyName = "StartStrukMandantDBCreateMigration";

        /// <summary>
        /// Gets the StartStrukMandantDBCreateMigration property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public AALStrukMandantDBCreateMigration StartStrukMandantDBCreateMigration
        {
            get
            {
                return _startStrukMandantDBCreateMigration;
            }

            set
            {
                if (_startStrukMandantDBCreateMigration == value)
                {
                    return;
                }

                _startStrukMandantDBCreateMigration = value;
                OnPropertyChanged(StartStrukMandantDBCreateMigrationPropertyName);
            }
        }

        #endregion

        #region UI Properties

        #region Fields

        private bool _dialogResult;

        /// <summary>
        /// The <see cref="DialogResult" /> property's name.
        /// </summary>
        public const string DialogResultPropertyName = "DialogResult";

        /// <summary>
        /// Sets and gets the DialogResult property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool DialogResult
        {
            get
            {
                return _dialogResult;
            }

            set
            {
                if (_dialogResult == value)
                {
                    return;
                }

                _dialogResult = value;
                OnPropertyChanged(DialogResultPropertyName);
            }
        }

        #endregion

        #region Fields

        private AALStrukError _result = new AALStrukError();

        /// <summary>
        /// The <see cref="Result" /> property's name.
        /// </summary>
        public const string ResultPropertyName = "Result";

        /// <summary>
        /// Sets and gets the Result property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public AALStrukError Result
        {
            get
            {
                return _result;
            }

            set
            {
                if (_result == value)
                {
                    return;
                }

                _result = value;
                OnPropertyChanged(ResultPropertyName);
            }
        }

        #endregion

        #region Fields

        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        /// <summary>
        /// The <see cref="FontFamily" /> property's name.
        /// </summary>
        public const string FontFamilyPropertyName = "FontFamily";

        /// <summary>
        /// Gets the FontFamily property.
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

        #endregion

        #region Fields

        private double _zoomValue = 1.0;

        /// <summary>
        /// The <see cref="ZoomValue" /> property's name.
        /// </summary>
        public const string ZoomValuePropertyName = "ZoomValue";

        /// <summary>
        /// Gets the ZoomValue property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public double ZoomValue
        {
            get
            {
                return _zoomValue;
            }

            set
            {
                if (_zoomValue == value)
                {
                    return;
                }

                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        #endregion

        #region Fields

        private double _opacity = 1.0;

        /// <summary>
        /// The <see cref="Opacity" /> property's name.
        /// </summary>
        public const string OpacityPropertyName = "Opacity";

        /// <summary>
        /// Gets the Opacity property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public double Opacity
        {
            get
            {
                return _opacity;
            }

            set
            {
                if (_opacity == value)
                {
                    return;
                }

                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }

        #endregion

        #region Fields

        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

        /// <summary>
        /// The <see cref="EnterKeyTraversal" /> property's name.
        /// </summary>
        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";

        /// <summary>
        /// Gets the EnterKeyTraversal property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool EnterKeyTraversal
        {
            get
            {
                return _enterKeyTraversal;
            }

            set
            {
                if (_enterKeyTraversal == value)
                {
                    return;
                }

                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }

        #endregion

        #endregion

        #region Fields

        private string _waitIndicatorText1 = string.Empty;

        /// <summary>
        /// The <see cref="WaitIndicatorText1" /> property's name.
        /// </summary>
        public const string WaitIndicatorText1PropertyName = "WaitIndicatorText1";

        /// <summary>
        /// Gets the WaitIndicatorText1 property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string WaitIndicatorText1
        {
            get
            {
                return _waitIndicatorText1;
            }

            set
            {
                if (_waitIndicatorText1 == value)
                {
                    return;
                }

                _waitIndicatorText1 = value;
                OnPropertyChanged(WaitIndicatorText1PropertyName);
            }
        }

        #endregion

        #region Fields

        private string _waitIndicatorText2 = string.Empty;

        /// <summary>
        /// The <see cref="WaitIndicatorText2" /> property's name.
        /// </summary>
        public const string WaitIndicatorText2PropertyName = "WaitIndicatorText2";

        /// <summary>
        /// Gets the WaitIndicatorText2 property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string WaitIndicatorText2
        {
            get
            {
                return _waitIndicatorText2;
            }

            set
            {
                if (_waitIndicatorText2 == value)
                {
                    return;
                }

                _waitIndicatorText2 = value;
                OnPropertyChanged(WaitIndicatorText2PropertyName);
            }
        }

        #endregion

        /// <summary>
        /// Without a StartStrukMandantDBCreateMigration nothing is started, so the window never
        /// sends its close message.
        /// </summary>
        private void OnLoaded()
        {
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            if (StartStrukMandantDBCreateMigration != null)
            {
                // MandantDBExist decides only which text is shown; the work below is the same for
                // a new and an existing database.
                if (StartStrukMandantDBCreateMigration.MandantDBExist == true)
                {
                    WaitIndicatorText1 = AOResource.TXT_Wir_bauen_bestehende_Datenbank_um;
                }
                else
                {
                    WaitIndicatorText1 = AOResource.TXT_Wir_erstellen_neuen_Datenbank;
                }

                WaitIndicatorText2 = AOResource.TXT_Bitte_haben_Sie_einen_Moment_Geduld + "...";

                MWorkerMandatenDBUpgrade = new BackgroundWorker();
                MWorkerMandatenDBUpgrade.WorkerReportsProgress = true;
                MWorkerMandatenDBUpgrade.WorkerSupportsCancellation = true;
                MWorkerMandatenDBUpgrade.DoWork += worker_DoWork;
                MWorkerMandatenDBUpgrade.ProgressChanged += worker_ProgressChanged;
                MWorkerMandatenDBUpgrade.RunWorkerCompleted += worker_RunWorkerCompleted;

                // The worker was created just above, so it is never busy here and the work always
                // starts.
                if (!MWorkerMandatenDBUpgrade.IsBusy)
                {
                    MWorkerMandatenDBUpgrade.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Closing is never vetoed, even while the background work is still running.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {
            e.Cancel = false;
        }

        private void InitData()
        {
            try
            {
                WaitIndicatorText1 = string.Empty;
                WaitIndicatorText2 = string.Empty;
                DialogResult = false;
                // Result is nulled here even though the property is typed non-null.
                Result = null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

            }
        }

        /// <summary>
        /// Runs on a pool thread. Exceptions are logged and handed on in the error structure, so the
        /// completion handler still runs and still closes the window.
        /// </summary>
        private void worker_DoWork(object? sender, DoWorkEventArgs e)
        {
            try
            {
                using (AOMandantLohnContextCore DBMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // StartStrukMandantDBCreateMigration is read on the pool thread and has to
                    // stay unchanged while the work runs.
                    MWorkerMandatenDBUpgradeTest = AALVersion.CreateOrUpgraPfaddDBMandantNEU(DBMandant, StartStrukMandantDBCreateMigration.Mandant, false);
                }
            }
            catch (Exception ex)
            {
                MWorkerMandatenDBUpgradeTest.Error = true;
                MWorkerMandatenDBUpgradeTest.Message = ex.GetBaseException().ToString();
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
        }

        /// <summary>
        /// Runs on the UI thread, so Result is set there before the close message goes out and the
        /// caller can read it after the dialog ends.
        /// </summary>
        private void worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                Result = MWorkerMandatenDBUpgradeTest;

                // Close always counts as a success for the view, so DialogResult becomes true even
                // when the work failed.
                Messenger.Send(new CloseWIMandantDatenbankWaitViewMessage(MessageEnumCloseAction.Close));
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
        }

        private void worker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Cleans up all the resources.
        /// </summary>
        public void Cleanup()
        {
            // InitData runs first, so the bound texts and Result are reset before the messenger
            // registrations are removed.
            InitData();

            MWorkerMandatenDBUpgrade = null;
            MWorkerMandatenDBUpgradeTest = new AALStrukError();

            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
