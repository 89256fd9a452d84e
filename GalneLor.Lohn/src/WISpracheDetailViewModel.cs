/*
 * Runs a window for editing one AMAMOLOSprache. On load it creates a UCSpracheDetailViewModel from
 * StartOwnerWindow and StartSprache and shows it inside a UCSpracheDetailView held in
 * AktuellerContent. Because the constructor only wires commands, the Start properties must be
 * assigned before LoadedCommand fires. Loading also subscribes to opacity messages, sets the
 * NurAnzeigen pair from the user's permission and chooses Titel from it. CloseCommand asks for
 * confirmation when the child has changed data, and AOCleanup releases the child and the messenger
 * registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public class WISpracheDetailViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WISpracheDetailViewModel"/> class.
        /// </summary>
        public WISpracheDetailViewModel()
        {
            // No setup happens in the constructor, so StartOwnerWindow and StartSprache can be
            // assigned after construction, and those values reach the child on load.
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);

        }

        //Variables

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        /// <summary>
        /// Each constant is the name raised by OnPropertyChanged, so it must equal its property's
        /// name or that binding stops refreshing.
        /// </summary>
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";

        #region Properies

        private Window _startOwnerWindow = new Window();

        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;
            set
            {
                // Only a different instance raises a notification; the same window reassigned is
                // ignored.
                if (ReferenceEquals(_startOwnerWindow, value))
                {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }



        public const string StartSprachePropertyName = "StartSprache";



        /// <summary>
        /// Since the field is non-null from the start, SetTitel picks Anzeigen or Aendern. Erfassen
        /// appears only when a caller sets StartSprache to null before load.
        /// </summary>
        private AMAMOLOSprache _startSprache = new AMAMOLOSprache();


        public AMAMOLOSprache StartSprache
        {
            get => _startSprache;
            set
            {
                if (ReferenceEquals(_startSprache, value))
                {
                    return;
                }

                _startSprache = value;
                OnPropertyChanged(StartSprachePropertyName);
            }
        }



        public const string AktuellerContentPropertyName = "AktuellerContent";
        private UserControl _aktuellerContent = new UserControl();

        public UserControl AktuellerContent
        {
            get => _aktuellerContent;
            set
            {
                if (ReferenceEquals(_aktuellerContent, value))
                {
                    return;
                }

                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }



        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// SetNurAnzeigen is what keeps this flag and NurAnzeigenInvers opposite; setting either
        /// property directly leaves the other as it was.
        /// </summary>
        private bool _nurAnzeigen = false;

        /// <summary>
        /// Gets or sets a value indicating whether [nur anzeigen].
        /// </summary>
        /// <value><c>true</c> if [nur anzeigen]; otherwise, <c>false</c>.</value>

        public bool NurAnzeigen
        {
            get => _nurAnzeigen;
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

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers = false;

        public bool NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;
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


        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;

        public string Titel
        {
            get => _titel;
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
        /// The font family is taken from the global configuration at construction and again in
        /// OnLoaded, so a change between the two is still applied.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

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



        public const string ZoomValuePropertyName = "ZoomValue";
        private double _zoomValue = 1d;

        public double ZoomValue
        {
            get => _zoomValue;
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



        public const string OpacityPropertyName = "Opacity";
        private double _opacity = 1d;

        public double Opacity
        {
            get => _opacity;
            set
            {
                if (_opacity == value)
                {
                    return;
                }

                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }

        #endregion

        /// <summary>
        /// Called when [loaded].
        /// </summary>
        private void OnLoaded()
        {

            //Register Messener OnSetOpacityMessage
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWISpracheDetailViewModelMessage>(this);
            // The preceding Unregister makes a repeated Loaded harmless. Registering the same
            // recipient twice for one message type throws in WeakReferenceMessenger.
            WeakReferenceMessenger.Default.Register<OnSetOpacityWISpracheDetailViewModelMessage>(this, (r, m) =>
            {
                SetOpacity(m.Opacity);
            });

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;


            // SetSprache returns null if constructing the child failed, which leaves the view's
            // DataContext null; OnClose checks for that before prompting.
            UCSpracheDetailViewModel mSprache = SetSprache();
            AktuellerContent = new UCSpracheDetailView { DataContext = mSprache };

            // SetTitel depends on NurAnzeigen, so the permission must be read first. Reversed, a
            // read-only user would get the Aendern title on first load.
            SetNurAnzeigen();
            SetTitel();

            // This call comes last, after the content, flags and title are set up.
            AALGlobal.SetMouseCursorToNull();
        }




        /// <summary>
        /// Called when [close].
        /// </summary>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void OnClose(CancelEventArgs e)
        {
            e.Cancel = false;

            //return when cancel gui is not save data


            if (AktuellerContent != null)
            {
                if (AktuellerContent.DataContext != null)
                {
                    // The type must be exactly UCSpracheDetailViewModel; a derived view model
                    // would skip the prompt and close.
                    if (AktuellerContent.DataContext.GetType() == typeof(UCSpracheDetailViewModel))
                    {
                        UCSpracheDetailViewModel VM = (UCSpracheDetailViewModel)AktuellerContent.DataContext;

                        if (VM != null)
                        {
                            if (VM.MDataChanged)
                            {

                                // Opacity follows the global percentage while the message box is
                                // open and is set from 100 percent after it closes, whatever was
                                // answered.
                                SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                                if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                                {
                                    e.Cancel = true;
                                }
                                SetOpacity(100);
                            }

                        }


                    }
                }
            }


            return;


        }


        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;

            // The permission is read for the logged-in user's security group with fixed arguments.
            // Only an exact Anzeigen result makes the window read-only.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        private void SetTitel()
        {
            // Trace: StartSprache non-null and NurAnzeigen true gives TXT_Sprache_Anzeigen, and
            // NurAnzeigen false gives TXT_Sprache_Aendern. This Erfassen value stays only when
            // StartSprache is null.
            Titel = Resources.Resources.AOResource.TXT_Sprache_Erfassen;

            if (StartSprache != null)
            {
                if (NurAnzeigen)
                {
                    Titel = Resources.Resources.AOResource.TXT_Sprache_Anzeigen;
                    return;
                }
                else
                {
                    Titel = Resources.Resources.AOResource.TXT_Sprache_Aendern;
                    return;
                }
            }
        }



        /// <summary>
        /// Creates the child view model and passes it the owner window and the record. Exceptions
        /// stay inside this method and are logged.
        /// </summary>
        private UCSpracheDetailViewModel SetSprache()
        {
            UCSpracheDetailViewModel vm = null;

            try
            {
                vm = new UCSpracheDetailViewModel();

                vm.StartOwnerWindow = StartOwnerWindow;
                vm.StartSprache = StartSprache;

            }
            catch (Exception ex)
            {
                // No rethrow follows, so the caller receives null when the constructor failed, or
                // a partly initialised instance when an assignment failed.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return vm;
        }

        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }


        /// <summary>
        /// Reverses OnLoaded: child content first, then the opacity subscription and every other
        /// registration on this recipient's Messenger, and OnDeactivated last.
        /// </summary>
        public void AOCleanup()
        {
            //Close Clean up all open User Control
            IAOCleanup AOCleanupable = AktuellerContent as IAOCleanup;

            if (AOCleanupable != null)
            {
                // Reached only when the content view implements IAOCleanup; the as-cast gives null
                // for any other view, and the child gets no cleanup.
                AOCleanupable.AOCleanup();
            }

            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWISpracheDetailViewModelMessage>(this);
            this.Messenger.UnregisterAll(this);
            OnDeactivated();
        }

    }
}
