/*
 * Describes the basis AHV-free persons report to the plug-in host by name, description, supported
 * version and test pattern. GetReport creates the AhvFreeReport that does the translation.
 */
using Brirelio.Elm.Viewgen.Shared;
using CommandLine.Text;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis
{
	public class AhvFreeReportFacade : AbstractReportFacade
	{
		public override string GetName()
		{
			return @"AhvFreeReport";
		}

		public override Version GetSupportedVersion()
		{
			return Version.basis;
		}

		public override string GetDescription()
		{
			return @"AHV-free persons report";
		}

        /// <summary>
        /// The same pattern is returned by AhvReportFacade.
        /// </summary>
        protected override string GetTestPattern()
        {
            return "AHV-AVS-Salary";
        }

        protected override AbstractReport GetReport()
		{
			return new AhvFreeReport();
		}
	}
}
