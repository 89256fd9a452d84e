/*
 * Drives the transmission page of the wage declaration wizard. After the user confirms, this view
 * model runs a three-step exchange with the distributor on a BackgroundWorker and mirrors each
 * step's progress in bindable enabled, loading and visibility properties. The start command checks
 * the transmitter configuration held by the parent wizard view model, may ask for confirmation,
 * and then starts the worker. The worker's DoWork calls StartUebermittlung, which picks the
 * version 4 or version 5.1 path from AALGlobal.GLELMVersion. Each path pings the distributor,
 * sends the XML stream prepared by the parent, stores a job head and detail rows in the database,
 * and then polls the job status at most three times. MAbbruchUebermittlung and the worker's
 * CancellationPending gate the later steps, and the cancel command only requests cancellation,
 * which the running path notices at fixed checkpoints.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using static GalneLor.Global.AOTransStrukELMEinstellungen;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Lohn.ELM.V5_1;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;
using Brirelio.Transmitter._20130514.Reference;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Wizard page view model. Header, the Show/Can flags for Back, Next, Cancel and Finish, and
    /// OnPropertyChanged come from WizardSeiteBase1. Both transmission paths read the XML stream,
    /// the report kind and the replacement job straight from ParentViewModel, so the wizard must
    /// assign ParentViewModel before the start command runs.
    /// </summary>
    public class UCELMElektronischeUebermittlungViewModel: WizardSeiteBase1
    {
        #region Member
        /// <summary>
        /// Gate for steps two and three, which run only while this is false. Each run resets it at
        /// its start. A failed ping, a failed declaration, a failed status reply or a detected
        /// cancellation sets it to true, and so does the cancel command on the UI thread.
        /// </summary>
        bool MAbbruchUebermittlung = false;
        /// <summary>
        /// Per-step result flags (reachability, system requirements, declaration sent, status
        /// query). Both transmission paths reset them at the start of each run and set them as
        /// their steps finish. No step of the shown paths sets MSystemvoraussetzungenOK to true.
        /// </summary>
        bool MErreichbarbeitOK = false;
        bool MSystemvoraussetzungenOK = false;
        bool MLohnmeldungUebermittelnOK = false;
        bool MStatusUebermittlungOK = false;
        /// <summary>
        /// True from the first line of a transmission path until its finally block, so it also
        /// drops back to false when a step throws and the exception is only logged.
        /// </summary>
        public bool MUebermittlungGestartet { get; set; }
        /// <summary>
        /// Single worker for the whole page, created once in the constructor. Because it is reused,
        /// the start command checks IsBusy before starting it again.
        /// </summary>
        private BackgroundWorker MWorkerUebermittlung = null;
        #endregion

        #region Public und private Properties

        /// <summary>
        /// Each setter below raises change notification with its constant. Bindings resolve by
        /// property name, so each constant must stay equal to its property's name.
        /// </summary>
        public const string TextWartenPropertyName = "TextWarten";
        private string _textWarten = string.Empty;

        public const string TextWartenSubPropertyName = "TextWartenSub";
        private string _textWartenSub = string.Empty;

        public const string AnzahlGetStatusVersuchePropertyName = "AnzahlGetStatusVersuche";
        /// <summary>
        /// Number of the current status query in step three. It is set to 1 before the first query
        /// and raised after each waiting period that was not cancelled, and it is compared against
        /// the limit of three.
        /// </summary>
        private int _anzahlGetStatusVersuche = 0;
        //============== Erreichbarkeit ==============
        public const string IsEnabledErreichbarkeitPropertyName = "IsEnabledErreichbarkeit";
        private bool _isEnabledErreichbarkeit = false;

        //============== Systemvoraussetzungen prüfen ==============
        public const string IsEnabledSystemvoraussetzungenPropertyName = "IsEnabledSystemvoraussetzungen";
        private bool _isEnabledSystemvoraussetzungen = false;

        //============== Lohnmeldung übermitteln ==============
        public const string IsEnabledLohnmeldungUebermittelnPropertyName = "IsEnabledLohnmeldungUebermitteln";
        private bool _isEnabledLohnmeldungUebermitteln = false;

        //============== Status Übermittlung ==============
        public const string IsEnabledStatusUebermittlungPropertyName = "IsEnabledStatusUebermittlung";
        private bool _isEnabledStatusUebermittlung = false;

        public const string IsEnabledGetStatusAbbruchButtonPropertyName = "IsEnabledGetStatusAbbruchButton";
        /// <summary>
        /// Enabled state of the button that cancels the run. It is set to true at page init and at
        /// the start of every run, and set to false once the cancel command has fired, so a second
        /// click cannot repeat the request.
        /// </summary>
        private bool _isEnabledGetStatusAbbruchButton = false;

        // ---------- Erreichbarkeit ---------- 
        public const string IsVisibilityErreichbarkeitLoadingPropertyName = "IsVisibilityErreichbarkeitLoading";
        /// <summary>
        /// The Loading flags are bool while their OK, warning and error siblings are Visibility
        /// values, so the view must bind them differently.
        /// </summary>
        private bool _isVisibilityErreichbarkeitLoading = false;

        public const string IsVisibilityErreichbarkeitOKPropertyName = "IsVisibilityErreichbarkeitOK";
        private Visibility _isVisibilityErreichbarkeitOK = Visibility.Collapsed;

        public const string IsVisibilityErreichbarkeitWarnungPropertyName = "IsVisibilityErreichbarkeitWarnung";
        private Visibility _isVisibilityErreichbarkeitWarnung = Visibility.Collapsed;

        public const string IsVisibilityErreichbarkeitFehlerPropertyName = "IsVisibilityErreichbarkeitFehler";
        private Visibility _isVisibilityErreichbarkeitFehler = Visibility.Collapsed;


        // ---------- Systemvoraussetzungen prüfen ----------
        public const string IsVisibilitySystemvoraussetzungenLoadingPropertyName = "IsVisibilitySystemvoraussetzungenLoading";
        private bool _isVisibilitySystemvoraussetzungenLoading = false;

        public const string IsVisibilitySystemvoraussetzungenOKPropertyName = "IsVisibilitySystemvoraussetzungenOK";
        private Visibility _isVisibilitySystemvoraussetzungenOK = Visibility.Collapsed;

        public const string IsVisibilitySystemvoraussetzungenFehlerPropertyName = "IsVisibilitySystemvoraussetzungenFehler";
        private Visibility _isVisibilitySystemvoraussetzungenFehler = Visibility.Collapsed;

        public const string IsVisibilitySystemvoraussetzungenWarnungPropertyName = "IsVisibilitySystemvoraussetzungenWarnung";
        private Visibility _isVisibilitySystemvoraussetzungenWarnung = Visibility.Collapsed;


        // ---------- Lohnmeldung übermitteln ----------
        public const string IsVisibilityLohnmeldungUebermittelnLoadingPropertyName = "IsVisibilityLohnmeldungUebermittelnLoading";
        private bool _isVisibilityLohnmeldungUebermittelnLoading = false;

        public const string IsVisibilityLohnmeldungUebermittelnOKPropertyName = "IsVisibilityLohnmeldungUebermittelnOK";
        private Visibility _isVisibilityLohnmeldungUebermittelnOK = Visibility.Collapsed;

        public const string IsVisibilityLohnmeldungUebermittelnFehlerPropertyName = "IsVisibilityLohnmeldungUebermittelnFehler";
        private Visibility _isVisibilityLohnmeldungUebermittelnFehler = Visibility.Collapsed;


        // ---------- Status Übermittlung ----------
        public const string IsVisibilityStatusUebermittlungLoadingPropertyName = "IsVisibilityStatusUebermittlungLoading";
        private bool _isVisibilityStatusUebermittlungLoading = false;

        public const string IsVisibilityStatusUebermittlungOKPropertyName = "IsVisibilityStatusUebermittlungOK";
        private Visibility _isVisibilityStatusUebermittlungOK = Visibility.Collapsed;

        public const string IsVisibilityStatusUebermittlungFehlerPropertyName = "IsVisibilityStatusUebermittlungFehler";
        private Visibility _isVisibilityStatusUebermittlungFehler = Visibility.Collapsed;

        public const string IsVisibilityStatusUebermittlungInVerarbeitungPropertyName = "IsVisibilityStatusUebermittlungInVerarbeitung";
        private Visibility _isVisibilityStatusUebermittlungInVerarbeitung = Visibility.Collapsed;


        // ---------- Meldungen  ---------- 
        public const string MeldungPropertyName = "Meldung";
        /// <summary>
        /// Text shown in the message area. Declaration and status errors are appended on a new line
        /// to whatever is already here, such as a ping warning, while the cancellation texts
        /// replace it.
        /// </summary>
        private string _meldung = string.Empty;

        public const string VisibilityMeldungPropertyName = "VisibilityMeldung";
        private Visibility _visibilityMeldung = Visibility.Collapsed;


        public const string VisibilityButtonUebermittlingStartenPropertyName = "VisibilityButtonUebermittlingStarten";
        /// <summary>
        /// Starts Collapsed. InitUebermittlungDaten makes it visible when the page loads, and each
        /// run collapses it again. Nothing else in this class shows it.
        /// </summary>
        private Visibility _visibilityButtonUebermittlingStarten = Visibility.Collapsed;
        


        #endregion

        #region Construktor
        /// <summary>
        /// Wires the three commands and the worker once per view model instance. The start
        /// command's CanExecute always allows execution, so repeated starts are stopped only by the
        /// IsBusy check in the execute method.
        /// </summary>
        public UCELMElektronischeUebermittlungViewModel()
        {
            this.LoadedCommand = new RelayCommand(this.OnLoaded);
            this.UebermittlungStartenCommand = new RelayCommand(this.UebermittlungStartenExecute, this.UebermittlungStartenCanExecute);
            this.AbbruchGetStatusCommand = new RelayCommand(this.AbbruchGetStatusExecute);

            // WorkerSupportsCancellation must stay true, because BackgroundWorker.CancelAsync
            // throws InvalidOperationException when it is false, and the cancel command depends on
            // that call.
            this.MWorkerUebermittlung = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            // DoWork runs on a thread-pool thread, so the whole transmission path, including its
            // Thread.Sleep waits, runs off the UI thread. RunWorkerCompleted is raised back on the
            // starting thread's synchronization context.
            this.MWorkerUebermittlung.DoWork += worker_DoWork;
            this.MWorkerUebermittlung.ProgressChanged += worker_ProgressChanged;
            this.MWorkerUebermittlung.RunWorkerCompleted += worker_RunWorkerCompleted;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Zugriff auf das übergeordnete ViewModel
        /// </summary>
        public WIElektronischeMeldungErstellenViewModel ParentViewModel { get; set; } = null;


        /// <summary>
        /// Beschreibung
        /// </summary>
        public override string Description
        {
            get
            {
                return AOResource.TXT_Wizard_ELMErstellen_Uebermittlung;
            }
        }

        /// <summary>
        /// Loaded Command
        /// </summary>
        public RelayCommand LoadedCommand
        {
            get;
            private set;
        }


        /// <summary>
        /// Uebermittlung Starten Command
        /// </summary>
        public RelayCommand UebermittlungStartenCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Abbruch Uebermittlung Starten Command
        /// </summary>
        public RelayCommand AbbruchGetStatusCommand
        {
            get;
            private set;
        }


        /// <summary>
        /// TextWarten - Programm führt gerade eine Aktion durch
        /// </summary>
        public string TextWarten
        {
            get
            {
                return this._textWarten;
            }
            // Same pattern for every property in this region: assigning the value already held
            // returns early and raises no PropertyChanged, so resetting a flag that is already at
            // its target value does not refresh bindings.
            set
            {
                if (this._textWarten == value)
                {
                    return;
                }

                this._textWarten = value;
                this.OnPropertyChanged(TextWartenPropertyName);
            }
        }

        /// <summary>
        /// TextWartenSub - Programm führt gerade eine Aktion durch
        /// </summary>
        public string TextWartenSub
        {
            get
            {
                return this._textWartenSub;
            }
            set
            {
                if (this._textWartenSub == value)
                {
                    return;
                }

                this._textWartenSub = value;
                this.OnPropertyChanged(TextWartenSubPropertyName);
            }
        }

        /// <summary>
        /// AnzahlGetStatusVersuche
        /// </summary>
        public int AnzahlGetStatusVersuche
        {
            get
            {
                return this._anzahlGetStatusVersuche;
            }
            set
            {
                if (this._anzahlGetStatusVersuche == value)
                {
                    return;
                }

                this._anzahlGetStatusVersuche = value;
                this.OnPropertyChanged(AnzahlGetStatusVersuchePropertyName);
            }
        }

        //============== Erreichbarkeit ==============
        /// <summary>
        /// IsEnabledErreichbarkeit
        /// </summary>
        public bool IsEnabledErreichbarkeit
        {
            get
            {
                return this._isEnabledErreichbarkeit;
            }
            set
            {
                if (this._isEnabledErreichbarkeit == value)
                {
                    return;
                }

                this._isEnabledErreichbarkeit = value;
                this.OnPropertyChanged(IsEnabledErreichbarkeitPropertyName);
            }
        }

        //============== Systemvoraussetzungen prüfen ==============
        /// <summary>
        /// IsEnabledSystemvoraussetzungen
        /// </summary>
        public bool IsEnabledSystemvoraussetzungen
        {
            get
            {
                return this._isEnabledSystemvoraussetzungen;
            }
            set
            {
                if (this._isEnabledSystemvoraussetzungen == value)
                {
                    return;
                }

                this._isEnabledSystemvoraussetzungen = value;
                this.OnPropertyChanged(IsEnabledSystemvoraussetzungenPropertyName);
            }
        }
        //============== Lohnmeldung übermitteln ==============
        /// <summary>
        /// IsEnabledLohnmeldungUebermitteln
        /// </summary>
        public bool IsEnabledLohnmeldungUebermitteln
        {
            get
            {
                return this._isEnabledLohnmeldungUebermitteln;
            }
            set
            {
                if (this._isEnabledLohnmeldungUebermitteln == value)
                {
                    return;
                }

                this._isEnabledLohnmeldungUebermitteln = value;
                this.OnPropertyChanged(IsEnabledLohnmeldungUebermittelnPropertyName);
            }
        }

        //============== Status Übermittlung ==============
        /// <summary>
        /// IsEnabledStatusUebermittlung
        /// </summary>
        public bool IsEnabledStatusUebermittlung
        {
            get
            {
                return this._isEnabledStatusUebermittlung;
            }
            set
            {
                if (this._isEnabledStatusUebermittlung == value)
                {
                    return;
                }

                this._isEnabledStatusUebermittlung = value;
                this.OnPropertyChanged(IsEnabledStatusUebermittlungPropertyName);
            }
        }

        /// <summary>
        /// No XML summary here. The property is bound to the cancel button and cleared by
        /// AbbruchGetStatusExecute.
        /// </summary>
        public bool IsEnabledGetStatusAbbruchButton
        {
            get
            {
                return this._isEnabledGetStatusAbbruchButton;
            }
            set
            {
                if (this._isEnabledGetStatusAbbruchButton == value)
                {
                    return;
                }

                this._isEnabledGetStatusAbbruchButton = value;
                this.OnPropertyChanged(IsEnabledGetStatusAbbruchButtonPropertyName);
            }
        }

        // ---------- Erreichbarkeit ---------- 
        /// <summary>
        /// IsVisibilityErreichbarkeitLoading
        /// </summary>
        public bool IsVisibilityErreichbarkeitLoading
        {
            get
            {
                return this._isVisibilityErreichbarkeitLoading;
            }
            set
            {
                if (this._isVisibilityErreichbarkeitLoading == value)
                {
                    return;
                }

                this._isVisibilityErreichbarkeitLoading = value;
                this.OnPropertyChanged(IsVisibilityErreichbarkeitLoadingPropertyName);
            }
        }

        /// <summary>
        /// IsVisibilityErreichbarkeitOK
        /// </summary>
        public Visibility IsVisibilityErreichbarkeitOK
        {
            get
            {
                return this._isVisibilityErreichbarkeitOK;
            }
            set
            {
                if (this._isVisibilityErreichbarkeitOK == value)
                {
                    return;
                }

                this._isVisibilityErreichbarkeitOK = value;
                this.OnPropertyChanged(IsVisibilityErreichbarkeitOKPropertyName);
            }
        }

        /// <summary>
        /// IsVisibilityErreichbarkeitWarnung
        /// </summary>
        public Visibility IsVisibilityErreichbarkeitWarnung
        {
            get
            {
                return this._isVisibilityErreichbarkeitWarnung;
            }
            set
            {
                if (this._isVisibilityErreichbarkeitWarnung == value)
                {
                    return;
                }

                this._isVisibilityErreichbarkeitWarnung = value;
                this.OnPropertyChanged(IsVisibilityErreichbarkeitWarnungPropertyName);
            }
        }

        /// <summary>
        /// IsVisibilityErreichbarkeitFehler
        /// </summary>
        public Visibility IsVisibilityErreichbarkeitFehler
        {
            get
            {
                return this._isVisibilityErreichbarkeitFehler;
            }
            set
            {
                if (this._isVisibilityErreichbarkeitFehler == value)
                {
                    return;
                }

                this._isVisibilityErreichbarkeitFehler = value;
                this.OnPropertyChanged(IsVisibilityErreichbarkeitFehlerPropertyName);
            }
        }

        // ---------- Systemvoraussetzungen prüfen ----------
        /// <summary>
        /// IsVisibilitySystemvoraussetzungenLoading
        /// </summary>
        public bool IsVisibilitySystemvoraussetzungenLoading
        {
            get
            {
                return this._isVisibilitySystemvoraussetzungenLoading;
            }
            set
            {
                if (this._isVisibilitySystemvoraussetzungenLoading == value)
                {
                    return;
                }

                this._isVisibilitySystemvoraussetzungenLoading = value;
                this.OnPropertyChanged(IsVisibilitySystemvoraussetzungenLoadingPropertyName);
            }
        }

        /// <summary>
        /// IsVisibilitySystemvoraussetzungenOK 
        /// </summary>
        public Visibility IsVisibilitySystemvoraussetzungenOK
        {
            get
            {
                return this._isVisibilitySystemvoraussetzungenOK;
            }
            set
            {
                if (this._isVisibilitySystemvoraussetzungenOK == value)
                {
                    return;
                }

                this._isVisibilitySystemvoraussetzungenOK = value;
                this.OnPropertyChanged(IsVisibilitySystemvoraussetzungenOKPropertyName);
            }
        }

        /// <summary>
        /// IsVisibilitySystemvoraussetzungenFehler 
        /// </summary>
        public Visibility IsVisibilitySystemvoraussetzungenFehler
        {
            get
            {
                return this._isVisibilitySystemvoraussetzungenFehler;
            }
            set
            {
                if (this._isVisibilitySystemvoraussetzungenFehler == value)
                {
                    return;
                }

                this._isVisibilitySystemvoraussetzungenFehler = value;
                this.OnPropertyChanged(IsVisibilitySystemvoraussetzungenFehlerPropertyName);
            }
        }

        /// <summary>
        /// IsVisibilitySystemvoraussetzungenWarnung 
        /// </summary>
        public Visibility IsVisibilitySystemvoraussetzungenWarnung
        {
            get
            {
                return this._isVisibilitySystemvoraussetzungenWarnung;
            }
            set
            {
                if (this._isVisibilitySystemvoraussetzungenWarnung == value)
                {
                    return;
                }

                this._isVisibilitySystemvoraussetzungenWarnung = value;
                this.OnPropertyChanged(IsVisibilitySystemvoraussetzungenWarnungPropertyName);
            }
        }

        // ---------- Lohnmeldung übermitteln ----------
        /// <summary>
        /// IsVisibilityLohnmeldungUebermittelnLoading
        /// </summary>
        public bool IsVisibilityLohnmeldungUebermittelnLoading
        {
            get
            {
                return this._isVisibilityLohnmeldungUebermittelnLoading;
            }
            set
            {
                if (this._isVisibilityLohnmeldungUebermittelnLoading == value)
                {
                    return;
                }

                this._isVisibilityLohnmeldungUebermittelnLoading = value;
                this.OnPropertyChanged(IsVisibilityLohnmeldungUebermittelnLoadingPropertyName);
            }
        }

        /// <summary>
        /// IsVisibilityLohnmeldungUebermittelnOK
        /// </summary>
        public Visibility IsVisibilityLohnmeldungUebermittelnOK
        {
            get
            {
                return this._isVisibilityLohnmeldungUebermittelnOK;
            }
            set
            {
                if (this._isVisibilityLohnmeldungUebermittelnOK == value)
                {
                    return;
                }

                this._isVisibilityLohnmeldungUebermittelnOK = value;
                this.OnPropertyChanged(IsVisibilityLohnmeldungUebermittelnOKPropertyName);
            }
        }
        /// <summary>
        /// IsVisibilityLohnmeldungUebermittelnFehler
        /// </summary>
        public Visibility IsVisibilityLohnmeldungUebermittelnFehler
        {
            get
            {
                return this._isVisibilityLohnmeldungUebermittelnFehler;
            }
            set
            {
                if (this._isVisibilityLohnmeldungUebermittelnFehler == value)
                {
                    return;
                }

                this._isVisibilityLohnmeldungUebermittelnFehler = value;
                this.OnPropertyChanged(IsVisibilityLohnmeldungUebermittelnFehlerPropertyName);
            }
        }

        // ---------- Status Übermittlung ----------
        /// <summary>
        /// IsVisibilityStatusUebermittlungLoading 
        /// </summary>
        public bool IsVisibilityStatusUebermittlungLoading
        {
            get
            {
                return this._isVisibilityStatusUebermittlungLoading;
            }
            set
            {
                if (this._isVisibilityStatusUebermittlungLoading == value)
                {
                    return;
                }

                this._isVisibilityStatusUebermittlungLoading = value;
                this.OnPropertyChanged(IsVisibilityStatusUebermittlungLoadingPropertyName);
            }
        }

        /// <summary>
        /// IsVisibilityStatusUebermittlungOK 
        /// </summary>
        public Visibility IsVisibilityStatusUebermittlungOK
        {
            get
            {
                return this._isVisibilityStatusUebermittlungOK;
            }
            set
            {
                if (this._isVisibilityStatusUebermittlungOK == value)
                {
                    return;
                }

                this._isVisibilityStatusUebermittlungOK = value;
                this.OnPropertyChanged(IsVisibilityStatusUebermittlungOKPropertyName);
            }
        }

        /// <summary>
        /// IsVisibilityStatusUebermittlungFehler 
        /// </summary>
        public Visibility IsVisibilityStatusUebermittlungFehler
        {
            get
            {
                return this._isVisibilityStatusUebermittlungFehler;
            }
            set
            {
                if (this._isVisibilityStatusUebermittlungFehler == value)
                {
                    return;
                }

                this._isVisibilityStatusUebermittlungFehler = value;
                this.OnPropertyChanged(IsVisibilityStatusUebermittlungFehlerPropertyName);
            }
        }

        /// <summary>
        /// IsVisibilityStatusUebermittlungInVerarbeitung 
        /// </summary>
        public Visibility IsVisibilityStatusUebermittlungInVerarbeitung
        {
            get
            {
                return this._isVisibilityStatusUebermittlungInVerarbeitung;
            }
            set
            {
                if (this._isVisibilityStatusUebermittlungInVerarbeitung == value)
                {
                    return;
                }

                this._isVisibilityStatusUebermittlungInVerarbeitung = value;
                this.OnPropertyChanged(IsVisibilityStatusUebermittlungInVerarbeitungPropertyName);
            }
        }


        // ---------- Meldungen  ---------- 
        /// <summary>
        /// Meldung
        /// </summary>
        public string Meldung
        {
            get
            {
                return this._meldung;
            }
            set
            {
                if (this._meldung == value)
                {
                    return;
                }

                this._meldung = value;
                this.OnPropertyChanged(MeldungPropertyName);
            }
        }

        /// <summary>
        /// VisibilityMeldung
        /// </summary>
        public Visibility VisibilityMeldung
        {
            get
            {
                return this._visibilityMeldung;
            }
            set
            {
                if (this._visibilityMeldung == value)
                {
                    return;
                }

                this._visibilityMeldung = value;
                this.OnPropertyChanged(VisibilityMeldungPropertyName);
            }
        }


        /// <summary>
        /// Controls the start button's visibility. It stays collapsed after a run finishes, so this
        /// page offers one run unless InitUebermittlungDaten is called again.
        /// </summary>
        public Visibility VisibilityButtonUebermittlingStarten
        {
            get
            {
                return this._visibilityButtonUebermittlingStarten;
            }
            set
            {
                if (this._visibilityButtonUebermittlingStarten == value)
                {
                    return;
                }

                this._visibilityButtonUebermittlingStarten = value;
                this.OnPropertyChanged(VisibilityButtonUebermittlingStartenPropertyName);
            }
        }



        #endregion

        #region EinStarten

        /// <summary>
        /// Handler of LoadedCommand. It builds the header first and then resets all step
        /// indicators. Any exception is logged instead of thrown, so a failure here leaves the page
        /// with the indicators it already had.
        /// </summary>
        private void OnLoaded()
        {
            try
            {
                this.Header = this.SetHeader();

                InitUebermittlungDaten();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }


        #endregion

        #region Übermittlung starten
        /// <summary>
        /// Validates and then starts the background transmission. When ParentViewModel or its
        /// MELMUebermittlungsArtViewModel is null, the method does nothing at all. fehlerEvent
        /// collects the reasons to stop: a missing configuration, or the user answering No to the
        /// confirmation.
        /// </summary>
        private void UebermittlungStartenExecute()
        {
            bool fehlerEvent = false;
            try
            {
                if (ParentViewModel != null && ParentViewModel.MELMUebermittlungsArtViewModel != null)
                {
                    // A missing transmitter configuration produces an error box. The following
                    // checks test fehlerEvent first, and && short-circuits, so
                    // TransmitterKonfiguration is never dereferenced while it is null.
                    if (ParentViewModel.MELMUebermittlungsArtViewModel.TransmitterKonfiguration == null)
                    {
                        fehlerEvent = true;
                        AALGlobal.SetMouseCursorToNull();
                        WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_TransmiterKonfiguration_Eintrag_NichtGefunden,
                                                                    AOResource.TXT_Fehler,
                                                                    MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    // Only an AMATDZielsystem value of exactly 20 triggers this Yes/No
                    // confirmation. The default button is No, so pressing Enter cancels the start.
                    if (fehlerEvent == false && ParentViewModel.MELMUebermittlungsArtViewModel.TransmitterKonfiguration.AMATDZielsystem == 20)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine(AOResource.MSG_Box_Transmitter_Uebermittlung_Showcase);
                        sb.AppendLine("");
                        sb.AppendLine(AOResource.MSG_Box_Wollen_Sie_wirklich_fortfahren);
                        // The cursor is reset before each modal box so that the box is not shown
                        // under a busy cursor.
                        AALGlobal.SetMouseCursorToNull();
                        if (WinUIMessageBox.Show(Application.Current.MainWindow, sb.ToString(), AOResource.TXT_Frage,
                                                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                        {
                            fehlerEvent = true;
                        }
                    }

                    // RunWorkerAsync throws InvalidOperationException when the worker is already
                    // running, so a second click during a run is ignored here instead of failing.
                    if (fehlerEvent == false && MWorkerUebermittlung.IsBusy != true)
                    {
                        MWorkerUebermittlung.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
        }

        /// <summary>
        /// Always true, so the button stays enabled. Duplicate starts are handled by the IsBusy
        /// check instead.
        /// </summary>
        public bool UebermittlungStartenCanExecute()
        {
            return (true);
        }

        /// <summary>
        /// Cancel command. It acts only while the worker is busy: it sets the abort gate, disables
        /// its own button and requests cancellation. The running path stops only at its next
        /// CancellationPending check, so an ongoing distributor call or database write still
        /// finishes first.
        /// </summary>
        private void AbbruchGetStatusExecute()
        {
            if (this.MWorkerUebermittlung.IsBusy)
            {
                this.MAbbruchUebermittlung = true;
                this.IsEnabledGetStatusAbbruchButton = false;
                this.MWorkerUebermittlung.CancelAsync();
                // The command runs on the UI thread, so this pause blocks the UI for one second
                // before the handler returns.
                Thread.Sleep(1000);
            }
        }

        #region Übermittlung starten "Allgemein"
        /// <summary>
        /// Puts the page into its pre-run state: start button visible, every step disabled, every
        /// indicator hidden and the message cleared. The M* result flags and the attempt counter
        /// are left as they are; the transmission paths reset them at their own start.
        /// </summary>
        public void InitUebermittlungDaten()
        {
            try
            {
                this.VisibilityButtonUebermittlingStarten = Visibility.Visible;
                this.IsEnabledErreichbarkeit = false;
                this.IsEnabledSystemvoraussetzungen = false;
                this.IsEnabledLohnmeldungUebermitteln = false;
                this.IsEnabledStatusUebermittlung = false;
                this.IsEnabledGetStatusAbbruchButton = true;

                this.IsVisibilityErreichbarkeitLoading = false;
                this.IsVisibilityErreichbarkeitOK = Visibility.Collapsed;
                this.IsVisibilityErreichbarkeitWarnung = Visibility.Collapsed;
                this.IsVisibilityErreichbarkeitFehler = Visibility.Collapsed;

                this.IsVisibilitySystemvoraussetzungenLoading = false;
                this.IsVisibilitySystemvoraussetzungenOK = Visibility.Collapsed;
                this.IsVisibilitySystemvoraussetzungenFehler = Visibility.Collapsed;
                this.IsVisibilitySystemvoraussetzungenWarnung = Visibility.Collapsed;

                this.IsVisibilityLohnmeldungUebermittelnLoading = false;
                this.IsVisibilityLohnmeldungUebermittelnOK = Visibility.Collapsed;
                this.IsVisibilityLohnmeldungUebermittelnFehler = Visibility.Collapsed;

                this.IsVisibilityStatusUebermittlungLoading = false;
                this.IsVisibilityStatusUebermittlungOK = Visibility.Collapsed;
                this.IsVisibilityStatusUebermittlungFehler = Visibility.Collapsed;
                this.IsVisibilityStatusUebermittlungInVerarbeitung = Visibility.Collapsed;

                this.Meldung = string.Empty;
                this.VisibilityMeldung = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        //============== Header & Wizard Pictures ==============
        /// <summary>
        /// Setzt den Header der Seite
        /// </summary>
        public string SetHeader()
        {
            // Builds the page header from the parent's common header. Example: when the parent
            // returns "A", the result is "A - " followed by the TXT_Daten_Uebermitteln text. When
            // there is no parent, or it returns null or empty, the resource text is returned
            // alone.
            string header = string.Empty;
            if (ParentViewModel != null)
            {
                header = ParentViewModel.SetHeaderAllgemein();
            }

            if (string.IsNullOrEmpty(header))
            {
                return (AOResource.TXT_Daten_Uebermitteln);
            }
            else
            {
                return (header + " - " + AOResource.TXT_Daten_Uebermitteln);
            }
        }
        #endregion


        //============== Erreichbarkeit ==============
        #region Distributor erreichbar
        /// <summary>
        /// Aufruf der Methode im MP ELM - Transmitter
        /// </summary>
        public void StartUebermittlung()
        {
            // Only a GLELMVersion of exactly 40 selects the version 4 path. Every other value,
            // including 0 before configuration, runs the version 5.1 path.
            if (AALGlobal.GLELMVersion == 40)
            {
                this.StartUebermittlung_ELM4();
            }
            else
            {
                this.StartUebermittlung_ELM5();
            }
        }

        /// <summary>
        /// Version 4 transmission path, called on the worker thread. It runs three steps in order:
        /// ping, DeclareSalary, then status polling, and a failure or cancellation in one step
        /// skips the rest. The job key returned by DeclareSalary is the only link between step two
        /// and the status queries. Exceptions are caught and logged, and the finally block always
        /// re-enables Finish.
        /// </summary>
        public void StartUebermittlung_ELM4()
        {
            this.MUebermittlungGestartet = true;
            // An empty placeholder, so the finally block has a stream to close even when step two
            // never runs. Step two replaces it with the parent's stream.
            MemoryStream xmlStream = new MemoryStream();
            string jobKey = string.Empty;
            DateTime jobDatum = DateTime.Now;
            AMAMOLOTransmitterJobKopf transmitterJobDB = null;
            // Initialized so it is never null. It is overwritten only when the final status reply
            // carries plausibility notifications.
            GalneLor.Lohn.Version_4.PlausibleNotificationsType plausibiliatsergebnis = new GalneLor.Lohn.Version_4.PlausibleNotificationsType();
            try
            {
                // Hides Back, Next and Cancel and shows Finish disabled for the whole run. The
                // finally block enables Finish, so the user can leave the wizard only after the
                // run ends, whatever its outcome.
                this.VisibilityButtonUebermittlingStarten = Visibility.Collapsed;
                this.CanCancel = false;
                this.ShowCancel = false;
                this.ShowBack = false;
                this.CanBack = false;
                this.ShowNext = false;
                this.CanNext = false;
                this.ShowFinish = true;
                this.CanFinish = false;

                this.TextWartenSub = AOResource.TXT_Bitte_warten + "...";

                //==== Initialisieren der globalen Variable ====
                this.MAbbruchUebermittlung = false;
                // Clears the results of a previous run so that the gates and indicators start from
                // a known state for this run.
                this.MErreichbarbeitOK = false;
                this.MSystemvoraussetzungenOK = false;
                this.MLohnmeldungUebermittelnOK = false;
                this.MStatusUebermittlungOK = false;
                this.IsEnabledErreichbarkeit = false;
                this.IsEnabledSystemvoraussetzungen = false;
                this.IsEnabledLohnmeldungUebermitteln = false;
                this.IsEnabledStatusUebermittlung = false;
                this.IsEnabledGetStatusAbbruchButton = true;

                this.IsVisibilityErreichbarkeitLoading = false;
                this.IsVisibilityErreichbarkeitOK = Visibility.Collapsed;
                this.IsVisibilityErreichbarkeitWarnung = Visibility.Collapsed;
                this.IsVisibilityErreichbarkeitFehler = Visibility.Collapsed;

                this.IsVisibilitySystemvoraussetzungenLoading = false;
                this.IsVisibilitySystemvoraussetzungenOK = Visibility.Collapsed;
                this.IsVisibilitySystemvoraussetzungenWarnung = Visibility.Collapsed;
                this.IsVisibilitySystemvoraussetzungenFehler = Visibility.Collapsed;

                this.IsVisibilityLohnmeldungUebermittelnLoading = false;
                this.IsVisibilityLohnmeldungUebermittelnOK = Visibility.Collapsed;
                this.IsVisibilityLohnmeldungUebermittelnFehler = Visibility.Collapsed;

                this.IsVisibilityStatusUebermittlungLoading = false;
                this.IsVisibilityStatusUebermittlungOK = Visibility.Collapsed;
                this.IsVisibilityStatusUebermittlungFehler = Visibility.Collapsed;
                this.IsVisibilityStatusUebermittlungInVerarbeitung = Visibility.Collapsed;

                this.VisibilityMeldung = Visibility.Collapsed;

                //=================================================================
                // 1. Schritt: Erreichbarkeit testen
                //=================================================================
                this.IsEnabledErreichbarkeit = true;
                // Step one marks its row active and shows its spinner. Steps two and three follow
                // the same pattern of enable, set the waiting text, then show the spinner.
                this.TextWarten = AOResource.TXT_Distributor_Erreichbarkeit;
                this.IsVisibilityErreichbarkeitLoading = true;

                // Each step fetches a fresh settings object from AOUTools. Changes made here, such
                // as clearing MonitoringID, therefore apply only to the ping and not to the later
                // calls.
                AOTransStrukELMEinstellungen inputData = AOUTools.GetTransmitterKonfiguration();
                //ohne MonitoringID alle Nachrichten ziehen.
                inputData.MonitoringID = null;
                inputData.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Lohn;

                string warnungBuild = string.Empty;


                // These static strings are cleared before every distributor call. The detail rows
                // written afterwards copy them, so clearing keeps text from an earlier call out of
                // this call's record.
                AALGlobal.GLRequest = string.Empty;
                AALGlobal.GLResponse = string.Empty;
                AALGlobal.GLRequestXMLNurSign = string.Empty;
                AALGlobal.GLRequestXMLVerschluesselt = string.Empty;
                Brirelio.Transmitter._20130514.AOTransStrukELMPing ping = AOLOELM.Ping(inputData);

                this.IsVisibilityErreichbarkeitLoading = false;
                // Reachability requires both the OK flag and a non-null response. PingOK alone is
                // not enough.
                if (ping.PingOK == true && ping.Response != null)
                {
                    this.MErreichbarbeitOK = true;
                }
                else
                {
                    this.MErreichbarbeitOK = false;
                }

                // A ping with a warning text counts as reachable: the warning icon and message are
                // shown and the run continues. Only a failed ping sets the abort gate.
                if (this.MErreichbarbeitOK == true)
                {
                    warnungBuild = ping.Warnung;
                    if (string.IsNullOrEmpty(warnungBuild))
                    {
                        this.IsVisibilityErreichbarkeitOK = Visibility.Visible;
                    }
                    else
                    {
                        this.IsVisibilityErreichbarkeitWarnung = Visibility.Visible;
                        this.Meldung = warnungBuild;
                        this.VisibilityMeldung = Visibility.Visible;
                    }
                }
                else
                {
                    // The ping's error text replaces the message and the abort gate is set, so
                    // neither the declaration nor the status query is attempted.
                    this.IsVisibilityErreichbarkeitFehler = Visibility.Visible;
                    this.Meldung = ping.Fehlermeldung;
                    this.VisibilityMeldung = Visibility.Visible;
                    this.MAbbruchUebermittlung = true;
                }

                // Prüfung, ob die Übermittlung abgebrochen wurde
                if (this.MWorkerUebermittlung.CancellationPending == true)
                {
                    // Checked after the ping whatever its result. A cancellation requested during
                    // the ping marks the step as failed even when the ping succeeded.
                    this.MErreichbarbeitOK = false;
                    this.IsVisibilityErreichbarkeitFehler = Visibility.Visible;
                    this.Meldung = "Die Übermittlung der Jahreslohnmeldung wurde abgebrochen.";
                    this.VisibilityMeldung = Visibility.Visible;
                    this.MAbbruchUebermittlung = true;
                }

                //=================================================================
                // 2. Schritt: Lohnmeldung an Distributor übermitteln
                //=================================================================
                if (this.MAbbruchUebermittlung == false)
                {
                    // Step two runs only when step one neither failed nor was cancelled.
                    this.IsEnabledLohnmeldungUebermitteln = true;
                    this.TextWarten = AOResource.TXT_Distributor_Lohnmeldung_uebermitteln;
                    this.IsVisibilityLohnmeldungUebermittelnLoading = true;

                    AOTransStrukELMEinstellungen inputData2 = AOUTools.GetTransmitterKonfiguration();
                    inputData2.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Lohn;

                    // Takes the parent's prepared XML and rewinds it. The stream may already have
                    // been read, and without the Seek the transmitter would start reading at its
                    // end position.
                    xmlStream = ParentViewModel.MELMXMLAufbereitenViewModel.XMLStream;
                    xmlStream.Seek(0, SeekOrigin.Begin);

                    inputData2.XMLStream = xmlStream;


                    // Start and end times are taken around the single DeclareSalary call and
                    // stored in the detail row as the duration of that call.
                    DateTime jobStart = DateTime.Now;
                    AALGlobal.GLRequest = string.Empty;
                    AALGlobal.GLResponse = string.Empty;
                    AALGlobal.GLRequestXMLNurSign = string.Empty;
                    AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

                    jobKey = string.Empty;
                    // jobKey is emptied before the call and filled only on success. Step three
                    // runs only after a successful declaration, so it always receives the key
                    // returned here.
                    Brirelio.Transmitter._20130514.AOTransStrukELMDeclareSalary elmDeclareSalary = AOLOELM.DeclareSalary(inputData2);
                    DateTime jobEnde = DateTime.Now;

                    this.IsVisibilityLohnmeldungUebermittelnLoading = false;
                    if (elmDeclareSalary.DeclareSalaryOK == true)
                    {
                        this.MLohnmeldungUebermittelnOK = true;
                        this.IsVisibilityLohnmeldungUebermittelnOK = Visibility.Visible;
                        // The job key from the response is what the status queries in step three
                        // send to ask about this declaration.
                        jobKey = elmDeclareSalary.Response.JobKey;

                        //==== Transmitter Job Kopf abspeichern ====
                        AMAMOLOTransmitterJobKopf tJobKopf = new AMAMOLOTransmitterJobKopf();
                        // The job head is built only after the distributor has accepted the
                        // declaration, so a failed transmission leaves no head row.
                        tJobKopf.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                        tJobKopf.AMATKInterneBezeichnung = ParentViewModel.MELMXMLAufbereitenViewModel.InterneBezeichnung;
                        tJobKopf.AMAMTKJobDatum = jobDatum;
                        // The version string is stored with the head to record which declaration
                        // format this job used.
                        tJobKopf.AMATKELMVersion = "4.0";

                        // Replacement declarations take their kind from the job they replace. A
                        // monthly or replacement monthly job gives a replacement monthly job with
                        // the same period, and a yearly or replacement yearly job gives a
                        // replacement yearly job with no period. For any other original kind,
                        // VorgangsTyp and PeriodeID are not assigned here.
                        if (ParentViewModel.StartErsatzmeldung == true)
                        {
                            tJobKopf.AMAMTKSubstitionJobID = ParentViewModel.StartTransmitterJobKopf.AMATKJobID;
                            if (ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung ||
                                ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.ErsatzMonatsmeldung)
                            {
                                tJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.ErsatzMonatsmeldung;
                                tJobKopf.AMATKPeriodeID = ParentViewModel.StartTransmitterJobKopf.AMATKPeriodeID;
                            }
                            else if (ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung ||
                                     ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.ErsatzJahresmeldung)
                            {
                                tJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.ErsatzJahresmeldung;
                                tJobKopf.AMATKPeriodeID = default;
                            }

                        }
                        else
                        {
                            // New declarations take their kind from the report-type page. Monthly
                            // wins when both boxes are checked. The period is copied only when one
                            // is selected. When that page is null or neither box is checked,
                            // VorgangsTyp is not assigned here.
                            tJobKopf.AMAMTKSubstitionJobID = default;
                            if (ParentViewModel.MELMMeldungsArtViewModel != null && ParentViewModel.MELMMeldungsArtViewModel.IsCheckedMonatsmeldung == true)
                            {
                                tJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung;
                                if (ParentViewModel.MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode != null)
                                {
                                    tJobKopf.AMATKPeriodeID = ParentViewModel.MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                                }
                            }
                            else if (ParentViewModel.MELMMeldungsArtViewModel != null && ParentViewModel.MELMMeldungsArtViewModel.IsCheckedJahresmeldung == true)
                            {
                                tJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung;
                                tJobKopf.AMATKPeriodeID = default;
                            }
                        }
                        tJobKopf.AMATKELMVerfahren = (int)AALStrukELMVerfahren.Lohn;
                        tJobKopf.AMATKTestMeldung = ParentViewModel.MELMXMLAufbereitenViewModel.Testmeldung;
                        // The plausibility result and the finished state are unknown at this
                        // point. Step three fills them in from the status replies.
                        tJobKopf.AMATKValPlauPruefungOK = default;
                        tJobKopf.AMATKJobFinished = default;
                        tJobKopf.AMAMTKJobKey = jobKey;
                        // The declaration ID from the response context is stored beside the job
                        // key, so the head carries both identifiers returned by the distributor.
                        tJobKopf.AMAMTKDeclareID = elmDeclareSalary.Response.ResponseContext.DeclarationID;
                        


                        // A single context for head, detail and employee updates. Everything is
                        // written with the one SaveChanges at the end of this block.
                        using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                            // The inserted head is kept in transmitterJobDB because step three
                            // updates it and attaches its detail and message rows to it.
                            transmitterJobDB = AMADBLOTransmitterJobKopf.Insert(dbContext, tJobKopf);
                            // The parent's Result is cleared first and then set to a deep clone of
                            // the head, so the wizard receives a separate object and never a stale
                            // head from an earlier run.
                            ParentViewModel.Result = null;
                            if (transmitterJobDB != null)
                            {
                                ParentViewModel.Result = transmitterJobDB.DeepClone<AMAMOLOTransmitterJobKopf>();
                            }


                            //==== Transmitter Job Detail abspeichern ====
                            if (transmitterJobDB != null)
                            {
                                // The detail row records this DeclareSalary call: its timing, the
                                // request and response IDs, and the raw and encrypted request text
                                // left in the AALGlobal strings.
                                AMAMOLOTransmitterJobDetail tJobDetail = new AMAMOLOTransmitterJobDetail();
                                tJobDetail.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                tJobDetail.AMATKJobID = transmitterJobDB.AMATKJobID;
                                tJobDetail.AMATDJobStart = jobStart;
                                tJobDetail.AMATDJobEnde = jobEnde;
                                tJobDetail.AMATDBrirelioFunktion = (int)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.DeclareSalary;
                                tJobDetail.AMATDRequestID = elmDeclareSalary.Response.ResponseContext.RequestID;
                                tJobDetail.AMATDResponseID = elmDeclareSalary.Response.ResponseContext.ResponseID;
                                tJobDetail.AMATDRequest = AALGlobal.GLRequest;
                                tJobDetail.AMATDResponse = AALGlobal.GLResponse;
                                tJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;

                                AMADBLOTransmitterJobDetail.Insert(dbContext, tJobDetail);


                                //==== Update der Mitarbeiter für AHV und QST ====
                                if (ParentViewModel.MELMXMLAufbereitenViewModel.Testmeldung == false ||
                                    (ParentViewModel.MELMXMLAufbereitenViewModel.Testmeldung == true && ParentViewModel.MELMXMLAufbereitenViewModel.TestmeldungAHQSTMeldungenKennzeichnen == true))
                                {
                                    // Employee AHV entry/exit and QST data are updated for real
                                    // declarations, and for test declarations only when
                                    // TestmeldungAHQSTMeldungenKennzeichnen is set. A plain test
                                    // run leaves the employee data untouched.
                                    ParentViewModel.ELMAHVMitarbeiterEinAustrittUpdate(dbContext);
                                    ParentViewModel.ELMQSTMitarbeiterUpdate(dbContext, transmitterJobDB);
                                }

                            }

                            // Saves the head, the detail and the employee updates in one call.
                            dbContext.SaveChanges();

                        }
                    }
                    else
                    {
                        // A rejected declaration shows the step's error icon and sets the abort
                        // gate, so no status query follows.
                        this.MLohnmeldungUebermittelnOK = false;
                        this.IsVisibilityLohnmeldungUebermittelnFehler = Visibility.Visible;

                        // Appends instead of replacing, so a ping warning shown in step one stays
                        // visible. Example: with the warning "W" already shown and the error "E",
                        // the message becomes "W", a new line, "E".
                        if (!string.IsNullOrEmpty(this.Meldung))
                        {
                            this.Meldung = this.Meldung + Environment.NewLine + elmDeclareSalary.Fehlermeldung;
                        }
                        else
                        {
                            this.Meldung = elmDeclareSalary.Fehlermeldung;
                        }
                        this.VisibilityMeldung = Visibility.Visible;


                        //==== Abbruch Geschehnis ====
                        this.MAbbruchUebermittlung = true;
                    }

                    // Prüfung, ob die Übermittlung abgebrochen wurde
                    if (this.MWorkerUebermittlung.CancellationPending == true)
                    {
                        // When cancellation was requested during the declaration, the step is
                        // shown as failed even though a successful declaration has already saved
                        // its job head, and the status query is skipped.
                        this.MLohnmeldungUebermittelnOK = false;
                        this.IsVisibilityLohnmeldungUebermittelnFehler = Visibility.Visible;
                        this.Meldung = "Die Übermittlung der Jahreslohnmeldung wurde abgebrochen.";
                        this.VisibilityMeldung = Visibility.Visible;
                        this.MAbbruchUebermittlung = true;
                    }
                }

                //=================================================================
                // 3. Schritt: Status der Übermittlung abfragen
                //=================================================================
                if (this.MAbbruchUebermittlung == false)
                {
                    // Step three polls the job status. Runs reach it only after a saved job head
                    // and a job key exist.
                    this.IsEnabledStatusUebermittlung = true;
                    // The counter starts at 1 so that it equals the number of the query in
                    // progress. The limit check below uses that numbering.
                    this.AnzahlGetStatusVersuche = 1;
                    this.TextWarten = AOResource.TXT_Distributor_Status_Uebermittlung;
                    this.IsVisibilityStatusUebermittlungLoading = true;

                    AOTransStrukELMEinstellungen inputData3 = AOUTools.GetTransmitterKonfiguration();
                    inputData3.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Lohn;

                    // The same stream object used in step two is rewound again before it is handed
                    // to the status call.
                    xmlStream.Seek(0, SeekOrigin.Begin);
                    inputData3.XMLStream = xmlStream;

                    bool statusOK = false;
                    // The maximum number of status queries. With the 2-second initial wait and
                    // about 31 seconds between queries, three queries take at least about 64
                    // seconds before the loop gives up.
                    int streamAnzahl = 3;
                    Brirelio.Transmitter._20130514.AOTransStrukELMGetStatusFromDeclareSalary getStatusDeclareSalary = null;
                    // Waits two seconds after the declaration before the first status query.
                    Thread.Sleep(2000);
                    do
                    {
                        this.TextWartenSub = string.Format(AOResource.TXT_Statusabfrage_gestartet);

                        DateTime jobStart = DateTime.Now;
                        AALGlobal.GLRequest = string.Empty;
                        AALGlobal.GLResponse = string.Empty;
                        AALGlobal.GLRequestXMLNurSign = string.Empty;
                        AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

                        // A status query for the job key from step two. The do-while runs its body
                        // at least once, so after the loop getStatusDeclareSalary refers to the
                        // last reply.
                        getStatusDeclareSalary = AOLOELM.GetStatusFromDeclareSalary(inputData3, jobKey);
                        DateTime jobEnde = DateTime.Now;

                        // A new context per query. Each query's head updates, detail row and
                        // messages are saved within that query, so earlier queries remain stored
                        // if a later one fails.
                        using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);

                            // A successful reply updates the head, and the loop continues unless
                            // the job is finished. A failed reply records the fault and ends the
                            // loop.
                            if (getStatusDeclareSalary.GetStatusFromDeclareSalaryOK == true)
                            {
                                //==== Prüfungen was passiert ist ====
                                if (getStatusDeclareSalary.Response.PlausibilityState.Item is GalneLor.Lohn.Version_4.EmptyType)
                                {
                                    // An EmptyType plausibility item sets ValPlauPruefungOK to
                                    // false, and any other item sets it to true. The value is
                                    // rewritten on every query, so the head reflects the last
                                    // reply.
                                    transmitterJobDB.AMATKValPlauPruefungOK = false;
                                    AMADBLOTransmitterJobKopf.Update(dbContext, transmitterJobDB, false);
                                    dbContext.SaveChanges();
                                }
                                else
                                {
                                    transmitterJobDB.AMATKValPlauPruefungOK = true;
                                    AMADBLOTransmitterJobKopf.Update(dbContext, transmitterJobDB, false);
                                    dbContext.SaveChanges();
                                }

                                //==== Falls die Abfrage beendet wurde, Status setzen ====
                                if (getStatusDeclareSalary.Response.JobFinished == true)
                                {
                                    // A finished job ends the loop with the OK indicator shown. An
                                    // unfinished job stores JobFinished as false and leaves
                                    // statusOK false, so the retry logic below decides whether to
                                    // query again.
                                    transmitterJobDB.AMATKJobFinished = true;
                                    AMADBLOTransmitterJobKopf.Update(dbContext, transmitterJobDB, false);
                                    dbContext.SaveChanges();

                                    this.IsVisibilityStatusUebermittlungLoading = false;
                                    this.IsVisibilityStatusUebermittlungOK = Visibility.Visible;
                                    statusOK = true;
                                }
                                else
                                {
                                    transmitterJobDB.AMATKJobFinished = false;
                                    AMADBLOTransmitterJobKopf.Update(dbContext, transmitterJobDB, false);
                                    dbContext.SaveChanges();
                                }

                                //==== Transmitter Job Detail abspeichern ====
                                this.MStatusUebermittlungOK = true;
                                // Every successful query writes its own detail row, so three
                                // queries produce three rows beside the DeclareSalary row.
                                if (transmitterJobDB != null)
                                {
                                    AMAMOLOTransmitterJobDetail tJobDetail = new AMAMOLOTransmitterJobDetail();
                                    tJobDetail.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                    tJobDetail.AMATKJobID = transmitterJobDB.AMATKJobID;
                                    tJobDetail.AMATDJobStart = jobStart;
                                    tJobDetail.AMATDJobEnde = jobEnde;
                                    tJobDetail.AMATDBrirelioFunktion = (int)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.GetStatusFromDeclareSalary;
                                    tJobDetail.AMATDRequestID = getStatusDeclareSalary.Response.ResponseContext.RequestID;
                                    tJobDetail.AMATDResponseID = getStatusDeclareSalary.Response.ResponseContext.ResponseID;
                                    tJobDetail.AMATDRequest = AALGlobal.GLRequest;
                                    tJobDetail.AMATDResponse = AALGlobal.GLResponse;
                                    tJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;

                                    AMADBLOTransmitterJobDetail.Insert(dbContext, tJobDetail);
                                    dbContext.SaveChanges();
                                }
                            }
                            else
                            {
                                //==== Transmitter Job Detail abspeichern ====
                                if (transmitterJobDB != null)
                                {
                                    // A failed query still gets a detail row. There is no response
                                    // here, so the request ID comes from the request, and the
                                    // response ID stays empty unless the fault supplies one.
                                    AMAMOLOTransmitterJobDetail tJobDetail = new AMAMOLOTransmitterJobDetail();
                                    tJobDetail.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                    tJobDetail.AMATKJobID = transmitterJobDB.AMATKJobID;
                                    tJobDetail.AMATDJobStart = jobStart;
                                    tJobDetail.AMATDJobEnde = jobEnde;
                                    tJobDetail.AMATDBrirelioFunktion = (int)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.GetStatusFromDeclareSalary;
                                    tJobDetail.AMATDRequestID = getStatusDeclareSalary.Request.RequestContext.RequestID;
                                    tJobDetail.AMATDResponseID = string.Empty;
                                    if (getStatusDeclareSalary.SalaryDeclarationFault != null &&
                                        getStatusDeclareSalary.SalaryDeclarationFault.Detail != null &&
                                        getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultContext != null)
                                    {
                                        tJobDetail.AMATDResponseID = getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultContext.ResponseID;
                                    }
                                    tJobDetail.AMATDRequest = AALGlobal.GLRequest;
                                    tJobDetail.AMATDResponse = AALGlobal.GLResponse;
                                    tJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;

                                    AMADBLOTransmitterJobDetail.Insert(dbContext, tJobDetail);
                                    dbContext.SaveChanges();
                                }

                                //==== Prüfungen was nicht passiert ist ====
                                if (getStatusDeclareSalary.SalaryDeclarationFault != null &&
                                    getStatusDeclareSalary.SalaryDeclarationFault.Detail != null &&
                                    getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState != null)
                                {
                                    // Stored fault messages are refreshed only when the fault
                                    // carries at least one of the error, info or warning lists.
                                    // The Loeschen call for the head runs before the new rows are
                                    // inserted, and each list is then stored with its own message
                                    // type.
                                    if (getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Error != null ||
                                        getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Info != null ||
                                        getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Warning != null)
                                    {
                                        AMADBLOTransmitterJobKopfMeldung.Loeschen(dbContext, transmitterJobDB);
                                        dbContext.SaveChanges();

                                        if (getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Error != null)
                                        {
                                            List<GalneLor.Lohn.Version_4.NotificationType1> notifikation = new List<GalneLor.Lohn.Version_4.NotificationType1>(getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Error);
                                            foreach (GalneLor.Lohn.Version_4.NotificationType1 notfication in notifikation)
                                            {
                                                AMAMOLOTransmitterJobKopfMeldung meldung = new AMAMOLOTransmitterJobKopfMeldung();
                                                meldung.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                                meldung.AMATKJobID = transmitterJobDB.AMATKJobID;
                                                meldung.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Error;
                                                meldung.AMATKMQualitaetsStufe = AOLOELM.QualityLevelConverter(notfication.QualityLevel);
                                                meldung.AMATKMCode = notfication.DescriptionCode.ToString();
                                                // Only error messages prefix their text with the
                                                // fault state code and " / ". Warning and info rows
                                                // store the notification description alone.
                                                meldung.AMATKMBeschreibung = getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Code + " / " + notfication.Description;
                                                
                                                AMADBLOTransmitterJobKopfMeldung.Insert(dbContext, meldung);
                                                dbContext.SaveChanges();
                                            }
                                        }
                                        if (getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Warning != null)
                                        {
                                            List<GalneLor.Lohn.Version_4.NotificationType1> notifikation = new List<GalneLor.Lohn.Version_4.NotificationType1>(getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Warning);
                                            foreach (GalneLor.Lohn.Version_4.NotificationType1 notfication in notifikation)
                                            {
                                                AMAMOLOTransmitterJobKopfMeldung meldung = new AMAMOLOTransmitterJobKopfMeldung();
                                                meldung.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                                meldung.AMATKJobID = transmitterJobDB.AMATKJobID;
                                                meldung.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warning;
                                                meldung.AMATKMQualitaetsStufe = AOLOELM.QualityLevelConverter(notfication.QualityLevel);
                                                meldung.AMATKMCode = notfication.DescriptionCode.ToString();
                                                meldung.AMATKMBeschreibung = notfication.Description;

                                                AMADBLOTransmitterJobKopfMeldung.Insert(dbContext, meldung);
                                                dbContext.SaveChanges();
                                            }
                                        }
                                        if (getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Info != null)
                                        {
                                            List<GalneLor.Lohn.Version_4.NotificationType1> notifikation = new List<GalneLor.Lohn.Version_4.NotificationType1>(getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Info);
                                            foreach (GalneLor.Lohn.Version_4.NotificationType1 notfication in notifikation)
                                            {
                                                AMAMOLOTransmitterJobKopfMeldung meldung = new AMAMOLOTransmitterJobKopfMeldung();
                                                meldung.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                                meldung.AMATKJobID = transmitterJobDB.AMATKJobID;
                                                meldung.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Info;
                                                meldung.AMATKMQualitaetsStufe = AOLOELM.QualityLevelConverter(notfication.QualityLevel);
                                                meldung.AMATKMCode = notfication.DescriptionCode.ToString();
                                                meldung.AMATKMBeschreibung = notfication.Description;

                                                AMADBLOTransmitterJobKopfMeldung.Insert(dbContext, meldung);
                                                dbContext.SaveChanges();
                                            }
                                        }
                                    }
                                }



                                // A fault ends polling as a failure: error icon, the fault text
                                // appended to the message, and the abort gate set.
                                this.MStatusUebermittlungOK = false;
                                this.IsVisibilityStatusUebermittlungFehler = Visibility.Visible;

                                if (!string.IsNullOrEmpty(this.Meldung))
                                {
                                    this.Meldung = this.Meldung + Environment.NewLine + getStatusDeclareSalary.Fehlermeldung;
                                }
                                else
                                {
                                    this.Meldung = getStatusDeclareSalary.Fehlermeldung;
                                }

                                this.VisibilityMeldung = Visibility.Visible;


                                //==== Abbruch Geschehnis ====
                                this.MAbbruchUebermittlung = true;
                                // statusOK is only the loop's exit flag. It is set here to leave
                                // the loop after a fault, and MStatusUebermittlungOK carries the
                                // actual result.
                                statusOK = true;

                            }

                            // Flushes any change tracked in this context that the individual
                            // SaveChanges calls above left unsaved.
                            dbContext.SaveChanges();
                        }

                        if (statusOK == false)
                        {
                            // Retry trace: query 1 unfinished gives 1 < 3, so wait and count up to
                            // 2. Query 2 unfinished gives 2 < 3, so wait and count up to 3. Query
                            // 3 unfinished gives 3 >= 3, so statusOK is set true and the loop ends
                            // without further waiting.
                            if (this.AnzahlGetStatusVersuche >= streamAnzahl)
                            {
                                statusOK = true;
                            }
                            else
                            {
                                // The number of queries still to come, shown to the user. It is 2
                                // after the first query and 1 after the second.
                                int resetAnzahl = streamAnzahl - this.AnzahlGetStatusVersuche;
                                // Counts down from 30 to 0, which is 31 passes of one second each.
                                // It breaks out early once cancellation is requested, so
                                // cancelling takes effect within about a second.
                                for (int i = 30; i >= 0; i--)
                                {
                                    this.TextWartenSub = string.Format("In Arbeit, nächste Abfrage in {0} Sekunden. Noch {1} Versuche.",
                                                                                i.ToString(),
                                                                                resetAnzahl.ToString());
                                    Thread.Sleep(1000);

                                    if (this.MWorkerUebermittlung.CancellationPending == true)
                                    {
                                        break;
                                    }
                                }

                                // The counter is not raised after a cancelled wait, so a cancelled
                                // run can end with fewer than three counted queries. The check
                                // after the loop then skips the still-processing message.
                                if (this.MWorkerUebermittlung.CancellationPending != true)
                                {
                                    this.AnzahlGetStatusVersuche = this.AnzahlGetStatusVersuche + 1;
                                }
                            }
                        }

                        // Prüfung, ob die Übermittlung abgebrochen wurde
                        if (this.MWorkerUebermittlung.CancellationPending == true)
                        {
                            // Cancellation ends the loop as a failure and replaces the message
                            // text.
                            statusOK = true;
                            this.MStatusUebermittlungOK = false;
                            this.IsVisibilityStatusUebermittlungFehler = Visibility.Visible;
                            this.Meldung = "Die Statusabfrage der Lohndatenübermittlung wurde abgebrochen.";
                            this.VisibilityMeldung = Visibility.Visible;
                            this.MAbbruchUebermittlung = true;
                        }

                    }
                    while (statusOK == false);

                    // Every exit from the loop reaches this line, so the step spinner is always
                    // hidden here, including after a fault or a cancellation.
                    this.IsVisibilityStatusUebermittlungLoading = false;

                    // Evaluates the last reply only. After a fault or a cancelled failing query,
                    // GetStatusFromDeclareSalaryOK is false and nothing more happens.
                    if (getStatusDeclareSalary.GetStatusFromDeclareSalaryOK == true)
                    {
                        if (getStatusDeclareSalary.Response.PlausibilityState.Item is GalneLor.Lohn.Version_4.PlausibleNotificationsType)
                        {
                            // Plausibility notifications in the final reply are handed on,
                            // together with the head and the transmission date from the response
                            // context, for processing across all institutions.
                            plausibiliatsergebnis = (GalneLor.Lohn.Version_4.PlausibleNotificationsType)getStatusDeclareSalary.Response.PlausibilityState.Item;
                            AOLOELM.VerarbeitungGetStatusAlleInstitutionen(transmitterJobDB,
                                                                            plausibiliatsergebnis,
                                                                            getStatusDeclareSalary.Response.ResponseContext.TransmissionDate);
                        }

                        // Shown only when the job is still unfinished after the third counted
                        // query: EmptyType means the checks are not done yet, and any other item
                        // gives the no-answer text. A cancelled wait never raises the counter to
                        // 3, so that case does not reach this message.
                        if (getStatusDeclareSalary.Response.JobFinished == false && this.AnzahlGetStatusVersuche == streamAnzahl)
                        {
                            if (getStatusDeclareSalary.Response.PlausibilityState.Item is GalneLor.Lohn.Version_4.EmptyType)
                            {
                                this.Meldung = AOResource.TXT_Distributor_Pruefungen_nocht_abgeschlossen;
                            }
                            else
                            {
                                this.Meldung = AOResource.TXT_Distributor_keine_Antwort;
                            }

                            this.IsVisibilityStatusUebermittlungInVerarbeitung = Visibility.Visible;
                            this.VisibilityMeldung = Visibility.Visible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
            finally
            {
#pragma warning disable CA1416 // Plattformkompatibilität überprüfen
                // Closes whatever xmlStream points to at this point. After step two that is the
                // parent's XMLStream object itself, so the parent's stream is closed once the run
                // ends.
                xmlStream.Close();
#pragma warning restore CA1416 // Plattformkompatibilität überprüfen
                this.MUebermittlungGestartet = false;
                // Runs on every outcome, including caught exceptions, so the wizard can always be
                // finished after a run.
                this.CanFinish = true;
            }

        }

        /// <summary>
        /// Version 5.1 transmission path. It has the same three steps, gates, retry limit and
        /// database writes as the version 4 path, but it uses the AOLOELMV5_1 calls and the
        /// Version_5_1 plausibility and notification types. Exceptions are logged, and the finally
        /// block closes the stream and re-enables Finish.
        /// </summary>
        public void StartUebermittlung_ELM5()
        {
            this.MUebermittlungGestartet = true;
            // Empty placeholder stream that keeps the finally block's Close valid when step two is
            // skipped.
            MemoryStream xmlStream = new MemoryStream();
            string jobKey = string.Empty;
            DateTime jobDatum = DateTime.Now;
            AMAMOLOTransmitterJobKopf transmitterJobDB = null;
            // Stays an empty instance unless the last status reply contains Version_5_1
            // plausibility notifications.
            GalneLor.Lohn.Version_5_1.PlausibleNotificationsType plausibiliatsergebnis = new GalneLor.Lohn.Version_5_1.PlausibleNotificationsType();
            try
            {
                // Same button lockdown as the version 4 path: only Finish stays visible, and it
                // remains disabled until the finally block runs.
                this.VisibilityButtonUebermittlingStarten = Visibility.Collapsed;
                this.CanCancel = false;
                this.ShowCancel = false;
                this.ShowBack = false;
                this.CanBack = false;
                this.ShowNext = false;
                this.CanNext = false;
                this.ShowFinish = true;
                this.CanFinish = false;

                this.TextWartenSub = AOResource.TXT_Bitte_warten + "...";

                //==== Initialisieren der globalen Variable ====
                this.MAbbruchUebermittlung = false;
                this.MErreichbarbeitOK = false;
                this.MSystemvoraussetzungenOK = false;
                this.MLohnmeldungUebermittelnOK = false;
                this.MStatusUebermittlungOK = false;
                this.IsEnabledErreichbarkeit = false;
                this.IsEnabledSystemvoraussetzungen = false;
                this.IsEnabledLohnmeldungUebermitteln = false;
                this.IsEnabledStatusUebermittlung = false;
                this.IsEnabledGetStatusAbbruchButton = true;

                this.IsVisibilityErreichbarkeitLoading = false;
                this.IsVisibilityErreichbarkeitOK = Visibility.Collapsed;
                this.IsVisibilityErreichbarkeitWarnung = Visibility.Collapsed;
                this.IsVisibilityErreichbarkeitFehler = Visibility.Collapsed;

                this.IsVisibilitySystemvoraussetzungenLoading = false;
                this.IsVisibilitySystemvoraussetzungenOK = Visibility.Collapsed;
                this.IsVisibilitySystemvoraussetzungenWarnung = Visibility.Collapsed;
                this.IsVisibilitySystemvoraussetzungenFehler = Visibility.Collapsed;

                this.IsVisibilityLohnmeldungUebermittelnLoading = false;
                this.IsVisibilityLohnmeldungUebermittelnOK = Visibility.Collapsed;
                this.IsVisibilityLohnmeldungUebermittelnFehler = Visibility.Collapsed;

                this.IsVisibilityStatusUebermittlungLoading = false;
                this.IsVisibilityStatusUebermittlungOK = Visibility.Collapsed;
                this.IsVisibilityStatusUebermittlungFehler = Visibility.Collapsed;
                this.IsVisibilityStatusUebermittlungInVerarbeitung = Visibility.Collapsed;

                this.VisibilityMeldung = Visibility.Collapsed;

                //=================================================================
                // 1. Schritt: Erreichbarkeit testen
                //=================================================================
                this.IsEnabledErreichbarkeit = true;
                this.TextWarten = AOResource.TXT_Distributor_Erreichbarkeit;
                this.IsVisibilityErreichbarkeitLoading = true;

                // Settings fetched just for the ping. The later steps fetch their own copies,
                // which keep their MonitoringID.
                AOTransStrukELMEinstellungen inputData = AOUTools.GetTransmitterKonfiguration();
                //ohne MonitoringID alle Nachrichten ziehen.
                inputData.MonitoringID = null;
                inputData.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Lohn;

                string warnungBuild = string.Empty;


                AALGlobal.GLRequest = string.Empty;
                AALGlobal.GLResponse = string.Empty;
                AALGlobal.GLRequestXMLNurSign = string.Empty;
                AALGlobal.GLRequestXMLVerschluesselt = string.Empty;
                // The request and response strings cleared just before this call are what a detail
                // row would read afterwards. The ping itself writes no detail row.
                Brirelio.Transmitter._20200220.AOTransStrukELMPing ping = AOLOELMV5_1.Ping(inputData);
                

                this.IsVisibilityErreichbarkeitLoading = false;
                // Needs both the OK flag and a response object. A ping that returns OK without a
                // response is treated as unreachable.
                if (ping.PingOK == true && ping.Response != null)
                {
                    this.MErreichbarbeitOK = true;
                }
                else
                {
                    this.MErreichbarbeitOK = false;
                }

                if (this.MErreichbarbeitOK == true)
                {
                    warnungBuild = ping.Warnung;
                    if (string.IsNullOrEmpty(warnungBuild))
                    {
                        this.IsVisibilityErreichbarkeitOK = Visibility.Visible;
                    }
                    else
                    {
                        this.IsVisibilityErreichbarkeitWarnung = Visibility.Visible;
                        this.Meldung = warnungBuild;
                        this.VisibilityMeldung = Visibility.Visible;
                    }
                }
                else
                {
                    // An unreachable distributor stops the run before any data is sent, so no job
                    // head is created.
                    this.IsVisibilityErreichbarkeitFehler = Visibility.Visible;
                    this.Meldung = ping.Fehlermeldung;
                    this.VisibilityMeldung = Visibility.Visible;
                    this.MAbbruchUebermittlung = true;
                }

                // Prüfung, ob die Übermittlung abgebrochen wurde
                if (this.MWorkerUebermittlung.CancellationPending == true)
                {
                    // Cancellation requested during the ping overrides even a successful ping.
                    this.MErreichbarbeitOK = false;
                    this.IsVisibilityErreichbarkeitFehler = Visibility.Visible;
                    this.Meldung = "Die Übermittlung der Jahreslohnmeldung wurde abgebrochen.";
                    this.VisibilityMeldung = Visibility.Visible;
                    this.MAbbruchUebermittlung = true;
                }

                //=================================================================
                // 2. Schritt: Lohnmeldung an Distributor übermitteln
                //=================================================================
                if (this.MAbbruchUebermittlung == false)
                {
                    // The declaration step runs only when the abort gate is still false after step
                    // one.
                    this.IsEnabledLohnmeldungUebermitteln = true;
                    this.TextWarten = AOResource.TXT_Distributor_Lohnmeldung_uebermitteln;
                    this.IsVisibilityLohnmeldungUebermittelnLoading = true;

                    AOTransStrukELMEinstellungen inputData2 = AOUTools.GetTransmitterKonfiguration();
                    inputData2.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Lohn;

                    // Uses the parent's prepared stream, rewound to the start. The finally block
                    // closes this same object.
                    xmlStream = ParentViewModel.MELMXMLAufbereitenViewModel.XMLStream;
                    xmlStream.Seek(0, SeekOrigin.Begin);

                    inputData2.XMLStream = xmlStream;


                    DateTime jobStart = DateTime.Now;
                    AALGlobal.GLRequest = string.Empty;
                    AALGlobal.GLResponse = string.Empty;
                    AALGlobal.GLRequestXMLNurSign = string.Empty;
                    AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

                    jobKey = string.Empty;
                    // A version 5.1 declaration call. On success, its job key and declaration ID
                    // are stored on the head.
                    Brirelio.Transmitter._20200220.AOTransStrukELMDeclareSalary elmDeclareSalary = AOLOELMV5_1.DeclareSalary(inputData2);
                    
                    DateTime jobEnde = DateTime.Now;

                    this.IsVisibilityLohnmeldungUebermittelnLoading = false;
                    if (elmDeclareSalary.DeclareSalaryOK == true)
                    {
                        this.MLohnmeldungUebermittelnOK = true;
                        this.IsVisibilityLohnmeldungUebermittelnOK = Visibility.Visible;
                        jobKey = elmDeclareSalary.Response.JobKey;

                        //==== Transmitter Job Kopf abspeichern ====
                        AMAMOLOTransmitterJobKopf tJobKopf = new AMAMOLOTransmitterJobKopf();
                        tJobKopf.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                        tJobKopf.AMATKInterneBezeichnung = ParentViewModel.MELMXMLAufbereitenViewModel.InterneBezeichnung;
                        tJobKopf.AMAMTKJobDatum = jobDatum;
                        // This path stores "5.0" as the ELM version on the job head.
                        tJobKopf.AMATKELMVersion = "5.0";

                        // Replacement jobs inherit monthly or yearly kind from
                        // StartTransmitterJobKopf, as in the version 4 path. Only the monthly
                        // kinds copy the period ID.
                        if (ParentViewModel.StartErsatzmeldung == true)
                        {
                            tJobKopf.AMAMTKSubstitionJobID = ParentViewModel.StartTransmitterJobKopf.AMATKJobID;
                            if (ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung ||
                                ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.ErsatzMonatsmeldung)
                            {
                                tJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.ErsatzMonatsmeldung;
                                tJobKopf.AMATKPeriodeID = ParentViewModel.StartTransmitterJobKopf.AMATKPeriodeID;
                            }
                            else if (ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung ||
                                     ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.ErsatzJahresmeldung)
                            {
                                tJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.ErsatzJahresmeldung;
                                tJobKopf.AMATKPeriodeID = default;
                            }

                        }
                        else
                        {
                            tJobKopf.AMAMTKSubstitionJobID = default;
                            // Monthly is tested first, so it wins when both report types are
                            // checked. Without a selected settlement period, PeriodeID is not set
                            // here.
                            if (ParentViewModel.MELMMeldungsArtViewModel != null && ParentViewModel.MELMMeldungsArtViewModel.IsCheckedMonatsmeldung == true)
                            {
                                tJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Monatsmeldung;
                                if (ParentViewModel.MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode != null)
                                {
                                    tJobKopf.AMATKPeriodeID = ParentViewModel.MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                                }
                            }
                            else if (ParentViewModel.MELMMeldungsArtViewModel != null && ParentViewModel.MELMMeldungsArtViewModel.IsCheckedJahresmeldung == true)
                            {
                                tJobKopf.AMATKVorgangsTyp = (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung;
                                tJobKopf.AMATKPeriodeID = default;
                            }
                        }
                        tJobKopf.AMATKELMVerfahren = (int)AALStrukELMVerfahren.Lohn;
                        tJobKopf.AMATKTestMeldung = ParentViewModel.MELMXMLAufbereitenViewModel.Testmeldung;
                        tJobKopf.AMATKValPlauPruefungOK = default;
                        tJobKopf.AMATKJobFinished = default;
                        tJobKopf.AMAMTKJobKey = jobKey;
                        tJobKopf.AMAMTKDeclareID = elmDeclareSalary.Response.ResponseContext.DeclarationID;



                        // Head, DeclareSalary detail and employee updates share this context and
                        // are persisted by the SaveChanges at its end.
                        using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                            transmitterJobDB = AMADBLOTransmitterJobKopf.Insert(dbContext, tJobKopf);
                            // The wizard result is reset before the insert's outcome is known, so
                            // a null insert result leaves Result null rather than stale.
                            ParentViewModel.Result = null;
                            if (transmitterJobDB != null)
                            {
                                ParentViewModel.Result = transmitterJobDB.DeepClone<AMAMOLOTransmitterJobKopf>();
                            }


                            //==== Transmitter Job Detail abspeichern ====
                            if (transmitterJobDB != null)
                            {
                                AMAMOLOTransmitterJobDetail tJobDetail = new AMAMOLOTransmitterJobDetail();
                                tJobDetail.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                tJobDetail.AMATKJobID = transmitterJobDB.AMATKJobID;
                                tJobDetail.AMATDJobStart = jobStart;
                                tJobDetail.AMATDJobEnde = jobEnde;
                                tJobDetail.AMATDBrirelioFunktion = (int)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.DeclareSalary;
                                tJobDetail.AMATDRequestID = elmDeclareSalary.Response.ResponseContext.RequestID;
                                tJobDetail.AMATDResponseID = elmDeclareSalary.Response.ResponseContext.ResponseID;
                                tJobDetail.AMATDRequest = AALGlobal.GLRequest;
                                tJobDetail.AMATDResponse = AALGlobal.GLResponse;
                                tJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;

                                AMADBLOTransmitterJobDetail.Insert(dbContext, tJobDetail);


                                //==== Update der Mitarbeiter für AHV und QST ====
                                if (ParentViewModel.MELMXMLAufbereitenViewModel.Testmeldung == false ||
                                    (ParentViewModel.MELMXMLAufbereitenViewModel.Testmeldung == true && ParentViewModel.MELMXMLAufbereitenViewModel.TestmeldungAHQSTMeldungenKennzeichnen == true))
                                {
                                    // Same rule as the version 4 path: employee AHV and QST
                                    // updates are skipped for test declarations unless
                                    // TestmeldungAHQSTMeldungenKennzeichnen is true.
                                    ParentViewModel.ELMAHVMitarbeiterEinAustrittUpdate(dbContext);
                                    ParentViewModel.ELMQSTMitarbeiterUpdate(dbContext, transmitterJobDB);
                                }

                            }

                            dbContext.SaveChanges();

                        }
                    }
                    else
                    {
                        // A rejected declaration shows its error, appended below any earlier ping
                        // warning, and blocks step three.
                        this.MLohnmeldungUebermittelnOK = false;
                        this.IsVisibilityLohnmeldungUebermittelnFehler = Visibility.Visible;

                        if (!string.IsNullOrEmpty(this.Meldung))
                        {
                            this.Meldung = this.Meldung + Environment.NewLine + elmDeclareSalary.Fehlermeldung;
                        }
                        else
                        {
                            this.Meldung = elmDeclareSalary.Fehlermeldung;
                        }
                        this.VisibilityMeldung = Visibility.Visible;


                        //==== Abbruch Geschehnis ====
                        this.MAbbruchUebermittlung = true;
                    }

                    // Prüfung, ob die Übermittlung abgebrochen wurde
                    if (this.MWorkerUebermittlung.CancellationPending == true)
                    {
                        // Cancellation noticed here leaves any already saved head in the database
                        // but skips the status query.
                        this.MLohnmeldungUebermittelnOK = false;
                        this.IsVisibilityLohnmeldungUebermittelnFehler = Visibility.Visible;
                        this.Meldung = "Die Übermittlung der Jahreslohnmeldung wurde abgebrochen.";
                        this.VisibilityMeldung = Visibility.Visible;
                        this.MAbbruchUebermittlung = true;
                    }
                }

                //=================================================================
                // 3. Schritt: Status der Übermittlung abfragen
                //=================================================================
                if (this.MAbbruchUebermittlung == false)
                {
                    this.IsEnabledStatusUebermittlung = true;
                    // The counter numbers the current query, starting at 1, and is compared
                    // against the limit of three.
                    this.AnzahlGetStatusVersuche = 1;
                    this.TextWarten = AOResource.TXT_Distributor_Status_Uebermittlung;
                    this.IsVisibilityStatusUebermittlungLoading = true;

                    AOTransStrukELMEinstellungen inputData3 = AOUTools.GetTransmitterKonfiguration();
                    inputData3.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.Lohn;

                    xmlStream.Seek(0, SeekOrigin.Begin);
                    inputData3.XMLStream = xmlStream;

                    bool statusOK = false;
                    // At most three status queries, with about 31 seconds of countdown between
                    // them.
                    int streamAnzahl = 3;
                    Brirelio.Transmitter._20200220.AOTransStrukELMGetStatusFromDeclareSalary getStatusDeclareSalary = null;
                    // Gives the distributor two seconds before the first status query.
                    Thread.Sleep(2000);
                    do
                    {
                        this.TextWartenSub = string.Format(AOResource.TXT_Statusabfrage_gestartet);

                        DateTime jobStart = DateTime.Now;
                        AALGlobal.GLRequest = string.Empty;
                        AALGlobal.GLResponse = string.Empty;
                        AALGlobal.GLRequestXMLNurSign = string.Empty;
                        AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

                        // Queries the version 5.1 status for the job key from step two. The loop
                        // body runs at least once, so this reply is always set after the loop
                        // unless the call throws.
                        getStatusDeclareSalary = AOLOELMV5_1.GetStatusFromDeclareSalary(inputData3, jobKey);
                        DateTime jobEnde = DateTime.Now;

                        using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);

                            // A successful reply updates the head's plausibility and finished
                            // flags and writes a detail row. A failure writes a detail row and the
                            // fault messages and then ends the loop.
                            if (getStatusDeclareSalary.GetStatusFromDeclareSalaryOK == true)
                            {
                                //==== Prüfungen was passiert ist ====
                                if (getStatusDeclareSalary.Response.PlausibilityState.Item is GalneLor.Lohn.Version_5_1.EmptyType)
                                {
                                    // An EmptyType plausibility item means the plausibility flag
                                    // is stored false. Each query overwrites the value from the
                                    // previous one.
                                    transmitterJobDB.AMATKValPlauPruefungOK = false;
                                    AMADBLOTransmitterJobKopf.Update(dbContext, transmitterJobDB, false);
                                    dbContext.SaveChanges();
                                }
                                else
                                {
                                    transmitterJobDB.AMATKValPlauPruefungOK = true;
                                    AMADBLOTransmitterJobKopf.Update(dbContext, transmitterJobDB, false);
                                    dbContext.SaveChanges();
                                }

                                //==== Falls die Abfrage beendet wurde, Status setzen ====
                                if (getStatusDeclareSalary.Response.JobFinished == true)
                                {
                                    // A finished job is the only case in which this branch ends
                                    // polling.
                                    transmitterJobDB.AMATKJobFinished = true;
                                    AMADBLOTransmitterJobKopf.Update(dbContext, transmitterJobDB, false);
                                    dbContext.SaveChanges();

                                    this.IsVisibilityStatusUebermittlungLoading = false;
                                    this.IsVisibilityStatusUebermittlungOK = Visibility.Visible;
                                    statusOK = true;
                                }
                                else
                                {
                                    transmitterJobDB.AMATKJobFinished = false;
                                    AMADBLOTransmitterJobKopf.Update(dbContext, transmitterJobDB, false);
                                    dbContext.SaveChanges();
                                }

                                //==== Transmitter Job Detail abspeichern ====
                                this.MStatusUebermittlungOK = true;
                                // One detail row per successful query, carrying that query's
                                // request and response IDs and texts.
                                if (transmitterJobDB != null)
                                {
                                    AMAMOLOTransmitterJobDetail tJobDetail = new AMAMOLOTransmitterJobDetail();
                                    tJobDetail.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                    tJobDetail.AMATKJobID = transmitterJobDB.AMATKJobID;
                                    tJobDetail.AMATDJobStart = jobStart;
                                    tJobDetail.AMATDJobEnde = jobEnde;
                                    tJobDetail.AMATDBrirelioFunktion = (int)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.GetStatusFromDeclareSalary;
                                    tJobDetail.AMATDRequestID = getStatusDeclareSalary.Response.ResponseContext.RequestID;
                                    tJobDetail.AMATDResponseID = getStatusDeclareSalary.Response.ResponseContext.ResponseID;
                                    tJobDetail.AMATDRequest = AALGlobal.GLRequest;
                                    tJobDetail.AMATDResponse = AALGlobal.GLResponse;
                                    tJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;

                                    AMADBLOTransmitterJobDetail.Insert(dbContext, tJobDetail);
                                    dbContext.SaveChanges();
                                }
                            }
                            else
                            {
                                //==== Transmitter Job Detail abspeichern ====
                                if (transmitterJobDB != null)
                                {
                                    AMAMOLOTransmitterJobDetail tJobDetail = new AMAMOLOTransmitterJobDetail();
                                    tJobDetail.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                    tJobDetail.AMATKJobID = transmitterJobDB.AMATKJobID;
                                    tJobDetail.AMATDJobStart = jobStart;
                                    tJobDetail.AMATDJobEnde = jobEnde;
                                    tJobDetail.AMATDBrirelioFunktion = (int)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.GetStatusFromDeclareSalary;
                                    // Without a response, the request ID comes from the request
                                    // object. The response ID comes from the fault context when
                                    // there is one and stays empty otherwise.
                                    tJobDetail.AMATDRequestID = getStatusDeclareSalary.Request.RequestContext.RequestID;
                                    tJobDetail.AMATDResponseID = string.Empty;
                                    if (getStatusDeclareSalary.SalaryDeclarationFault != null &&
                                        getStatusDeclareSalary.SalaryDeclarationFault.Detail != null &&
                                        getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultContext != null)
                                    {
                                        tJobDetail.AMATDResponseID = getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultContext.ResponseID;
                                    }
                                    tJobDetail.AMATDRequest = AALGlobal.GLRequest;
                                    tJobDetail.AMATDResponse = AALGlobal.GLResponse;
                                    tJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;

                                    AMADBLOTransmitterJobDetail.Insert(dbContext, tJobDetail);
                                    dbContext.SaveChanges();
                                }

                                //==== Prüfungen was nicht passiert ist ====
                                if (getStatusDeclareSalary.SalaryDeclarationFault != null &&
                                    getStatusDeclareSalary.SalaryDeclarationFault.Detail != null &&
                                    getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState != null)
                                {
                                    if (getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Error != null ||
                                        getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Info != null ||
                                        getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Warning != null)
                                    {
                                        // Runs before any insert, and only when the fault has an
                                        // error, info or warning list. The three lists are then
                                        // stored in the order error, warning, info.
                                        AMADBLOTransmitterJobKopfMeldung.Loeschen(dbContext, transmitterJobDB);
                                        dbContext.SaveChanges();

                                        if (getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Error != null)
                                        {
                                            List<GalneLor.Lohn.Version_5_1.NotificationType> notifikation = new List<GalneLor.Lohn.Version_5_1.NotificationType>(getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Error);
                                            foreach (GalneLor.Lohn.Version_5_1.NotificationType notfication in notifikation)
                                            {
                                                AMAMOLOTransmitterJobKopfMeldung meldung = new AMAMOLOTransmitterJobKopfMeldung();
                                                meldung.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                                meldung.AMATKJobID = transmitterJobDB.AMATKJobID;
                                                meldung.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Error;
                                                meldung.AMATKMQualitaetsStufe = AOLOELMV5_1.QualityLevelConverter(notfication.QualityLevel);
                                                meldung.AMATKMCode = notfication.DescriptionCode.ToString();
                                                // Error rows get the fault state code, converted
                                                // with ToString, plus " / " before the description.
                                                // Warning and info rows do not.
                                                meldung.AMATKMBeschreibung = getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Code.ToString() + " / " + notfication.Description;

                                                AMADBLOTransmitterJobKopfMeldung.Insert(dbContext, meldung);
                                                dbContext.SaveChanges();
                                            }
                                        }
                                        if (getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Warning != null)
                                        {
                                            List<GalneLor.Lohn.Version_5_1.NotificationType> notifikation = new List<GalneLor.Lohn.Version_5_1.NotificationType>(getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Warning);
                                            foreach (GalneLor.Lohn.Version_5_1.NotificationType notfication in notifikation)
                                            {
                                                AMAMOLOTransmitterJobKopfMeldung meldung = new AMAMOLOTransmitterJobKopfMeldung();
                                                meldung.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                                meldung.AMATKJobID = transmitterJobDB.AMATKJobID;
                                                meldung.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warning;
                                                meldung.AMATKMQualitaetsStufe = AOLOELMV5_1.QualityLevelConverter(notfication.QualityLevel);
                                                meldung.AMATKMCode = notfication.DescriptionCode.ToString();
                                                meldung.AMATKMBeschreibung = notfication.Description;

                                                AMADBLOTransmitterJobKopfMeldung.Insert(dbContext, meldung);
                                                dbContext.SaveChanges();
                                            }
                                        }
                                        if (getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Info != null)
                                        {
                                            List<GalneLor.Lohn.Version_5_1.NotificationType> notifikation = new List<GalneLor.Lohn.Version_5_1.NotificationType>(getStatusDeclareSalary.SalaryDeclarationFault.Detail.FaultState.Info);
                                            foreach (GalneLor.Lohn.Version_5_1.NotificationType notfication in notifikation)
                                            {
                                                AMAMOLOTransmitterJobKopfMeldung meldung = new AMAMOLOTransmitterJobKopfMeldung();
                                                meldung.AMAKJJahr = transmitterJobDB.AMAKJJahr;
                                                meldung.AMATKJobID = transmitterJobDB.AMATKJobID;
                                                meldung.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Info;
                                                meldung.AMATKMQualitaetsStufe = AOLOELMV5_1.QualityLevelConverter(notfication.QualityLevel);
                                                meldung.AMATKMCode = notfication.DescriptionCode.ToString();
                                                meldung.AMATKMBeschreibung = notfication.Description;

                                                AMADBLOTransmitterJobKopfMeldung.Insert(dbContext, meldung);
                                                dbContext.SaveChanges();
                                            }
                                        }
                                    }
                                }



                                // A fault counts as a failed status step. The fault text is
                                // appended to the message and the abort gate is set.
                                this.MStatusUebermittlungOK = false;
                                this.IsVisibilityStatusUebermittlungFehler = Visibility.Visible;

                                if (!string.IsNullOrEmpty(this.Meldung))
                                {
                                    this.Meldung = this.Meldung + Environment.NewLine + getStatusDeclareSalary.Fehlermeldung;
                                }
                                else
                                {
                                    this.Meldung = getStatusDeclareSalary.Fehlermeldung;
                                }

                                this.VisibilityMeldung = Visibility.Visible;


                                //==== Abbruch Geschehnis ====
                                this.MAbbruchUebermittlung = true;
                                // Leaves the loop. It does not mean the status was obtained.
                                statusOK = true;

                            }

                            dbContext.SaveChanges();
                        }

                        if (statusOK == false)
                        {
                            // Same limit as the version 4 path. An unfinished job stops polling
                            // when the counter has reached 3, for example after the third query.
                            if (this.AnzahlGetStatusVersuche >= streamAnzahl)
                            {
                                statusOK = true;
                            }
                            else
                            {
                                int resetAnzahl = streamAnzahl - this.AnzahlGetStatusVersuche;
                                // The 31 one-second ticks give about 31 seconds between queries. A
                                // cancellation request breaks the wait within about a second.
                                for (int i = 30; i >= 0; i--)
                                {
                                    this.TextWartenSub = string.Format("In Arbeit, nächste Abfrage in {0} Sekunden. Noch {1} Versuche.",
                                                                                i.ToString(),
                                                                                resetAnzahl.ToString());
                                    Thread.Sleep(1000);

                                    if (this.MWorkerUebermittlung.CancellationPending == true)
                                    {
                                        break;
                                    }
                                }

                                // A cancelled wait does not raise the counter, which keeps the
                                // still-processing message after the loop from appearing.
                                if (this.MWorkerUebermittlung.CancellationPending != true)
                                {
                                    this.AnzahlGetStatusVersuche = this.AnzahlGetStatusVersuche + 1;
                                }
                            }
                        }

                        // Prüfung, ob die Übermittlung abgebrochen wurde
                        if (this.MWorkerUebermittlung.CancellationPending == true)
                        {
                            // Cancellation exits the loop as a failure and replaces any earlier
                            // message text.
                            statusOK = true;
                            this.MStatusUebermittlungOK = false;
                            this.IsVisibilityStatusUebermittlungFehler = Visibility.Visible;
                            this.Meldung = "Die Statusabfrage der Lohndatenübermittlung wurde abgebrochen.";
                            this.VisibilityMeldung = Visibility.Visible;
                            this.MAbbruchUebermittlung = true;
                        }

                    }
                    while (statusOK == false);

                    this.IsVisibilityStatusUebermittlungLoading = false;

                    // Only a successful last reply is evaluated here. A fault or a cancelled
                    // failing query skips this block.
                    if (getStatusDeclareSalary.GetStatusFromDeclareSalaryOK == true)
                    {
                        if (getStatusDeclareSalary.Response.PlausibilityState.Item is GalneLor.Lohn.Version_5_1.PlausibleNotificationsType)
                        {
                            plausibiliatsergebnis = (GalneLor.Lohn.Version_5_1.PlausibleNotificationsType)getStatusDeclareSalary.Response.PlausibilityState.Item;
                            AOLOELMV5_1.VerarbeitungGetStatusAlleInstitutionen(transmitterJobDB,
                                                                            plausibiliatsergebnis,
                                                                            getStatusDeclareSalary.Response.ResponseContext.TransmissionDate);
                        }

                        // Shown when the job is still unfinished after the third query. The text
                        // depends on whether the checks have produced a result yet.
                        if (getStatusDeclareSalary.Response.JobFinished == false && this.AnzahlGetStatusVersuche == streamAnzahl)
                        {
                            if (getStatusDeclareSalary.Response.PlausibilityState.Item is GalneLor.Lohn.Version_5_1.EmptyType)
                            {
                                this.Meldung = AOResource.TXT_Distributor_Pruefungen_nocht_abgeschlossen;
                            }
                            else
                            {
                                this.Meldung = AOResource.TXT_Distributor_keine_Antwort;
                            }

                            this.IsVisibilityStatusUebermittlungInVerarbeitung = Visibility.Visible;
                            this.VisibilityMeldung = Visibility.Visible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
            finally
            {
#pragma warning disable CA1416 // Plattformkompatibilität überprüfen
                // Closes the parent's XML stream whenever step two ran, and the placeholder stream
                // otherwise.
                xmlStream.Close();
#pragma warning restore CA1416 // Plattformkompatibilität überprüfen
                this.MUebermittlungGestartet = false;
                this.CanFinish = true;
            }
        }
        #endregion
        #endregion

        #region Worker Events
        /// <summary>
        /// Runs on the worker thread. It logs the start with the calendar year and then runs the
        /// full transmission synchronously. Failures inside the transmission are caught and logged
        /// by the path itself, so this catch sees only exceptions raised outside it.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool fehlerEvent = false;
            BackgroundWorker worker = sender as BackgroundWorker;
            try
            {
                string lohnmeldungJahr = string.Format("Start Jahreslohnmeldung {0}.", AALGlobal.GLLOKalenderJahr);
                AALGlobalLog.Write(TraceLevel.Info, lohnmeldungJahr, false);

                // Blocks this worker thread until all three steps, including the status waits,
                // have ended.
                StartUebermittlung();

                // Setting e.Cancel when cancellation was requested makes RunWorkerCompleted see
                // e.Cancelled as true and pick the cancelled log text.
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
            e.Result = (fehlerEvent);
        }

        /// <summary>
        /// Called after DoWork returns. It writes one log line chosen only by e.Cancelled, then
        /// resets the mouse cursor in finally, so the cursor is reset on every outcome.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool fehlerEvent = false;
            try
            {
                // A run that was not cancelled logs the success text even when a step failed,
                // because step failures are shown in the page properties and do not set
                // e.Cancelled.
                if (e.Cancelled == true)
                {
                    string lohnmeldungJahr = string.Format("Die Jahreslohnmeldung {0} wurde abgebrochen.", AALGlobal.GLLOKalenderJahr);
                    AALGlobalLog.Write(TraceLevel.Info, lohnmeldungJahr, false);
                }
                else
                {
                    string lohnmeldungJahr = string.Format("Die Jahreslohnmeldung {0} wurde erfolgreich beendet.", AALGlobal.GLLOKalenderJahr);
                    AALGlobalLog.Write(TraceLevel.Info, lohnmeldungJahr, false);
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

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        #endregion
    }
}
