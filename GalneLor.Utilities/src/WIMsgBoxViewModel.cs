/*
 * View model for a message dialog that shows one message text and a list of validation messages. A
 * caller fills StartMeldung, StartListValidierungsMeldung and StartOwnerWindow before the view
 * loads. OnLoaded then applies the global font and zoom, copies the start values into Meldung and
 * ListFehlerliste, and sets the title from resources. OK sends a CloseWIMsgBoxViewMessage through
 * the recipient's Messenger instead of closing anything itself. Cleanup and AOCleanup both
 * unregister from the messenger and deactivate; only Cleanup also empties the list and clears the
 * message.
 */
using GalneLor.Global;
using GalneLor.Utilities.AOMessage;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Utilities
{
    public class WIMsgBoxViewModel : ObservableRecipient, IAOCleanup
    {
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";

        /// <summary>
        /// Each instance creates its own new Window as a default until a caller assigns the real
        /// owner.
        /// </summary>
        private Window _startOwnerWindow = new Window();

        public const string StartMeldungPropertyName = "StartMeldung";

        /// <summary>
        /// Input value: it is shown only after OnLoaded copies it into Meldung, so setting it after
        /// load does not change the display.
        /// </summary>
        private string _startMeldung = string.Empty;

        public const string StartListValidierungsMeldungPropertyName = "StartListValidierungsMeldung";

        /// <summary>
        /// Input list. After load, ListFehlerliste refers to this same list object, not a copy.
        /// </summary>
        private List<AALValidierungsMeldung> _startListValidierungsMeldung = new List<AALValidierungsMeldung>();

        public const string MeldungPropertyName = "Meldung";

        private string _meldung = string.Empty;

        public const string ListFehlerlistePropertyName = "ListFehlerliste";

        private List<AALValidierungsMeldung> _listFehlerliste = new List<AALValidierungsMeldung>();

        public const string NurAnzeigenPropertyName = "NurAnzeigen";

        /// <summary>
        /// NurAnzeigen and NurAnzeigenInvers are independent fields. Nothing in this class keeps
        /// them opposite to each other.
        /// </summary>
        private bool _nurAnzeigen;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

        private bool _nurAnzeigenInvers;

        public const string TitelPropertyName = "Titel";

        private string _titel = string.Empty;

        public const string TextPropertyName = "Text";

        private string _text = string.Empty;

        public const string FontFamilyPropertyName = "FontFamily";

        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string ZoomValuePropertyName = "ZoomValue";

        /// <summary>
        /// Starts at 1 until OnLoaded copies the current global zoom value.
        /// </summary>
        private double _zoomValue = 1;

        public const string OpacityPropertyName = "Opacity";

        private double _opacity = 1;


        public WIMsgBoxViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // The close handler receives the window's CancelEventArgs so it can decide whether the
            // close goes ahead.
            CloseCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(OnClose);

            OKCommand = new RelayCommand(OKExecute);

        }


        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand<System.ComponentModel.CancelEventArgs> CloseCommand { get; private set; }

        public RelayCommand OKCommand { get; private set; }

        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;
            set
            {
                if (_startOwnerWindow == value) return;
                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        public string StartMeldung
        {
            get => _startMeldung;
            set
            {
                if (_startMeldung == value) return;
                _startMeldung = value;
                OnPropertyChanged(StartMeldungPropertyName);
            }
        }

        public List<AALValidierungsMeldung> StartListValidierungsMeldung
        {
            get => _startListValidierungsMeldung;
            set
            {
                if (_startListValidierungsMeldung == value) return;
                _startListValidierungsMeldung = value;
                OnPropertyChanged(StartListValidierungsMeldungPropertyName);
            }
        }

        public string Meldung
        {
            get => _meldung;
            set
            {
                if (_meldung == value) return;
                _meldung = value;
                OnPropertyChanged(MeldungPropertyName);
            }
        }

        public List<AALValidierungsMeldung> ListFehlerliste
        {
            get => _listFehlerliste;
            set
            {
                if (_listFehlerliste == value) return;
                _listFehlerliste = value;
                OnPropertyChanged(ListFehlerlistePropertyName);
            }
        }

        public bool NurAnzeigen
        {
            get => _nurAnzeigen;
            set
            {
                if (_nurAnzeigen == value) return;
                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        public bool NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;
            set
            {
                if (_nurAnzeigenInvers == value) return;
                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }

        public string Titel
        {
            get => _titel;
            set
            {
                if (_titel == value) return;
                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                if (_text == value) return;
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        public string FontFamily
        {
            get => _fontFamily;
            set
            {
                if (_fontFamily == value) return;
                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }


        public double ZoomValue
        {
            get => _zoomValue;
            set
            {
                if (_zoomValue == value) return;
                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }


        public double Opacity
        {
            get => _opacity;
            set
            {
                if (_opacity == value) return;
                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }


        #region RelayCommands

        /// <summary>
        /// Order matters only in that the data and title are set after font and zoom. All values
        /// come from the start properties or from global state at load time.
        /// </summary>
        private void OnLoaded()
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
            SetDaten();
            SetTitel();

        }


        /// <summary>
        /// Always lets the window close; this handler never blocks closing.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {
            e.Cancel = false;
        }


        private void OKExecute()
        {
            // The view model does not close the window. Whichever recipient is registered for this
            // message on the same messenger must handle it.
            Messenger.Send(new CloseWIMsgBoxViewMessage(MessageEnumCloseAction.Close));
        }

        #endregion


        private void SetDaten()
        {
            Meldung = StartMeldung;
            // Assigns the reference, so both properties share one list. Changes to the list
            // through either property are visible through the other.
            ListFehlerliste = StartListValidierungsMeldung;
        }


        private void SetTitel()
        {
            // The title is always the resource hint text and is not taken from any start property.
            Titel = AOResource.TXT_Hinweis;
        }


        /// <summary>
        /// Converts a percentage through the global helper into the double Opacity expects; the
        /// input is a whole-number percent.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }



        public void Cleanup()
        {
            // Because of the shared reference set in SetDaten, this Clear also empties the list
            // the caller passed in as StartListValidierungsMeldung.
            ListFehlerliste.Clear();

            Meldung = null;


            // Unregistering runs before deactivation, so no messages reach this instance while it
            // is being torn down.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        /// <summary>
        /// Does the messenger teardown only, leaving the message and the list untouched, unlike
        /// Cleanup.
        /// </summary>
        public void AOCleanup()
        {
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

    }
}
