using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using DevExpress.Xpf.Core;
using CommunityToolkit.Mvvm.Messaging;
using System.ComponentModel;

namespace GalneLor.Lohn;

/// <summary>
/// Dialog window of the calendar year; closes on CloseWIKalenderjahrDetailViewMessage and hands
/// the closing question to the view model.
/// </summary>
public partial class WIKalenderjahrDetailView : DXWindow, IAOCleanup
{
    public WIKalenderjahrDetailView()
    {
        WeakReferenceMessenger.Default.Register<CloseWIKalenderjahrDetailViewMessage>(this, (r, m) => Close());
        InitializeComponent();
    }

    private void OnClosing(object sender, CancelEventArgs e)
    {
        (DataContext as WIKalenderjahrDetailViewModel)?.CloseCommand.Execute(e);
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.Unregister<CloseWIKalenderjahrDetailViewMessage>(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
