/*
 * An XmlElement subtype with no added members; SoapMessage builds the envelope's Body element from
 * it.
 */
using System.Xml;

namespace Brirelio.Transmitter
{
    internal class SoapBody
        : XmlElement
    {
        protected internal SoapBody(string prefix, string localName, string namespaceURI, XmlDocument doc)
            : base(prefix, localName, namespaceURI, doc)
        {
        }
    }
}
