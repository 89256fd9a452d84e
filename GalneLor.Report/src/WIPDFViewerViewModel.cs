/*
 * Shows a PDF held in memory. The caller fills StartPDFStream and StartOwnerWindow before the
 * window loads. LoadedCommand then refreshes font family and zoom from the global settings, copies
 * StartPDFStream into PDFStream, which the view binds, and sets a fixed title. CloseCommand always
 * lets the window close. AOCleanup clears PDFStream and removes the instance's messenger
 * registrations; this view model registers no handlers of its own.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Printing;
using System.ComponentModel;
using System.IO;
using System.Windows;

namespace GalneLor.Report
{
    public class WIPDFViewerViewModel : ObservableRecipient, IAOCleanup
    {
        #region Properties/Commands

        #region Commands

        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Bound to the window's closing; the CancelEventArgs it receives decide whether closing
        /// goes ahead.
        /// </summary>
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        #endregion

        #region Public Properties
        /// <summary>
        /// Each property has a matching name constant passed to OnPropertyChanged, and each setter
        /// returns early when the new value equals the old one, so no change event fires for an
        /// unchanged value.
        /// </summary>
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Starts as a fresh Window until the caller assigns the real owner.
        /// </summary>
        private Window _startOwnerWindow = new Window();

        public Window StartOwnerWindow
        {
            get { return _startOwnerWindow; }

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

        public const string StartPDFStreamPropertyName = "StartPDFStream";
        /// <summary>
        /// Input stream that is not shown until OnLoaded copies it into PDFStream, so it must be
        /// set before the Loaded command runs.
        /// </summary>
        private MemoryStream _startPDFStream;

        public MemoryStream StartPDFStream
        {
            get { return _startPDFStream; }

            set
            {
                if (_startPDFStream == value)
                {
                    return;
                }

                _startPDFStream = value;
                OnPropertyChanged(StartPDFStreamPropertyName);
            }
        }

        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;

        public string Titel
        {
            get { return _titel; }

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

        public const string TextPropertyName = "Text";
        private string _text = string.Empty;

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

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// The initializer reads the global font setting at construction; OnLoaded reads it again,
        /// so a change made in between is picked up.
        /// </summary>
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
        private double _zoomValue = 1;

        public double ZoomValue
        {
            get { return _zoomValue; }

            set
            {
                // Exact double comparison: only an identical zoom value skips the notification.
                if (_zoomValue == value)
                {
                    return;
                }

                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        public const string PDFStreamPropertyName = "PDFStream";
        /// <summary>
        /// Bound stream for the viewer; replacing it raises a change notification, and AOCleanup
        /// sets it to null to notify the view that the stream is gone.
        /// </summary>
        private Stream _pdfStream;

        public Stream PDFStream
        {
            get { return _pdfStream; }

            set
            {
                if (_pdfStream == value)
                {
                    return;
                }

                _pdfStream = value;
                OnPropertyChanged(PDFStreamPropertyName);
            }
        }

        #endregion Public Properties

        #endregion Properties/Commands

        #region Construktor


        public WIPDFViewerViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }


        #endregion Construktor

        #region Methoden

        #region Laden - Beenden

        /// <summary>
        /// Order is settings first, then the stream, then the title; each setter notifies only if
        /// the value changed.
        /// </summary>
        private void OnLoaded()
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            SetPDFViewer();

            SetTitel();
        }

        private void OnClose(CancelEventArgs e)
        {
            // Closing is never vetoed here.
            e.Cancel = false;
        }


        #endregion Laden - Beenden

        #region Report

        private void SetTitel()
        {
            Titel = "PDF-Viewer";
        }

        #endregion Report

        #region PDFViewer
        private void SetPDFViewer()
        {
            // With no start stream, PDFStream keeps its current value, which is null for a fresh
            // instance.
            if (StartPDFStream != null)
            {
                PDFStream = StartPDFStream;
            }
        }

        #endregion PDFViewer

        #endregion Methoden

        #region IAOCleanup

        public void AOCleanup()
        {
            PDFStream = null;
            // Messenger is the instance messenger from ObservableRecipient; OnDeactivated then
            // runs the toolkit's deactivation step, which by default also unregisters this
            // recipient.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        #endregion IAOCleanup
    }
}
