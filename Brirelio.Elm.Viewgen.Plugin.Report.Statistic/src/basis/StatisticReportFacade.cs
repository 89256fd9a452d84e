/*
 * Names the statistic report, declares the basis version and creates the basis StatisticReport for
 * the base facade. The version subclasses override both GetSupportedVersion and GetReport so that
 * each facade matches the report it hands out.
 */
using System;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Statistic.basis
{
	/// <summary>
	/// ELM Report for Statistic Data.
	/// </summary>
	public class StatisticReportFacade : AbstractReportFacade
	{
		#region IReport Members

		public override string GetName()
		{
			return "StatisticReport";
		}

		public override Brirelio.Elm.Viewgen.Shared.Version GetSupportedVersion()
		{
			return Brirelio.Elm.Viewgen.Shared.Version.basis;
		}

		public override string GetDescription()
		{
			return "Statistic Report";
		}

		#endregion

		protected override AbstractReport GetReport()
		{
			return new StatisticReport();
		}

		protected override string GetTestPattern()
		{
			return "StatisticSalary";
		}

	}
}
