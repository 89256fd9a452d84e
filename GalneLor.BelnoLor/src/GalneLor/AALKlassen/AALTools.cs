/*
 * Shows a modal message box owned by and centred on the application's main window, filled with a
 * message and an optional list of validation messages. Any exception during this is logged and
 * swallowed, so callers never see it.
 */
using GalneLor.BelnoLor.View;
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Global;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;
using WIMsgBoxView = GalneLor.BelnoLor.View.WIMsgBoxView;
using WIMsgBoxViewModel = GalneLor.BelnoLor.ViewModel.WIMsgBoxViewModel;

namespace GalneLor.AALKlassen
{
    public static class AALTools
    {
        /// <summary>
        /// Zeigt die MessageBox View
        /// </summary>
        public static void AOCEShowMsgBox(string pMeldung, List<AALValidierungsMeldung>? pLitsFehlerliste)
        {
            try
            {
                WIMsgBoxView tView = new WIMsgBoxView();

                WIMsgBoxViewModel ViewModel;

                // Reuses a view model that the view already set, but only if its type is exactly
                // WIMsgBoxViewModel (a subclass fails the GetType check); otherwise a new one is
                // created and bound.
                if (tView.DataContext != null && tView.DataContext.GetType() == typeof(WIMsgBoxViewModel))
                {
                    ViewModel = (WIMsgBoxViewModel)tView.DataContext;
                }
                else
                {
                    ViewModel = new WIMsgBoxViewModel();
                    tView.DataContext = ViewModel;
                }

                ViewModel.StartMeldung = pMeldung;

                // May be null, as the parameter is nullable.
                ViewModel.StartListValidierungsMeldung = pLitsFehlerliste;

                // The owner has to be set before ShowDialog for CenterOwner to take effect.
                tView.Owner = Application.Current.MainWindow;
                tView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                ViewModel.StartOwnerWindow = tView;

                AALGlobal.SetMouseCursorToNull();

                // Blocks until the box closes; cleanup runs afterwards, and only if the view
                // implements IAOCleanup.
                tView.ShowDialog();

                (tView as IAOCleanup)?.AOCleanup();
                ViewModel = null;
                tView = null;
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception rather than any wrapper.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                return;
            }
        }
    }
}
