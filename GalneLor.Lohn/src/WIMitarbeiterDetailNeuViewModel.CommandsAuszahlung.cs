/*
 * Handles the commands of the employee detail form's Auszahlung list, plus a reset of the QST
 * monthly-report marker and several grid and editor event handlers. New and Edit open
 * WIMitarbeiterAuszahlungDetailView as a modal dialog fed with DeepClone results and the form's
 * current address values; Delete, Oben and Unten change ListMitarbeiterAuszahlung and its
 * AMAMASort numbers directly. MNeuModus decides whether database writes happen: while it is set,
 * the list changes only in memory. Each database step opens its own short-lived
 * AOMandantLohnContextCore. After a list change ListMitarbeiterAuszahlungNachberarbeiten is
 * called.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Klasse für die Steuerung des WIMitarbeiterDetailNeuView (Master)
    /// </summary>
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Globals  

        #endregion Globals

        #region QSTAngabe-Methoden  
        /// <summary>
        /// Runs only after a Yes answer. It clears AMAMQSTMonatsmeldungJahr and
        /// AMAMQSTMonatsmeldungJobID first on the database row and then on the in-memory entry, so
        /// both carry no monthly-report marker afterwards.
        /// </summary>
        private void QSTEMAZuruecksetzenExecute()
        {
            // With no selected QST entry, or one without MitarbeiterQST, nothing changes; only the
            // cursor reset at the end runs.
            if (AktuelleQSTMitarbeiter != null && AktuelleQSTMitarbeiter.MitarbeiterQST != null)
            {
                if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_QSTAngaben_Kennzeichnung_zuruecksetzen_Text,
                AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    AALGlobal.SetMouseCursorToWait();

                    // Selection and tab index are saved here so they can be set back after
                    // QSTSelectionChangedExecute refreshes the dependent fields below.
                    AALStrukQSTMitarbeiter qstStruk = AktuelleQSTMitarbeiter;
                    int indexTabSelect = SelectedIndexTabQSTAngabe;

                    using (AOMandantLohnContextCore mandantDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(mandantDBContext);

                        // Reloads the row that matches the in-memory MitarbeiterQST. A null result
                        // means the row is gone, and neither the database nor the list is touched.
                        AMAMOLOMitarbeiterQST qst = AMADBLOMitarbeiterQST.SelectOne(mandantDBContext, AktuelleQSTMitarbeiter.MitarbeiterQST);
                        if (qst != null)
                        {
                            qst.AMAMQSTMonatsmeldungJahr = null;
                            qst.AMAMQSTMonatsmeldungJobID = null;
                            AMADBLOMitarbeiterQST.Update(mandantDBContext, qst, false);

                            // Both cleared columns are written in this one SaveChanges; the
                            // in-memory copy is changed only after it returns.
                            mandantDBContext.SaveChanges();

                            // The database is already updated at this point; the in-memory entry
                            // is only mirrored when the list exists.
                            if (ListQSTMitarbeiter != null)
                            {
                                qstStruk.MitarbeiterQST.AMAMQSTMonatsmeldungJahr = null;
                                qstStruk.MitarbeiterQST.AMAMQSTMonatsmeldungJobID = null;
                                // Reassigning the saved entry and then running
                                // QSTSelectionChangedExecute makes the form show the cleared
                                // values.
                                AktuelleQSTMitarbeiter = qstStruk;
                                QSTSelectionChangedExecute();

                                SelectedIndexTabQSTAngabe = indexTabSelect;
                            }
                        }
                    }
                }
            }
            // Also reached after a No answer or with no selection, so the cursor is reset on every
            // path that returns normally.
            AALGlobal.SetMouseCursorToNull();
        }
        #endregion QSTAngabe-Methoden  

        #region Auszahlung-Methoden  

        /// <summary>
        /// New is blocked only in read-only display mode (NurAnzeigen).
        /// </summary>
        private bool AuszahlungNeuCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The dialog is modal, so ListMitarbeiterAuszahlungNachberarbeiten runs only after it has
        /// been closed.
        /// </summary>
        private void AuszahlungNeuExecute()
        {
            MAuszahlungNeuModus = true;
            StartAuszahlungDetail(MAuszahlungNeuModus);

            //Zuerst müssen die ListvonStrukAuszahlung nachberarbeitet werden
            ListMitarbeiterAuszahlungNachberarbeiten();
        }

        /// <summary>
        /// Only a selection is needed; unlike New and Delete, NurAnzeigen is not checked here.
        /// </summary>
        private bool AuszahlungEditCanExecute()
        {
            if (AktuelleAuszahlung != null)
            {
                return true;
            }
            return false;
        }

        private void AuszahlungEditExecute()
        {
            if (AktuelleAuszahlung != null)
            {
                // When the employee already exists in the database, the row is looked up again
                // first. In MNeuModus the payout lives only in the in-memory list, so there is
                // nothing to look up.
                if (!MNeuModus)
                {
                    //Prüfung ob Datensatz noch vorhanden
                    AMAMOLOMitarbeiterAuszahlung? xAuszahlung = null;
                    using (AOMandantLohnContextCore mandantDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(mandantDBContext);
                        // The context is disposed right after the lookup; only the null check on
                        // the result is used.
                        xAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(mandantDBContext, AktuelleAuszahlung.MitarbeiterAuszahlung);
                    }
                    if (xAuszahlung != null)
                    {
                        MAuszahlungNeuModus = false;
                        StartAuszahlungDetail(MAuszahlungNeuModus);
                        ListMitarbeiterAuszahlungNachberarbeiten();
                    }
                    else
                    {
                        // The dialog is not opened when the row no longer exists.
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
                else
                {
                    // MNeuModus path: opens the dialog for the selected in-memory entry without
                    // any database check.
                    MAuszahlungNeuModus = false;
                    StartAuszahlungDetail(MAuszahlungNeuModus);
                    ListMitarbeiterAuszahlungNachberarbeiten();
                }
            }
        }

        /// <summary>
        /// Builds the dialog's view model from this form's data, shows the dialog modally and
        /// cleans it up afterwards. Its callers run their follow-up work only after the dialog has
        /// closed.
        /// </summary>
        private void StartAuszahlungDetail(bool pAuszahlungNeuModus)
        {
            try
            {
                WIMitarbeiterAuszahlungDetailView mitarbeiterAuszahlungDetailView = new WIMitarbeiterAuszahlungDetailView();
                WIMitarbeiterAuszahlungDetailViewModel mitarbeiterAuszahlungDetailViewModel = null;

                // The view's own DataContext is reused only when its type is exactly
                // WIMitarbeiterAuszahlungDetailViewModel (a derived type does not match).
                // Otherwise a new view model is created and attached.
                if (mitarbeiterAuszahlungDetailView.DataContext != null && mitarbeiterAuszahlungDetailView.DataContext.GetType() == typeof(WIMitarbeiterAuszahlungDetailViewModel))
                {
                    mitarbeiterAuszahlungDetailViewModel = (WIMitarbeiterAuszahlungDetailViewModel)mitarbeiterAuszahlungDetailView.DataContext;
                }
                else
                {
                    mitarbeiterAuszahlungDetailViewModel = new WIMitarbeiterAuszahlungDetailViewModel();
                    mitarbeiterAuszahlungDetailView.DataContext = mitarbeiterAuszahlungDetailViewModel;
                }

                //StartMitarbeiter aufbauen
                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiter = new AMAMOLOMitarbeiter();
                // If Mitarbeiter is null, the empty AMAMOLOMitarbeiter created above stays in
                // place, so StartMitarbeiter is never null for the property assignments below.
                if (Mitarbeiter != null)
                {
                    mitarbeiterAuszahlungDetailViewModel.StartMitarbeiter = Mitarbeiter.DeepClone<AMAMOLOMitarbeiter>();
                }

                // Name and address fields are taken from this view model's properties, not from
                // Mitarbeiter, so the dialog shows the values the form currently holds.
                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiter.AMAMIBriefanrede = Briefanrede;
                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiter.AMAMIName = Name;
                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiter.AMAMIVorname = Vorname;

                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiter.AMAMIZusatz = Zusatz;
                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiter.AMAMIStrasse = Strasse;
                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiter.AMAMILandCD = LandCD;
                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiter.AMAMIOrdnungsNrPlz = OrdnungsNrPlz;
                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiter.AMAMIPlz = Plz;
                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiter.AMAMIOrt = Ort;

                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiterNeuModus = MNeuModus;
                mitarbeiterAuszahlungDetailViewModel.StartMitarbeiterAuszahlungNeuModus = pAuszahlungNeuModus;
                // New mode gets a fresh record that only has MitarbeiterID set; edit mode needs a
                // non-null AktuelleAuszahlung, which AuszahlungEditExecute checks before calling.
                if (pAuszahlungNeuModus)
                {
                    AMAMOLOMitarbeiterAuszahlung auszahlung = new AMAMOLOMitarbeiterAuszahlung();
                    auszahlung.AMAMIMitarbeiterID = MitarbeiterID;
                    mitarbeiterAuszahlungDetailViewModel.StartMitarbeiterAuszahlung = auszahlung.DeepClone<AMAMOLOMitarbeiterAuszahlung>();
                }
                else
                {
                    mitarbeiterAuszahlungDetailViewModel.StartMitarbeiterAuszahlung = AktuelleAuszahlung.MitarbeiterAuszahlung.DeepClone<AMAMOLOMitarbeiterAuszahlung>();
                }

                mitarbeiterAuszahlungDetailView.Owner = StartOwnerWindow;
                mitarbeiterAuszahlungDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Blocks until the dialog is closed.
                mitarbeiterAuszahlungDetailView.ShowDialog();

                ((IAOCleanup)mitarbeiterAuszahlungDetailView)?.AOCleanup();
                mitarbeiterAuszahlungDetailViewModel = null;
                mitarbeiterAuszahlungDetailView = null;
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so the caller carries on with
                // ListMitarbeiterAuszahlungNachberarbeiten.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Delete needs both an editable form and a selected Auszahlung.
        /// </summary>
        private bool AuszahlungDeleteCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            if (AktuelleAuszahlung != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// After a Yes answer, deletion is refused when Test-type Vorschuss entries with status
        /// nichtabgebucht point to the selected Auszahlung. Otherwise the row is removed and the
        /// remaining entries are renumbered.
        /// </summary>
        private void AuszahlungDeleteExecute()
        {
            // Set when a blocking Vorschuss is found. The deletion and the renumbering are then
            // skipped.
            bool lVorschussSchonVorhanden = false;

            if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_MitarbeiterAuszahlung_Loeschen_Text,
                   AOResource.MSG_Box_MitarbeiterAuszahlung_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                try
                {
                    AALGlobal.SetMouseCursorToWait();

                    if (AktuelleAuszahlung != null)
                    {
                        #region Vorschuss-Prüfung
                        // In MNeuModus the check runs on the in-memory ListMitarbeiterVorschuss,
                        // matching on AMAMAAuszahlungsID. Otherwise the database counts the
                        // matching rows through CheckExistMitarbeiterAuszahlung with the same type
                        // and status filter.
                        if (MNeuModus)
                        {
                            //Prüfung ob evtl Testvorschuss-Datensätze vorhanden sind!
                            if (ListMitarbeiterVorschuss != null && ListMitarbeiterVorschuss.Count > 0)
                            {
                                if (ListMitarbeiterVorschuss.Where(w => w.MitarbeiterVorschuss.AMAMAAuszahlungsID == AktuelleAuszahlung.MitarbeiterAuszahlung.AMAMAAuszahlungsID
                                        && w.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Test
                                        && w.MitarbeiterVorschuss.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.nichtabgebucht).Count() > 0)
                                {
                                    // The cursor is reset before the warning is shown, so the
                                    // message does not appear under a wait cursor.
                                    AALGlobal.SetMouseCursorToNull();
                                    WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_MitarbeiterAuszahlung_TestVorschuss_loeschen, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    lVorschussSchonVorhanden = true;
                                }
                            }
                        }
                        else
                        {
                            //Prüfung ob evtl Testvorschuss-Datensätze vorhanden sind!
                            int lAnzahl = 0;
                            using (AOMandantLohnContextCore mandantDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(mandantDBContext);
                                lAnzahl = AMADBLOMitarbeiterVorschuss.CheckExistMitarbeiterAuszahlung(mandantDBContext, AktuelleAuszahlung.MitarbeiterAuszahlung,
                                        AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Test, AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.nichtabgebucht);
                            }
                            if (lAnzahl > 0)
                            {
                                AALGlobal.SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_MitarbeiterAuszahlung_TestVorschuss_loeschen, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                                lVorschussSchonVorhanden = true;
                            }
                        }
                        #endregion Vorschuss-Prüfung

                        if (!lVorschussSchonVorhanden)
                        {
                            // The database row is deleted only when the employee is already saved.
                            // In MNeuModus only the list entry is removed.
                            if (!MNeuModus)
                            {
                                using (AOMandantLohnContextCore mandantDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                                {
                                    AOMandantLohnContextCore.CheckDbConnectionOpen(mandantDBContext);
                                    AMADBLOMitarbeiterAuszahlung.Loeschen(mandantDBContext, AktuelleAuszahlung.MitarbeiterAuszahlung);
                                    mandantDBContext.SaveChanges();
                                }
                            }
                            ListMitarbeiterAuszahlung.Remove(AktuelleAuszahlung);

                            using (AOMandantLohnContextCore mandantDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(mandantDBContext);
                                // Renumbers AMAMASort as 1..n in list order. For example, with
                                // sorts 1,2,3,4 and the second entry deleted, the remaining
                                // entries become 1,2,3 and the former 3 is now 2. Database updates
                                // happen only outside MNeuModus.
                                for (int jj = 0; jj < ListMitarbeiterAuszahlung.Count; jj++)
                                {
                                    ListMitarbeiterAuszahlung[jj].MitarbeiterAuszahlung.AMAMASort = (jj + 1);
                                    if (!MNeuModus)
                                    {
                                        AMADBLOMitarbeiterAuszahlung.Update(mandantDBContext, ListMitarbeiterAuszahlung[jj].MitarbeiterAuszahlung, false);
                                    }
                                }
                                mandantDBContext.SaveChanges();
                            }
                            //Zuerst müssen die ListvonStrukAuszahlung nachberarbeitet werden
                            ListMitarbeiterAuszahlungNachberarbeiten();
                        }

                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                }
                finally
                {
                    // The finally block resets the cursor even after a logged exception. A No
                    // answer skips the try block entirely.
                    AALGlobal.SetMouseCursorToNull();
                }
            }
        }

        /// <summary>
        /// Refresh reads from the database, so it is disabled while MNeuModus is set.
        /// </summary>
        private bool AuszahlungRefreshCanExecute()
        {
            if (MNeuModus)
            {
                return false;
            }
            return true;
        }

        private void AuszahlungRefreshExecute()
        {
            using (AOMandantLohnContextCore mandantDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(mandantDBContext);
                // After the reload, the first row is selected.
                AlleMitarbeiterAuszahlungLesen(mandantDBContext);
                SetSelektierungAufErsteZeileAuszahlung();
            }
        }


        /// <summary>
        /// Swaps the selected entry with the one above it, both in AMAMASort and in list position.
        /// Example: sorts [1,2,3] with index 2 selected. The selected entry gets sort 2 and the
        /// entry at index 1 gets 3; then Move(2,1) brings list order and sort numbers back in line.
        /// </summary>
        private void AuszahlungObenExecute()
        {
            try
            {
                if (ListMitarbeiterAuszahlung != null && ListMitarbeiterAuszahlung.Count > 0)
                {
                    // iList must be at least 1. AuszahlungObenCanExecute disables the command for
                    // the first row.
                    int iList = ListMitarbeiterAuszahlung.IndexOf(AktuelleAuszahlung);
                    AktuelleAuszahlung.MitarbeiterAuszahlung.AMAMASort -= 1; // Die Selektierte Zeile auf die aktuelle darüberliegende setzen
                    using (AOMandantLohnContextCore mandantDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(mandantDBContext);
                        if (!MNeuModus)
                        {
                            AMADBLOMitarbeiterAuszahlung.Update(mandantDBContext, AktuelleAuszahlung.MitarbeiterAuszahlung, false);
                        }
                        // AktuelleAuszahlung is pointed at the neighbour for a moment so the same
                        // Update call can write the neighbour's new sort value.
                        AktuelleAuszahlung = ListMitarbeiterAuszahlung[iList - 1]; //position setzen
                        AktuelleAuszahlung.MitarbeiterAuszahlung.AMAMASort += 1; // Die Selektierte Zeile auf die aktuelle darüberliegende setzen
                        ListMitarbeiterAuszahlung[iList - 1] = AktuelleAuszahlung;
                        if (!MNeuModus)
                        {
                            AMADBLOMitarbeiterAuszahlung.Update(mandantDBContext, AktuelleAuszahlung.MitarbeiterAuszahlung, false);
                        }
                        // Both sort changes are saved together. In MNeuModus nothing was passed to
                        // Update.
                        mandantDBContext.SaveChanges();
                    }
                    // Restores the selection to the originally selected entry, which still sits at
                    // iList until the Move below.
                    AktuelleAuszahlung = ListMitarbeiterAuszahlung[iList];
                    ListMitarbeiterAuszahlung.Move(iList, iList - 1);
                    ListMitarbeiterAuszahlungNachberarbeiten();

                    // The first or last position may have changed, so both commands re-evaluate
                    // their CanExecute.
                    AuszahlungObenCommand.NotifyCanExecuteChanged();
                    AuszahlungUntenCommand.NotifyCanExecuteChanged();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Disabled in display mode, with no selection, and for the first row, since there is
        /// nothing above it.
        /// </summary>
        private bool AuszahlungObenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            if (AktuelleAuszahlung != null)
            {
                if (AktuelleAuszahlung == ListMitarbeiterAuszahlung[0])
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of AuszahlungObenExecute: the selected entry gets sort +1, the entry below gets
        /// -1, and Move(iList, iList + 1) follows. Example: [1,2,3] with index 0 selected gives 2
        /// and 1, then the two entries swap places.
        /// </summary>
        private void AuszahlungUntenExecute()
        {
            try
            {
                if (ListMitarbeiterAuszahlung != null && ListMitarbeiterAuszahlung.Count > 0)
                {
                    // iList + 1 must be a valid index. AuszahlungUntenCanExecute disables the
                    // command for the last row.
                    int iList = ListMitarbeiterAuszahlung.IndexOf(AktuelleAuszahlung);
                    AktuelleAuszahlung.MitarbeiterAuszahlung.AMAMASort += 1; // Die Selektierte Zeile auf die aktuelle darunterliegende setzen
                    using (AOMandantLohnContextCore mandantDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(mandantDBContext);
                        if (!MNeuModus)
                        {
                            AMADBLOMitarbeiterAuszahlung.Update(mandantDBContext, AktuelleAuszahlung.MitarbeiterAuszahlung, false);
                        }
                        AktuelleAuszahlung = ListMitarbeiterAuszahlung[iList + 1]; //position setzen
                        AktuelleAuszahlung.MitarbeiterAuszahlung.AMAMASort -= 1; // Die Selektierte Zeile auf die aktuelle darunterliegende setzen
                        ListMitarbeiterAuszahlung[iList + 1] = AktuelleAuszahlung;
                        if (!MNeuModus)
                        {
                            AMADBLOMitarbeiterAuszahlung.Update(mandantDBContext, AktuelleAuszahlung.MitarbeiterAuszahlung, false);
                        }
                        mandantDBContext.SaveChanges();
                    }
                    // Selection goes back to the originally moved entry before the list positions
                    // are swapped.
                    AktuelleAuszahlung = ListMitarbeiterAuszahlung[iList];
                    ListMitarbeiterAuszahlung.Move(iList, iList + 1);
                    ListMitarbeiterAuszahlungNachberarbeiten();

                    AuszahlungObenCommand.NotifyCanExecuteChanged();
                    AuszahlungUntenCommand.NotifyCanExecuteChanged();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Disabled in display mode, with no selection, and for the last row, since there is
        /// nothing below it.
        /// </summary>
        private bool AuszahlungUntenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            if (AktuelleAuszahlung != null)
            {
                if (AktuelleAuszahlung == ListMitarbeiterAuszahlung[ListMitarbeiterAuszahlung.Count - 1])
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        #endregion Auszahlung-Methoden  

        #region Methoden  

        /// <summary>
        /// Only when Jahreslohn was not checked before is a confirmation asked. A No answer
        /// re-checks the previous choice, Monatslohn before Stundenlohn. With Yes, or with neither
        /// old flag set, the new selection stays.
        /// </summary>
        private void ClickRadioButtonJahreslohnExecute(RoutedEventArgs pParameter)
        {
            if (MIsCheckedJahreslohnALT == false)
            {
                if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Art_der_Lohnzahlung_Jahreslohn, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    if (MIsCheckedMonatslohnALT == true)
                    {
                        IsCheckedMonatslohn = true;
                        return;
                    }
                    else if (MIsCheckedStundenlohnALT == true)
                    {
                        IsCheckedStundenlohn = true;
                    }
                }
            }
        }

        /// <summary>
        /// Expects the event source to be a TableView. PostEditor writes the editor's value into
        /// the row at once, and MDataChanged marks the form as changed.
        /// </summary>
        private void OnCellValueChanging(CellValueChangedEventArgs pParameter)
        {
            ((TableView)pParameter.Source).PostEditor();
            MDataChanged = true;
        }

        /// <summary>
        /// Recalculates the selected Lohnart row through AOLOTools.LohnartBerechnen, which supplies
        /// both the stored value (BetragDatenbank) and the display value (BetragDisplay). A null
        /// result leaves both amounts as they were.
        /// </summary>
        private void OnCellValueChanged(CellValueChangedEventArgs pParameter)
        {
            if (MitarbeiterLASelectedItem != null)
            {
                AALStrukLohnartBetrag lohnartBetrag = new AALStrukLohnartBetrag();
                lohnartBetrag = AOLOTools.LohnartBerechnen(MitarbeiterLASelectedItem);
                if (lohnartBetrag != null)
                {
                    MitarbeiterLASelectedItem.AMAMLBetrag = lohnartBetrag.BetragDatenbank;
                    MitarbeiterLASelectedItem.DisplayBetrag = lohnartBetrag.BetragDisplay;
                }
            }
        }

        private void OnCellValueChangedAHVALV(CellValueChangedEventArgs pParameter)
        {

        }

        private void OnCellValueChangedUVGZ(CellValueChangedEventArgs pParameter)
        {
            // Passes a new List holding the same items, so the method works on a list separate
            // from the ListVersicherungUVGZ collection.
            TabVersicherungUVGZAufbauen(new List<AMAMOLOVersicherungDetail>(ListVersicherungUVGZ));
        }

        private void OnCellValueChangedKTG(CellValueChangedEventArgs pParameter)
        {
            // Same pattern as the UVGZ handler, for the KTG tab.
            TabVersicherungKTGAufbauen(new List<AMAMOLOVersicherungDetail>(ListVersicherungKTG));
        }

        private void OnCellValueChangedBVG(CellValueChangedEventArgs pParameter)
        {
            // The enabled state is updated before the BVG tab is rebuilt from a copy of
            // ListVersicherungBVG.
            SetEnabledNichtBVGUnterstellt();
            TabVersicherungBVGAufbauen(new List<AMAMOLOVersicherungDetail>(ListVersicherungBVG));
        }

        // Prüfung ob Datensätze mit AHV-Sonderfall im aktuellen Lohnjahr vorhanden sind
        private void OnChangingAHVSonderfall(DevExpress.Xpf.Editors.EditValueChangingEventArgs pArgs)
        {
            // Runs only in edit mode and only when the flag is being switched on from false. It
            // needs Mitarbeiter to be non-null. If no employment period is found, the change goes
            // through without a question.
            if (MDataEditModus)
            {
                if (AHVSonderfall == false)
                {
                    using (AOMandantLohnContextCore mandantDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(mandantDBContext);
                        AMAMOLOMitarbeiterEinAustritt? lEinAustrittMitarbeiter = AMADBLOMitarbeiterEinAustritt.SelectOneNeusteBeschaeftigungsDauer(mandantDBContext,
                            new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID });

                        if (lEinAustrittMitarbeiter != null)
                        {
                            // Counts the Lohndaten records with AHV-Sonderfall for this employee
                            // in GLLOKalenderJahr, limited to the newest employment period. Any
                            // count above zero leads to the confirmation.
                            if (AMADBLOLohndatenMitarbeiter.CountAlleAHVSonderfall(mandantDBContext, AALGlobal.GLLOKalenderJahr, lEinAustrittMitarbeiter, Mitarbeiter.AMAMIMitarbeiterID) > 0)
                            {
                                string lMessageText = AOResource.MSG_Box_Mitarbeiter_AHV_Sonderfall + Environment.NewLine + Environment.NewLine + AOResource.TXT_Wollen_Sie_wirklich_fortfahren;
                                if (WinUIMessageBox.Show(Application.Current.MainWindow, lMessageText, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                                {
                                    AHVSonderfall = true;
                                }
                                else
                                {
                                    // A No answer cancels the edit, so the editor keeps its old
                                    // value, and marks the event as handled.
                                    pArgs.IsCancel = true;
                                    pArgs.Handled = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        // Prüfung ob Datensätze mit ALV-Sonderfall im aktuellen Lohnjahr vorhanden sind
        private void OnChangingALVSonderfall(DevExpress.Xpf.Editors.EditValueChangingEventArgs pArgs)
        {
            // Same logic as the AHV handler, using CountAlleALVSonderfall and the ALV message. Yes
            // sets ALVSonderfall, No cancels the editor change.
            if (MDataEditModus)
            {
                if (ALVSonderfall == false)
                {
                    using (AOMandantLohnContextCore mandantDBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(mandantDBContext);
                        AMAMOLOMitarbeiterEinAustritt? lEinAustrittMitarbeiter = AMADBLOMitarbeiterEinAustritt.SelectOneNeusteBeschaeftigungsDauer(mandantDBContext,
                            new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID });

                        if (lEinAustrittMitarbeiter != null)
                        {
                            // As in the AHV handler, the count is limited to GLLOKalenderJahr and
                            // the newest employment period found above.
                            if (AMADBLOLohndatenMitarbeiter.CountAlleALVSonderfall(mandantDBContext, AALGlobal.GLLOKalenderJahr, lEinAustrittMitarbeiter, Mitarbeiter.AMAMIMitarbeiterID) > 0)
                            {
                                string lMessageText = AOResource.MSG_Box_Mitarbeiter_ALV_Sonderfall + Environment.NewLine + Environment.NewLine + AOResource.TXT_Wollen_Sie_wirklich_fortfahren;
                                if (WinUIMessageBox.Show(Application.Current.MainWindow, lMessageText, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                                {
                                    ALVSonderfall = true;
                                }
                                else
                                {
                                    pArgs.IsCancel = true;
                                    pArgs.Handled = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion Methoden  
    }
}
