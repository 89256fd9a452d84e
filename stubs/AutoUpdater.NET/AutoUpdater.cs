// Stand-in for AutoUpdater.NET (namespace AutoUpdaterDotNET), written from the callers. The update server is not
// rebuilt: Start contacts nothing and reports "no update available" to the CheckForUpdateEvent handlers.
namespace AutoUpdaterDotNET
{
    public delegate void CheckForUpdateEventHandler(UpdateInfoEventArgs args);
    public delegate void ApplicationExitEventHandler();

    public class Mandatory
    {
        public bool Value { get; set; }
    }

    public class UpdateInfoEventArgs : EventArgs
    {
        public bool IsUpdateAvailable { get; set; }
        public Mandatory Mandatory { get; set; } = new Mandatory();
    }

    public static class AutoUpdater
    {
        public static event CheckForUpdateEventHandler CheckForUpdateEvent;
        public static event ApplicationExitEventHandler ApplicationExitEvent;

        public static bool ShowSkipButton { get; set; } = true;
        public static bool ShowRemindLaterButton { get; set; } = true;
        public static bool Mandatory { get; set; }
        public static bool ReportErrors { get; set; }
        public static bool OpenDownloadPage { get; set; }
        public static string AppTitle { get; set; }
        public static string DownloadPath { get; set; }
        public static System.Drawing.Size? UpdateFormSize { get; set; }

        /// <summary>Checks the update feed at appCast: the stand-in always answers that there is no update.</summary>
        public static void Start(string appCast)
            => CheckForUpdateEvent?.Invoke(new UpdateInfoEventArgs { IsUpdateAvailable = false });

        /// <summary>Shows the update dialog; with no update to install it shows nothing and does not exit.</summary>
        public static void ShowUpdateForm(UpdateInfoEventArgs args) { }
    }
}
