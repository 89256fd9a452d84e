/*
 * Lets a view model move keyboard focus in the Quellensteuer correction detail form by message,
 * and tears down the view model and subscriptions on cleanup. The constructor subscribes to a
 * focus message whose control name selects the target, and AOCleanup cleans up the DataContext,
 * drops every messenger registration of this view and then clears the DataContext.
 */
using System.Windows.Controls;

using CommunityToolkit.Mvvm.Messaging;

using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaktionslogik für UCQuellensteuerKorrekturDetailView.xaml
    /// </summary>
    public partial class UCQuellensteuerKorrekturDetailView : UserControl, IAOCleanup
    {
        public UCQuellensteuerKorrekturDetailView()
        {
            // The messenger holds this view only weakly, so the subscription does not keep the
            // control alive.
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCQuellensteuerKorrekturDetailViewMessage>(this, (r, m) => 
            {
                SetFocusOnElement(m.ControlName);
            });

            InitializeComponent();
        }

        private void SetFocusOnElement(string pAction)
        {
            AALGlobal.PutFocusOnControl(buttonAbbruch); //Als erstes Feld

            switch (pAction)
            {
                case "comboBoxEditQSTSteteursatzBestimmungNeu":
                    AALGlobal.PutFocusOnControl(comboBoxEditQSTSteteursatzBestimmungNeu);
                    break;
                case "buttonAbbruch":
                    AALGlobal.PutFocusOnControl(buttonAbbruch);
                    break;
                // Any other name, including null, falls back to the cancel button.
                default:
                    AALGlobal.PutFocusOnControl(buttonAbbruch);
                    break;
            }
        }
        public void AOCleanup()
        {
            // DataContext must implement IAOCleanup or the cast throws; clearing it at the end
            // makes a repeated call a no-op.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCQuellensteuerKorrekturDetailViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
    }
}
