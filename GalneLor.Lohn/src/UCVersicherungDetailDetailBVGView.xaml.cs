/*
 * A WPF user control for BVG tariff entry that moves keyboard focus to a named field when a focus
 * message arrives through the weak reference messenger. On cleanup it also cleans up its view
 * model and drops its messenger registrations.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public partial class UCVersicherungDetailDetailBVGView : UserControl, IAOCleanup
    {
        public UCVersicherungDetailDetailBVGView()
        {           
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCVersicherungDetailDetailBVGViewMessage>(this, (r, m) =>
            {
                this.SetFocusOnElement(m.ControlName);
            });

            InitializeComponent();
        }

        private void SetFocusOnElement(string pAction)
        {
            // Focus goes to the cancel button before the target field is chosen.
            AALGlobal.PutFocusOnControl(this.buttonAbbruch);
            switch (pAction)
            {
                case "textTarifAlterVon":
                    AALGlobal.PutFocusOnControl(this.textTarifAlterVon);
                    break;
                case "textTarifAlterBis":
                    AALGlobal.PutFocusOnControl(this.textTarifAlterBis);
                    break;
                case "textBVGTarifSparen":
                    AALGlobal.PutFocusOnControl(this.textBVGTarifSparen);
                    break;
                case "textBVGTarifRisiko":
                    AALGlobal.PutFocusOnControl(this.textBVGTarifRisiko);
                    break;
                case "textBVGTarifVerwaltungskosten":
                    AALGlobal.PutFocusOnControl(this.textBVGTarifVerwaltungskosten);
                    break;
                case "textBVGTarifSicherheitsfonds":
                    AALGlobal.PutFocusOnControl(this.textBVGTarifSicherheitsfonds);
                    break;
                // Any name not listed, including null, falls back to the lower age bound field.
                default:
                    AALGlobal.PutFocusOnControl(this.textTarifAlterVon);
                    break;
            }
        }

        public void AOCleanup()
        {
            // The DataContext must implement IAOCleanup or the cast throws; clearing it afterwards
            // makes a repeated call do nothing.
            if (this.DataContext != null)
            {
                ((IAOCleanup)this.DataContext).AOCleanup();
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCVersicherungDetailDetailBVGViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);

                this.DataContext = null;
            }

        }
    }
}
