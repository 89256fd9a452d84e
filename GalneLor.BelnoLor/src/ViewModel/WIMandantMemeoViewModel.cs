/*
 * Drives the mandant memo editor window, which shows the memo editable or read-only depending on
 * the signed-in user's permission, with a matching title and the user's font and zoom. The
 * constructor registers on WeakReferenceMessenger.Default so a user-settings change message
 * refreshes FontFamily, and it takes font and zoom from the globals. When the view raises Loaded,
 * OnLoaded re-reads font and zoom and derives NurAnzeigen and NurAnzeigenInvers from a permission
 * lookup. It then picks the title from NurAnzeigen and finally asks, by message, for the editor
 * control to get focus.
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
using System.ComponentModel;
using System.Windows;

namespace GalneLor.BelnoLor.ViewModel
{
    public class WIMandantMemeoViewModel : ObservableRecipient
    {
        public const string TitelPropertyName = "Titel";
        public const string TextPropertyName = "Text";
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen = false;
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// The two mode setters are independent of each other; only SetNurAnzeigen sets them,
        /// always to opposite values. Before OnLoaded both are false.
        /// </summary>
        private bool _nurAnzeigenInvers = false;

        public const string FontFamilyPropertyName = "FontFamily";
        public const string ZoomValuePropertyName = "ZoomValue";
        /// <summary>
        /// Starts at 0, but the constructor overwrites it right away with the global current zoom
        /// value.
        /// </summary>
        private double _zoomValue = 0;

        private string _titel = "";
        /// <summary>
        /// Starts with a resource text; nothing in this class replaces it, so other content arrives
        /// only through the Text binding.
        /// </summary>
        private string _text = AOResource.ACE_MandantMemoEditor_Text;
        private string _fontFamily = string.Empty;


        //WIMandantMemeoViewModel CTOR
        public WIMandantMemeoViewModel()
        {

            //MessageAusführen
            WeakReferenceMessenger.Default.Register<OnChangedUCBenutzerEinstellungenViewModelMessage>(this, (r, m) =>
            {
                // The handler ignores the recipient and message arguments and only re-reads the
                // font; zoom is not refreshed by this message. WeakReferenceMessenger holds the
                // registration weakly, so it does not keep this view model alive.
                OnChangedBenutzerEinstellung();
            });

            //Initialisierung
            //Command
            LoadedCommand = new RelayCommand(OnLoaded);

            //Feld
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
        }
        //WIMandantMemeoViewModel CTOR
    
        #region Commands
        //Command
        public RelayCommand LoadedCommand { get; private set; }
        #endregion

        #region Felder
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
        #endregion

        #region Methoden
        private void OnLoaded()
        {
            //Initialisierung
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // SetNurAnzeigen must run before SetTitel, because SetTitel chooses the title from
            // NurAnzeigen. If they were swapped, the first load would always pick the edit title
            // from the initial false.
            SetNurAnzeigen();
            SetTitel();

            //Fokus Editor Control Mandant
            SetFocus();
        }

        private void SetNurAnzeigen()
        {
            //a) Programm Berechtigung
            NurAnzeigen = false;
            // Starts in edit mode (NurAnzeigen false, NurAnzeigenInvers true); only the permission
            // lookup below can switch to display-only.
            NurAnzeigenInvers = true;

            //Hil pMonId = 10, pProzessId = 101000, 
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode aktivitaetsCode = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value,
                                                                                                                (int)AKTModulIdEnumLibrary.ID_ModulIdEnum.mON_GalneLor,
                                                                                                                (int)AKTModulEnumLibrary.ID_ProzessIdEnum.pZusatzFuntionZentrale,
                                                                                                                (int)AKTModulEnumLibrary.ID_DialogIdEnum.dMandantMemo);
            // The permission is looked up for the signed-in user's security group together with
            // the module, process and mandant memo dialog IDs. Only the activity code Anzeigen
            // gives read-only mode; any other returned code keeps edit mode. Example: Anzeigen
            // yields NurAnzeigen true, NurAnzeigenInvers false and then the display title.
            if (aktivitaetsCode == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        private void SetTitel()
        {
            //Titel
            if (NurAnzeigen == true)
            { Titel = AOResource.ACE_MandantMemo_Titel_Aneigen; }
            else { Titel = AOResource.ACE_MandantMemo_Titel_Aendern; }
        }

        private void SetFocus()
        {
            // The target element is named in the message by the string richEditControl1. Whatever
            // registered for this message type on the default messenger performs the focusing, and
            // the returned message is not used.
            SetFocusEelementWIMandantMemoWindowMessage setFocusEelementWIMandantMemoWindowMessage = WeakReferenceMessenger.Default.Send<SetFocusEelementWIMandantMemoWindowMessage>(new SetFocusEelementWIMandantMemoWindowMessage("richEditControl1"));
        }

        private void OnChangedBenutzerEinstellung()
        {
            // After load, only the font follows settings changes.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        }
        #endregion
    }
}
