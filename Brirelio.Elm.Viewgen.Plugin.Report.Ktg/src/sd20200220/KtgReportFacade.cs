/*
 * Adapts the basis facade to the sd20200220 version; the name, description and test pattern stay
 * inherited.
 */
using System;
using System.Xml.XPath;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ktg.sd20200220
{
    public class KtgReportFacade : basis.KtgReportFacade
    {
        public override Viewgen.Shared.Version GetSupportedVersion()
        {
            return Shared.Version.sd20200220;
        }

        /// <summary>
        /// Creates the sd20200220 report so that its version matches this facade's.
        /// </summary>
        protected override Viewgen.Shared.AbstractReport GetReport()
        {
            return new KtgReport();
        }
    }
}
