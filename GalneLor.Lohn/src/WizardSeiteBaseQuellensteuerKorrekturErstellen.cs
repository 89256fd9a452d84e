/*
 * Abstract observable base for one wizard page: it holds the page's button enable and visibility
 * flags, its Header, Description and NullText strings, and an AllPropertiesValid flag. Every
 * property setter compares the new value with its backing field and calls OnPropertyChanged with
 * the matching name constant only on a real change, so bound views and listeners get one event per
 * actual change. The constructor sets the navigation defaults that each derived page starts with
 * and may then override.
 */
using GalneLor.Resources.Resources;

using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Lohn;

public abstract class WizardSeiteBaseQuellensteuerKorrekturErstellen : ObservableRecipient
{
    /// <summary>
    /// Each name constant equals its property's name and is the string passed to OnPropertyChanged,
    /// so listeners that filter on PropertyName can compare against these constants.
    /// </summary>
    public const string CanNextPropertyName = "CanNext";
    private bool _canNext;

    public const string CanBackPropertyName = "CanBack";
    private bool _canBack;

    public const string CanCancelPropertyName = "CanCancel";
    private bool _canCancel;

    public const string CanFinishPropertyName = "CanFinish";
    private bool _canFinish;

    public const string ShowBackPropertyName = "ShowBack";
    private bool _showBack;

    public const string ShowCancelPropertyName = "ShowCancel";
    private bool _showCancel;

    public const string ShowFinishPropertyName = "ShowFinish";
    private bool _showFinish;

    public const string ShowNextPropertyName = "ShowNext";
    private bool _showNext;

    /// <summary>
    /// These are plain public fields, not properties, so assigning them raises no PropertyChanged;
    /// both start true and are not read anywhere in this class.
    /// </summary>
    public bool MErstesMalLaden = true;
    public bool MDatenNeuLesen = true;

    /// <summary>
    /// Chained assignments take the value true and run each setter; the backing fields start false,
    /// so CanNext, CanBack, CanCancel, ShowBack, ShowCancel and ShowNext each raise one
    /// PropertyChanged here.
    /// </summary>
    public WizardSeiteBaseQuellensteuerKorrekturErstellen()
    {
        //defaults werden bei jeder Page geladen
        CanNext =
        CanBack =
        CanCancel = true;

        // _canFinish already defaults to false, so the setter's equality guard returns early and
        // no event is raised; the same holds for ShowFinish.
        CanFinish = false;

        ShowBack =
        ShowCancel =
        ShowNext = true;

        ShowFinish = false;
    }

    public bool CanNext
    {
        get
        {
            return _canNext;
        }
        set
        {
            // The early return keeps redundant assignments, such as setting true twice, from
            // raising a second PropertyChanged event.
            if (_canNext == value)
            {
                return;
            }
            _canNext = value;
            OnPropertyChanged(CanNextPropertyName);
        }
    }

    public bool CanBack
    {
        get
        {
            return _canBack;
        }
        set
        {
            if (_canBack == value)
            {
                return;
            }
            _canBack = value;
            OnPropertyChanged(CanBackPropertyName);
        }
    }

    public bool CanCancel
    {
        get
        {
            return _canCancel;
        }
        set
        {
            if (_canCancel == value)
            {
                return;
            }
            _canCancel = value;
            OnPropertyChanged(CanCancelPropertyName);
        }
    }

    public bool CanFinish
    {
        get
        {
            return _canFinish;
        }
        set
        {
            if (_canFinish == value)
            {
                return;
            }
            _canFinish = value;
            OnPropertyChanged(CanFinishPropertyName);
        }
    }

    public bool ShowBack
    {
        get
        {
            return _showBack;
        }
        set
        {
            if (_showBack == value)
            {
                return;
            }
            _showBack = value;
            OnPropertyChanged(ShowBackPropertyName);
        }
    }

    public bool ShowCancel
    {
        get
        {
            return _showCancel;
        }
        set
        {
            if (_showCancel == value)
            {
                return;
            }
            _showCancel = value;
            OnPropertyChanged(ShowCancelPropertyName);
        }
    }

    public bool ShowFinish
    {
        get
        {
            return _showFinish;
        }
        set
        {
            if (_showFinish == value)
            {
                return;
            }
            _showFinish = value;
            OnPropertyChanged(ShowFinishPropertyName);
        }
    }

    public bool ShowNext
    {
        get
        {
            return _showNext;
        }
        set
        {
            if (_showNext == value)
            {
                return;
            }
            _showNext = value;
            OnPropertyChanged(ShowNextPropertyName);
        }
    }

    /// <summary>
    /// Auto-property without change notification, null until set; being virtual, a derived page can
    /// override it to supply computed navigation.
    /// </summary>
    public virtual object GoToPage { get; set; }

    public const string DescriptionPropertyName = "Description";
    private string _description = string.Empty;


    /// <summary>
    /// es wird an den Wizard weitergereicht, also nicht direkt von hier angezeigt!!!!
    /// </summary>
    public string Description
    {
        get
        {
            return _description;
        }
        set
        {
            // String == compares by value, so assigning an equal text raises nothing; assigning
            // null is accepted and stored, after which the getter returns null instead of the
            // initial empty string.
            if (_description == value)
            {
                return;
            }
            _description = value;
            OnPropertyChanged(DescriptionPropertyName);
        }
    }

    public const string HeaderPropertyName = "Header";
    private string _header = string.Empty;

    /// <summary>
    /// um Header des Wizards zu ändern
    /// und auch informativ, was die Page für Informationen haben will.
    /// </summary>
    public string Header
    {
        get
        {
            return _header;
        }
        set
        {
            // Same guard as Description: only a changed header text raises the Header
            // notification.
            if (_header == value)
            {
                return;
            }
            _header = value;
            OnPropertyChanged(HeaderPropertyName);
        }
    }

    public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
    /// <summary>
    /// Starts false, so a page reads as invalid until a derived class sets it true; nothing in this
    /// base class ties it to CanNext or CanFinish.
    /// </summary>
    private bool _allPropertiesValid;

    /// <summary>
    /// informiert den wizard, ob die richtigen daten eingegben wurden
    /// </summary>
    public bool AllPropertiesValid
    {
        get
        {
            return _allPropertiesValid;
        }
        set
        {
            if (_allPropertiesValid == value)
            {
                return;
            }
            _allPropertiesValid = value;
            OnPropertyChanged(AllPropertiesValidPropertyName);
        }
    }

    public const string NullTextPropertyName = "NullText";
    /// <summary>
    /// The field initializer runs before the constructor body, so NullText already holds the
    /// resource text when a derived constructor starts.
    /// </summary>
    private string _nullText = AOResource.TXT_Pflichtfeld;

    public string NullText
    {
        get
        {
            return _nullText;
        }
        // Changing the text raises NullTextPropertyName, so bindings pick up a replaced text
        // immediately.
        set
        {
            if (_nullText == value)
            {
                return;
            }
            _nullText = value;
            OnPropertyChanged(NullTextPropertyName);
        }
    }

}
