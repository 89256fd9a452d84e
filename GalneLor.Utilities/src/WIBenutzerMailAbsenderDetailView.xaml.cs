/*
 * Code-behind for a dialog window whose focus and closing are driven by messages sent through the
 * default WeakReferenceMessenger. The constructor subscribes this window to a focus message and a
 * close message, and each handler forwards the message payload to a private method. Cleanup must
 * be called once the window is finished with, to release its view model and drop every
 * registration.
 */
namespace GalneLor.Utilities
{
    using System;

    using CommunityToolkit.Mvvm.Messaging;

    using DevExpress.Xpf.Core;

    using GalneLor.Utilities.AOMessage;
    using GalneLor.Global;

    /// <summary>
    /// Interaktionslogik für WIBenutzerMailAbsenderDetailView.xaml
    /// </summary>
    public partial class WIBenutzerMailAbsenderDetailView : DXWindow
    {
        public WIBenutzerMailAbsenderDetailView()
        {
            // The messenger holds this window only weakly, so these registrations do not keep it
            // alive on their own.
            WeakReferenceMessenger.Default.Register<SetFocusWIBenutzerMailAbsenderDetailViewMessage>(
                this,
                (r, m) =>
                {
                    this.SetFocusOnElement(m.ControlName);
                });

            WeakReferenceMessenger.Default.Register<CloseWIBenutzerMailAbsenderDetailViewMessage>(
                this,
                (r, m) =>
                {
                    this.CloseExecute(m.Action);
                });

            InitializeComponent();
        }

        private void CloseExecute(AOMessage.MessageEnumCloseAction action)
        {
            // Abbruch gives false and every other close action gives true; setting DialogResult on
            // a window opened with ShowDialog also closes it.
            if (action == AOMessage.MessageEnumCloseAction.Abbruch)
            {
                this.DialogResult = false;
            }
            else
            {
                this.DialogResult = true;
            }
        }

        private void SetFocusOnElement(string action)
        {
            // Focus first goes to the cancel button, so the target control that follows receives a
            // fresh focus change.
            AALGlobal.PutFocusOnControl(buttonAbbruch);

            // An unknown or null control name falls to the default case and focuses the
            // display-name field.
            switch (action)
            {
                case "textEditAnzeigename":
                    AALGlobal.PutFocusOnControl(textEditAnzeigename);
                    break;
                case "textEditEMail":
                    AALGlobal.PutFocusOnControl(textEditEMail);
                    break;
                default:
                    AALGlobal.PutFocusOnControl(textEditAnzeigename);
                    break;
            }
        }

        public void Cleanup()
        {
            // The view model is cleaned up before the DataContext is cleared, so bindings stop
            // referring to it.
            if (this.DataContext != null)
            {
                (this.DataContext as WIBenutzerMailAbsenderDetailViewModel).Cleanup();
                this.DataContext = null;
            }

            WeakReferenceMessenger.Default.Unregister<AOMessage.CloseWILizenzierungLoginDXWindowViewMessage>(this);
            WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusWILizenzierungLoginDXWindowViewMessage>(this);
            // UnregisterAll removes every remaining registration of this window, including both
            // handlers registered in the constructor.
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
