/*
 * Connects the application to AutoUpdater.NET. The constructor attaches handlers to two of the
 * library's static events, CheckAutoUpdate starts a check against one of four update feeds, and
 * the handlers react to the check result and to the library's exit request. Because the events are
 * static, an instance stays reachable and keeps receiving them until UnSubScriveEvents runs, and
 * each further instance adds another pair of handlers. When an update is found, a view model is
 * notified through WeakReferenceMessenger before the library's update dialog opens.
 */
using System;
using GalneLor.Global;
using GalneLor.Utilities;
using System.Diagnostics;
using CommunityToolkit.Mvvm.Messaging;
using AutoUpdaterDotNET;
using System.Windows;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Einstellungen für den Update erstellen.
    /// </summary>
    public class AOUAutoUpdater
    {

        #region Init

        /// <summary>
        /// Eventhandler hinzufügen.
        /// </summary>
        public AOUAutoUpdater()
        {
            // Pair each construction with one UnSubScriveEvents call; otherwise the exit handler
            // runs once per live instance.
            AutoUpdaterDotNET.AutoUpdater.CheckForUpdateEvent += AutoUpdaterOnCheckForUpdateEvent;
            AutoUpdaterDotNET.AutoUpdater.ApplicationExitEvent += AutoUpdater_ApplicationExitEvent;

        }

        /// <summary>
        /// Call before dropping the instance, since the static exit event otherwise keeps a
        /// reference to it.
        /// </summary>
        public void UnSubScriveEvents()
        {
            AutoUpdaterDotNET.AutoUpdater.CheckForUpdateEvent -= AutoUpdaterOnCheckForUpdateEvent;
            AutoUpdaterDotNET.AutoUpdater.ApplicationExitEvent -= AutoUpdater_ApplicationExitEvent;
        }



        #endregion

        #region Besondere Prozeduren / Functions


        /// <summary>
        /// Update gegen aktualierungen überprüfen.
        /// </summary>
        public void CheckAutoUpdate()
        {
            try
            {


                // Uses the bitness of the operating system, not of the process, so a 32-bit build
                // on 64-bit Windows still uses the 64-bit feed.
                bool is64bit = Environment.Is64BitOperatingSystem;

                // The start-parameter flag switches from the regular feeds to the
                // release-candidate feeds; both branches choose the x86 feed on 32-bit systems.
                if (!Global.AALGlobal.GLStartParameterReleaseCandidateAutoUpdate)
                {
                    if (is64bit)
                    {
                        AutoUpdaterDotNET.AutoUpdater.Start("https://downloads.updates.example/nextgen/GalneLor_AutoUpdater.xml");
                    }
                    else
                    {
                        AutoUpdaterDotNET.AutoUpdater.Start("https://downloads.updates.example/nextgen/GalneLor_AutoUpdater_x86.xml");
                    }
                }
                else
                {
                    if (is64bit)
                        AutoUpdaterDotNET.AutoUpdater.Start("https://downloads.updates.example/nextgen/release-candidate/GalneLor_AutoUpdater.xml");
                    else
                        AutoUpdaterDotNET.AutoUpdater.Start("https://downloads.updates.example/nextgen/release-candidate/GalneLor_AutoUpdater_x86.xml");
                }
            }
            catch (Exception pException)
            {
                AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
        }

        #endregion

        #region Events Hendlers

        /// <summary>
        /// Überprüfen ob ein Update vorhanden ist.
        /// </summary>
        /// <param name="args">Update-Infos</param>
        private static void AutoUpdaterOnCheckForUpdateEvent(UpdateInfoEventArgs args)
        {
            try
            {
                // A null argument is treated as a failed check and shows an error box; a result
                // without an available update does nothing.
                if (args != null)
                {
                    if (args.IsUpdateAvailable)
                    {
                        // Tells the update view model that an update exists before the dialog is
                        // shown.
                        if (WeakReferenceMessenger.Default != null)
                            WeakReferenceMessenger.Default.Send(new GalneLor.Utilities.AOMessage.OnGalneLorUpdateUCCenterViewModelMessage(args.IsUpdateAvailable));
                        #region Dialog anzeigen
                        // These are static library settings, so they also stay in effect for later
                        // checks: no skip or remind-later buttons, and Mandatory is taken from the
                        // feed.
                        AutoUpdaterDotNET.AutoUpdater.ShowSkipButton = false;
                        AutoUpdaterDotNET.AutoUpdater.ShowRemindLaterButton = false;
                        AutoUpdaterDotNET.AutoUpdater.Mandatory = args.Mandatory.Value;
                        AutoUpdaterDotNET.AutoUpdater.AppTitle = "GalneLor Lohn";
                        AutoUpdaterDotNET.AutoUpdater.ReportErrors = true;
                        AutoUpdaterDotNET.AutoUpdater.OpenDownloadPage = false;

                        // Downloads go to GalneLor\Update under TEMP; if TEMP is unset or empty,
                        // the library's own download path stays in place.
                        var tempPath = Environment.GetEnvironmentVariable("TEMP");
                        if (!string.IsNullOrEmpty(tempPath))
                            AutoUpdaterDotNET.AutoUpdater.DownloadPath = tempPath + @"\GalneLor\Update\";

                        AutoUpdaterDotNET.AutoUpdater.UpdateFormSize = new System.Drawing.Size(1200, 700);
                        AutoUpdaterDotNET.AutoUpdater.ShowUpdateForm(args);
                        #endregion
                    }
                }
                else
                {

                    // Resets the mouse cursor through AALGlobal before the modal error box opens.
                    GalneLor.Global.AALGlobal.SetMouseCursorToNull();
                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, "Bei der Überprüfung auf einen neuen Update ist mit dem Update-Servers ein Problem aufgetreten. Bitte überprüfen Sie Ihre Internetverbindung und versuchen Sie es später erneut.", "Update Überprüfung fehlgeschlagen", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception pException)
            {
                AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
        }


        /// <summary>
        /// Applikation beenden wird aufgerufen.
        /// </summary>
        private void AutoUpdater_ApplicationExitEvent()
        {
            try
            {
                // The main view gets its closing message before shutdown is requested.
                if (WeakReferenceMessenger.Default != null)
                    WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.OnClosingUCMainCenterViewMessage(true));

                // Shutdown is queued on the UI dispatcher, so it runs on the UI thread after
                // current work; without a WPF application, the process ends with exit code 0.
                if (Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke(new System.Action(() => { System.Windows.Application.Current.Shutdown(); }));
                else
                    Environment.Exit(0);
            }
            catch (Exception pException)
            {
                AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
        }


        #endregion


    }



}
