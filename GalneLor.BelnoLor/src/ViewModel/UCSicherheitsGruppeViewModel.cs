/*
 * Drives a list view of security groups: it loads all groups from the database, tracks the
 * selected group, and opens detail, permission and delete actions for it. The view triggers
 * LoadedCommand, which sets the font, fills the list, works out whether the current user may only
 * view, and then sets button and menu texts to match. Other view models talk to it through
 * WeakReferenceMessenger, either by sending update or add messages for a group or by announcing
 * changed user settings. In return it sends messages that swap the main content area, pass the
 * chosen group to the detail or permission view, and set grid focus. Each database access opens
 * its own short-lived AOApplikationContextCore from the global connection string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;

using GalneLor.Model;
using GalneLor.Global;
using GalneLor.Datenbank;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Input;

using DevExpress.Xpf.WindowsUI;

namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// ViewModel des UCSicherheitsGruppe's.
    /// </summary>
    public class UCSicherheitsGruppeViewModel : ObservableRecipient
    {
        #region Defintionsbereich

        #region Klassenvariablen

        /// <summary>
        /// Each property has a public name constant next to its backing field, and the setters pass
        /// that constant to OnPropertyChanged.
        /// </summary>
        public const string ListSicherheitsGruppePropertyName = nameof(ListSicherheitsGruppe);
        private ObservableCollection<AAPMOSicherheitsGruppe> _listSicherheitsGruppe = new ObservableCollection<AAPMOSicherheitsGruppe>();

        public const string AktuelleSicherheitsGruppePropertyName = nameof(AktuelleSicherheitsGruppe);
        /// <summary>
        /// Starts as an empty object rather than null, so the change, delete and permission
        /// commands can run before any row has been selected.
        /// </summary>
        private AAPMOSicherheitsGruppe _aktuelleSicherheitsGruppe = new AAPMOSicherheitsGruppe();

        public const string FocusedRowHandlePropertyName = nameof(FocusedRowHandle);
        /// <summary>
        /// Holds the grid row handle bound from the view; no method in this class reads or writes
        /// it.
        /// </summary>
        private int _focusedRowHandle = 0;

        public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
        private bool _nurAnzeigen = false;

        public const string ButtonTextAendernAnzeigenPropertyName = nameof(ButtonTextAendernAnzeigen);
        /// <summary>
        /// Stays empty until SetToolTipText fills it from resources during OnLoaded or after a
        /// settings change.
        /// </summary>
        private string _buttonTextAendernAnzeigen = "";

        public const string ButtonTextBerechtigungAendernAnzeigenPropertyName = nameof(ButtonTextBerechtigungAendernAnzeigen);
        private string _buttonTextBerechtigungAendernAnzeigen = "";

        public const string ContextMenuHeaderNeuPropertyName = nameof(ContextMenuHeaderNeu);
        /// <summary>
        /// Set straight from resources; OnChangedBenutzerEinstellung assigns it again so the
        /// current resource value is shown.
        /// </summary>
        private string _contextMenuHeaderNeu = AOResource.TXT_SicherheitsGruppe_Neuerfassen;

        public const string ContextMenuHeaderAendernAnzeigenPropertyName = nameof(ContextMenuHeaderAendernAnzeigen);
        /// <summary>
        /// Empty until SetToolTipText picks the view or change wording based on NurAnzeigen.
        /// </summary>
        private string _contextMenuHeaderAendernAnzeigen = "";

        public const string ContextMenuHeaderLoeschenPropertyName = nameof(ContextMenuHeaderLoeschen);
        private string _contextMenuHeaderLoeschen = AOResource.TXT_SicherheitsGruppe_Loeschen;

        public const string ContextMenuHeaderBerechtigungenAendernAnzeigenPropertyName = nameof(ContextMenuHeaderBerechtigungenAendernAnzeigen);
        private string _contextMenuHeaderBerechtigungenAendernAnzeigen = "";

        public const string FontFamilyPropertyName = nameof(FontFamily);
        private string _fontFamily = "";

        #endregion
        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public UCSicherheitsGruppeViewModel()
        {
            //Register für die verschiedenen Nachrichten
            WeakReferenceMessenger.Default.Unregister<OnChangedUCBenutzerEinstellungenViewModelMessage>(this);
            // The handler ignores both the recipient and the message content and only reapplies
            // font and texts; a weak registration lets this instance be collected without an
            // explicit unregister.
            WeakReferenceMessenger.Default.Register<OnChangedUCBenutzerEinstellungenViewModelMessage>(this, (r, m) =>
            {
                OnChangedBenutzerEinstellung();
            });

            WeakReferenceMessenger.Default.Unregister<SetOrAddInListUCSicherheitsGruppeViewModelMessage>(this);
            // One message type carries both updates and additions; ListAction decides which list
            // method handles the group it carries.
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCSicherheitsGruppeViewModelMessage>(this, (r, m) =>
            {
                // Any ListAction value other than Update or Add is ignored.
                if (m.ListAction == MessageEnumListAction.Update)
                {
                    SetSicherheitsGruppeInListe(m.SicherheitsGruppe);
                }
                else if (m.ListAction == MessageEnumListAction.Add)
                {
                    AddSicherheitsGruppeInListe(m.SicherheitsGruppe);
                }
            });

            //Befehlseinrichten
            LoadedCommand = new RelayCommand(OnLoaded);
            // Double-click calls AendernExecute directly, bypassing AendernCanExecute, which is
            // why AendernExecute does its own null check.
            GridMouseDoubleClickCommand = new RelayCommand(AendernExecute);
            AktualisierenCommand = new RelayCommand(Aktualisieren);
            // NeuCanExecute always returns true, so creating a new group is never disabled.
            NeuCommand = new RelayCommand(NeuExecute, NeuCanExecute);
            AendernCommand = new RelayCommand(AendernExecute, AendernCanExecute);
            // Both this command and BerechtigungCommand are enabled by the same condition, a
            // non-null AktuelleSicherheitsGruppe.
            LoeschenCommand = new RelayCommand(LoeschenExecute, LoechenCanExecute);
            BerechtigungCommand = new RelayCommand(BerechtigungExecute, BerechtigungCanExecute);
        }
        #endregion
        #region Propertys

        /// <summary>
        /// Enthällt die Liste der Sicherheitsgruppen
        /// </summary>
        public ObservableCollection<AAPMOSicherheitsGruppe> ListSicherheitsGruppe
        {
            get => _listSicherheitsGruppe;
            set
            {
                // Assigning the same collection instance returns without a notification, so the
                // grid is only rebound when a different collection arrives.
                if (_listSicherheitsGruppe == value)
                {
                    return;
                }
                _listSicherheitsGruppe = value;
                OnPropertyChanged(ListSicherheitsGruppePropertyName);
            }
        }
        /// <summary>
        /// Aktuelle angezeigte Datensatz
        /// </summary>
        public AAPMOSicherheitsGruppe AktuelleSicherheitsGruppe
        {
            get => _aktuelleSicherheitsGruppe;
            set
            {
                // Assigning the current instance again returns early and skips the notifications
                // and command refresh below.
                if (_aktuelleSicherheitsGruppe == value)
                {
                    return;
                }
                AAPMOSicherheitsGruppe letzteAusgewaehlteSicherheitsGruppe = new AAPMOSicherheitsGruppe();
                letzteAusgewaehlteSicherheitsGruppe = _aktuelleSicherheitsGruppe;
                _aktuelleSicherheitsGruppe = value;
                OnPropertyChanged(AktuelleSicherheitsGruppePropertyName);
                // These three commands depend on whether a group is selected, so their CanExecute
                // is re-evaluated on every selection change to update button state.
                LoeschenCommand.NotifyCanExecuteChanged();
                AendernCommand.NotifyCanExecuteChanged();
                BerechtigungCommand.NotifyCanExecuteChanged();
            }
        }
        /// <summary>
        /// Verwaltung des aktiven Datensatzes im Grid
        /// </summary>
        public int FocusedRowHandle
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
        /// <summary>
        /// Nur-Anzeige
        /// </summary>
        public bool NurAnzeigen
        {
            get => _nurAnzeigen;
            set
            {
                if (_nurAnzeigen == value)
                {
                    return;
                }
                // Read by SetToolTipText, so it must be set before the texts are chosen.
                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        /// <summary>
        /// Text des Button Ändern, abhängig von der Berechtigung
        /// </summary>
        public string ButtonTextAendernAnzeigen
        {
            get => _buttonTextAendernAnzeigen;
            set
            {
                // String comparison is by content, so assigning an equal resource text again
                // raises no PropertyChanged.
                if (_buttonTextAendernAnzeigen == value)
                {
                    return;
                }
                _buttonTextAendernAnzeigen = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
            }
        }
        /// <summary>
        /// Text des Button Berechtigungen, abhängig von der Berechtigung
        /// </summary>
        public string ButtonTextBerechtigungAendernAnzeigen
        {
            get => _buttonTextBerechtigungAendernAnzeigen;
            set
            {
                if (_buttonTextBerechtigungAendernAnzeigen == value)
                {
                    return;
                }
                _buttonTextBerechtigungAendernAnzeigen = value;
                OnPropertyChanged(ButtonTextBerechtigungAendernAnzeigenPropertyName);
            }
        }

        /// <summary>
        /// Header in der Context Menu für Neu
        /// </summary>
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
        /// <summary>
        /// Header in der Context Menu für Ändern und Anzeigen, abhängig von der Berechtigung
        /// </summary>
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
        /// <summary>
        /// Header in der Context Menu für Löschen
        /// </summary>
        public string ContextMenuHeaderLoeschen
        {
            get
            {
                return _contextMenuHeaderLoeschen;
            }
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
        /// <summary>
        /// Header in der Context Menu für Berechtigungen Ändern und Anzeigen, abhängig von der Berechtigung
        /// </summary>
        public string ContextMenuHeaderBerechtigungenAendernAnzeigen
        {
            get => _contextMenuHeaderBerechtigungenAendernAnzeigen;
            set
            {
                if (_contextMenuHeaderBerechtigungenAendernAnzeigen == value)
                {
                    return;
                }
                _contextMenuHeaderBerechtigungenAendernAnzeigen = value;
                OnPropertyChanged(ContextMenuHeaderBerechtigungenAendernAnzeigenPropertyName);
            }
        }

        /// <summary>
        /// Schriftart
        /// </summary>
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
                // Bound by the view; it is refreshed from the global user configuration on load
                // and whenever user settings change.
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }
        #endregion
        #region Befehle

        /// <summary>
        /// Starten bei geladenem View
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Befehl doppelklick auf der Gridrow
        /// </summary>
        public RelayCommand GridMouseDoubleClickCommand { get; private set; }
        /// <summary>
        /// Grid SelectionChanged
        /// </summary>
        public RelayCommand<IList> SelectionChangedCommand { get; private set; }
        /// <summary>
        /// Aktualisieren
        /// </summary>
        public RelayCommand AktualisierenCommand { get; private set; }
        /// <summary>
        /// Neu
        /// </summary>
        public RelayCommand NeuCommand { get; private set; }
        /// <summary>
        /// Ändern
        /// </summary>
        public RelayCommand AendernCommand { get; private set; }
        /// <summary>
        /// Löschen
        /// </summary>
        public RelayCommand LoeschenCommand { get; private set; }
        /// <summary>
        /// Berechtigung
        /// </summary>
        public RelayCommand BerechtigungCommand { get; private set; }
        #endregion

        #endregion

        #region Ausführbereich

        #region Private Methoden

        /// <summary>
        /// Funktion OnLoad
        /// </summary>
        private void OnLoaded()
        {
            // AlleSicherheitsGruppenLesen resets the cursor in its own finally block, so the steps
            // after it run with a normal cursor until the final reset.
            AALGlobal.SetMouseCursorToWait();

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            // The list is loaded before the permission check; SetNurAnzeigen must run before
            // SetToolTipText because the texts depend on NurAnzeigen.
            AlleSicherheitsGruppenLesen();
            SetNurAnzeigen();
            SetToolTipText();

            AALGlobal.SetMouseCursorToNull();

        }
        /// <summary>
        /// Aktualisierung der Liste
        /// </summary>
        private void Aktualisieren()
        {
            AlleSicherheitsGruppenLesen();
            // Reloads the list, then asks the view to move keyboard focus to the element named
            // tableViewSicherheitsGruppe.
            WeakReferenceMessenger.Default.Send<SetFocusEelementUCSicherheitsGruppeViewModelMessage>(new SetFocusEelementUCSicherheitsGruppeViewModelMessage("tableViewSicherheitsGruppe"));
        }
        /// <summary>
        /// Neu Sicherheitsgruppe
        /// </summary>
        private void NeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            // The content area is switched to the detail view first, and then the detail view
            // model gets the data it should show.
            WeakReferenceMessenger.Default.Send<LoadLockContentUCMainBenutzerViewModelMessage>(new LoadLockContentUCMainBenutzerViewModelMessage("showSicherheitsGruppeDetail"));
            AAPMOSicherheitsGruppe SelAAPMOSicherheitsGruppe = new AAPMOSicherheitsGruppe();
            // A fresh, empty group is sent so the detail view starts as a new entry rather than
            // editing the selected one.
            WeakReferenceMessenger.Default.Send<SetDatenSicherheitsGruppeDetailUCSicherheitsGruppeDetailViewModelMessage>(new SetDatenSicherheitsGruppeDetailUCSicherheitsGruppeDetailViewModelMessage(SelAAPMOSicherheitsGruppe));
            SelAAPMOSicherheitsGruppe = null;
            AALGlobal.SetMouseCursorToNull();
        }
        /// <summary>
        /// Könnend die Sicherheitsgruppe neu erfasst werden
        /// </summary>
        /// <returns></returns>
        public bool NeuCanExecute()
        {
            return true;
        }
        /// <summary>
        /// Ändern Sicherheitsgruppe
        /// </summary>
        private void AendernExecute()
        {
            // Guard needed because the double-click command reaches this method without a
            // CanExecute check.
            if (AktuelleSicherheitsGruppe != null)
            {
                AALGlobal.SetMouseCursorToWait();
                WeakReferenceMessenger.Default.Send<LoadLockContentUCMainBenutzerViewModelMessage>(new LoadLockContentUCMainBenutzerViewModelMessage("showSicherheitsGruppeDetail"));
                // Passes the selected instance itself, not a copy, to the detail view model.
                WeakReferenceMessenger.Default.Send<SetDatenSicherheitsGruppeDetailUCSicherheitsGruppeDetailViewModelMessage>(new SetDatenSicherheitsGruppeDetailUCSicherheitsGruppeDetailViewModelMessage(AktuelleSicherheitsGruppe));
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Können die Sicherheitsgruppe geändert werden
        /// </summary>
        /// <returns></returns>
        public bool AendernCanExecute()
        {
            // True for any non-null selection, including the empty object the field starts with.
            if (AktuelleSicherheitsGruppe != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Können die Sicherheitsgruppe belöscht werden
        /// </summary>
        /// <returns></returns>
        public bool LoechenCanExecute()
        {
            if (AktuelleSicherheitsGruppe != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Löschen Sicherheitsgruppe
        /// </summary>
        private void LoeschenExecute()
        {
            // Nothing is deleted unless the user confirms with Yes; on No only the focus message
            // at the end is sent.
            if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_SicherheitsGruppe_Loeschen_Text, AOResource.MSG_Box_SicherheitsGruppe_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                AALGlobal.SetMouseCursorToWait();
                string strResult = string.Empty;
                using (var context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    AOApplikationContextCore.CheckDbConnectionOpen(context);
                    // Loeschen returns an empty string on success or a message text explaining why
                    // the group was not deleted.
                    strResult = AAPDBSicherheitsGruppe.Loeschen(context, AktuelleSicherheitsGruppe);
                    // SaveChanges runs whatever Loeschen returned, before the result is checked.
                    context.SaveChanges();
                }
                AALGlobal.SetMouseCursorToNull();
                // The local list is only updated on success; on failure the message from Loeschen
                // is shown as a warning and the row stays.
                if (string.IsNullOrEmpty(strResult))
                {
                    ListSicherheitsGruppe.Remove(AktuelleSicherheitsGruppe);
                }
                else
                {
                    AALGlobal.SetMouseCursorToNull();
                    WinUIMessageBox.Show(Application.Current.MainWindow, strResult, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            // Sent whether or not the deletion was confirmed or succeeded, so focus always returns
            // to the grid.
            WeakReferenceMessenger.Default.Send<SetFocusEelementUCSicherheitsGruppeViewModelMessage>(new SetFocusEelementUCSicherheitsGruppeViewModelMessage("tableViewSicherheitsGruppe"));
        }
        /// <summary>
        /// Können die Berechtigungen für diese Sicherheitsgruppe mutiert werden
        /// </summary>
        /// <returns></returns>
        public bool BerechtigungCanExecute()
        {
            // Same rule as AendernCanExecute and LoechenCanExecute: any non-null selection enables
            // the command.
            if (AktuelleSicherheitsGruppe != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Berechtigungen Ändern dieser Sicherheitsgruppe
        /// </summary>
        private void BerechtigungExecute()
        {
            if (AktuelleSicherheitsGruppe != null)
            {
                AALGlobal.SetMouseCursorToWait();
                // Switches the main area to the permission view, then sends the selected group so
                // its tree can be loaded.
                WeakReferenceMessenger.Default.Send<LoadLockContentUCMainBenutzerViewModelMessage>(new LoadLockContentUCMainBenutzerViewModelMessage("showBerechtigungsDetail"));
                WeakReferenceMessenger.Default.Send<LoadTreeViewUCBerechtigungViewModelMessage>(new LoadTreeViewUCBerechtigungViewModelMessage(AktuelleSicherheitsGruppe));
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Diese Funktion prüft ob der aktuelle Benutzer nur anzeigen kann. Wenn dies so ist, dann kommt NurAnzeigen auf True und kann z.B. den Button Ändern auf Anzeigen setzten
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Reset to false first, so a repeated call never keeps an older view-only state.
            NurAnzeigen = false;
            // Fetches the current user's activity code for one fixed permission object, using the
            // user's security group ID cast to int; only the code Anzeigen makes the view
            // read-only.
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode ActivityCode = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, 10, 100000, 100010);
            if (ActivityCode == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
            }
        }
        /// <summary>
        /// Aktulasiert den ToolTip abhängig von der Berechtigung
        /// </summary>
        private void SetToolTipText()
        {
            // The button text for permissions is the same in both branches; the change and
            // permission context menu headers switch between view and change wording.
            if (NurAnzeigen == true)
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
                ButtonTextBerechtigungAendernAnzeigen = AOResource.BUT_Berechtigung;
                ContextMenuHeaderAendernAnzeigen = AOResource.TXT_SicherheitsGruppe_Anzeigen;
                ContextMenuHeaderBerechtigungenAendernAnzeigen = AOResource.TXT_Berechtigungen_Anzeigen;
            }
            else
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
                ButtonTextBerechtigungAendernAnzeigen = AOResource.BUT_Berechtigung;
                ContextMenuHeaderAendernAnzeigen = AOResource.TXT_SicherheitsGruppe_Aendern;
                ContextMenuHeaderBerechtigungenAendernAnzeigen = AOResource.TXT_Berechtigungen_Verwalten;

            }
        }
        /// <summary>
        /// Laden der  Liste der Sicherheitsgruppen
        /// </summary>
        private void AlleSicherheitsGruppenLesen()
        {
            // The cursor is reset in finally, so it is restored even when loading fails.
            AALGlobal.SetMouseCursorToWait();
            try
            {
                using (var context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    AOApplikationContextCore.CheckDbConnectionOpen(context);
                    // The old collection is emptied before being replaced, so anything still
                    // holding the old instance sees it empty; the assignment then raises a
                    // notification only if SelectAll returns a different instance.
                    ListSicherheitsGruppe.Clear();
                    // The false argument is passed unchanged to SelectAll; its meaning is defined
                    // there.
                    ListSicherheitsGruppe = AAPDBSicherheitsGruppe.SelectAll(context, false);
                }
                // Only reached when loading succeeds; after an exception no row is focused.
                SetSelektierungAufErsteZeile();
            }
            catch (Exception ex)
            {
                // Errors are only logged, not shown to the user; if SelectAll throws, the list has
                // already been cleared and stays empty.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Setzt den FocusedRowHandle auf die erste Zeile
        /// </summary>
        private void SetSelektierungAufErsteZeile()
        {
            // An empty list sends no focus message, since there is no row 0 to focus.
            if (ListSicherheitsGruppe.Count > 0)
            {
                // Row 0 is requested by message because focus is set by the view, not through
                // FocusedRowHandle.
                WeakReferenceMessenger.Default.Send<SetFocusedOnGridRowUCSicherheitsGruppeViewModelMessage>(new SetFocusedOnGridRowUCSicherheitsGruppeViewModelMessage(0));
            }

        }
        /// <summary>
        /// Im ListSicherheitsGruppe wird die Sicherheitsgruppe einkopiert (Update)
        /// </summary>
        /// <param name="SicherheitsGruppe"></param>
        public void SetSicherheitsGruppeInListe(AAPMOSicherheitsGruppe SicherheitsGruppe)
        {
            // Groups with an ID of zero or less are ignored, so an update message for a group that
            // has not been saved yet changes nothing.
            if (SicherheitsGruppe.AAPSGSicherheitsGrID > 0)
            {
                // The position is looked up from the currently selected group, not the incoming
                // one: if the selection is at index 3, the entry at 3 is replaced and focus goes
                // to row 3; if the selection is not in the list, IndexOf gives -1 and nothing
                // happens.
                int index = ListSicherheitsGruppe.IndexOf(AktuelleSicherheitsGruppe);
                if (index >= 0)
                {
                    ListSicherheitsGruppe.RemoveAt(index);
                    // RemoveAt followed by Insert at the same index keeps the row order and raises
                    // collection change events for both steps.
                    ListSicherheitsGruppe.Insert(index, SicherheitsGruppe);
                    WeakReferenceMessenger.Default.Send<SetFocusedRowUCSicherheitsGruppeViewModelMessage>(new SetFocusedRowUCSicherheitsGruppeViewModelMessage(index));
                }
            }
        }
        /// <summary>
        /// Im ListSicherheitsGruppe wird die Sicherheitsgruppe eingefügt (Add)
        /// </summary>
        /// <param name="SicherheitsGruppe"></param>
        public void AddSicherheitsGruppeInListe(AAPMOSicherheitsGruppe SicherheitsGruppe)
        {
            ListSicherheitsGruppe.Add(SicherheitsGruppe);
            // IndexOf returns the first item equal to the new one; in a list of four distinct
            // groups the new one normally lands at and reports index 4.
            int index = ListSicherheitsGruppe.IndexOf(SicherheitsGruppe);
            // Asks the view to focus the new row; unlike the update path there is no ID check, so
            // unsaved groups are added too.
            WeakReferenceMessenger.Default.Send<SetFocusedRowUCSicherheitsGruppeViewModelMessage>(new SetFocusedRowUCSicherheitsGruppeViewModelMessage(index));
        }
        /// <summary>
        /// Wenn diese Funktion aufgerufen wird, dann aktualisiere gewisse Eigenschaften
        /// </summary>
        private void OnChangedBenutzerEinstellung()
        {
            // Called from the settings-change message; it reapplies the font and all texts from
            // the current configuration and resources.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            // Reuses the existing NurAnzeigen value rather than checking permissions again.
            SetToolTipText();
            // These two headers do not depend on permissions, so they are only reassigned here and
            // in their field initializers.
            ContextMenuHeaderNeu = AOResource.TXT_SicherheitsGruppe_Neuerfassen;
            ContextMenuHeaderLoeschen = AOResource.TXT_SicherheitsGruppe_Loeschen;
        }

        #endregion

        #endregion
    }
}
