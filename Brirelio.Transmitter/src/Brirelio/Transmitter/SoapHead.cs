/*
 * An XmlElement subtype with no added members; SoapMessage builds the envelope's Header element
 * from it.
 */
using System.Xml;

namespace Brirelio.Transmitter
{
    internal class SoapHead
        : XmlElement
    {
        protected internal SoapHead(string prefix, string localName, string namespaceURI, XmlDocument doc)
            : base(prefix, localName, namespaceURI, doc)
        {
        }
    }
}
