/*
 * Result report for the sd20130514 version. Its HasMessagesWarnings searches the sd40 namespace
 * and returns true at the first Person that has a Warning or a TaxAtSourceSalary awaiting
 * correction from the company. The result sets the base report's messages-and-warnings flag.
 */
using System.Xml;
using Brirelio.Elm.Viewgen.Plugin.Report.Qst.basis;
using Brirelio.Elm.Viewgen.Shared;
#pragma warning disable 1591
namespace Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20130514
{
	public class QstResultReport : basis.QstResultReport
	{
        public override Shared.Version GetSupportedVersion()
        {
            return Shared.Version.sd20130514;
        }


        protected override bool HasMessagesWarnings(ViewgenDocument vd)
        {
            XmlNodeList personNodes = vd.SelectNodes(".//sd40:Person");
            // The sd40 prefixes in the per-person queries are resolved through this namespace
            // manager.
            XmlNamespaceManager namespaceManager = vd.GetXmlNamespaceManager();
            // if page one contains warnings do not generate confirmation table
            foreach (XmlNode personNode in personNodes)
            {
                if (personNode.SelectSingleNode(".//sd40:Warning", namespaceManager) != null)
                {
                    return true;
                }

                // if page two contains message, don't generate confirmation table
                XmlNodeList taxAtSourceSalaryNodes = personNode.SelectNodes(".//sd40:TaxAtSourceSalaries/sd40:TaxAtSourceSalary", namespaceManager);
                if (taxAtSourceSalaryNodes != null)
                {
                    foreach (XmlNode taxnode in taxAtSourceSalaryNodes)
                    {
                        // For example, a Person without any Warning whose second salary has
                        // Correction/AwaitCorrectionFromCompany still makes the method return
                        // true.
                        if (taxnode.SelectSingleNode(".//sd40:Correction/sd40:AwaitCorrectionFromCompany", namespaceManager) != null)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

    }
}
