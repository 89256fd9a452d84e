// Utils of the 20200220 interface, written from its callers: BrirelioTransmitter (namespace
// manager of the reply) and GalneLor.Lohn (GetType<DeclareSalaryRequest>(xmlDoc) of a stored declaration).
using System.Xml;

namespace Brirelio.Transmitter._20200220
{
    public class Utils20200220 : Brirelio.Transmitter.Common.Utils
    {
        public override XmlNamespaceManager GetXmlNamespaceManager(XmlNode node)
        {
            XmlNamespaceManager namespaceManager = base.GetXmlNamespaceManager(node);
            namespaceManager.AddNamespace("sd", "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration");
            namespaceManager.AddNamespace("sdc", "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer");
            namespaceManager.AddNamespace("sdst", "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes");
            return namespaceManager;
        }
    }
}
