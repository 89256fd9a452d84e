namespace GalneLor.Properties
{
    /// <summary>
    /// Application settings of the program (MainCenterView saves them on closing). The window
    /// layout and the user settings are kept in the program's own XML files, so no setting is
    /// defined here.
    /// </summary>
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }
    }
}
