// Utils of the 20130514 interface, written from its callers: BrirelioTransmitter (namespace
// manager of the reply) and GalneLor.Lohn (GetType<DeclareSalaryRequest>(xmlDoc) of a stored declaration).
using System.Xml;

namespace Brirelio.Transmitter._20130514
{
    public class Utils20130514 : Brirelio.Transmitter.Common.Utils
    {
        public override XmlNamespaceManager GetXmlNamespaceManager(XmlNode node)
        {
            XmlNamespaceManager namespaceManager = base.GetXmlNamespaceManager(node);
            namespaceManager.AddNamespace(Constants20130514.PREFIX_SD, Constants20130514.NS_SD);
            namespaceManager.AddNamespace(Constants20130514.PREFIX_SDC, Constants20130514.NS_SDC);
            namespaceManager.AddNamespace(Constants20130514.PREFIX_SDST, Constants20130514.NS_SDST);
            return namespaceManager;
        }
    }
}
