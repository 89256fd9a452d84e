/*
 * Puts keyboard focus on the Code or Bezeichnung field of the Sprache detail form when a focus
 * message names one of them. AOCleanup releases the view model and every messenger registration of
 * the view.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Interaktionslogik für UCSpracheDetailView.xaml
/// </summary>
public partial class UCSpracheDetailView : System.Windows.Controls.UserControl, IAOCleanup
{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public UCSpracheDetailView()
    {
        WeakReferenceMessenger.Default.Register<SetFocusEelementUCSpracheDetailViewMessage>(this, (r, m) =>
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
        // Focus passes through the cancel button before the switch sets it on the requested field.
        AALGlobal.PutFocusOnControl(buttonAbbruch);

        switch (pAction)
        {
            case "textCode":
                AALGlobal.PutFocusOnControl(textCode);
                break;
            case "textBezeichnung":
                AALGlobal.PutFocusOnControl(textBezeichnung);
                break;
            // An unknown or null control name falls back to textBezeichnung.
            default:
                AALGlobal.PutFocusOnControl(textBezeichnung);
                break;
        }
    }


    /// <summary>
    /// Gibt die vorher alloziierten Ressourcen frei
    /// </summary>
    public void AOCleanup()
    {
        // Runs only while a DataContext is set, and that DataContext must implement IAOCleanup.
        // Nulling it keeps a second call from repeating the work.
        if (DataContext != null)
        {
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCSpracheDetailViewMessage>(this);
            WeakReferenceMessenger.Default.UnregisterAll(this);
            DataContext = null;
        }
    }
}
