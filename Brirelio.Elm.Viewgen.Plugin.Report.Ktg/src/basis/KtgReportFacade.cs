/*
 * Describes the KTG report to the shared facade base: its name, description, test pattern and
 * supported version, plus the report object the facade creates.
 */
using System;
using System.Xml.XPath;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ktg.basis
{
    public class KtgReportFacade : Viewgen.Shared.AbstractReportFacade
    {
        public override string GetName()
        {
            return "KtgReport";
        }

        public override Viewgen.Shared.Version GetSupportedVersion()
        {
            return Shared.Version.basis;
        }

        public override string GetDescription()
        {
            return "KTG Report";
        }

        protected override string GetTestPattern()
        {
            return "KTG-AMC-Salary";
        }

        /// <summary>
        /// The versioned facades override this together with GetSupportedVersion, so each one
        /// creates a report of its own version.
        /// </summary>
        protected override Viewgen.Shared.AbstractReport GetReport()
        {
            return new KtgReport();
        }
    }
}
