/*
 * Describes the basis AHV report plug-in by name, description, version and test pattern. GetReport
 * supplies the basis AhvReport, and the version folders subclass this facade.
 */
using Brirelio.Elm.Viewgen.Shared;
using CommandLine.Text;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis
{
	public class AhvReportFacade : AbstractReportFacade
    {
		public override string GetName()
		{
			return @"AhvReport";
		}

		public override Version GetSupportedVersion()
		{
			return Version.basis;
		}

		public override string GetDescription()
		{
			return @"AHV report";
		}

        protected override string GetTestPattern()
        {
            return "AHV-AVS-Salary";
        }

        protected override AbstractReport GetReport()
		{
			return new AhvReport();
		}
	}
}
