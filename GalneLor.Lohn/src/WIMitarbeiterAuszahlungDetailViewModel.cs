/*
 * Hosts the detail dialog for one employee payout. The caller sets the Start* properties. When
 * LoadedCommand runs, OnLoaded dims the employee detail window by messenger message, copies the
 * four Start* values into a new UCMitarbeiterAuszahlungDetailViewModel, and shows it through a
 * UCMitarbeiterAuszahlungDetailView in AktuellerContent. SetNurAnzeigen then derives the read-only
 * flags from the user's permission, and SetTitel builds the caption from them and the payout's
 * IDs. OnClose asks for confirmation when the inner view model reports changed data and, if
 * closing goes ahead, sends the employee detail window an opacity of 100.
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
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Acts as the window-level view model: it holds the start parameters and shared display
    /// settings, while editing of the payout happens in the inner view model placed in
    /// AktuellerContent.
    /// </summary>
    public class WIMitarbeiterAuszahlungDetailViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Only wires the two commands; the Start* values present when LoadedCommand runs are the
        /// ones handed on to the inner view model.
        /// </summary>
        public WIMitarbeiterAuszahlungDetailViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }

        #region Properties

        public RelayCommand LoadedCommand
        {
            get;
            private set;
        }
        public RelayCommand<CancelEventArgs> CloseCommand
        {
            get;
            private set;
        }

        public const string StartMitarbeiterPropertyName = "StartMitarbeiter";
        /// <summary>
        /// Starts as a new empty object, so the property is non-null until a caller assigns null
        /// explicitly.
        /// </summary>
        private AMAMOLOMitarbeiter _startMitarbeiter = new AMAMOLOMitarbeiter();
        /// <summary>
        /// Mitarbeiter .
        /// </summary>
        public AMAMOLOMitarbeiter StartMitarbeiter
        {
            get => _startMitarbeiter;

            set
            {
                // Every setter in this region compares the new value with the stored one using ==
                // and raises PropertyChanged under the matching name constant only when they
                // differ.
                if (_startMitarbeiter == value)
                {
                    return;
                }
                _startMitarbeiter = value;
                OnPropertyChanged(StartMitarbeiterPropertyName);
            }
        }

        public const string StartMitarbeiterAuszahlungPropertyName = "StartMitarbeiterAuszahlung";
        /// <summary>
        /// Both AMAMIMitarbeiterID and AMAMAAuszahlungsID of this payout must be above 0 for
        /// SetTitel to treat it as existing.
        /// </summary>
        private AMAMOLOMitarbeiterAuszahlung _startMitarbeiterAuszahlung = new AMAMOLOMitarbeiterAuszahlung();
        /// <summary>
        /// Auszahlung .
        /// </summary>
        public AMAMOLOMitarbeiterAuszahlung StartMitarbeiterAuszahlung
        {
            get => _startMitarbeiterAuszahlung;

            set
            {
                if (_startMitarbeiterAuszahlung == value)
                {
                    return;
                }
                _startMitarbeiterAuszahlung = value;
                OnPropertyChanged(StartMitarbeiterAuszahlungPropertyName);
            }
        }

        public const string StartMitarbeiterNeuModusPropertyName = "StartMitarbeiterNeuModus";
        private bool _startMitarbeiterNeuModus = false;
        public bool StartMitarbeiterNeuModus
        {
            get => _startMitarbeiterNeuModus;
            set
            {
                if (_startMitarbeiterNeuModus == value)
                {
                    return;
                }
                _startMitarbeiterNeuModus = value;
                OnPropertyChanged(StartMitarbeiterNeuModusPropertyName);
            }
        }
        public const string StartMitarbeiterAuszahlungNeuModusPropertyName = "StartMitarbeiterAuszahlungNeuModus";
        private bool _startMitarbeiterAuszahlungNeuModus = false;
        public bool StartMitarbeiterAuszahlungNeuModus
        {
            get => _startMitarbeiterAuszahlungNeuModus;
            set
            {
                if (_startMitarbeiterAuszahlungNeuModus == value)
                {
                    return;
                }
                _startMitarbeiterAuszahlungNeuModus = value;
                OnPropertyChanged(StartMitarbeiterAuszahlungNeuModusPropertyName);
            }
        }

        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Until OnLoaded replaces it, this placeholder's DataContext is not the inner view model
        /// type, so a close before loading skips the unsaved-data check.
        /// </summary>
        private System.Windows.Controls.UserControl _aktuellerContent = new System.Windows.Controls.UserControl();

        /// <summary>
        /// UC welches in der Aktuellen Maske geladen ist.
        /// </summary>
        public System.Windows.Controls.UserControl AktuellerContent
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

        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;

        /// <summary>
        /// Titel der Daten welche zu bearbeiten sind.
        /// </summary>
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

        /// <summary>
        /// Nachricht welche dem Benutzer angezeigt wird.
        /// </summary>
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
        /// <summary>
        /// Read from the global user configuration when the object is built and read again in
        /// OnLoaded.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        /// <summary>
        /// Aktuelle Schriftart.
        /// </summary>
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
        private double _zoomValue = 1;

        /// <summary>
        /// Aktueller Zoomwert.
        /// </summary>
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
        /// Starts at 1; only SetOpacity changes it, and only around the unsaved-data prompt in
        /// OnClose.
        /// </summary>
        private double _opacity = 1;

        /// <summary>
        /// Opacity für die Maske.
        /// </summary>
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

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen = false;

        /// <summary>
        /// NurAnzeigen.
        /// </summary>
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
        /// <summary>
        /// SetNurAnzeigen keeps this as the negation of NurAnzeigen; both start false, so the two
        /// are inverse only after loading.
        /// </summary>
        private bool _nurAnzeigenInvers = false;

        /// <summary>
        /// NurAnzeigenInvers.
        /// </summary>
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

        #endregion Properties
        // Wird aufgerufen, wenn die View geladen wurde.
        private void OnLoaded()
        {
            // Unlike the task dialog, there is no caller switch here: the employee detail window
            // is always dimmed, and OnClose always restores that same window.
            WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // Daten Vorbereiten für das UC.
            UCMitarbeiterAuszahlungDetailViewModel vMitarbeiterAuszahlungDetailViewModel = SetMitarbeiterAuszahlung();

            // Erstellung der UC mit den vorbereiteten Daten.
            AktuellerContent = new UCMitarbeiterAuszahlungDetailView()
            {
                DataContext = vMitarbeiterAuszahlungDetailViewModel
            };

            // SetNurAnzeigen must run before SetTitel, because the title reads NurAnzeigen. The
            // content already exists at this point, so the inner view model does not receive these
            // flags from here.
            SetNurAnzeigen();
            SetTitel();
        }

        /// <summary>
        /// Wird aufgerufen beim Schliessen des Fensters.
        /// </summary>
        /// <param name="e">Statusparameter bzgl. Preview</param>
        private void OnClose(System.ComponentModel.CancelEventArgs e)
        {
            // Cleared first, so the window may close unless the prompt below answers No.
            e.Cancel = false;            
            // Überprüfung ob Daten gesichert werden müssen.
            if (AktuellerContent != null && 
                AktuellerContent.DataContext != null)
            {
                Type vType = AktuellerContent.DataContext.GetType();
                // The exact type comparison means a DataContext of a derived type would not match,
                // and the prompt would be skipped.
                if (vType == typeof(UCMitarbeiterAuszahlungDetailViewModel))
                {
                    UCMitarbeiterAuszahlungDetailViewModel vUCMitarbeiterAuszahlungDetailViewModel = (UCMitarbeiterAuszahlungDetailViewModel)AktuellerContent.DataContext;
                    if (vUCMitarbeiterAuszahlungDetailViewModel != null)
                    {
                        // Überprüfung ob die Daten wirklich geändert wurden!
                        if (vUCMitarbeiterAuszahlungDetailViewModel.MDataChanged)
                        {
                            // Lowers this dialog's opacity while the message box is open and sets
                            // it back with 100 afterwards, whatever the answer. Only No cancels
                            // the close.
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

            // Wenn false dann darf das Fenster geschlossen werden!
            if (e.Cancel == false)
            {
                // Sent only when closing proceeds; after a cancel the employee detail window keeps
                // the opacity sent in OnLoaded.
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(100));
            }
        }
        /// <summary>
        /// Setzt die Eigenschaften der Fenster bzw. der UC bzgl. nur Anzeigen.
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Starts from the editable state; only the AnzeigeGenerell activity code switches to
            // read-only.
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            // Berechtigung für Auswahlmenü prüfen.
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode vMitarbeiterBerechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, (int)AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn, 601000, 601010);
            // The permission comes from the logged-in user's security group, the Lohn security
            // object and the same two fixed codes as in the task dialog.
            if (vMitarbeiterBerechtigung == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AnzeigeGenerell)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        /// <summary>
        /// Setzt den Maskentitel.
        /// </summary>	
        private void SetTitel()
        {
            // Starts with the capture title and overrides it only when both IDs are above 0.
            // Example: MitarbeiterID 7 and AuszahlungsID 3 give the display title if NurAnzeigen
            // is true, otherwise the change title. AuszahlungsID 0 keeps the capture title. There
            // is no copy mode here.
            Titel = AOResource.TXT_Auszahlung_Erfassen;
            if (StartMitarbeiterAuszahlung != null && StartMitarbeiterAuszahlung.AMAMIMitarbeiterID > 0 && StartMitarbeiterAuszahlung.AMAMAAuszahlungsID > 0)
            {
                if (NurAnzeigen)
                {
                    Titel = AOResource.TXT_Auszahlung_Anzeigen;
                }
                else
                {
                    Titel = AOResource.TXT_Auszahlung_Aendern;
                }
            }
        }
        /// <summary>
        /// Bereitet die Daten auf, welche von diversen Views benötigt werden.
        /// </summary>
        /// <returns></returns>
        private UCMitarbeiterAuszahlungDetailViewModel SetMitarbeiterAuszahlung()
        {
            UCMitarbeiterAuszahlungDetailViewModel vMitarbeiterAuszahlungDetailViewModel = null;
            // If building the inner view model throws, the base exception text is logged and null
            // is returned, so the view receives a null DataContext.
            try
            {
                // Only four Start* values are handed over; this dialog has no call-origin or
                // copy-mode setting to pass on.
                vMitarbeiterAuszahlungDetailViewModel = new UCMitarbeiterAuszahlungDetailViewModel
                {
                    StartMitarbeiter = StartMitarbeiter,
                    StartMitarbeiterAuszahlung = StartMitarbeiterAuszahlung,
                    StartMitarbeiterNeuModus = StartMitarbeiterNeuModus,
                    StartMitarbeiterAuszahlungNeuModus = StartMitarbeiterAuszahlungNeuModus
                };
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            return vMitarbeiterAuszahlungDetailViewModel;
        }
        #region TransparenceDarstellung
        /// <summary>
        /// Setzt den Opacity.
        /// </summary>
        /// <param name="pOpacityInProzent"></param>
        private void SetOpacity(int pOpacityInProzent)
        {
            // Converts a percentage into the value stored in Opacity; OnClose passes the global
            // opacity value for the prompt and 100 to restore.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }
        #endregion TransparenceDarstellung

        #region CleanUp
        /// <summary>
        /// Cleanup.
        /// </summary>
        public void AOCleanup()
        {
            // Cleanup reaches the hosted view only if it implements IAOCleanup.
            if (AktuellerContent is IAOCleanup tmpdata)
            {
                tmpdata.AOCleanup();
            }
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIMitarbeiterEinAustrittViewModelMessage>(this);
            // Removes every registration made through the ObservableRecipient's own messenger. The
            // line above targets WeakReferenceMessenger.Default explicitly for one message type.
            // OnDeactivated then runs the base class's deactivation.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
        #endregion CleanUp
    }
}
