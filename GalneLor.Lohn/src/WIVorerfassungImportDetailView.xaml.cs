using GalneLor.Utilities;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn;

/// <summary>
/// Dialog of the pre-entry import (WIVorerfassungImportDetailViewModel); the view model closes it
/// through StartOwnerWindow.
/// </summary>
public partial class WIVorerfassungImportDetailView : DXWindow, IAOCleanup
{
    public WIVorerfassungImportDetailView()
    {
        InitializeComponent();
    }

    public void AOCleanup()
    {
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
