/*
 * Holds the state of the navigation buttons for one wizard page: whether Next, Back, Cancel and
 * Finish are enabled (Can*) and whether they are visible (Show*). Each of the eight flags is a
 * plain backing field whose setter raises PropertyChanged through ObservableRecipient only when
 * the value actually changes, so bound views refresh without redundant events. Subclasses supply
 * the page's Header and Description and may override the two page-link properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using System.ComponentModel;

namespace GalneLor.Lohn;

public abstract class WizardSeiteBase : ObservableRecipient
{
    private bool _canNext;
    /// <summary>
    /// The string passed to OnPropertyChanged must equal the property name exactly, or bindings to
    /// that property never refresh.
    /// </summary>
    public const string CanNextPropertyName = "CanNext";

    private bool _canBack;
    public const string CanBackPropertyName = "CanBack";

    private bool _canCancel;
    public const string CanCancelPropertyName = "CanCancel";

    private bool _canFinish;
    public const string CanFinishPropertyName = "CanFinish";

    private bool _showBack;
    public const string ShowBackPropertyName = "ShowBack";

    private bool _showCancel;
    public const string ShowCancelPropertyName = "ShowCancel";

    private bool _showFinish;
    public const string ShowFinishPropertyName = "ShowFinish";

    private bool _showNext;
    public const string ShowNextPropertyName = "ShowNext";

    public WizardSeiteBase()
    {
        // Every flag is set through its property, so each one that moves from the field default of
        // false to true raises PropertyChanged. CanFinish and ShowFinish stay false and raise
        // nothing. Finish starts disabled and hidden until a subclass turns it on.
        CanNext = CanBack = CanCancel = true;
        CanFinish = false;
        ShowBack = ShowCancel = ShowNext = true;
        ShowFinish = false;
    }

    public bool CanNext
    {
        get { return this._canNext; }

        set
        {
            // The equality check skips the notification when the value is unchanged. Every setter
            // below follows the same pattern.
            if (this._canNext == value)
            {
                return;
            }

            this._canNext = value;
            OnPropertyChanged(CanNextPropertyName);
        }
    }

    public bool CanBack
    {
        get { return this._canBack; }

        set
        {
            if (this._canBack == value)
            {
                return;
            }

            this._canBack = value;
            OnPropertyChanged(CanBackPropertyName);
        }
    }

    public bool CanCancel
    {
        get { return this._canCancel; }

        set
        {
            if (this._canCancel == value)
            {
                return;
            }

            this._canCancel = value;
            OnPropertyChanged(CanCancelPropertyName);
        }
    }

    public bool CanFinish
    {
        get { return this._canFinish; }

        set
        {
            if (this._canFinish == value)
            {
                return;
            }

            this._canFinish = value;
            OnPropertyChanged(CanFinishPropertyName);
        }
    }

    public bool ShowBack
    {
        get { return this._showBack; }

        set
        {
            if (this._showBack == value)
            {
                return;
            }

            this._showBack = value;
            OnPropertyChanged(ShowBackPropertyName);
        }
    }

    public bool ShowCancel
    {
        get { return this._showCancel; }

        set
        {
            if (this._showCancel == value)
            {
                return;
            }

            this._showCancel = value;
            OnPropertyChanged(ShowCancelPropertyName);
        }
    }

    public bool ShowFinish
    {
        get { return this._showFinish; }

        set
        {
            if (this._showFinish == value)
            {
                return;
            }

            this._showFinish = value;
            OnPropertyChanged(ShowFinishPropertyName);
        }
    }

    public bool ShowNext
    {
        get { return this._showNext; }

        set
        {
            if (this._showNext == value)
            {
                return;
            }

            this._showNext = value;
            OnPropertyChanged(ShowNextPropertyName);
        }
    }

    /// <summary>
    /// Both page-link properties are typed as object and start as null. Overrides may change how
    /// they are stored.
    /// </summary>
    public virtual object? GoToPage { get; set; }

    public virtual object? PreviousVisitedPage { get; set; }

    /// <summary>
    /// Each concrete page must supply its own description and header text.
    /// </summary>
    public abstract string Description { get; }

    public abstract string Header { get; }
}
