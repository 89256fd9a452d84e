/*
 * Hosts the department editor's form and moves the keyboard focus on request. The constructor
 * subscribes to SetFocusEelementUCAbteilungDetailViewMessage, which the view model sends once it
 * is loaded. AOCleanup hands cleanup to the view model, drops the subscription and clears
 * DataContext.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Interaktionslogik für UCAbteilungDetailView.xaml
/// </summary>
public partial class UCAbteilungDetailView : System.Windows.Controls.UserControl, IAOCleanup
{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public UCAbteilungDetailView()
    {
        // The subscription is made before InitializeComponent and stays active until AOCleanup
        // unregisters this control.
        WeakReferenceMessenger.Default.Register<SetFocusEelementUCAbteilungDetailViewMessage>(this, (r, m) =>
        {
            SetFocusOnElement(m.ControlName);
        });
        InitializeComponent();
    }


    /// <summary>
    /// Aktualisiert den Fokus auf das ausgewählte Control
    /// </summary>
    private void SetFocusOnElement(string pAction)
    {
        // Focus goes to the cancel button first and then to the text box; both branches end on
        // textBezeichnung.
        AALGlobal.PutFocusOnControl(buttonAbbruch);

        if (pAction == "textBezeichnung")
        {
            AALGlobal.PutFocusOnControl(textBezeichnung);
        }
        else
        {
            AALGlobal.PutFocusOnControl(textBezeichnung);
        }
    }



    /// <summary>
    /// Gibt die vorher alloziierten Ressourcen frei
    /// </summary>
    public void AOCleanup()
    {
        // The subscription is only dropped while a view model is still attached, so a second call
        // does nothing.
        if (DataContext != null)
        {
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCAbteilungDetailViewMessage>(this);
            DataContext = null;
        }
    }
}
