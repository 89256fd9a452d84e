/*
 * Manages the list view of QST correction records (Quellensteuer-Korrekturen) for the payroll year
 * held in AALGlobal.GLLOKalenderJahr. It reads the records that match the chosen display filter
 * from the mandant payroll database and sorts them. Each record becomes an AALStrukQSTKorrektur
 * grid row with ready-made texts for period, message type, amount change, reason, source and
 * processing status. Commands start the correction wizard, open the modal detail window for a new
 * or existing record, delete a record, or reload the list. Messenger registrations keep the grid
 * in step with other views: set/add messages from the constructor, and reload or filter-reset
 * messages from OnLoaded, until AOCleanup removes them. A permission check switches the view into
 * display-only mode, which disables capture, new and delete and labels the edit button as display.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Global;

namespace GalneLor.Lohn {
    /// <summary>
    /// Recipient view model whose owner can call AOCleanup to empty its lists and drop its
    /// messenger registrations before it is discarded.
    /// </summary>
    public class UCQuellensteuerKorrekturenViewModel : ObservableRecipient, IAOCleanup {

        /// <summary>
        /// Holds the mode for the next detail window: NeuExecute sets it to true and AendernExecute
        /// to false. It is then passed to StartQuellensteuerKorrekturDetail, which decides whether
        /// the dialog starts empty or with a copy of the selected record.
        /// </summary>
        private bool MNeuModus = true;

        /// <summary>
        /// The property-name constants are the strings handed to OnPropertyChanged, so each must
        /// match its property name exactly for bindings to refresh.
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// Becomes true when the permission check in SetNurAnzeigen returns the display-only code.
        /// It blocks the capture, new and delete commands and controls the edit/display button
        /// caption.
        /// </summary>
        private bool _nurAnzeigen = false;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Kept as a separate bindable flag rather than computed. It only stays the inverse of
        /// NurAnzeigen because SetNurAnzeigen assigns both together.
        /// </summary>
        private bool _nurAnzeigenInvers = false;

        public const string TextPropertyName = "Text";
        private string _text = string.Empty;

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        private string _ButtonTextAendernAnzeigen = string.Empty;

        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Taken from the user configuration when the view model is built. OnLoaded reads it again,
        /// so a change in configuration shows up the next time the view loads.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string ListQSTKorrekturAnzeigefilterPropertyName = "ListQSTKorrekturAnzeigefilter";
        /// <summary>
        /// Filled once at construction. OnLoaded refills it when it is null or empty, which happens
        /// after OnChangedLOGeschaeftsJahr or AOCleanup.
        /// </summary>
        private List<AOLOQSTKorrekturAnzeigefilter> _listQSTKorrekturAnzeigefilter = AOLOQSTKorrekturAnzeigefilter.GetListQSTKorrekturAnzeigefilter();


        public const string QSTKorrekturAnzeigefilterSelectedItemPropertyName = "QSTKorrekturAnzeigefilterSelectedItem";
        /// <summary>
        /// The ID of the selected filter is passed to the database query. Assigning a non-null
        /// filter reloads the whole list through the property setter.
        /// </summary>
        private AOLOQSTKorrekturAnzeigefilter _qstKorrekturAnzeigefilterSelectedItem;

        public const string ListQSTKorrekturPropertyName = "ListQSTKorrektur";
        /// <summary>
        /// Grid rows. AlleQSTKorrekturenLesen swaps in a fresh instance on every reload, so
        /// bindings must follow the ListQSTKorrektur property and not hold on to one collection.
        /// </summary>
        private ObservableCollection<AALStrukQSTKorrektur> _listQSTKorrektur = new();





        public const string AktuelleQSTKorrekturPropertyName = "AktuelleQSTKorrektur";
        /// <summary>
        /// Selected grid row. Whether it is null decides whether the edit and delete commands are
        /// enabled.
        /// </summary>
        private AALStrukQSTKorrektur _aktuelleQSTKorrektur = null;

        /// <summary>
        /// The set/add registration is made here, once for the view model's lifetime. The reload
        /// registrations wait for OnLoaded, and AOCleanup undoes all of them.
        /// </summary>
        public UCQuellensteuerKorrekturenViewModel() {
            // SetInList replaces the row whose ID matches the message's record, and AddInList
            // appends a new row. The early return ends the handler after the SetInList branch, and
            // any other list action is ignored.
            WeakReferenceMessenger.Default.Register<AOMessage.SetOrAddInListUCQuellensteuerKorrekturenViewModelMessage>(this, (r, m) => {
                if (m.ListAction == AOMessage.MessageEnumListAction.SetInList) {
                   SetMandantQSTInListe(m.QSTKorrektur);
                   return;
                }
                if (m.ListAction == AOMessage.MessageEnumListAction.AddInList) {
                    AddMandantQSTInListe(m.QSTKorrektur);
                }
            });

            LoadedCommand = new RelayCommand(OnLoaded);
            KeyDownCommand = new(OnKeyDown);

            QSTKorrekturErfassenCommand = new RelayCommand(ErfassenExecute, ErfassenCanExecute);
            QSTKorrekturNeuCommand = new RelayCommand(NeuExecute, NeuCanExecute);
            QSTKorrekturAendernCommand = new RelayCommand(AendernExecute, AendernCanExecute);
            QSTKorrekturLoeschenCommand = new RelayCommand(LoeschenExecute, LoeschenCanExecute);
            // Double-click runs the same action as the edit button but without a CanExecute check,
            // so AendernExecute tests for a selected row itself.
            QSTKorrekturGridMouseDoubleClickCommand = new RelayCommand(AendernExecute);

            // Refresh has no precondition, so AktualisierenCanExecute always returns true.
            QSTKorrekturAktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
        }

        #region - RelayCommand -
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<KeyEventArgs> KeyDownCommand { get; private set; }

        public RelayCommand QSTKorrekturErfassenCommand { get; private set; }
        public RelayCommand QSTKorrekturNeuCommand { get; private set; }
        public RelayCommand QSTKorrekturAendernCommand { get; private set; }
        public RelayCommand QSTKorrekturLoeschenCommand { get; private set; }
        public RelayCommand QSTKorrekturGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand QSTKorrekturAktualisierenCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        #endregion

        #region - Properties -
        public bool NurAnzeigen {
            get => _nurAnzeigen;
            set {
                if (_nurAnzeigen == value) {
                    return;
                }
                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        public bool NurAnzeigenInvers {
            get => _nurAnzeigenInvers;
            set {
                if (_nurAnzeigenInvers == value) {
                    return;
                }
                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }


        /// <summary>
        /// Beinhaltet den Text für einzelne Fenster-Titel etc.
        /// </summary>
        public string Text {
            get => _text;
            set {
                if (_text == value) {
                    return;
                }
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        /// <summary>
        /// Beinhaltet den Text für den Button "Ändern/Anzeigen".
        /// </summary>
        public string ButtonTextAendernAnzeigen {
            get => _ButtonTextAendernAnzeigen;
            set {
                if (_ButtonTextAendernAnzeigen == value) {
                    return;
                }
                _ButtonTextAendernAnzeigen = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
            }
        }

        public string ButtonTextAendernAnzeigenShortcut {
            get => _buttonTextAendernAnzeigenShortcut;
            set {
                if (_buttonTextAendernAnzeigenShortcut == value) {
                    return;
                }
                _buttonTextAendernAnzeigenShortcut = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
            }
        }

        public string FontFamily {
            get => _fontFamily;
            set {
                if (_fontFamily == value) {
                    return;
                }
                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        public List<AOLOQSTKorrekturAnzeigefilter> ListQSTKorrekturAnzeigefilter {
            get => _listQSTKorrekturAnzeigefilter;
            set {
                if (_listQSTKorrekturAnzeigefilter == value) {
                    return;
                }
                _listQSTKorrekturAnzeigefilter = value;
                OnPropertyChanged(ListQSTKorrekturAnzeigefilterPropertyName);
            }
        }

        /// <summary>
        /// Changing the filter notifies the binding and then, for a non-null value, reloads the
        /// list straight away. Setting it to null only clears the selection and reads nothing,
        /// which OnChangedLOGeschaeftsJahr relies on.
        /// </summary>
        public AOLOQSTKorrekturAnzeigefilter QSTKorrekturAnzeigefilterSelectedItem {
            get => _qstKorrekturAnzeigefilterSelectedItem;
            set {
                if (_qstKorrekturAnzeigefilterSelectedItem == value) {
                    return;
                }
                _qstKorrekturAnzeigefilterSelectedItem = value;
                OnPropertyChanged(QSTKorrekturAnzeigefilterSelectedItemPropertyName);

                if (_qstKorrekturAnzeigefilterSelectedItem != null) {
                    AlleQSTKorrekturenLesen();
                }
            }
        }

        /// <summary>
        /// Between Clear and the new instance in AlleQSTKorrekturenLesen this property is briefly
        /// null, and that null is reported to bindings as well.
        /// </summary>
        public ObservableCollection<AALStrukQSTKorrektur> ListQSTKorrektur {
            get => _listQSTKorrektur;
            set {
                if (_listQSTKorrektur == value) {
                    return;
                }
                _listQSTKorrektur = value;
                OnPropertyChanged(ListQSTKorrekturPropertyName);
            }
        }

        /// <summary>
        /// The caption is updated only when the new row carries a database record, so clearing the
        /// selection keeps the previous caption. Both command notifications run on every change,
        /// null included, so edit and delete follow the selection.
        /// </summary>
        public AALStrukQSTKorrektur AktuelleQSTKorrektur {
            get => _aktuelleQSTKorrektur;
            set {
                if (_aktuelleQSTKorrektur == value) {
                    return;
                }
                _aktuelleQSTKorrektur = value;
                OnPropertyChanged(AktuelleQSTKorrekturPropertyName);

                if (_aktuelleQSTKorrektur != null && _aktuelleQSTKorrektur.QSTKorrektur != null) {
                    SetButtonAendernAnzeigen(_aktuelleQSTKorrektur.QSTKorrektur);
                }
                QSTKorrekturAendernCommand.NotifyCanExecuteChanged();
                QSTKorrekturLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        #endregion

        #region - RelayCommand Execute-Methoden -
        /// <summary>
        /// Each registration is removed before it is added again. WeakReferenceMessenger throws
        /// when a recipient registers twice for the same message type, and Loaded can fire more
        /// than once for the same view model.
        /// </summary>
        private void OnLoaded() {
            WeakReferenceMessenger.Default.Unregister<AOMessage.OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            // A change to all data and this view's own change message both lead to a full reload
            // of the list.
            WeakReferenceMessenger.Default.Register<AOMessage.OnChangedLOAlleDatenUCMainModulViewModelMessage>(this, (r, m) => {
                OnChangedLOAlleDatenNeuLesen();
            });

            WeakReferenceMessenger.Default.Unregister<AOMessage.OnChangedLOUCQuellensteuerKorrekturenViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<AOMessage.OnChangedLOUCQuellensteuerKorrekturenViewModelMessage>(this, (r, m) => {
                OnChangedLOAlleDatenNeuLesen();
            });

            // A new business year only rebuilds the filter list; the rows are not read here.
            WeakReferenceMessenger.Default.Unregister<AOMessage.OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<AOMessage.OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this, (r, m) => {
                OnChangedLOGeschaeftsJahr();
            });


            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

            // Refills the filter list after it has been set to null on a year change or emptied by
            // AOCleanup.
            if (ListQSTKorrekturAnzeigefilter == null || ListQSTKorrekturAnzeigefilter.Count == 0) {
                ListQSTKorrekturAnzeigefilter = AOLOQSTKorrekturAnzeigefilter.GetListQSTKorrekturAnzeigefilter();
            }

            // With no filter selected, the entry with ID 1 is chosen, and that assignment already
            // reloads the list through the setter. If no entry has ID 1, the selection stays null
            // and the list stays empty.
            if (ListQSTKorrekturAnzeigefilter != null && QSTKorrekturAnzeigefilterSelectedItem == null) {
                QSTKorrekturAnzeigefilterSelectedItem = ListQSTKorrekturAnzeigefilter.Find(f => f.ID == 1);
            }

            // Skipped when the list already has rows, for example filled by the selection just
            // made or kept from an earlier load. An empty list is read again here.
            if (ListQSTKorrektur.Count == 0) {
                AlleQSTKorrekturenLesen();
            }

            // SetNurAnzeigen must run before SetToolTipText, because the button caption chosen
            // there depends on the display-only flag.
            SetNurAnzeigen();
            SetTitel();
            SetToolTipText();
            SetFocus();
            AALGlobal.SetMouseCursorToNull();
        }

        private void OnKeyDown(KeyEventArgs pEventArgs) {
        }

        /// <summary>
        /// Capturing through the wizard needs write rights; in display-only mode the command is
        /// disabled.
        /// </summary>
        private bool ErfassenCanExecute() {
            if (NurAnzeigen) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The current opacity value is sent before the wizard opens, and 100 is sent in finally,
        /// so the main module is reset even when the wizard throws. Errors are logged and not
        /// rethrown.
        /// </summary>
        private void ErfassenExecute() {
            AALGlobal.SetMouseCursorToWait();
            try {
                WeakReferenceMessenger.Default.Send(new AOMessage.OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                // The wizard runs in its normal call type with no warning or information lists,
                // owned by the main window.
                AOLOStrukturen.AALStructQSTKorrekturWizard myQSTKorrekturWizard = new() {
                    OwnerWindow = Application.Current.MainWindow,
                    AufrufArt = AOLOStrukturen.EnumAufrufArtQSTKorrekturWizard.QSTKorrekturNormal,
                    ListWarnung = null,
                    ListInformation = null,
                };
                AOLOTools.QSTKorrekturWizard(myQSTKorrekturWizard);
            } catch (Exception fEx) {
                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
            } finally {
                AALGlobal.SetMouseCursorToNull();
                WeakReferenceMessenger.Default.Send(new AOMessage.OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        private bool NeuCanExecute() {
            if (NurAnzeigen) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the mode to new before opening the detail window, so the dialog receives no start
        /// record.
        /// </summary>
        private void NeuExecute() {
            AALGlobal.SetMouseCursorToWait();
            try {
                MNeuModus = true;
                StartQuellensteuerKorrekturDetail(MNeuModus);
            } catch (Exception fEx) {
                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
            } finally {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Only a selected row is needed, not write rights. In display-only mode the same command
        /// opens the record for viewing, matching the caption set by SetToolTipText.
        /// </summary>
        public bool AendernCanExecute() {
            if (AktuelleQSTKorrektur != null) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The record is read again from the database first, only to confirm it still exists. If it
        /// is gone, the not-found message appears and no dialog opens. Otherwise the detail window
        /// gets a clone of the row's in-memory record, not the freshly read one.
        /// </summary>
        private void AendernExecute() {
            AALGlobal.SetMouseCursorToWait();
            try {
                if (AktuelleQSTKorrektur != null) {
                    if (AktuelleQSTKorrektur.QSTKorrektur != null) {
                        AMAMOLOQSTKorrektur myQSTKorrektur = null;
                        using (AOMandantLohnContextCore myContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString)) {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(myContextMandantLohn);

                            myQSTKorrektur = AMADBLOQSTKorrektur.SelectOne(myContextMandantLohn, AktuelleQSTKorrektur.QSTKorrektur);
                        }
                        if (myQSTKorrektur != null) {
                            MNeuModus = false;
                            StartQuellensteuerKorrekturDetail(MNeuModus);
                        }
                        else {
                            AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                }
            } catch (Exception fEx) {
                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
            } finally {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Delete needs both write rights and a selected row; read-only mode is checked first.
        /// </summary>
        public bool LoeschenCanExecute() {
            if (NurAnzeigen) {
                return false;
            }
            if (AktuelleQSTKorrektur != null) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The first lookup runs in its own short-lived context to confirm the record still exists.
        /// The question dialog defaults to No, so only an explicit Yes deletes, and the delete runs
        /// in a second, separate context.
        /// </summary>
        private void LoeschenExecute() {
            if (AktuelleQSTKorrektur != null) {
                if (AktuelleQSTKorrektur.QSTKorrektur != null) {
                    AMAMOLOQSTKorrektur myQSTKorrektur = null;
                    using (AOMandantLohnContextCore myContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString)) {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(myContextMandantLohn);
                        myQSTKorrektur = AMADBLOQSTKorrektur.SelectOne(myContextMandantLohn, AktuelleQSTKorrektur.QSTKorrektur);
                    }
                    if (myQSTKorrektur != null) {
                        MessageBoxResult result = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(
                            Application.Current.MainWindow,
                            GalneLor.Resources.Resources.AOResource.MSG_Box_QuellensteuerKorrektur_Loeschen_Text,
                            GalneLor.Resources.Resources.AOResource.MSG_Box_QuellensteuerKorrektur_Loeschen_Titel,
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question,
                            MessageBoxResult.No);
                        if (result == MessageBoxResult.Yes) {
                            try {
                                AALGlobal.SetMouseCursorToWait();
                                using (AOMandantLohnContextCore myContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString)) {
                                    AOMandantLohnContextCore.CheckDbConnectionOpen(myContextMandantLohn);
                                    // An empty message in the result means success. Any non-empty
                                    // message is shown to the user as a warning, and the row is
                                    // left in the grid.
                                    AALStrukTest myResult = AMADBLOQSTKorrektur.Loeschen(myContextMandantLohn, AktuelleQSTKorrektur.QSTKorrektur);
                                    // SaveChanges runs before the result message is inspected, so
                                    // it is called in both outcomes.
                                    _ = myContextMandantLohn.SaveChanges();
                                    if (string.IsNullOrEmpty(myResult.Message)) {
                                        // Only the grid row is removed here; the list is not
                                        // reloaded, so the other rows keep their order and
                                        // content.
                                        _ = ListQSTKorrektur.Remove(AktuelleQSTKorrektur);
                                    }
                                    else {
                                        // The wait cursor is reset before the warning box opens so
                                        // it does not stay visible while the user reads the
                                        // message. The finally block resets it again.
                                        AALGlobal.SetMouseCursorToNull();
                                        _ = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(
                                                Application.Current.MainWindow,
                                                myResult.Message,
                                                GalneLor.Resources.Resources.AOResource.TXT_Hinweis,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Warning);
                                    }
                                }
                            } catch (Exception fEx) {
                                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
                            } finally {
                                AALGlobal.SetMouseCursorToNull();
                            }
                        }
                    }
                    else {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
            }
        }

        /// <summary>
        /// The view may create its own view model. It is reused only when its runtime type is
        /// exactly WIQuellensteuerKorrekturDetailViewModel; otherwise a new one is created and
        /// assigned. The opacity messages wrap the dialog just as in ErfassenExecute.
        /// </summary>
        private void StartQuellensteuerKorrekturDetail(bool pNeuModus) {
            try {
                WeakReferenceMessenger.Default.Send(new AOMessage.OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                WIQuellensteuerKorrekturDetailView myDetailView = new();
                WIQuellensteuerKorrekturDetailViewModel myDetailViewModel;

                if (myDetailView.DataContext != null && myDetailView.DataContext.GetType() == typeof(WIQuellensteuerKorrekturDetailViewModel)) {
                    myDetailViewModel = (WIQuellensteuerKorrekturDetailViewModel)myDetailView.DataContext;
                }
                else {
                    myDetailViewModel = new();
                    myDetailView.DataContext = myDetailViewModel;
                }

                myDetailViewModel.StartAufrufArt = 1;

                // New mode passes no start record. Edit mode passes a clone, so changes made in
                // the dialog do not touch the object shown in the grid. The grid changes only
                // through SetMandantQSTInListe, AddMandantQSTInListe or a reload.
                if (pNeuModus) {
                    myDetailViewModel.StartQSTKorrektur = null;
                }
                else {
                    if (AktuelleQSTKorrektur != null && AktuelleQSTKorrektur.QSTKorrektur != null) {
                        myDetailViewModel.StartQSTKorrektur = AktuelleQSTKorrektur.QSTKorrektur.Clone<AMAMOLOQSTKorrektur>();
                    }
                }

                // The window is owned by and centred over the main window, and the dialog's view
                // model receives the window itself as its owner reference.
                myDetailView.Owner = Application.Current.MainWindow;
                myDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                myDetailViewModel.StartOwnerWindow = myDetailView;

                // ShowDialog blocks until the window closes. Cleanup of the view runs only
                // afterwards, and only if the view implements IAOCleanup.
                _ = myDetailView.ShowDialog();

                if (myDetailView is IAOCleanup myDetailViewDispose) {
                    myDetailViewDispose.AOCleanup();
                }

                myDetailViewModel = null;
                myDetailView = null;
            } catch (Exception fEx) {
                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
            } finally {
                WeakReferenceMessenger.Default.Send(new AOMessage.OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        private void AktualisierenExecute() {
            AlleQSTKorrekturenLesen();
        }

        public bool AktualisierenCanExecute() {
            return true;
        }

        private void AbbruchExecute() {
            CloseFenster();
        }
        #endregion

        #region - Programmlogik -
        private void OnChangedLOAlleDatenNeuLesen() {
            AlleQSTKorrekturenLesen();
        }

        /// <summary>
        /// The list is first set to null and the selection cleared; assigning null does not trigger
        /// a read. Then a fresh filter list is loaded. The grid rows stay unchanged until a later
        /// selection, or OnLoaded, reloads them.
        /// </summary>
        private void OnChangedLOGeschaeftsJahr() {
            try {
                ListQSTKorrekturAnzeigefilter = null;
                QSTKorrekturAnzeigefilterSelectedItem = null;
                ListQSTKorrekturAnzeigefilter = AOLOQSTKorrekturAnzeigefilter.GetListQSTKorrekturAnzeigefilter();
            } catch (Exception fEx) {
                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Closing is requested by message to the main module content view, naming this view's
        /// close function.
        /// </summary>
        private void CloseFenster() {
            WeakReferenceMessenger.Default.Send(new AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.CloseLOQuellensteuerKorrekturenView));
        }

        /// <summary>
        /// Each run starts from an empty, newly created collection. Without a selected filter, or
        /// on error, the grid stays empty. The finally block always sends the focus to the first
        /// row (when any exist) and resets the cursor.
        /// </summary>
        private void AlleQSTKorrekturenLesen() {
            ObservableCollection<AMAMOLOQSTKorrektur> myListQSTKorrekturAlle = new();
            AALGlobal.SetMouseCursorToWait();

            try {
                ListQSTKorrektur.Clear();
                ListQSTKorrektur = null;
                ListQSTKorrektur = new();

                using (AOMandantLohnContextCore myContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString)) {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(myContextMandantLohn);

                    if (QSTKorrekturAnzeigefilterSelectedItem != null) {
                        // Reads every record for the selected filter ID and the current payroll
                        // calendar year.
                        myListQSTKorrekturAlle = AMADBLOQSTKorrektur.SelectAll(myContextMandantLohn, QSTKorrekturAnzeigefilterSelectedItem.ID, AALGlobal.GLLOKalenderJahr);
                    }

                    if (myListQSTKorrekturAlle != null && myListQSTKorrekturAlle.Count > 0) {
                        // Default order is surname, then first name. For example, rows with names
                        // (B, Y), (A, Z) and (B, X) come out as (A, Z), (B, X), (B, Y).
                        myListQSTKorrekturAlle = new(myListQSTKorrekturAlle.OrderBy(o => o.Mitarbeiter.AMAMIName).ThenBy(o => o.Mitarbeiter.AMAMIVorname));

                        if (AALGlobal.GLMandantLohn != null) {
                            if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null) {
                                // When the mandant's standard sort is by personnel number, the
                                // list is sorted again by that field. LINQ OrderBy is stable, so
                                // rows with the same personnel number keep the surname/first-name
                                // order from the previous step.
                                if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr) {
                                    myListQSTKorrekturAlle = new(myListQSTKorrekturAlle.OrderBy(o => o.Mitarbeiter.AMAMIPersonalnummer));
                                }
                            }
                        }
                        // Each record becomes a display row in the same context. Records whose
                        // conversion returns null are skipped and do not show in the grid.
                        foreach (AMAMOLOQSTKorrektur myQSTKorrekturDB in myListQSTKorrekturAlle) {
                            AALStrukQSTKorrektur myQSTKorrektur = AlleQSTKorrekturenLesenNachbearbeiten(myContextMandantLohn, myQSTKorrekturDB);
                            if (myQSTKorrektur != null) {
                                ListQSTKorrektur.Add(myQSTKorrektur);
                            }
                        }
                    }
                }
            } catch (Exception fEx) {
                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
            } finally {
                SetSelektierungAufErsteZeile();
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Builds one display row from a database record and returns null when the context or
        /// record is null. On an exception the error is logged and the row built so far is
        /// returned. It is null only if the failure came before the object was created.
        /// </summary>
        private AALStrukQSTKorrektur AlleQSTKorrekturenLesenNachbearbeiten(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrektur pQSTKorrektur) {
            int myFaktorMinus = -1;
            AALStrukQSTKorrektur myQSTKorrektur = null;

            try {
                if (pContextMandantLohn != null && pQSTKorrektur != null) {
                    myQSTKorrektur = new() {
                        QSTKorrekturID = pQSTKorrektur.AMAQKKorrekturID,
                        Mitarbeiter = pQSTKorrektur.Mitarbeiter,
                        QSTKorrekturJahr = pQSTKorrektur.AMAQKKorrekturJahr,
                        QSTKorrekturPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID,
                    };
                    // The period text is built only when both year and period ID are above zero;
                    // null values fail the comparison. With year Y and period description P it
                    // reads "Y - P". If the period is not found, the text stays unset.
                    if (pQSTKorrektur.AMAQKKorrekturJahr > 0 && pQSTKorrektur.AMAQKKorrekturPeriodeID > 0) {
                        AMAMOLOAbrechnungsPeriode myPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() {
                            AMAKJJahr = pQSTKorrektur.AMAQKKorrekturJahr.GetValueOrDefault(),
                            AMAAPPeriodeID = pQSTKorrektur.AMAQKKorrekturPeriodeID.GetValueOrDefault(),
                        }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                        if (myPeriode != null) {
                            myQSTKorrektur.QSTKorrekturPeriode = myQSTKorrektur.QSTKorrekturJahr + " - " + myPeriode.Bezeichnung;
                        }
                    }

                    // Only two message-type codes are mapped to resource texts; any other value
                    // leaves QSTKorrekturMeldungsTyp unset.
                    if (pQSTKorrektur.AMAQKKorrekturMeldungsTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturMeldungsTyp.Korrekturmeldung) {
                        myQSTKorrektur.QSTKorrekturMeldungsTyp = GalneLor.Resources.Resources.AOResource.TXT_Tarifmitteilung;
                    }
                    else if (pQSTKorrektur.AMAQKKorrekturMeldungsTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturMeldungsTyp.Bestaetigung) {
                        myQSTKorrektur.QSTKorrekturMeldungsTyp = GalneLor.Resources.Resources.AOResource.TXT_Korrektur_mit_Storno;
                    }

                    // The stored difference is shown with its sign flipped: 12.50 becomes -12.50
                    // and -7 becomes 7, while zero stays zero.
                    myQSTKorrektur.QSTKorrekturBetrag = pQSTKorrektur.AMAQKQSTBetragDifferenz;
                    if (myQSTKorrektur.QSTKorrekturBetrag != 0) {
                        myQSTKorrektur.QSTKorrekturBetrag = myFaktorMinus * myQSTKorrektur.QSTKorrekturBetrag;
                    }
                    myQSTKorrektur.QSTKorrekturBetragText = string.Empty;

                    // Null amounts count as 0. Old 300 and new 250 give a saldo of 50 and the
                    // "reduced" text followed by " 50". Old 250 and new 300 give the "increased"
                    // text with " 50". Equal amounts leave the text empty. The saldo is formatted
                    // with the current culture.
                    decimal mySaldo = Math.Abs(pQSTKorrektur.AMAQKQSTBetragAlt.GetValueOrDefault() - pQSTKorrektur.AMAQKQSTBetragNeu.GetValueOrDefault());
                    if ((pQSTKorrektur.AMAQKQSTBetragAlt.GetValueOrDefault()) > ((pQSTKorrektur.AMAQKQSTBetragNeu).GetValueOrDefault())) {
                        myQSTKorrektur.QSTKorrekturBetragText = GalneLor.Resources.Resources.AOResource.TXT_QSTAbzug_reduziert_sich + " " + mySaldo.ToString();
                    }
                    else if ((pQSTKorrektur.AMAQKQSTBetragAlt.GetValueOrDefault()) < ((pQSTKorrektur.AMAQKQSTBetragNeu).GetValueOrDefault())) {
                        myQSTKorrektur.QSTKorrekturBetragText = GalneLor.Resources.Resources.AOResource.TXT_QSTAbzug_erhoeht_sich + " " + mySaldo.ToString();
                    }

                    // A record without AMATRPID is labelled as manual capture; any value there
                    // selects the other source text.
                    if (!pQSTKorrektur.AMATRPID.HasValue) {
                        myQSTKorrektur.QSTKorrekturQuelle = GalneLor.Resources.Resources.AOResource.TXT_Manueller_Erfassung;
                    }
                    else {
                        myQSTKorrektur.QSTKorrekturQuelle = GalneLor.Resources.Resources.AOResource.TXT_ELM_Rueckmeldung_KSTV;
                    }

                    // The original database record is kept on the row. Edit, delete and the button
                    // caption read it later through AktuelleQSTKorrektur.
                    myQSTKorrektur.QSTKorrektur = pQSTKorrektur;
                    myQSTKorrektur.QSTKorrekturGrund = GetQSTMutationsGrund(pQSTKorrektur.ListQSTKorrekturenDetail);
                    myQSTKorrektur.QSTKorrekturStatus = GetQSTKorrekturenStatus(pContextMandantLohn, pQSTKorrektur);

                }
            } catch (Exception fEx) {
                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
            }
            return myQSTKorrektur;
        }

        /// <summary>
        /// Joins one text per detail entry, separated by ", ". The category picks the converter and
        /// suffix: Eintritt gives " (E)", Mutation " (M)", Austritt " (A)". Entries with other
        /// categories are skipped. For example, an entry detail with text X and a mutation detail
        /// with text Y give "X (E), Y (M)". A null list yields an empty string.
        /// </summary>
        private string GetQSTMutationsGrund(List<AMAMOLOQSTKorrekturDetail> pListQSTKorrekturDetail) {
            string myQSTMutationsGrund = string.Empty;
            string myQSTMutationsGrundHilf = string.Empty;
            try {
                if (pListQSTKorrekturDetail != null) {

                    foreach (AMAMOLOQSTKorrekturDetail myQSTMutationsCode in pListQSTKorrekturDetail) {
                        if (myQSTMutationsCode.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Eintritt) {
                            if (string.IsNullOrEmpty(myQSTMutationsGrundHilf)) {
                                myQSTMutationsGrundHilf = Convert.ToString(new AOLOQSTEMAEintritsGrundCodeToStringConverter().Convert(myQSTMutationsCode.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            }
                            else {
                                myQSTMutationsGrundHilf = myQSTMutationsGrundHilf + ", " + Convert.ToString(new AOLOQSTEMAEintritsGrundCodeToStringConverter().Convert(myQSTMutationsCode.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            }
                            myQSTMutationsGrundHilf = myQSTMutationsGrundHilf + " (E)";
                        }
                        else if (myQSTMutationsCode.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation) {
                            if (string.IsNullOrEmpty(myQSTMutationsGrundHilf)) {
                                myQSTMutationsGrundHilf = Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(myQSTMutationsCode.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            }
                            else {
                                myQSTMutationsGrundHilf = myQSTMutationsGrundHilf + ", " + Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(myQSTMutationsCode.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            }
                            myQSTMutationsGrundHilf = myQSTMutationsGrundHilf + " (M)";
                        }
                        else if (myQSTMutationsCode.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt) {
                            if (string.IsNullOrEmpty(myQSTMutationsGrundHilf)) {
                                myQSTMutationsGrundHilf = Convert.ToString(new AOLOQSTEMAAustrittsGrundCodeToStringConverter().Convert(myQSTMutationsCode.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            }
                            else {
                                myQSTMutationsGrundHilf = myQSTMutationsGrundHilf + ", " + Convert.ToString(new AOLOQSTEMAAustrittsGrundCodeToStringConverter().Convert(myQSTMutationsCode.AMAQKDKorrekturGrund, typeof(int), null, System.Globalization.CultureInfo.CurrentCulture));
                            }
                            myQSTMutationsGrundHilf = myQSTMutationsGrundHilf + " (A)";
                        }
                    }
                    myQSTMutationsGrund = myQSTMutationsGrundHilf;
                }
            } catch (Exception fEx) {
                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
            }
            return myQSTMutationsGrund;
        }

        /// <summary>
        /// Uses the same three fields as SetButtonAendernAnzeigen. With year, period ID and run
        /// number all present, the status names the run, for example run 3 in year Y with period P
        /// gives "&lt;Mit_Lohnlauf&gt; - 3 - Y P &lt;verarbeitet&gt;". If the period is not found,
        /// its description is left empty. If any of the three is missing, the status is the "ready
        /// for payroll" text. Null arguments return an empty string.
        /// </summary>
        private string GetQSTKorrekturenStatus(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOQSTKorrektur pQSTKorrektur) {
            string myStatus = string.Empty;
            try {
                if (pContextMandantLohn != null && pQSTKorrektur != null) {
                    if (pQSTKorrektur.AMAKJJahr.HasValue) {
                        if (pQSTKorrektur.AMAAPPeriodeID.HasValue) {
                            if (pQSTKorrektur.AMALKLaufNr.HasValue) {
                                string myZeitraum = string.Empty;
                                string myPeriodeBezeichnung = string.Empty;

                                AMAMOLOAbrechnungsPeriode myPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() {
                                    AMAKJJahr = pQSTKorrektur.AMAKJJahr.GetValueOrDefault(),
                                    AMAAPPeriodeID = pQSTKorrektur.AMAAPPeriodeID.GetValueOrDefault(),
                                }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                if (myPeriode != null) {
                                    myPeriodeBezeichnung = myPeriode.Bezeichnung;
                                }

                                myZeitraum = pQSTKorrektur.AMALKLaufNr.ToString() + " - " + pQSTKorrektur.AMAKJJahr.ToString() + " " + myPeriodeBezeichnung;

                                myStatus = GalneLor.Resources.Resources.AOResource.TXT_Mit_Lohnlauf + " - " + myZeitraum + " " + GalneLor.Resources.Resources.AOResource.TXT_verarbeitet;
                            }
                            else {
                                myStatus = GalneLor.Resources.Resources.AOResource.TXT_Bereit_Aufnahme_Lohnabrechnung;
                            }
                        }
                        else {
                            myStatus = GalneLor.Resources.Resources.AOResource.TXT_Bereit_Aufnahme_Lohnabrechnung;
                        }
                    }
                    else {
                        myStatus = GalneLor.Resources.Resources.AOResource.TXT_Bereit_Aufnahme_Lohnabrechnung;
                    }
                }
            } catch (Exception fEx) {
                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
            }
            return myStatus;
        }

        /// <summary>
        /// In display-only mode nothing changes, so the caption set by SetToolTipText stays.
        /// Otherwise a record with year, period ID and run number, which is already processed, gets
        /// the display caption; every other record gets the edit caption.
        /// </summary>
        private void SetButtonAendernAnzeigen(AMAMOLOQSTKorrektur pQSTKorrektur) {
            try {
                if (!NurAnzeigen) {
                    if (pQSTKorrektur != null) {
                        if (pQSTKorrektur.AMAKJJahr.HasValue) {
                            if (pQSTKorrektur.AMAAPPeriodeID.HasValue) {
                                if (pQSTKorrektur.AMALKLaufNr.HasValue) {
                                    ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen;
                                    ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen_Shortcut;
                                }
                                else {
                                    ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Aendern;
                                    ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Aendern_Shortcut;
                                }
                            }
                            else {
                                ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Aendern;
                                ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Aendern_Shortcut;
                            }
                        }
                        else {
                            ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Aendern;
                            ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Aendern_Shortcut;
                        }
                    }
                }
            } catch (Exception fEx) {
                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// The new row is appended at the end and not sorted into place. Its index, which is the
        /// last position, is sent so the view can focus it. A null record converts to null and adds
        /// nothing.
        /// </summary>
        public void AddMandantQSTInListe(AMAMOLOQSTKorrektur pQSTKorrektur) {
            using (AOMandantLohnContextCore myContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString)) {
                AOMandantLohnContextCore.CheckDbConnectionOpen(myContextMandantLohn);
                AALStrukQSTKorrektur myQSTKorrektur = AlleQSTKorrekturenLesenNachbearbeiten(myContextMandantLohn, pQSTKorrektur);
                if (myQSTKorrektur != null) {
                    ListQSTKorrektur.Add(myQSTKorrektur);
                    int myRowHandle = ListQSTKorrektur.IndexOf(myQSTKorrektur);

                    WeakReferenceMessenger.Default.Send(new AOMessage.SetFocusedRowUCQuellensteuerKorrekturenViewMessage(myRowHandle));
                }
            }
        }

        /// <summary>
        /// Finds the row by correction ID in a snapshot of the collection and replaces it at the
        /// same position, so sort order and index are kept. When no row matches, the index is -1
        /// and that value is still sent in the focus message.
        /// </summary>
        public void SetMandantQSTInListe(AMAMOLOQSTKorrektur pQSTKorrektur) {
            if (pQSTKorrektur != null && ListQSTKorrektur != null) {
                int myIndex = ListQSTKorrektur.ToList().FindIndex(f => f.QSTKorrekturID == pQSTKorrektur.AMAQKKorrekturID);
                if (myIndex >= 0) {
                    using (AOMandantLohnContextCore myContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString)) {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(myContextMandantLohn);
                        AALStrukQSTKorrektur myQSTKorrektur = AlleQSTKorrekturenLesenNachbearbeiten(myContextMandantLohn, pQSTKorrektur);
                        if (myQSTKorrektur != null) {
                            ListQSTKorrektur[myIndex] = myQSTKorrektur;
                        }
                    }
                }
                WeakReferenceMessenger.Default.Send(new AOMessage.SetFocusedRowUCQuellensteuerKorrekturenViewMessage(myIndex));
            }
        }

        /// <summary>
        /// The focus message is sent only when the grid has at least one row.
        /// </summary>
        private void SetSelektierungAufErsteZeile() {
            if (ListQSTKorrektur.Count > 0) {
                WeakReferenceMessenger.Default.Send(new AOMessage.SetFocusedOnGridRowUCQuellensteuerKorrekturenViewMessage(0));
            }
        }

        /// <summary>
        /// Starts from write access so rights that changed since the last load take effect. Only
        /// the display-only activity code for this permission object switches the view to
        /// read-only; any other result keeps write access. The inverse flag is updated last so both
        /// stay consistent.
        /// </summary>
        private void SetNurAnzeigen() {
            NurAnzeigen = false;
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601055) == GalneLor.Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen) {
                NurAnzeigen = true;
            }
            NurAnzeigenInvers = !NurAnzeigen;
        }

        private void SetFocus() {

        }

        private void SetTitel() {
            try {
                Text = GalneLor.Resources.Resources.AOResource.TXT_Quellensteuer_Korrekturen_verwaltung_Titel;
            } catch (Exception fEx) {
                AALGlobalLog.Write(TraceLevel.Error, fEx.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Despite its name this sets the default edit/display button caption from the read-only
        /// flag. A later row selection may override it through SetButtonAendernAnzeigen, but only
        /// when not in read-only mode.
        /// </summary>
        private void SetToolTipText() {
            if (NurAnzeigen) {
                ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen;
                ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen_Shortcut;
            }
            else {
                ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Aendern;
                ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Aendern_Shortcut;
            }
        }

        /// <summary>
        /// Empties both lists; the filter list is the same instance, so OnLoaded refills it because
        /// its count is then zero. It then removes the four explicit registrations plus any others
        /// on this recipient's Messenger before deactivating the recipient.
        /// </summary>
        public void AOCleanup() {
            ListQSTKorrektur.Clear();
            ListQSTKorrekturAnzeigefilter.Clear();

            WeakReferenceMessenger.Default.Unregister<AOMessage.SetOrAddInListUCQuellensteuerKorrekturenViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<AOMessage.OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<AOMessage.OnChangedLOUCQuellensteuerKorrekturenViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<AOMessage.OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);

            Messenger.UnregisterAll(this);

            base.OnDeactivated();
        }
        #endregion

    }
}
