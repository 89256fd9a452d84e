using CommandLine;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.Lizenzierung;
using System;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.AALKlassen
{
    /// <summary>
    /// The steps of the program's start that need no window, in the order App runs them:
    /// command line and paths, application configuration (which also gives the log level, so it
    /// is read before the log is first written), connection strings and the system and
    /// application databases, the settings row and the user, the licensing fingerprint.
    /// </summary>
    public static class AALProgrammStart
    {
        /// <summary>
        /// Reads the command line into the start parameters. Returns false when it cannot be
        /// parsed (CommandLineParser has then written its help text) or help/version was asked.
        /// </summary>
        public static bool StartParameterSetzen(string[] pArgs)
        {
            bool lOk = true;

            Parser.Default.ParseArguments<AALCommandLineOption>(pArgs ?? Array.Empty<string>())
                .WithParsed(o =>
                {
                    AALGlobal.GLStartParameterConfig = o.AALGCommandLineConfig ?? string.Empty;
                    AALGlobal.GLStartParameterProgrammdateVerzeichnis = o.AALGCommandLineProgrammDataVerzeichnis ?? string.Empty;
                    AALGlobal.GLStartParameterAppDataVerzeichnis = o.AALGCommandLineAppDataVerzeichnis ?? string.Empty;
                    AALGlobal.GLStartParameterNoAutoUpdate = o.AALGCommandLineNoAutoUpdate;
                    AALGlobal.GLStartParameterReleaseCandidateAutoUpdate = o.AALGCommandLineReleaseCandidateAutoUpdate;
                })
                .WithNotParsed(e => lOk = false);

            // -pd and -ad count only on a Windows server (read by the configuration and licence
            // classes); the server check is a Windows call.
            AALGlobal.GLServerInstallation = OperatingSystem.IsWindows() && AOUSystemServer.IsWindowsServer();

            return lOk;
        }

        /// <summary>
        /// Sets the configuration paths and reads the application configuration (database
        /// settings and log level). Returns true when a database system is configured; false
        /// means first run: the initialisation wizard has to write the configuration.
        /// </summary>
        public static bool KonfigurationLesen()
        {
            AOUKonfigurationsDateien.SetApplikationsKonfigurationenPfad();
            AOUKonfigurationsDateien.GetApplikationsKonfigurationen();

            AALGlobalLog.Write(TraceLevel.Info, AALGlobal.GetLogEintragMitVersion(AOResource.TRC_Applikation_Start));

            return !string.IsNullOrEmpty(AALGlobal.GLDatenbankSystem);
        }

        /// <summary>
        /// Builds the connection strings of the system and application database from the
        /// configuration and creates or upgrades both. Returns the message of an upgrade that
        /// was not possible or of a database that can't be reached (logged by AALVersion), else
        /// an empty string.
        /// </summary>
        public static string DatenbankenErstellenOderUpgraden()
        {
            AALGlobal.GLDatenbankSystemConnectionString = AOUTools.GetConnectionString(AOUTools.DatenbankNameSystem, 0);
            AALGlobal.GLDatenbankApplikationConnectionString = AOUTools.GetConnectionString(AOUTools.DatenbankNameApplikation, 0);

            try
            {
                AALStrukTest lResult = AALVersion.CreateOrUpgradDBSystem();
                if (lResult.Flag == true)
                    return lResult.Message;

                lResult = AALVersion.CreateOrUpgradDBApplikation();
                return lResult.Flag == true ? lResult.Message : string.Empty;
            }
            catch (Exception ex)
            {
                return ex.GetBaseException().Message;
            }
        }

        /// <summary>
        /// Loads the settings row of the application database and, without user management,
        /// sets the administrator as the logged-in user (with user management the login does).
        /// </summary>
        public static void EinstellungenUndBenutzerLaden()
        {
            using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(lContext);

                AALGlobal.GLAppKonfigurationDB = AAPDBApplKonfiguration.SelectAll(lContext).FirstOrDefault() ?? new AAPMOApplKonfiguration();
                AAPDBBenutzer.SetAngemeldeterBenutzerToAdmin(lContext);
            }
        }

        /// <summary>
        /// Licensing: the machine fingerprint and the folder of the licence files. The licence
        /// itself is checked when the Center is first loaded and when a module opens.
        /// </summary>
        public static void LizenzierungVorbereiten()
        {
            AALGlobal.GLAOMaschinenFingerprint = AOUMaschinenFingerprint.Value();
            AOULizenzierungXML.SetAOLizenzierungXMLPfad();
        }
    }
}
