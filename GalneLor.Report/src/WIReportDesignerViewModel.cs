/*
 * Supplies the report designer window with the user's font family and the current zoom. Both are
 * read from AALGlobal at construction and read again when LoadedCommand runs. It registers no
 * messages of its own, and AOCleanup only removes messenger registrations and runs the toolkit
 * deactivation.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace GalneLor.Report
{
    public class WIReportDesignerViewModel : ObservableRecipient, IAOCleanup
    {
        #region Properties/Commands

        #region Commands
        public RelayCommand LoadedCommand { get; private set; } 
        #endregion Commands

        #region Public Properties
        public const string FontFamilyPropertyName = "FontFamily";
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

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

        public const string ZoomValuePropertyName = "ZoomValue";
        /// <summary>
        /// Defaults to 1 until OnLoaded copies AALGlobal.GLAktuellerZoomValue; the setter compares
        /// doubles exactly, so only an identical value skips the notification.
        /// </summary>
        private double _zoomValue = 1;

        public double ZoomValue
        {
            get { return _zoomValue; }

            set
            {
                if (_zoomValue == value)
                {
                    return;
                }

                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }
        #endregion Public Properties

        #endregion Properties/Commands

        #region Construktor
        public WIReportDesignerViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
        }
        #endregion Construktor

        #region Methoden

        #region Laden - Beenden

        /// <summary>
        /// Refreshes both values, so a settings change made after construction reaches the window.
        /// </summary>
        private void OnLoaded()
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
        }

        #endregion Laden - Beenden

        #endregion Methoden

        #region IAOCleanup

        public void AOCleanup() 
        {
            // Messenger is ObservableRecipient's instance messenger; OnDeactivated follows with
            // the base deactivation step.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        #endregion IAOCleanup
    }
}
