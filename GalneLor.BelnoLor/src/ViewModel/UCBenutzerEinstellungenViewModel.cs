/*
 * Backs the user settings panel: language, font, DevExpress theme, zoom, Enter-as-Tab keyboard
 * behaviour and window display mode. Executing LoadedCommand runs OnLoaded, which fills the choice
 * lists, copies the current values from the shared AALGlobal.GLBenutzerKonfigurationen object into
 * the bindable properties, and then sets read-only mode and title from the logged-in user's
 * permission. SpeichernCommand copies the selections back into that shared object, persists it
 * through AOUKonfigurationsDateien and applies the language. Saving and AbbruchCommand both send a
 * message that unlocks the hosting configuration content, and both reset the global
 * AALGlobal.GLDatenGeaendert flag that OnLoaded set. AOCleanup detaches the instance from its
 * messenger.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Center;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Input;
using GalneLor.Model;
using GalneLor.Datenbank;

namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// Derives from ObservableRecipient, which gives it a Messenger and the activation hooks used
    /// in AOCleanup; IAOCleanup lets an owner release it explicitly.
    /// </summary>
    public class UCBenutzerEinstellungenViewModel : ObservableRecipient, IAOCleanup
    {
        #region Private Memberfelder der Eigenschaften
        /// <summary>
        /// Maps property names to validation results that ValidateProperties reads. It has to be
        /// allocated before InitValidateDictonary runs, because that method only calls Clear on it.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;

        /// <summary>
        /// Each PropertyName constant is the name the matching setter passes to OnPropertyChanged.
        /// If a property is renamed without renaming its constant, bindings receive a notification
        /// under the old name and no longer refresh.
        /// </summary>
        public const string SprachePropertyName = "Sprache";
        private string _sprache = "";

        public const string ListSprachePropertyName = "ListSprache";
        /// <summary>
        /// Starts as an empty list rather than null, so the null check in SetBenutzerEinstellungen
        /// passes even before OnLoaded replaces it.
        /// </summary>
        private List<AALSprache> _listSprache = new List<AALSprache>();

        public const string SelectedSprachePropertyName = "SelectedSprache";
        private AALSprache _selectedSprache = new AALSprache();

        public const string ListSchriftPropertyName = "ListSchrift";
        /// <summary>
        /// Has no initialiser and stays null unless assigned; OnLoaded fills only ListSchriftText,
        /// with font names.
        /// </summary>
        ICollection<FontFamily> _listSchrift;

        public const string ListSchriftTextPropertyName = "ListSchriftText";
        ICollection<string> _listSchriftText;

        public const string SelectedFontFamilyPropertyName = "SelectedFontFamily";
        /// <summary>
        /// The font name the user picks, which SpeichernExecute stores; FontFamily below holds the
        /// loaded configuration value that seeds it.
        /// </summary>
        private string _selectedFontFamily = "";

        public const string FontFamilyPropertyName = "FontFamily";
        private string _fontFamily = "";

        public const string ListThemePropertyName = "ListTheme";
        private List<Theme> _listTheme = new List<Theme>();

        public const string SelectedThemePropertyName = "SelectedTheme";
        private Theme _selectedTheme;

        public const string ThemePropertyName = "Theme";
        private string _theme = "";


        public const string ZoomInProzentPropertyName = "ZoomInProzent";
        /// <summary>
        /// Display text derived from ZoomValue, so 1.25 becomes "125 %"; nothing here parses it
        /// back.
        /// </summary>
        private string _zoomInProzent = "";

        public const string ZoomValuePropertyName = "ZoomValue";
        /// <summary>
        /// Zoom as a factor where 1.0 means 100 percent. The configuration stores percent, so
        /// loading divides by 100 and saving multiplies by 100.
        /// </summary>
        private double _zoomValue;




        public const string TastaturSteuerungEnterAlsTabAktivPropertyName = "TastaturSteuerungEnterAlsTabAktiv";
        /// <summary>
        /// Defaults to true until SetBenutzerEinstellungen copies the configured value;
        /// SpeichernExecute writes this flag back.
        /// </summary>
        private bool _tastaturSteuerungEnterAlsTabAktiv = true;

        public const string FensterDarstellungPropertyName = "FensterDarstellung";
        private string _fensterDarstellung = "";

        public const string ListFensterDarstellungPropertyName = "ListFensterDarstellung";
        private List<AALFensterDarstellung> _listFensterDarstellung = new List<AALFensterDarstellung>();

        public const string SelectedFensterDarstellungPropertyName = "SelectedFensterDarstellung";
        private AALFensterDarstellung _selectedFensterDarstellung = new AALFensterDarstellung();

        public const string TitelPropertyName = "Titel";
        private string _titel = "";

        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        private bool _allPropertiesValid = false;

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// Read-only mode flag; SetNurAnzeigen keeps NurAnzeigenInvers as its negation.
        /// </summary>
        private bool _nurAnzeigen = false;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers = false;

        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Read from the global configuration when the instance is constructed, so
        /// AALGlobal.GLBenutzerKonfigurationen must already be set at that point; OnLoaded reads
        /// the value again.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
        #endregion


        #region Constructors/Destructors
        public UCBenutzerEinstellungenViewModel() : base()
        {

            // Each RelayCommand takes its execute method and, as an optional second argument, the
            // CanExecute check.
            this.LoadedCommand = new RelayCommand(OnLoaded);
            this.BenutzerMailKonfigurationCommand = new RelayCommand(BenutzerMailKonfigurationExecute, BenutzerMailKonfigurationCanExecute);
            this.AbbruchCommand = new RelayCommand(AbbruchExecute, AbbruchCanExecute);
            this.SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);


            // Allocated before InitValidateDictonary is called, because Clear on a null field
            // would throw a NullReferenceException.
            ValidProperties = new Dictionary<string, bool>();
            InitValidateDictonary();

        }

        #endregion
        #region Zugriff auf READ ONLY Eigenschaften

        #endregion

        #region Zugriff auf READ WRITE Properties

        public string Sprache
        {
            get
            {
                return _sprache;
            }
            set
            {
                // Like every setter in this class, it returns early when the value is unchanged,
                // so a no-op assignment raises no PropertyChanged. For strings this comparison is
                // by value.
                if (_sprache == value)
                {
                    return;
                }

                _sprache = value;
                OnPropertyChanged(SprachePropertyName);
            }
        }

        public List<AALSprache> ListSprache
        {
            get
            {
                return _listSprache;
            }
            set
            {
                // For List<T>, == compares references, so assigning a new list with the same items
                // still raises the notification.
                if (_listSprache == value)
                {
                    return;
                }

                _listSprache = value;
                OnPropertyChanged(ListSprachePropertyName);
            }
        }

        public AALSprache SelectedSprache
        {
            get
            {
                return _selectedSprache;
            }
            set
            {
                if (_selectedSprache == value)
                {
                    return;
                }

                _selectedSprache = value;
                OnPropertyChanged(SelectedSprachePropertyName);
            }
        }

        public ICollection<FontFamily> ListSchrift
        {
            get
            {
                return _listSchrift;
            }
            set
            {
                if (_listSchrift == value)
                {
                    return;
                }

                _listSchrift = value;
                OnPropertyChanged(ListSchriftPropertyName);
            }
        }
        public ICollection<string> ListSchriftText
        {
            get
            {
                return _listSchriftText;
            }
            set
            {
                if (_listSchriftText == value)
                {
                    return;
                }

                _listSchriftText = value;
                OnPropertyChanged(ListSchriftTextPropertyName);
            }
        }
        public string SelectedFontFamily
        {
            get
            {
                return _selectedFontFamily;
            }
            set
            {
                if (_selectedFontFamily == value)
                {
                    return;
                }

                _selectedFontFamily = value;
                OnPropertyChanged(SelectedFontFamilyPropertyName);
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
        public List<Theme> ListTheme
        {
            get
            {
                return _listTheme;
            }
            set
            {
                if (_listTheme == value)
                {
                    return;
                }

                _listTheme = value;
                OnPropertyChanged(ListThemePropertyName);
            }
        }
        public Theme SelectedTheme
        {
            get
            {
                return _selectedTheme;
            }
            set
            {
                if (_selectedTheme == value)
                {
                    return;
                }

                _selectedTheme = value;
                OnPropertyChanged(SelectedThemePropertyName);
            }
        }
        public string Theme
        {
            get
            {
                return _theme;
            }
            set
            {
                if (_theme == value)
                {
                    return;
                }

                _theme = value;
                OnPropertyChanged(ThemePropertyName);
            }
        }
        public string ZoomInProzent
        {
            get
            {
                return _zoomInProzent;
            }
            set
            {
                if (_zoomInProzent == value)
                {
                    return;
                }

                _zoomInProzent = value;
                OnPropertyChanged(ZoomInProzentPropertyName);
            }
        }
        public double ZoomValue
        {
            get
            {
                return _zoomValue;
            }
            set
            {
                if (_zoomValue == value)
                {
                    return;
                }

                _zoomValue = value;
                // ZoomInProzent is updated and notified before ZoomValue's own notification. For
                // example, 1.25 gives 1.25 * 100 = 125 and the text "125 %", formatted by
                // Convert.ToString with the current culture.
                ZoomInProzent = Convert.ToString(_zoomValue * 100) + " %";
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        public bool TastaturSteuerungEnterAlsTabAktiv
        {
            get
            {
                return _tastaturSteuerungEnterAlsTabAktiv;
            }
            set
            {
                if (_tastaturSteuerungEnterAlsTabAktiv == value)
                {
                    return;
                }

                _tastaturSteuerungEnterAlsTabAktiv = value;
                OnPropertyChanged(TastaturSteuerungEnterAlsTabAktivPropertyName);
            }
        }

        public string FensterDarstellung
        {
            get
            {
                return _fensterDarstellung;
            }
            set
            {
                if (_fensterDarstellung == value)
                {
                    return;
                }

                _fensterDarstellung = value;
                OnPropertyChanged(FensterDarstellungPropertyName);
            }
        }

        public List<AALFensterDarstellung> ListFensterDarstellung
        {
            get
            {
                return _listFensterDarstellung;
            }
            set
            {
                if (_listFensterDarstellung == value)
                {
                    return;
                }

                _listFensterDarstellung = value;
                OnPropertyChanged(ListFensterDarstellungPropertyName);
            }
        }

        public AALFensterDarstellung SelectedFensterDarstellung
        {
            get
            {
                return _selectedFensterDarstellung;
            }
            set
            {
                if (_selectedFensterDarstellung == value)
                {
                    return;
                }

                _selectedFensterDarstellung = value;
                OnPropertyChanged(SelectedFensterDarstellungPropertyName);
            }
        }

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
        public bool AllPropertiesValid
        {
            get
            {
                return _allPropertiesValid;
            }
            set
            {
                if (_allPropertiesValid == value)
                {
                    return;
                }

                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }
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
        public bool EnterKeyTraversal
        {
            get
            {
                return _enterKeyTraversal;
            }
            set
            {

                if( _enterKeyTraversal == value)
                {
                    return;
                }
                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }





        #endregion
        #region Command Methoden

        #region LoadedUsercontrol

        /// <summary>
        /// Each execution runs OnLoaded, which reloads every list and value from the global
        /// configuration and discards edits that were not saved.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        private void OnLoaded()
        {
            // Marks the global state as changed as soon as the panel loads; AbbruchExecute and
            // SpeichernExecute reset it to false.
            AALGlobal.GLDatenGeaendert = true;


            this.ListSprache = AALSprache.GetListSprache();

            // Systemschriftarten laden
            List<string> schriftarten = new List<string>();
            // Collects the Source name of every installed font family. The later Sort uses the
            // default string comparer, so the names are ordered by culture-aware comparison.
            foreach (FontFamily fontFamily in Fonts.SystemFontFamilies)
            {
                schriftarten.Add(fontFamily.Source);
            }
            schriftarten.Sort();
            this.ListSchriftText = schriftarten;



            // Benutzer Konfiguration
            this.EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;


            // Gui Themes
            this.ListTheme = AALGlobal.GetListTheme();
            this.ListFensterDarstellung = AALFensterDarstellung.GetFensterDarstellung();



            // Benutzereinstellungen
            this.SetBenutzerEinstellungen();
            // SetNurAnzeigen has to run before SetTitel, because the title is chosen from
            // NurAnzeigen. SetBenutzerEinstellungen above needs the lists already assigned,
            // because it searches them for the stored IDs.
            this.SetNurAnzeigen();
            this.SetTitel();



            // Empties ValidProperties again on every load, so validation entries from an earlier
            // load do not carry over.
            this.InitValidateDictonary();

            // Ersten Element ein Focus setzen
            AOMessage.SetFocusEelementUCBenutzerEinstellungenViewModelMessage messageFocus = 
                new AOMessage.SetFocusEelementUCBenutzerEinstellungenViewModelMessage("ComboBoxEditSprache");
            // Sends the control name "ComboBoxEditSprache" as payload to every recipient
            // registered for this message type, after all values have been set.
            WeakReferenceMessenger.Default.Send(messageFocus);

        }

        #endregion
        #region BenutzerMailKonfiguration

        public RelayCommand BenutzerMailKonfigurationCommand { get; private set; }

        private void BenutzerMailKonfigurationExecute()
        {
            try
            {
                // A new mail configuration window is created on every execution.
                WIBenutzerMailKonfigurationView benutzerMailKonfigurationView = new WIBenutzerMailKonfigurationView();
                WIBenutzerMailKonfigurationViewModel benutzerMailKonfigurationViewModel = null;

                // The window's existing DataContext is reused only when its runtime type is
                // exactly WIBenutzerMailKonfigurationViewModel; a subclass does not match this
                // GetType comparison. Otherwise a new view model is created and attached.
                if (benutzerMailKonfigurationView.DataContext != null && benutzerMailKonfigurationView.DataContext.GetType() == typeof(WIBenutzerMailKonfigurationViewModel))
                {
                    benutzerMailKonfigurationViewModel = (WIBenutzerMailKonfigurationViewModel)benutzerMailKonfigurationView.DataContext;
                }
                else
                {
                    benutzerMailKonfigurationViewModel = new WIBenutzerMailKonfigurationViewModel();
                    benutzerMailKonfigurationView.DataContext = benutzerMailKonfigurationViewModel;
                }

                // Werte uebergeben 
                benutzerMailKonfigurationViewModel.StartAufrufAus = AGlobalEnumBenutzerMailKonfigurationAufruf.EAUSACE50BenutzerEinstellungen;
                // The dialog inherits read-only mode from this panel. The central-mail flag
                // defaults to false and takes the database value only when GLAppKonfigurationDB is
                // present.
                benutzerMailKonfigurationViewModel.StartNurAnzeigen = NurAnzeigen;
                benutzerMailKonfigurationViewModel.StartMailZentraleKonfigurationAktiv = false;
                if (AALGlobal.GLAppKonfigurationDB != null)
                {
                    benutzerMailKonfigurationViewModel.StartMailZentraleKonfigurationAktiv = AALGlobal.GLAppKonfigurationDB.AAPAKMailZentraleKonfigAktiv;
                }

                // With the main window as owner, CenterOwner centres the dialog over it; the view
                // model also receives a reference to the dialog window.
                benutzerMailKonfigurationView.Owner = Application.Current.MainWindow;
                benutzerMailKonfigurationView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                benutzerMailKonfigurationViewModel.StartOwnerWindow = benutzerMailKonfigurationView;


                // Fenster modal anzeigen
                benutzerMailKonfigurationView.ShowDialog();



                // Objekt zerstoeren
                IAOCleanup iaoCleanup = benutzerMailKonfigurationView as IAOCleanup;
                // ShowDialog above blocks until the dialog closes. After that, cleanup runs only
                // if the window implements IAOCleanup, and the local references are then dropped.
                if (iaoCleanup != null)
                {
                    iaoCleanup.AOCleanup();
                }
                benutzerMailKonfigurationView = null;
                benutzerMailKonfigurationViewModel = null;
            }
            catch (Exception e)
            {
                // Any exception from creating, showing or cleaning up the dialog is logged with
                // its innermost exception and is not rethrown.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
        }
        public bool BenutzerMailKonfigurationCanExecute()
        {
            // Always executable, even in read-only mode; the dialog itself receives
            // StartNurAnzeigen.
            return true;
        }
        #endregion
        #region Abbruch

        public RelayCommand AbbruchCommand { get; private set; }

        private  void AbbruchExecute()
        {
            // Lock im UCMainKonfiguration loesen
            AOMessage.UnLoadLockContentUCMainKonfigurationViewModelMessage messageUnLoad =
                    new AOMessage.UnLoadLockContentUCMainKonfigurationViewModelMessage("unShowBenutzerEinstellungen");
            // Cancelling writes nothing back. Edits live only in this view model's properties
            // until SpeichernExecute copies them, so discarding them needs only this message and
            // the flag reset.
            WeakReferenceMessenger.Default.Send(messageUnLoad);

            AALGlobal.GLDatenGeaendert = false;
        }
        public bool AbbruchCanExecute()
        {
            return true;
        }
        #endregion
        #region Speichern

        public RelayCommand SpeichernCommand { get; private set; }

        private void SpeichernExecute()
        {
            // Benutzerkonfigurationen speichern
            AALGlobal.GLBenutzerKonfigurationen.Sprache = SelectedSprache?.ID ?? AALGlobal.GLBenutzerKonfigurationen.Sprache;
            // Each ?. with ?? keeps the previously stored value when nothing is selected. For
            // example, SelectedSprache is null when Find in SetBenutzerEinstellungen found no
            // matching ID, and saving then leaves Sprache unchanged.
            AALGlobal.GLBenutzerKonfigurationen.Theme = SelectedTheme?.Name ?? AALGlobal.GLBenutzerKonfigurationen.Theme;
            // The font name is copied without a fallback, so whatever SelectedFontFamily holds,
            // including an empty string, is stored.
            AALGlobal.GLBenutzerKonfigurationen.FontFamily = SelectedFontFamily;
            // Converts the zoom factor back to percent, so 1.25 is stored as 125.
            AALGlobal.GLBenutzerKonfigurationen.ZoomInProzent = ZoomValue * 100.0d;
            AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv = TastaturSteuerungEnterAlsTabAktiv;
            AALGlobal.GLBenutzerKonfigurationen.FensterDarstellung = SelectedFensterDarstellung?.ID ?? AALGlobal.GLBenutzerKonfigurationen.FensterDarstellung;
            // Persists the whole shared configuration object only after all of its fields are
            // updated, then applies the language from that same object.
            AOUKonfigurationsDateien.SetBenutzerKonfigurationen(AALGlobal.GLBenutzerKonfigurationen);
            AALGlobal.SetSprache(AALGlobal.GLBenutzerKonfigurationen.Sprache);

            // Reuses AbbruchExecute for the unlock message and the flag reset before announcing
            // the change. Recipients of the change message therefore find the configuration
            // already updated and persisted.
            AbbruchExecute();

            // ChangedMessage ausloesen
            AOMessage.OnChangedUCBenutzerEinstellungenViewModelMessage message = new AOMessage.OnChangedUCBenutzerEinstellungenViewModelMessage();
            WeakReferenceMessenger.Default.Send(message);

            // WeakReferenceMessenger runs recipients synchronously inside Send, so this assignment
            // leaves the flag false after the command, whatever those recipients set.
            AALGlobal.GLDatenGeaendert = false;
        }
        public bool SpeichernCanExecute()
        {
            // Saving is disabled in read-only mode. SetNurAnzeigen calls NotifyCanExecuteChanged
            // so the command re-queries this method after NurAnzeigen changes.
            if (this.NurAnzeigen == true)
            {
                return false;
            }
            return true;
        }
        #endregion



        #endregion
        #region Private Methoden

        private void SetNurAnzeigen()
        {
            // Starts in editable mode and switches to read-only only when the lookup returns
            // CodeAnzeigen; any other returned code leaves editing allowed.
            this.NurAnzeigen = false;
            this.NurAnzeigenInvers = true;

            // Requires a logged-in user whose AAPSGSicherheitsGrID has a value, because .Value on
            // an empty Nullable throws InvalidOperationException.
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode returnValue = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value,
                10,
                102000,
                102020);


            if (returnValue == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.CodeAnzeigen)
            {
                this.NurAnzeigen = true;
                this.NurAnzeigenInvers = false;

            }
            // The CommunityToolkit RelayCommand does not re-evaluate CanExecute on its own, so the
            // save command's enabled state is refreshed here.
            this.SpeichernCommand.NotifyCanExecuteChanged();
        }
        private void SetTitel()
        {
            // Read-only mode gets the display title and edit mode gets the edit title, both taken
            // from AOResource.
            if (NurAnzeigen == true)
            {
                this.Titel = AOResource.ACE_BenutzerEinstellungen_Titel_Anzeigen;
            }
            else
            {
                this.Titel = AOResource.ACE_BenutzerEinstellungen_Titel_Aendern;
            }
        }
        private void SetBenutzerEinstellungen()
        {
            // Sprache
            if (this.ListSprache != null)
            {
                // List<T>.Find returns the first match or null, so a stored ID that is not in the
                // list leaves SelectedSprache null.
                this.SelectedSprache = this.ListSprache.Find(f => f.ID == AALGlobal.GLBenutzerKonfigurationen.Sprache);
            }

            // Schriftart
            this.FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            // The same configured name seeds both FontFamily and the selection that
            // SpeichernExecute saves.
            this.SelectedFontFamily = this.FontFamily;

            // Gui Thema
            this.Theme = AALGlobal.GLBenutzerKonfigurationen.Theme;
            // Matches against DevExpress's registered Theme.Themes by exact, case-sensitive
            // ordinal name comparison. The loop does not stop at the first hit, so the last
            // matching theme is selected; with no match, SelectedTheme keeps its previous value.
            foreach (Theme theme in DevExpress.Xpf.Core.Theme.Themes)
            {
                if (string.Equals(theme.Name, Theme) == true)
                {
                    this.SelectedTheme = theme;
                }
            }

            // ZoomFaktor
            this.ZoomValue = AALGlobal.GLBenutzerKonfigurationen.ZoomInProzent / 100.0d;

            // Tastatursteuerung Enter als Tab
            this.TastaturSteuerungEnterAlsTabAktiv = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

            // Fenster Darstellung
            if (this.ListFensterDarstellung != null)
            {
                // Follows the same Find rule as the language: an unknown stored ID leaves the
                // selection null, and saving then keeps the stored ID.
                this.SelectedFensterDarstellung = this.ListFensterDarstellung.Find(f => f.ID == AALGlobal.GLBenutzerKonfigurationen.FensterDarstellung);
            }

        }

        #region ValidierungsMethoden
        /// <summary>
        /// Only clears the dictionary, so ValidProperties must already be allocated.
        /// </summary>
        private void InitValidateDictonary()
        {
            ValidProperties.Clear();
        }
        private void ValidateProperties()
        {
            // AllPropertiesValid becomes false at the first false entry. It becomes true
            // otherwise, including when the dictionary is empty.
            foreach (bool valid in ValidProperties.Values)
            {
                if (valid == false)
                {
                    this.AllPropertiesValid = false;
                    return;
                }
            }
            this.AllPropertiesValid = true;
        }
        #endregion

        #endregion

        #region IAOCleanup-Member

        /// <summary>
        /// Messenger is this recipient's messenger, which with the parameterless base constructor
        /// is WeakReferenceMessenger.Default, the same instance the messages above are sent
        /// through. OnDeactivated is ObservableRecipient's deactivation hook, whose default
        /// implementation also unregisters this instance.
        /// </summary>
        public void AOCleanup()
        {
            // Freigabe der Referenzen zu den Nachrichten in diesem ViewModel.
            Messenger.UnregisterAll(this);

            // Freigabe dieser CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient
            this.OnDeactivated(); 
        }

        #endregion
    }
}
