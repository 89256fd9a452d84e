// Stand-in for the Viewgen framework: report settings and command line options, written from the callers in
// the report plugins and in GalneLor.Lohn.
using CommandLine;

namespace Brirelio.Elm.Viewgen.Shared
{
    /// <summary>How one report is produced.</summary>
    public class ReportInfo
    {
        public Language Language { get; set; } = Language.de;
        /// <summary>Open the result in a viewer (command line use).</summary>
        public bool Viewer { get; set; }
        public string OutputFilename { get; set; }
        /// <summary>Where stylesheets, images and intermediate files are written.</summary>
        public string TempDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "Viewgen" + Environment.ProcessId);
        public bool Verbose { get; set; }
        /// <summary>Marks the output as a specimen.</summary>
        public bool HasSpecimen { get; set; }
        public Logger Logger { get; set; }

        public ReportInfo Clone()
        {
            return (ReportInfo)MemberwiseClone();
        }
    }

    /// <summary>Selects one institution (e.g. a tax-at-source canton) of the declaration.</summary>
    public class KantonFilterInfo
    {
        public string Domain { get; set; }
        public string InsuranceID { get; set; }
        public string InstitutionIDRef { get; set; }
    }

    /// <summary>Options every plugin understands.</summary>
    public class Options
    {
        [Option("o", "output", HelpText = "Output file (default: <input>_<plugin>.pdf)")]
        public string OutputFilename;

        [Option("t", "tempDir", HelpText = "Directory for temporary files")]
        public string TempDirectory;

        [Option("v", "verbose", HelpText = "Verbose output")]
        public bool Verbose;

        [Option("w", "viewer", HelpText = "Open the result in a viewer")]
        public bool Viewer;

        [Option(null, "log", HelpText = "Log file")]
        public string LogPath;
    }

    /// <summary>Options of the report plugins.</summary>
    public class ReportOptions : Options
    {
        [Option("s", "specimen", HelpText = "Mark the report as specimen")]
        public bool Specimen;

        [Option(null, "lang", HelpText = "Report language de|fr|it|en (default de)")]
        public Language Language = Language.de;
    }
}
