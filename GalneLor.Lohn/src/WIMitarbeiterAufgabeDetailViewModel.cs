/*
 * Hosts the detail dialog for one employee task. The caller fills the Start* properties. When
 * LoadedCommand runs, OnLoaded dims the calling window through a messenger message chosen by
 * StartAufrufAus. It then copies the Start* values into a new UCMitarbeiterAufgabeDetailViewModel,
 * shown through a UCMitarbeiterAufgabeDetailView in AktuellerContent. SetNurAnzeigen derives the
 * read-only flags from the logged-in user's permission, and SetTitel builds the caption from those
 * flags, the task ID and the copy mode. On close, OnClose asks for confirmation when the inner
 * view model reports changed data and, if closing goes ahead, sends the caller an opacity of 100.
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
    /// settings, while the editing itself lives in the inner view model placed in AktuellerContent.
    /// </summary>
    public class WIMitarbeiterAufgabeDetailViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Only wires the two commands; no data is prepared until LoadedCommand runs, so the Start*
        /// values present at that moment are the ones handed to the inner view model.
        /// </summary>
        public WIMitarbeiterAufgabeDetailViewModel()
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
                // Every setter in this region follows the same pattern: it compares the new value
                // with the stored one using == and raises PropertyChanged under the matching name
                // constant only when they differ, so assigning an equal value is silent.
                if (_startMitarbeiter == value)
                {
                    return;
                }
                _startMitarbeiter = value;
                OnPropertyChanged(StartMitarbeiterPropertyName);
            }
        }

        public const string StartMitarbeiterAufgabePropertyName = "StartMitarbeiterAufgabe";
        /// <summary>
        /// The task's AMAAUAufgabeID decides in SetTitel whether the dialog counts as new (ID 0 or
        /// less, or a null task) or as an existing task.
        /// </summary>
        private AMAMOLOAufgabe _startMitarbeiterAufgabe = new AMAMOLOAufgabe();
        /// <summary>
        /// Aufgabe .
        /// </summary>
        public AMAMOLOAufgabe StartMitarbeiterAufgabe
        {
            get => _startMitarbeiterAufgabe;

            set
            {
                if (_startMitarbeiterAufgabe == value)
                {
                    return;
                }
                _startMitarbeiterAufgabe = value;
                OnPropertyChanged(StartMitarbeiterAufgabePropertyName);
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
        public const string StartMitarbeiterAufgabeNeuModusPropertyName = "StartMitarbeiterAufgabeNeuModus";
        private bool _startMitarbeiterAufgabeNeuModus = false;
        public bool StartMitarbeiterAufgabeNeuModus
        {
            get => _startMitarbeiterAufgabeNeuModus;
            set
            {
                if (_startMitarbeiterAufgabeNeuModus == value)
                {
                    return;
                }
                _startMitarbeiterAufgabeNeuModus = value;
                OnPropertyChanged(StartMitarbeiterAufgabeNeuModusPropertyName);
            }
        }
        /// <summary>
        /// Besides being passed to the inner view model, it affects only the title: for an
        /// existing, editable task, true keeps the capture title instead of the change title.
        /// </summary>
        public const string StartKopierModusPropertyName = "StartKopierModus";
        private bool _startKopierModus = false;
        public bool StartKopierModus
        {
            get => _startKopierModus;

            set
            {
                if (_startKopierModus == value)
                {
                    return;
                }
                _startKopierModus = value;
                OnPropertyChanged(StartKopierModusPropertyName);
            }
        }

        public const string StartAufrufAusPropertyName = "StartAufrufAus";
        /// <summary>
        /// Selects which caller window receives the opacity messages in OnLoaded and OnClose; any
        /// value other than AusMitarbeiterDetail and AusLohnlaufValidierung sends no message at
        /// all.
        /// </summary>
        private AOLOTools.AMAMOEnumAufrufAufgabeDetail _StartAufrufAus;
        /// <summary>
        /// Aufrufmodus.
        /// </summary>
        public AOLOTools.AMAMOEnumAufrufAufgabeDetail StartAufrufAus
        {
            get => _StartAufrufAus;

            set
            {
                if (_StartAufrufAus == value)
                {
                    return;
                }
                _StartAufrufAus = value;
                OnPropertyChanged(StartAufrufAusPropertyName);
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
        /// OnLoaded, so a change to the configuration in between is picked up.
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
            // Dims the window that opened this dialog by sending it the current global opacity
            // value. OnClose sends the same message type with 100 to undo it, so both places must
            // branch on StartAufrufAus the same way.
            if (StartAufrufAus == AOLOTools.AMAMOEnumAufrufAufgabeDetail.AusMitarbeiterDetail)
            {
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
            }
            else if (StartAufrufAus == AOLOTools.AMAMOEnumAufrufAufgabeDetail.AusLohnlaufValidierung)
            {
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
            }

            // Font and zoom are refreshed from the global settings every time the view loads.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // Daten Vorbereiten für das UC.
            UCMitarbeiterAufgabeDetailViewModel vMitarbeiterAufgabeDetailViewModel = SetMitarbeiterAufgabe();

            // Erstellung der UC mit den vorbereiteten Daten.
            AktuellerContent = new UCMitarbeiterAufgabeDetailView()
            {
                DataContext = vMitarbeiterAufgabeDetailViewModel
            };

            // SetNurAnzeigen must run before SetTitel, because the title reads NurAnzeigen. Both
            // run after the content is created, so the inner view model receives only the Start*
            // values and not these flags. If SetMitarbeiterAufgabe returned null, the view is
            // created with a null DataContext.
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
                // and the unsaved-data prompt would be skipped.
                if (vType == typeof(UCMitarbeiterAufgabeDetailViewModel))
                {
                    UCMitarbeiterAufgabeDetailViewModel vUCMitarbeiterAufgabeDetailViewModel = (UCMitarbeiterAufgabeDetailViewModel)AktuellerContent.DataContext;
                    if (vUCMitarbeiterAufgabeDetailViewModel != null)
                    {
                        // Überprüfung ob die Daten wirklich geändert wurden!
                        if (vUCMitarbeiterAufgabeDetailViewModel.MDataChanged)
                        {
                            // Lowers this dialog's opacity while the message box is open and sets
                            // it back with 100 afterwards, whatever the answer. Only No cancels
                            // the close; any other result lets the window close.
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
                // The caller's opacity is restored only when closing proceeds; after a cancel it
                // stays at the value sent in OnLoaded.
                if (StartAufrufAus == AOLOTools.AMAMOEnumAufrufAufgabeDetail.AusMitarbeiterDetail)
                {
                    WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(100));
                }
                else if (StartAufrufAus == AOLOTools.AMAMOEnumAufrufAufgabeDetail.AusLohnlaufValidierung)
                {
                    WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(100));
                }
            }
        }
        /// <summary>
        /// Setzt die Eigenschaften der Fenster bzw. der UC bzgl. nur Anzeigen.
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Starts from the editable state; only the AnzeigeGenerell activity code switches to
            // read-only, and every other code leaves the dialog editable.
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            // Berechtigung für Auswahlmenü prüfen.
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode vMitarbeiterBerechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, (int)AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn, 601000, 601010);
            // The permission is looked up for the logged-in user's security group under the Lohn
            // security object with the two fixed codes passed above.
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
            // Starts with the capture title and overrides it only for an existing task. Example:
            // with AMAAUAufgabeID 42 and NurAnzeigen true, the display title is used. With
            // NurAnzeigen false and StartKopierModus false, the change title is used. With
            // StartKopierModus true, the capture title stays. A null task or ID 0 keeps the
            // capture title.
            Titel = AOResource.TXT_Aufgabe_Erfassen;
            if (StartMitarbeiterAufgabe != null && StartMitarbeiterAufgabe.AMAAUAufgabeID > 0)
            {
                if (NurAnzeigen)
                {
                    Titel = AOResource.TXT_Aufgabe_Anzeigen;
                }
                else
                {
                    if (StartKopierModus == false)
                    {
                        Titel = AOResource.TXT_Aufgabe_Aendern;
                    }
                }
            }
        }
        /// <summary>
        /// Bereitet die Daten auf, welche von diversen Views benötigt werden.
        /// </summary>
        /// <returns></returns>
        private UCMitarbeiterAufgabeDetailViewModel SetMitarbeiterAufgabe()
        {
            UCMitarbeiterAufgabeDetailViewModel vMitarbeiterAufgabeDetailViewModel = null;
            // If building the inner view model throws, the base exception text is logged and not
            // rethrown. Null is returned, and OnLoaded continues with it.
            try
            {
                // All six Start* values are assigned through the new instance's property setters,
                // including StartAufrufAus and StartKopierModus.
                vMitarbeiterAufgabeDetailViewModel = new UCMitarbeiterAufgabeDetailViewModel
                {
                    StartMitarbeiter = StartMitarbeiter,
                    StartMitarbeiterAufgabe = StartMitarbeiterAufgabe,
                    StartMitarbeiterNeuModus = StartMitarbeiterNeuModus,
                    StartMitarbeiterAufgabeNeuModus = StartMitarbeiterAufgabeNeuModus,
                    StartKopierModus = StartKopierModus,
                    StartAufrufAus = StartAufrufAus
                };
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            return vMitarbeiterAufgabeDetailViewModel;
        }
        #region TransparenceDarstellung
        /// <summary>
        /// Setzt den Opacity.
        /// </summary>
        /// <param name="pOpacityInProzent"></param>
        private void SetOpacity(int pOpacityInProzent)
        {
            // Converts a percentage into the value stored in Opacity. OnClose passes the global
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
            // Cleanup reaches the hosted view only if it implements IAOCleanup; otherwise nothing
            // is passed on.
            if (AktuellerContent is IAOCleanup tmpdata)
            {
                tmpdata.AOCleanup();
            }
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIMitarbeiterEinAustrittViewModelMessage>(this);
            // Messenger is the ObservableRecipient's own messenger, so this removes every
            // registration made through it. The line above targets WeakReferenceMessenger.Default
            // explicitly for one message type. OnDeactivated then runs the base class's
            // deactivation.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
        #endregion CleanUp
    }
}
