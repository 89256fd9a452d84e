/*
 * Plugs the base-version result report into the shared facade machinery by supplying its name,
 * version and description, and by handing out a new QstResultReport on each GetReport call.
 */
using Brirelio.Elm.Viewgen.Shared;

#pragma warning disable 1591
namespace Brirelio.Elm.Viewgen.Plugin.Report.Qst.basis
{
    /// <summary>
    /// Command-line entry point for the result report. It uses the default invocation of the base
    /// facade.
    /// </summary>
    public class QstResultReportFacade : AbstractReportFacade
	{
		#region implemented abstract members of AbstractPlugin
		public override string GetName()
		{
			return "QstResultReport";
		}

        public override Shared.Version GetSupportedVersion()
        {
            return Shared.Version.basis;
        }

        public override string GetDescription()
		{
			return "QST-ResultReport";
		}
		#endregion
		
		#region implemented abstract members of AbstractReportFacade
		/// <summary>
		/// Version subclasses override this to return their own result report; otherwise the base
		/// HasMessagesWarnings, which always returns false, would apply.
		/// </summary>
		protected override AbstractReport GetReport()
		{
			return new QstResultReport();
		}

        protected override string GetTestPattern()
        {
            // "TaxAtSource" is a prefix of the withholding-tax report's pattern
            // "TaxAtSourceSalary".
            return "TaxAtSource";
        }

        #endregion
        public QstResultReportFacade()
		{
		}
	}
}
