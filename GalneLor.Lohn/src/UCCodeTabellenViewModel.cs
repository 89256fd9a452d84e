/*
 * Backs a screen that maintains three record lists (AMAMOLOAbteilung, AMAMOLOGruppe and
 * AMAMOLOSprache) and hosts four embedded user controls. OnLoaded registers for a reload message,
 * reads each list from the database the first time it is empty, creates the embedded controls
 * once, and then derives the read-only state from the user's permission. Each list has the same
 * command set: refresh, new, change (also run by a grid double click) and delete. New and change
 * open a modal detail window. Messages named after the detail view models are handled in the
 * constructor and either replace the row at the current selection or append a row. Delete asks for
 * confirmation and removes the row only when the delete helper returns no message. Grid focus is
 * never set directly; the view is told which row to focus through messenger messages carrying a
 * row index. AOCleanup clears the lists, cleans up the embedded controls and unregisters every
 * message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Diagnostics;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalneLor.Model;
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Resources.Resources;
using GalneLor.Datenbank;
using DevExpress.Xpf.WindowsUI;
using System.Windows;
using System.Windows.Media;


namespace GalneLor.Lohn
{
    /// <summary>
    /// ObservableRecipient supplies OnPropertyChanged and the Messenger used in AOCleanup.
    /// IAOCleanup lets the owner release lists, child controls and message registrations when the
    /// screen goes away.
    /// </summary>
    public class UCCodeTabellenViewModel: ObservableRecipient, IAOCleanup
    {
        #region Field

        /// <summary>
        /// Mode flags for the three detail windows. The new command sets a flag to true and the
        /// change command sets it to false, each just before it opens the detail window and passes
        /// the flag as that window's mode.
        /// </summary>
        bool MAbteilungNeuModus = true;
        bool MGruppeNeuModus = true;
        bool MSpracheNeuModus = true;

        #endregion


        #region -----Public Property-----

        /// <summary>
        /// LoadedCommand runs OnLoaded. AbbruchCommand asks the surrounding module to close this
        /// screen.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        /// <summary>
        /// Per-list command set. The double-click command runs the same action as the change
        /// command but is built without a CanExecute, so it relies on the action's own null check
        /// of the selection.
        /// </summary>
        public RelayCommand AbteilungAktualisierenCommand { get; private set; }
        public RelayCommand AbteilungGridMouseDoubleClickCommand { get; private set; }
        public RelayCommand AbteilungNeuCommand { get; private set; }
        public RelayCommand AbteilungAendernCommand { get; private set; }
        public RelayCommand AbteilungLoeschenCommand { get; private set; }

        public RelayCommand GruppeAktualisierenCommand { get; private set; }
        public RelayCommand GruppeGridMouseDoubleClickCommand { get; private set; }
        public RelayCommand GruppeNeuCommand { get; private set; }
        public RelayCommand GruppeAendernCommand { get; private set; }
        public RelayCommand GruppeLoeschenCommand { get; private set; }

        public RelayCommand SpracheAktualisierenCommand { get; private set; }
        public RelayCommand SpracheGridMouseDoubleClickCommand { get; private set; }
        public RelayCommand SpracheNeuCommand { get; private set; }
        public RelayCommand SpracheAendernCommand { get; private set; }
        public RelayCommand SpracheLoeschenCommand { get; private set; }



        /// <summary>
        /// The property-name constants are the names passed to OnPropertyChanged by the matching
        /// setters below.
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// True when the permission check in SetNurAnzeigen yields the display-only activity code.
        /// It disables the new and delete commands and relabels the change button; it does not
        /// disable the change command.
        /// </summary>
        private bool _nurAnzeigen = false;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Kept as the negation of NurAnzeigen. It is written only in SetNurAnzeigen, so the two
        /// stay opposite only if NurAnzeigen is changed through that method.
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
        /// Starts from the user configuration at construction time. OnLoaded reads the
        /// configuration again, so a change made between construction and loading is picked up.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string ListAbteilungenPropertyName = "ListAbteilungen";
        /// <summary>
        /// The list collections start empty. OnLoaded treats Count == 0 as "not read yet", so an
        /// empty table is queried again on every load.
        /// </summary>
        private ObservableCollection<AMAMOLOAbteilung> _listAbteilungen = new ObservableCollection<AMAMOLOAbteilung>();

        public const string AktuelleAbteilungPropertyName = "AktuelleAbteilung";
        /// <summary>
        /// Current selection of the department grid; null means no row is selected. The setter
        /// refreshes the CanExecute of the change and delete commands.
        /// </summary>
        private AMAMOLOAbteilung _aktuelleAbteilung;

        public const string ListGruppePropertyName = "ListGruppe";
        private ObservableCollection<AMAMOLOGruppe> _listGruppe = new ObservableCollection<AMAMOLOGruppe>();

        public const string AktuelleGruppePropertyName = "AktuelleGruppe";
        private AMAMOLOGruppe _aktuelleGruppe;

        public const string ListSprachePropertyName = "ListSprache";
        private ObservableCollection<AMAMOLOSprache> _listSprache = new ObservableCollection<AMAMOLOSprache>();

        public const string AktuelleSprachePropertyName = "AktuelleSprache";
        private AMAMOLOSprache _aktuelleSprache;

        public const string ContentEMailAbsenderPropertyName = "ContentEMailAbsender";
        /// <summary>
        /// The embedded content controls are null until OnLoaded creates them, and AOCleanup sets
        /// them back to null.
        /// </summary>
        private UserControl _contentEMailAbsender;

        public const string ContentEMailVorlagePropertyName = "ContentEMailVorlage";
        private UserControl _contentEMailVorlage;

        public const string ContentWaehrungUmrechnungsKursPropertyName = "ContentWaehrungUmrechnungsKurs";
        private UserControl _contentWaehrungUmrechnungsKurs;

        public const string ContentValidierungPropertyName = "ContentValidierung";
        private UserControl _contentValidierung;

        /// <summary>
        /// All setters in this region compare with the stored value and return early, so assigning
        /// an equal value raises no PropertyChanged. For strings this is a value comparison; for
        /// collections and controls it compares references.
        /// </summary>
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

        public string ButtonTextAendernAnzeigen
        {
            get
            {
                return _ButtonTextAendernAnzeigen;
            }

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
            get
            {
                return _buttonTextAendernAnzeigenShortcut;
            }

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
            get
            {
                return _fontFamily;
            }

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

        /// <summary>
        /// The setter swaps the whole collection. The read methods assign a freshly returned
        /// collection, so bindings learn of the new data through PropertyChanged for this property,
        /// not through collection-change events.
        /// </summary>
        public ObservableCollection<AMAMOLOAbteilung> ListAbteilungen
        {
            get
            {
                return _listAbteilungen;
            }

            set
            {
                if (_listAbteilungen == value)
                {
                    return;
                }

                _listAbteilungen = value;
                OnPropertyChanged(ListAbteilungenPropertyName);
            }
        }

        public AMAMOLOAbteilung AktuelleAbteilung
        {
            get
            {
                return _aktuelleAbteilung;
            }

            set
            {
                if (_aktuelleAbteilung == value)
                {
                    return;
                }

                // Store the value and raise PropertyChanged before re-querying the commands, so
                // their CanExecute methods see the new selection.
                _aktuelleAbteilung = value;
                OnPropertyChanged(AktuelleAbteilungPropertyName);

                // Both the change and delete commands test AktuelleAbteilung for null, so their
                // enabled state is re-evaluated on every selection change.
                AbteilungAendernCommand.NotifyCanExecuteChanged();
                AbteilungLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Same replace-the-collection behaviour as ListAbteilungen; AlleGruppenLesen assigns the
        /// result of the query here.
        /// </summary>
        public ObservableCollection<AMAMOLOGruppe> ListGruppe
        {
            get
            {
                return _listGruppe;
            }

            set
            {
                if (_listGruppe == value)
                {
                    return;
                }

                _listGruppe = value;
                OnPropertyChanged(ListGruppePropertyName);
            }
        }

        /// <summary>
        /// Group selection; null disables the group change and delete commands through the
        /// notifications below.
        /// </summary>
        public AMAMOLOGruppe AktuelleGruppe
        {
            get
            {
                return _aktuelleGruppe;
            }

            set
            {
                if (_aktuelleGruppe == value)
                {
                    return;
                }

                _aktuelleGruppe = value;
                OnPropertyChanged(AktuelleGruppePropertyName);

                GruppeAendernCommand.NotifyCanExecuteChanged();
                GruppeLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Same replace-the-collection behaviour as ListAbteilungen; AlleSprachenLesen assigns the
        /// result of the query here.
        /// </summary>
        public ObservableCollection<AMAMOLOSprache> ListSprache
        {
            get
            {
                return _listSprache;
            }

            set
            {
                if (_listSprache == value)
                {
                    return;
                }

                _listSprache = value;
                OnPropertyChanged(ListSprachePropertyName);
            }
        }

        /// <summary>
        /// Language selection; null disables the language change and delete commands through the
        /// notifications below.
        /// </summary>
        public AMAMOLOSprache AktuelleSprache
        {
            get
            {
                return _aktuelleSprache;
            }

            set
            {
                if (_aktuelleSprache == value)
                {
                    return;
                }

                _aktuelleSprache = value;
                OnPropertyChanged(AktuelleSprachePropertyName);

                SpracheAendernCommand.NotifyCanExecuteChanged();
                SpracheLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Embedded control that OnLoaded creates together with its UCEMailAbsenderMandantViewModel
        /// as DataContext.
        /// </summary>
        public UserControl ContentEMailAbsender
        {
            get
            {
                return _contentEMailAbsender;
            }

            set
            {
                if (_contentEMailAbsender == value)
                {
                    return;
                }

                _contentEMailAbsender = value;
                OnPropertyChanged(ContentEMailAbsenderPropertyName);
            }
        }

        /// <summary>
        /// Embedded control that OnLoaded creates with a UCEMailVorlageMandantViewModel whose
        /// StartModulID is set before the view exists.
        /// </summary>
        public UserControl ContentEMailVorlage
        {
            get
            {
                return _contentEMailVorlage;
            }

            set
            {
                if (_contentEMailVorlage == value)
                {
                    return;
                }

                _contentEMailVorlage = value;
                OnPropertyChanged(ContentEMailVorlagePropertyName);
            }
        }

        /// <summary>
        /// Embedded control that OnLoaded creates without assigning a DataContext here.
        /// </summary>
        public UserControl ContentWaehrungUmrechnungsKurs
        {
            get
            {
                return _contentWaehrungUmrechnungsKurs;
            }

            set
            {
                if (_contentWaehrungUmrechnungsKurs == value)
                {
                    return;
                }

                _contentWaehrungUmrechnungsKurs = value;
                OnPropertyChanged(ContentWaehrungUmrechnungsKursPropertyName);
            }
        }

        /// <summary>
        /// Embedded control that OnLoaded creates without assigning a DataContext here.
        /// </summary>
        public UserControl ContentValidierung
        {
            get
            {
                return _contentValidierung;
            }

            set
            {
                if (_contentValidierung == value)
                {
                    return;
                }

                _contentValidierung = value;
                OnPropertyChanged(ContentValidierungPropertyName);
            }
        }
        #endregion


        #region -----Konstruktor-----

        /// <summary>
        /// The message handlers are registered here, before the commands are created, so they exist
        /// even before the view has loaded. AOCleanup removes them again.
        /// </summary>
        public UCCodeTabellenViewModel()
        {
            // Set replaces the row at the current selection's index and asks the view to focus it.
            // Add appends the record and focuses the new row. Any other ListAction value falls
            // through the switch and is ignored.
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCEAbteilungDetailViewModelMessage>(this, (r, m) =>
            {
                switch (m.ListAction)
                {
                    case MessageEnumListAction.Set_in_Messenger:
                        SetAbteilungInListe(m.Abteilung, true);
                        break;
                    case MessageEnumListAction.Add_in_Messenger:
                        AddAbteilungInListe(m.Abteilung);
                        break;
                }
            });

            // Same Set/Add dispatch for groups, using SetGruppeInListe and AddGruppeInListe.
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCEGruppeDetailViewModelMessage>(this, (r, m) =>
            {
                switch (m.ListAction)
                {
                    case MessageEnumListAction.Set_in_Messenger:
                        SetGruppeInListe(m.Gruppe, true);
                        break;
                    case MessageEnumListAction.Add_in_Messenger:
                        AddGruppeInListe(m.Gruppe);
                        break;
                }
            });

            // Same Set/Add dispatch for languages, using SetSpracheInListe and AddSpracheInListe.
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCESpracheDetailViewModelMessage>(this, (r, m) =>
            {
                switch (m.ListAction)
                {
                    case MessageEnumListAction.Set_in_Messenger:
                        SetSpracheInListe(m.Sprache, true);
                        break;
                    case MessageEnumListAction.Add_in_Messenger:
                        AddSpracheInListe(m.Sprache);
                        break;
                }
            });

			// The commands are created after the handlers. The property setters for the selections
			// call NotifyCanExecuteChanged on them, so a selection must not be assigned before
			// this point.
			this.LoadedCommand = new RelayCommand(OnLoaded);

            this.AbteilungAktualisierenCommand = new RelayCommand(AbteilungAktualisierenExecute, AbteilungAktualisierenCanExecute);
            this.AbteilungNeuCommand = new RelayCommand(AbteilungNeuExecute, AbteilungNeuCanExecute);
            this.AbteilungAendernCommand = new RelayCommand(AbteilungAendernExecute, AbteilungAendernCanExecute);
            this.AbteilungLoeschenCommand = new RelayCommand(AbteilungLoeschenExecute, AbteilungLoeschenCanExecute);
            // The double click opens the change dialog even in display-only mode, which matches
            // the change command, whose CanExecute checks only the selection.
            this.AbteilungGridMouseDoubleClickCommand = new RelayCommand(AbteilungAendernExecute);

            this.GruppeAktualisierenCommand = new RelayCommand(GruppeAktualisierenExecute, GruppeAktualisierenCanExecute);
            this.GruppeNeuCommand = new RelayCommand(GruppeNeuExecute, GruppeNeuCanExecute);
            this.GruppeAendernCommand = new RelayCommand(GruppeAendernExecute, GruppeAendernCanExecute);
            this.GruppeLoeschenCommand = new RelayCommand(GruppeLoeschenExecute, GruppeLoeschenCanExecute);
            // Group double click shares GruppeAendernExecute, which checks AktuelleGruppe for null
            // itself.
            this.GruppeGridMouseDoubleClickCommand = new RelayCommand(GruppeAendernExecute);

            this.SpracheAktualisierenCommand = new RelayCommand(SpracheAktualisierenExecute, SpracheAktualisierenCanExecute);
            this.SpracheNeuCommand = new RelayCommand(SpracheNeuExecute, SpracheNeuCanExecute);  
            this.SpracheAendernCommand = new RelayCommand(SpracheAendernExecute, SpracheAendernCanExecute);
            this.SpracheLoeschenCommand = new RelayCommand(SpracheLoeschenExecute, SpracheLoeschenCanExecute);
            // Language double click shares SpracheAendernExecute, which checks AktuelleSprache for
            // null itself.
            this.SpracheGridMouseDoubleClickCommand = new RelayCommand(SpracheAendernExecute);

            this.AbbruchCommand = new RelayCommand(AbbruchExecute);
        }
        #endregion


        #region -----Commands-----

        /// <summary>
        /// Cancel does not touch the lists; it only sends the close request built in CloseFenster.
        /// </summary>
        private void AbbruchExecute()
        {
            CloseFenster();
        }


        #region Abteilung


        /// <summary>
        /// Forces a reread regardless of whether the list is already filled. The context is
        /// disposed as soon as AlleAbteilungenLesen returns.
        /// </summary>
        private void AbteilungAktualisierenExecute()
        {
            using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AlleAbteilungenLesen(aOMandantLohnContextCore);
            }
        }

        /// <summary>
        /// Refresh is always available, including in display-only mode.
        /// </summary>
        public bool AbteilungAktualisierenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Creating a department is blocked in display-only mode. SetNurAnzeigen re-queries this
        /// command whenever it sets NurAnzeigen.
        /// </summary>
        private bool AbteilungNeuCanExecute()
        {
            if (NurAnzeigen == true)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The wait cursor is set before the dialog opens and reset in finally, so it is restored
        /// even when StartAbteilungDetail throws.
        /// </summary>
        private void AbteilungNeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                MAbteilungNeuModus = true;
                StartAbteilungDetail(MAbteilungNeuModus);
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Opens the department detail window modally. It sends the current global opacity value to
        /// the main module before opening and always sends 100 in finally, so the main module is
        /// reset even if creating or showing the window fails. Control returns only after the
        /// dialog closes. Any list update happens through the Set/Add messages handled in the
        /// constructor, not through a return value.
        /// </summary>
        private void StartAbteilungDetail(bool pNeuAbteilungModus)
        {
            try
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                WIAbteilungDetailView wIAbteilungDetailView = new WIAbteilungDetailView();

                WIAbteilungDetailViewModel cWIAbteilungDetailViewModel = null;
                // An existing DataContext is reused only when its runtime type is exactly
                // WIAbteilungDetailViewModel; a null context or any other type, derived types
                // included, gets a fresh view model.
                if (wIAbteilungDetailView.DataContext != null && wIAbteilungDetailView.DataContext.GetType() == typeof(WIAbteilungDetailViewModel))
                {
                    cWIAbteilungDetailViewModel = (WIAbteilungDetailViewModel)wIAbteilungDetailView.DataContext;
                }
                else
                {
                    cWIAbteilungDetailViewModel = new WIAbteilungDetailViewModel();
                    wIAbteilungDetailView.DataContext = cWIAbteilungDetailViewModel;
                }

                // New mode passes null as the start record. Change mode passes a deep clone, so
                // edits made in the dialog do not alter the object shown in the grid.
                if (pNeuAbteilungModus == true)
                {
                    cWIAbteilungDetailViewModel.StartAbteilung = null;
                }
                else
                {
                    // Requires a selection. The only caller passing false is
                    // AbteilungAendernExecute, which has already checked AktuelleAbteilung for
                    // null.
                    cWIAbteilungDetailViewModel.StartAbteilung = AktuelleAbteilung.DeepClone<AMAMOLOAbteilung>();
                }

                // Owned by the application's main window and centered on it, so the modal dialog
                // stays in front of that window.
                wIAbteilungDetailView.Owner = Application.Current.MainWindow;
                wIAbteilungDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                // The view model receives its own window, set before ShowDialog so it is available
                // while the dialog runs.
                cWIAbteilungDetailViewModel.StartOwnerWindow = wIAbteilungDetailView;
                wIAbteilungDetailView.ShowDialog();

                // Cleanup runs only after ShowDialog returns, and only if the window implements
                // IAOCleanup.
                if (wIAbteilungDetailView is IAOCleanup) ((IAOCleanup)wIAbteilungDetailView).AOCleanup();
                cWIAbteilungDetailViewModel = null;
                wIAbteilungDetailView = null;
            }
            catch(Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }              
        }


        /// <summary>
        /// Before opening the change dialog the record is read again from the database. A record
        /// that no longer exists produces the not-found message instead of a dialog. Without a
        /// selection nothing happens.
        /// </summary>
        private void AbteilungAendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                if (AktuelleAbteilung != null)
                {
                    AMAMOLOAbteilung cAbteilungTemp = null;
                    // The context is disposed before the dialog opens, so no connection is held
                    // while the modal window is up.
                    using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // The connection is opened explicitly before SelectOne runs.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(aOMandantLohnContextCore);
                        cAbteilungTemp = AMADBLOAbteilung.SelectOne(aOMandantLohnContextCore, AktuelleAbteilung);
                    }

                    if (cAbteilungTemp != null)
                    {
                        MAbteilungNeuModus = false;
                        StartAbteilungDetail(MAbteilungNeuModus);
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
                 
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Change is allowed whenever a row is selected, independent of NurAnzeigen, because the
        /// change dialog also serves as the display dialog.
        /// </summary>
        public bool AbteilungAendernCanExecute()
        {
            if (AktuelleAbteilung != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the selected department after a database existence check and a Yes/No
        /// confirmation whose default is No. The same context is used for the check and the delete
        /// and stays open while the confirmation box is shown. The wait cursor covers only the
        /// delete itself.
        /// </summary>
        private void AbteilungLoeschenExecute()
        {
            if (AktuelleAbteilung != null)
            {
                using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AMAMOLOAbteilung cTemp = AMADBLOAbteilung.SelectOne(aOMandantLohnContextCore, AktuelleAbteilung);
                    if (cTemp != null)
                    {
                        MessageBoxResult MsgBoxLoeschenAntwort = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow,
                                           AOResource.MSG_Box_Abteilung_Loeschen_Text,
                                           AOResource.MSG_Box_Abteilung_Loeschen_Titel,
                                           MessageBoxButton.YesNo,
                                           MessageBoxImage.Question,
                                           MessageBoxResult.No);
                        if (MsgBoxLoeschenAntwort == MessageBoxResult.Yes)
                        {
                            try
                            {
                                AALGlobal.SetMouseCursorToWait();

                                // Loeschen reports its result through the returned structure's
                                // Message. SaveChanges runs right after the call, whatever Message
                                // contains.
                                AALStrukTest cStruToTest = AMADBLOAbteilung.Loeschen(aOMandantLohnContextCore, AktuelleAbteilung);
                                aOMandantLohnContextCore.SaveChanges();
                                // Null or empty Message means success, and only then is the row
                                // removed from the grid. For example, Message "" removes the row,
                                // while any non-empty text is shown as a hint and the row stays.
                                if (String.IsNullOrEmpty(cStruToTest.Message) == true)
                                {
                                    ListAbteilungen.Remove(AktuelleAbteilung);
                                }
                                else
                                {
                                    // The cursor is reset before the hint box opens so it is not
                                    // shown over the dialog; finally resets it again.
                                    AALGlobal.SetMouseCursorToNull();
                                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow,
                                               cStruToTest.Message,
                                               AOResource.TXT_Hinweis,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Exclamation);
                                }
                                
                            }
                            catch (Exception e)
                            {
                                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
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
        /// Delete needs both edit permission (NurAnzeigen false) and a selected row. For example,
        /// NurAnzeigen true returns false even with a selection.
        /// </summary>
        public bool AbteilungLoeschenCanExecute()
        {
            if (NurAnzeigen == true)
            {
                return false;
            }
            if (AktuelleAbteilung != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Gruppe


        /// <summary>
        /// Forces a reread of the groups through AlleGruppenLesen, which passes this context to the
        /// query.
        /// </summary>
        private void GruppeAktualisierenExecute()
        {
            using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AlleGruppenLesen(aOMandantLohnContextCore);
            }
        }

        /// <summary>
        /// Refresh is always available, including in display-only mode.
        /// </summary>
        public bool GruppeAktualisierenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Creating a group is blocked in display-only mode. SetNurAnzeigen re-queries this command
        /// whenever it sets NurAnzeigen.
        /// </summary>
        private bool GruppeNeuCanExecute()
        {
            if (NurAnzeigen == true)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// New-group entry point. The wait cursor is restored in finally whether or not
        /// StartGruppeDetail throws.
        /// </summary>
        private void GruppeNeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                MGruppeNeuModus = true;
                StartGruppeDetail(MGruppeNeuModus);
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Group counterpart of StartAbteilungDetail: the same opacity message, DataContext reuse
        /// rule, clone in change mode and cleanup after the modal dialog closes. Opacity 100 is
        /// sent in finally.
        /// </summary>
        private void StartGruppeDetail(bool pNeuGruppeModus)
        {
            try
            { 
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                WIGruppeDetailView wIGruppeDetailView = new WIGruppeDetailView();

                WIGruppeDetailViewModel cWIGruppeDetailViewModel = null;
                // A view model is reused only on an exact runtime type match; otherwise a new one
                // is created and assigned.
                if (wIGruppeDetailView.DataContext != null && wIGruppeDetailView.DataContext.GetType() == typeof(WIGruppeDetailViewModel))
                {
                    cWIGruppeDetailViewModel = (WIGruppeDetailViewModel)wIGruppeDetailView.DataContext;
                }
                else
                {
                    cWIGruppeDetailViewModel = new WIGruppeDetailViewModel();
                    wIGruppeDetailView.DataContext = cWIGruppeDetailViewModel;
                }

                if (pNeuGruppeModus == true)
                {
                    cWIGruppeDetailViewModel.StartGruppe = null;
                }
                else
                {
                    // Change mode requires AktuelleGruppe to be non-null; GruppeAendernExecute
                    // ensures this before calling.
                    cWIGruppeDetailViewModel.StartGruppe = AktuelleGruppe.DeepClone<AMAMOLOGruppe>();
                }
                wIGruppeDetailView.Owner = Application.Current.MainWindow;
                wIGruppeDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                cWIGruppeDetailViewModel.StartOwnerWindow = wIGruppeDetailView;
                // Assigns the same view model instance that is already the DataContext, set just
                // before ShowDialog.
                wIGruppeDetailView.DataContext = cWIGruppeDetailViewModel;
                wIGruppeDetailView.ShowDialog();

                // Cleanup runs after the modal dialog returns, and only if the window implements
                // IAOCleanup.
                if (wIGruppeDetailView is IAOCleanup) ((IAOCleanup)wIGruppeDetailView).AOCleanup();
                cWIGruppeDetailViewModel = null;
                wIGruppeDetailView = null;
            }
            catch(Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }              
        }


        /// <summary>
        /// Rereads the selected group from the database first. A missing record shows the not-found
        /// message; an existing one opens the dialog in change mode.
        /// </summary>
        private void GruppeAendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                if (AktuelleGruppe != null)
                {
                    AMAMOLOGruppe cGruppeTemp = null;
                    // The context is closed before the dialog opens, so no connection stays open
                    // during the modal window.
                    using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(aOMandantLohnContextCore);
                        cGruppeTemp = AMADBLOGruppe.SelectOne(aOMandantLohnContextCore, AktuelleGruppe);
                    }

                    if (cGruppeTemp != null)
                    {
                        MGruppeNeuModus = false;
                        StartGruppeDetail(MGruppeNeuModus);
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
                 
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Change is enabled by selection alone, so display-only users can still open the group
        /// dialog.
        /// </summary>
        public bool GruppeAendernCanExecute()
        {
            if (AktuelleGruppe != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Group delete follows the department flow: existence check, confirmation defaulting to
        /// No, and Loeschen plus SaveChanges on the same context. The row is removed only when
        /// Message is null or empty.
        /// </summary>
        private void GruppeLoeschenExecute()
        {
            if (AktuelleGruppe != null)
            {
                using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AMAMOLOGruppe cTemp = AMADBLOGruppe.SelectOne(aOMandantLohnContextCore, AktuelleGruppe);
                    if (cTemp != null)
                    {
                        MessageBoxResult MsgBoxLoeschenAntwort = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow,
                                           AOResource.MSG_Box_Gruppe_Loeschen_Text,
                                           AOResource.MSG_Box_Gruppe_Loeschen_Titel,
                                           MessageBoxButton.YesNo,
                                           MessageBoxImage.Question,
                                           MessageBoxResult.No);
                        if (MsgBoxLoeschenAntwort == MessageBoxResult.Yes)
                        {
                            try
                            {
                                AALGlobal.SetMouseCursorToWait();

                                AALStrukTest cStruToTest = new AALStrukTest();
                                // The result of Loeschen replaces the freshly created structure;
                                // its Message decides between removing the row and showing the
                                // hint.
                                cStruToTest = AMADBLOGruppe.Loeschen(aOMandantLohnContextCore, AktuelleGruppe);
                                aOMandantLohnContextCore.SaveChanges();
                                if (String.IsNullOrEmpty(cStruToTest.Message) == true)
                                {
                                    ListGruppe.Remove(AktuelleGruppe);
                                }
                                else
                                {
                                    // The cursor is reset before the hint box; finally resets it
                                    // again after the box closes.
                                    AALGlobal.SetMouseCursorToNull();
                                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow,
                                               cStruToTest.Message,
                                               AOResource.TXT_Hinweis,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Exclamation);
                                }
                                
                            }
                            catch (Exception e)
                            {
                                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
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
        /// Requires edit permission and a selected group.
        /// </summary>
        public bool GruppeLoeschenCanExecute()
        {
            if (NurAnzeigen == true)
            {
                return false;
            }
            if (AktuelleGruppe != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Sprache


        /// <summary>
        /// Forces a reread of the languages; AlleSprachenLesen passes this context and true to the
        /// query.
        /// </summary>
        private void SpracheAktualisierenExecute()
        {
            using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AlleSprachenLesen(aOMandantLohnContextCore);
            }
        }

        /// <summary>
        /// Refresh is always available, including in display-only mode.
        /// </summary>
        public bool SpracheAktualisierenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Creating a language is blocked in display-only mode. SetNurAnzeigen re-queries this
        /// command whenever it sets NurAnzeigen.
        /// </summary>
        private bool SpracheNeuCanExecute()
        {
            if (NurAnzeigen == true)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// New-language entry point, with the wait cursor restored in finally.
        /// </summary>
        private void SpracheNeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                MSpracheNeuModus = true;
                StartSpracheDetail(MSpracheNeuModus);
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Language counterpart of StartAbteilungDetail: it dims through the opacity message, shows
        /// the dialog modally with a cloned start record in change mode, cleans up afterwards, and
        /// sends opacity 100 in finally.
        /// </summary>
        private void StartSpracheDetail(bool pNeuSpracheModus)
        {
            try
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                WISpracheDetailView wISpracheDetailView = new WISpracheDetailView();

                WISpracheDetailViewModel cWISpracheDetailViewModel = null;
                // A view model is reused only when its runtime type is exactly
                // WISpracheDetailViewModel.
                if (wISpracheDetailView.DataContext != null && wISpracheDetailView.DataContext.GetType() == typeof(WISpracheDetailViewModel))
                {
                    cWISpracheDetailViewModel = (WISpracheDetailViewModel)wISpracheDetailView.DataContext;
                }
                else
                {
                    cWISpracheDetailViewModel = new WISpracheDetailViewModel();
                    wISpracheDetailView.DataContext = cWISpracheDetailViewModel;
                }

                if (pNeuSpracheModus == true)
                {
                    cWISpracheDetailViewModel.StartSprache = null;
                }
                else
                {
                    // Change mode requires AktuelleSprache to be non-null; SpracheAendernExecute
                    // checks this before calling.
                    cWISpracheDetailViewModel.StartSprache = AktuelleSprache.DeepClone<AMAMOLOSprache>();
                }
                wISpracheDetailView.Owner = Application.Current.MainWindow;
                wISpracheDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                cWISpracheDetailViewModel.StartOwnerWindow = wISpracheDetailView;
                wISpracheDetailView.DataContext = cWISpracheDetailViewModel;
                wISpracheDetailView.ShowDialog();

                // Cleanup runs after the modal dialog closes, and only if the window implements
                // IAOCleanup.
                if (wISpracheDetailView is IAOCleanup) ((IAOCleanup)wISpracheDetailView).AOCleanup();
                cWISpracheDetailViewModel = null;
                wISpracheDetailView = null;
            }
            catch(Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }              
        }


        /// <summary>
        /// Rereads the selected language from the database before opening the change dialog. A
        /// missing record shows the not-found message instead.
        /// </summary>
        private void SpracheAendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                if (AktuelleSprache != null)
                {
                    AMAMOLOSprache cSpracheTemp = null;
                    using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(aOMandantLohnContextCore);
                        cSpracheTemp = AMADBLOSprache.SelectOne(aOMandantLohnContextCore, AktuelleSprache);
                    }

                    if (cSpracheTemp != null)
                    {
                        MSpracheNeuModus = false;
                        StartSpracheDetail(MSpracheNeuModus);
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
                 
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Enabled by selection alone, so display-only users can still open the language dialog.
        /// </summary>
        public bool SpracheAendernCanExecute()
        {
            if (AktuelleSprache != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the department and group delete, the existence check uses its own short-lived
        /// context that is closed before the confirmation box appears. The delete then opens a
        /// second context.
        /// </summary>
        private void SpracheLoeschenExecute()
        {      
            if (AktuelleSprache != null)
            {
                AMAMOLOSprache cSpracheTempCheck = null;
                using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    cSpracheTempCheck = AMADBLOSprache.SelectOne(aOMandantLohnContextCore, AktuelleSprache);
                }

                // A null result means the record is already gone; the not-found message is shown
                // and no confirmation is asked.
                if (cSpracheTempCheck != null)
                {
                    MessageBoxResult MsgBoxLoeschenAntwort = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow,
                                       AOResource.MSG_Box_Sprache_Loeschen_Text,
                                       AOResource.MSG_Box_Sprache_Loeschen_Titel,
                                       MessageBoxButton.YesNo,
                                       MessageBoxImage.Question,
                                       MessageBoxResult.No);
                    if (MsgBoxLoeschenAntwort == MessageBoxResult.Yes)
                    {
                        try
                        {
                            AALGlobal.SetMouseCursorToWait();

                            AALStrukTest cStruToTest = new AALStrukTest();
                            // The second context is opened explicitly, used for Loeschen and
                            // SaveChanges, and disposed before the grid is updated.
                            using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(aOMandantLohnContextCore);
                                cStruToTest = AMADBLOSprache.Loeschen(aOMandantLohnContextCore, AktuelleSprache);
                                aOMandantLohnContextCore.SaveChanges();
                            }

                            // Null or empty Message removes the selected row from ListSprache;
                            // otherwise the text is shown as a hint and the row stays.
                            if (String.IsNullOrEmpty(cStruToTest.Message) == true)
                            {
                                ListSprache.Remove(AktuelleSprache);
                            }
                            else
                            {
                                AALGlobal.SetMouseCursorToNull();
                                DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow,
                                           cStruToTest.Message,
                                           AOResource.TXT_Hinweis,
                                           MessageBoxButton.OK,
                                           MessageBoxImage.Exclamation);
                            }
                            
                        }
                        catch (Exception e)
                        {
                            AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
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
        /// Requires edit permission and a selected language.
        /// </summary>
        public bool SpracheLoeschenCanExecute()
        {
            if (NurAnzeigen == true)
            {
                return false;
            }
            if (AktuelleSprache != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion


        #endregion


        #region -----OnLoaded-----

        /// <summary>
        /// Can run on every Loaded event of the view. The steps are: re-register for the reload
        /// message, refresh the font, read any empty list, create missing embedded controls, then
        /// set permissions, title and button texts.
        /// </summary>
        private void OnLoaded()
        {
            // Unregistering first lets OnLoaded run repeatedly. The messenger throws when the same
            // recipient registers twice for one message type.
            WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this, (r, m) =>
            {
                // The reload message rereads all three lists unconditionally through
                // OnChangedLOAlleDatenNeuLesen.
                OnChangedLOAlleDatenNeuLesen();
            });

            //Default-Abfragen setzen
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
           
            // One context is shared by the three reads. A list that already has rows is kept, so a
            // repeated load does not discard local state; the refresh commands force a reread.
            using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                //DB-Abfragen
                if (ListAbteilungen.Count == 0)
                {
                    AlleAbteilungenLesen(aOMandantLohnContextCore);
                }

                if (ListGruppe.Count == 0)
                {
                    AlleGruppenLesen(aOMandantLohnContextCore);
                }

                if (ListSprache.Count == 0)
                {
                    AlleSprachenLesen(aOMandantLohnContextCore);
                }

                //Laden erst, wenn benötigt!
                if (ContentWaehrungUmrechnungsKurs == null)
                {
                    // Created only once, so their state survives repeated loads until AOCleanup
                    // sets the property back to null.
                    ContentWaehrungUmrechnungsKurs = new UCWaehrungUmrechnungsKursView();
                }

                //Laden erst, wenn benötigt!
                if (ContentEMailAbsender == null)
                {
                    // The view is created first and its view model assigned as DataContext right
                    // after.
                    ContentEMailAbsender = new UCEMailAbsenderMandantView();

                    UCEMailAbsenderMandantViewModel viewModelEMailAbsender = new UCEMailAbsenderMandantViewModel();
                    ((UCEMailAbsenderMandantView)ContentEMailAbsender).DataContext = viewModelEMailAbsender;
                }

                //Laden erst, wenn benötigt!
                if (ContentEMailVorlage == null)
                {
                    //LOHN
                    UCEMailVorlageMandantViewModel viewModelEMailVorlage = new UCEMailVorlageMandantViewModel();
                    // The view model is configured before the view is created and the view model
                    // assigned.
                    viewModelEMailVorlage.StartModulID = 60;

                    ContentEMailVorlage = new UCEMailVorlageMandantView();
                    ((UCEMailVorlageMandantView)ContentEMailVorlage).DataContext = viewModelEMailVorlage;
                }
                //Laden erst, wenn benötigt!
                if (ContentValidierung == null)
                {
                    // Created once, like the other embedded controls.
                    ContentValidierung = new UCValidierungsverwaltungView();
                }
            }
            // SetNurAnzeigen must run before SetToolTipText, which reads NurAnzeigen to choose the
            // button labels.
            SetNurAnzeigen();
            SetTitel();
            SetToolTipText();

            // The read methods already reset the cursor; this final reset also covers a load in
            // which no list needed reading.
            AALGlobal.SetMouseCursorToNull();
        }

        #endregion


        #region -----allgemeine Methoden-----

        /// <summary>
        /// Close the Window
        /// </summary>
        private void CloseFenster()
        {
            // Closing is delegated to the surrounding module, which receives the function
            // identifier of this screen with the message.
            WeakReferenceMessenger.Default.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.App_Code_Tabellen_Aufruf));
        }


        /// <summary>
        /// Set nur anzeigen Felder
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Starts from editable. Only the display-only activity code switches to read-only; any
            // other returned code leaves editing enabled. The lookup uses
            // AAPSGSicherheitsGrID.Value, which throws when the logged-in user's group ID has no
            // value.
            NurAnzeigen = false;
                    
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.anzeigen)
            {
                NurAnzeigen = true;
            }             

            // Kept in step here so that bindings needing the opposite flag do not require a
            // converter.
            NurAnzeigenInvers = !NurAnzeigen;

            // NurAnzeigen raises no CanExecuteChanged of its own, so the six commands whose
            // CanExecute reads it are re-queried here. The change commands are left out because
            // their CanExecute ignores NurAnzeigen.
            AbteilungNeuCommand.NotifyCanExecuteChanged();
            GruppeNeuCommand.NotifyCanExecuteChanged();
            SpracheNeuCommand.NotifyCanExecuteChanged();
            AbteilungLoeschenCommand.NotifyCanExecuteChanged();
            GruppeLoeschenCommand.NotifyCanExecuteChanged();
            SpracheLoeschenCommand.NotifyCanExecuteChanged();
        }


        /// <summary>
        /// Fenster-Titel festlegen
        /// </summary>
        private void SetTitel()
        {
            // The title text comes from the resources; a failure is only logged and Text keeps its
            // previous value.
            try
            {
                Text = AOResource.TXT_Weitere_Stammdaten;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
        }


        /// <summary>
        /// set Button-Text und Button-Shortcut-Text
        /// </summary>
        private void SetToolTipText()
        {
            // In display-only mode the change button gets the display label and shortcut; the
            // change command still runs and opens the detail dialog.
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
        /// Clears the current collection first, then replaces it with the query result. If the
        /// query throws, the error is logged and the grid stays empty.
        /// </summary>
        private void AlleAbteilungenLesen(AOMandantLohnContextCore pContextMandantLohn)
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // Clear on the old collection empties the bound grid at once, even when the
                // following query fails.
                ListAbteilungen.Clear();
                ListAbteilungen = AMADBLOAbteilung.SelectAllNeu();
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                // Runs in finally, so it also runs after a failed query. With an empty list
                // nothing is sent.
                SetSelektierungAufErsteZeileAbteilung();
                AALGlobal.SetMouseCursorToNull();
            }
        }


        /// <summary>
        /// Asks the view to focus row 0 of the department grid, but only when at least one row
        /// exists.
        /// </summary>
        private void SetSelektierungAufErsteZeileAbteilung()
        {
            if (ListAbteilungen.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridAbteilungUCCodeTabellenViewMessage(0));
            }
        }


        /// <summary>
        /// Appends the record and asks the view to focus its row. IndexOf returns the first equal
        /// item; with four rows and no equal item, the new row is at index 4.
        /// </summary>
        public void AddAbteilungInListe(AMAMOLOAbteilung pAbteilung)
        {
            ListAbteilungen.Add(pAbteilung);

            int iNeueZeileInListe = ListAbteilungen.IndexOf(pAbteilung);
            WeakReferenceMessenger.Default.Send(new SetFocusedRowAbteilungUCCodeTabellenViewMessage(iNeueZeileInListe));
        }


        /// <summary>
        /// The row to replace is found through the current selection, not through pAbteilung. If
        /// nothing is selected or the selection is not in the list, IndexOf returns -1 and the
        /// record is dropped. For example, a selection at index 2 gives RemoveAt(2), Insert(2,
        /// pAbteilung), and a focus request for row 2.
        /// </summary>
        public void SetAbteilungInListe(AMAMOLOAbteilung pAbteilung, bool pRowCursorSetzen)
        {
            int iGeanderteZeileInListe = ListAbteilungen.IndexOf(AktuelleAbteilung);

            if (iGeanderteZeileInListe >= 0)
            {
                // Remove and insert at the same index keep the row position, so the focus message
                // can reuse that index.
                ListAbteilungen.RemoveAt(iGeanderteZeileInListe);
                ListAbteilungen.Insert(iGeanderteZeileInListe, pAbteilung);

                if (iGeanderteZeileInListe >= 0)
                {
                    // The Set handler in the constructor always passes true, so the edited row is
                    // refocused.
                    if (pRowCursorSetzen == true)
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusedRowAbteilungUCCodeTabellenViewMessage(iGeanderteZeileInListe));
                    }
                }
            }
        }


        /// <summary>
        /// Same clear-then-replace flow as the department read, but the query receives the caller's
        /// context.
        /// </summary>
        private void AlleGruppenLesen(AOMandantLohnContextCore pContextMandantLohn)
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                ListGruppe.Clear();
                ListGruppe = AMADBLOGruppe.SelectAllNeu(pContextMandantLohn);
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                SetSelektierungAufErsteZeileGruppe();
                AALGlobal.SetMouseCursorToNull();
            }
        }


        /// <summary>
        /// Requests focus on the first group row only when the list is not empty.
        /// </summary>
        private void SetSelektierungAufErsteZeileGruppe()
        {
            if (ListGruppe.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridGruppeUCCodeTabellenViewMessage(0));
            }
        }


        /// <summary>
        /// Appends the group and asks the view to focus the index that IndexOf finds for it.
        /// </summary>
        public void AddGruppeInListe(AMAMOLOGruppe pGruppe)
        {
            ListGruppe.Add(pGruppe);

            int iNeueZeileInListe = ListGruppe.IndexOf(pGruppe);
            WeakReferenceMessenger.Default.Send(new SetFocusedRowGruppeUCCodeTabellenViewMessage(iNeueZeileInListe));
        }


        /// <summary>
        /// The row is located through AktuelleGruppe. A missing selection (index -1) leaves the
        /// list unchanged and sends no focus request.
        /// </summary>
        public void SetGruppeInListe(AMAMOLOGruppe pGruppe, bool pRowCursorSetzen)
        {
            int iGeanderteZeileInListe = ListGruppe.IndexOf(AktuelleGruppe);

            if (iGeanderteZeileInListe >= 0)
            {
                ListGruppe.RemoveAt(iGeanderteZeileInListe);
                ListGruppe.Insert(iGeanderteZeileInListe, pGruppe);

                if (iGeanderteZeileInListe >= 0)
                {
                    if (pRowCursorSetzen == true)
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusedRowGruppeUCCodeTabellenViewMessage(iGeanderteZeileInListe));
                    }
                }
            }
        }


        /// <summary>
        /// Same clear-then-replace flow; the language query gets the caller's context and the flag
        /// true.
        /// </summary>
        private void AlleSprachenLesen(AOMandantLohnContextCore pContextMandantLohn)
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                ListSprache.Clear();
                ListSprache = AMADBLOSprache.SelectAllNeu(pContextMandantLohn, true);
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                SetSelektierungAufErsteZeileSprache();
                AALGlobal.SetMouseCursorToNull();
            }
        }


        /// <summary>
        /// Requests focus on the first language row only when the list is not empty.
        /// </summary>
        private void SetSelektierungAufErsteZeileSprache()
        {
            if (ListSprache.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridSpracheUCCodeTabellenViewMessage(0));
            }
        }


        /// <summary>
        /// Appends the language and asks the view to focus the index that IndexOf finds for it.
        /// </summary>
        public void AddSpracheInListe(AMAMOLOSprache pSprache)
        {
            ListSprache.Add(pSprache);

            int iNeueZeileInListe = ListSprache.IndexOf(pSprache);
            WeakReferenceMessenger.Default.Send(new SetFocusedRowSpracheUCCodeTabellenViewMessage(iNeueZeileInListe));
        }


        /// <summary>
        /// Replaces the row at the current language selection. With no selection in the list, the
        /// incoming record is not added.
        /// </summary>
        public void SetSpracheInListe(AMAMOLOSprache pSprache, bool pRowCursorSetzen)
        {
            int iGeanderteZeileInListe = ListSprache.IndexOf(AktuelleSprache);

            if (iGeanderteZeileInListe >= 0)
            {
                ListSprache.RemoveAt(iGeanderteZeileInListe);
                ListSprache.Insert(iGeanderteZeileInListe, pSprache);
               

                if (iGeanderteZeileInListe >= 0)
                {
                    if (pRowCursorSetzen == true)
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusedRowSpracheUCCodeTabellenViewMessage(iGeanderteZeileInListe));
                    }
                }
            }
        }


        #region IAOCleanup

        /// <summary>
        /// Handler for the reload message. Unlike OnLoaded, it rereads all three lists without
        /// checking Count, using one shared context.
        /// </summary>
        private void OnChangedLOAlleDatenNeuLesen()
        {
            using (AOMandantLohnContextCore aOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                //DB-Abfragen
                AlleAbteilungenLesen(aOMandantLohnContextCore);
                AlleGruppenLesen(aOMandantLohnContextCore);
                AlleSprachenLesen(aOMandantLohnContextCore);
            }
        }


        /// <summary>
        /// Releases the screen state. Clearing the lists and setting the selections to null also
        /// re-queries the change and delete commands through the setters. Embedded controls that
        /// implement IAOCleanup are cleaned up and then set to null, so a later OnLoaded would
        /// build new ones. All message registrations are removed before deactivation.
        /// </summary>
        public void AOCleanup()
        {
            this.ListAbteilungen.Clear();
            this.AktuelleAbteilung = null;

            this.ListGruppe.Clear();
            this.AktuelleGruppe = null;

            this.ListSprache.Clear();
            this.AktuelleSprache = null;

            // Each embedded control is cleaned up only if it implements IAOCleanup.
            if (ContentWaehrungUmrechnungsKurs is IAOCleanup) ((IAOCleanup)this.ContentWaehrungUmrechnungsKurs).AOCleanup();
            if (ContentEMailAbsender is IAOCleanup) ((IAOCleanup)this.ContentEMailAbsender).AOCleanup();
            if (ContentEMailVorlage is IAOCleanup) ((IAOCleanup)this.ContentEMailVorlage).AOCleanup();
            if (ContentValidierung is IAOCleanup) ((IAOCleanup)this.ContentValidierung).AOCleanup();
            ContentWaehrungUmrechnungsKurs = null;
            ContentEMailAbsender = null;
            ContentEMailVorlage = null;
            ContentValidierung = null;

            // The four registrations made in the constructor and in OnLoaded are removed
            // explicitly from the default messenger.
            WeakReferenceMessenger.Default.Unregister<OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<SetOrAddInListUCEAbteilungDetailViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<SetOrAddInListUCEGruppeDetailViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<SetOrAddInListUCESpracheDetailViewModelMessage>(this);

            // Also removes any registrations held on ObservableRecipient's own Messenger before
            // OnDeactivated is called.
            this.Messenger.UnregisterAll(this);
            this.OnDeactivated();
        }
        #endregion

        #endregion
    }
}
