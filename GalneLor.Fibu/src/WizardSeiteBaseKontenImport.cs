/*
 * Holds the state shared by the pages of the account import wizard: flags that say which
 * navigation buttons are enabled (Can*) and shown (Show*), header and description text, a validity
 * flag and the placeholder text for required fields. Every observable property except GoToPage
 * raises PropertyChanged only when its value actually changes. A new page starts with next, back
 * and cancel enabled and shown, and with finish disabled and hidden. Derived pages can change
 * these values as the wizard proceeds.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Model;
using GalneLor.Resources;

namespace GalneLor.Fibu;

/*
    Basisklasse für alle WizardSeiten mit Impordefinitionen
*/

public abstract class WizardSeiteBaseKontenImport : ObservableRecipient
{
    #region Member

    /// <summary>
    /// Both flags start true on every new page; this class never reads or changes them.
    /// </summary>
    public bool MErstesMalLaden = true;
    public bool MDatenNeuLesen = true;

    #endregion

    public WizardSeiteBaseKontenImport()
    {
        // The chained assignment sets all three flags to true. Each setter raises a notification
        // because the backing fields start false; setting CanFinish to false raises none, because
        // it is already false.
        CanNext = CanBack = CanCancel = true;
        CanFinish = false;
        ShowBack = ShowCancel = ShowNext = true;
        ShowFinish = false;
    }

    #region ObservableProperties

    public const string CanNextPropertyName = "CanNext";
    private bool _canNext;
    public bool CanNext
    {
        get
        {
            return _canNext;
        }

        set
        {
            if (_canNext == value)
                return;

            _canNext = value;
            OnPropertyChanged(CanNextPropertyName);
        }
    }

    public const string CanBackPropertyName = "CanBack";
    private bool _canBack;
    public bool CanBack
    {
        get
        {
            return _canBack;
        }

        set
        {
            if (_canBack == value)
                return;

            _canBack = value;
            OnPropertyChanged(CanBackPropertyName);
        }
    }

    public const string CanCancelPropertyName = "CanCancel";
    private bool _canCancel;
    public bool CanCancel
    {
        get
        {
            return _canCancel;
        }

        set
        {
            if (_canCancel == value)
                return;

            _canCancel = value;
            OnPropertyChanged(CanCancelPropertyName);
        }
    }

    public const string CanFinishPropertyName = "CanFinish";
    private bool _canFinish;
    public bool CanFinish
    {
        get
        {
            return _canFinish;
        }

        set
        {
            if (_canFinish == value)
                return;

            _canFinish = value;
            OnPropertyChanged(CanFinishPropertyName);
        }
    }

    public const string ShowBackPropertyName = "ShowBack";
    private bool _showBack;
    public bool ShowBack
    {
        get
        {
            return _showBack;
        }

        set
        {
            if (_showBack == value)
                return;

            _showBack = value;
            OnPropertyChanged(ShowBackPropertyName);
        }
    }

    public const string ShowCancelPropertyName = "ShowCancel";
    private bool _showCancel;
    public bool ShowCancel
    {
        get
        {
            return _showCancel;
        }

        set
        {
            if (_showCancel == value)
                return;

            _showCancel = value;
            OnPropertyChanged(ShowCancelPropertyName);
        }
    }

    public const string ShowFinishPropertyName = "ShowFinish";
    private bool _showFinish;
    public bool ShowFinish
    {
        get
        {
            return _showFinish;
        }

        set
        {
            if (_showFinish == value)
                return;

            _showFinish = value;
            OnPropertyChanged(ShowFinishPropertyName);
        }
    }

    public const string ShowNextPropertyName = "ShowNext";
    private bool _showNext;
    public bool ShowNext
    {
        get
        {
            return _showNext;
        }

        set
        {
            if (_showNext == value)
                return;

            _showNext = value;
            OnPropertyChanged(ShowNextPropertyName);
        }
    }


    /// <summary>
    /// A plain auto-property with no change notification; it is virtual so a derived page can
    /// override it.
    /// </summary>
    public virtual object GoToPage { get; set; }


    public const string DescriptionPropertyName = "Description";
    private string _description = string.Empty;
    public string Description
    {
        get
        {
            return _description;
        }

        set
        {
            if (_description == value)
                return;

            _description = value;
            OnPropertyChanged(DescriptionPropertyName);
        }
    }

    public const string HeaderPropertyName = "Header";
    private string _header = string.Empty;
    public string Header
    {
        get
        {
            return _header;
        }

        set
        {
            if (_header == value)
                return;

            _header = value;
            OnPropertyChanged(HeaderPropertyName);
        }
    }

    public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
    /// <summary>
    /// Starts false, so a page counts as not valid until something sets this flag.
    /// </summary>
    private bool _allPropertiesValid;
    public bool AllPropertiesValid
    {
        get
        {
            return _allPropertiesValid;
        }

        set
        {
            if (_allPropertiesValid == value)
                return;

            _allPropertiesValid = value;
            OnPropertyChanged(AllPropertiesValidPropertyName);

        }
    }

    public const string NullTextPropertyName = "NullText";
    /// <summary>
    /// Defaults to the required-field resource text, which each instance reads once when it is
    /// constructed.
    /// </summary>
    private string _nullText = Resources.Resources.AOResource.TXT_Pflichtfeld;
    public string NullText
    {
        get
        {
            return _nullText;
        }

        set
        {
            if (_nullText == value)
                return;

            _nullText = value;
            OnPropertyChanged(NullTextPropertyName);
        }
    }

    #endregion
}
