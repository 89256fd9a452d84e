/*
 * Backs a WPF dialog where a user assigns wage types (AMAMOLOLohnart) to the company's pre-entry
 * list for the current calendar year and saves that list. On load it reads the company's assigned
 * rows and the wage types from SelectAllNotInUnternehmen from the client database. It also
 * switches to display-only mode when the user's permission check returns Nein, and builds the
 * caption text. The two collections work as a pair: assigning turns selected wage types from
 * ListAuswahlLohnart into new rows in ListUnternehmenLA, and removing a row puts its wage type
 * back into ListAuswahlLohnart. Every edit sets MDataChanged, and saving needs that flag, a
 * successful read and edit permission. The view is closed by sending a close message through the
 * messenger.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// View model behind the dialog, exposing commands and properties for binding. Through
    /// IAOCleanup it detaches itself from the messenger in AOCleanup.
    /// </summary>
    public class UCVorerfassungUnternehmenLAViewModel : ObservableRecipient, IAOCleanup
    {
        #region Constructor

        /// <summary>
        /// Only creates the commands and reads no data, so the save command stays disabled until
        /// LoadedCommand has run a successful read.
        /// </summary>
        public UCVorerfassungUnternehmenLAViewModel()
        {

            #region Command

            LoadedCommand = new RelayCommand(OnLoaded);
            // Whether saving is allowed is re-checked from the MDataChanged setter and after every
            // read of the company rows.
            SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute);

            UnternehmenLohnartZuteilenCommand = new RelayCommand(UnternehmenLohnartZuteilenExecute, UnternehmenLohnartZuteilenCanExecute);
            UnternehmenLohnartEntfernenCommand = new RelayCommand(UnternehmenLohnartEntfernenExecute, UnternehmenLohnartEntfernenCanExecute);
            UnternehmenLohnartRefreshCommand = new RelayCommand(UnternehmenLohnartRefreshExecute, UnternehmenLohnartRefreshCanExecute);
            UnternehmenLohnartUebernehmenCommand = new RelayCommand(UnternehmenLohnartUebernehmenExecute, UnternehmenLohnartUebernehmenCanExecute);

            // Any cell edit in the grid marks the data as changed, whatever the new value is and
            // even if it equals the old one.
            CellValueChangingCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChanging);
            // Bound to OnRowUpdated, whose body is empty.
            RowUpdatedCommand = new RelayCommand<RowEventArgs>(OnRowUpdated);

            #endregion
        }

        #endregion

        #region Properties

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        public RelayCommand UnternehmenLohnartZuteilenCommand { get; private set; }
        public RelayCommand UnternehmenLohnartEntfernenCommand { get; private set; }
        public RelayCommand UnternehmenLohnartRefreshCommand { get; private set; }
        public RelayCommand UnternehmenLohnartUebernehmenCommand { get; private set; }

        public RelayCommand<CellValueChangedEventArgs> CellValueChangingCommand { get; private set; }
        public RelayCommand<RowEventArgs> RowUpdatedCommand { get; private set; }



        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Holds a new Window until the view assigns one. The setter only raises change
        /// notification.
        /// </summary>
        private Window _startOwnerWindow = new Window();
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



        public const string MDataChangedPropertyName = "MDataChanged";
        private bool _mDataChanged = false;
        /// <summary>
        /// Central dirty flag. Its setter re-queries SpeichernCommand so the save button follows
        /// the flag without any further call.
        /// </summary>
        public bool MDataChanged
        {
            get
            {
                return _mDataChanged;
            }

            set
            {
                if (_mDataChanged == value)
                {
                    return;
                }

                _mDataChanged = value;
                OnPropertyChanged(MDataChangedPropertyName);
                SpeichernCommand.NotifyCanExecuteChanged();
            }
        }



        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;
        public string Titel
        {
            get
            {
                return _titel;
            }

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
        private string _text = string.Empty;
        public string Text
        {
            get
            {
                return _text;
            }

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
        private bool _nurAnzeigen = false;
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



        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers = false;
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



        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Initialised from the user configuration when the view model is built. OnLoaded reads the
        /// same setting again, so a change made between construction and loading is picked up.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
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


        public const string EingabeIstGesperrtPropertyName = "EingabeIstGesperrt";
        private bool? _eingabeIstGesperrt = false;
        /// <summary>
        /// Nullable, but the only assignment, in SetNurAnzeigen, copies NurAnzeigen, so it is
        /// always true or false after loading.
        /// </summary>
        public bool? EingabeIstGesperrt
        {
            get
            {
                return _eingabeIstGesperrt;
            }

            set
            {
                if (_eingabeIstGesperrt == value)
                {
                    return;
                }

                _eingabeIstGesperrt = value;
                OnPropertyChanged(EingabeIstGesperrtPropertyName);
            }
        }



        public const string ListAuswahlLohnartPropertyName = "ListAuswahlLohnart";
        /// <summary>
        /// Pool of wage types offered for assignment. Each read replaces the whole collection.
        /// Assigning removes entries from it, and removing a company row adds the wage type back.
        /// </summary>
        private ObservableCollection<AMAMOLOLohnart> _listAuswahlLohnart = new ObservableCollection<AMAMOLOLohnart>();
        public ObservableCollection<AMAMOLOLohnart> ListAuswahlLohnart
        {
            get
            {
                return _listAuswahlLohnart;
            }

            set
            {
                if (_listAuswahlLohnart == value)
                {
                    return;
                }

                _listAuswahlLohnart = value;
                OnPropertyChanged(ListAuswahlLohnartPropertyName);
            }
        }



        public const string ListSelectionLAPropertyName = "ListSelectionLA";
        private List<AMAMOLOLohnart> _listSelectionLA = new List<AMAMOLOLohnart>();
        /// <summary>
        /// A plain List with no change notification, so only assigning a new list raises
        /// PropertyChanged and re-queries UnternehmenLohnartUebernehmenCommand. Adding items to the
        /// existing list in place leaves the button state as it was.
        /// </summary>
        public List<AMAMOLOLohnart> ListSelectionLA
        {
            get
            {
                return _listSelectionLA;
            }

            set
            {
                if (_listSelectionLA == value)
                {
                    return;
                }

                _listSelectionLA = value;
                OnPropertyChanged(ListSelectionLAPropertyName);

                UnternehmenLohnartUebernehmenCommand.NotifyCanExecuteChanged();
            }
        }



        public const string ListUnternehmenLAPropertyName = "ListUnternehmenLA";
        private ObservableCollection<AMAMOLOMandantVorerfassungLA> _listUnternehmenLA = new ObservableCollection<AMAMOLOMandantVorerfassungLA>();
        public ObservableCollection<AMAMOLOMandantVorerfassungLA> ListUnternehmenLA
        {
            get
            {
                return _listUnternehmenLA;
            }

            set
            {
                if (_listUnternehmenLA == value)
                {
                    return;
                }

                _listUnternehmenLA = value;
                OnPropertyChanged(ListUnternehmenLAPropertyName);
            }
        }



        public const string UnternehmenLASelectedItemPropertyName = "UnternehmenLASelectedItem";
        private AMAMOLOMandantVorerfassungLA? _unternehmenLASelectedItem = null;
        /// <summary>
        /// Besides holding the grid selection, the setter decides whether the quantity/base and
        /// rate cells may take focus for the selected row.
        /// </summary>
        public AMAMOLOMandantVorerfassungLA? UnternehmenLASelectedItem
        {
            get
            {
                return _unternehmenLASelectedItem;
            }

            set
            {
                if (_unternehmenLASelectedItem == value)
                {
                    return;
                }

                _unternehmenLASelectedItem = value;
                OnPropertyChanged(UnternehmenLASelectedItemPropertyName);

                // When the selection is null or has no Lohnart, both focus flags keep their
                // previous values. The remove command is still re-queried below in every case.
                if (_unternehmenLASelectedItem != null && _unternehmenLASelectedItem.Lohnart != null)
                {
                    if (NurAnzeigen == true)
                    {
                        AllowFocusMengeBasis = false;
                        AllowFocusAnsatz = false;
                    }
                    else
                    {
                        // AOUTools.EingabeGesperrt gives the lock flags for the wage type, and
                        // focus is allowed where a field is not locked. Example:
                        // IsBasisMengeGesperrt false and IsAnsatzGesperrt true give
                        // AllowFocusMengeBasis true and AllowFocusAnsatz false.
                        AALStrukLohnartzeile g = AOUTools.EingabeGesperrt(_unternehmenLASelectedItem.Lohnart);
                        AllowFocusMengeBasis = !g.IsBasisMengeGesperrt;
                        AllowFocusAnsatz = !g.IsAnsatzGesperrt;
                    }
                }

                UnternehmenLohnartEntfernenCommand.NotifyCanExecuteChanged();
            }
        }



        public const string AllowFocusMengeBasisPropertyName = "AllowFocusMengeBasis";
        private bool _allowFocusMengeBasis = false;
        public bool AllowFocusMengeBasis
        {
            get
            {
                return _allowFocusMengeBasis;
            }

            set
            {
                if (_allowFocusMengeBasis == value)
                {
                    return;
                }

                _allowFocusMengeBasis = value;
                OnPropertyChanged(AllowFocusMengeBasisPropertyName);
            }
        }



        public const string AllowFocusAnsatzPropertyName = "AllowFocusAnsatz";
        private bool _allowFocusAnsatz = false;
        public bool AllowFocusAnsatz
        {
            get
            {
                return _allowFocusAnsatz;
            }

            set
            {
                if (_allowFocusAnsatz == value)
                {
                    return;
                }

                _allowFocusAnsatz = value;
                OnPropertyChanged(AllowFocusAnsatzPropertyName);
            }
        }



        public const string AllowFocusBetragPropertyName = "AllowFocusBetrag";
        private bool _allowFocusBetrag = false;
        public bool AllowFocusBetrag
        {
            get
            {
                return _allowFocusBetrag;
            }

            set
            {
                if (_allowFocusBetrag == value)
                {
                    return;
                }

                _allowFocusBetrag = value;
                OnPropertyChanged(AllowFocusBetragPropertyName);
            }
        }

        #endregion

        #region Command-Methoden

        /// <summary>
        /// The order matters. Both lists are read first, then the dirty flag is cleared, so a
        /// reload never starts out dirty. After that come permission, caption and cursor reset.
        /// </summary>
        private void OnLoaded()
        {
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            AlleUnternehmenLALesen();
            AlleLohnartFuerAuswahlLesen();
            MDataChanged = false;
            // Runs after the reads. The NurAnzeigen setter does not re-query any command, so
            // button states only change when something else triggers a re-check.
            SetNurAnzeigen();
            SetTitel();
            SetFocus();
        }

        private void OnCellValueChanging(CellValueChangedEventArgs pParameter)
        {
            MDataChanged = true;
        }

        private void OnRowUpdated(RowEventArgs pParameter)
        {

        }



        /// <summary>
        /// Saving replaces every company wage-type row of the current calendar year: all rows of
        /// that year are deleted and the whole of ListUnternehmenLA is inserted again, in one
        /// transaction. Only after a successful save is the dialog closed with ActionNo.
        /// </summary>
        private void SpeichernExecute()
        {
            // The wait cursor is set before the database work, and the finally block restores it
            // whether the save succeeds or fails.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                    // Every write below belongs to this transaction. The deletions are flushed
                    // with their own SaveChanges before the inserts are tracked.
                    using var transaction = context.Database.BeginTransaction();

                    // Löschen
                    AMADBLOMandantVorerfassungLA.Loeschen(context, AALGlobal.GLLOKalenderJahr);
                    // The delete and the inserts run in one transaction. If an insert or a
                    // SaveChanges throws, nothing is committed and the year's old rows stay.
                    context.SaveChanges();

                    // Speichern
                    foreach (AMAMOLOMandantVorerfassungLA eintrag in ListUnternehmenLA)
                    {
                        // Each row in the collection is inserted as it stands, including rows that
                        // were loaded and not edited, because the year's rows were all deleted
                        // above.
                        AMADBLOMandantVorerfassungLA.Insert(context, eintrag);
                    }
                    context.SaveChanges();
                    // MDataChanged is cleared only after the commit, so the save button stays
                    // enabled if the commit throws.
                    transaction.Commit();

                    // Flag zurücksetzen
                    MDataChanged = false;
                }
            }
            catch (Exception ex)
            {
                // The base exception is logged in full, and only its message is shown. The caption
                // uses Text, the value SetTitel built.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                WinUIMessageBox.Show(Application.Current.MainWindow, ex.GetBaseException().Message, Text, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                // Returning here skips the close message after the try block.
                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }

            // The close message is sent only after a successful save. After a failed save the view
            // stays open with the edits.
            Messenger.Send(new CloseWIVorerfassungUnternehmenLAView(MessageEnumCloseAction.ActionNo));
        }



        private bool _unternehmenLAGelesen = false;

        /// <summary>
        /// Saving needs three things: the company rows were read without error, the user is not in
        /// display-only mode, and there are unsaved edits. Example: if the last read threw,
        /// _unternehmenLAGelesen is false and saving stays disabled even when MDataChanged is true.
        /// </summary>
        public bool SpeichernCanExecute()
        {
            if (_unternehmenLAGelesen == false)
            {
                return false;
            }

            if (NurAnzeigen == true)
            {
                return false;
            }

            return MDataChanged;
        }



        /// <summary>
        /// Closes without a prompt and without saving, so edits held only in ListUnternehmenLA are
        /// discarded.
        /// </summary>
        private void AbbruchExecute()
        {
            Messenger.Send(new CloseWIVorerfassungUnternehmenLAView(MessageEnumCloseAction.ActionNo));
        }



        private bool UnternehmenLohnartZuteilenCanExecute()
        {
            if (NurAnzeigen == true)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only asks the view, by message, to activate the wage-type selection. Rows are actually
        /// moved by UnternehmenLohnartUebernehmenExecute.
        /// </summary>
        private void UnternehmenLohnartZuteilenExecute()
        {
            Messenger.Send(new SetActivateLohnartenAuswahlUCVorerfassungUnternehmenLAViewMessage());
        }



        /// <summary>
        /// Removing needs edit permission and a selected row. A selected row without a Lohnart
        /// passes this check, but the execute method then does nothing.
        /// </summary>
        private bool UnternehmenLohnartEntfernenCanExecute()
        {
            if (NurAnzeigen == true)
            {
                return false;
            }

            if (UnternehmenLASelectedItem != null)
            {
                return true;
            }

            return false;
        }

        private void UnternehmenLohnartEntfernenExecute()
        {
            if (UnternehmenLASelectedItem != null && UnternehmenLASelectedItem.Lohnart != null)
            {
                // Asks for confirmation with No as the default button. The text is formatted with
                // the wage-type number of the selected row.
                MessageBoxResult result = WinUIMessageBox.Show(
                                                                Application.Current.MainWindow,
                                                                string.Format(AOResource.MSG_Box_Lohnartenzuteilung_Entfernen_Text, UnternehmenLASelectedItem.Lohnart.AMALALohnartNr.ToString()),
                                                                AOResource.MSG_Box_Lohnartenzuteilung_Entfernen_Titel,
                                                                MessageBoxButton.YesNo,
                                                                MessageBoxImage.Question,
                                                                MessageBoxResult.No);
                if (result == MessageBoxResult.Yes)
                {
                    try
                    {
                        // Builds a one-element list from the current selection, so the loop below
                        // handles exactly that one row.
                        List<AMAMOLOMandantVorerfassungLA> _listTemp = new List<AMAMOLOMandantVorerfassungLA>();
                        _listTemp.Add(UnternehmenLASelectedItem);

                        foreach (AMAMOLOMandantVorerfassungLA eintrag in _listTemp)
                        {
                            AMAMOLOLohnart la = eintrag.Lohnart;
                            // Puts the wage type back into the selection pool so it can be
                            // assigned again.
                            ListAuswahlLohnart.Add(la);
                        }

                        if (UnternehmenLASelectedItem != null)
                        {
                            // Removes the row only from the in-memory collection. The database
                            // stays unchanged until the next save.
                            ListUnternehmenLA.Remove(UnternehmenLASelectedItem);
                            MDataChanged = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure is only logged. The user sees no message, and the dirty flag
                        // may not have been set.
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    }
                }
            }
        }



        private bool UnternehmenLohnartRefreshCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Reads both lists again and so discards edits that were not saved. MDataChanged is not
        /// reset, so saving stays enabled if it was before and would write the freshly read rows.
        /// </summary>
        private void UnternehmenLohnartRefreshExecute()
        {
            AlleUnternehmenLALesen();
            AlleLohnartFuerAuswahlLesen();
        }



        /// <summary>
        /// Assigning needs edit permission and a non-empty ListSelectionLA. A null list counts the
        /// same as an empty one.
        /// </summary>
        private bool UnternehmenLohnartUebernehmenCanExecute()
        {
            if (NurAnzeigen == true)
            {
                return false;
            }

            if (ListSelectionLA == null || ListSelectionLA.Count == 0)
            {
                return false;
            }

            return true;
        }

        private void UnternehmenLohnartUebernehmenExecute()
        {
            // The loop runs over a copy of ListSelectionLA, so it is not disturbed if that list
            // changes while rows are removed from the pool.
            foreach (AMAMOLOLohnart eintrag in new List<AMAMOLOLohnart>(ListSelectionLA))
            {
                AMAMOLOMandantVorerfassungLA _objVorerfassungLA = new AMAMOLOMandantVorerfassungLA();
                // Each new row belongs to the current calendar year and carries both the wage-type
                // number and the Lohnart object, which the focus logic in the selection setter
                // reads.
                _objVorerfassungLA.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                _objVorerfassungLA.AMALALohnartNr = eintrag.AMALALohnartNr;
                _objVorerfassungLA.Lohnart = eintrag;

                ListUnternehmenLA.Add(_objVorerfassungLA);
                // Taking the wage type out of the pool stops it from being assigned twice.
                ListAuswahlLohnart.Remove(eintrag);
            }

            // The flag is set even when the loop added nothing.
            MDataChanged = true;
        }

        #endregion

        #region private Methods

        private void InitData()
        {
        }

        /// <summary>
        /// Starts in edit mode and switches to display-only only when the permission lookup returns
        /// Nein. Any other result keeps editing enabled. The numeric arguments are passed through
        /// as they stand.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;

            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode _berechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 602000, 602010);
            if (_berechtigung == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Nein)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }

            EingabeIstGesperrt = NurAnzeigen;
        }

        private void SetTitel()
        {
            try
            {
                // When a calendar year exists, Text becomes the wage-type resource text, " - ",
                // and the year text. Otherwise it is the year text alone. On an exception the
                // error is logged and Text keeps its previous value.
                AALStrukKalenderjahr _struk = AOUTools.SetKalenderjahrText();

                if (_struk.KalenderjahrVorhanden == true)
                {
                    Text = AOResource.TXT_Lohnarten + " - " + _struk.KalenderjahrText;
                }
                else
                {
                    Text = _struk.KalenderjahrText;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Only restores the default mouse cursor. Focus is set nowhere else in this method.
        /// </summary>
        private void SetFocus() => AALGlobal.SetMouseCursorToNull();

        /// <summary>
        /// Loads the active company rows for the current calendar year and records whether the read
        /// succeeded, which SpeichernCanExecute depends on.
        /// </summary>
        private void AlleUnternehmenLALesen()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(context);

                    // Empties the collection instance currently bound before it is replaced by the
                    // freshly read one.
                    ListUnternehmenLA.Clear();
                    ListUnternehmenLA = AMADBLOMandantVorerfassungLA.SelectAllNurAktivInclude(context, AALGlobal.GLLOKalenderJahr);
                    _unternehmenLAGelesen = true;
                }
            }
            catch (Exception ex)
            {
                // After a failed read, saving is blocked until a later read succeeds. Any rows
                // already in the collection stay there.
                _unternehmenLAGelesen = false;
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                // Runs after success and after failure alike: the save button is re-checked, the
                // first row is focused if rows exist, and the cursor is restored.
                SpeichernCommand.NotifyCanExecuteChanged();
                SetSelektierungAufErsteZeileLA();
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Reads the wage types offered for assignment for the current year. The pool is cleared
        /// first, so after a failed read it stays empty and the error is only logged.
        /// </summary>
        private void AlleLohnartFuerAuswahlLesen()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                ListAuswahlLohnart.Clear();

                using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    ListAuswahlLohnart = AMADBLOLohnart.SelectAllNotInUnternehmen(context, AALGlobal.GLLOKalenderJahr);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Asks the view to focus grid row index 0, but only when ListUnternehmenLA has at least
        /// one row.
        /// </summary>
        private void SetSelektierungAufErsteZeileLA()
        {
            if (ListUnternehmenLA != null && ListUnternehmenLA.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridLohnartRowUCVorerfassungUnternehmenLAViewMessage(0));
            }
        }

        #endregion

       #region AO Methods

        /// <summary>
        /// InitData does nothing. After it, every messenger registration of this instance is
        /// removed and ObservableRecipient's OnDeactivated runs.
        /// </summary>
        public void AOCleanup()
        {
            InitData();
            this.Messenger.UnregisterAll(this);
            this.OnDeactivated();
        }

       #endregion
    }
}
