/*
 * Runs the calculation step of a payroll-run wizard and reports its outcome back to the wizard.
 * The start command builds the list of employees to process from the parent wizard's selection and
 * validation pages and stores it in the parent's MListZuVerarbeitendeMitarbeiter. It then starts a
 * BackgroundWorker whose DoWork handler gathers the data of the other wizard pages into a
 * StructLohnlaufStart and hands it, together with the worker, to
 * AOLOLohndatenErstellen.LohnlaufStart. Progress reports drive the progress-bar properties. The
 * completion handler evaluates the boolean result and either shows a warning with navigation
 * unlocked, or sets AbrechnungOK and moves the wizard to the overview page. ParentViewModel must
 * be assigned before the command runs.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime;
using System.Windows;
using System.Windows.Controls;
using static GalneLor.Global.AALGlobalLohn;


namespace GalneLor.Lohn
{
    public class UCLohnlaufAssistentBerechnungViewModel : WizardSeiteBase
    {
        #region ------ Felder
        /// <summary>
        /// Created once in the constructor with progress reporting enabled. The same instance is
        /// passed into LohnlaufStart so the calculation can report progress through it, and its
        /// IsBusy flag keeps a second run from starting while one is active.
        /// </summary>
        private System.ComponentModel.BackgroundWorker MWorkerAbrechnung;

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers;

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read once when the instance is created, so a later change to the user configuration
        /// reaches this page only through the setter.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string AbrechnungOKPropertyName = "AbrechnungOK";
        /// <summary>
        /// Nullable: null until the first assignment, false after InitAbrechungDaten or a failed
        /// run, true after a successful one. Because the setter only acts on a change, the first
        /// assignment of false from null still runs its navigation side effects.
        /// </summary>
        private bool? _abrechnungOK;

        public const string ButtonLohnlaufStartEnabledPropertyName = "ButtonLohnlaufStartEnabled";
        /// <summary>
        /// Starts enabled; only the AbrechnungOK setter toggles it afterwards, disabling it after a
        /// successful run.
        /// </summary>
        private bool _buttonLohnlaufStartEnabled = true;

        public const string ProgressbarValuePropertyName = "ProgressbarValue";
        private int _progressbarValue;

        public const string ProgressbarMaximunPropertyName = "ProgressbarMaximun";
        /// <summary>
        /// Set to the number of employees to process when a run begins; the progress text shows the
        /// reported value against this number.
        /// </summary>
        private int _progressbarMaximun;

        public const string ProgressbarContentPropertyName = "ProgressbarContent";
        public const string ProgressBarVisibilityPropertyName = "ProgressBarVisibility";
        public const string PanelIsEnabledPropertyName = "PanelIsEnabled";
        private string _progressbarContent = string.Empty;
        /// <summary>
        /// Hidden rather than Collapsed, so the bar keeps its layout space while invisible; DoWork
        /// shows it and the completion handler hides it again.
        /// </summary>
        private Visibility _progressBarVisibility = Visibility.Hidden;
        /// <summary>
        /// Only the completion handler assigns this in the shown code.
        /// </summary>
        private bool _panelIsEnabled = true;

        public const string AnzahlMitarbeiterPropertyName = "AnzahlMitarbeiter";
        private int _anzahlMitarbeiter;
        #endregion Felder

        #region ------ Konstruktoren
        public UCLohnlaufAssistentBerechnungViewModel()
            : base()
        {
            // CanExecute always returns true, so duplicate starts are stopped by the worker's
            // IsBusy check inside the command, not by disabling the command.
            this.LohnlaufStartenCommand = new RelayCommand(LohnlaufStartenExecute, LohnlaufStartenCanExecute);


            // Behandlung des Backgroundprozesses
            MWorkerAbrechnung = new System.ComponentModel.BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            // DoWork runs on a thread-pool thread, while ProgressChanged and RunWorkerCompleted
            // are raised on the thread that called RunWorkerAsync, here the UI thread that
            // executed the command.
            MWorkerAbrechnung.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
            MWorkerAbrechnung.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(worker_ProgressChanged);
            MWorkerAbrechnung.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);




        }

        #endregion Konstruktoren

        #region ------ Properties

        /// <summary>
        /// Every data source of the run is reached through this reference, so it must be set before
        /// the start command or the worker handlers run; otherwise they fail with a null reference.
        /// </summary>
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }

        /// <summary>
        /// Nach abgeschlossenem Lohnlauf wird hier der Lohndatenkopf gefüllt, sofern der Lohnlauf erfolgreich abgeschlossen werden konnte
        /// </summary>
        public AMAMOLOLohndatenKopf LohndatenKopfNachErstellung { get; set; }

        #endregion Properties

        #region ------ ICommands
        public RelayCommand LohnlaufStartenCommand { get; private set; }

        #endregion ICommands

        /// <summary>
        /// Wizard page description, taken from the resource strings.
        /// </summary>
        public override string Description
        {
            get { return AOResource.TXT_LohnlaufWizard_Beschreibung_Berechnung; }
        }
        /// <summary>
        /// Wizard page title, taken from the resource strings.
        /// </summary>
        public override string Header
        {
            get { return AOResource.TXT_Berechnung; }
        }


        #region ------ Serialisierte Properties

        public bool NurAnzeigen
        {
            get
            {
                return this._nurAnzeigen;
            }
            set
            {
                if (this._nurAnzeigen == value)
                    return;

                this._nurAnzeigen = value;
                this.OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        public bool NurAnzeigenInvers
        {
            get
            {
                return this._nurAnzeigenInvers;
            }
            set
            {
                if (this._nurAnzeigenInvers == value)
                    return;

                this._nurAnzeigenInvers = value;
                this.OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }
        /// <summary>
        /// Schriftart
        /// </summary>
        public string FontFamily
        {
            get { return this._fontFamily; }
            set
            {
                if (this._fontFamily == value)
                    return;
                this._fontFamily = value;
                this.OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        public bool? AbrechnungOK
        {
            get
            {
                return this._abrechnungOK;
            }
            set
            {
                if (this._abrechnungOK == value)
                    return;
                this._abrechnungOK = value;
                this.OnPropertyChanged(AbrechnungOKPropertyName);

                // A successful run unlocks Back, Next and Cancel and disables the start button so
                // the same calculation is not started again. False or null only disables Next and
                // re-enables the start button; Back and Cancel keep whatever state they had, which
                // is why the failure path in worker_RunWorkerCompleted sets them explicitly.
                if (_abrechnungOK == true)
                {
                    CanBack = true;
                    CanNext = true;
                    CanCancel = true;

                    ButtonLohnlaufStartEnabled = false;
                }
                else
                {
                    CanNext = false;
                    ButtonLohnlaufStartEnabled = true;
                }

            }
        }

        public bool ButtonLohnlaufStartEnabled
        {
            get { return this._buttonLohnlaufStartEnabled; }
            set
            {
                if (this._buttonLohnlaufStartEnabled == value)
                    return;
                this._buttonLohnlaufStartEnabled = value;
                this.OnPropertyChanged(ButtonLohnlaufStartEnabledPropertyName);
            }
        }

        public int ProgressbarValue
        {
            get
            {
                return this._progressbarValue;
            }
            set
            {
                if (this._progressbarValue == value)
                    return;

                this._progressbarValue = value;
                this.OnPropertyChanged(ProgressbarValuePropertyName);
            }
        }
        public int ProgressbarMaximun
        {
            get
            {
                return this._progressbarMaximun;
            }
            set
            {
                if (this._progressbarMaximun == value)
                    return;

                this._progressbarMaximun = value;
                this.OnPropertyChanged(ProgressbarMaximunPropertyName);
            }
        }
        public string ProgressbarContent
        {
            get { return this._progressbarContent; }
            set
            {
                if (this._progressbarContent == value)
                    return;
                this._progressbarContent = value;
                this.OnPropertyChanged(ProgressbarContentPropertyName);
            }
        }
        public Visibility ProgressBarVisibility
        {
            get { return this._progressBarVisibility; }
            set
            {
                if (this._progressBarVisibility == value)
                    return;
                this._progressBarVisibility = value;
                this.OnPropertyChanged(ProgressBarVisibilityPropertyName);
            }
        }
        public bool PanelIsEnabled
        {
            get { return this._panelIsEnabled; }
            set
            {
                if (this._panelIsEnabled == value)
                    return;
                this._panelIsEnabled = value;
                this.OnPropertyChanged(PanelIsEnabledPropertyName);
            }
        }
        public int AnzahlMitarbeiter
        {
            get
            {
                return this._anzahlMitarbeiter;
            }
            set
            {
                if (this._anzahlMitarbeiter == value)
                    return;

                this._anzahlMitarbeiter = value;
                this.OnPropertyChanged(AnzahlMitarbeiterPropertyName);
            }
        }
        #endregion Serialisierte Properties

        #region ------ Init
        #endregion Init

        #region ------ ICommands

        /// <summary>
        /// Always true; see the IsBusy check in LohnlaufStartenExecute.
        /// </summary>
        private bool LohnlaufStartenCanExecute()
        {
            return true;
        }
        private void LohnlaufStartenExecute()
        {
            // Cleared first so that if validation aborts the start, the parent does not keep an
            // employee list from an earlier attempt.
            ParentViewModel.MListZuVerarbeitendeMitarbeiter = null;

            try
            {
                AALGlobal.SetMouseCursorToWait();

                // Two paths depending on the validation page's setting. With faulty employees not
                // to be ignored, any remaining error blocks the run and the whole selection is
                // used. Otherwise the faulty employees are filtered out and the rest are
                // processed.
                if (!ParentViewModel.MLohnlaufAssistentValidierungViewModel.FehlerhafteMINichtBeruecksichtigen)
                {
                    // prüfen, ob es noch Fehler gibt, falls ja, soll der Lohnlauf  abgebrochen werden
                    if (ParentViewModel.MLohnlaufAssistentValidierungViewModel.CheckValidierungsMeldungenFehler())
                    {
                        // Before the modal box the main module receives the current global opacity
                        // value, and after the box is closed it receives 100; the cursor is reset
                        // so it does not stay on wait while the box is shown.
                        WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                        AALGlobal.SetMouseCursorToNull();
                        WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnlauf_kann_nicht_gestartet_werden_zurueck_Validierung, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);

                        WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));

                        return;
                    }

                    // Copied into a new list, so later changes to the selection page's list do not
                    // change the set of employees for this run.
                    ParentViewModel.MListZuVerarbeitendeMitarbeiter = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt);
                }
                else
                {
                    // FehlerhaftMitarbeiterAusSelektionsListeEntfernen already returns a fresh
                    // list; it is copied once more into the parent.
                    ParentViewModel.MListZuVerarbeitendeMitarbeiter = new List<AMAMOLOMitarbeiter>(FehlerhaftMitarbeiterAusSelektionsListeEntfernen());
                }

                // prüfen, ob noch Mitarbeiter vorhanden sind für den Lohnlauf
                if (ParentViewModel.MListZuVerarbeitendeMitarbeiter == null || ParentViewModel.MListZuVerarbeitendeMitarbeiter.Count == 0)
                {
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                    AALGlobal.SetMouseCursorToNull();
                    WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnlauf_kann_nicht_gestartet_werden_fehlerhafte_Mitarbeiter, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);

                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));

                    return;
                }


                // Set again after the checks because both early-return paths above reset the
                // cursor.
                AALGlobal.SetMouseCursorToWait();

                // The IsBusy guard prevents a second start while a calculation is running. Back
                // and Cancel are locked for the duration; a successful result unlocks them again
                // through the AbrechnungOK setter, a failed one in worker_RunWorkerCompleted.
                if (!MWorkerAbrechnung.IsBusy)
                {
                    CanBack = false;
                    CanCancel = false;

                    MWorkerAbrechnung.RunWorkerAsync();
                }


            }
            catch (Exception ex)
            {
                // Exceptions thrown before the worker starts are logged and go no further, so Back
                // and Cancel stay as they were.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        #endregion ICommands

        #region ------ Funktionen
        /// <summary>
        /// Returns the page to its state before a run: result, created header and progress display
        /// are cleared. Because the AbrechnungOK setter only acts on a change, setting false here
        /// disables Next and re-enables the start button only when the value was null or true
        /// before.
        /// </summary>
        public void InitAbrechungDaten()
        {
            // init
            AbrechnungOK = false;
            LohndatenKopfNachErstellung = null;

            ProgressBarVisibility = Visibility.Hidden;
            ProgressbarValue = 0;
            ProgressbarMaximun = 0;
            ProgressbarContent = string.Empty;

        }

        /// <summary>
        /// Returns a copy of the selected employees without those that have a validation message of
        /// error type 3 or 4. Example: selection A(1), B(2), C(3); messages B type 3, B type 4, C
        /// type 2. Filtering keeps B3 and B4, grouping by ID leaves one entry for B, and the loop
        /// removes B, so the result is A, C. C stays because type 2 does not exclude an employee.
        /// </summary>
        public  List<AMAMOLOMitarbeiter> FehlerhaftMitarbeiterAusSelektionsListeEntfernen()
        {
            List<AMAMOLOMitarbeiter> _list = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt);

            // Grouping by employee ID keeps only the first matching message per employee, so each
            // faulty employee triggers a single removal pass however many errors it has.
            List<AOLOMitarbeiterMeldung> listValidierungMitarbeiterFehlerhaft = new List<AOLOMitarbeiterMeldung>((from w in ParentViewModel.MLohnlaufAssistentValidierungViewModel.ListValidierungMitarbeiter where w.Meldung.FehlerLevel.FehlerTyp == 3 || w.Meldung.FehlerLevel.FehlerTyp == 4 select w).ToList()
                .GroupBy(bi => bi.Mitarbeiter.AMAMIMitarbeiterID).Select(g => g.FirstOrDefault()));

            foreach (AOLOMitarbeiterMeldung itemFehlerhaft in listValidierungMitarbeiterFehlerhaft)
            {
                // Loops over the original selection rather than _list, so removing from the copy
                // does not change the collection being enumerated. The break removes only the
                // first entry with a matching ID; a second entry with the same ID would stay in
                // the list.
                foreach (AMAMOLOMitarbeiter itemListe in ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt)
                {
                    if (itemFehlerhaft.Mitarbeiter.AMAMIMitarbeiterID == itemListe.AMAMIMitarbeiterID)
                    {
                        _list.Remove(itemListe);
                        break;
                    }
                }
            }

         
            return _list;
        }

        #endregion Funktionen

        #region ------ Backgroundworker

        /// <summary>
        /// worker , der den eigentlichen Backgroundprozess startet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Starts as false, so any exception below leaves the reported result false.
            Boolean _lohnlaufOK = false;

            // These assignments run on the worker thread before the calculation starts; the
            // maximum equals the number of employees passed to LohnlaufStart.
            ProgressbarMaximun = ParentViewModel.MListZuVerarbeitendeMitarbeiter.Count();

            ProgressbarValue = 0;

            ProgressBarVisibility = Visibility.Visible;


            try
            {
                // Logs the start of the run with the year and period ID of the selected payroll
                // period; a matching entry is written at the end only when LohnlaufStart returns
                // without an exception.
                string _lohn = string.Format(@"Start Lohnlauf {0} / {1}", ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAKJJahr, ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, _lohn, false);

                // Lohndaten Kopf
                AMAMOLOLohndatenKopf _lohndatenKopf = new AMAMOLOLohndatenKopf();
                // No StartLohndatenKopf means a new run: the header is filled from the basics page
                // with the current time as processing date and status 10. Otherwise the existing
                // header is reused unchanged.
                if (ParentViewModel.StartLohndatenKopf == null)
                {
                    _lohndatenKopf = new AMAMOLOLohndatenKopf();

                    _lohndatenKopf.AMAKJJahr = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAKJJahr;
                    _lohndatenKopf.AMAAPPeriodeID = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                    _lohndatenKopf.AMALKLohnlaufTyp = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.LohnlaufTypSelectedItem.ID;
                    _lohndatenKopf.AMALKInklMitarbeiterLohndaten = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.InklMitarbeiterLohndaten;
                    _lohndatenKopf.AMALKAbrechnungsdatum = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.AbrechnungsDatum;
                    _lohndatenKopf.AMALKAuszahlungsdatum = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.AuszahlungsDatum;
                    _lohndatenKopf.AMALKVerarbeitungsdatum = DateTime.Now;
                    _lohndatenKopf.AMALKBezeichnung = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.Beschreibung;
                    _lohndatenKopf.AMALKHinweisLohnabrechnung = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.HinweistextLohnabrechnung;
                    _lohndatenKopf.AMALKVerarbeitungsStatus = 10;
                }
                else
                {
                    _lohndatenKopf = ParentViewModel.StartLohndatenKopf;
                }

                StructLohnlaufStart _structLohnlaufStart = new StructLohnlaufStart();

                _structLohnlaufStart.LohndatenKopf = _lohndatenKopf;

                // LohnlaufNeu follows the same null test as the header choice above, so it is true
                // exactly when a new header was built here.
                if (ParentViewModel.StartLohndatenKopf == null)
                {
                    _structLohnlaufStart.LohnlaufNeu = true;
                }
                else
                {
                    _structLohnlaufStart.LohnlaufNeu = false;
                }


                // The employee list and the basis detail list are passed as the same instances,
                // while the advance list and the optional lists below are copied into new lists.
                _structLohnlaufStart.ListMitarbeiter = ParentViewModel.MListZuVerarbeitendeMitarbeiter;
                _structLohnlaufStart.ListMitarbeiterLABasenDetail = ParentViewModel.MLohnlaufAssistentLohnNachAustrittViewModel.ListMitarbeiterBasenDetail;
                _structLohnlaufStart.ListMitarbeiterOffeneVorschuss = new List<AALStrukMitarbeiterOffeneVorschuesse>(ParentViewModel.MLohnlaufAssistentVorschussViewModel.ListMitarbeiterOffeneVorschuss);

                // The optional lists are only copied when the page holds one; otherwise the
                // matching field of the start structure is not assigned here.
                if (ParentViewModel.MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs != null)
                {
                    _structLohnlaufStart.ListFremdwaehrungsKurs = new List<AALStrukKursFW>(ParentViewModel.MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs);
                }

                if (ParentViewModel.MLohnlaufAssistentQSTViewModel.ListMitarbeiterQST != null)
                {
                    _structLohnlaufStart.ListQSTMitarbeiterAnzahlTage = new List<AALStrukQSTMitarbeiterAnzahlTage>(ParentViewModel.MLohnlaufAssistentQSTViewModel.ListMitarbeiterQST);
                }

                if (ParentViewModel.MLohnlaufAssistentQSTKorrekturViewModel.ListQSTKorrektur != null)
                {
                    _structLohnlaufStart.ListQSTKorrektur = new List<AALStrukQSTKorrektur>(ParentViewModel.MLohnlaufAssistentQSTKorrekturViewModel.ListQSTKorrektur);
                }
                if (ParentViewModel.MLohnlaufAssistentQSTLohnNachAustrittViewModel.ListQSTMitarbeiterNachAustritt != null)
                {
                    _structLohnlaufStart.ListQSTNachAustrittBerechnungTyp = new List<AALStrukQSTNachAustritt>(ParentViewModel.MLohnlaufAssistentQSTLohnNachAustrittViewModel.ListQSTMitarbeiterNachAustritt);
                }


                // The worker is passed along so LohnlaufStart can report progress through it. Its
                // return value becomes LohndatenKopfNachErstellung, and the flag turns true only
                // if the call returns without an exception.
                LohndatenKopfNachErstellung = AOLOLohndatenErstellen.LohnlaufStart(_structLohnlaufStart, MWorkerAbrechnung);
                _lohnlaufOK = true;


                string _lohn2 = string.Format(@"Ende Lohnlauf {0} / {1}", ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAKJJahr, ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, _lohn2, false);


            }
            catch (Exception ex)
            {
                // Because exceptions are caught here, e.Error in the completion handler normally
                // stays null and a failed run shows up as a false result.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }

            e.Result = _lohnlaufOK;
        }

        /// <summary>
        /// Auswertung nach Abschluss des Backgroundprozesses
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Success requires no error, no cancellation and a boolean true result. The
            // short-circuit order matters, because reading e.Result on a worker that ended with an
            // error throws an exception.
            Boolean _lohnlaufOK = e.Error == null && !e.Cancelled && e.Result is bool _ok && _ok;

            try
            {
                ProgressBarVisibility = Visibility.Hidden;
                // IsBusy is already false when RunWorkerCompleted is raised, so this enables the
                // panel after every run.
                PanelIsEnabled = !MWorkerAbrechnung.IsBusy;

                if (!_lohnlaufOK)
                {
                    // Back and Cancel were locked at start; the AbrechnungOK setter does not
                    // restore them on false, so they are unlocked here, and the start button
                    // becomes enabled again.
                    CanBack = true;
                    CanCancel = true;
                    AbrechnungOK = false;
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                    AALGlobal.SetMouseCursorToNull();
                    WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnverarbeitung_nicht_erfolgreich, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);

                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
                }
                else
                {
                    // AbrechnungOK is set before navigating so that Next is already enabled and
                    // the start button disabled when the wizard moves on to the overview page
                    // through WeiterExecute.
                    AbrechnungOK = true;

                    ParentViewModel.SelectedItem = ParentViewModel.MLohnlaufAssistentUebersichtViewModel;
                    ParentViewModel.WeiterExecute(new System.ComponentModel.CancelEventArgs());
                }

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Fortschrittsanzeige des Backgroundprozesses
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {
                // Runs on the UI thread. The reported value is shown as a count against the
                // maximum, for example 12 von 40, and is not formatted as a percent.
                ProgressbarValue = e.ProgressPercentage;
                ProgressbarContent = ProgressbarValue.ToString() + " " + AOResource.TXT_Von + " " + ProgressbarMaximun.ToString();
                
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }


        #endregion Backgroundworker
    }
}
