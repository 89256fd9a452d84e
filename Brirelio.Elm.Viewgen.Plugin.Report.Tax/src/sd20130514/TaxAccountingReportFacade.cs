/*
 * Facade for sd20130514 documents: it reports that version and gives the shared facade logic a
 * report of the same version.
 */
using System;
using CommandLine;

using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Barcode.basis;
using Version = Brirelio.Elm.Viewgen.Shared.Version;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20130514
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
			return Version.sd20130514;
		}
	}
}
