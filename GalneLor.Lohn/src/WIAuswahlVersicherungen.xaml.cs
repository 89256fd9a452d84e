/*
 * Lets the user pick one insurance from a list read from the system database and hands the choice
 * back through Result. The caller sets StartVersicherungsArt, and optionally StartVersicherung,
 * before the view raises LoadedCommand. Loading opens a database context, fills ListVersicherung
 * with the insurances of that kind, and preselects the entry whose ID matches StartVersicherung.
 * Selecting a row enables UebernehmenCommand. Accepting or cancelling sets Result and sends
 * CloseWIAuswahlVersicherungenMessage, and AOCleanup later drops the messenger registrations.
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
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Derives from ObservableRecipient so that Messenger is available for the close message;
    /// IAOCleanup lets the owner release that registration.
    /// </summary>
    public class WIAuswahlVersicherungenViewModel : ObservableRecipient, IAOCleanup
    {
        #region Member
        #region Properties

        /// <summary>
        /// The PropertyName constants hold the names passed to OnPropertyChanged; each setter
        /// returns early on an unchanged value, so repeated assignments raise no event.
        /// </summary>
        public const string TitelPropertyName = "Titel";
        private string? _titel = "";

        public string? Titel
        {
            get { return _titel; }
            set
            {
                if (_titel == value) return;
                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        public const string TextPropertyName = "Text";
        private string? _text = "";

        public string? Text
        {
            get { return _text; }
            set
            {
                if (_text == value) return;
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        public const string ListVersicherungPropertyName = "ListVersicherung";
        /// <summary>
        /// Starts as an empty collection so the Clear in AlleVersicherungenLesen has something to
        /// act on; it is then replaced as a whole by the query result, which raises a property
        /// change instead of item events.
        /// </summary>
        private ObservableCollection<ASYMOVersicherung>? _listVersicherung = new ObservableCollection<ASYMOVersicherung>();

        public ObservableCollection<ASYMOVersicherung>? ListVersicherung
        {
            get { return _listVersicherung; }
            set
            {
                if (_listVersicherung == value) return;
                _listVersicherung = value;

                OnPropertyChanged(ListVersicherungPropertyName);
            }
        }

        public const string AktuelleVersicherungPropertyName = "AktuelleVersicherung";
        private ASYMOVersicherung? _aktuelleVersicherung;

        public ASYMOVersicherung? AktuelleVersicherung
        {
            get { return _aktuelleVersicherung; }
            set
            {
                if (_aktuelleVersicherung == value) return;
                _aktuelleVersicherung = value;

                OnPropertyChanged(AktuelleVersicherungPropertyName);
                // Re-evaluates UebernehmenCanExecute so accepting becomes possible as soon as a
                // row is selected and impossible again when the selection is cleared.
                UebernehmenCommand.NotifyCanExecuteChanged();
            }
        }

        public const string StartVersicherungPropertyName = "StartVersicherung";
        /// <summary>
        /// Defaults to an empty instance; a caller replaces it with the insurance to preselect,
        /// which is matched by ASYVEVersicherungsID in AlleVersicherungenLesen.
        /// </summary>
        private ASYMOVersicherung? _startVersicherung = new ASYMOVersicherung();

        public ASYMOVersicherung? StartVersicherung
        {
            get { return _startVersicherung; }
            set
            {
                if (_startVersicherung == value) return;
                _startVersicherung = value;
                OnPropertyChanged(StartVersicherungPropertyName);
            }
        }

        public const string StartVersicherungsArtPropertyName = "StartVersicherungsArt";
        /// <summary>
        /// Used as the filter for ASYDBVersicherung.SelectAll, so it must be set before
        /// LoadedCommand runs; changing it later does not reload the list.
        /// </summary>
        private AMAMOLOVersicherung.AMAMOEnumVersicherungsArt _startVersicherungsArt;

        public AMAMOLOVersicherung.AMAMOEnumVersicherungsArt StartVersicherungsArt
        {
            get { return _startVersicherungsArt; }
            set
            {
                if (_startVersicherungsArt == value) return;
                _startVersicherungsArt = value;

                OnPropertyChanged(StartVersicherungsArtPropertyName);
            }
        }

        public const string FontFamilyPropertyName = "FontFamily";
        private string _fontFamily = "";
        public string FontFamily
        {
            get { return _fontFamily; }
            set
            {
                if (_fontFamily == value) return;
                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        public const string ZoomValuePropertyName = "ZoomValue";
        private double _zoomValue;
        public double ZoomValue
        {
            get { return _zoomValue; }
            set
            {
                if (_zoomValue == value) return;
                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        public const string ResultPropertyName = "Result";
        /// <summary>
        /// Read by the caller after closing: the accepted insurance, or null after cancel.
        /// </summary>
        private ASYMOVersicherung? _result;

        public ASYMOVersicherung? Result
        {
            get { return _result; }
            set
            {
                if (_result == value) return;
                _result = value;
                OnPropertyChanged(ResultPropertyName);
            }
        }

        public const string PositionLeftPropertyName = "PositionLeft";
        private double _positionLeft;

        public double PositionLeft
        {
            get { return _positionLeft; }
            set
            {
                if (_positionLeft == value) return;
                _positionLeft = value;

                OnPropertyChanged(PositionLeftPropertyName);
            }
        }

        /// <summary>
        /// SetWindowPostion treats zero in PostionTop or PositionLeft as not yet placed.
        /// </summary>
        public const string PostionTopPropertyName = "PostionTop";
        private double postionTop;

        public double PostionTop
        {
            get { return postionTop; }
            set
            {
                if (postionTop == value) return;
                postionTop = value;
                OnPropertyChanged(PostionTopPropertyName);
            }
        }

        public const string WindowHeightPropertyName = "WindowHeight";
        private double _windowHeight;

        public double WindowHeight
        {
            get { return _windowHeight; }
            set
            {
                if (_windowHeight == value) return;
                _windowHeight = value;

                OnPropertyChanged(WindowHeightPropertyName);
            }
        }

        #endregion
        #region Commands
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Refreshes font and zoom from the globals, since they may have changed since
        /// construction, then reads the list before setting the title.
        /// </summary>
        private void OnLoaded()
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
            AlleVersicherungenLesen();
            SetTitel();
        }

        /// <summary>
        /// Bound to UebernehmenExecute without a CanExecute check, so a double-click with nothing
        /// selected stores null in Result, the same outcome as cancel.
        /// </summary>
        public RelayCommand GridMouseDoubleClickCommand { get; private set; }

        public RelayCommand AbbruchCommand { get; private set; }
        private void AbbruchExecute()
        {
            Result = null;
            Messenger.Send(new CloseWIAuswahlVersicherungenMessage(MessageEnumCloseAction.Cancel));
        }
        public bool AbbruchCanExecute()
        {
            return true;
        }

        public RelayCommand UebernehmenCommand { get; private set; }
        private void UebernehmenExecute()
        {
            Result = AktuelleVersicherung;
            // Sends the same close message as AbbruchExecute; only Result tells the caller whether
            // an insurance was accepted.
            Messenger.Send(new CloseWIAuswahlVersicherungenMessage(MessageEnumCloseAction.Cancel));
        }
        public bool UebernehmenCanExecute()
        {
            return AktuelleVersicherung is not null;
        }
        #endregion
        #endregion

        public WIAuswahlVersicherungenViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            GridMouseDoubleClickCommand = new RelayCommand(UebernehmenExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute, AbbruchCanExecute);
            UebernehmenCommand = new RelayCommand(UebernehmenExecute, UebernehmenCanExecute);

            // Gives the bindings font and zoom values before OnLoaded sets them again from the
            // current globals.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
        }

        /// <summary>
        /// Places the window right-aligned below the main window's top. With main Top 100, Left 0,
        /// width 1200 and height 800, PostionTop becomes 240, PositionLeft 1200-400-20 = 780 and
        /// WindowHeight 800-140-20 = 640, ending 20 units above the main window's bottom. Positions
        /// already set are kept; only WindowHeight is always recalculated.
        /// </summary>
        private void SetWindowPostion()
        {
            if (PostionTop == 0)
            {
                PostionTop = Application.Current.MainWindow.Top + 140;
            }
            if (PositionLeft == 0)
            {
                PositionLeft = Application.Current.MainWindow.Left + Application.Current.MainWindow.ActualWidth - Convert.ToDouble(400) - 20;
            }
            WindowHeight = (Application.Current.MainWindow.ActualHeight - (PostionTop - Application.Current.MainWindow.Top) - 20);
        }

        private void SetTitel()
        {
            Titel = Resources.Resources.AOResource.TXT_Auswahlliste_Versicherungen;
        }

        private void AlleVersicherungenLesen()
        {
            ListVersicherung!.Clear();

            // The context lives only for this query, and the using block disposes it even if
            // SelectAll throws; CheckDbConnectionOpen is called on it before querying.
            using (AOSystemContextCore aSYDbContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString!))
            {
                AOSystemContextCore.CheckDbConnectionOpen(aSYDbContext);
                ListVersicherung = ASYDBVersicherung.SelectAll(aSYDbContext, StartVersicherungsArt);
            }

            SetSelektierungAufErsteZeile();

            // Skipped when StartVersicherung is null. Otherwise the first item with the same
            // ASYVEVersicherungsID becomes AktuelleVersicherung, which also enables
            // UebernehmenCommand; with no match nothing is selected.
            if (StartVersicherung is not null && !string.IsNullOrEmpty(StartVersicherung.ASYVEVersicherungsNr.ToString()))
            {
                foreach (ASYMOVersicherung item in ListVersicherung!)
                {
                    if (item.ASYVEVersicherungsID == StartVersicherung.ASYVEVersicherungsID)
                    {
                        AktuelleVersicherung = item;
                        break;
                    }
                }
            }
        }

        private void SetSelektierungAufErsteZeile()
        {
            _ = ListVersicherung!.Count;
        }

        /// <summary>
        /// Refreshes only the font from the global user configuration; pAction is not read.
        /// </summary>
        private void OnChangedBenutzerEinstellung(string pAction)
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        }

        #region IAOCleanup Member

        /// <summary>
        /// Removes every messenger registration of this instance, so no further messages reach it,
        /// and then runs OnDeactivated.
        /// </summary>
        public void AOCleanup()
        {
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        #endregion
    }
}
