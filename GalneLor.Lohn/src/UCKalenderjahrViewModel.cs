/*
 * Backs a WPF view that lists the AMAMOLOKalenderjahr records of the client database, shows the
 * AMAMOLOAbrechnungsPeriode entries of the selected year, and opens a modal detail window to
 * create or edit a year. On load it reads all years, sets read-only mode from the logged-in user's
 * permission, and fills in the title and button texts. Selecting a year loads its periods through
 * a fresh EF Core context. The detail window reports back through
 * SetOrAddInListUCKalenderjahrViewModelMessage, which replaces or appends a row, while outgoing
 * messages ask the main module to refresh, dim or close, and ask the grid which row to focus.
 * AOCleanup has to run when the view is discarded, because it drops the messenger registrations
 * made in the constructor and in OnLoaded.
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
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Works on one selected year (AktuellesKalenderjahr) and derives from it the period list,
    /// which commands are available, and the input handed to the detail dialog.
    /// </summary>
    public class UCKalenderjahrViewModel : ObservableRecipient, IAOCleanup
    {
        #region property

        /// <summary>
        /// Names handed to OnPropertyChanged in the setters below; each one must equal its
        /// property's name, or bindings on that property will not refresh.
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// True when the user may only view; it blocks the new and delete commands.
        /// </summary>
        private bool _nurAnzeigen = false;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Always the negation of NurAnzeigen, kept as its own property so views can bind the
        /// opposite state; SetNurAnzeigen sets both together.
        /// </summary>
        private bool _nurAnzeigenInvers = false;

        public const string TextPropertyName = "Text";

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";

        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";

        public const string FontFamilyPropertyName = "FontFamily";

        public const string ListKalenderjahrPropertyName = "ListKalenderjahr";

        public const string AktuellesKalenderjahrPropertyName = "AktuellesKalenderjahr";
        /// <summary>
        /// The selected year; null means nothing is selected, which hides the period area and
        /// disables the edit and delete commands.
        /// </summary>
        private AMAMOLOKalenderjahr _aktuellesKalenderjahr = null;

        public const string VisibilityAbrechnungsperiodePropertyName = "VisibilityAbrechnungsperiode";
        private bool _visibilityAbrechnungsperiode = false;

        public const string ListAbrechnungsperiodePropertyName = "ListAbrechnungsperiode";

        public const string AktuelleAbrechnungsperiodePropertyName = "AktuelleAbrechnungsperiode";
        private AMAMOLOAbrechnungsPeriode _aktuelleAbrechnungsperiode = null;
        #endregion       

        #region Variable

        /// <summary>
        /// Mode of the most recent detail-window start, true for a new year and false for editing;
        /// it is set right before each StartKalenderjahrDetail call.
        /// </summary>
        private bool MKalenderjahrNeuModus = true;
        private string _text = string.Empty;
        private string _ButtonTextAendernAnzeigen = string.Empty;
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;
        /// <summary>
        /// Taken from the user configuration at construction and read again in OnLoaded, so a
        /// changed setting shows on the next load.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        /// <summary>
        /// Replaced as a whole by AlleKalenderjahreLesen, so bindings rely on ListKalenderjahr's
        /// property change notification and not only on the collection's own events.
        /// </summary>
        private ObservableCollection<AMAMOLOKalenderjahr> _listKalenderjahr = new ObservableCollection<AMAMOLOKalenderjahr>();
        private ObservableCollection<AMAMOLOAbrechnungsPeriode> _listAbrechnungsperiode = new ObservableCollection<AMAMOLOAbrechnungsPeriode>();
        #endregion

        #region Commands
        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand AbbruchCommand { get; private set; }

        public RelayCommand KalenderjahrAktualisierenCommand { get; private set; }

        public RelayCommand KalenderjahrGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand KalenderjahrNeuCommand { get; private set; }

        public RelayCommand KalenderjahrAendernCommand { get; private set; }

        public RelayCommand KalenderjahrLoeschenCommand { get; private set; }

        #endregion

        #region Konstruktor

        public UCKalenderjahrViewModel()
        {
            // Handles results from the detail window: Update overwrites the row at the current
            // selection's position and focuses it, and Add appends the year and focuses it. Any
            // other ListAction is ignored, and this registration lasts until AOCleanup.
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCKalenderjahrViewModelMessage>(this,
            (r, m) =>
            {
                if (m.ListAction == MessageEnumListAction.Update)
                {
                    this.SetKalenderjahrInListe(m.Lohnjahr, true);
                }
                else if (m.ListAction == MessageEnumListAction.Add)
                {

                    this.AddKalenderjahrInListe(m.Lohnjahr);
                }
            });

            LoadedCommand = new RelayCommand(OnLoaded);
            AbbruchCommand = new RelayCommand(AbbruchExecute);

            KalenderjahrAktualisierenCommand = new RelayCommand(KalenderjahrAktualisierenExecute, KalenderjahrAktualisierenCanExecute);
            KalenderjahrNeuCommand = new RelayCommand(KalenderjahrNeuExecute, KalenderjahrNeuCanExecute);
            KalenderjahrAendernCommand = new RelayCommand(KalenderjahrAendernExecute, KalenderjahrAendernCanExecute);
            KalenderjahrLoeschenCommand = new RelayCommand(KalenderjahrLoeschenExecute, KalenderjahrLoeschenCanExecute);

            // Double-click runs the edit action without any CanExecute, so it also works in
            // read-only mode, where the button reads as show instead of change.
            KalenderjahrGridMouseDoubleClickCommand = new RelayCommand(KalenderjahrAendernExecute);
        }

        #endregion

        #region property
        public bool NurAnzeigen
        {
            get { return _nurAnzeigen; }
            set
            {
                // Each setter returns early on an equal value, so repeated writes of the same
                // value raise no PropertyChanged.
                if (_nurAnzeigen == value)
                {
                    return;
                }

                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        public bool NurAnzeigenInvers
        {
            get { return _nurAnzeigenInvers; }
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

        public string Text
        {
            get { return _text; }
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

        public string ButtonTextAendernAnzeigen
        {
            get { return _ButtonTextAendernAnzeigen; }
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
        public string ButtonTextAendernAnzeigenShortcut
        {
            get { return _buttonTextAendernAnzeigenShortcut; }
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

        public string FontFamily
        {
            get { return _fontFamily; }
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

        public ObservableCollection<AMAMOLOKalenderjahr> ListKalenderjahr
        {
            get { return _listKalenderjahr; }
            set
            {
                if (this._listKalenderjahr == value)
                {
                    return;
                }

                this._listKalenderjahr = value;
                this.OnPropertyChanged(ListKalenderjahrPropertyName);
            }
        }

        public AMAMOLOKalenderjahr AktuellesKalenderjahr
        {
            get { return _aktuellesKalenderjahr; }
            set
            {
                if (_aktuellesKalenderjahr == value)
                {
                    return;
                }

                _aktuellesKalenderjahr = value;
                OnPropertyChanged(AktuellesKalenderjahrPropertyName);
                // On each selection change, the periods of the chosen year are read without
                // tracking, in the user's language, and the list is replaced. A null selection
                // instead hides the period area and empties the existing list in place.
                if (_aktuellesKalenderjahr != null)
                {
                    VisibilityAbrechnungsperiode = true;
                    using (AOMandantLohnContextCore _DBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_DBContext);
                        ListAbrechnungsperiode = AMADBLOAbrechnungsPeriode.SelectAllIncludeNoTracking(_DBContext, _aktuellesKalenderjahr.AMAKJJahr, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                    }
                }
                else
                {
                    VisibilityAbrechnungsperiode = false;
                    ListAbrechnungsperiode.Clear();
                }
                // Edit and delete availability depends on the selection, so both buttons are
                // re-evaluated after every change.
                KalenderjahrAendernCommand.NotifyCanExecuteChanged();
                KalenderjahrLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        public bool VisibilityAbrechnungsperiode
        {
            get { return _visibilityAbrechnungsperiode; }
            set
            {
                if (_visibilityAbrechnungsperiode == value)
                {
                    return;
                }

                _visibilityAbrechnungsperiode = value;
                OnPropertyChanged(VisibilityAbrechnungsperiodePropertyName);
            }
        }

        public ObservableCollection<AMAMOLOAbrechnungsPeriode> ListAbrechnungsperiode
        {
            get { return _listAbrechnungsperiode; }
            set
            {
                if (_listAbrechnungsperiode == value)
                {
                    return;
                }

                _listAbrechnungsperiode = value;
                OnPropertyChanged(ListAbrechnungsperiodePropertyName);
            }
        }
        public AMAMOLOAbrechnungsPeriode AktuelleAbrechnungsperiode
        {
            get { return _aktuelleAbrechnungsperiode; }
            set
            {
                if (_aktuelleAbrechnungsperiode == value)
                {
                    return;
                }

                _aktuelleAbrechnungsperiode = value;
                OnPropertyChanged(AktuelleAbrechnungsperiodePropertyName);
            }
        }

        #endregion

        #region commandexecute

        private void AbbruchExecute()
        {
            this.CloseFenster();
        }

        private void KalenderjahrAktualisierenExecute()
        {
            this.AlleKalenderjahreLesen();
        }

        public bool KalenderjahrAktualisierenCanExecute()
        {
            return true;
        }

        private bool KalenderjahrNeuCanExecute()
        {
            // Creating a year is blocked in read-only mode.
            if (this.NurAnzeigen == true)
            {
                return false;
            }

            return true;
        }

        private void KalenderjahrNeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // Opens the dialog empty. ShowDialog blocks, so the refresh message below goes out
                // only after the window closes, whatever the user did there.
                MKalenderjahrNeuModus = true;
                StartKalenderjahrDetail(MKalenderjahrNeuModus);
                Messenger.Send(new RefreshKalenderjahrUCMainModulViewModelMessage("RefreshKalenderjahr"));
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, and the finally block still restores the
                // cursor.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        private void StartKalenderjahrDetail(bool pNeuKalenderModus)
        {
            try
            {
                // Dims the main module while the modal window is open; the finally block sets the
                // opacity back to 100 even when opening fails.
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                WIKalenderjahrDetailView WIKalenderjahrDetail = new WIKalenderjahrDetailView();
                WIKalenderjahrDetailViewModel WIKalenderjahrDetailVM = null;

                // Reuses a DataContext the view already set, but only when its runtime type is
                // exactly WIKalenderjahrDetailViewModel; anything else is replaced by a new
                // instance.
                if (WIKalenderjahrDetail!.DataContext != null && WIKalenderjahrDetail.DataContext.GetType() == typeof(WIKalenderjahrDetailViewModel))
                {
                    WIKalenderjahrDetailVM = (WIKalenderjahrDetailViewModel)WIKalenderjahrDetail.DataContext;
                }
                else
                {//wenn noch keine ViewModel dann setzen
                    WIKalenderjahrDetailVM = new WIKalenderjahrDetailViewModel();
                    WIKalenderjahrDetail.DataContext = WIKalenderjahrDetailVM;
                }

                // New mode passes no start year. Edit mode passes a DeepClone of the selected row
                // rather than the grid's own object, and the edited result comes back through the
                // Update message.
                if (pNeuKalenderModus)
                {
                    WIKalenderjahrDetailVM!.StartKalenderjahr = null;
                }
                else
                {
                    WIKalenderjahrDetailVM!.StartKalenderjahr = AktuellesKalenderjahr.DeepClone<AMAMOLOKalenderjahr>();
                }
                // The window is owned by the main window and centered on it; StartOwnerWindow
                // gives the detail view model a handle to its own window.
                WIKalenderjahrDetail!.Owner = Application.Current.MainWindow;
                WIKalenderjahrDetail.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                WIKalenderjahrDetailVM!.StartOwnerWindow = WIKalenderjahrDetail;
                WIKalenderjahrDetail.ShowDialog();

                ((IAOCleanup)WIKalenderjahrDetail)?.AOCleanup();
                // After the window's cleanup has run, both local references are released.
                WIKalenderjahrDetailVM = null;
                WIKalenderjahrDetail = null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        private void KalenderjahrAendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // Does nothing when there is no selection, which matters for the double-click
                // command because it has no CanExecute.
                if (AktuellesKalenderjahr != null)
                {
                    AMAMOLOKalenderjahr? VKalenderjahr = null;

                    using (AOMandantLohnContextCore _DBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_DBContext);
                        // Re-reads the selected year from the database first. The fetched record
                        // only decides whether the dialog opens; the dialog still receives a clone
                        // of the grid's selection.
                        VKalenderjahr = AMADBLOKalenderjahr.SelectOne(_DBContext, AktuellesKalenderjahr);
                    }
                    if (VKalenderjahr != null)
                    {
                        MKalenderjahrNeuModus = false;
                        StartKalenderjahrDetail(MKalenderjahrNeuModus);
                    }
                    else
                    {
                        // The year no longer exists in the database since the list was read, so a
                        // notice is shown instead of the dialog.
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

        public bool KalenderjahrAendernCanExecute()
        {
            if (AktuellesKalenderjahr != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes the selected year after a database existence check and a Yes/No confirmation
        /// whose default button is No.
        /// </summary>
        private void KalenderjahrLoeschenExecute()
        {
            if (AktuellesKalenderjahr != null)
            {
                AMAMOLOKalenderjahr? VKalenderjahr = null;

                using (AOMandantLohnContextCore _DBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    VKalenderjahr = AMADBLOKalenderjahr.SelectOne(_DBContext, AktuellesKalenderjahr);
                }
                if (VKalenderjahr != null)
                {
                    if (WinUIMessageBox.Show((FrameworkElement)Application.Current.MainWindow, AOResource.MSG_Box_Kalenderjahr_Loeschen_Text, AOResource.MSG_Box_Kalenderjahr_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        try
                        {
                            AALGlobal.SetMouseCursorToWait();
                            AALStrukTest VLoeschenResult = new AALStrukTest();

                            using (AOMandantLohnContextCore _DBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(_DBContext);
                                // Loeschen reports problems through the Message of its
                                // AALStrukTest result; SaveChanges runs in the same context either
                                // way.
                                VLoeschenResult = AMADBLOKalenderjahr.Loeschen(_DBContext, AktuellesKalenderjahr);
                                _DBContext.SaveChanges();
                            }
                            // The main module is told to refresh whether or not the delete
                            // returned a message.
                            Messenger.Send(new RefreshKalenderjahrUCMainModulViewModelMessage("RefreshKalenderjahr"));

                            // An empty message means success, and the row is removed from the
                            // list; otherwise the row stays and the message is shown.
                            if (string.IsNullOrEmpty(VLoeschenResult.Message))
                            {
                                this.ListKalenderjahr.Remove(AktuellesKalenderjahr);
                            }
                            else
                            {
                                // The cursor is reset before the box opens, so the wait cursor is
                                // not shown while the user reads the message.
                                AALGlobal.SetMouseCursorToNull();
                                WinUIMessageBox.Show((FrameworkElement)Application.Current.MainWindow, VLoeschenResult.Message, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Exclamation);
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
        /// Only the newest year can be deleted: the list is sorted descending by AMAKJJahr, and its
        /// first entry must match the selection's year. For example, with years 5, 6 and 7 in the
        /// list, selecting 7 returns true and selecting 6 returns false. Read-only mode, no
        /// selection or an empty list all return false.
        /// </summary>
        public bool KalenderjahrLoeschenCanExecute()
        {
            if (NurAnzeigen == true)
            {
                return false;
            }

            if (AktuellesKalenderjahr != null)
            {
                if (ListKalenderjahr != null && ListKalenderjahr.Count > 0)
                {
                    AMAMOLOKalenderjahr? VKalenderjahr = ListKalenderjahr.OrderByDescending(o => o.AMAKJJahr).FirstOrDefault();

                    if (VKalenderjahr != null && VKalenderjahr.AMAKJJahr == AktuellesKalenderjahr.AMAKJJahr)
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        #endregion

        #region methods

        private void OnLoaded()
        {
            // WeakReferenceMessenger throws when a recipient registers twice for the same message
            // type, and Loaded can fire more than once, so any earlier registration is removed
            // first.
            WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this,
               (r, m) =>
               {
                   this.OnChangedLOAlleDatenNeuLesen();
               });
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

            // Years are read only on the first load; later loads keep the existing list.
            if (ListKalenderjahr.Count == 0)
            {
                this.AlleKalenderjahreLesen();
            }

            // SetNurAnzeigen must run before SetToolTipText, which picks the button texts based on
            // NurAnzeigen.
            this.SetNurAnzeigen();
            this.SetTitel();
            this.SetToolTipText();
            AALGlobal.SetMouseCursorToNull();
        }

        private void OnChangedLOAlleDatenNeuLesen()
        {
            this.AlleKalenderjahreLesen();
        }

        private void CloseFenster()
        {
            // Asks the main module to close the view registered under this function id.
            Messenger.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.Lohn_Einstellungen_Kalenderjahr));
        }

        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            // The view is read-only when the permission lookup for the logged-in user's security
            // group, using these fixed ids, yields Lesen; any other result leaves full access.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!.Value, 60, 601000, 601070) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Lesen)
            {
                NurAnzeigen = true;
            }
            NurAnzeigenInvers = !NurAnzeigen;
            // The new and delete commands depend on NurAnzeigen, so their buttons are
            // re-evaluated.
            KalenderjahrNeuCommand.NotifyCanExecuteChanged();
            KalenderjahrLoeschenCommand.NotifyCanExecuteChanged();
        }

        private void SetTitel()
        {
            try
            {
                Text = AOResource.TXT_Kalenderjahrverwaltung;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        private void SetToolTipText()
        {
            // Read-only users see the edit button labeled as show, with the matching shortcut
            // text.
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

        private void AlleKalenderjahreLesen()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // Clearing first means a failed read leaves an empty grid rather than the old
                // rows; on success the list is replaced by the collection returned from SelectAll.
                ListKalenderjahr.Clear();
                using (AOMandantLohnContextCore _DBContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_DBContext);
                    ListKalenderjahr = AMADBLOKalenderjahr.SelectAll(_DBContext);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                // Runs in finally, so after every read the grid is asked to focus row 0, provided
                // any rows exist.
                this.SetSelektierungAufErsteZeileKalenderjahr();
                AALGlobal.SetMouseCursorToNull();
            }
        }

        private void SetSelektierungAufErsteZeileKalenderjahr()
        {
            if (ListKalenderjahr.Count > 0)
            {
                Messenger.Send(new SetFocusedOnGridRowKalenderjahrKalenderjahrViewMessage(0));
            }
        }

        public void AddKalenderjahrInListe(AMAMOLOKalenderjahr pKalenderjahr)
        {
            // IndexOf returns the first occurrence, so the focused index is Count - 1 unless the
            // same instance was already in the list.
            ListKalenderjahr.Add(pKalenderjahr);

            int VZeile = ListKalenderjahr.IndexOf(pKalenderjahr);
            this.Messenger.Send(new SetFocusedRowKalenderjahrKalenderjahrViewMessage(VZeile));
        }

        public void SetKalenderjahrInListe(AMAMOLOKalenderjahr pKalenderjahr, bool pRowCursorSetzen)
        {
            // The row to replace is located by the current selection, not by pKalenderjahr. For
            // example, a selection at index 2 is removed, pKalenderjahr is inserted at 2, and row
            // 2 is focused when pRowCursorSetzen is true; if the selection is not in the list
            // (index -1), nothing changes.
            int VZeile = ListKalenderjahr.IndexOf(AktuellesKalenderjahr);

            if (VZeile >= 0)
            {
                ListKalenderjahr.RemoveAt(VZeile);
                ListKalenderjahr.Insert(VZeile, pKalenderjahr);
                if (VZeile >= 0)
                {
                    if (pRowCursorSetzen == true)
                    {
                        this.Messenger.Send(new SetFocusedRowKalenderjahrKalenderjahrViewMessage(VZeile));
                    }
                }
            }
        }

        /// <summary>
        /// Releases the view model's state when the view is discarded. Clearing the selection
        /// through its setter also hides and empties the periods and refreshes the command states,
        /// and the unregister calls end both handler registrations.
        /// </summary>
        public void AOCleanup()
        {
            ListKalenderjahr.Clear();
            AktuellesKalenderjahr = null;
            WeakReferenceMessenger.Default.Unregister<SetOrAddInListUCKalenderjahrViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            this.Messenger.UnregisterAll(this);
            base.OnActivated();
        }
        #endregion
    }
}
