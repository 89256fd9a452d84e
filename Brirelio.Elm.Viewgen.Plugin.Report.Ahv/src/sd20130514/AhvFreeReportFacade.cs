/*
 * Reuses the basis AHV-free facade for version sd20130514. The unqualified AhvFreeReport resolves
 * to this namespace's class, not the basis one.
 */
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20130514
{

	public class AhvFreeReportFacade : basis.AhvFreeReportFacade
	{

		public override Version GetSupportedVersion()
		{
			return Version.sd20130514;
		}

		protected override AbstractReport GetReport()
		{
			return new AhvFreeReport();
		}
	}
}
