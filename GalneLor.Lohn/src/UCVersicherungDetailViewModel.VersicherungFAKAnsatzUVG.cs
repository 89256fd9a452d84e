/*
 * Handles the insurer lookup and the child-row editing of one insurance record in the detail view
 * model. An insurer can be picked from a popup list or typed as a number, and either way it fills
 * the name and address fields. FAK-Ansatz rows and UVG, UVGZ, KTG and BVG detail rows are added,
 * changed or deleted through modal dialogs. Each dialog is built the same way: create the window,
 * reuse or attach its view model, hand it copies of the current list, the parent insurance and the
 * selected row, show it modally, then clean it up. For a saved parent (MNeuModus false), edit and
 * delete go to the mandant database first; in new mode only the in-memory lists change. Dialogs
 * report back through the public Add...InListe and Set...InListe methods, which update the bound
 * list and send a message that moves the grid's focused row.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.WindowsUI;
using System.ComponentModel;
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Input;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
    public partial class UCVersicherungDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        //=====================================================================
        // Versicherung

        #region " Versicherung "

        private void ListVersicherungExecute()
        {
            // Opens the insurer selection popup next to the edit button and, when the user
            // confirms, copies the chosen insurer into this record. The popup gets
            // StartVersicherungsArt and, when a number has already been typed, a stub insurer
            // holding only that number as its start value.
            WIAuswahlVersicherungen LWIAuswahlVersicherungen = new();
            WIAuswahlVersicherungenViewModel TheWeakWIAuswahlVersicherungenViewModel = null;

            // Falls der Startwert für die DataContext Eigenschaft vorhanden ist und der Typ stimmt.
            if ((LWIAuswahlVersicherungen.DataContext != null) && (LWIAuswahlVersicherungen.DataContext.GetType() == typeof(WIAuswahlVersicherungenViewModel)))
            {
                // Uses the view model the window created from its own markup when it has exactly
                // this type. Otherwise a new one is created and attached as DataContext, so the
                // setup code below always has a view model to fill.
                TheWeakWIAuswahlVersicherungenViewModel = (WIAuswahlVersicherungenViewModel)LWIAuswahlVersicherungen.DataContext;
            }
            else
            {
                TheWeakWIAuswahlVersicherungenViewModel = new WIAuswahlVersicherungenViewModel();
                LWIAuswahlVersicherungen.DataContext = TheWeakWIAuswahlVersicherungenViewModel;
            }

            // Reset first so a start insurer from an earlier opening is never carried over; it is
            // only set again when VersichererNr is non-empty.
            TheWeakWIAuswahlVersicherungenViewModel.StartVersicherung = null;
            TheWeakWIAuswahlVersicherungenViewModel.StartVersicherungsArt = StartVersicherungsArt;

            if (!String.IsNullOrEmpty(VersichererNr))
            {
                TheWeakWIAuswahlVersicherungenViewModel.StartVersicherung = new()
                {
                    ASYVEVersicherungsNr = VersichererNr
                };
            }

            // Mitteilung an das ViewModel, Position des Buttons zu bestimmen für die Anzeige der Liste Versicherungen
            Messenger.Send(new SetRelativePointButtonEditVersicherungUCVersicherungDetailViewMessage());

            // MainWindow oder RestoreDown (nicht Maximized)
            if (Application.Current.MainWindow.WindowState == WindowState.Maximized)
            {
                // In a maximized main window the popup is placed from the virtual screen origin
                // plus the button position, shifted 8 pixels up and left.
                // PositionEditButtonVersicherung is read only after the message above has been
                // sent. The list height is the main window height minus the button's Y minus 18;
                // for example, ActualHeight 1000 and button Y 300 give 682.
                TheWeakWIAuswahlVersicherungenViewModel.PositionLeft = SystemParameters.VirtualScreenLeft + PositionEditButtonVersicherung.X - 8;
                TheWeakWIAuswahlVersicherungenViewModel.PostionTop = SystemParameters.VirtualScreenTop + PositionEditButtonVersicherung.Y - 8;
                TheWeakWIAuswahlVersicherungenViewModel.WindowHeight = Application.Current.MainWindow.ActualHeight - PositionEditButtonVersicherung.Y - 18;
            }
            else
            {
                // In a restored window the popup is placed at the main window's own Left and Top
                // plus the button offset, with a 10-pixel margin at the bottom. Example: Top 100,
                // button Y 200 and ActualHeight 700 give a top of 300 and a height of 490.
                TheWeakWIAuswahlVersicherungenViewModel.PositionLeft = Application.Current.MainWindow.Left + PositionEditButtonVersicherung.X;
                TheWeakWIAuswahlVersicherungenViewModel.PostionTop = Application.Current.MainWindow.Top + PositionEditButtonVersicherung.Y;
                TheWeakWIAuswahlVersicherungenViewModel.WindowHeight = Application.Current.MainWindow.ActualHeight - PositionEditButtonVersicherung.Y - 10;
            }

            // A computed height under 250 happens when the button sits near the bottom of a small
            // window. It is replaced by a fixed 400 so the list stays usable; for example, 700 -
            // 500 - 10 = 190 becomes 400.
            if (TheWeakWIAuswahlVersicherungenViewModel.WindowHeight < 250)
            {
                TheWeakWIAuswahlVersicherungenViewModel.WindowHeight = 400;
            }

            LWIAuswahlVersicherungen.Owner = StartOwnerWindow;
            // ShowDialog blocks until the popup closes, so its result can only be read after this
            // call.
            LWIAuswahlVersicherungen.ShowDialog();

            // DialogResult is a nullable bool, so a popup closed without an explicit true result
            // is treated the same as cancel and nothing is copied.
            if (LWIAuswahlVersicherungen.DialogResult == true)
            {
                if (TheWeakWIAuswahlVersicherungenViewModel.Result != null)
                {
                    ASYMOVersicherung LVersicherung = TheWeakWIAuswahlVersicherungenViewModel.Result;

                    // Number and name are always overwritten. The address fields below are
                    // replaced only when the chosen insurer has a non-empty value, so existing
                    // entries survive blanks in the source record.
                    VersichererNr = LVersicherung.ASYVEVersicherungsNr;
                    Name = LVersicherung.ASYVEName;

                    if (!String.IsNullOrEmpty(LVersicherung.ASYVEStrasse))
                    {
                        Strasse = LVersicherung.ASYVEStrasse;
                    }

                    if (!String.IsNullOrEmpty(LVersicherung.ASYVEPostfach))
                    {
                        Postfach = LVersicherung.ASYVEPostfach;
                    }

                    if (!String.IsNullOrEmpty(LVersicherung.ASYVEPlz))
                    {
                        // OrdnungsNrPlz is taken together with Plz and only when a postal code is
                        // present, so the two always come from the same source.
                        Plz = LVersicherung.ASYVEPlz;
                        OrdnungsNrPlz = LVersicherung.ASYVEOrdnungsNrPlz;
                    }

                    if (!String.IsNullOrEmpty(LVersicherung.ASYVEOrt))
                    {
                        Ort = LVersicherung.ASYVEOrt;
                    }

                    if (!String.IsNullOrEmpty(LVersicherung.ASYVELandCD))
                    {
                        LandCD = LVersicherung.ASYVELandCD;
                    }
                }
            }

            // Cleanup runs whether the user confirmed or cancelled. Only the local reference to
            // the view model is dropped afterwards.
            LWIAuswahlVersicherungen?.AOCleanup();
            TheWeakWIAuswahlVersicherungenViewModel = null;
        }

        private void VersicherungsNrKeyDownExecute(KeyEventArgs e)
        {
            // F4 in the number field opens the same selection list as the list button. Any other
            // key does nothing here.
            if (e.Key == Key.F4)
            {
                ListVersicherungExecute();
            }
        }

        private void VersicherungsNrLostFocusExecute()
        {
            // A lookup by number runs only when the number differs from the one recorded at the
            // last focus loss. OldVersichererNr is updated afterwards, so leaving the field again
            // without changing it does not query a second time.
            if (!String.Equals(OldVersichererNr, VersichererNr))
            {
                if (!String.IsNullOrEmpty(VersichererNr))
                {
                    // Numbers longer than 10 characters skip the database query but are still
                    // recorded in OldVersichererNr. The fields filled earlier keep their values in
                    // that case.
                    if (VersichererNr.Length <= 10)
                    {
                        // A short-lived system database context is opened for this one lookup and
                        // disposed by the using block.
                        using (AOSystemContextCore LAOSystemContextCore = new(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            // Datenbank-Connection prüfen
                            AOSystemContextCore.CheckDbConnectionOpen(LAOSystemContextCore);

                            // MSelectedVersicherung keeps the result, which is null when no
                            // insurer matches both the number and StartVersicherungsArt. The else
                            // branch further down reuses this stored result instead of querying
                            // again.
                            MSelectedVersicherung = ASYDBVersicherung.SelectOne(LAOSystemContextCore, VersichererNr, StartVersicherungsArt);

                            if (MSelectedVersicherung != null)
                            {
                                // Name is taken unconditionally here, while each address part is
                                // taken only when it is non-empty, the same rule the selection
                                // list uses.
                                Name = MSelectedVersicherung.ASYVEName;

                                if (!String.IsNullOrEmpty(MSelectedVersicherung.ASYVEStrasse))
                                {
                                    Strasse = MSelectedVersicherung.ASYVEStrasse;
                                }

                                if (!String.IsNullOrEmpty(MSelectedVersicherung.ASYVEPostfach))
                                {
                                    Postfach = MSelectedVersicherung.ASYVEPostfach;
                                }

                                if (!String.IsNullOrEmpty(MSelectedVersicherung.ASYVEPlz))
                                {
                                    Plz = MSelectedVersicherung.ASYVEPlz;
                                    OrdnungsNrPlz = MSelectedVersicherung.ASYVEOrdnungsNrPlz;
                                }

                                if (!String.IsNullOrEmpty(MSelectedVersicherung.ASYVEOrt))
                                {
                                    Ort = MSelectedVersicherung.ASYVEOrt;
                                }

                                if (!String.IsNullOrEmpty(MSelectedVersicherung.ASYVELandCD))
                                {
                                    LandCD = MSelectedVersicherung.ASYVELandCD;
                                }
                            }
                        }
                    }
                }

                // This is also reached when the number was cleared, so clearing the field and
                // retyping the same number triggers a new lookup.
                OldVersichererNr = VersichererNr;
            }
            else
            {
                // When the number is unchanged but the name was emptied in the meantime, the name
                // is restored from the last looked-up insurer without a database query.
                if ((MSelectedVersicherung != null) && (String.IsNullOrEmpty(Name)))
                {
                    Name = MSelectedVersicherung.ASYVEName;
                }
            }
        }

        #endregion " Versicherung "

        //=====================================================================
        // FAKAnsatzMethoden

        #region " FAKAnsatz "

        //---------------------------------------------------------------------
        // Start EditierenDialog
        private void StartFAKAnsatzDetail(Boolean pNeuModus)
        {
            // Opens the FAK-Ansatz edit dialog modally. pNeuModus true starts a new row; false
            // edits a copy of AktuelleFAKAnsatz. The detail window is dimmed through the opacity
            // message before the dialog opens, and set back to 100 in finally, so it is restored
            // even when building or showing the dialog throws.
            try
            {
                // Fenster Transparenz / Opacity (Werte sind im Hintergrund Prozess MainWIApplication/ViewModel, MainWIApplication.xaml.cs) vom WIVersicherungDetailView setzen
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWIVersicherungDetailViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                WIFAKAnsatzDetailView LWIFAKAnsatzDetailView = new();
                WIFAKAnsatzDetailViewModel TheWeakWIFAKAnsatzDetailViewModel;

                // Falls der Startwert für die DataContext Eigenschaft vorhanden ist und der Typ stimmt.
                if ((LWIFAKAnsatzDetailView.DataContext != null) && (LWIFAKAnsatzDetailView.DataContext.GetType() == typeof(WIFAKAnsatzDetailViewModel)))
                {
                    TheWeakWIFAKAnsatzDetailViewModel = (WIFAKAnsatzDetailViewModel)LWIFAKAnsatzDetailView.DataContext;
                }
                else
                {
                    TheWeakWIFAKAnsatzDetailViewModel = new WIFAKAnsatzDetailViewModel();
                    LWIFAKAnsatzDetailView.DataContext = TheWeakWIFAKAnsatzDetailViewModel;
                }

                // StartWert setzen
                TheWeakWIFAKAnsatzDetailViewModel.StartListFAKAnsatz = null;

                if ((ListFAKAnsatz != null) && (ListFAKAnsatz.Count > 0))
                {
                    // The dialog gets a new list holding the same elements, so adding or removing
                    // items there does not change ListFAKAnsatz itself. A null or empty
                    // ListFAKAnsatz leaves StartListFAKAnsatz null rather than passing an empty
                    // list.
                    TheWeakWIFAKAnsatzDetailViewModel.StartListFAKAnsatz = new List<AMAMOLOVersicherungFAKAnsatz>(ListFAKAnsatz);
                }

                TheWeakWIFAKAnsatzDetailViewModel.StartVersicherung = null;

                if (Versicherung != null)
                {
                    // Tiefe/Deep Kopie des Objekts erstellen und ViewModel-Eigenschaft zuweisen.
                    TheWeakWIFAKAnsatzDetailViewModel.StartVersicherung = Versicherung.DeepClone<AMAMOLOVersicherung>();
                }

                // Two modes are passed on. MNeuModus tells whether the parent insurance is itself
                // in new mode, and pNeuModus tells whether the FAK row being edited is new.
                TheWeakWIFAKAnsatzDetailViewModel.StartVersicherungNeuModus = MNeuModus;
                TheWeakWIFAKAnsatzDetailViewModel.StartVersicherungDetailNeuModus = pNeuModus;

                if (pNeuModus)
                {
                    TheWeakWIFAKAnsatzDetailViewModel.StartFAKAnsatz = null;
                }
                else
                {
                    // Tiefe/Deep Kopie des Objekts erstellen und ViewModel-Eigenschaft zuweisen.
                    TheWeakWIFAKAnsatzDetailViewModel.StartFAKAnsatz = AktuelleFAKAnsatz.DeepClone<AMAMOLOVersicherungFAKAnsatz>();
                }

                LWIFAKAnsatzDetailView.Owner = StartOwnerWindow;
                LWIFAKAnsatzDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                LWIFAKAnsatzDetailView.ShowDialog();

                LWIFAKAnsatzDetailView?.AOCleanup();
                TheWeakWIFAKAnsatzDetailViewModel = null;
                LWIFAKAnsatzDetailView = null;

                return;
            }
            catch (Exception ex)
            {
                // Errors are only logged here; the opacity reset in finally still runs afterwards.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                return;
            }
            finally
            {
                // Fenster Transparenz / Opacity (Werte sind im Hintergrund Prozess MainWIApplication/ViewModel, MainWIApplication.xaml.cs) vom WIVersicherungDetailView setzen
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWIVersicherungDetailViewModelMessage(100));
            }
        }

        //---------------------------------------------------------------------
        // FAKAnsatzNeu
        public Boolean FAKAnsatzNeuCanExecute()
        {
            // Adding is blocked only in display-only mode; it does not depend on any selection.
            if (NurAnzeigen)
            {
                return false;
            }

            return true;
        }

        private void FAKAnsatzNeuExecute()
        {
            // The wait cursor is set before the dialog opens and reset in finally, however the
            // call ends.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // The field records the mode of the dialog now being opened, in addition to
                // passing it as the argument.
                MVersicherungDeatilNeuModus = true;

                StartFAKAnsatzDetail(MVersicherungDeatilNeuModus);

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        //---------------------------------------------------------------------
        // FAKAnsatzAendern
        public Boolean FAKAnsatzAendernCanExecute()
        {
            // Editing depends only on a selected row. NurAnzeigen is not checked here.
            if (AktuelleFAKAnsatz != null)
            {
                return true;
            }

            return false;
        }

        private void FAKAnsatzAendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                if (AktuelleFAKAnsatz != null)
                {
                    // For a saved parent the row is first re-read from the mandant database. If it
                    // no longer exists there, a not-found message is shown and the dialog is not
                    // opened. The loaded row serves only as an existence check; the dialog still
                    // works on AktuelleFAKAnsatz.
                    if (MNeuModus == false)
                    {
                        AMAMOLOVersicherungFAKAnsatz LAMAMOLOVersicherungFAKAnsatz = null;

                        using (AOMandantLohnContextCore LAOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // Datenbank-Connection prüfen
                            AOMandantLohnContextCore.CheckDbConnectionOpen(LAOMandantLohnContextCore);

                            LAMAMOLOVersicherungFAKAnsatz = AMADBLOVersicherungFAKAnsatz.SelectOne(LAOMandantLohnContextCore, AktuelleFAKAnsatz);
                        }

                        if (LAMAMOLOVersicherungFAKAnsatz != null)
                        {
                            MVersicherungDeatilNeuModus = false;

                            StartFAKAnsatzDetail(MVersicherungDeatilNeuModus);
                        }
                        else
                        {
                            AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        // For a parent in new mode the row exists only in memory, so the dialog
                        // opens without a database check.
                        MVersicherungDeatilNeuModus = false;

                        StartFAKAnsatzDetail(MVersicherungDeatilNeuModus);
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        //---------------------------------------------------------------------
        // FAKAnsatzLoeschen
        private Boolean FAKAnsatzLoeschenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            if (AktuelleFAKAnsatz != null)
            {
                return true;
            }

            return false;
        }

        private void FAKAnsatzLoeschenExecute()
        {
            // The default button is No, so a deletion needs an explicit Yes from the user.
            if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_VersicherungDetail_FAKAnsatz_Loeschen_Text, AOResource.MSG_Box_VersicherungDetail_FAKAnsatz_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                try
                {
                    AALGlobal.SetMouseCursorToWait();

                    if (AktuelleFAKAnsatz != null)
                    {
                        // For a saved parent the row is deleted in the database and the change is
                        // saved before it leaves the in-memory list. If either step throws, the
                        // catch logs the error and the list keeps the row.
                        if (MNeuModus == false)
                        {
                            using (AOMandantLohnContextCore LAOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                // Datenbank-Connection prüfen
                                AOMandantLohnContextCore.CheckDbConnectionOpen(LAOMandantLohnContextCore);

                                AMADBLOVersicherungFAKAnsatz.Loeschen(LAOMandantLohnContextCore, AktuelleFAKAnsatz);

                                _ = LAOMandantLohnContextCore.SaveChanges();
                            }
                        }

                        // In new mode this removal from the list is the only effect of deleting.
                        _ = ListFAKAnsatz.Remove(AktuelleFAKAnsatz);
                    }

                    return;
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                    return;
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
            }
        }

        //---------------------------------------------------------------------
        // FAKAnsatzAktualisieren
        private Boolean FAKAnsatzAktualisierenCanExecute()
        {
            // Bei Neuanlage nicht möglich
            if (MNeuModus)
            {
                return false;
            }

            return true;
        }

        private void FAKAnsatzAktualisierenExecute()
        {
            AlleFAKAnsatzLesen();
        }

        //-------------------------------------------------------------------
        // Mitteilung vom WIFAKAnsatzDetailView, WIFAKAnsatzDetailViewModel

        public void AddVersicherungDetailFAKAnsatzInListe(AMAMOLOVersicherungFAKAnsatz pVersicherungFAKAnsatz)
        {
            // The new row is appended, so IndexOf returns the last position unless an equal item
            // already appears earlier in the list. That index is sent so the view can focus the
            // new row.
            ListFAKAnsatz.Add(pVersicherungFAKAnsatz);

            int LIndex = ListFAKAnsatz.IndexOf(pVersicherungFAKAnsatz);

            // Mitteilung an das ViewModel, FocusedRow setzen
            WeakReferenceMessenger.Default.Send(new SetFocusedRowFAKAnsatzUCVersicherungDetailViewMessage(LIndex));
        }

        public void SetVersicherungDetailFAKAnsatzInListe(AMAMOLOVersicherungFAKAnsatz pVersicherungFAKAnsatz, bool pRowCursorSetzen)
        {
            // The row to replace is found through AktuelleFAKAnsatz, not through the argument, so
            // the selection must still point to the edited row when the dialog reports back. If it
            // is not found (-1), nothing changes. Example: the current row at index 2 is removed
            // and the new object inserted at 2, so it keeps its position.
            int LIndex = ListFAKAnsatz.IndexOf(AktuelleFAKAnsatz);

            if (LIndex >= 0)
            {
                ListFAKAnsatz.RemoveAt(LIndex);
                ListFAKAnsatz.Insert(LIndex, pVersicherungFAKAnsatz);

                // RowCursor soll gesetzt werden
                if (LIndex >= 0)
                {
                    // Focus is moved only when the caller asks for it.
                    if (pRowCursorSetzen)
                    {
                        // Mitteilung an das ViewModel, FocusedRow setzen
                        WeakReferenceMessenger.Default.Send(new SetFocusedRowFAKAnsatzUCVersicherungDetailViewMessage(LIndex));
                    }
                }
            }
        }

        #endregion " FAKAnsatz "

        //=====================================================================
        // UVGMethoden           
        #region " UVG "

        //---------------------------------------------------------------------
        // UVGNeu
        public Boolean UVGNeuCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the shared detail dialog in new mode. The list it works on is chosen inside
        /// StartVersicherungDetailDetail from StartVersicherungsArt, not by this command.
        /// </summary>
        private void UVGNeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                MVersicherungDeatilNeuModus = true;

                StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        //---------------------------------------------------------------------
        // UVGAendern
        public Boolean UVGAendernCanExecute()
        {
            // Like FAK-Ansatz editing, this depends only on a selected UVG row, not on
            // NurAnzeigen.
            if (AktuelleUVG != null)
            {
                return true;
            }

            return false;
        }

        private void UVGAendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                if (AktuelleUVG != null)
                {
                    // For a saved parent, AktuelleUVG is checked against the database through
                    // AMADBLOVersicherungDetail before the dialog opens. A missing record shows
                    // the not-found message instead. For a parent in new mode the dialog opens
                    // directly.
                    if (MNeuModus == false)
                    {
                        AMAMOLOVersicherungDetail LAMAMOLOVersicherungDetail = null;

                        using (AOMandantLohnContextCore LAOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // Datenbank-Connection prüfen
                            AOMandantLohnContextCore.CheckDbConnectionOpen(LAOMandantLohnContextCore);

                            LAMAMOLOVersicherungDetail = AMADBLOVersicherungDetail.SelectOne(LAOMandantLohnContextCore, AktuelleUVG);
                        }

                        if (LAMAMOLOVersicherungDetail != null)
                        {
                            MVersicherungDeatilNeuModus = false;

                            StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);
                        }
                        else
                        {
                            AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        MVersicherungDeatilNeuModus = false;

                        StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        //---------------------------------------------------------------------
        // Start UVGDetail
        private void StartVersicherungDetailDetail(Boolean pVersicherungDetailModus)
        {
            // Opens the detail dialog shared by UVG, UVGZ, KTG and BVG rows. StartVersicherungsArt
            // decides which list and which selected row are handed over. Unlike
            // StartFAKAnsatzDetail, this method has no try block and sends no opacity messages;
            // errors reach the calling command's catch.
            WIVersicherungDetailDetailView LWIVersicherungDetailDetailView = new();
            WIVersicherungDetailDetailViewModel TheWeakWIVersicherungDetailDetailViewModel;

            // Falls der Startwert für die DataContext Eigenschaft vorhanden ist und der Typ stimmt.
            if ((LWIVersicherungDetailDetailView.DataContext != null) && (LWIVersicherungDetailDetailView.DataContext.GetType() == typeof(WIVersicherungDetailDetailViewModel)))
            {
                TheWeakWIVersicherungDetailDetailViewModel = (WIVersicherungDetailDetailViewModel)LWIVersicherungDetailDetailView.DataContext;
            }
            else
            {
                TheWeakWIVersicherungDetailDetailViewModel = new WIVersicherungDetailDetailViewModel();
                LWIVersicherungDetailDetailView.DataContext = TheWeakWIVersicherungDetailDetailViewModel;
            }

            // StartWert setzen
            TheWeakWIVersicherungDetailDetailViewModel.StartVersicherung = null;
            TheWeakWIVersicherungDetailDetailViewModel.StartVersicherungsArt = StartVersicherungsArt;

            // The parent insurance is deep-cloned, so changes made in the dialog do not reach
            // Versicherung directly.
            if (Versicherung != null)
            {
                // Tiefe/Deep Kopie des Objekts erstellen und ViewModel-Eigenschaft zuweisen.
                TheWeakWIVersicherungDetailDetailViewModel.StartVersicherung = Versicherung.DeepClone<AMAMOLOVersicherung>();
            }

            TheWeakWIVersicherungDetailDetailViewModel.StartListVersicherungDetail = null;


            // Each branch copies the list for the current insurance type. For a type outside these
            // four cases, StartListVersicherungDetail stays null. Unlike FAK-Ansatz, an empty list
            // is passed as an empty copy.
            switch (StartVersicherungsArt)
            {
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.VERSicherungsArtUVG:
                    TheWeakWIVersicherungDetailDetailViewModel.StartListVersicherungDetail = new List<AMAMOLOVersicherungDetail>(ListUVG);
                    break;
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.VERSichungsArtUVGZ:
                    TheWeakWIVersicherungDetailDetailViewModel.StartListVersicherungDetail = new List<AMAMOLOVersicherungDetail>(ListUVGZ);
                    break;
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.VERSicherungsArtKTG:
                    TheWeakWIVersicherungDetailDetailViewModel.StartListVersicherungDetail = new List<AMAMOLOVersicherungDetail>(ListKTG);
                    break;
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.VERSicherungsArtBVG:
                    TheWeakWIVersicherungDetailDetailViewModel.StartListVersicherungDetail = new List<AMAMOLOVersicherungDetail>(ListBVG);
                    break;
            }

            TheWeakWIVersicherungDetailDetailViewModel.StartVersicherungNeuModus = MNeuModus;
            TheWeakWIVersicherungDetailDetailViewModel.StartVersicherungDetailNeuModus = pVersicherungDetailModus;

            // In new mode no start row is given. In edit mode the selected row of the same type as
            // the list above is deep-cloned, so cancelling leaves it unchanged.
            if (pVersicherungDetailModus)
            {
                TheWeakWIVersicherungDetailDetailViewModel.StartVersicherungDetail = null;
            }
            else
            {
                switch (StartVersicherungsArt)
                {
                    case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.VERSicherungsArtUVG:
                        TheWeakWIVersicherungDetailDetailViewModel.StartVersicherungDetail = AktuelleUVG.DeepClone<AMAMOLOVersicherungDetail>();
                        break;
                    case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.VERSichungsArtUVGZ:
                        TheWeakWIVersicherungDetailDetailViewModel.StartVersicherungDetail = AktuelleUVGZ.DeepClone<AMAMOLOVersicherungDetail>();
                        break;
                    case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.VERSicherungsArtKTG:
                        TheWeakWIVersicherungDetailDetailViewModel.StartVersicherungDetail = AktuelleKTG.DeepClone<AMAMOLOVersicherungDetail>();
                        break;
                    case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.VERSicherungsArtBVG:
                        TheWeakWIVersicherungDetailDetailViewModel.StartVersicherungDetail = AktuelleBVG.DeepClone<AMAMOLOVersicherungDetail>();
                        break;
                }
            }

            // Grösze des Fenster aus der XML Datei lesen
            RestoreFromXML(LWIVersicherungDetailDetailView);

            // The child view model gets the dialog window itself as its StartOwnerWindow, which is
            // the same property this view model uses as the owner for its own dialogs.
            LWIVersicherungDetailDetailView.Owner = StartOwnerWindow;
            LWIVersicherungDetailDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            TheWeakWIVersicherungDetailDetailViewModel.StartOwnerWindow = LWIVersicherungDetailDetailView;
            // The window size is read from the XML file before the dialog is shown and written
            // back after ShowDialog returns, so a resize made during this session is used the next
            // time the dialog opens.
            LWIVersicherungDetailDetailView.ShowDialog();

            // Grösze des Fenster in der XML Datei speichern
            WriteToXML(LWIVersicherungDetailDetailView);

            LWIVersicherungDetailDetailView?.AOCleanup();
            TheWeakWIVersicherungDetailDetailViewModel = null;

            LWIVersicherungDetailDetailView = null;
        }

        //---------------------------------------------------------------------
        // UVGLoeschen
        private Boolean UVGLoeschenCanExecute()
        {
            // Deleting needs a selected UVG row and is blocked in display-only mode.
            if (NurAnzeigen)
            {
                return false;
            }

            if (AktuelleUVG != null)
            {
                return true;
            }

            return false;
        }

        private void UVGLoeschenExecute()
        {
            if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_VersicherungDetail_UVG_Loeschen_Text, AOResource.MSG_Box_VersicherungDetail_UVG_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                try
                {
                    AALGlobal.SetMouseCursorToWait();

                    if (AktuelleUVG != null)
                    {
                        // For a saved parent, Loeschen returns a message. An empty message means
                        // success: the changes are saved and the row is removed from ListUVG. A
                        // non-empty message is shown as a warning, and nothing is saved or
                        // removed.
                        if (MNeuModus == false)
                        {
                            string LMeldung = string.Empty;

                            using (AOMandantLohnContextCore LAOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                // Datenbank-Connection prüfen
                                AOMandantLohnContextCore.CheckDbConnectionOpen(LAOMandantLohnContextCore);

                                LMeldung = AMADBLOVersicherungDetail.Loeschen(LAOMandantLohnContextCore, AktuelleUVG);

                                if (String.IsNullOrEmpty(LMeldung))
                                {
                                    _ = LAOMandantLohnContextCore.SaveChanges();

                                    // Daten löschen
                                    _ = ListUVG.Remove(AktuelleUVG);
                                }
                                else
                                {
                                    // The cursor is reset before the warning box so no wait cursor
                                    // is shown while the user reads it. Finally resets it again
                                    // afterwards.
                                    AALGlobal.SetMouseCursorToNull();
                                    _ = WinUIMessageBox.Show(Application.Current.MainWindow, LMeldung, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                            }
                        }
                        else
                        {
                            // Daten löschen
                            _ = ListUVG.Remove(AktuelleUVG);
                        }
                    }

                    return;
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                    return;
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
            }
        }

        //---------------------------------------------------------------------
        // UVGAktualisieren
        private Boolean UVGAktualisierenCanExecute()
        {
            // Bei Neuanlage nicht möglich
            if (MNeuModus)
            {
                // Reloading is not offered while the parent is in new mode.
                return false;
            }

            return true;
        }

        private void UVGAktualisierenExecute()
        {
            AlleUVGLesen();
        }

        //-------------------------------------------------------------------
        // Mitteilung vom WIVersicherungDetailDetailView, WIVersicherungDetailDetailViewModel

        public void AddVersicherungDetailUVGInListe(AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            // Works like the FAK-Ansatz counterpart, but on ListUVG and with the UVG focus
            // message.
            ListUVG.Add(pVersicherungDetail);

            int LIndex = ListUVG.IndexOf(pVersicherungDetail);

            // Mitteilung an das ViewModel, FocusedRow setzen
            WeakReferenceMessenger.Default.Send(new SetFocusedRowUVGUCVersicherungDetailViewMessage(LIndex));
        }

        public void SetVersicherungDetailUVGInListe(AMAMOLOVersicherungDetail pVersicherungDetail, bool pRowCursorSetzen)
        {
            // Replaces the row at AktuelleUVG's index in place. If the selection is no longer in
            // ListUVG, the call does nothing and no focus message is sent.
            int LIndex = ListUVG.IndexOf(AktuelleUVG);

            if (LIndex >= 0)
            {
                ListUVG.RemoveAt(LIndex);
                ListUVG.Insert(LIndex, pVersicherungDetail);

                // RowCursor soll gesetzt werden
                if (LIndex >= 0)
                {
                    if (pRowCursorSetzen)
                    {
                        // Mitteilung an das ViewModel, FocusedRow setzen
                        WeakReferenceMessenger.Default.Send(new SetFocusedRowUVGUCVersicherungDetailViewMessage(LIndex));
                    }
                }
            }
        }

        #endregion " UVG "

        //=====================================================================
        // UVGZMethoden
        #region " UVGZ "

        //---------------------------------------------------------------------
        // UVGZNeu
        public Boolean UVGZNeuCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            return true;
        }

        private void UVGZNeuExecute()
        {
            // Same flow as UVGNeu. The dialog uses the UVGZ list only when StartVersicherungsArt
            // is the UVGZ type.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                MVersicherungDeatilNeuModus = true;

                StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        //---------------------------------------------------------------------
        // UVGZAendern
        public Boolean UVGZAendernCanExecute()
        {
            // Depends only on a selected UVGZ row; NurAnzeigen is not checked.
            if (AktuelleUVGZ != null)
            {
                return true;
            }

            return false;
        }

        private void UVGZAendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                if (AktuelleUVGZ != null)
                {
                    // For a saved parent, AktuelleUVGZ is re-read from the mandant database first.
                    // If it is missing, the not-found message is shown; otherwise the shared
                    // detail dialog opens in edit mode.
                    if (MNeuModus == false)
                    {
                        AMAMOLOVersicherungDetail LAMAMOLOVersicherungDetail = null;

                        using (AOMandantLohnContextCore LAOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // Datenbank-Connection prüfen
                            AOMandantLohnContextCore.CheckDbConnectionOpen(LAOMandantLohnContextCore);

                            LAMAMOLOVersicherungDetail = AMADBLOVersicherungDetail.SelectOne(LAOMandantLohnContextCore, AktuelleUVGZ);
                        }

                        if (LAMAMOLOVersicherungDetail != null)
                        {
                            MVersicherungDeatilNeuModus = false;

                            StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);
                        }
                        else
                        {
                            AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        // For a parent in new mode the UVGZ row exists only in memory, so no
                        // database check is made.
                        MVersicherungDeatilNeuModus = false;

                        StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                return;
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        //---------------------------------------------------------------------
        // UVGZLoeschen
        private Boolean UVGZLoeschenCanExecute()
        {
            // Deleting a UVGZ row needs a selection and is blocked in display-only mode, the same
            // rule as for UVG.
            if (NurAnzeigen)
            {
                return false;
            }

            if (AktuelleUVGZ != null)
            {
                return true;
            }

            return false;
        }
        #endregion " UVGZ "
    }
}
