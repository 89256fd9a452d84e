// Stand-in for the Viewgen framework: the plugin facade (command line entry of a report), written from the
// overrides and calls in the report plugins.
using CommandLine;
using CommandLine.Text;

namespace Brirelio.Elm.Viewgen.Shared
{
    public abstract class AbstractReportFacade : AbstractPlugin
    {
        /// <summary>Log of the facade; null writes to the console.</summary>
        protected Logger writer;

        public abstract string GetName();

        public abstract string GetDescription();

        /// <summary>Text a declaration holds when it has data for this report (e.g. "UVG-LAA-Salary"); "" fits every one.</summary>
        protected virtual string GetTestPattern()
        {
            return "";
        }

        protected abstract AbstractReport GetReport();

        public virtual string GetUsageString()
        {
            HelpText help = new HelpText("Plug-In " + GetDescription() + " (" + GetName() + "), version " + GetVersion()
                + ", namespace " + VersionUtils.GetSalaryDeclarationNS(GetSupportedVersion()));
            help.AddOptions(new ReportOptions());
            return help;
        }

        /// <summary>Writes the report to the file named by -o (default: input name + plugin name).</summary>
        public virtual void Invoke(ViewgenDocument vd, string[] args)
        {
            if (DocumentMightBeEmpty(vd))
            {
                Utils.GetLoggingObject(writer).WriteLine("The XML file does not contain any data for " + GetName() + "!");
                return;
            }
            var options = new ReportOptions();
            if (!new CommandLineParser().ParseArguments(args, options))
            {
                Utils.GetLoggingObject(writer).WriteLine("Invalid parameters for specified plugin:", LogLevel.Info);
                Utils.GetLoggingObject(writer).WriteLine(GetUsageString(), LogLevel.Info);
                return;
            }
            GetReport().GenerateAsFile(vd, GenerateReportInfo(vd, options));
        }

        /// <summary>Writes the report to outputStream.</summary>
        public virtual void Invoke(ViewgenDocument vd, string[] args, Stream outputStream)
        {
            if (DocumentMightBeEmpty(vd))
                return;
            var options = new ReportOptions();
            if (new CommandLineParser().ParseArguments(args, options))
                GetReport().GenerateAsPdf(vd, GenerateReportInfo(vd, options), outputStream);
        }

        protected virtual ReportInfo GenerateReportInfo(ViewgenDocument vd, Options options)
        {
            var reportInfo = new ReportInfo();
            reportInfo.OutputFilename = Utils.BackslashToSlash(GetOutputFilename(options, vd));
            if (options.TempDirectory != null)
                reportInfo.TempDirectory = Utils.BackslashToSlash(options.TempDirectory);
            reportInfo.Verbose = options.Verbose;
            reportInfo.Viewer = options.Viewer;
            reportInfo.Logger = writer;
            if (options is ReportOptions reportOptions)
            {
                reportInfo.Language = reportOptions.Language;
                reportInfo.HasSpecimen = reportOptions.Specimen;
            }
            return reportInfo;
        }

        protected string GetOutputFilename(Options options, ViewgenDocument vd)
        {
            if (!string.IsNullOrEmpty(options.OutputFilename))
                return options.OutputFilename;
            string input = string.IsNullOrEmpty(vd.GetFilename()) ? "report" : Path.ChangeExtension(vd.GetFilename(), null);
            return input + "_" + GetName() + ".pdf";
        }

        /// <summary>True when the declaration does not hold the report's test pattern at all.</summary>
        protected bool DocumentMightBeEmpty(ViewgenDocument vd)
        {
            return !vd.OuterXml.Contains(GetTestPattern());
        }

        /// <summary>The value of --log, or "".</summary>
        protected string TestLogArg(string[] args)
        {
            int i = Array.IndexOf(args ?? new string[0], "--log");
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : "";
        }
    }
}
