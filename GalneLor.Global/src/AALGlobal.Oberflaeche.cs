using GalneLor.Resources.Resources;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace GalneLor.Global
{
    /// <summary>
    /// Helpers of AALGlobal for the user interface: mouse cursor, focus and the standard message
    /// boxes. Where no WPF is loaded (a run without user interface) the cursor calls do nothing.
    /// </summary>
    public static partial class AALGlobal
    {
        private static readonly Lazy<bool> mWpfVorhanden = new Lazy<bool>(
            () => Type.GetType("System.Windows.Application, PresentationFramework", false) != null);

        public static void SetMouseCursorToWait()
        {
            if (mWpfVorhanden.Value)
                SetOverrideCursor(true);
        }

        public static void SetMouseCursorToNull()
        {
            if (mWpfVorhanden.Value)
                SetOverrideCursor(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetOverrideCursor(bool pWarten)
        {
            Application app = Application.Current;
            if (app == null)
                return;
            app.Dispatcher.Invoke(() => Mouse.OverrideCursor = pWarten ? Cursors.Wait : null);
        }

        /// <summary>Puts the keyboard focus on the control once it can take it.</summary>
        public static void PutFocusOnControl(Control pControl)
        {
            if (pControl == null)
                return;
            pControl.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                pControl.Focus();
                Keyboard.Focus(pControl);
            }));
        }

        public static void MsgBoxDatensatzAufDBNichtGefunden()
        {
            SetMouseCursorToNull();
            MessageBox.Show(AOResource.MSG_Box_DatensatzAudDBNichtVorhanden_Text, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void MsgBoxFunktionNochNichtRealisiert()
        {
            SetMouseCursorToNull();
            MessageBox.Show(AOResource.MSG_Box_FuntionNochRealisiert_Text, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void MsgBoxValidierung(string pText)
        {
            SetMouseCursorToNull();
            MessageBox.Show(pText, AOResource.TXT_Warnung, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>Data was changed and not saved: asks whether to go on (and lose the changes).</summary>
        public static MessageBoxResult MsgBoxDatenNichtGespeichertWeiterfahren()
        {
            SetMouseCursorToNull();
            return MessageBox.Show(AOResource.MSG_Box_DatenGeaendert_Text, AOResource.MSG_Box_Titel_DatenGeaendert, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
        }
    }
}
