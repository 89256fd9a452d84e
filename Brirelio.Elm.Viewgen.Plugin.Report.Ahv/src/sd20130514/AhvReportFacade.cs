/*
 * Reuses the basis AHV facade for version sd20130514. GetReport builds the AhvReport declared in
 * this namespace.
 */
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20130514
{

	public class AhvReportFacade : basis.AhvReportFacade
	{

		public override Version GetSupportedVersion()
		{
			return Version.sd20130514;
		}

		protected override AbstractReport GetReport()
		{
			return new AhvReport();
		}
	}
}
