/*
 * Backs the error-list content shown inside a message box. A creator assigns StartOwnerWindow,
 * StartMeldung and StartListValidierungsMeldung. When the view's LoadedCommand runs OnLoaded, it
 * copies the start message and list into the bound Meldung and ListFehlerliste and re-reads the
 * font from the global user configuration. Every setter compares with the stored value (reference
 * equality for the Window and the lists, content equality for strings) and raises PropertyChanged
 * under its name constant only on a change. AOCleanup blanks the bound values, unregisters this
 * recipient from its messenger and then runs OnDeactivated.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// IAOCleanup lets a holder reset this instance and drop its messenger registrations through
    /// AOCleanup.
    /// </summary>
    public class UCMsgBoxFehlerlisteViewModel : ObservableRecipient, IAOCleanup
    {
        #region Felder
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        private Window _startOwnerWindow = new Window();

        public const string StartMeldungPropertyName = "StartMeldung";
        private string _startMeldung = string.Empty;

        public const string StartListValidierungsMeldungPropertyName = "StartListValidierungsMeldung";
        /// <summary>
        /// The start values are only inputs: nothing shows them until OnLoaded copies them into
        /// Meldung and ListFehlerliste, so they must be set before the view raises Loaded.
        /// </summary>
        private List<AALValidierungsMeldung> _startListValidierungsMeldung = new List<AALValidierungsMeldung>();


        public const string MeldungPropertyName = "Meldung";
        private string _meldung = string.Empty;

        public const string ListFehlerlistePropertyName = "ListFehlerliste";
        private List<AALValidierungsMeldung> _listFehlerliste = new List<AALValidierungsMeldung>();

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read from the global user configuration when the instance is constructed; OnLoaded reads
        /// it again, so a setting changed in between still applies.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        #endregion



        #region ZentrlaruftrageMsgBoxFehlerlisteViewModel Ctor
        public UCMsgBoxFehlerlisteViewModel()
        {
            //Command
            LoadedCommand = new RelayCommand(OnLoaded);
            KeyDownCommand = new RelayCommand<KeyEventArgs>(OnKeyDown);
        }
        #endregion

        #region ZentrlaruftrageMsgBoxFehlerlisteViewModel Commands
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<KeyEventArgs> KeyDownCommand { get; private set; }
        #endregion

        #region ZentrlaruftrageMsgBoxFehlerlisteViewModel Felder
        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;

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

        public string StartMeldung
        {
            get => _startMeldung;

            set
            {
                if (_startMeldung == value)
                {
                    return;
                }

                _startMeldung = value;
                OnPropertyChanged(StartMeldungPropertyName);
            }
        }

        public List<AALValidierungsMeldung> StartListValidierungsMeldung
        {
            get => _startListValidierungsMeldung;

            set
            {
                if (_startListValidierungsMeldung == value)
                {
                    return;
                }

                _startListValidierungsMeldung = value;
                OnPropertyChanged(StartListValidierungsMeldungPropertyName);
            }
        }


        public string Meldung
        {
            get => _meldung;

            set
            {
                if (_meldung == value)
                {
                    return;
                }

                _meldung = value;
                OnPropertyChanged(MeldungPropertyName);
            }
        }


        public List<AALValidierungsMeldung> ListFehlerliste
        {
            get => _listFehlerliste;

            set
            {
                if (_listFehlerliste == value)
                {
                    return;
                }

                _listFehlerliste = value;
                OnPropertyChanged(ListFehlerlistePropertyName);
            }
        }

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

        #region ZentrlaruftrageMsgBoxFehlerlisteViewModel Methoden
        private void InitData()
        {
            //Initialisierung
            FontFamily = string.Empty;

            // Setting Meldung to an empty string raises PropertyChanged only if it held text
            // before.
            Meldung = string.Empty;
            // Clear empties the list object in place and raises no PropertyChanged. Because
            // OnLoaded assigns the StartListValidierungsMeldung object itself to ListFehlerliste,
            // this also empties the list the creator passed in.
            ListFehlerliste.Clear();
        }
        #endregion


        #region Events
        private void OnLoaded()
        {
            //Initialisierung
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

            Meldung = StartMeldung;
            // Assigns the same list reference, not a copy. On the first load the stored list is a
            // different new list, so the setter notifies. A later load with the same reference
            // sees equal references and raises nothing.
            ListFehlerliste = StartListValidierungsMeldung;
        }

        private void OnKeyDown(KeyEventArgs pEventArgs)
        {
            //Wird nicht genutzt
        }
        #endregion


        #region Cleanup
        /// <summary>
        /// InitData clears the displayed values first. Then all registrations of this recipient on
        /// its Messenger are removed; with the parameterless ObservableRecipient constructor that
        /// is WeakReferenceMessenger.Default. OnDeactivated, the ObservableRecipient deactivation
        /// hook, runs last.
        /// </summary>
        public void AOCleanup()
        {
            //Initialisierung
            InitData();

            //Message
            Messenger.UnregisterAll(this);

            OnDeactivated();
        }
        #endregion
    }
}
