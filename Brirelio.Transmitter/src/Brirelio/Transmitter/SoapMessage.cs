/*
 * Represents a SOAP 1.1 envelope as an XmlDocument, holding references to its Header and Body
 * elements. A new instance already holds an Envelope with an empty Header and an empty Body.
 * CreateFromString replaces that envelope with parsed text and re-points the references.
 */
using System.Xml;

namespace Brirelio.Transmitter
{
    public sealed class SoapMessage : XmlDocument
    {
        public const string SkiOid = "2.5.29.14";

        private XmlElement? soapHead;
        private XmlElement? soapBody;

        public SoapMessage()
        {
            var envelope = CreateElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/")!;
            _ = AppendChild(envelope);

            soapHead = new SoapHead("soap", "Header", "http://schemas.xmlsoap.org/soap/envelope/", this);
            envelope.AppendChild(soapHead);

            soapBody = new SoapBody("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/", this);
            envelope.AppendChild(soapBody);
        }

        public XmlElement SoapHead => soapHead ??= AddSoapHead();

        private XmlElement AddSoapHead()
        {
            // A loaded message may omit the optional Header; it is added only when first needed.
            var envelope = DocumentElement!;
            var head = new SoapHead(envelope.Prefix, "Header", "http://schemas.xmlsoap.org/soap/envelope/", this);
            // Prepending keeps the Header ahead of any Body. The envelope's own prefix is reused
            // so that a loaded document stays consistent.
            envelope.PrependChild(head);
            return head;
        }

        public XmlElement SoapBody => soapBody!;

        public static SoapMessage CreateFromString(string xml)
        {
            // Whitespace must be preserved before LoadXml runs, because the setting only affects
            // loading; this way signed content keeps its original text nodes.
            var soapMessage = new SoapMessage()
            {
                PreserveWhitespace = true,
            };

            // Null or empty text leaves the constructor's default envelope in place.
            if (string.IsNullOrEmpty(xml) == false)
            {
                // LoadXml replaces the default envelope. The fields then point at the parsed
                // Header and Body, which are plain XmlElement nodes rather than SoapHead or
                // SoapBody.
                soapMessage.LoadXml(xml);
                soapMessage.soapHead = (XmlElement)soapMessage.GetElementsByTagName("Header", "http://schemas.xmlsoap.org/soap/envelope/")[0]!;
                soapMessage.soapBody = (XmlElement)soapMessage.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0]!;
            }

            return soapMessage;
        }
    }
}
