/*
 * Tells the shared report base class three things for the KTG report: where its XSL stylesheet is,
 * what its messages file is called and which version it supports.
 */
using System;
using System.Xml.XPath;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ktg.basis
{
    public class KtgReport : Viewgen.Shared.AbstractReport
    {
        public override string GetStylesheet()
        {
            // The versioned subclasses do not override this, so every version resolves to this one
            // stylesheet path.
            return BasePath() + ".reports.KtgReport.xsl";
        }

        protected override string GetMessagesFileName()
        {
            return "KtgReport-messages.xml";
        }

        public override Viewgen.Shared.Version GetSupportedVersion()
        {
            return Shared.Version.basis;
        }
    }
}
