/*
 * Backs a user-list screen with an observable list of user records read from the application
 * database, the selected user, and display texts and flags that the view binds to. On load, it
 * reads all users, works out a read-only flag from the logged-in user's security group, and picks
 * button and context-menu texts from that flag. The new and change commands send a record to the
 * detail view through WeakReferenceMessenger, and later messages back to this class update or
 * append the list entry. AktuellerBenutzer is the shared state: it controls whether change and
 * delete can run, and it decides which row an incoming update replaces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using GalneLor.Resources.Resources;

namespace GalneLor.BelnoLor.ViewModel
{
    public class UCBenutzerViewModel : ObservableRecipient
    {

        /// <summary>
        /// Konstruktor methode
        /// </summary>
        public UCBenutzerViewModel()
        {

            // Registering with the weak messenger does not keep this view model alive. The handler
            // uses the recipient r rather than capturing this. A settings-change message reapplies
            // the font and texts.
            WeakReferenceMessenger.Default.Register<UCBenutzerViewModel, OnChangedUCBenutzerEinstellungenViewModelMessage>(this, (r, m) =>
            {
                r.OnChangedBenutzerEinstellung();
            });

            // Update replaces the row of the currently selected user, while Add appends a new row.
            // Any other ListAction value is ignored.
            WeakReferenceMessenger.Default.Register<UCBenutzerViewModel, SetOrAddInListUCBenutzerViewModelMessage>(this, (r, m) =>
            {
                MessageEnumListAction ListAction = m.ListAction;
                if (ListAction == MessageEnumListAction.Update)
                {
                    r.SetBenutzerInListe(m.Benutzer);
                }
                else if (ListAction == MessageEnumListAction.Add)
                {
                    r.AddBenutzerInListe(m.Benutzer);
                }
            });

            LoadedCommand = new RelayCommand(OnLoaded);
            GridMouseDoubleClickCommand = new RelayCommand(AendernExecute);
            AktualisierenCommand = new RelayCommand(Aktualisieren);
            // Change and delete have CanExecute checks that are re-queried whenever
            // AktuellerBenutzer changes. New can always run.
            NeuCommand = new RelayCommand(NeuExecute, NeuCanExecute);
            AendernCommand = new RelayCommand(AendernExecute, AendernCanExecute);
            LoeschenCommand = new RelayCommand(LoeschenExecute, LoechenCanExecute);
        }

        #region Command/Msg methods


        /// <summary>
        /// Loaded UC
        /// </summary>
        private void OnLoaded()
        {
            AALGlobal.SetMouseCursorToWait();

            // The font is applied before the data is read, so the grid is styled from the first
            // render.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

            AlleBenutzerLesen();
            // SetNurAnzeigen must run before SetToolTipText, because the texts are chosen from
            // NurAnzeigen.
            SetNurAnzeigen();
            SetToolTipText();

            AALGlobal.SetMouseCursorToNull();
        }

        /// <summary>
        /// Aktualisieren
        /// </summary>
        private void Aktualisieren()
        {
            AlleBenutzerLesen();

            // After reloading, the view is asked to focus the element named "tableViewBenutzer".
            // The returned message object is not used.
            SetFocusEelementUCBenutzerViewModelMessage SetFocusRecipient = WeakReferenceMessenger.Default.Send<SetFocusEelementUCBenutzerViewModelMessage>(new SetFocusEelementUCBenutzerViewModelMessage("tableViewBenutzer"));
        }

        /// <summary>
        /// Neue Benutzer erfassen
        /// </summary>
        private void NeuExecute()
        {
            // The main view model is first asked to show the detail view, and only then is it sent
            // a fresh empty user to fill in. The new record reaches this list only through a later
            // Add message.
            LoadLockContentUCMainBenutzerViewModelMessage LLCUMainRecipient = WeakReferenceMessenger.Default.Send<LoadLockContentUCMainBenutzerViewModelMessage>(new LoadLockContentUCMainBenutzerViewModelMessage("showBenutzerDetail"));

            AAPMOBenutzer NeuAAPMOBenutzer = new AAPMOBenutzer();
            SetDatenBenutzerDetailUCBenutzerDetailViewModelMessage Recipient = WeakReferenceMessenger.Default.Send<SetDatenBenutzerDetailUCBenutzerDetailViewModelMessage>(new SetDatenBenutzerDetailUCBenutzerDetailViewModelMessage(NeuAAPMOBenutzer));
            NeuAAPMOBenutzer = null;

        }

        /// <summary>
        /// Check neu kann ausgefüht werden
        /// </summary>
        public bool NeuCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Benutzer ändern
        /// </summary>
        private void AendernExecute()
        {
            // The double-click command has no CanExecute check, so this null test is the only
            // guard when it fires without a selection.
            if (AktuellerBenutzer != null)
            {
                LoadLockContentUCMainBenutzerViewModelMessage LLCUMainRecipient = WeakReferenceMessenger.Default.Send<LoadLockContentUCMainBenutzerViewModelMessage>(new LoadLockContentUCMainBenutzerViewModelMessage("showBenutzerDetail"));

                // The detail view gets the selected user. When the matching Update message comes
                // back, it replaces whatever row is selected at that moment.
                SetDatenBenutzerDetailUCBenutzerDetailViewModelMessage SetDatenRecipient = WeakReferenceMessenger.Default.Send<SetDatenBenutzerDetailUCBenutzerDetailViewModelMessage>(new SetDatenBenutzerDetailUCBenutzerDetailViewModelMessage(AktuellerBenutzer));
            }
        }

        /// <summary>
        /// Check Bearbeiten kann ausgeführt werden
        /// </summary>
        public bool AendernCanExecute()
        {
            if (AktuellerBenutzer != null)
            {
                return true;
            }
            return false;
        }

       /// <summary>
       /// Check Löeschen kann ausgeführt werden
       /// </summary>
        public bool LoechenCanExecute()
        {
            if (AktuellerBenutzer != null)
            {

                // Admin users cannot be deleted. Because this assignment raises PropertyChanged,
                // anything bound to EnabledAdminBenutzer follows the selection each time the
                // command is re-queried. With no selection the flag keeps its last value, but the
                // result is false anyway.
                if (AktuellerBenutzer.AAPBEBenutzerTyp == (int)AAPMOBenutzer.AAPMOBenutzerTyp.Admin)
                {
                    EnabledAdminBenutzer = false;
                }

                else
                {
                    EnabledAdminBenutzer = true;
                }
            }
            return (AktuellerBenutzer != null && EnabledAdminBenutzer);
        }

        /// <summary>
        /// Lösche Benutzer 
        /// </summary>
        private void LoeschenExecute()
        {
            // The dialog defaults to No, and only Yes leads to the deletion.
            if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Benutzer_Loeschen_Text, AOResource.MSG_Box_Benutzer_Loeschen_Titel,
            MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                try
                {

                    // A new context is opened for this one operation and is disposed by the using
                    // block.
                    using (AOApplikationContextCore DBContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        AOApplikationContextCore.CheckDbConnectionOpen(DBContext);
                        AAPDBBenutzer.Loeschen(DBContext, AktuellerBenutzer);
                        DBContext.SaveChanges();
                        // The list entry is removed only after SaveChanges returns. If any step
                        // throws, the list stays unchanged and the error is logged.
                        ListBenutzer.Remove(AktuellerBenutzer);
                    }
                }
                catch (Exception Ex)
                {
                    // GetBaseException logs the innermost exception, which is usually the database
                    // error itself.
                    AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
                }
            }

            // Focus returns to the grid whether the user confirmed, cancelled, or the deletion
            // failed.
            SetFocusEelementUCBenutzerViewModelMessage SetFocusRecipient = WeakReferenceMessenger.Default.Send<SetFocusEelementUCBenutzerViewModelMessage>(new SetFocusEelementUCBenutzerViewModelMessage("tableViewBenutzer"));
        }
        #endregion


        #region private methods

        /// <summary>
        /// Neue Benutzer in Liste setzen
        /// </summary>
        public void SetBenutzerInListe(AAPMOBenutzer pBenutzer)
        {
            // Records whose ID is 0 or negative are ignored.
            if (pBenutzer.AAPBEBenutzerID > 0)
            {
                // This looks up the position of the selected user, not of pBenutzer. For example,
                // if the selected row is at index 3, that row is removed, pBenutzer is inserted at
                // 3, and row 3 is focused. If the selection is not in the list, IndexOf gives -1
                // and nothing changes.
                int IndexOf = ListBenutzer.IndexOf(AktuellerBenutzer);
                if (IndexOf >= 0)
                {
                    ListBenutzer.RemoveAt(IndexOf);
                    ListBenutzer.Insert(IndexOf, pBenutzer);

                    SetFocusedRowUCBenutzerViewModelMessage SetFocusedRowRecipient = WeakReferenceMessenger.Default.Send<SetFocusedRowUCBenutzerViewModelMessage>(new SetFocusedRowUCBenutzerViewModelMessage(IndexOf));
                }
            }
        }

        /// <summary>
        /// Neue Benutzer in Liste einfügen
        /// </summary>
        public void AddBenutzerInListe(AAPMOBenutzer Benutzer)
        {
            ListBenutzer.Add(Benutzer);

            // IndexOf returns the first matching position. If an equal item is already in the
            // list, focus goes to that earlier row rather than to the new last one.
            int indexOf = ListBenutzer.IndexOf(Benutzer);
            SetFocusedRowUCBenutzerViewModelMessage SetFocusedRowRecipient = WeakReferenceMessenger.Default.Send<SetFocusedRowUCBenutzerViewModelMessage>(new SetFocusedRowUCBenutzerViewModelMessage(indexOf));
        }

        /// <summary>
        /// Setzt rechtten Benutzer
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Both flags are reset before the permission check, so a repeated call starts from the
            // editable state.
            NurAnzeigen = false;
            EnabledAdminBenutzer = true;
            // Value throws InvalidOperationException if the logged-in user has no security group.
            Int32 SGId = AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value; 

           
            // This reads the activity code this group has. Only SELECT makes the screen read-only;
            // any other code leaves editing enabled.
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode Role   = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(SGId, 10, 100000, 100020);

                if (Role == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.SELECT)
                {
                    NurAnzeigen = true;
                }
            }

        /// <summary>
        /// Setzt Tooltip Text
        /// </summary>
        private void SetToolTipText()
        {
            if (NurAnzeigen == true)
            {
                // In read-only mode, the change button and menu entry are relabelled to display,
                // and the same command opens the detail view.
                ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
                ContextMenuHeaderAendernAnzeigen = AOResource.TXT_Benutzer_Anzeigen;
            }
            else
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
                ContextMenuHeaderAendernAnzeigen = AOResource.TXT_Benutzer_Aendern;
            }
        }

        /// <summary>
        /// Alle Benutzer holen
        /// </summary>
        private void AlleBenutzerLesen()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                using (AOApplikationContextCore DBContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    AOApplikationContextCore.CheckDbConnectionOpen(DBContext);

                    // The old collection is emptied first, then replaced by the new one from
                    // SelectAll. If SelectAll throws, the grid is left showing an empty list and
                    // the error is logged.
                    ListBenutzer.Clear();

                    ListBenutzer = AAPDBBenutzer.SelectAll(DBContext);

                    // This runs inside the using block, after the new list is assigned, so the
                    // focus request refers to the fresh rows.
                    SetSelektierungAufErsteZeile();
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                // The cursor is reset even when reading fails. Because of this, OnLoaded's own
                // wait cursor is already cleared before the permission check runs.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Setzt die Selektierung auf die 1. Zeile
        /// </summary>
        private void SetSelektierungAufErsteZeile()
        {
            // An empty list sends no focus request, because there is no row 0 to select.
            if (ListBenutzer.Count > 0)
            {
                SetFocusedOnGridRowUCBenutzerViewModelMessage SetFocusedOnGridRowRecipient = WeakReferenceMessenger.Default.Send<SetFocusedOnGridRowUCBenutzerViewModelMessage>(new SetFocusedOnGridRowUCBenutzerViewModelMessage(0));
            }
        }

        /// <summary>
        /// Wechsel auf geänderte Benutzer-Einstellungen
        /// </summary>
        private void OnChangedBenutzerEinstellung()
        {
            // These are re-read from the global configuration and resources, so the screen
            // reflects the changed user settings without a reload.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

            SetToolTipText();
            ContextMenuHeaderNeu = AOResource.TXT_Benutzer_Neuerfassen;
            ContextMenuHeaderLoeschen = AOResource.TXT_Benutzer_Loeschen;
        }
        #endregion

        #region public properties

        public const string AktuellerBenutzerPropertyName = nameof(AktuellerBenutzer);
        /// <summary>
        /// This starts as an empty object rather than null. So change and delete report that they
        /// can run until the grid sets a selection or null.
        /// </summary>
        private AAPMOBenutzer _aktuellerBenutzer = new AAPMOBenutzer();
        public AAPMOBenutzer AktuellerBenutzer
        {
            get => _aktuellerBenutzer;
            set
            {
                // Setting the same instance again raises no notification and does not re-query the
                // commands.
                if (_aktuellerBenutzer == value)
                {
                    return;
                }

                AAPMOBenutzer oldValue = new AAPMOBenutzer();
                oldValue = _aktuellerBenutzer;

                _aktuellerBenutzer = value;
                OnPropertyChanged(AktuellerBenutzerPropertyName);

                // This re-queries the commands, which also recomputes EnabledAdminBenutzer for the
                // new selection through LoechenCanExecute.
                LoeschenCommand.NotifyCanExecuteChanged();
                AendernCommand.NotifyCanExecuteChanged();
            }
        }

        public const string FocusedRowHandlePropertyName = nameof(FocusedRowHandle);
        /// <summary>
        /// This is bound to the grid's focused row. The code shown here only reads and writes it
        /// through the binding.
        /// </summary>
        private int _focusedRowHandle = 0;
        public Int32 FocusedRowHandle
        {
            get => _focusedRowHandle;
            set
            {
                if (_focusedRowHandle == value)
                {
                    return;
                }
                _focusedRowHandle = value;
                OnPropertyChanged(FocusedRowHandlePropertyName);
            }
        }

        public const string ListBenutzerPropertyName = nameof(ListBenutzer);
        /// <summary>
        /// AlleBenutzerLesen replaces the whole collection, so the setter's notification is what
        /// makes the grid bind to the new instance.
        /// </summary>
        private ObservableCollection<AAPMOBenutzer> _listBenutzer = new ObservableCollection<AAPMOBenutzer>();
        public ObservableCollection<AAPMOBenutzer> ListBenutzer
        {
            get => _listBenutzer;
            set
            {
                if (_listBenutzer == value)
                {
                    return;
                }
                _listBenutzer = value;
                OnPropertyChanged(ListBenutzerPropertyName);
            }
        }

        public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
        /// <summary>
        /// True only when the permission lookup returns SELECT. It drives the texts chosen in
        /// SetToolTipText.
        /// </summary>
        private bool _nurAnzeigen = false;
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

        public const string EnabledAdminBenutzerPropertyName = nameof(EnabledAdminBenutzer);
        /// <summary>
        /// Written both by SetNurAnzeigen and by LoechenCanExecute. It is false while an admin user
        /// is selected.
        /// </summary>
        private bool _enabledAdminBenutzer = true;
        public bool EnabledAdminBenutzer
        {
            get => _enabledAdminBenutzer;
            set
            {
                if (_enabledAdminBenutzer == value)
                {
                    return;
                }
                _enabledAdminBenutzer = value;
                OnPropertyChanged(EnabledAdminBenutzerPropertyName);
            }
        }

        public const string ButtonTextAendernAnzeigenPropertyName = nameof(ButtonTextAendernAnzeigen);
        /// <summary>
        /// Stays empty until SetToolTipText runs during loading or after a settings change.
        /// </summary>
        private string _ButtonTextAendernAnzeigen = "";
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

        public const string ContextMenuHeaderNeuPropertyName = nameof(ContextMenuHeaderNeu);
        /// <summary>
        /// Taken from resources at construction, and set again whenever the user settings change.
        /// </summary>
        private string _contextMenuHeaderNeu = AOResource.TXT_Benutzer_Neuerfassen;
        public string ContextMenuHeaderNeu
        {
            get => _contextMenuHeaderNeu;
            set
            {
                if (_contextMenuHeaderNeu == value)
                {
                    return;
                }
                _contextMenuHeaderNeu = value;
                OnPropertyChanged(ContextMenuHeaderNeuPropertyName);
            }
        }

        public const string ContextMenuHeaderAendernAnzeigenPropertyName = nameof(ContextMenuHeaderAendernAnzeigen);
        private string _contextMenuHeaderAendernAnzeigen = "";
        public string ContextMenuHeaderAendernAnzeigen
        {
            get => _contextMenuHeaderAendernAnzeigen;
            set
            {
                if (_contextMenuHeaderAendernAnzeigen == value)
                {
                    return;
                }
                _contextMenuHeaderAendernAnzeigen = value;
                OnPropertyChanged(ContextMenuHeaderAendernAnzeigenPropertyName);
            }
        }

        public const string ContextMenuHeaderLoeschenPropertyName = nameof(ContextMenuHeaderLoeschen);
        private string _contextMenuHeaderLoeschen = AOResource.TXT_Benutzer_Loeschen;
        public string ContextMenuHeaderLoeschen
        {
            get => _contextMenuHeaderLoeschen;
            set
            {
                if (_contextMenuHeaderLoeschen == value)
                {
                    return;
                }
                _contextMenuHeaderLoeschen = value;
                OnPropertyChanged(ContextMenuHeaderLoeschenPropertyName);
            }
        }

        public const string FontFamilyPropertyName = nameof(FontFamily);
        /// <summary>
        /// Filled from the global user configuration when the screen loads and when settings
        /// change.
        /// </summary>
        private string _fontFamily = "";
        public string FontFamily
        {
            get => _fontFamily;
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

        #region public relaycommand

        /// <summary>
        /// Each command has a private setter and is assigned once in the constructor.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand GridMouseDoubleClickCommand { get; private set; }
        public RelayCommand<IList> SelectionChangedCommand { get; private set; }

        public RelayCommand AktualisierenCommand { get; private set; }
        public RelayCommand NeuCommand { get; private set; }
        public RelayCommand AendernCommand { get; private set; }
        public RelayCommand LoeschenCommand { get; private set; }
       

        #endregion

    }
}
