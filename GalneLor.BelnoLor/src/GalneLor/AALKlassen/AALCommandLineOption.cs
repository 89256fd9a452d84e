/*
 * Declares the command line options that the CommandLine library maps onto these properties: a
 * configuration directory name, replacement base folders for program data and app data, and three
 * boolean switches. Options that are omitted leave their properties at their defaults: null for
 * the strings and false for the flags.
 */
using System;
using CommandLine;

namespace GalneLor.AALKlassen
{
    /// <summary>
    /// Definition class for command line options using CommandLine.
    /// </summary>
    class AALCommandLineOption
    {
        /// <summary>
        /// Has both a short form (-c) and a long form (--config); according to the help text,
        /// leaving it out makes the subdirectory name come from a hash value.
        /// </summary>
        [Option('c', "config", Required = false, HelpText = "Beeinflusst die Bezeichnung des Unterverzeichnisses für " +
            "applikations- und userspezifische Einstellungen, welches jeweils unterhalb von «…\\GalneLor\\» erzeugt wird (siehe auch Abhängigkeit zu den Parametern -pd und -ad). Ohne diesen Parameter wird das Verzeichnis automatisch anhand eines Hash-Werts generiert. " +
            "Beispiel: --config \"test installation\"")]
        public string AALGCommandLineConfig { get; set; }

        /// <summary>
        /// Declared with a long name only, so the library accepts it as --pd; the help text limits
        /// its effect to server operating systems.
        /// </summary>
        [Option("pd", Required = false, HelpText = "Standardmässig wird das Konfigurationsfile der Applikation sowie die Lizenzfiles in einem Unterverzeichnis unter %ProgramData%\\GalneLor\\ abgespeichert. " +
            "Bei Bedarf lässt sich die Systemvariable %ProgramData% übersteuern. So kann z.B. bei einer Multi-Server Umgebung ein zentraler Ablageort für Config-Files und die Lizenzfiles definiert werden. " +
            "-pd wird nur auf einem Server-Betriebssystem berücksichtigt.")]
        public string AALGCommandLineProgrammDataVerzeichnis { get; set; }

        [Option("ad", Required = false, HelpText = "Standardmässig werden userspezifische Einstellungen unter %AppData%\\GalneLor\\ abgespeichert. " +
            "Bei Bedarf lässt sich die Systemvariable %Appdata% übersteuern. So kann z.B. bei einer Multi-Server Umgebung ein zentraler Ablageort für benutzerspezifische Einstellungen festgelegt werden. " +
            "-ad wird nur auf einem Server-Betriebssystem berücksichtigt.")]
        public string AALGCommandLineAppDataVerzeichnis { get; set; }

        /// <summary>
        /// This switch and the next are true only when given on the command line, since Default is
        /// false.
        /// </summary>
        [Option("noAutoUpdate", Required = false, Default = false, HelpText = "Unterbindet das automatische Überprüfen auf eine aktuellere Version beim Starten der Software. ")]
        public bool AALGCommandLineNoAutoUpdate { get; set; }

        [Option("skipModifyAccessRulesOnFileCreate", Required = false, Default = false, HelpText = "Beim Erstellen des Log-/Lizenzfiles werden keine Anpassungen an den Windowsrechten auf Dateiebene vorgenommen. ")]
        public bool AALGCommandLineSkipModifyAccessRulesOnFileCreate { get; set; }

        /// <summary>
        /// Hidden = true keeps this switch out of the generated help screen, which is why it has no
        /// HelpText.
        /// </summary>
        [Option("releaseCandidateAutoUpdate", Required = false, Default = false, Hidden = true)]
        public bool AALGCommandLineReleaseCandidateAutoUpdate { get; set; }
    }
}
