/*
 * Drives the list screen for third-party accounts. It loads the accounts for the year in
 * AALGlobal.GLLOKalenderJahr from the client database into ListKontoplanDritte, opens a modal
 * detail dialog to create or edit an account, and deletes accounts after a confirmation. The
 * commands share AktuellesKonto, which is the grid's selected row, and NurAnzeigen, which OnLoaded
 * derives from the user's permission and which disables creating and deleting. Changes made in the
 * dialog come back as a SetOrAddInListUCKontenplanDritteViewModelMessage and are written into the
 * list without a reload. Grid focus is moved by messages sent to the view, and AOCleanup drops the
 * messenger registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Implements IAOCleanup so that the host can release the messenger registration made in the
    /// constructor; until then, list messages still reach this instance.
    /// </summary>
    public class UCKontenplanDritteViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Mode flag shared by the new and change paths. It is set just before
        /// StartKontoDritteDetail is called and passed to it: true for a new account, false when
        /// editing the selection.
        /// </summary>
        private bool MNeuModus = true;
        /// <summary>
        /// Default until a real window is assigned. StartKontoDritteDetail makes this window the
        /// dialog's Owner, and WPF only accepts an owner window that has already been shown.
        /// </summary>
        private Window _startOwnerWindow = new Window();
        private string _titel = string.Empty;
        private string _text = string.Empty;
        private bool _nurAnzeigen;
        private bool _nurAnzeigenInvers;
        private bool _neuModus;
        private string _ButtonTextAendernAnzeigen = string.Empty;
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;
        /// <summary>
        /// Read from the user configuration at construction and read again in OnLoaded, so a
        /// setting changed in between is picked up when the view loads.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
        /// <summary>
        /// Replaced as a whole by KontenplanDritteLesen and edited in place by the add, update and
        /// delete paths; the grid binds to whichever instance the property currently returns.
        /// </summary>
        private ObservableCollection<AMAMOLOKontoplanDritte> _listKontoplanDritte = new ObservableCollection<AMAMOLOKontoplanDritte>();
        /// <summary>
        /// Selected grid row; null when nothing is selected, which disables the change and delete
        /// commands.
        /// </summary>
        private AMAMOLOKontoplanDritte _aktuellesKonto;

        public UCKontenplanDritteViewModel()
        {
            // Registers on the shared default messenger, and AOCleanup undoes it. Update replaces
            // the row of the current selection and moves the grid cursor to it; Add appends the
            // account; any other ListAction is ignored.
            WeakReferenceMessenger.Default.Register<UCKontenplanDritteViewModel, SetOrAddInListUCKontenplanDritteViewModelMessage>(this, (recipient, message) =>
            {
                if (message.ListAction == MessageEnumListAction.Update)
                {
                    SetKontoDritteInListe(message.Konto, true);
                }
                else if (message.ListAction == MessageEnumListAction.Add)
                {
                    AddKontoDritteInListe(message.Konto);
                }
            });

            LoadedCommand = new RelayCommand(OnLoaded);
            KontoNeuCommand = new RelayCommand(NeuExecute, NeuCanExecute);
            KontoAendernCommand = new RelayCommand(AendernExecute, AendernCanExecute);
            KontoLoeschenCommand = new RelayCommand(LoeschenExecute, LoeschenCanExecute);
            KontoAktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
            // Double-click has no can-execute check, so it also runs with no selection;
            // AendernExecute then does nothing because it tests AktuellesKonto itself.
            KontoGridMouseDoubleClickCommand = new RelayCommand(AendernExecute);
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand KontoNeuCommand { get; private set; }
        public RelayCommand KontoAendernCommand { get; private set; }
        public RelayCommand KontoLoeschenCommand { get; private set; }
        public RelayCommand KontoAktualisierenCommand { get; private set; }
        public RelayCommand KontoGridMouseDoubleClickCommand { get; private set; }


        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;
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

        public const string TitelPropertyName = "Titel";
        public string Titel
        {
            get => _titel;
            set
            {
                if (_titel == value)
                {
                    return;
                }

                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        public const string TextPropertyName = "Text";
        public string Text
        {
            get => _text;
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

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        public bool NurAnzeigen
        {
            get => _nurAnzeigen;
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

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        public bool NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;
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

        public const string NeuModusPropertyName = "NeuModus";
        public bool NeuModus
        {
            get => _neuModus;
            set
            {
                if (_neuModus == value)
                {
                    return;
                }

                _neuModus = value;
                OnPropertyChanged(NeuModusPropertyName);
            }
        }

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        public string ButtonTextAendernAnzeigen
        {
            get => _ButtonTextAendernAnzeigen;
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
        public string ButtonTextAendernAnzeigenShortcut
        {
            get => _buttonTextAendernAnzeigenShortcut;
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

        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        public bool EnterKeyTraversal
        {
            get => _enterKeyTraversal;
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

        public const string ListKontoplanDrittePropertyName = "ListKontoplanDritte";
        public ObservableCollection<AMAMOLOKontoplanDritte> ListKontoplanDritte
        {
            get => _listKontoplanDritte;
            set
            {
                if (_listKontoplanDritte == value)
                {
                    return;
                }

                _listKontoplanDritte = value;
                OnPropertyChanged(ListKontoplanDrittePropertyName);
            }
        }

        public const string AktuellesKontoPropertyName = "AktuellesKonto";
        public AMAMOLOKontoplanDritte AktuellesKonto
        {
            get => _aktuellesKonto;
            set
            {
                if (_aktuellesKonto == value)
                {
                    return;
                }

                _aktuellesKonto = value;
                OnPropertyChanged(AktuellesKontoPropertyName);

                // The change and delete commands both depend on the selection, so their enabled
                // state is re-evaluated for every new value; the new command does not depend on
                // it.
                KontoAendernCommand.NotifyCanExecuteChanged();
                KontoLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Order matters: the list is read first so that row 0 can be focused. SetNurAnzeigen runs
        /// before the command refresh and before SetToolTipText, because both read NurAnzeigen.
        /// </summary>
        private void OnLoaded()
        {
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            KontenplanDritteLesen(AALGlobal.GLLOKalenderJahr);
            SetNurAnzeigen();
            KontoNeuCommand.NotifyCanExecuteChanged();
            KontoLoeschenCommand.NotifyCanExecuteChanged();
            SetToolTipText();
            SetTitel();
            SetFocus();
        }

        /// <summary>
        /// Read-only users may not create accounts. NurAnzeigen is only set in OnLoaded, which
        /// refreshes this command's state afterwards.
        /// </summary>
        private bool NeuCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            return true;
        }

        private void NeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // New mode makes the dialog receive StartKontoDritte = null, which the detail view
                // model treats as capturing a new account.
                MNeuModus = true;
                StartKontoDritteDetail(MNeuModus);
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
        /// Shows the detail dialog modally and returns only after it closes. Opacity messages dim
        /// the list while the dialog is open. The finally block sends 100 even if building or
        /// showing the dialog throws, and exceptions are logged instead of reaching the caller.
        /// </summary>
        private void StartKontoDritteDetail(bool pNeuModus)
        {
            try
            {
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWIKontoplanDritteViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                WIKontenplanDritteDetailView pKontoDritteDetailWindow = new WIKontenplanDritteDetailView();
                WIKontenplanDritteDetailViewModel pKontoDritteDetailWindowViewModel = null;
                // Reuses the view model the window created itself when it is exactly that type;
                // otherwise a new one is attached, so the code below always has a view model to
                // configure.
                if (pKontoDritteDetailWindow.DataContext != null && pKontoDritteDetailWindow.DataContext.GetType() == typeof(WIKontenplanDritteDetailViewModel))
                {
                    pKontoDritteDetailWindowViewModel = (WIKontenplanDritteDetailViewModel)pKontoDritteDetailWindow.DataContext;
                }
                else
                {
                    pKontoDritteDetailWindowViewModel = new WIKontenplanDritteDetailViewModel();
                    pKontoDritteDetailWindow.DataContext = pKontoDritteDetailWindowViewModel;
                }

                if (pNeuModus)
                {
                    pKontoDritteDetailWindowViewModel.StartKontoDritte = null;
                }
                else
                {
                    // The dialog receives the DeepClone result, not the grid row object; the list
                    // only changes when an Update message arrives. This branch needs
                    // AktuellesKonto to be non-null, which AendernExecute checks.
                    pKontoDritteDetailWindowViewModel.StartKontoDritte = AktuellesKonto.DeepClone<AMAMOLOKontoplanDritte>();
                }

                pKontoDritteDetailWindow.Owner = StartOwnerWindow;
                pKontoDritteDetailWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // The detail view model gets the dialog window itself as its owner and passes it
                // on to the inner detail view model.
                pKontoDritteDetailWindowViewModel.StartOwnerWindow = pKontoDritteDetailWindow;

                // Blocks until the user closes the dialog; the cleanup below runs only afterwards.
                pKontoDritteDetailWindow.ShowDialog();
                
                //löschen
                if (pKontoDritteDetailWindow is IAOCleanup pKontoDritteDetailWindowCleanup)
                {
                    pKontoDritteDetailWindowCleanup.AOCleanup();
                }

                pKontoDritteDetailWindowViewModel = null;
                pKontoDritteDetailWindow = null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWIKontoplanDritteViewModelMessage(100));
            }
        }

        public bool AendernCanExecute()
        {
            if (AktuellesKonto != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks the database before opening the dialog. SelectOne looks up the selected account
        /// in a short-lived context, and the dialog opens in edit mode only if the account is still
        /// there; otherwise a not-found message is shown.
        /// </summary>
        private void AendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                if (AktuellesKonto != null)
                {
                    AMAMOLOKontoplanDritte? aktuellesKontoWeb = null;

                    using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // Opens the connection before the lookup; a failure here is caught below
                        // and logged.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                        aktuellesKontoWeb = AMADBLOKontenplanDritte.SelectOne(dbContext, AktuellesKonto);
                    }

                    if (aktuellesKontoWeb != null)
                    {
                        MNeuModus = false;
                        StartKontoDritteDetail(MNeuModus);
                    }
                    else // nicht in der DB vorhanden, also wohl zwischenzeitlich woanders gelöscht worden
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

        /// <summary>
        /// Deleting needs both write permission and a selection. For example, NurAnzeigen true with
        /// a selected row still returns false.
        /// </summary>
        public bool LoeschenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            if (AktuellesKonto != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Like AendernExecute, this method has an outer try/catch, so an error while opening the
        /// context or in SelectOne is logged here.
        /// </summary>
        private void LoeschenExecute()
        {
            try
            {
            if (AktuellesKonto != null)
            {
                using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The confirmation text shows the account number as read from the database.
                    AMAMOLOKontoplanDritte aktuellesKontoWeb = AMADBLOKontenplanDritte.SelectOne(dbContext, AktuellesKonto);

                    if (aktuellesKontoWeb != null)
                    {
                        // No is the default button, so confirming the prompt with the default
                        // answer does not delete.
                        if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(
                                Application.Current.MainWindow,
                                string.Format(GalneLor.Resources.Resources.AOResource.MSG_Box_KontoDritte_Loeschen_Text, aktuellesKontoWeb.AMAKPDKontoNr),
                                GalneLor.Resources.Resources.AOResource.MSG_Box_KontoDritte_Loeschen_Titel,
                                MessageBoxButton.YesNo,
                                MessageBoxImage.Question,
                                MessageBoxResult.No) == MessageBoxResult.Yes)
                        {
                            try
                            {
                                AALGlobal.SetMouseCursorToWait();
                                // Deletes by the grid object within the same context that did the
                                // lookup. The row leaves the list only after SaveChanges returns,
                                // so a failed save is logged and the row stays visible.
                                AMADBLOKontenplanDritte.Loeschen(dbContext, AktuellesKonto);
                                dbContext.SaveChanges();
                                ListKontoplanDritte.Remove(AktuellesKonto);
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
                    else// nicht in der DB vorhanden, also wohl zwischenzeitlich woanders gelöscht worden
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
            }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Reloads the whole list from the database and focuses the first row again.
        /// </summary>
        private void AktualisierenExecute()
        {
            KontenplanDritteLesen(AALGlobal.GLLOKalenderJahr);
        }

        public bool AktualisierenCanExecute()
        {
            return true;
        }

        private void InitData()
        {
          
        }
        
        /// <summary>
        /// Empties the current collection first and then swaps in the collection returned by
        /// SelectAll. If the read throws, the error is logged and the grid stays empty. The finally
        /// block runs in both cases and focuses row 0 only when rows exist.
        /// </summary>
        private void KontenplanDritteLesen(int pKalenderjahr)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                ListKontoplanDritte.Clear();

                using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // Assigning through the property raises the change notification, so the grid
                    // rebinds to the new instance; AktuellesKonto is not reset here.
                    ListKontoplanDritte = AMADBLOKontenplanDritte.SelectAll(dbContext, pKalenderjahr);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                SetSelektierungAufErsteZeile();
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Starts from full access and switches to view-only only when the permission lookup
        /// returns Anzeigen; any other result keeps editing enabled. The two flags are always
        /// opposite. The cast needs the user's security group ID to have a value; otherwise the
        /// nullable cast throws.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;

            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!, 60, 601000, 601080) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        /// <summary>
        /// Labels the change button as view or change depending on NurAnzeigen, so it must run
        /// after SetNurAnzeigen.
        /// </summary>
        private void SetToolTipText()
        {
            if (NurAnzeigen)
            {
                ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen;
                ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen_Shortcut;
            }
            else
            {
                ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Aendern;
                ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Aendern_Shortcut;
            }
        }

        /// <summary>
        /// Sets Text, not Titel. When a year is available, the header is the plan label, " - " and
        /// the year text; when none is available, only the returned year text is shown.
        /// </summary>
        private void SetTitel()
        {
            try
            {
                var pKalenderjahrText = AOUTools.SetKalenderjahrText();
                if (pKalenderjahrText.KalenderjahrVorhanden == true)
                {
                    Text = GalneLor.Resources.Resources.AOResource.TXT_Kontoplan_Dritte + " - " + pKalenderjahrText.KalenderjahrText;
                }
                else
                {
                    Text = pKalenderjahrText.KalenderjahrText;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        private void SetFocus()
        {
            AALGlobal.SetMouseCursorToNull();
        }

        /// <summary>
        /// Sends the focus message for index 0 only when the list has rows, so an empty or failed
        /// load leaves the grid focus alone.
        /// </summary>
        private void SetSelektierungAufErsteZeile()
        {
            if (ListKontoplanDritte != null && ListKontoplanDritte.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridKontoUCKontenplanDritteViewMessage(0));
            }
        }

        /// <summary>
        /// Appends the account and focuses it. IndexOf returns the first equal element, so a new
        /// object added to 5 rows gets index 5.
        /// </summary>
        public void AddKontoDritteInListe(AMAMOLOKontoplanDritte pKontoplanDritte)
        {
            ListKontoplanDritte.Add(pKontoplanDritte);

            int pIndex = ListKontoplanDritte.IndexOf(pKontoplanDritte);
            
            WeakReferenceMessenger.Default.Send(new SetFocusedRowKontoUCKontenplanDritteViewMessage(pIndex));
        }

        /// <summary>
        /// Replaces the row at the position of AktuellesKonto, not of the incoming account, so it
        /// relies on the selection still being the edited row. For example, with the selection at
        /// index 3, row 3 is removed, the new account is inserted at 3, and focus is sent for 3. If
        /// the selection is not in the list, nothing changes.
        /// </summary>
        public void SetKontoDritteInListe(AMAMOLOKontoplanDritte pKontoplanDritte, bool pRowCursorSetzen)
        {
            int pIndex = ListKontoplanDritte.IndexOf(AktuellesKonto);

            if (pIndex >= 0)
            {
                ListKontoplanDritte.RemoveAt(pIndex);
                ListKontoplanDritte.Insert(pIndex, pKontoplanDritte);

                if (pIndex >= 0)
                {
                    if (pRowCursorSetzen)
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusedRowKontoUCKontenplanDritteViewMessage(pIndex));
                    }
                }
            }
        }

        /// <summary>
        /// Unregisters the list message from the default messenger, removes any other registrations
        /// on the recipient's Messenger, and then calls OnDeactivated; after this, Update and Add
        /// messages no longer reach this instance.
        /// </summary>
        public void AOCleanup()
        {
            //löschen
            InitData();
            WeakReferenceMessenger.Default.Unregister<SetOrAddInListUCKontenplanDritteViewModelMessage>(this);
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
