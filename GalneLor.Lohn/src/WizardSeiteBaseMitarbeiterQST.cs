/*
 * Holds the shared state of one page in a multi-step wizard as observable properties, so a bound
 * view can enable or show Back, Next, Cancel and Finish buttons, display a header and description,
 * and react to validity. The constructor starts each page with back, next and cancel enabled and
 * visible, and finish disabled and hidden; derived pages change these flags as their input
 * changes. Each notifying property compares the new value with the stored one and raises
 * PropertyChanged with its name constant only on a real change. GoToPage and the public field at
 * the top are plain storage and raise no notification.
 */
using GalneLor.Global;

using CommunityToolkit.Mvvm.ComponentModel;

using System.Security.Cryptography.X509Certificates;

namespace GalneLor.Lohn;

public abstract class WizardSeiteBaseMitarbeiterQST : ObservableRecipient
{

    /// <summary>
    /// Public field rather than a property, so writes to it raise no PropertyChanged and bindings
    /// are not told of changes. Starts false.
    /// </summary>
    public bool MErstesMalLaden = false;

    /// <summary>
    /// Chained assignments evaluate right to left: CanBack is set to true, then l_flag takes true
    /// and CanNext takes it. The same pattern sets ShowCancel, l_flag and ShowBack. Because the
    /// backing fields start false, each true assignment here raises PropertyChanged. The false
    /// assignments to CanFinish and ShowFinish are skipped by the equality guard and raise nothing.
    /// </summary>
    public WizardSeiteBaseMitarbeiterQST()
    {
        bool l_flag;
        CanNext = l_flag = CanBack = true;
        CanCancel = l_flag;
        CanFinish = false;
        ShowBack = l_flag = ShowCancel = true;
        ShowNext = l_flag;
        ShowFinish = false;
    }

    /// <summary>
    /// Read-only and abstract, so each derived page must supply it. No change notification is
    /// raised for it in this class.
    /// </summary>
    public abstract string Description
    {
        get;
    }

    #region CanNext

    /// <summary>
    /// The <see cref="CanNext" /> property's name.
    /// </summary>
    public const string CanNextPropertyName = nameof(CanNext);

    private bool _canNext;

    public bool CanNext
    {
        get => _canNext;
        set
        {
            // Equal values return early so no PropertyChanged is raised. The same guard is
            // repeated in every notifying property below.
            if (_canNext == value)
            {
                return;
            }

            _canNext = value;
            OnPropertyChanged(CanNextPropertyName);
        }
    }

    #endregion

    #region CanBack

    /// <summary>
    /// The <see cref="CanBack" /> property's name.
    /// </summary>
    public const string CanBackPropertyName = nameof(CanBack);

    private bool _canBack;

    public bool CanBack
    {
        get => _canBack;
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

    #endregion

    #region CanCancel

    /// <summary>
    /// The <see cref="CanCancel" /> property's name.
    /// </summary>
    public const string CanCancelPropertyName = nameof(CanCancel);

    private bool _canCancel;

    public bool CanCancel
    {
        get => _canCancel;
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

    #endregion

    #region CanFinish

    /// <summary>
    /// The <see cref="CanFinish" /> property's name.
    /// </summary>
    public const string CanFinishPropertyName = nameof(CanFinish);

    private bool _canFinish;

    public bool CanFinish
    {
        get => _canFinish;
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

    #endregion

    #region ShowBack

    /// <summary>
    /// The <see cref="ShowBack" /> property's name.
    /// </summary>
    public const string ShowBackPropertyName = nameof(ShowBack);

    private bool _showBack;

    public bool ShowBack
    {
        get => _showBack;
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

    #endregion ShowBack

    #region ShowCancel

    /// <summary>
    /// The <see cref="ShowCancel" /> property's name.
    /// </summary>
    public const string ShowCancelPropertyName = nameof(ShowCancel);

    private bool _showCancel;

    public bool ShowCancel
    {
        get => _showCancel;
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

    #endregion ShowCancel

    #region ShowFinish

    /// <summary>
    /// The <see cref="ShowFinish" /> property's name.
    /// </summary>
    public const string ShowFinishPropertyName = nameof(ShowFinish);

    private bool _showFinish;

    public bool ShowFinish
    {
        get => _showFinish;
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

    #endregion ShowFinish

    #region ShowNext

    /// <summary>
    /// The <see cref="ShowNext" /> property's name.
    /// </summary>
    public const string ShowNextPropertyName = nameof(ShowNext);

    private bool _showNext;

    public bool ShowNext
    {
        get => _showNext;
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

    #endregion ShowNext

    #region Header

    /// <summary>
    /// The <see cref="Header" /> property's name.
    /// </summary>
    public const string HeaderPropertyName = nameof(Header);

    /// <summary>
    /// Starts as an empty string rather than null. String == compares contents, so assigning
    /// identical text raises no notification.
    /// </summary>
    private string _header = string.Empty;

    public string Header
    {
        get => _header;
        set
        {
            if (_header == value)
            {
                return;
            }

            _header = value;
            OnPropertyChanged(HeaderPropertyName);
        }
    }

    #endregion Header

    #region GoToPage

    /// <summary>
    /// Typed as object and virtual so derived pages may override it. Unlike the other properties,
    /// it raises no PropertyChanged when set.
    /// </summary>
    public virtual object GoToPage
    {
        get;

        set;
    }

    #endregion GoToPage

    #region AllPropertiesValid

    /// <summary>
    /// The <see cref="AllPropertiesValid" /> property's name.
    /// </summary>
    public const string AllPropertiesValidPropertyName = nameof(AllPropertiesValid);

    /// <summary>
    /// Starts false, and nothing in this class sets it, so it only changes when a derived page
    /// assigns it.
    /// </summary>
    private bool _allPropertiesValid;

    public bool AllPropertiesValid
    {
        get => _allPropertiesValid;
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

    #endregion AllPropertiesValid

    #region NullText

    /// <summary>
    /// The default text is read from the TXT_Pflichtfeld resource entry when the field initializer
    /// runs, before the constructor body. Assigning NullText replaces it for that page only.
    /// </summary>
    private string _nullText = Resources.Resources.AOResource.TXT_Pflichtfeld;

    /// <summary>
    /// The <see cref="NullText" /> property's name.
    /// </summary>
    public const string NullTextPropertyName = nameof(NullText);

    public string NullText
    {
        get => _nullText;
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

    #endregion NullText
}
