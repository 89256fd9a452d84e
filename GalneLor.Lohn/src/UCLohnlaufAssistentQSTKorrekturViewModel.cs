/*
 * A payroll-run wizard page that lists the QST corrections for the employees taking part in the
 * run, lets the user create, edit, delete and reload them, and checks the selected ones before the
 * run continues. AlleQSTKorrekturenLesen loads every correction of the current calendar year,
 * keeps those whose employee is in the parent wizard's employee list, and turns each record into a
 * display row through AlleQSTKorrekturenLesenNachbearbeiten. The same row builder serves the two
 * messenger handlers that append or replace a single row. New and edit open separate dialogs that
 * dim the parent wizard while they are open. Edit and delete first re-read the selected record
 * from the database. ValidierungQSTKorrekturen turns duplicate or already existing selected
 * corrections into warnings.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using EnumValidireungMeldung = GalneLor.Model.AMAMOEnumHinweiseBackend;
using GalneLor.Resources.Resources;
using System.Windows;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Holds two pieces of shared state: ListQSTKorrektur, the rows bound to the grid, and
    /// AktuelleQSTKorrektur, the focused row that enables the edit and delete commands. Most
    /// operations read the employee selection, validation flag, run type and billing period through
    /// ParentViewModel.
    /// </summary>
    public class UCLohnlaufAssistentQSTKorrekturViewModel : WizardSeiteBase

    {
        public UCLohnlaufAssistentQSTKorrekturViewModel()
        {

            // The messenger keeps one handler per recipient and message type, and Register throws
            // if one already exists, so the registration is removed first. WeakReferenceMessenger
            // does not keep this view model alive by itself.
            WeakReferenceMessenger.Default.Unregister<RefreshRowUCLohnlaufAssistentQSTKorrekturViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<RefreshRowUCLohnlaufAssistentQSTKorrekturViewModelMessage>(this, (r, m) =>
            {
                // Rebuilds the row whose QSTKorrekturID matches the received record and replaces
                // that row in the list.
                SetMandantQSTInListe(m.QSTKorrektur);
            });

            WeakReferenceMessenger.Default.Unregister<AddRowUCLohnlaufAssistentQSTKorrekturViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<AddRowUCLohnlaufAssistentQSTKorrekturViewModelMessage>(this, (r, m) =>
            {
                // Appends a newly built row for the received record to the end of the list and
                // focuses it.
                AddMandantQSTInListe(m.QSTKorrektur);
            });


            QSTKorrekturNeuCommand = new RelayCommand(NeuExecute, NeuCanExecute);
            QSTKorrekturAendernCommand = new RelayCommand(AendernExecute, AendernCanExecute);
            QSTKorrekturLoeschenCommand = new RelayCommand(LoeschenExecute, LoeschenCanExecute);
            // Double-click has no CanExecute guard. AendernExecute therefore does its own null
            // checks on the selection.
            QSTKorrekturGridMouseDoubleClickCommand = new RelayCommand(AendernExecute);
            QSTKorrekturAktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);

        }

        #region Eigenschaften

        public const string QSTKorrekturOKPropertyName = "QSTKorrekturOK";
        /// <summary>
        /// Backing field for QSTKorrekturOK. In this class it is only ever reset to false, by
        /// InitQSTKorrekturDaten.
        /// </summary>
        private bool _qstKorrekturOK = false;

        #endregion Eigenschaften

        #region ViewModels

        /// <summary>
        /// Source of the owner window, employee selection, validation flag, run type and billing
        /// period. While it is null, AlleQSTKorrekturenLesen leaves the list empty.
        /// </summary>
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }

        #endregion ViewModels

        #region SeitenHeader

        /// <summary>
        /// Description and Header give the wizard base class this page's texts from the resource
        /// file.
        /// </summary>
        public override string Description
        {
            get
            {
                return AOResource.TXT_Quellensteuer_Korrekturen_verwaltung_Titel;
            }

        }

        public override string Header
        {
            get
            {
                return AOResource.TXT_LohnlaufWizard_Beschreibung_QSTKorrektur;
            }

        }


        #endregion SeitenHeader

        #region RelayCommands

        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand QSTKorrekturNeuCommand { get; private set; }

        public RelayCommand QSTKorrekturAendernCommand { get; private set; }

        public RelayCommand QSTKorrekturLoeschenCommand { get; private set; }

        public RelayCommand QSTKorrekturGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand QSTKorrekturAktualisierenCommand { get; private set; }

        public RelayCommand AbbruchCommand { get; private set; }
        #endregion RelayCommands

        #region Properties
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes, so setting the same value
        /// twice notifies once.
        /// </summary>
        public bool QSTKorrekturOK
        {
            get => _qstKorrekturOK;
            set
            {
                if (_qstKorrekturOK == value)
                {
                    return;
                }

                _qstKorrekturOK = value;
                OnPropertyChanged(QSTKorrekturOKPropertyName);
            }
        }

        public const string ListQSTKorrekturPropertyName = "ListQSTKorrektur";
        private ObservableCollection<AALStrukQSTKorrektur> _listQSTKorrektur = new ObservableCollection<AALStrukQSTKorrektur>();
        /// <summary>
        /// AlleQSTKorrekturenLesen replaces the whole collection instead of editing it. Bindings
        /// see the new collection only through the PropertyChanged raised here, which fires only
        /// when the reference differs.
        /// </summary>
        public ObservableCollection<AALStrukQSTKorrektur> ListQSTKorrektur
        {
            get => _listQSTKorrektur;
            set
            {
                if (_listQSTKorrektur == value)
                {
                    return;
                }

                _listQSTKorrektur = value;
                OnPropertyChanged(ListQSTKorrekturPropertyName);
            }
        }


        public const string AktuelleQSTKorrekturPropertyName = "AktuelleQSTKorrektur";
        private AALStrukQSTKorrektur _aktuelleQSTKorrektur;
        /// <summary>
        /// Changing the focused row re-evaluates AendernCanExecute and LoeschenCanExecute. The edit
        /// and delete buttons stay disabled while nothing is focused.
        /// </summary>
        public AALStrukQSTKorrektur AktuelleQSTKorrektur
        {
            get => _aktuelleQSTKorrektur;
            set
            {
                if (_aktuelleQSTKorrektur == value)
                {
                    return;
                }

                _aktuelleQSTKorrektur = value;
                OnPropertyChanged(AktuelleQSTKorrekturPropertyName);
                QSTKorrekturAendernCommand.NotifyCanExecuteChanged();
                QSTKorrekturLoeschenCommand.NotifyCanExecuteChanged();
            }
        }
        #endregion Properties

        #region Click
        private void OnLoaded()
        {
            if (this.ListQSTKorrektur.Count == 0)
            {
                AlleQSTKorrekturenLesen();
            }
        }

        private bool NeuCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Runs the correction wizard with the run's employee list and reloads all rows afterwards,
        /// whatever the wizard did. While it runs, the parent wizard is dimmed and the wait cursor
        /// shows. The finally block always restores opacity 100 and the cursor. Exceptions are
        /// logged and not rethrown.
        /// </summary>
        private void NeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // Asks the parent wizard to take the global opacity value. The matching message
                // with 100 in the finally block undoes this.
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(AALGlobal.GLAktuellerOpacityValue));


                AOLOStrukturen.AALStructQSTKorrekturWizard pSettings = new AOLOStrukturen.AALStructQSTKorrekturWizard();
                pSettings.OwnerWindow = this.ParentViewModel.StartOwnerWindow;
                pSettings.AufrufArt = AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturNormalLohnlauf;
                pSettings.ListWarnung = null; 
                pSettings.ListInformation = null;  
                // Picks the employee list with the same rule used in
                // StartQuellensteuerKorrekturDetail and AlleQSTKorrekturenLesen. If any guarded
                // reference is null, ListMitarbeiter stays at whatever the settings object starts
                // with.
                if (ParentViewModel != null && ParentViewModel.MLohnlaufAssistentSelektionViewModel != null && ParentViewModel.MLohnlaufAssistentValidierungViewModel != null && ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt != null)
                {
                    // When faulty employees are not to be skipped, the whole selection is copied.
                    // Otherwise the list comes from the calculation page's method that removes
                    // faulty employees from the selection.
                    if (this.ParentViewModel.MLohnlaufAssistentValidierungViewModel.FehlerhafteMINichtBeruecksichtigen == false)
                    {
                        pSettings.ListMitarbeiter = new List<AMAMOLOMitarbeiter>(this.ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt);
                    }
                    else
                    {
                        pSettings.ListMitarbeiter = new List<AMAMOLOMitarbeiter>(this.ParentViewModel.MLohnlaufAssistentBerechnungViewModel.FehlerhaftMitarbeiterAusSelektionsListeEntfernen());
                    }
                }



                AOLOTools.QSTKorrekturWizard(pSettings);

                // Reloads from the database, so rows the wizard created or changed appear. This
                // also resets the list order to the standard sort.
                AktualisierenExecute();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(100));
            }

        }

        public bool AendernCanExecute()
        {
            if (AktuelleQSTKorrektur != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Re-reads the focused record from the database only to confirm it still exists. The
        /// detail dialog then gets a clone of the in-memory record, not the freshly read
        /// pTmpQSTKorrektur. A missing record shows the "not found on database" message instead.
        /// </summary>
        private void AendernExecute()
        {
            AMAMOLOQSTKorrektur pTmpQSTKorrektur = null;

            AALGlobal.SetMouseCursorToWait();

            try
            {
                if (AktuelleQSTKorrektur != null && AktuelleQSTKorrektur.QSTKorrektur != null)
                {
                    using (AOMandantLohnContextCore pContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // keine Datenbankverbindung, dann ignorieren
                        AOMandantLohnContextCore.CheckDbConnectionOpen(pContextMandantLohn);

                        pTmpQSTKorrektur = AMADBLOQSTKorrektur.SelectOne(pContextMandantLohn, AktuelleQSTKorrektur.QSTKorrektur);
                    }
                    if (pTmpQSTKorrektur != null)
                    {
                        // MNeuModus is set to false before the call, so the dialog opens in edit
                        // mode.
                        MNeuModus = false;
                        StartQuellensteuerKorrekturDetail(MNeuModus);
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }






        public bool LoeschenCanExecute()
        {
            if (AktuelleQSTKorrektur != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletion has three steps: confirm that the record still exists, ask the user with No as
        /// the default answer, then delete and save. The first database read sits outside the try
        /// block, unlike the delete step.
        /// </summary>
        private void LoeschenExecute()
        {
            if (AktuelleQSTKorrektur != null && AktuelleQSTKorrektur.QSTKorrektur != null)
            {
                AMAMOLOQSTKorrektur pTmpQSTKorrektur = null;

                using (AOMandantLohnContextCore pContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // keine Datenbankverbindung, dann ignorieren
                    AOMandantLohnContextCore.CheckDbConnectionOpen(pContextMandantLohn);

                    pTmpQSTKorrektur = AMADBLOQSTKorrektur.SelectOne(pContextMandantLohn, AktuelleQSTKorrektur.QSTKorrektur);
                }

                if (pTmpQSTKorrektur != null)
                {
                    // Nothing is deleted unless the user explicitly answers Yes. Closing the box
                    // or pressing Enter on the default No answer leaves the record untouched.
                    if (WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow as FrameworkElement, AOResource.MSG_Box_QuellensteuerKorrektur_Loeschen_Text, AOResource.MSG_Box_QuellensteuerKorrektur_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        try
                        {
                            AALGlobal.SetMouseCursorToWait();
                            using (AOMandantLohnContextCore pContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                // keine Datenbankverbindung, dann ignorieren
                                AOMandantLohnContextCore.CheckDbConnectionOpen(pContextMandantLohn);

                                // pResult.Message carries the outcome. An empty message means
                                // success, and any text is shown to the user as a warning.
                                AALStrukTest pResult = AMADBLOQSTKorrektur.Loeschen(pContextMandantLohn, AktuelleQSTKorrektur.QSTKorrektur);
                                // SaveChanges runs before pResult.Message is checked, so it is
                                // called whether or not Loeschen reported a message.
                                pContextMandantLohn.SaveChanges();

                                if (string.IsNullOrEmpty(pResult.Message))
                                {
                                    // Removes the row locally instead of reloading, so the order
                                    // and the other rows stay as they are.
                                    ListQSTKorrektur.Remove(AktuelleQSTKorrektur);


                                }
                                else
                                {
                                    // Resets the cursor before the modal message box so the user
                                    // does not see a wait cursor while answering. The finally
                                    // block resets it again.
                                    AALGlobal.SetMouseCursorToNull();
                                    WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow as FrameworkElement, pResult.Message, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                        }
                        finally
                        {
                            AALGlobal.SetMouseCursorToNull();
                        }
                    }
                }
                else
                {
                    AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                }
            }
        }

        /// <summary>
        /// Opens the correction detail dialog modally, for a new correction when pNeuModus is true
        /// and otherwise for the focused one. This page does not reload after the dialog closes.
        /// Its list changes only through the add and refresh row messages registered in the
        /// constructor. Errors are logged, and the finally block always restores the parent's
        /// opacity.
        /// </summary>
        private void StartQuellensteuerKorrekturDetail(bool pNeuModus)
        {
            WIQuellensteuerKorrekturDetailView tmpWindow = null;
            WIQuellensteuerKorrekturDetailViewModel tmpDataContext = null;
            try
            {

                WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(AALGlobal.GLAktuellerOpacityValue));


                tmpWindow = new WIQuellensteuerKorrekturDetailView();
                // Reuses the view's own DataContext only when its runtime type is exactly
                // WIQuellensteuerKorrekturDetailViewModel, since GetType equality rejects
                // subclasses. In every other case a fresh view model is created and attached.
                if (tmpWindow.DataContext != null && tmpWindow.DataContext.GetType() == typeof(WIQuellensteuerKorrekturDetailViewModel))
                {
                    tmpDataContext = (WIQuellensteuerKorrekturDetailViewModel)tmpWindow.DataContext;
                }
                else
                {
                    tmpDataContext = new WIQuellensteuerKorrekturDetailViewModel();
                    tmpWindow.DataContext = tmpDataContext;
                }

                tmpDataContext.StartAufrufArt = 2;

                // The dialog gets the same employee list as the wizard in NeuExecute: the full
                // selection, or the selection without faulty employees.
                if (ParentViewModel != null && ParentViewModel.MLohnlaufAssistentSelektionViewModel != null && ParentViewModel.MLohnlaufAssistentValidierungViewModel != null && ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt != null)
                {
                    if (this.ParentViewModel.MLohnlaufAssistentValidierungViewModel.FehlerhafteMINichtBeruecksichtigen == false)
                    {
                        tmpDataContext.StartListMitarbeiter = new List<AMAMOLOMitarbeiter>(this.ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt);
                    }
                    else
                    {
                        tmpDataContext.StartListMitarbeiter = new List<AMAMOLOMitarbeiter>(this.ParentViewModel.MLohnlaufAssistentBerechnungViewModel.FehlerhaftMitarbeiterAusSelektionsListeEntfernen());
                    }
                }
                if (pNeuModus == true)
                {
                    // A null start record tells the dialog to create a new correction.
                    tmpDataContext.StartQSTKorrektur = null;
                }
                else
                {
                    if (AktuelleQSTKorrektur != null && AktuelleQSTKorrektur.QSTKorrektur != null)
                    {
                        // The dialog receives the result of Clone, not the row's own QSTKorrektur
                        // reference. If no row is focused, StartQSTKorrektur is left unset.
                        tmpDataContext.StartQSTKorrektur = AktuelleQSTKorrektur.QSTKorrektur.Clone<AMAMOLOQSTKorrektur>();
                    }
                }


                tmpWindow.Owner = System.Windows.Application.Current.MainWindow;
                tmpWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                // Gives the detail view model a reference to its own window.
                tmpDataContext.StartOwnerWindow = tmpWindow;

                // ShowDialog blocks until the dialog closes, so the cleanup below runs only after
                // the user is done.
                tmpWindow.ShowDialog();

                // Windows that implement IAOCleanup release their resources here. Other windows
                // are just dropped.
                if (tmpWindow is IAOCleanup cleanupControl)
                {
                    cleanupControl.AOCleanup();
                }
                tmpDataContext = null;
                tmpWindow = null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(100));
            }
        }




        private void AktualisierenExecute()
        {
            AlleQSTKorrekturenLesen();
        }

        public bool AktualisierenCanExecute()
        {
            return true;
        }
        #endregion Click

        #region Methods

        /// <summary>
        /// Resets the flag and clears the existing collection in place. Because the collection
        /// instance is kept, only its own change notification fires, not ListQSTKorrektur's
        /// PropertyChanged.
        /// </summary>
        public void InitQSTKorrekturDaten()
        {
            this.QSTKorrekturOK = false;
            this.ListQSTKorrektur.Clear();
        }

        /// <summary>
        /// Rebuilds the whole row list from the database for the global payroll calendar year. If
        /// the parent guards fail, no records are found, or an exception is logged, the list ends
        /// up empty rather than holding stale rows.
        /// </summary>
        public void AlleQSTKorrekturenLesen()
        {
            ObservableCollection<AMAMOLOQSTKorrektur> pQSTKorrekturList = new ObservableCollection<AMAMOLOQSTKorrektur>();
            ObservableCollection<AALStrukQSTKorrektur> tmpQSTKorrekturList = new ObservableCollection<AALStrukQSTKorrektur>();

            AALGlobal.SetMouseCursorToWait();
            List<AMAMOLOMitarbeiter> tmpListMitarbeiter = null;
            try
            {
                // Clearing, setting to null and assigning a new collection each raise
                // notifications. Bound controls therefore show an empty list before loading
                // starts.
                ListQSTKorrektur.Clear();
                ListQSTKorrektur = null;
                ListQSTKorrektur = new ObservableCollection<AALStrukQSTKorrektur>();


                // When any guarded reference is null, tmpListMitarbeiter stays null and nothing is
                // loaded.
                if (this.ParentViewModel != null && this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null && this.ParentViewModel.MLohnlaufAssistentSelektionViewModel != null && this.ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt != null)
                {
                    if (this.ParentViewModel.MLohnlaufAssistentValidierungViewModel.FehlerhafteMINichtBeruecksichtigen == false)
                    {
                        tmpListMitarbeiter = new List<AMAMOLOMitarbeiter>(this.ParentViewModel.MLohnlaufAssistentSelektionViewModel.ListMitarbeiterAusgewaehlt);
                    }
                    else
                    {
                        tmpListMitarbeiter = new List<AMAMOLOMitarbeiter>(this.ParentViewModel.MLohnlaufAssistentBerechnungViewModel.FehlerhaftMitarbeiterAusSelektionsListeEntfernen());
                    }

                    using (AOMandantLohnContextCore pContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // keine Datenbankverbindung, dann ignorieren
                        AOMandantLohnContextCore.CheckDbConnectionOpen(pContextMandantLohn);
                        pQSTKorrekturList = AMADBLOQSTKorrektur.SelectAll(pContextMandantLohn, 1 , AALGlobal.GLLOKalenderJahr);

                        if (pQSTKorrekturList != null && pQSTKorrekturList.Count > 0)
                        {
                            foreach (AMAMOLOQSTKorrektur _itemQSTKorrektur in pQSTKorrekturList)
                            {
                                if (tmpListMitarbeiter != null)
                                {
                                    // Keeps only corrections whose AMAMIMitarbeiterID belongs to
                                    // an employee in the run's list. The lookup is a linear search
                                    // per correction.
                                    AMAMOLOMitarbeiter pMitarbeiter = tmpListMitarbeiter.Where(w => w.AMAMIMitarbeiterID == _itemQSTKorrektur.AMAMIMitarbeiterID).FirstOrDefault();
                                    if (pMitarbeiter != null)
                                    {
                                        AALStrukQSTKorrektur pItem = AlleQSTKorrekturenLesenNachbearbeiten(pContextMandantLohn, _itemQSTKorrektur);
                                        if (pItem != null)
                                        {
                                            // Applies only when the run type's ID is 20 and the
                                            // parent has a list of employees taxed after exit.
                                            // Affected rows are still added to the list, but they
                                            // come in deselected, disabled and marked with the
                                            // warning icon.
                                            if (this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.LohnlaufTypSelectedItem.ID == 20 && this.ParentViewModel.MLohnlaufAssistentQSTLohnNachAustrittViewModel.ListQSTMitarbeiterNachAustritt != null)
                                            {
                                                AALStrukQSTNachAustritt pQSTMaAustritt = this.ParentViewModel.MLohnlaufAssistentQSTLohnNachAustrittViewModel.ListQSTMitarbeiterNachAustritt.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == _itemQSTKorrektur.AMAMIMitarbeiterID).FirstOrDefault();
                                                // The exit date's year and month are compared with
                                                // the correction's year and period ID. For example,
                                                // an exit in month 6 of year Y hits only a
                                                // correction with year Y and period ID 6, and only
                                                // if BerechnungMitEinbezugVorjahr is true for that
                                                // employee.
                                                if(pQSTMaAustritt != null && pQSTMaAustritt.BerechnungMitEinbezugVorjahr == true && pMitarbeiter.BeschaeftigungBis != null && pItem.QSTKorrekturJahr == pMitarbeiter.BeschaeftigungBis.GetValueOrDefault().Date.Year && pItem.QSTKorrekturPeriodeID == pMitarbeiter.BeschaeftigungBis.GetValueOrDefault().Date.Month) 
                                                {
                                                    pItem.Selektiert = false;
                                                    pItem.IsEnabled = false;
                                                    pItem.BildStatus = AOUImgResources.ImgWarnungSmall;
                                                }
                                            }


                                            tmpQSTKorrekturList.Add(pItem);
                                        }
                                    }
                                }
                            }

                            if (tmpQSTKorrekturList != null && tmpQSTKorrekturList.Count > 0)
                            {
                                // The default order is surname, then first name.
                                tmpQSTKorrekturList = new ObservableCollection<AALStrukQSTKorrektur>(tmpQSTKorrekturList.OrderBy(o => o.Mitarbeiter.AMAMIName).ThenBy(o => o.Mitarbeiter.AMAMIVorname));
                                if (AALGlobal.GLMandantLohn != null)
                                {
                                    if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null)
                                    {
                                        if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                                        {
                                            // The client's standard sort by personnel number
                                            // replaces the order. LINQ's OrderBy is stable, so
                                            // rows with equal personnel numbers keep their surname
                                            // and first-name order.
                                            tmpQSTKorrekturList = new ObservableCollection<AALStrukQSTKorrektur>(tmpQSTKorrekturList.OrderBy(o => o.Mitarbeiter.AMAMIPersonalnummer));
                                        }
                                    }
                                }
                            }
                            this.ListQSTKorrektur = tmpQSTKorrekturList;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Converts a database record into a grid row. It returns null when the context or the
        /// record is null. If an exception occurs after the row object is created, it is logged and
        /// the partly filled row is still returned, so callers only check for null.
        /// </summary>
        private AALStrukQSTKorrektur AlleQSTKorrekturenLesenNachbearbeiten(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrektur pQSTKorrektur)
        {
            int ABZUG = -1;

            AALStrukQSTKorrektur tmpQSTKorrektur = null;

            try
            {

                if (pContextMandantLohn != null && pQSTKorrektur != null)
                {
                    tmpQSTKorrektur = new AALStrukQSTKorrektur();

                    tmpQSTKorrektur.IsEnabled = true;
                    tmpQSTKorrektur.QSTKorrekturID = pQSTKorrektur.AMAQKKorrekturID;
                    tmpQSTKorrektur.Mitarbeiter = pQSTKorrektur.Mitarbeiter;

                    tmpQSTKorrektur.QSTKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr;
                    tmpQSTKorrektur.QSTKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID;
                    // Comparisons with nullable ints are false for null, so a missing year or
                    // period ID leaves QSTKorrekturPeriode unset. The period text is "Jahr -
                    // Bezeichnung", with the label looked up in the user's language.
                    if (pQSTKorrektur.AMAQKKorrekturJahr > 0 && pQSTKorrektur.AMAQKKorrekturPeriodeID > 0)
                    {
                        AMAMOLOAbrechnungsPeriode pAbrPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pQSTKorrektur.AMAQKKorrekturJahr.GetValueOrDefault(), AMAAPPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID.GetValueOrDefault() }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                        if (pAbrPeriode != null)
                        {
                            tmpQSTKorrektur.QSTKorrekturPeriode = tmpQSTKorrektur.QSTKorrekturJahr + " - " + pAbrPeriode.Bezeichnung;
                        }

                    }

                    // Only these two message types map to a text. Any other value leaves
                    // QSTKorrekturMeldungsTyp unset.
                    if (pQSTKorrektur.AMAQKKorrekturMeldungsTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturMeldungsTyp.Korrekturmeldung )
                    {
                        tmpQSTKorrektur.QSTKorrekturMeldungsTyp = AOResource.TXT_Tarifmitteilung;
                    } else if (pQSTKorrektur.AMAQKKorrekturMeldungsTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturMeldungsTyp.Bestaetigung)
                    {
                        tmpQSTKorrektur.QSTKorrekturMeldungsTyp = AOResource.TXT_Korrektur_mit_Storno;
                    }


                    tmpQSTKorrektur.QSTKorrekturBetrag = pQSTKorrektur.AMAQKQSTBetragDifferenz;
                    // The shown amount is the stored difference multiplied by ABZUG (-1). A
                    // difference of 120 appears as -120, and 0 stays 0.
                    if (tmpQSTKorrektur.QSTKorrekturBetrag != 0)
                    {
                        tmpQSTKorrektur.QSTKorrekturBetrag = ABZUG * tmpQSTKorrektur.QSTKorrekturBetrag;
                    }

                    tmpQSTKorrektur.QSTKorrekturBetragText = string.Empty;

                    // Null old or new amounts count as 0. With old 500 and new 380, the difference
                    // is 120 and the "reduces" text is used. Old 380 and new 500 gives the
                    // "increases" text with 120. Equal amounts leave the text empty.
                    decimal decTmpDiff = Math.Abs(pQSTKorrektur.AMAQKQSTBetragAlt.GetValueOrDefault() - pQSTKorrektur.AMAQKQSTBetragNeu.GetValueOrDefault());
                    if (pQSTKorrektur.AMAQKQSTBetragAlt.GetValueOrDefault() > pQSTKorrektur.AMAQKQSTBetragNeu.GetValueOrDefault())
                    {
                        tmpQSTKorrektur.QSTKorrekturBetragText = AOResource.TXT_QSTAbzug_reduziert_sich + " " + decTmpDiff.ToString();
                    }
                    else if (pQSTKorrektur.AMAQKQSTBetragAlt.GetValueOrDefault() < pQSTKorrektur.AMAQKQSTBetragNeu.GetValueOrDefault())
                    {
                        tmpQSTKorrektur.QSTKorrekturBetragText = AOResource.TXT_QSTAbzug_erhoeht_sich + " " + decTmpDiff.ToString();
                    }

                    // A record carrying an AMATRPID is labelled as an ELM feedback. Records
                    // without one are labelled as manual entries.
                    if (pQSTKorrektur.AMATRPID.HasValue)
                    {
                        tmpQSTKorrektur.QSTKorrekturQuelle = AOResource.TXT_ELM_Rueckmeldung_KSTV;
                    } else
                    {
                        tmpQSTKorrektur.QSTKorrekturQuelle = AOResource.TXT_Manueller_Erfassung;
                    }

                    tmpQSTKorrektur.QSTKorrektur = pQSTKorrektur;
                    tmpQSTKorrektur.QSTKorrekturGrund = GetQSTMutationsGrund(pQSTKorrektur.ListQSTKorrekturenDetail);
                    tmpQSTKorrektur.QSTKorrektur = pQSTKorrektur;

                    tmpQSTKorrektur.QSTKorrekturGrund = GetQSTMutationsGrund(pQSTKorrektur.ListQSTKorrekturenDetail);

                }

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return tmpQSTKorrektur;
        }

        /// <summary>
        /// Joins the converted reason of each detail line with ", ", adding " (E)", " (M)" or "
        /// (A)" after each one according to its category. For example, an entry reason a followed
        /// by a mutation reason b gives "a (E), b (M)". Details of any other category are skipped.
        /// A null list returns an empty string.
        /// </summary>
        private string GetQSTMutationsGrund(List<AMAMOLOQSTKorrekturDetail> pListQSTKorrekturDetail)
        {
            string strResult = string.Empty;
            string strTmp = string.Empty;

            try
            {
                if (pListQSTKorrekturDetail != null)
                {
                    foreach (AMAMOLOQSTKorrekturDetail pQSTDetail in pListQSTKorrekturDetail)
                    {
                        if (pQSTDetail.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Eintritt)
                        {
                            // The separator is left out only while strTmp is still empty, so no
                            // leading comma appears.
                            if (string.IsNullOrEmpty(strTmp))
                            {
                                strTmp = Convert.ToString(new AOLOQSTEMAEintritsGrundCodeToStringConverter().Convert(pQSTDetail.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            } else
                            {
                                strTmp = strTmp + ", " + Convert.ToString(new AOLOQSTEMAEintritsGrundCodeToStringConverter().Convert(pQSTDetail.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            }
                            strTmp = strTmp + " (E)";
                        } else if (pQSTDetail.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation)
                        {
                            if (string.IsNullOrEmpty(strTmp))
                            {
                                strTmp = Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(pQSTDetail.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            }
                            else
                            {
                                strTmp = strTmp + ", " + Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(pQSTDetail.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            }
                            strTmp = strTmp + " (M)";
                        }
                        else if (pQSTDetail.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt)
                        {
                            if (string.IsNullOrEmpty(strTmp))
                            {
                                strTmp = Convert.ToString(new AOLOQSTEMAAustrittsGrundCodeToStringConverter().Convert(pQSTDetail.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            }
                            else
                            {
                                strTmp = strTmp + ", " + Convert.ToString(new AOLOQSTEMAAustrittsGrundCodeToStringConverter().Convert(pQSTDetail.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            }
                            strTmp = strTmp + " (A)";
                        }
                    }

                    strResult = strTmp;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }


            return strResult;
        }

        /// <summary>
        /// Produces warnings only for rows with Selektiert true. Rows are grouped by employee ID,
        /// correction year and period ID, and each group is checked once. A null or empty input, or
        /// one with nothing selected, returns an empty list. On an exception, the warnings
        /// collected so far are returned.
        /// </summary>
        public List<AALValidierungsMeldung> ValidierungQSTKorrekturen(List<AALStrukQSTKorrektur> pListQSTKorrektur)  
        {
            List<AALValidierungsMeldung> pListValidierung = new List<AALValidierungsMeldung>();
            AALValidierungsMeldung pItemValidierung = null;

            try
            {
                if (pListQSTKorrektur != null && pListQSTKorrektur.Count > 0)
                {
                    List<AALStrukQSTKorrektur> pList = new List<AALStrukQSTKorrektur>(pListQSTKorrektur.Where(w => w.Selektiert == true).ToList());

                    if (pList != null && pList.Count > 0)
                    {
                        // Keeps the first row of each group. For example, three selected rows, two
                        // of them for the same employee and period, give two groups, so one
                        // duplicate warning and two CheckExist calls follow.
                        List<AALStrukQSTKorrektur> tmpListQSTKorrektur = new List<AALStrukQSTKorrektur> ( 
                            pList.GroupBy(g => new { g.Mitarbeiter.AMAMIMitarbeiterID, g.QSTKorrekturJahr, g.QSTKorrekturPeriodeID } )
                                                            .Select(g => g.FirstOrDefault())
                                                            .ToList() 
                                                            );

                        foreach (AALStrukQSTKorrektur _itemQSTKorrektur in tmpListQSTKorrektur)
                        {

                            // More than one selected row for the same employee and period raises
                            // one WarnungMANichtEindeutig warning per group, not one per extra
                            // row.
                            if (pList.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == _itemQSTKorrektur.Mitarbeiter.AMAMIMitarbeiterID && w.QSTKorrekturJahr == _itemQSTKorrektur.QSTKorrekturJahr && w.QSTKorrekturPeriodeID == _itemQSTKorrektur.QSTKorrekturPeriodeID).Count() > 1)
                            {
                                // The employee appears as "Personalnummer - Vorname Name" and is
                                // formatted into the resource text together with the period label.
                                string strMA = _itemQSTKorrektur.Mitarbeiter.AMAMIPersonalnummer.ToString() + " - " + _itemQSTKorrektur.Mitarbeiter.AMAMIVorname + " " + _itemQSTKorrektur.Mitarbeiter.AMAMIName;
                                string strPeriode = _itemQSTKorrektur.QSTKorrekturPeriode.ToString();
                                string strTitel = AOResource.VAL_Lohnlauf_Mitarbeiter_300000;
                                strTitel = string.Format(strTitel, strMA, strPeriode);

                                pItemValidierung = new AALValidierungsMeldung((int)EnumValidireungMeldung.WarnungMANichtEindeutig, (int)ETypFehlerLevel.Warnung, strTitel, false, "", "", false, null); 
                                pListValidierung.Add(pItemValidierung);
                                pItemValidierung = null;
                            }

                            // A new database context is opened for each group.
                            using (AOMandantLohnContextCore pContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                // keine Datenbankverbindung, dann ignorieren
                                AOMandantLohnContextCore.CheckDbConnectionOpen(pContextMandantLohn);

                                int intAKJJahr = this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAKJJahr;
                                int intAAPPeriodeID = this.ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID;

                                // Compares the correction's year and period with the billing
                                // period chosen on the parent's basics page. A positive result
                                // adds the "correction with period already exists" warning for
                                // that group.
                                int intTmp = AMADBLOQSTKorrektur.CheckExist(pContextMandantLohn, _itemQSTKorrektur.Mitarbeiter.AMAMIMitarbeiterID, _itemQSTKorrektur.QSTKorrekturJahr.GetValueOrDefault(), _itemQSTKorrektur.QSTKorrekturPeriodeID.GetValueOrDefault(), intAKJJahr, intAAPPeriodeID);


                                if (intTmp > 0)
                                {
                                    string strMA = _itemQSTKorrektur.Mitarbeiter.AMAMIPersonalnummer.ToString() + " - " + _itemQSTKorrektur.Mitarbeiter.AMAMIVorname + " " + _itemQSTKorrektur.Mitarbeiter.AMAMIName;
                                    string strPeriode = _itemQSTKorrektur.QSTKorrekturPeriode.ToString();
                                    string strTitel = AOResource.VAL_Lohnlauf_Mitarbeiter_300001;
                                    strTitel = string.Format(strTitel, strMA, strPeriode);

                                    pItemValidierung = new AALValidierungsMeldung((int)EnumValidireungMeldung.WarnungQSTKorrekturMitPeriodeVergleichExistiert, (int)ETypFehlerLevel.Warnung, strTitel, false, "", "", false, null);
                                    pListValidierung.Add(pItemValidierung);
                                    pItemValidierung = null;
                                }
                            }


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return pListValidierung;
        }
        #endregion Methods

        /// <summary>
        /// AendernExecute sets this to false just before passing it as pNeuModus to the detail
        /// dialog.
        /// </summary>
        private bool MNeuModus = true;

        #region EventhandlingMethods


        /// <summary>
        /// The new row goes at the end of the list without re-sorting, and the grid is told to
        /// focus it. If the row builder returns null, nothing is added and no focus message is
        /// sent.
        /// </summary>
        public void AddMandantQSTInListe(AMAMOLOQSTKorrektur pQSTKorrektur)
        {
            using (AOMandantLohnContextCore pContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // keine Datenbankverbindung, dann ignorieren
                AOMandantLohnContextCore.CheckDbConnectionOpen(pContextMandantLohn);

                AALStrukQSTKorrektur pItem = AlleQSTKorrekturenLesenNachbearbeiten(pContextMandantLohn, pQSTKorrektur);
                if (pItem != null)
                {
                    this.ListQSTKorrektur.Add(pItem);

                    // The row is a fresh object, so IndexOf finds it at the last position, Count -
                    // 1.
                    int intFocusedIndex = this.ListQSTKorrektur.IndexOf(pItem);
                    WeakReferenceMessenger.Default.Send(new SetFocusedRowUCQuellensteuerKorrekturenViewMessage(intFocusedIndex));
                }
            }
        }

        /// <summary>
        /// Replaces the row matching the record's AMAQKKorrekturID in place, keeping its position
        /// in the current sort order. A null record or list does nothing.
        /// </summary>
        public void SetMandantQSTInListe(AMAMOLOQSTKorrektur pQSTKorrektur)
        {
            if (pQSTKorrektur != null && this.ListQSTKorrektur != null)
            {
                // FindIndex on a list copy in the same order returns the collection position, or -1
                // when nothing matches.
                int intPosition = this.ListQSTKorrektur.ToList().FindIndex(f => f.QSTKorrekturID == pQSTKorrektur.AMAQKKorrekturID);

                if (intPosition >= 0)
                {
                    using (AOMandantLohnContextCore pContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // keine Datenbankverbindung, dann ignorieren
                        AOMandantLohnContextCore.CheckDbConnectionOpen(pContextMandantLohn);

                        AALStrukQSTKorrektur pItem = AlleQSTKorrekturenLesenNachbearbeiten(pContextMandantLohn, pQSTKorrektur);
                        if (pItem != null)
                        {
                            // Assigning through the indexer raises a replace notification on the
                            // collection, so the grid updates just that row.
                            this.ListQSTKorrektur[intPosition] = pItem;
                        }
                    }
                }
                // The focus message is sent even when no row matched, and then it carries -1.
                WeakReferenceMessenger.Default.Send(new SetFocusedRowUCQuellensteuerKorrekturenViewMessage(intPosition));
            }
        }

        private void SetSelektierungAufErsteZeile()
        {
            if (this.ListQSTKorrektur.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridRowUCQuellensteuerKorrekturenViewMessage(0));
            }
        }

        #endregion EventhandlingMethods
    }
}
