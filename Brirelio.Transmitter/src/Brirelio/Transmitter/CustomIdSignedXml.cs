/*
 * Extends SignedXml's lookup of the element that a signature Reference points to. GetIdElement
 * asks the base class first. Only when that finds nothing does it scan the whole document for an
 * attribute whose local name is in IdAttrs, in any namespace, and whose value equals the id. An
 * ambiguous match makes it throw.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Brirelio.Transmitter
{
    internal class CustomIdSignedXml : SignedXml
    {
        public CustomIdSignedXml(XmlDocument doc)
            : base(doc)
        {
        }

        /// <summary>
        /// Local names the fallback scan tries, in order; a later name is searched only when every
        /// earlier one found nothing.
        /// </summary>
        private static readonly string[] IdAttrs = { "Id" };

        public override XmlElement? GetIdElement(XmlDocument doc, string id)
        {
            XmlElement? elemId = base.GetIdElement(doc, id);
            if (elemId is not null)
            {
                return elemId;
            }

            foreach (var idAttr in IdAttrs)
            {
                elemId = FindElementByAttribute(doc, idAttr, id);

                if (elemId is not null)
                {
                    break;
                }
            }

            return elemId;
        }

        private static XmlElement? FindElementByAttribute(XmlDocument doc, string attrLocalName, string value)
        {
            // Elements are scanned in document order, and duplicate ids are rejected.
            XmlElement? found = null;
            foreach (XmlNode node in doc.GetElementsByTagName("*"))
            {
                if (node is not XmlElement element)
                {
                    continue;
                }

                foreach (XmlAttribute attr in element.Attributes)
                {
                    // Namespace declarations are skipped, so xmlns:Id never matches. The
                    // comparisons are ordinal, so "id" or "ID" do not match "Id".
                    if (attr.NamespaceURI != "http://www.w3.org/2000/xmlns/"
                        && string.Equals(attr.LocalName, attrLocalName, System.StringComparison.Ordinal)
                        && string.Equals(attr.Value, value, System.StringComparison.Ordinal))
                    {
                        if (found is not null)
                        {
                            throw new CryptographicException("Malformed reference element.");
                        }

                        found = element;
                        // Only the first matching attribute of an element counts, so one element
                        // is never found twice. A second element, such as two elements with
                        // Id="a", reaches the throw.
                        break;
                    }
                }
            }

            return found;
        }
    }
}
