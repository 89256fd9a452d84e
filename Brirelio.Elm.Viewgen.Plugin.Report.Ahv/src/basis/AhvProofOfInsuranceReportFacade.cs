/*
 * Describes the basis proof-of-insurance plug-in and creates its report. It replaces the inherited
 * usage text with one that lists ReportOptions.
 */
using Brirelio.Elm.Viewgen.Shared;
using CommandLine.Text;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis
{
	public class AhvProofOfInsuranceReportFacade : AbstractReportFacade
    {
		public override string GetName()
		{
			return @"AhvProofOfInsuranceReport";
		}

		public override Version GetSupportedVersion()
		{
			return Version.basis;
		}

		public override string GetDescription()
		{
			return @"AHV-Versicherungsnachweis";
		}

        protected override string GetTestPattern()
        {
            return "ProofOfInsurance";
        }

        protected override AbstractReport GetReport()
		{
			return new AhvProofOfInsuranceReport();
		}


		/// <summary>
		/// This method override and overrides the default behaviour of AbstractReportFacade 
		/// in order to append additional options
		/// </summary>
		public override string GetUsageString()
		{
			// GetDescription, GetName and GetSupportedVersion are virtual calls. A version
			// subclass that inherits this method therefore shows its own salary declaration
			// namespace in the header.
			HelpText help = new HelpText("Plug-In " + this.GetDescription() + " (" + this.GetName() + "), version " + this.GetVersion() + ", namespace " + VersionUtils.GetSalaryDeclarationNS(GetSupportedVersion()));
			help.AddOptions(new ReportOptions());
            // HelpText is converted implicitly to the string result.
            return help;
		}
	}
}
