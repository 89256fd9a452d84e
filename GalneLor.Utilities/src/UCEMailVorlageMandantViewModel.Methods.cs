/*
 * Runs the mail-template list screen. Command and message handlers call these methods, which read,
 * delete and flag templates through short-lived mandant database contexts and keep
 * ListEMailVorlage in step with the database. OnLoaded registers the messenger handlers and sets
 * read-only mode from the user's permission. It then loads the list if it is empty and fills in
 * the title and button texts; SetNurAnzeigen has to run before SetToolTipText, because the button
 * texts depend on NurAnzeigen. Templates are created and edited in a modal detail window, and grid
 * focus is moved by sending messages that carry a row index.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;

namespace GalneLor.Utilities
{
    public partial class UCEMailVorlageMandantViewModel : IAOCleanup
    {
        /// <summary>
        /// True when the last detail window was opened for a new template, false when it was opened
        /// for an existing one. It is set just before each StartEMailVorlageDetail call and passed
        /// to it as the argument.
        /// </summary>
        bool MEMailVorlageNeuModus = true;

        /// <summary>
        /// OnLoaded
        /// </summary>
        private void OnLoaded()
        {
            // WeakReferenceMessenger throws if the same recipient registers twice for one message
            // type. Unregistering first lets OnLoaded run again each time the view is loaded.
            WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this, (r, m) =>
            {
                // Both messages lead to the same full reload, followed by focus on the first row.
                OnChangedLOAlleDatenNeuLesen();
            });

            WeakReferenceMessenger.Default.Unregister<RefreshMailVorlagenUCEMailVorlageMandantViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<RefreshMailVorlagenUCEMailVorlageMandantViewModelMessage>(this, (r, m) =>
            {
                OnChangedLOAlleDatenNeuLesen();
            });

            // Reads the font from the user configuration again on every load, so a change made
            // after construction is picked up; the field initializer reads it only once.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

            SetNurAnzeigen();
            // Only a load that finds an empty list queries the database; later loads keep the
            // current list and selection. If the query returned no rows, every load queries again.
            if (ListEMailVorlage.Count == 0)
            {
                AlleEMailVorlagenLesen();
            }

            SetTitel();

            SetToolTipText();

            AALGlobal.SetMouseCursorToNull();
        }

        #region EMailVorlage

        /// <summary>
        /// Aktualisieren EMailVorlage
        /// </summary>
        private void EMailVorlageAktualisierenExecute()
        {
            AlleEMailVorlagenLesen();
            // Focus is reset to the first row after the reload; nothing is sent when the reload
            // left the list empty.
            SetSelektierungAufErsteEMailVorlage();
        }

        /// <summary>
        /// Set Selektierung auf die Erste Mail Vorlage
        /// </summary>
        private void SetSelektierungAufErsteEMailVorlage()
        {
            if (ListEMailVorlage != null && ListEMailVorlage.Count > 0)
            {
                // Row index 0 is the first grid row.
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridUCEMailVorlageMandantViewMessage(0));
            }
        }

        /// <summary>
        /// Aktualisieren EMailVorlage
        /// </summary>
        public bool EMailVorlageAktualisierenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Neu EMailVorlage
        /// </summary>
        private void EMailVorlageNeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // With true, StartEMailVorlageDetail passes null as the start template, so the
                // detail window starts without a template.
                MEMailVorlageNeuModus = true;
                StartEMailVorlageDetail(MEMailVorlageNeuModus);
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, not shown; the finally block resets the cursor
                // either way.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Neu EMailVorlage
        /// </summary>
        private bool EMailVorlageNeuCanExecute()
        {
            // Read-only users cannot create templates.
            if (NurAnzeigen == true)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Änder EMailVorlage
        /// </summary>
        private void EMailVorlageAendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                if (AktuelleEMailVorlage != null)
                {
                    // The selected template is read again from the database only to check that it
                    // still exists; the detail window still receives the in-memory selection. If
                    // another session deleted the row, SelectOne returns null and the not-found
                    // message appears instead of the editor.
                    AMAMOMandantEMailVorlage? fMandantEMailVorlageAlt = default;
                    using (AOMandantLohnContextCore tDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(tDBContext);
                        fMandantEMailVorlageAlt = AMADBMandantEMailVorlage.SelectOne(tDBContext, AktuelleEMailVorlage);
                    }

                    if (fMandantEMailVorlageAlt != null)
                    {
                        MEMailVorlageNeuModus = false;
                        StartEMailVorlageDetail(MEMailVorlageNeuModus);
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Änder EMailVorlage
        /// </summary>
        public bool EMailVorlageAendernCanExecute()
        {
            // Ignores NurAnzeigen, so read-only users can still open the selection; SetToolTipText
            // then labels this action as display.
            if (AktuelleEMailVorlage != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Löschen EMailVorlage
        /// </summary>
        private void EMailVorlageLoeschenExecute()
        {
            if (AktuelleEMailVorlage != null)
            {
                // One context spans the existence check, the confirmation dialog, the deletion and
                // SaveChanges. This block has no exception handling of its own, so the SelectOne
                // call is not wrapped.
                using (AOMandantLohnContextCore tDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(tDBContext);
                    AMAMOMandantEMailVorlage? tMandantEMailVorlageAlt = AMADBMandantEMailVorlage.SelectOne(tDBContext, AktuelleEMailVorlage);
                    if (tMandantEMailVorlageAlt != null)
                    {
                        // The dialog's default button is No, so only an explicit Yes deletes.
                        if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_EMail_Vorlage_Loeschen_Text, AOResource.MSG_Box_EMail_Vorlage_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                        {
                            try
                            {
                                AALGlobal.SetMouseCursorToWait();
                                // Loeschen returns a result whose Message is empty on success.
                                // SaveChanges runs before that result is checked, and a non-empty
                                // Message keeps the row in the list and is shown as a warning.
                                var fAALStrukTest = AMADBMandantEMailVorlage.Loeschen(tDBContext, AktuelleEMailVorlage);
                                tDBContext.SaveChanges();
                                if (string.IsNullOrEmpty(fAALStrukTest.Message))
                                {
                                    // Removing the object from the ObservableCollection updates
                                    // the grid without a reload.
                                    ListEMailVorlage.Remove(AktuelleEMailVorlage);
                                }
                                else
                                {
                                    // Resets the cursor before the modal warning opens; the
                                    // finally block resets it again.
                                    AALGlobal.SetMouseCursorToNull();
                                    WinUIMessageBox.Show(Application.Current.MainWindow, fAALStrukTest.Message, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                            }
                            catch (Exception ex)
                            {
                                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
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
        }

        /// <summary>
        /// Löschen EMailVorlage
        /// </summary>
        public bool EMailVorlageLoeschenCanExecute()
        {
            // Deleting requires both edit permission and a selection.
            if (NurAnzeigen == true)
            {
                return false;
            }

            if (AktuelleEMailVorlage != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// DefaultAktiv EMailVorlage
        /// </summary>
        private void EMailVorlageDefaulAktivSetzenExecute()
        {
            // Makes the selected template the only default among templates with the same
            // AMAMEVVorlagenTyp; templates of other types are untouched. Only rows whose flag
            // actually changes are sent to Update. For example, if three templates of one type
            // have flags true, false, false and the third is selected, the first becomes false and
            // the third becomes true. That gives two Updates followed by a single SaveChanges.
            try
            {
                if (AktuelleEMailVorlage != null)
                {
                    if (ListEMailVorlage != null && ListEMailVorlage.Count > 0)
                    {
                        using (AOMandantLohnContextCore tDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(tDBContext);
                            // The position is taken before the reload, because
                            // AlleEMailVorlagenLesen replaces the collection. Afterwards focus
                            // returns to the same row number, which shows the same template only
                            // if the reload returns the rows in the same order.
                            var fAktuelleIndex = ListEMailVorlage.IndexOf(AktuelleEMailVorlage);

                            for (int i = 0; i < ListEMailVorlage.Count; i++)
                            {
                                if (AktuelleEMailVorlage.AMAMEVVorlagenTyp == ListEMailVorlage[i].AMAMEVVorlagenTyp)
                                {
                                    var fUpdate = false;
                                    if (ListEMailVorlage[i].Equals(AktuelleEMailVorlage))
                                    {
                                        if (ListEMailVorlage[i].AMAAUVDefaultAktiv == false)
                                        {
                                            ListEMailVorlage[i].AMAAUVDefaultAktiv = true;
                                            fUpdate = true;
                                        }
                                    }
                                    else
                                    {
                                        if (ListEMailVorlage[i].AMAAUVDefaultAktiv == true)
                                        {
                                            ListEMailVorlage[i].AMAAUVDefaultAktiv = false;
                                            fUpdate = true;
                                        }
                                    }

                                    if (fUpdate == true)
                                    {
                                        AMADBMandantEMailVorlage.Update(tDBContext, ListEMailVorlage[i]);
                                    }
                                }
                            }
                            // A single SaveChanges writes all the flag changes made in the loop
                            // together.
                            tDBContext.SaveChanges();
                            AlleEMailVorlagenLesen();
                            if (fAktuelleIndex >= 0)
                            {
                                WeakReferenceMessenger.Default.Send(new SetFocusedRowUCEMailVorlageMandantViewMessage(fAktuelleIndex));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// DefaultAktiv EMailVorlage
        /// </summary>
        private bool EMailVorlageDefaulAktivSetzenCanExecute()
        {
            // Always executable; the Visibility properties computed in the AktuelleEMailVorlage
            // setter decide whether its button is shown.
            return true;
        }

        /// <summary>
        /// DefaulInaktiv EMailVorlage
        /// </summary>
        private void EMailVorlageDefaulInaktivSetzenExecute()
        {
            // Clears only the selected template's flag and leaves other templates of the same type
            // unchanged, so that type may end up with no default. The method does nothing when the
            // flag is already false.
            try
            {
                if (AktuelleEMailVorlage != null)
                {
                    if (AktuelleEMailVorlage.AMAAUVDefaultAktiv == true)
                    {
                        AktuelleEMailVorlage.AMAAUVDefaultAktiv = false;
                        using (AOMandantLohnContextCore tDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(tDBContext);
                            AMADBMandantEMailVorlage.Update(tDBContext, AktuelleEMailVorlage);
                            // Passing the selection itself puts the same object back at its own
                            // index and focuses that row. This happens before SaveChanges.
                            SetEMailVorlageInListe(AktuelleEMailVorlage, true);
                            tDBContext.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// DefaulInaktiv EMailVorlage
        /// </summary>
        private bool EMailVorlageDefaulInaktivSetzenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Auf OnChangedLOAlleDaten Neu lesen
        /// </summary>
        private void OnChangedLOAlleDatenNeuLesen()
        {
            AlleEMailVorlagenLesen();
            SetSelektierungAufErsteEMailVorlage();
        }

        /// <summary>
        /// Starte EMailVorlage Detail
        /// </summary>
        private void StartEMailVorlageDetail(bool pNeuEMailVorlageModus)
        {
            // Sends the current opacity value to the main module while the modal window is open;
            // the finally block sends 100 to restore it, even after an error. ShowDialog blocks
            // until the window closes, and nothing is read back from the detail view model
            // afterwards. List changes arrive only through the message handled in the constructor.
            try
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                WIEMailVorlagenDetailView tDetailWindow = new WIEMailVorlagenDetailView();
                WIEMailVorlagenDetailViewModel tDetailViewModel = new WIEMailVorlagenDetailViewModel();
                tDetailViewModel.StartAufrufAus = AOUGlobalDefition.GLUEnumEMailVorlageAufruf.Stammdaten;
                // 60 is the same module number that SetNurAnzeigen uses for its permission check.
                tDetailViewModel.StartModulID = 60;
                tDetailViewModel.StartLohndatenKopf = null;
                tDetailViewModel.StartListLohndatenMitarbeiter = null;
                if (pNeuEMailVorlageModus == true)
                {
                    // A null start template marks a new template.
                    tDetailViewModel.StartEMailVorlage = null;
                }
                else
                {
                    // This path has no null check; its only caller, EMailVorlageAendernExecute,
                    // passes false only after checking that AktuelleEMailVorlage is not null.
                    AMAMOMandantEMailVorlage fMandantEMailVorlage = AktuelleEMailVorlage.DeepClone<AMAMOMandantEMailVorlage>();
                    tDetailViewModel.StartEMailVorlage = fMandantEMailVorlage;
                }
                // With the main window as owner and CenterOwner, the dialog opens centered over
                // the main window.
                tDetailWindow.Owner = Application.Current.MainWindow;
                tDetailWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                tDetailViewModel.StartOwnerWindow = tDetailWindow;

                tDetailWindow.DataContext = tDetailViewModel;
                tDetailWindow.ShowDialog();
                tDetailWindow?.AOCleanup();
                tDetailViewModel = null;
                tDetailWindow = null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        /// <summary>
        /// Starts from editable. Only the NurAnzeigen activity code for the logged-in user's
        /// security group, module 60 and objects 601000/601060 switches the screen to read-only;
        /// every other code leaves editing on. AAPSGSicherheitsGrID.Value throws
        /// InvalidOperationException when the ID is null, and OnLoaded does not catch it.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            var tAktivitaetsCode = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601060);
            switch (tAktivitaetsCode)
            {
                case AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurAnzeigen:
                    NurAnzeigen = true;
                    break;
            }
            // NurAnzeigenInvers is kept here as the plain negation for bindings.
            NurAnzeigenInvers = !NurAnzeigen;
        }

        /// <summary>
        /// Titel setzen
        /// </summary>
        private void SetTitel()
        {
            try
            {
                Text = AOResource.TXT_Kalenderjahrverwaltung;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Anzeige Opacity durch InProzent setzen
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// ToolTip Text Set
        /// </summary>
        private void SetToolTipText()
        {
            // The change button stays enabled for read-only users, so it is relabeled as a display
            // button with its own shortcut text.
            if (NurAnzeigen == true)
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Anzeigen_Shortcut;
            }
            else
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Aendern_Shortcut;
            }
        }

        /// <summary>
        /// Alle EMailVorlagen lesen
        /// </summary>
        private void AlleEMailVorlagenLesen()
        {
            // Clear empties the bound collection first, so the grid is empty even if the query
            // then fails. On success the property is replaced with the collection SelectAll
            // returns for StartModulID, and the setter's PropertyChanged makes the grid rebind.
            AALGlobal.SetMouseCursorToWait();
            try
            {
                ListEMailVorlage.Clear();
                using (AOMandantLohnContextCore tDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(tDBContext);
                    ListEMailVorlage = AMADBMandantEMailVorlage.SelectAll(tDBContext, StartModulID);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// EMailVorlage in die Liste hinzufügen
        /// </summary>
        public void AddEMailVorlageInListe(AMAMOMandantEMailVorlage pMandantEMailVorlage)
        {
            try
            {
                // A null argument is ignored.
                if (pMandantEMailVorlage != null)
                {
                    ListEMailVorlage.Add(pMandantEMailVorlage);
                    // IndexOf returns the first match, so if the same object was already in the
                    // list, focus goes to that earlier position rather than to the end.
                    int? selectRowHandle = ListEMailVorlage.IndexOf(pMandantEMailVorlage);
                    if (selectRowHandle >= 0)
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusedRowUCEMailVorlageMandantViewMessage(selectRowHandle.Value));
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// EMailVorlage in der Liste ändern
        /// </summary>
        public void SetEMailVorlageInListe(AMAMOMandantEMailVorlage pMandantEMailVorlage, bool pRowCursorSetzen)
        {
            try
            {
                if (pMandantEMailVorlage != null)
                {
                    // The position comes from AktuelleEMailVorlage, not from the argument: the
                    // entry at the selection's index is replaced by the argument. For example,
                    // with the selection at index 2, RemoveAt(2) and Insert(2, argument) run and
                    // row 2 is focused. If the selection is not in the list, nothing changes and
                    // no focus message is sent.
                    var tIndex = ListEMailVorlage.IndexOf(AktuelleEMailVorlage);
                    if (tIndex >= 0)
                    {
                        ListEMailVorlage.RemoveAt(tIndex);
                        ListEMailVorlage.Insert(tIndex, pMandantEMailVorlage);
                    }

                    if (tIndex >= 0)
                    {
                        if (pRowCursorSetzen == true)
                        {
                            WeakReferenceMessenger.Default.Send(new SetFocusedRowUCEMailVorlageMandantViewMessage(tIndex));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// AOCleanup
        /// </summary>
        public void AOCleanup()
        {
            // Setting the selection to null runs its setter, which hides both default buttons and
            // refreshes the selection-dependent commands.
            ListEMailVorlage.Clear();
            AktuelleEMailVorlage = null;
            WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<RefreshMailVorlagenUCEMailVorlageMandantViewModelMessage>(this);
            // ObservableRecipient's parameterless constructor uses WeakReferenceMessenger.Default,
            // so UnregisterAll also removes the constructor's SetOrAddInList registration.
            base.Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        #endregion EMailVorlage
    }
}
