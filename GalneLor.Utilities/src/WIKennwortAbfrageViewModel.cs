/*
 * View model for a password prompt dialog that checks the entered password through WPF's
 * IDataErrorInfo contract. Each time the view asks the indexer about a property,
 * ValidationKennwortDetail produces an error text and the result is recorded in ValidProperties.
 * ValidateProperties then folds those results into AllPropertiesValid, and OKCommand is told to
 * re-query its CanExecute. Validation first checks the format with AOUValidate.ValidateKennwort,
 * then compares the trimmed entry with InputAltesKennwort, depending on StartGalneLorPWAbfrage and
 * two global configuration flags. OnLoaded copies appearance settings from the global
 * configuration and clears the entry, while the mouse commands flip the two Kennwort visibility
 * flags.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Utilities
{
    public class WIKennwortAbfrageViewModel : ObservableRecipient, IDataErrorInfo
    {
        /// <summary>
        /// Maps each validated property name to whether its last check passed. It is seeded with
        /// Kennwort = false, so OK stays disabled until the view has validated a password that
        /// passes.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;

        public const string KennwortMaxAnzahlZeichenPropertyName = "KennwortMaxAnzahlZeichen";

        /// <summary>
        /// Starts at 12. In this class only the property below reads or writes it; validation does
        /// not use it.
        /// </summary>
        private int _kennwortMaxAnzahlZeichen = 12;

        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";

        /// <summary>
        /// Starts false, matching the false entry seeded into ValidProperties.
        /// </summary>
        private bool _allPropertiesValid = false;

        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";

        /// <summary>
        /// Each instance gets its own new Window as a default until a caller assigns one.
        /// </summary>
        private Window _startOwnerWindow = new Window();

        public const string StartGalneLorPWAbfragePropertyName = "StartGalneLorPWAbfrage";

        /// <summary>
        /// Chooses the comparison mode in ValidationKennwortDetail. When false, the comparison
        /// depends on the global protection flags; when true, it always runs.
        /// </summary>
        private bool _startGalneLorPWAbfrage = false;

        public const string InputAltesKennwortPropertyName = "InputAltesKennwort";

        /// <summary>
        /// Reference value the entry must equal after both sides are trimmed. The caller sets it
        /// before validation runs.
        /// </summary>
        private String _inputAltesKennwort = "";

        public const string TitelPropertyName = "Titel";

        private string _titel = AOResource.ACE_InitialisierungsWizard_FensterTitel;

        public const string TextPropertyName = "Text";

        private string _text = "";

        public const string KennwortToolTipTextPropertyName = "KennwortToolTipText";

        private string _kennwortToolTipText = AOResource.TXT_Passwort_Anzeigen;

        public const string LabelKennwortPropertyName = "LabelKennwort";

        private string _labelKennwort = AOResource.TXT_Passwort;

        public const string KennwortPropertyName = "Kennwort";

        private string _kennwort = "";

        public const string VisibilityKennwortLabelPropertyName = "VisibilityKennwortLabel";

        private bool _visibilityKennwortLabel = true;

        public const string VisiblityKennwortPropertyName = "VisibilityKennwort";

        private bool _visibilityKennwort = true;

        public const string VisibilityKennwortTextPropertyName = "VisibilityKennwortText";

        private bool _visibilityKennwortText = false;

        public const string VisibilityKennwortImagePropertyName = "VisibilityKennwortImage";

        private bool _VisibilityKennwortImage = false;

        public const string ThemeNamePropertyName = "ThemeName";

        private String _themeName = "";

        public const string FontFamilyPropertyName = "FontFamily";

        private String _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string ZoomValuePropertyName = "ZoomValue";

        /// <summary>
        /// Stays 0 until OnLoaded copies the current global zoom value.
        /// </summary>
        private double _zoomValue = 0;

        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";

        /// <summary>
        /// Read from the global configuration at construction and read again in OnLoaded, so a
        /// change made in between still takes effect.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;



        /// <summary>
        /// The commands are created before the dictionary is seeded. Validation is not triggered
        /// here; it runs only when the indexer is queried.
        /// </summary>
        public WIKennwortAbfrageViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            MouseDownKennwortImageCommand = new RelayCommand(MouseDownKennwortExecute);
            MouseUpKennwortImageCommand = new RelayCommand(MouseUpKennwortExecute);
            // Cancel is always enabled.
            AbbruchCommand = new RelayCommand(AbbruchExecute, AbbruchCanExecute);
            // OK is enabled only while AllPropertiesValid is true. The indexer triggers the
            // re-query after each validation.
            OKCommand = new RelayCommand(OKExecute, OKCanExecute);

            ValidProperties = new Dictionary<string, bool>();
            InitValidateDictonary();
        }


        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand MouseDownKennwortImageCommand { get; private set; }

        public RelayCommand MouseUpKennwortImageCommand { get; private set; }

        public RelayCommand AbbruchCommand { get; private set; }

        public RelayCommand OKCommand { get; private set; }

        public int KennwortMaxAnzahlZeichen
        {
            get => _kennwortMaxAnzahlZeichen;
            set
            {
                if (_kennwortMaxAnzahlZeichen == value) return;
                _kennwortMaxAnzahlZeichen = value;
                OnPropertyChanged(KennwortMaxAnzahlZeichenPropertyName);
            }
        }


        public bool AllPropertiesValid
        {
            get => _allPropertiesValid;
            set
            {
                if (_allPropertiesValid == value) return;
                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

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

        public bool StartGalneLorPWAbfrage
        {
            get => _startGalneLorPWAbfrage;
            set
            {
                if (_startGalneLorPWAbfrage == value) return;
                _startGalneLorPWAbfrage = value;
                OnPropertyChanged(StartGalneLorPWAbfragePropertyName);
            }
        }

        public String InputAltesKennwort
        {
            get => _inputAltesKennwort;
            set
            {
                if (_inputAltesKennwort == value) return;
                _inputAltesKennwort = value;
                OnPropertyChanged(InputAltesKennwortPropertyName);
            }
        }

        public String Titel
        {
            get => _titel;
            set
            {
                if (_titel == value) return;
                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        public String Text
        {
            get => _text;
            set
            {
                if (_text == value) return;
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        public String KennwortToolTipText
        {
            get => _kennwortToolTipText;
            set
            {
                if (_kennwortToolTipText == value) return;
                _kennwortToolTipText = value;
                OnPropertyChanged(KennwortToolTipTextPropertyName);
            }
        }

        public String LabelKennwort
        {
            get => _labelKennwort;
            set
            {
                if (_labelKennwort == value) return;
                _labelKennwort = value;
                OnPropertyChanged(LabelKennwortPropertyName);
            }
        }

        /// <summary>
        /// The setter does no checking itself. Whether the value is valid is only decided when the
        /// IDataErrorInfo indexer is queried for this name.
        /// </summary>
        public String Kennwort
        {
            get => _kennwort;
            set
            {
                if (_kennwort == value) return;
                _kennwort = value;
                OnPropertyChanged(KennwortPropertyName);
            }
        }

        public bool VisibilityKennwortLabel
        {
            get => _visibilityKennwortLabel;
            set
            {
                if (_visibilityKennwortLabel == value) return;
                _visibilityKennwortLabel = value;
                OnPropertyChanged(VisibilityKennwortLabelPropertyName);
            }
        }

        public bool VisibilityKennwort
        {
            get => _visibilityKennwort;
            set
            {
                if (_visibilityKennwort == value) return;
                _visibilityKennwort = value;
                // The constant's value is "VisibilityKennwort", which matches the property name,
                // so bindings to this property receive the notification.
                OnPropertyChanged(VisiblityKennwortPropertyName);
            }
        }

        public bool VisibilityKennwortText
        {
            get => _visibilityKennwortText;
            set
            {
                if (_visibilityKennwortText == value) return;
                _visibilityKennwortText = value;
                OnPropertyChanged(VisibilityKennwortTextPropertyName);
            }
        }

        public bool VisibilityKennwortImage
        {
            get => _VisibilityKennwortImage;
            set
            {
                if (_VisibilityKennwortImage == value) return;
                _VisibilityKennwortImage = value;
                OnPropertyChanged(VisibilityKennwortImagePropertyName);
            }
        }

        public String ThemeName
        {
            get => _themeName;
            set
            {
                if (_themeName == value) return;
                _themeName = value;
                OnPropertyChanged(ThemeNamePropertyName);
            }
        }

        public String FontFamily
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
                // Uses exact double equality, so any change in the value, however small, raises
                // the notification.
                if (_zoomValue == value) return;
                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        public bool EnterKeyTraversal
        {
            get => _enterKeyTraversal;
            set
            {
                if (_enterKeyTraversal == value) return;
                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }


        #region RelayCommands

        /// <summary>
        /// Refreshes Enter-key behaviour, theme, font and zoom from the global state each time the
        /// view loads. It then empties the entry so every showing starts blank. Setting Kennwort to
        /// "" raises a change only if it was not already empty.
        /// </summary>
        private void OnLoaded()
        {
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            ThemeName = ApplicationThemeHelper.ApplicationThemeName;
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            Kennwort = "";
        }


        /// <summary>
        /// Acts only when something has been typed. With an empty entry, pressing the image changes
        /// neither flag.
        /// </summary>
        private void MouseDownKennwortExecute()
        {
            if (!string.IsNullOrEmpty(Kennwort))
            {
                VisibilityKennwort = false;
                VisibilityKennwortText = true;
            }
        }


        /// <summary>
        /// Mirror of the mouse-down handler: it restores VisibilityKennwort and clears
        /// VisibilityKennwortText, again only for a non-empty entry.
        /// </summary>
        private void MouseUpKennwortExecute()
        {
            if (!string.IsNullOrEmpty(Kennwort))
            {
                VisibilityKennwort = true;
                VisibilityKennwortText = false;
            }
        }


        private void AbbruchExecute()
        {
        }

        public bool AbbruchCanExecute()
        {
            return true;
        }


        private void OKExecute()
        {
        }

        /// <summary>
        /// Returns the value last computed by ValidateProperties. It does not validate anything
        /// itself.
        /// </summary>
        public bool OKCanExecute()
        {
            return AllPropertiesValid;
        }


        #endregion


        #region Validate

        /// <summary>
        /// Clear comes before Add so the method can run again without Add throwing on the existing
        /// Kennwort key.
        /// </summary>
        private void InitValidateDictonary()
        {
            ValidProperties.Clear();
            ValidProperties.Add(KennwortPropertyName, false);

        }


        /// <summary>
        /// Any false entry makes the result false; only all-true entries make it true. For example,
        /// {Kennwort: false} gives false and {Kennwort: true} gives true.
        /// </summary>
        private void ValidateProperties()
        {

            foreach (bool dictonaryItem in ValidProperties.Values)
            {
                if (dictonaryItem == false)
                {
                    AllPropertiesValid = false;
                    return;
                }

            }

            AllPropertiesValid = true;
        }

        /// <summary>
        /// Returns null for any name other than Kennwort. For Kennwort it updates the image
        /// visibility, runs the format check, and only if that passes runs the match check.
        /// Example: InputAltesKennwort "abc " and an entry of " abc" trim to the same value, so the
        /// result stays null and the entry is valid.
        /// </summary>
        public String ValidationKennwortDetail(String name)
        {
            string ret = null;

            if (name == KennwortPropertyName)
            {
                // Reset first, then set true only for a non-whitespace entry, so an entry of only
                // spaces hides the image.
                VisibilityKennwortImage = false;

                if (!String.IsNullOrWhiteSpace(_kennwort))
                {
                    VisibilityKennwortImage = true;
                }

                // A non-empty result is a format error. It is returned unchanged at the end and
                // skips the comparison below.
                ret = AOUValidate.ValidateKennwort(_kennwort);

                if (string.IsNullOrEmpty(ret))
                {
                    // Outside the StartGalneLorPWAbfrage mode, the comparison runs only when
                    // password protection or user management is active. With both off, any
                    // well-formed password passes. In that mode the comparison always runs.
                    if (StartGalneLorPWAbfrage == false)
                    {
                        // The two flags each run the same comparison and return the same message.
                        // If both flags are on, the first mismatch returns early.
                        if (AALGlobal.GLAppKonfigurationDB.AAPAKPasswortSchutzAktiv == true)
                        {
                            if (((InputAltesKennwort.Trim() != _kennwort.Trim())))
                            {
                                return AOResource.MSG_Box_Login_Passwortschutz_Fehler_Text;
                            }
                        }

                        if (AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv == true)
                        {
                            if (((InputAltesKennwort.Trim() != _kennwort.Trim())))
                            {
                                return AOResource.MSG_Box_Login_Passwortschutz_Fehler_Text;
                            }
                        }
                    }
                    else if (InputAltesKennwort.Trim() != _kennwort.Trim())
                    {
                        return AOResource.MSG_Box_Login_Passwortschutz_Fehler_Text;
                    }


                }


            }

            // Null or empty means valid. The indexer turns that into true in ValidProperties.
            return ret;
        }

        #endregion


        #region IDataErrorInfo


        /// <summary>
        /// Always null, so the object as a whole never reports an error; only per-property messages
        /// are given.
        /// </summary>
        public string Error
        {
            get { return null; }
        }


        /// <summary>
        /// Called by the binding system with a property name. Each call has side effects: it
        /// validates, stores the result, recomputes AllPropertiesValid and refreshes OK. Any name
        /// other than Kennwort gets an entry set to true, so it never blocks OK.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string ret = null;

                ret = ValidationKennwortDetail(name);

                // Indexer assignment adds the key if it is missing, unlike Add, which would throw
                // on a duplicate.
                ValidProperties[name] = (string.IsNullOrEmpty(ret)) ? true : false;

                ValidateProperties();

                // Needed because RelayCommand does not re-query CanExecute on its own. Without
                // this call, the OK button would keep its earlier enabled state after validity
                // changes.
                OKCommand.NotifyCanExecuteChanged();

                return ret;
            }
        }
        #endregion

    }
}
