/*
 * Backs the modal window that hosts the detail editor for one third-party account. The list view
 * model sets StartOwnerWindow and StartKontoDritte before showing the window. On Loaded, this
 * class builds a UCKontenplanDritteDetailViewModel from those two values, places it in a
 * UCKontenplanDritteDetailView exposed as AktuellerContent, and then derives the permission and
 * the title. Closing is guarded: if the inner view model has unsaved changes, a prompt can cancel
 * the close. Opacity messages dim and restore the window, and AOCleanup cascades to the content.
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
    public class WIKontenplanDritteDetailViewModel : ObservableRecipient, IAOCleanup
    {
        public WIKontenplanDritteDetailViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        private Window _startOwnerWindow = new Window();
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

        public const string StartKontoDrittePropertyName = "StartKontoDritte";
        /// <summary>
        /// Null means a new account is being captured; the list view model always replaces this
        /// default, either with null or with a DeepClone of the selection.
        /// </summary>
        private AMAMOLOKontoplanDritte _startKontoDritte = new AMAMOLOKontoplanDritte();
        public AMAMOLOKontoplanDritte StartKontoDritte
        {
            get => _startKontoDritte;
            set
            {
                if (_startKontoDritte == value)
                {
                    return;
                }

                _startKontoDritte = value;
                OnPropertyChanged(StartKontoDrittePropertyName);
            }
        }

        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Replaced on Loaded by the detail view, whose DataContext is the inner view model.
        /// </summary>
        private UserControl _aktuellerContent = new UserControl();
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

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;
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
        private bool _nurAnzeigenInvers;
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

        public const string FontFamilyPropertyName = "FontFamily";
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
        /// <summary>
        /// Stays 1 until OnLoaded copies the current zoom value.
        /// </summary>
        private double _zoomValue = 1;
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
        /// <summary>
        /// A double produced by SetOpacity from a percentage; it is 1 before any opacity message
        /// arrives.
        /// </summary>
        private double _opacity = 1;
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

        private void OnLoaded()
        {
            // Loaded can fire more than once, and the messenger rejects a second registration of
            // the same message type for one recipient, so any earlier registration is removed
            // first.
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIKontenplanDritteDetailViewModel>(this);
            WeakReferenceMessenger.Default.Register<WIKontenplanDritteDetailViewModel, OnSetOpacityWIKontenplanDritteDetailViewModel>(this, (recipient, message) =>
            {
                SetOpacity(message.Opacity);
            });
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // SetKontoDritte reads StartOwnerWindow and StartKontoDritte, so both must be set
            // before the window loads.
            var pWIKontoDritteFormViewModel = SetKontoDritte();
            AktuellerContent = new UCKontenplanDritteDetailView();
            AktuellerContent.DataContext = pWIKontoDritteFormViewModel;

            // SetTitel reads NurAnzeigen, so the permission is set first.
            SetNurAnzeigen();
            SetTitel();
        }

        /// <summary>
        /// Allows the close by default and cancels it only when the inner view model reports
        /// MDataChanged and the user answers No. The window is dimmed while the prompt is open and
        /// set back to 100 afterwards. The type check is exact, so a subclass of the inner view
        /// model is not checked.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {


            e.Cancel = false;

            if (AktuellerContent != null && AktuellerContent.DataContext != null && AktuellerContent.DataContext.GetType() == typeof(UCKontenplanDritteDetailViewModel))
            {
                UCKontenplanDritteDetailViewModel pKontoDritteDetailViewModel = (UCKontenplanDritteDetailViewModel)AktuellerContent.DataContext;
                if (pKontoDritteDetailViewModel != null && pKontoDritteDetailViewModel.MDataChanged)
                {
                    SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                    if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren()== MessageBoxResult.No)
                    {
                        e.Cancel = true;
                    }
                    SetOpacity(100);
                }
            }
        }

        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;

            // Uses its own permission ids, separate from those of the list screen; only the result
            // Anzeigen makes the dialog view-only.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        /// <summary>
        /// A null StartKontoDritte keeps the capture title; otherwise the title is view or change
        /// depending on NurAnzeigen.
        /// </summary>
        private void SetTitel()
        {
            Titel = GalneLor.Resources.Resources.AOResource.TXT_Konto_Erfassen;
            if (StartKontoDritte != null)
            {
                if (NurAnzeigen)
                {
                    Titel = GalneLor.Resources.Resources.AOResource.TXT_Konto_Anzeigen;
                }
                else
                {
                    Titel = GalneLor.Resources.Resources.AOResource.TXT_Konto_Aendern;
                }
            }
        }

        /// <summary>
        /// If creating or filling the inner view model throws, the error is logged, and either null
        /// or the partly filled instance is returned and still becomes the content's DataContext.
        /// </summary>
        private UCKontenplanDritteDetailViewModel SetKontoDritte()
        {
            UCKontenplanDritteDetailViewModel pKontoplanDritteVM = null;

            try
            {
                pKontoplanDritteVM = new UCKontenplanDritteDetailViewModel();
                pKontoplanDritteVM.StartOwnerWindow = StartOwnerWindow;
                pKontoplanDritteVM.StartKontoDritte = StartKontoDritte;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return pKontoplanDritteVM;
        }

        /// <summary>
        /// Converts a percentage, such as the 100 set after the prompt, into the double bound to
        /// the window.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            this.Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }


        /// <summary>
        /// Cascades only when the hosted control itself implements IAOCleanup, and then removes
        /// this instance's own messenger registrations.
        /// </summary>
        public void AOCleanup()
        {
            //löschen
            if (AktuellerContent is IAOCleanup pAOCleanupAktuellerContent)
            {
                pAOCleanupAktuellerContent.AOCleanup();
            }

            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIKontenplanDritteDetailViewModel>(this);
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
