/*
 * Runs a message box window that hosts the error-list content. A creator sets StartOwnerWindow,
 * StartMeldung and StartListValidierungsMeldung. When the window raises Loaded, OnLoaded builds a
 * UCMsgBoxFehlerlisteViewModel from those values in SetStartParameter, wraps it in a
 * UCMsgBoxFehlerlisteView assigned to AktuellerContent, and sets the title to the notice resource
 * text. The OK command requests closing by sending a close message on this recipient's Messenger,
 * and the close command lets a close go ahead. AOCleanup passes cleanup on to the hosted content
 * when it implements IAOCleanup, then unregisters and deactivates this recipient.
 */
using GalneLor.Global;
using GalneLor.BelnoLor.View;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.BelnoLor.ViewModel
{
    public class WIMsgBoxViewModel : ObservableRecipient, IAOCleanup
    {
        #region Felder
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        private Window _startOwnerWindow = new Window();

        public const string StartMeldungPropertyName = "StartMeldung";
        private string _startMeldung = string.Empty;

        public const string StartListValidierungsMeldungPropertyName = "StartListValidierungsMeldung";
        /// <summary>
        /// Handed to the child view model by reference. Once the child has loaded, its cleanup
        /// clears this same list object.
        /// </summary>
        private List<AALValidierungsMeldung> _startListValidierungsMeldung = new List<AALValidierungsMeldung>();

        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// An empty UserControl is shown until OnLoaded replaces it with the error-list view.
        /// </summary>
        private UserControl _aktuellerContent = new UserControl();

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen = false;
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers = false;

        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;
        public const string TextPropertyName = "Text";
        private string _text = string.Empty;
        
        public const string FontFamilyPropertyName = "FontFamily";
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string ZoomValuePropertyName = "ZoomValue";
        /// <summary>
        /// Default zoom of 1 until OnLoaded copies the global current zoom value.
        /// </summary>
        private double _zoomValue = 1;

        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// Starts fully opaque; inside this class only SetOpacity changes it, converting a
        /// percentage with AALGlobal.OpacityConvertPercentToDouble.
        /// </summary>
        private double _opacity = 1;
        #endregion


        #region WIMsgBoxViewModel CTOR
        public WIMsgBoxViewModel()
        {
            //Command
            LoadedCommand = new RelayCommand(OnLoaded);
            // Receives the window's closing event arguments; see OnClose.
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);

            OKCommand = new RelayCommand(OKExecute);
        }
        #endregion

        #region WIMsgBoxViewModel Commands
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand OKCommand { get; private set; }
        #endregion

        #region WIMsgBoxViewModel Felder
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


        public UserControl AktuellerContent
        {
            get => _aktuellerContent;

            set
            {
                if (_aktuellerContent == value)
                {
                    return;
                }

                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }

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

        public string Text
        {
            get => _text;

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

        #region WIMsgBoxViewModel Methoden
        #endregion


        #region WIMsgBoxViewModel Events
        private void OnLoaded()
        {
            //Intitialisierung Felder
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
            


            // The child view model is built before the view so the view gets its DataContext in
            // the object initializer. If SetStartParameter caught an exception, viewModel is null
            // and the view receives a null DataContext.
            UCMsgBoxFehlerlisteViewModel viewModel = SetStartParameter();

            // A newly created control never equals the stored one, so this assignment always
            // raises PropertyChanged and the bound host area switches to the new view.
            AktuellerContent = new UCMsgBoxFehlerlisteView
            {
                DataContext = viewModel
            };

            SetTitel();
        }

        private void OnClose(CancelEventArgs e)
        {
            // Cancel set to false lets the close proceed and overrides a true value set before
            // this command ran.
            e.Cancel = false;
        }

        /// <summary>
        /// OK does not close the window itself. It sends CloseWIMsgBoxViewMessage with
        /// MessageEnumCloseAction.Close on this recipient's Messenger, so closing depends on a
        /// recipient registered for that message type. The returned message is discarded.
        /// </summary>
        private void OKExecute()
        {
            //Call OK Action Window schließen
            //Message
            CloseWIMsgBoxViewMessage closeWIMsgBoxViewMessage = Messenger.Send(new CloseWIMsgBoxViewMessage(MessageEnumCloseAction.Close));
        }
        #endregion


        #region WIMsgBoxViewModel Properties -> Text + Titel + FontFamily setzen
        private void SetTitel()
        {
            Titel = AOResource.TXT_Hinweis;
        }

        /// <summary>
        /// Copies the three start values into a new child view model through its property setters.
        /// The list is passed by reference, so the child and this instance share one list object.
        /// An exception during construction is logged at error level with its base exception, and
        /// the method then returns null instead of throwing.
        /// </summary>
        private UCMsgBoxFehlerlisteViewModel SetStartParameter()
        {
            UCMsgBoxFehlerlisteViewModel result = null;

            try
            {
                //Init
                result = new UCMsgBoxFehlerlisteViewModel
                {
                    StartOwnerWindow = StartOwnerWindow,
                    StartMeldung = StartMeldung,
                    StartListValidierungsMeldung = StartListValidierungsMeldung
                };
            }
            catch (Exception exe)
            {
                //Log schreiben
                AALGlobalLog.Write(TraceLevel.Error, exe.GetBaseException().ToString());
            }

            return result;
        }

        //Zum hervorheben vom aktiven Window wird bei allen noch sichbaren Windows der Opacity angepasst
        private void SetOpacity(int pOpacityInProzent)
        {
            //Wert in den OpacityWert konvertieren
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }
        #endregion


        #region Cleanup
        /// <summary>
        /// The IAOCleanup check tests the hosted control itself, not its DataContext. The child
        /// view model's AOCleanup therefore runs from here only if the view type implements
        /// IAOCleanup. Afterwards this recipient's registrations are removed and OnDeactivated runs
        /// last.
        /// </summary>
        public void AOCleanup()
        {
            if (AktuellerContent is IAOCleanup)
            {
                IAOCleanup iAOCleanup = AktuellerContent as IAOCleanup;
                //Cleanup
                iAOCleanup.AOCleanup();
            }

            //Message
            Messenger.UnregisterAll(this);

            OnDeactivated();
        }
        #endregion
    }
}
