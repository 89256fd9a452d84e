using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Lohn;

/// <summary>
/// Base for the pages of the ELM wizard. Same navigation flags as WizardSeiteBase, but the page
/// sets its Header itself (Header = SetHeader()), so Header is a settable property here.
/// </summary>
public abstract class WizardSeiteBase1 : ObservableRecipient
{
    private bool _canNext, _canBack, _canCancel, _canFinish, _showBack, _showCancel, _showFinish, _showNext;
    private string _header = string.Empty;

    public WizardSeiteBase1()
    {
        CanNext = CanBack = CanCancel = true;
        CanFinish = false;
        ShowBack = ShowCancel = ShowNext = true;
        ShowFinish = false;
    }

    public bool CanNext { get => _canNext; set => SetProperty(ref _canNext, value); }
    public bool CanBack { get => _canBack; set => SetProperty(ref _canBack, value); }
    public bool CanCancel { get => _canCancel; set => SetProperty(ref _canCancel, value); }
    public bool CanFinish { get => _canFinish; set => SetProperty(ref _canFinish, value); }
    public bool ShowBack { get => _showBack; set => SetProperty(ref _showBack, value); }
    public bool ShowCancel { get => _showCancel; set => SetProperty(ref _showCancel, value); }
    public bool ShowFinish { get => _showFinish; set => SetProperty(ref _showFinish, value); }
    public bool ShowNext { get => _showNext; set => SetProperty(ref _showNext, value); }

    public virtual object GoToPage { get; set; }
    public virtual object PreviousVisitedPage { get; set; }

    public abstract string Description { get; }

    public string Header { get => _header; set => SetProperty(ref _header, value); }
}
