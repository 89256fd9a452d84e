/*
 * Shows the bank account form and moves keyboard focus when the view model asks: the IBAN box gets
 * focus if the message names IBAN, and the description box for any other name. Cleanup drops that
 * registration, cleans up the view model and detaches it.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Form of one bank account of the company (UCFinanzInstitutKontoDetailViewModel).
/// </summary>
public partial class UCFinanzInstitutKontoDetailView : UserControl, IAOCleanup
{
    public UCFinanzInstitutKontoDetailView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<SetFocusEelementUCFinanzInstitutKontoDetailViewMessage>(this,
            (r, m) => AALGlobal.PutFocusOnControl(m.ControlName == nameof(IBAN) ? IBAN : KontoBezeichnung));
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
