// Helpers the transmitters share (namespace manager for the SOAP reply, certificate loading), written from their
// callers: BrirelioTransmitter (prefixes soap, e, ds, wsse, wsu) and GalneLor.Lohn's AOLOELM (CreateCertificate2FromFile).
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;

namespace Brirelio.Transmitter.Common
{
    public class Utils
    {
        public const string NS_SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        public const string NS_XENC = "http://www.w3.org/2001/04/xmlenc#";
        public const string NS_DS = "http://www.w3.org/2000/09/xmldsig#";
        public const string NS_WSSE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string NS_WSU = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

        /// <summary>
        /// Namespace manager over the node's document with the envelope and security prefixes; a version's Utils adds
        /// its own schema prefixes.
        /// </summary>
        public virtual XmlNamespaceManager GetXmlNamespaceManager(XmlNode node)
        {
            XmlDocument document = node as XmlDocument ?? node.OwnerDocument;
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(document.NameTable);
            namespaceManager.AddNamespace("soap", NS_SOAP);
            namespaceManager.AddNamespace("e", NS_XENC);
            namespaceManager.AddNamespace("ds", NS_DS);
            namespaceManager.AddNamespace("wsse", NS_WSSE);
            namespaceManager.AddNamespace("wsu", NS_WSU);
            return namespaceManager;
        }

        /// <summary>
        /// Reads a message or schema object of type T from an XML document or element (its root names T's XmlRoot),
        /// or from the body of a SOAP envelope as the transmitter sent and stored it (AMATDRequest).
        /// </summary>
        public T GetType<T>(XmlNode xmlNode)
        {
            XmlNode element = xmlNode is XmlDocument document ? document.DocumentElement : xmlNode;
            if (element.LocalName == "Envelope" && element.NamespaceURI == NS_SOAP)
            {
                element = element.SelectSingleNode("soap:Body/*", GetXmlNamespaceManager(element));
            }
            using (XmlNodeReader reader = new XmlNodeReader(element))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Writes a message or schema object as an XML document, the form BrirelioTransmitter.Invoke sends.
        /// </summary>
        public XmlDocument ToXmlDocument(object value)
        {
            XmlDocument document = new XmlDocument { PreserveWhitespace = true };
            using (XmlWriter writer = document.CreateNavigator().AppendChild())
            {
                new XmlSerializer(value.GetType()).Serialize(writer, value);
            }
            return document;
        }

        /// <summary>
        /// Loads a key pair file (.p12/.pfx) with its password.
        /// </summary>
        public static X509Certificate2 CreateCertificate2FromFile(string fileName, string password, X509KeyStorageFlags keyStorageFlags)
        {
            return X509CertificateLoader.LoadPkcs12FromFile(fileName, password, keyStorageFlags);
        }

        /// <summary>
        /// Loads a certificate file with the public key only (.cer, DER or PEM).
        /// </summary>
        public static X509Certificate2 CreateCertificate2FromFile(string fileName)
        {
            return X509CertificateLoader.LoadCertificateFromFile(fileName);
        }
    }
}
