/*
 * Facade for sd20200220 documents, supplying the report class of the same version to the shared
 * facade logic.
 */
using System;
using CommandLine;

using Brirelio.Elm.Viewgen.Shared;
using Version = Brirelio.Elm.Viewgen.Shared.Version;


namespace Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20200220
{
	/// <summary>
	/// Facade for Tax Accouting Report
	/// </summary>
	public class TaxAccountingReportFacade : basis.TaxAccountingReportFacade
	{
		protected override AbstractReport GetReport()
		{
			return new TaxAccountingReport();
		}

		public override Version GetSupportedVersion()
		{
			return Version.sd20200220;
		}
    }
}
