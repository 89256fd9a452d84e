/*
 * View model for a dialog in which the old password is entered once and the new one twice. The
 * view binds the three entry fields, their masks and reveal images to the properties here, and
 * reads per-field errors through the IDataErrorInfo indexer. Each indexer call validates one
 * field, records the result in ValidProperties, recomputes AllPropertiesValid and refreshes
 * SpeichernCommand, so saving stays disabled until all three fields have passed. Saving copies the
 * new password into ResultKennwort and cancelling clears it. OnLoaded resets all entries and
 * visibility flags each time the view is loaded.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Core;
using System.Collections.Generic;
using System.ComponentModel;
using static GalneLor.Resources.Resources.AOResource;

namespace GalneLor.BelnoLor.ViewModel;
/// <summary>
/// Holds the dialog state for data binding; validation runs lazily whenever the binding engine asks
/// the indexer for a field's error.
/// </summary>
public class WIKennwortAendernViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    #region Commands
    /// <summary>
    /// Bound to the view's Loaded event; it runs OnLoaded, which resets the entries each time the
    /// view loads.
    /// </summary>
    public RelayCommand LoadedCommand { get; private set; }

    /// <summary>
    /// Each field has a down/up pair: pressing its image shows the plain text and releasing it
    /// shows the masked field again.
    /// </summary>
    public RelayCommand MouseDownKennwortAltImageCommand { get; private set; }
    public RelayCommand MouseUpKennwortAltImageCommand { get; private set; }
    public RelayCommand MouseDownKennwortImageCommand { get; private set; }
    public RelayCommand MouseUpKennwortImageCommand { get; private set; }
    public RelayCommand MouseDownKennwortBestaetigenImageCommand { get; private set; }
    public RelayCommand MouseUpKennwortBestaetigenImageCommand { get; private set; }


    /// <summary>
    /// Can always run; it only clears ResultKennwort.
    /// </summary>
    public RelayCommand AbbruchCommand { get; private set; }
    /// <summary>
    /// Enabled only while AllPropertiesValid is true; the indexer calls NotifyCanExecuteChanged
    /// after every validation so the button state follows.
    /// </summary>
    public RelayCommand SpeichernCommand { get; private set; }

    #endregion

    #region Property

    /// <summary>
    /// Every property below follows one pattern: the setter returns early when the value is
    /// unchanged, so PropertyChanged fires only on a real change, using the matching name constant.
    /// </summary>
    public const string KennwortMaxAnzahlZeichenPropertyName = "KennwortMaxAnzahlZeichen";
    private int _kennwortMaxAnzahlZeichen = 12;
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

    public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
    private bool _allPropertiesValid = false;
    /// <summary>
    /// Recomputed by ValidateProperties from ValidProperties; it is true only when every recorded
    /// field passed its last validation.
    /// </summary>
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

    public const string InputAltesKennwortPropertyName = "InputAltesKennwort";
    private string _inputAltesKennwort = "";
    /// <summary>
    /// Reference value for the old-password check in ValidationKennwortDetail; the old entry is
    /// accepted only if it matches this after trimming, so it must be set before that field is
    /// validated.
    /// </summary>
    public string InputAltesKennwort
    {
        get => _inputAltesKennwort;
        set
        {
            if (_inputAltesKennwort == value) return;
            _inputAltesKennwort = value;
            OnPropertyChanged(InputAltesKennwortPropertyName);
        }
    }

    public const string ResultKennwortPropertyName = "ResultKennwort";
    private string _resultKennwort = "";
    /// <summary>
    /// Outcome of the dialog: SpeichernExecute copies Kennwort here, while AbbruchExecute and
    /// OnLoaded set it to an empty string.
    /// </summary>
    public string ResultKennwort
    {
        get => _resultKennwort;
        set
        {
            if (_resultKennwort == value) return;
            _resultKennwort = value;
            OnPropertyChanged(ResultKennwortPropertyName);
        }
    }

    public const string TitelPropertyName = "Titel";
    private string _titel = Resources.Resources.AOResource.ACE_InitialisierungsWizard_FensterTitel;
    public string Titel
    {
        get => _titel;
        set
        {
            if (_titel == value) return;
            _titel = value;
            OnPropertyChanged(TitelPropertyName);
        }
    }

    public const string LabelKennwortAltPropertyName = "LabelKennwortAlt";
    private string _labelKennwortAlt = Resources.Resources.AOResource.TXT_AltesKennwort;
    public string LabelKennwortAlt
    {
        get => _labelKennwortAlt;
        set
        {
            if (_labelKennwortAlt == value) return;
            _labelKennwortAlt = value;
            OnPropertyChanged(LabelKennwortAltPropertyName);
        }
    }

    public const string KennwortAltPropertyName = "KennwortAlt";
    private string _kennwortAlt = "";
    public string KennwortAlt
    {
        get => _kennwortAlt;
        set
        {
            if (_kennwortAlt == value) return;
            _kennwortAlt = value;
            OnPropertyChanged(KennwortAltPropertyName);
        }
    }

    public const string VisibilityKennwortAltLabelPropertyName = "VisibilityKennwortAltLabel";
    private bool _visibilityKennwortAltLabel = false;
    public bool VisibilityKennwortAltLabel
    {
        get => _visibilityKennwortAltLabel;
        set
        {
            if (_visibilityKennwortAltLabel == value) return;
            _visibilityKennwortAltLabel = value;
            OnPropertyChanged(VisibilityKennwortAltLabelPropertyName);
        }
    }

    /// <summary>
    /// The constant's name is spelled differently from its value, but the value matches the
    /// property name, which is what PropertyChanged must carry.
    /// </summary>
    public const string VisiblityKennwortAltPropertyName = "VisibilityKennwortAlt";
    private bool _visibilityKennwortAlt = false;
    public bool VisibilityKennwortAlt
    {
        get => _visibilityKennwortAlt;
        set
        {
            if (_visibilityKennwortAlt == value) return;
            _visibilityKennwortAlt = value;
            OnPropertyChanged(VisiblityKennwortAltPropertyName);
        }
    }

    public const string VisibilityKennwortAltTextPropertyName = "VisibilityKennwortAltText";
    private bool _visibilityKennwortAltText = false;
    public bool VisibilityKennwortAltText
    {
        get => _visibilityKennwortAltText;
        set
        {
            if (_visibilityKennwortAltText == value) return;
            _visibilityKennwortAltText = value;
            OnPropertyChanged(VisibilityKennwortAltTextPropertyName);
        }
    }

    public const string VisibilityKennwortAltImagePropertyName = "VisibilityKennwortAltImage";
    /// <summary>
    /// Shown only while the old-password entry holds non-whitespace text; set during validation,
    /// not in the setter.
    /// </summary>
    private bool _VisibilityKennwortAltImage = false;
    public bool VisibilityKennwortAltImage
    {
        get => _VisibilityKennwortAltImage;
        set
        {
            if (_VisibilityKennwortAltImage == value) return;
            _VisibilityKennwortAltImage = value;
            OnPropertyChanged(VisibilityKennwortAltImagePropertyName);
        }
    }

    public const string KennwortToolTipTextPropertyName = "KennwortToolTipText";
    private string _kennwortToolTipText = Resources.Resources.AOResource.TXT_Passwort_Anzeigen;
    public string KennwortToolTipText
    {
        get => _kennwortToolTipText;
        set
        {
            if (_kennwortToolTipText == value) return;
            _kennwortToolTipText = value;
            OnPropertyChanged(KennwortToolTipTextPropertyName);
        }
    }

    public const string LabelKennwortPropertyName = "LabelKennwort";
    private string _labelKennwort = Resources.Resources.AOResource.TXT_Passwort;
    public string LabelKennwort
    {
        get => _labelKennwort;
        set
        {
            if (_labelKennwort == value) return;
            _labelKennwort = value;
            OnPropertyChanged(LabelKennwortPropertyName);
        }
    }

    public const string KennwortPropertyName = "Kennwort";
    private string _kennwort = "";
    public string Kennwort
    {
        get => _kennwort;
        set
        {
            if (_kennwort == value) return;
            _kennwort = value;
            OnPropertyChanged(KennwortPropertyName);
        }
    }

    public const string VisibilityKennwortLabelPropertyName = "VisibilityKennwortLabel";
    private bool _visibilityKennwortLabel = false;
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

    public const string VisiblityKennwortPropertyName = "VisibilityKennwort";
    private bool _visibilityKennwort = false;
    public bool VisibilityKennwort
    {
        get => _visibilityKennwort;
        set
        {
            if (_visibilityKennwort == value) return;
            _visibilityKennwort = value;
            OnPropertyChanged(VisiblityKennwortPropertyName);
        }
    }

    public const string VisibilityKennwortTextPropertyName = "VisibilityKennwortText";
    private bool _visibilityKennwortText = false;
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

    public const string VisibilityKennwortImagePropertyName = "VisibilityKennwortImage";
    private bool _VisibilityKennwortImage = false;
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

    public const string LabelKennwortBestaetigenPropertyName = "LabelKennwortBestaetigen";
    private string _labelKennwortBestaetigen = Resources.Resources.AOResource.TXT_ErneutNeuesKennwort;
    public string LabelKennwortBestaetigen
    {
        get => _labelKennwortBestaetigen;
        set
        {
            if (_labelKennwortBestaetigen == value) return;
            _labelKennwortBestaetigen = value;
            OnPropertyChanged(LabelKennwortBestaetigenPropertyName);
        }
    }

    public const string KennwortBestaetigenPropertyName = "KennwortBestaetigen";
    private string _kennwortBestaetigen = "";
    public string KennwortBestaetigen
    {
        get => _kennwortBestaetigen;
        set
        {
            if (_kennwortBestaetigen == value) return;
            _kennwortBestaetigen = value;
            OnPropertyChanged(KennwortBestaetigenPropertyName);
        }
    }

    public const string VisibilityKennwortBestaetigenLabelPropertyName = "VisibilityKennwortBestaetigenLabel";
    private bool _visibilityKennwortBestaetigenLabel = false;
    public bool VisibilityKennwortBestaetigenLabel
    {
        get => _visibilityKennwortBestaetigenLabel;
        set
        {
            if (_visibilityKennwortBestaetigenLabel == value) return;
            _visibilityKennwortBestaetigenLabel = value;
            OnPropertyChanged(VisibilityKennwortBestaetigenLabelPropertyName);
        }
    }
    public const string VisibilityKennwortBestaetigenPropertyName = "VisibilityKennwortBestaetigen";
    private bool _visibilityKennwortBestaetigen = false;
    public bool VisibilityKennwortBestaetigen
    {
        get => _visibilityKennwortBestaetigen;
        set
        {
            if (_visibilityKennwortBestaetigen == value) return;
            _visibilityKennwortBestaetigen = value;
            OnPropertyChanged(VisibilityKennwortBestaetigenPropertyName);
        }
    }

    public const string VisibilityKennwortBestaetigenTextPropertyName = "VisibilityKennwortBestaetigenText";
    private bool _visibilityKennwortBestaetigenText = false;
    public bool VisibilityKennwortBestaetigenText
    {
        get => _visibilityKennwortBestaetigenText;
        set
        {
            if (_visibilityKennwortBestaetigenText == value) return;
            _visibilityKennwortBestaetigenText = value;
            OnPropertyChanged(VisibilityKennwortBestaetigenTextPropertyName);
        }
    }

    public const string VisibilityKennwortBestaetigenImagePropertyName = "VisibilityKennwortBestaetigenImage";
    private bool _visibilityKennwortBestaetigenImage = false;
    public bool VisibilityKennwortBestaetigenImage
    {
        get => _visibilityKennwortBestaetigenImage;
        set
        {
            if (_visibilityKennwortBestaetigenImage == value) return;
            _visibilityKennwortBestaetigenImage = value;
            OnPropertyChanged(VisibilityKennwortBestaetigenImagePropertyName);
        }
    }

    public const string ThemeNamePropertyName = "ThemeName";
    private string _themeName = "";
    public string ThemeName
    {
        get => _themeName;
        set
        {
            if (_themeName == value) return;
            _themeName = value;
            OnPropertyChanged(ThemeNamePropertyName);
        }
    }

    public const string FontFamilyPropertyName = "FontFamily";
    private string _fontFamily = "";
    public string FontFamily
    {
        get => _fontFamily;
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
        get => _zoomValue;
        set
        {
            if (_zoomValue == value) return;
            _zoomValue = value;
            OnPropertyChanged(ZoomValuePropertyName);
        }
    }
    #endregion

    /// <summary>
    /// The dictionary must exist before InitValidateDictonary runs, because that method clears and
    /// refills it.
    /// </summary>
    public WIKennwortAendernViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        MouseDownKennwortAltImageCommand = new RelayCommand(MouseDownKennwortAltExecute);
        MouseUpKennwortAltImageCommand = new RelayCommand(MouseUpKennwortAltExecute);

        MouseDownKennwortImageCommand = new RelayCommand(MouseDownKennwortExecute);
        MouseUpKennwortImageCommand = new RelayCommand(MouseUpKennwortExecute);

        MouseDownKennwortBestaetigenImageCommand = new RelayCommand(MouseDownKennwortBestaetigenExecute);
        MouseUpKennwortBestaetigenImageCommand = new RelayCommand(MouseUpKennwortBestaetigenExecute);

        AbbruchCommand = new RelayCommand(AbbruchExecute, AbbruchCanExecute);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);

        ValidProperties = new Dictionary<string, bool>();
        InitValidateDictonary();
    }

    /// <summary>
    /// Takes theme, font and zoom from global application state so the dialog matches the main
    /// window.
    /// </summary>
    private void OnLoaded()
    {
        ThemeName = ApplicationThemeHelper.ApplicationThemeName;
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        ZoomValue = AALGlobal.GLAktuellerZoomValue;

        // Clearing the result and the entries means a reused instance never carries a password
        // over from an earlier opening.
        ResultKennwort = "";

        KennwortAlt = "";
        Kennwort = "";
        KennwortBestaetigen = "";

        // Runs last so the masked fields are shown and the plain-text views are hidden after the
        // reset.
        SetVisibilityKennwortFelder();
    }

    /// <summary>
    /// Does nothing on an empty entry, so pressing the image on an empty field shows no plain-text
    /// view.
    /// </summary>
    private void MouseDownKennwortAltExecute()
    {
        if (!string.IsNullOrEmpty(KennwortAlt))
        {
            VisibilityKennwortAlt = false;
            VisibilityKennwortAltText = true;
        }
    }

    /// <summary>
    /// Restores the masked field after the reveal; the same empty check keeps the down/up pair
    /// consistent.
    /// </summary>
    private void MouseUpKennwortAltExecute()
    {
        if (!string.IsNullOrEmpty(KennwortAlt))
        {
            VisibilityKennwortAlt = true;
            VisibilityKennwortAltText = false;
        }
    }

    private void MouseDownKennwortExecute()
    {
        if (!string.IsNullOrEmpty(Kennwort))
        {
            VisibilityKennwort = false;
            VisibilityKennwortText = true;
        }
    }

    private void MouseUpKennwortExecute()
    {
        if (!string.IsNullOrEmpty(Kennwort))
        {
            VisibilityKennwort = true;
            VisibilityKennwortText = false;
        }
    }

    private void MouseDownKennwortBestaetigenExecute()
    {
        if (!string.IsNullOrEmpty(KennwortBestaetigen))
        {
            VisibilityKennwortBestaetigen = false;
            VisibilityKennwortBestaetigenText = true;
        }
    }

    private void MouseUpKennwortBestaetigenExecute()
    {
        if (!string.IsNullOrEmpty(KennwortBestaetigen))
        {
            VisibilityKennwortBestaetigen = true;
            VisibilityKennwortBestaetigenText = false;
        }
    }

    private void AbbruchExecute()
    {
        ResultKennwort = "";
    }
    public bool AbbruchCanExecute()
    {
        return true;
    }

    /// <summary>
    /// Copies the entry untrimmed, although the comparisons during validation trim both sides.
    /// </summary>
    private void SpeichernExecute()
    {
        ResultKennwort = Kennwort;
    }
    public bool SpeichernCanExecute()
    {
        return AllPropertiesValid;
    }

    #region Valid Kennwort

    /// <summary>
    /// Shows labels and masked fields and hides the plain-text views of the old and confirmation
    /// fields; the reveal images are controlled by validation instead.
    /// </summary>
    private void SetVisibilityKennwortFelder()
    {
        VisibilityKennwortAltLabel = true;
        VisibilityKennwortAlt = true;
        VisibilityKennwortAltText = false;

        VisibilityKennwortLabel = true;
        VisibilityKennwort = true;

        VisibilityKennwortBestaetigenLabel = true;
        VisibilityKennwortBestaetigen = true;
        VisibilityKennwortBestaetigenText = false;
    }
    /// <summary>
    /// Maps each password property name to whether its last validation returned no error; the
    /// indexer also adds any other name it is asked about.
    /// </summary>
    private Dictionary<string, bool> ValidProperties;
    /// <summary>
    /// Starts all three fields as invalid, so saving stays disabled until each one has been
    /// validated. Clear runs first because Add throws on a key that is already present.
    /// </summary>
    private void InitValidateDictonary()
    {
        ValidProperties.Clear();
        ValidProperties.Add(KennwortAltPropertyName, false);
        ValidProperties.Add(KennwortPropertyName, false);
        ValidProperties.Add(KennwortBestaetigenPropertyName, false);
    }

    /// <summary>
    /// Stops at the first false value; for example after validation results of true, false, true it
    /// sets false without looking at the third.
    /// </summary>
    private void ValidateProperties()
    {
        foreach (bool validProperty in ValidProperties.Values)
        {
            if (validProperty == false)
            {
                AllPropertiesValid = false;
                return;
            }
        }
        AllPropertiesValid = true;
    }

    /// <summary>
    /// Returns the error text for one property, or null or empty when it is valid; names other than
    /// the three password fields give null. As a side effect it shows each field's reveal image
    /// only while that field has non-whitespace text.
    /// </summary>
    public string ValidationKennwortDetail(string name)
    {
        string? e = null;

        if (name == KennwortAltPropertyName)
        {
            VisibilityKennwortAltImage = false;
            if (!string.IsNullOrWhiteSpace(_kennwortAlt))
            {
                VisibilityKennwortAltImage = true;
            }

            // Kennwort prüfen
            e = AOUValidate.ValidateKennwort(_kennwortAlt);
            // erst wenn Kennwortvalid ist
            if (string.IsNullOrEmpty(e) && InputAltesKennwort.Trim() != _kennwortAlt.Trim())
            {
                return Resources.Resources.AOResource.MSG_Box_Login_PasswortAendern_AltesPasswort_Fehler_Text;
            }
        }

        if (name == KennwortPropertyName)
        {
            VisibilityKennwortImage = false;
            if (!string.IsNullOrWhiteSpace(_kennwort))
            {
                VisibilityKennwortImage= true;  
            }
            // Kennwort prüfen
            e = AOUValidate.ValidateKennwort(_kennwort);
            // erst wenn Kennwortvalid ist
            if (string.IsNullOrEmpty(e) && !string.IsNullOrWhiteSpace(_kennwortBestaetigen))
            {
                OnPropertyChanged(KennwortBestaetigenPropertyName);
            }
        }

        if(name == KennwortBestaetigenPropertyName)
        {
            VisibilityKennwortBestaetigenImage = false;
            if (!string.IsNullOrWhiteSpace(_kennwortBestaetigen))
            {
                VisibilityKennwortBestaetigenImage = true;
            }
            // Kennwort prüfen
            e = AOUValidate.ValidateKennwort(_kennwortBestaetigen);
            // erst wenn Kennwortvalid ist
            if (string.IsNullOrEmpty(e) && !string.IsNullOrWhiteSpace(_kennwort) && !string.Equals(_kennwort.Trim(), _kennwortBestaetigen.Trim()))
            {
                return Resources.Resources.AOResource.MSG_Box_Login_PasswortAendern_ErneutPasswort_Fehler_Text;
            }
        }

        return e;
    }

    #endregion

    #region IDataErrorInfo
    /// <summary>
    /// No object-wide error is reported; all messages are per field through the indexer.
    /// </summary>
    public string? Error { get { return null; } }

    /// <summary>
    /// Called by the binding engine with a property name. The order matters: the field is
    /// validated, its result stored, the overall flag recomputed, and only then is the save command
    /// told to re-query, so SpeichernCanExecute sees the current state.
    /// </summary>
    public string? this[string name]
    {
        get
        {
            string? e = null;

            e = ValidationKennwortDetail(name);

            // A null or empty error marks the field valid; for a name not in the dictionary the
            // assignment adds a new entry with true.
            ValidProperties[name] = string.IsNullOrEmpty(e) ? true : false;
            ValidateProperties();

            SpeichernCommand.NotifyCanExecuteChanged();
            return e;
        }
    }
    #endregion

    /// <summary>
    /// Removes every messenger registration held by this instance, then runs the recipient's
    /// deactivation hook.
    /// </summary>
    public void AOCleanup()
    {
        Messenger.UnregisterAll(this);
        OnDeactivated();
    }
}
