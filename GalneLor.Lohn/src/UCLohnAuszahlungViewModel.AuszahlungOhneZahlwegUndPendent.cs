/*
 * Runs two grid tabs of a payroll payout screen. One holds payouts that still lack a payment
 * method; the other holds pending payouts. Each command checks a CanExecute rule against the
 * current row or the multi-selection, then either opens a detail dialog or writes status or date
 * changes to the client database. Writes use a short-lived AOMandantLohnContextCore and call
 * SaveChanges, then reread the affected list through that same context. Other lists are not
 * reloaded here; they get NeuLesen flags or a messenger message instead. Exceptions are logged
 * through AALGlobalLog rather than rethrown, and finally blocks put the mouse cursor back.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using GalneLor.Datenbank;
using GalneLor.Global;
using AMEnumAuszahlungsStatus = GalneLor.Model.AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus;
using AMEnumVorschussAuszahlungsStatus = GalneLor.Model.AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;

namespace GalneLor.Lohn
{
    public partial class UCLohnAuszahlungViewModel : ObservableRecipient, IAOCleanup
    {

        #region ListAuszahlungPendentBarMultiSelected - ObservableCollection<AALStrukAuszahlung>
        /// <summary>
        /// Only assigning a different collection reference runs the setter body. It raises change
        /// notification and re-evaluates the four pending cash commands. Adding or removing items
        /// inside the same collection does not pass through here, so those changes need another
        /// trigger to refresh command availability.
        /// </summary>
        public ObservableCollection<AALStrukAuszahlung>? ListAuszahlungPendentBarMultiSelected
        {
            get { return _listAuszahlungPendentBarMultiSelected; }
            set
            {
                if (_listAuszahlungPendentBarMultiSelected == value)
                    return;

                _listAuszahlungPendentBarMultiSelected = value;
                OnPropertyChanged(ListAuszahlungPendentBarMultiSelectedPropertyName);
                AuszahlungPendentBarAnpassenCommand.NotifyCanExecuteChanged();
                AuszahlungPendentBarErledigtCommand.NotifyCanExecuteChanged();
                AuszahlungPendentBarQuittungCommand.NotifyCanExecuteChanged();
                AuszahlungPendentBarAuszahlungsDatumAendernCommand.NotifyCanExecuteChanged();
            }
        }
        #endregion

        #region AktuelleErledigteBarauszahlung - AALStrukAuszahlung?
        /// <summary>
        /// Assigning the same instance returns early without notification. Of the commands, only
        /// the receipt command for completed cash payouts is re-evaluated, since its availability
        /// is the one tied to this row.
        /// </summary>
        public AALStrukAuszahlung? AktuelleErledigteBarauszahlung
        {
            get { return _aktuelleErledigteBarauszahlung; }
            set
            {
                if (_aktuelleErledigteBarauszahlung == value)
                    return;

                _aktuelleErledigteBarauszahlung = value;
                OnPropertyChanged(AktuelleErledigteBarauszahlungPropertyName);
                ErledigteBarAuszahlungenQuittungCommand.NotifyCanExecuteChanged();
            }
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Abbruch-Vorgang
        /// </summary>
         private void AbbruchExecute()
        {
            // Cancel only closes the window; nothing is written to the database on this path.
            CloseFenster();
        }
        #endregion

        #region OnLoaded

        /// <summary>
        /// The MErstesMal guard runs the setup only on the first load; later loads reach only the
        /// cursor reset below. Each messenger registration is preceded by Unregister because
        /// WeakReferenceMessenger throws when a recipient registers twice for the same message
        /// type.
        /// </summary>
        private void OnLoaded()
        {
            if (MErstesMal)
            {
                MErstesMal = false;
                WeakReferenceMessenger.Default.Unregister<OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage>(this);
                // Both change messages lead to the same rereading of the payout data, so either
                // source refreshes this screen.
                WeakReferenceMessenger.Default.Register<OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage>(this, (r, m) =>
                {
                    OnChangedLOAuszahlungNeuLesen();
                });
                WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
                WeakReferenceMessenger.Default.Register<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this, (r, m) =>
                {
                    OnChangedLOAuszahlungNeuLesen();
                });
                // Account changes are routed to a separate handler rather than to the general
                // rereading of payouts.
                WeakReferenceMessenger.Default.Unregister<OnChangedLOFinanzinstitutKontoViewModel>(this);
                WeakReferenceMessenger.Default.Register<OnChangedLOFinanzinstitutKontoViewModel>(this, (r, m) =>
                {
                    OnChangedLOFinanzinstitutKonto();
                });
                // The null-forgiving operators rely on the global user configuration and its font
                // being set before this view model loads.
                FontFamily = AALGlobal.GLBenutzerKonfigurationen!.FontFamily!;
                ShowReiterPendenteBarzahlungen();           // Ja wird der Reiter Pendente Barauszahlung angezeigt (oder nicht)

                SetNurAnzeigen();                           // Prüfen ob nur angezeigt werden darf

                // Passing through null makes the later assignment of 0 differ from the previous
                // value even when the first tab was already selected. The rereading flag is set in
                // between, so it is already true when the tab change is processed.
                SelectedIndex = null;
                MAuszahlungenOhneZahlwegDatenNeuLesen = true;
                SelectedIndex = 0;                          // Der Focus liegt auf dem Reiter Auszahlungen ohne Zahlweg

                SetToolTipText();                           // Wird der Text fuer den ToolTipp im Titel-Icon gesetzt
                #region Titelleiste
                SetTitel();                                 // Setzen des Titels
                #endregion

                #region Focus setzen
                SetFocus();
                #endregion
            }
            #region Setzen des Wartecursor
            // Runs on every load, not only the first, so a wait cursor set before the view
            // appeared is always cleared.
            AALGlobal.SetMouseCursorToNull();
            #endregion
        }
        #endregion
        #region OnKeyDown

        private void OnKeyDown(KeyEventArgs pEventArgs)
        {
        }
        #endregion

        #region Methoden AuszahlungOhneZahlweg
        /// <summary>
        /// Aktion Auszahlung ohne Zahlweg anpassen: der Zahlweg der aktuellen Auszahlung kann angepasst werden
        /// </summary>
        /// <returns></returns>
        public bool AuszahlungOhneZahlwegAnpassenCanExecute()
        {
            // Editing the payment method needs a current row and no more than one selected row. A
            // null multi-selection counts as a single row, because null?.Count > 1 evaluates to
            // false. Example: current row set and three rows selected gives false; current row set
            // and list null gives true.
            if (AktuelleAuszahlungOhneZahlweg != null)
            {
                //Wenn in der Collection mehrere AALStrukAuszahlung gehört sind dann soll  Zahlungsweg Anpassen nicht ausgelöst werden
                if (ListAuszahlungOhneZahlwegMultiSelected?.Count > 1)
                    return false;

                return true;
            }

            return false;
        }

        private void AuszahlungOhneZahlwegAnpassenExecute()
        {
            #region Setzen des Wartecursor
            // The cursor is set before the dialog opens and is reset in finally, even when the
            // dialog or the reload throws.
            AALGlobal.SetMouseCursorToWait();
            #endregion
            try
            {
                // Read-only mode blocks the edit here even though CanExecute ignores NurAnzeigen,
                // so the command can look enabled but do nothing.
                if (AktuelleAuszahlungOhneZahlweg != null && !NurAnzeigen)
                {
                    //Zahlweg für die Aktuelle Zahlung anpassen
                    StartZahlwegAnpassenDetail(AktuelleAuszahlungOhneZahlweg!, AMAMOEnumAufrufFunktion.AuszahlungenOhneZahlweg);
                    // The dialog result flag is read once the dialog call returns; only a
                    // confirmed dialog leads to opening a context and rereading the list.
                    if (MZahlwegAnpassenDialogResult)
                    {
                        //Daten aktualisieren
                        using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // The connection is opened explicitly before the list is read through
                            // this context.
                            AOMandantLohnContextCore.CheckDbConnectionOpen(context);

                            GetAuszahlungenOhneZahlweg(context, false);
                        }

                        // Both pending lists are only flagged here, not reloaded, because their
                        // data is read elsewhere when the flags are checked.
                        MAuszahlungenPendentDatenNeuLesen = true;
                        MAuszahlungenPendentBarDatenNeuLesen = true;
                    }
                }
            }
            catch (Exception? exception)
            {
                // GetBaseException logs the innermost exception, so wrapped database errors show
                // their root cause rather than the wrapper.
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true);
            }
            finally
            {
                #region Setzen des Mousecursor zurück auf Standard
                AALGlobal.SetMouseCursorToNull();
                #endregion
            }
        }

        /// <summary>
        /// Completing needs at least one selected row. A null selection gives false because the
        /// lifted comparison null &gt; 0 is false.
        /// </summary>
        public bool AuszahlungOhneZahlwegErledigtCanExecute()
        {
            if (ListAuszahlungOhneZahlwegMultiSelected?.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The question is asked before the wait cursor is set, so the normal cursor stays visible
        /// while the user decides. The box defaults to No, so pressing Enter changes nothing.
        /// </summary>
        private void AuszahlungOhneZahlwegErledigtExecute()
        {
            try
            {
                //Fragen ob es wirkloch Marekiert weden soll 
                //“Pendente Auszahlung ignorieren: sie wird (zusätzlich) als erledigt markiert!
                if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Auszahlung_Ignorieren_AlsErledigtMarkiert, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    #region Setzen des Wartecursor
                    AALGlobal.SetMouseCursorToWait();
                    #endregion

                    using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                        // The count is checked again because the command can run without a
                        // preceding CanExecute. Only rows from payroll with a loaded payout record
                        // are changed; rows from other sources are skipped silently. SaveChanges,
                        // the reread, the flag for completed data and the booking message all
                        // follow even when every selected row was skipped.
                        if (ListAuszahlungOhneZahlwegMultiSelected?.Count > 0)
                        {
                            //jede AALStrukAuszahlung in der ListAuszahlungOhneZahlwegMultiSelected muss als Erledigt markiert weden
                            foreach (AALStrukAuszahlung item in ListAuszahlungOhneZahlwegMultiSelected)
                            {
                                //Prüffung ob die Zahlung aus Lohn() kommt
                                if (item.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)       //Zahlung aus LOHN
                                {
                                    //Angabe prüfen
                                    if (item.LohndatenMitarbeiterAuszahlung != null)
                                    {
                                        //Status in der alten Datbanktabelle setzen auf 40 = Erledigt
                                        item.LohndatenMitarbeiterAuszahlung.AMALMAStatus = (int)AMEnumAuszahlungsStatus.Erledigt;
                                        // The record's status field is changed in place first, and
                                        // the changed object is then handed to Update together
                                        // with the open context.
                                        AMADBLOLohndatenMitarbeiterAuszahlung.Update(context, item.LohndatenMitarbeiterAuszahlung, false);
                                    }
                                }
                            }
                            //alle Änderungen abspeichern
                            context.SaveChanges();

                            // alle Daten neu einlesen
                            GetAuszahlungenOhneZahlweg(context, false);

                            //Das Erledigte muss neu eingelesen werden
                            MErledigteDatenNeuLesen = true;

                            // alle Daten aktualisieren weil es könnte eine Buchung ausgelößt werden
                            WeakReferenceMessenger.Default.Send(new OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage());
                        }
                    }
                }
            }
            catch (Exception? exception)
            {
                // An error from the update, save or reread is only logged; the list keeps whatever
                // state it had before the failure.
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true);
            }
            finally
            {
                #region Setzen des Mousecursor zurück auf Standard
                AALGlobal.SetMouseCursorToNull();
                #endregion
            }
        }

        /// <summary>
        /// Refreshing is always allowed, including in read-only mode, because it only reads data.
        /// </summary>
        public bool AuszahlungOhneZahlwegAktualisierenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Rereads only the tab for payouts without a payment method. The pending lists and their
        /// flags are left untouched.
        /// </summary>
        private void AuszahlungOhneZahlwegAktualisierenExecute()
        {
            #region Setzen des Wartecursor
            AALGlobal.SetMouseCursorToWait();
            #endregion

            try
            {
                // alle Daten neu einlesen
                using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                    // Uses the same false argument as the other rereads of this list in this
                    // class.
                    GetAuszahlungenOhneZahlweg(context, false);
                }
            }
            catch (Exception e)
            {
                // Read errors are logged and the current grid content stays in place.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                #region Setzen des Mousecursor zurück auf Standard
                AALGlobal.SetMouseCursorToNull();
                #endregion
            }
        }

        /// <summary>
        /// A selection change in this grid re-evaluates only the edit and complete commands. The
        /// refresh command is always enabled, so it needs no re-evaluation.
        /// </summary>
        private void AuszahlungOhneZahlwegCellValueSelectionChangedExecute()
        {
            AuszahlungOhneZahlwegAnpassenCommand.NotifyCanExecuteChanged();
            AuszahlungOhneZahlwegErledigtCommand.NotifyCanExecuteChanged();
        }

        #endregion
        #region Methoden AuszahlungPendent
        /// <summary>
        /// Aktion Auszahlung Pendent anpassen: der Zahlweg der aktuellen Auszahlung kann angepasst werden
        /// </summary>
        /// <returns></returns>
        public bool AuszahlungPendentAnpassenCanExecute()
        {
            // Same rule as for payouts without a payment method: a current pending row is
            // required, and a multi-selection of more than one row blocks editing.
            if (AktuelleAuszahlungPendent != null)
            {
                //Wenn in der Collection mehrere AALStrukAuszahlung gehört sind dann soll  Zahlungsweg Anpassen nicht ausgelöst werden
                if (ListAuszahlungPendentMultiSelected?.Count > 1)
                    return false;

                return true;
            }

            return false;
        }

        private void AuszahlungPendentAnpassenExecute()
        {
            #region Setzen des Wartecursor
            // The cursor is reset in finally, even if the dialog or the reread throws.
            AALGlobal.SetMouseCursorToWait();
            #endregion
            try
            {
                // NurAnzeigen is checked only here, not in CanExecute.
                if (AktuelleAuszahlungPendent != null && !NurAnzeigen)
                {
                    //Zahlweg für die Aktuelle Zahlung anpassen
                    StartZahlwegAnpassenDetail(AktuelleAuszahlungPendent!, AMAMOEnumAufrufFunktion.AuszahlungenPendent);
                    // Only a confirmed dialog rereads the pending list through a fresh context.
                    if (MZahlwegAnpassenDialogResult)
                    {
                        //Daten aktualisieren
                        using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(context);

                            GetAuszahlungenPendent(context);
                        }
                        // After a pending payment method changes, only the cash list is flagged.
                        // The list for payouts without a payment method is not flagged here.
                        MAuszahlungenPendentBarDatenNeuLesen = true;
                    }
                }
            }
            catch (Exception? exception)
            {
                // Errors are logged without rethrowing, so the UI stays on the current tab.
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true);
            }
            finally
            {
                #region Setzen des Mousecursor zurück auf Standard
                AALGlobal.SetMouseCursorToNull();
                #endregion
            }
        }

        /// <summary>
        /// Completing needs at least one selected pending row; a null selection gives false.
        /// </summary>
        public bool AuszahlungPendentErledigtCanExecute()
        {
            if (ListAuszahlungPendentMultiSelected?.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The question comes first, and the wait cursor is set only after Yes and a non-empty
        /// selection. Declining leaves the cursor unchanged until finally resets it.
        /// </summary>
        private void AuszahlungPendentErledigtExecute()
        {
            try
            {
                //Fragen ob es wirkloch Marekiert weden soll 
                //“Pendente Auszahlung ignorieren: sie wird (zusätzlich) als erledigt markiert!
                if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Auszahlung_Ignorieren_AlsErledigtMarkiert, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    // The selection is checked again because the command can run without a
                    // preceding CanExecute.
                    if (ListAuszahlungPendentMultiSelected?.Count > 0)
                    {
                        #region Setzen des Wartecursor
                        AALGlobal.SetMouseCursorToWait();
                        #endregion

                        using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // One context serves every selected row, the single save and the
                            // reread after it.
                            AOMandantLohnContextCore.CheckDbConnectionOpen(context);

                            //jede AALStrukAuszahlung in der ListAuszahlungPendentMultiSelected muss als Erledigt markiert weden
                            foreach (AALStrukAuszahlung item in ListAuszahlungPendentMultiSelected)
                            {
                                //Prüffung ob Zahlung aus Lohn() oder Vorschuss kommt
                                if (item.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)     //Zahlung aus LOHN
                                {
                                    // Payroll rows without a loaded payout record are skipped
                                    // without a message.
                                    if (item.LohndatenMitarbeiterAuszahlung != null)
                                    {
                                        //Status in der alten Datbanktabelle setzen auf 40 = Erledigt
                                        item.LohndatenMitarbeiterAuszahlung.AMALMAStatus = (int)AMEnumAuszahlungsStatus.Erledigt;
                                        AMADBLOLohndatenMitarbeiterAuszahlung.Update(context, item.LohndatenMitarbeiterAuszahlung, false);
                                    }
                                }
                                else
                                {
                                    // Rows whose source is neither payroll nor advance fall
                                    // through both branches and are left unchanged.
                                    if (item.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss)     //Zahlung ist ein Vorschuss
                                    {
                                        if (item.MitarbeiterVorschuss != null)
                                        {
                                            // The advance's payout status takes the same Erledigt
                                            // value used for payroll payouts, converted to int.
                                            item.MitarbeiterVorschuss.AMAMVAuszahlungsStatus = (int)AMEnumAuszahlungsStatus.Erledigt;
                                            //Vorschuss nur In Vorschuss-Status-11 wechseln wenn nicht in Status-12-pendent(Zurückgestellt)
                                            //bei den pendente wird nur die Pendente-Vorschuss-Auszahlung erledigt 
                                            //Der Mitarbeiter-Vorschuss wird Weiter in der VorschussListe weggeführt
                                            if (item.MitarbeiterVorschuss.AMAMVVorschussStatus != (int)AMEnumVorschussAuszahlungsStatus.PendentZurueckstellen)
                                            {
                                                // Example: an advance in PendentZurueckstellen gets
                                                // only its payout status set to Erledigt and keeps
                                                // its advance status. An advance in any other status
                                                // is overwritten with TeilweiseErledigt, whatever it
                                                // held before.
                                                item.MitarbeiterVorschuss.AMAMVVorschussStatus = (int)AMEnumVorschussAuszahlungsStatus.TeilweiseErledigt;
                                            }
                                            // Update runs for every non-null advance, whether or
                                            // not the advance status was changed.
                                            AMADBLOMitarbeiterVorschuss.Update(context, item.MitarbeiterVorschuss, false);
                                        }
                                    }
                                }
                            }

                            // All updates are saved in one SaveChanges after the loop. The pending
                            // list is then reread through the same context, and the completed list
                            // is flagged for rereading.
                            context.SaveChanges();
                            GetAuszahlungenPendent(context);
                            // A booking may follow from completion, so the booking view models are
                            // notified right after the flag is set.
                            MErledigteDatenNeuLesen = true;

                            // alle Daten aktualisieren weil es kann eine Buchung ausgelößt werden
                            WeakReferenceMessenger.Default.Send(new OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage());
                        }
                    }
                }
            }
            catch (Exception? exception)
            {
                // A failure at any step is logged; rows already changed in memory before the
                // failure are not reset here.
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true);
            }
            finally
            {
                #region Setzen des Mousecursor zurück auf Standard
                AALGlobal.SetMouseCursorToNull();
                #endregion
            }
        }

        /// <summary>
        /// Refresh is always available because it only reads data.
        /// </summary>
        public bool AuszahlungPendentAktualisierenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Rereads only the pending list; the cash list and the completed list keep their current
        /// data.
        /// </summary>
        private void AuszahlungPendentAktualisierenExecute()
        {
            #region Setzen des Wartecursor
            AALGlobal.SetMouseCursorToWait();
            #endregion

            try
            {
                // alle Daten neu einlesen
                using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                    // Runs after CheckDbConnectionOpen, so the list is read over an open
                    // connection.
                    GetAuszahlungenPendent(context);
                }
            }
            catch (Exception e)
            {
                // Errors are only logged; the grid keeps its previous content.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                #region Setzen des Mousecursor zurück auf Standard
                AALGlobal.SetMouseCursorToNull();
                #endregion
            }
        }

        /// <summary>
        /// Creating a payment order needs at least one selected pending row. Unlike editing, any
        /// number of selected rows is allowed.
        /// </summary>
        public bool AuszahlungPendentZahlungsauftragErstellenCanExecute()
        {
            if (ListAuszahlungPendentMultiSelected?.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The wait cursor is set only after the dialog is confirmed. finally still resets the
        /// cursor when the dialog is cancelled or fails.
        /// </summary>
        private void AuszahlungPendentZahlungsauftragErstellenExecute()
        {
            try
            {
                if (ListAuszahlungPendentMultiSelected != null)
                {
                    // The whole selection is handed to the detail dialog, together with null for
                    // its second argument.
                    StartZahlungsauftragDetail(ListAuszahlungPendentMultiSelected, null);
                    // The dialog result flag decides whether the pending list is reread and the
                    // payment order list is flagged.
                    if (MZahlungsAuftragDialogResult)
                    {
                        #region Setzen des Wartecursor
                        AALGlobal.SetMouseCursorToWait();
                        #endregion
                        using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                            GetAuszahlungenPendent(context);
                            // The flag is set inside the using block, right after the reread, so a
                            // failed reread leaves the payment order list unflagged.
                            MAuszahlungenZahlungsauftragDatenNeuLesen = true;
                        }

                    }
                }
            }
            catch (Exception? exception)
            {
                // Errors from the dialog or the reread are logged without rethrowing.
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true);
            }
            finally
            {
                #region Setzen des Mousecursor zurück auf Standard
                AALGlobal.SetMouseCursorToNull();
                #endregion
            }
        }

        /// <summary>
        /// A date change needs both a selection and a chosen date. Example: two rows selected with
        /// the date null gives false; the same two rows with a date gives true.
        /// </summary>
        public bool AuszahlungPendentAuszahlungsDatumAendernCanExecute()
        {
            if (ListAuszahlungPendentMultiSelected?.Count > 0)
            {
                if (AuszahlungPendentAuszahlungsDatum != null)
                    return true;
                
                return false;
            }
            return false;
        }

        private void AuszahlungPendentAuszahlungsDatumAendernExecute()
        {
            try
            {
                // Both conditions are checked again, so a call that bypasses CanExecute with a
                // missing date or an empty selection does nothing.
                if (AuszahlungPendentAuszahlungsDatum != null && ListAuszahlungPendentMultiSelected?.Count > 0)
                {
                    #region Setzen des Wartecursor
                    AALGlobal.SetMouseCursorToWait();
                    #endregion

                    using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // One context covers every row, the single save and the reread.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                        //jede AALStrukAuszahlung in der ListAuszahlungPendentMultiSelected muss das Auszahlungs-Datum geändert weden
                        foreach (AALStrukAuszahlung item in ListAuszahlungPendentMultiSelected)
                        {
                            //Prüffung ob die Zahlung aus Lohn() oder Vorschuss kommt
                            if (item.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)     //Zahlung aus LOHN
                            {
                                // Payroll rows get the date in AMALMAAuszahlungsDatum, while
                                // advances get it in AMAMVAusRueckZahlungdatum. Every selected row
                                // receives the same value.
                                if (item.LohndatenMitarbeiterAuszahlung != null)
                                {
                                    //Auszahlungs-Datum setzen
                                    item.LohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum = AuszahlungPendentAuszahlungsDatum;
                                    AMADBLOLohndatenMitarbeiterAuszahlung.Update(context, item.LohndatenMitarbeiterAuszahlung, false);
                                }
                            }
                            else
                            {
                                // Rows from other sources are skipped, as in the complete command.
                                if (item.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss)     //Zahlung ist ein Vorschuss
                                {
                                    if (item.MitarbeiterVorschuss != null)
                                    {
                                        //Auszahlungs-Datum setzen
                                        item.MitarbeiterVorschuss.AMAMVAusRueckZahlungdatum = AuszahlungPendentAuszahlungsDatum;
                                        AMADBLOMitarbeiterVorschuss.Update(context, item.MitarbeiterVorschuss, false);
                                    }
                                }
                            }
                        }
                        // Unlike completion, no other list is flagged and no booking message is
                        // sent after the date change.
                        context.SaveChanges();
                        GetAuszahlungenPendent(context);
                    }
                }
            }
            catch (Exception? exception)
            {
                // Errors are only logged; the list may still hold the edited dates in memory.
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true);
            }
            finally
            {
                #region Setzen des Mousecursor zurück auf Standard
                AALGlobal.SetMouseCursorToNull();
                #endregion
            }
        }

        /// <summary>
        /// A selection change in the pending grid re-evaluates all four commands that depend on the
        /// selection or the current row.
        /// </summary>
        private void AuszahlungPendentCellValueSelectionChangedExecute()
        {
            AuszahlungPendentAnpassenCommand.NotifyCanExecuteChanged();
            AuszahlungPendentErledigtCommand.NotifyCanExecuteChanged();
            AuszahlungPendentZahlungsauftragErstellenCommand.NotifyCanExecuteChanged();
            AuszahlungPendentAuszahlungsDatumAendernCommand.NotifyCanExecuteChanged();
        }

        #endregion
        #region Methoden Zahlungsauftrag

        /// <summary>
        /// Aktion Zahlungsauftrag ändern wird aufgerogefen
        /// </summary>
        /// <returns></returns>
        public bool ZahlungsauftragAendernCanExecute()
        {
            // Changing a payment order needs only a current order; unlike the other edit checks,
            // the multi-selection is not consulted.
            if (AktuellerZahlungsauftrag != null)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
