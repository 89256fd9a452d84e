/*
 * Wraps an XML payload in a SOAP envelope, optionally adds WS-Security (a timestamp, one or two
 * X.509 signatures, and AES-256 body encryption with an RSA-OAEP wrapped key), posts it over HTTP,
 * and then reverses those steps on the reply. Invoke fixes the order: security header first, then
 * timestamp, then signatures (each references the timestamp and the body), then encryption, so
 * signatures cover the plaintext body. On the way back the body is decrypted until no
 * EncryptedData remains, then signature and timestamp are checked and a SOAP fault becomes an
 * exception. Request and response text is also stored in AALGlobal static fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using GalneLor.Global;
using Brirelio.Transmitter.Common;

namespace Brirelio.Transmitter
{
    /// <summary>
    /// Subclasses supply only the endpoint and the XML helper; the certificate properties must be
    /// set before any call that signs or encrypts.
    /// </summary>
    public abstract class BrirelioTransmitter
    {
        /// <summary>
        /// Signs every signed request, and decrypts replies when doSua is false; its private key is
        /// required for both.
        /// </summary>
        public X509Certificate2 ClientCertificate { get; set; }
        /// <summary>
        /// Adds the second signature when doSua is set, and then decrypts the reply instead of
        /// ClientCertificate.
        /// </summary>
        public X509Certificate2 UidCertificate { get; set; }
        /// <summary>
        /// Its public key wraps the outgoing session key, and it is the only certificate accepted
        /// as signer of a reply.
        /// </summary>
        public X509Certificate2 ServerCertificate { get; set; }
        /// <summary>
        /// Resolved against the current working directory; the paths in Invoke spell the same
        /// folder name literally, so this constant alone does not set where the files go.
        /// </summary>
        private const string ARCHIVE_DIR = "archive";

        /// <summary>
        /// Used both as the request URI and as HttpClient.BaseAddress, so it must be an absolute
        /// URI.
        /// </summary>
        protected abstract string GetUrl();
        /// <summary>
        /// The namespace manager it returns must map the prefixes soap, e, ds and wsse used in the
        /// XPath queries below.
        /// </summary>
        protected abstract Utils GetUtils();

        /// <summary>
        /// Returns the decrypted reply after its signature and timestamp have been checked. doSua
        /// only matters when doSign is true. Any failed check throws MessageSecurityException, and
        /// a SOAP fault in the reply throws FaultException.
        /// </summary>
        public async Task<SoapMessage> Invoke(XmlDocument xmlDocument, bool doSign, bool doEncrypt, bool doSua)
        {
            if (!Directory.Exists(ARCHIVE_DIR))
            {
                Directory.CreateDirectory(ARCHIVE_DIR);
            }

            SoapMessage requestSoapMessage = new SoapMessage();

            XmlElement bodyElement = requestSoapMessage.SoapBody;
            // The body gets an unqualified Id so that SignSoapMessage can build the "#BD-..."
            // reference for it.
            XmlAttribute idAttribute = requestSoapMessage.CreateAttribute("Id");
            idAttribute.Value = "BD-" + System.Guid.NewGuid().ToString();
            bodyElement.Attributes.Append(idAttribute);
            // ImportNode makes a deep copy owned by the envelope, so the caller's document is left
            // unchanged.
            XmlNode xmlNodesImported = requestSoapMessage.ImportNode(xmlDocument.DocumentElement, true);
            bodyElement.AppendChild(xmlNodesImported);

            // Holds the envelope after signing but before encryption. When only doSign is set,
            // strXmlReqTeilVerschluesselt stays empty, so the OutEncrypted archive file is written
            // empty.
            string strXmlReqTeilSigniert;
            string strXmlReqTeilVerschluesselt = "";
            // One id ties together the four archive files written during a single call.
            string archiveMsgId = "MSG" + System.Guid.NewGuid().ToString();

            if (doSign | doEncrypt)
            {
                // Must run first, because the timestamp, signature and encryption steps all look
                // up the first Security element.
                DoSecurityHeader(requestSoapMessage);

                if (doSign)
                {
                    DoOutTimestamp(requestSoapMessage);
                    DoOutSignature(requestSoapMessage);

                    if (doSua)
                    {
                        // This second signature is inserted in front of the first. With Security
                        // holding only the timestamp, the order becomes BST1, Sig1, Timestamp
                        // after the client signature and BST2, Sig2, BST1, Sig1, Timestamp after
                        // this call.
                        DoOutSua(requestSoapMessage);
                    }
                }

                // OuterXml serialises the document anew on each read, so this snapshot keeps the
                // signed form after encryption changes the document.
                strXmlReqTeilSigniert = (string)requestSoapMessage.OuterXml.Clone();

                if (doEncrypt)
                {
                    // Replaces the body content, so the text sent below is the encrypted form, not
                    // the snapshot taken above.
                    DoOutEncryption(requestSoapMessage);
                    strXmlReqTeilVerschluesselt = (string)requestSoapMessage.OuterXml.Clone();
                }
            }
            else
            {
                strXmlReqTeilSigniert = (string)requestSoapMessage.OuterXml.Clone();
                strXmlReqTeilVerschluesselt = (string)requestSoapMessage.OuterXml.Clone();
            }

            // Both request files are written before sending, so they exist even when the HTTP call
            // throws.
            WriteToArchive("archive/OutSigned_" + archiveMsgId + ".xml", strXmlReqTeilSigniert);
            WriteToArchive("archive/OutEncrypted_" + archiveMsgId + ".xml", strXmlReqTeilVerschluesselt);

            // GLRequest receives the signed-only text, not the encrypted text that actually goes
            // over the wire.
            AALGlobal.GLRequest = strXmlReqTeilSigniert;
            AALGlobal.GLRequestXMLNurSign = strXmlReqTeilSigniert;
            AALGlobal.GLRequestXMLVerschluesselt = strXmlReqTeilVerschluesselt;

            var request = new HttpRequestMessage(HttpMethod.Post, GetUrl())
            {
                Content = new StringContent(requestSoapMessage.OuterXml, Encoding.UTF8, "text/xml")
            };

            request.Headers.CacheControl = new CacheControlHeaderValue { NoCache = true };
            request.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("text/xml"));

            SoapMessage responseSoapMessage;
            var httpClientHandler = new HttpClientHandler();

            // A new client is made per call, and disposing it also disposes the handler created
            // above.
            using (var httpClient = new HttpClient(httpClientHandler))
            {
                httpClient.BaseAddress = new Uri(GetUrl());
                // The HTTP status code is not inspected. Whatever body arrives is parsed as SOAP,
                // and faults are detected later from its content by TestSoapFault.
                responseSoapMessage = SoapMessage.CreateFromString(await (await httpClient.SendAsync(request).ConfigureAwait(false)).Content.ReadAsStringAsync());
            }

            // The raw reply is archived before any decryption or checks, so it is kept even if
            // they throw.
            WriteToArchive("archive/InEncrypted_" + archiveMsgId + ".xml", (string)responseSoapMessage.OuterXml.Clone());
            AALGlobal.GLResponse = (string)responseSoapMessage.OuterXml.Clone();

            string strResultXML="";
            if (doSign | doEncrypt)
            {
                if (doEncrypt)
                {
                    // The do-while always decrypts at least once, and DoInDecrypt throws when no
                    // EncryptedData is present, so an unencrypted reply fails here. The loop
                    // repeats while the decrypted body still holds EncryptedData, each pass using
                    // up one EncryptedKey.
                    do
                    {
                        DoInDecrypt(responseSoapMessage, doSua ? UidCertificate : ClientCertificate);
                    } while (IsEncrypted(responseSoapMessage));
                }

                // Captured after decryption but before verification; this is the text archived as
                // InSigned and left in GLResponse.
                strResultXML = (string)responseSoapMessage.OuterXml.Clone();

                if (doSign)
                {
                    // The signature is checked before the timestamp; either check throws
                    // MessageSecurityException, and the reply is then not returned.
                    DoInSignature(responseSoapMessage);
                    DoInTimestamp(responseSoapMessage);
                }
            }
            else
            {
                strResultXML = (string)responseSoapMessage.OuterXml.Clone();
            }
                
            WriteToArchive("archive/InSigned_" + archiveMsgId + ".xml", strResultXML);
            AALGlobal.GLResponse = strResultXML;

            // Runs last, so when the flags are set a fault reply must also decrypt and verify
            // before it can surface as a FaultException.
            TestSoapFault(responseSoapMessage, GetUtils().GetXmlNamespaceManager(responseSoapMessage));

            return responseSoapMessage;
        }

        /// <summary>
        /// Same flow as the overload above, but the URL comes from the settings and nothing is
        /// written to the archive. The request is sent only for the PIV procedure (reporting to the distributor). For any other
        /// procedure nothing is posted, and the method returns null after filling the request
        /// globals.
        /// </summary>
        public async Task<SoapMessage> Invoke(XmlDocument xmlDocument, bool doSign, bool doEncrypt, bool doSua, AOTransStrukELMEinstellungen pELMEinstellungen)
        {
            // The envelope is built and secured exactly as in the archiving overload, but no
            // directory or files are touched.
            SoapMessage requestSoapMessage = new SoapMessage();

            XmlElement bodyElement = requestSoapMessage.SoapBody;
            XmlAttribute idAttribute = requestSoapMessage.CreateAttribute("Id");
            idAttribute.Value = "BD-" + System.Guid.NewGuid().ToString();
            bodyElement.Attributes.Append(idAttribute);
            XmlNode xmlNodesImported = requestSoapMessage.ImportNode(xmlDocument.DocumentElement, true);
            bodyElement.AppendChild(xmlNodesImported);

            string strXmlReqTeilSigniert;
            string strXmlReqTeilVerschluesselt = "";

            if (doSign | doEncrypt)
            {
                DoSecurityHeader(requestSoapMessage);

                if (doSign)
                {
                    DoOutTimestamp(requestSoapMessage);
                    DoOutSignature(requestSoapMessage);

                    if (doSua)
                    {
                        DoOutSua(requestSoapMessage);
                    }
                }

                strXmlReqTeilSigniert = (string)requestSoapMessage.OuterXml.Clone();

                if (doEncrypt)
                {
                    DoOutEncryption(requestSoapMessage);
                    strXmlReqTeilVerschluesselt = (string)requestSoapMessage.OuterXml.Clone();
                }
            }
            else
            {
                strXmlReqTeilSigniert = (string)requestSoapMessage.OuterXml.Clone();
                strXmlReqTeilVerschluesselt = (string)requestSoapMessage.OuterXml.Clone();
            }

            AALGlobal.GLRequest = strXmlReqTeilSigniert;
            AALGlobal.GLRequestXMLNurSign = strXmlReqTeilSigniert;
            AALGlobal.GLRequestXMLVerschluesselt = strXmlReqTeilVerschluesselt;

            // The distributor URL comes from the settings object and must be absolute, since it
            // also becomes the client's BaseAddress.
            var request = new HttpRequestMessage(HttpMethod.Post, pELMEinstellungen.URLDistributor)
            {
                Content = new StringContent(requestSoapMessage.OuterXml, Encoding.UTF8, "text/xml")
            };

            request.Headers.CacheControl = new CacheControlHeaderValue { NoCache = true };
            request.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("text/xml"));

            // Stays null for every procedure other than PIV, so callers must check for null before
            // using the result.
            SoapMessage responseSoapMessage = null;
            if (pELMEinstellungen.ELMVerfahren == AOTransStrukELMEinstellungen.AALStrukELMVerfahren.PIV)
            {
                var httpClientHandler = new HttpClientHandler();

                using (var httpClient = new HttpClient(httpClientHandler))
                {
                    httpClient.BaseAddress = new Uri(pELMEinstellungen.URLDistributor);
                    responseSoapMessage = SoapMessage.CreateFromString(await (await httpClient.SendAsync(request).ConfigureAwait(false)).Content.ReadAsStringAsync());
                }

                // Overwritten below with the decrypted text once processing succeeds; if a check
                // throws, the raw reply remains here.
                AALGlobal.GLResponse = (string)responseSoapMessage.OuterXml.Clone();
                string strResultXML;

                if (doSign | doEncrypt)
                {
                    if (doEncrypt)
                    {
                        // Same decrypt loop as in the first overload: at least one pass, which
                        // throws if the reply is not encrypted.
                        do
                        {
                            DoInDecrypt(responseSoapMessage, doSua ? UidCertificate : ClientCertificate);
                        } while (IsEncrypted(responseSoapMessage));
                    }

                    strResultXML = (string)responseSoapMessage.OuterXml.Clone();

                    if (doSign)
                    {
                        DoInSignature(responseSoapMessage);
                        DoInTimestamp(responseSoapMessage);
                    }
                }
                else
                {
                    strResultXML = (string)responseSoapMessage.OuterXml.Clone();
                }

                AALGlobal.GLResponse = strResultXML;
                TestSoapFault(responseSoapMessage, GetUtils().GetXmlNamespaceManager(responseSoapMessage));
            }            
            return responseSoapMessage;
        }

        /// <summary>
        /// Only an EncryptedData directly under Body counts; encrypted elements deeper in the body
        /// are not detected.
        /// </summary>
        private bool IsEncrypted(SoapMessage message)
        {
            XmlNode encryptedData = message.SelectSingleNode("/soap:Envelope/soap:Body/e:EncryptedData",
                GetUtils().GetXmlNamespaceManager(message));
            return encryptedData != null;
        }

        /// <summary>
        /// Overwrites an existing file of the same name; the parent folder must already exist.
        /// </summary>
        private void WriteToArchive(string filename, string text)
        {
            StreamWriter writer = new StreamWriter(filename);
            writer.Write(text);
            writer.Close();
        }

        /// <summary>
        /// Appends one Security element to the header. With mustUnderstand set to 1, the receiver
        /// is told it must process this header.
        /// </summary>
        private void DoSecurityHeader(SoapMessage message)
        {
            XmlElement securityHeaderElement = message.SoapHead;
            XmlElement securityElement = securityHeaderElement.OwnerDocument.CreateElement("wsse","Security",
                "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            securityHeaderElement.AppendChild(securityElement);
            XmlAttribute attribute = securityElement.OwnerDocument.CreateAttribute(
                "soap", "mustUnderstand", "http://schemas.xmlsoap.org/soap/envelope/");
            attribute.Value = "1";
            securityElement.Attributes.Append(attribute);
        }

        /// <summary>
        /// Requires the Security element from DoSecurityHeader. Created and Expires use local time
        /// with its offset; Expires is Created plus 15 minutes, though the clock is read twice.
        /// </summary>
        private void DoOutTimestamp(SoapMessage message)
        {
            XmlNode securityElement = message.SoapHead
                .GetElementsByTagName("Security", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd").Item(0);
            XmlElement timestampElement = securityElement.OwnerDocument.CreateElement(
                "wsu", "Timestamp", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
            XmlAttribute idAttribute = timestampElement.OwnerDocument.CreateAttribute(
                "wsu", "Id", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
            idAttribute.Value = "TS-" + System.Guid.NewGuid().ToString();
            timestampElement.Attributes.Append(idAttribute);
            XmlElement createdElement = message.SoapHead.OwnerDocument.CreateElement(
                "wsu", "Created", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
            // The colons are escaped so they stay literal whatever time separator the current
            // culture uses; zzz writes the offset as, for example, +01:00.
            createdElement.InnerText = DateTime.Now.ToString(@"yyyy-MM-ddTHH\:mm\:ss.fffzzz");
            timestampElement.AppendChild(createdElement);
            XmlElement expiresElement = message.SoapHead.OwnerDocument.CreateElement(
                "wsu", "Expires", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
            expiresElement.InnerText = DateTime.Now.AddMinutes(15).ToString(@"yyyy-MM-ddTHH\:mm\:ss.fffzzz");
            timestampElement.AppendChild(expiresElement);
            securityElement.AppendChild(timestampElement);
        }

        private void DoOutSignature(SoapMessage message)
        {
            SignSoapMessage(message, ClientCertificate);
        }

        private void DoOutSua(SoapMessage message)
        {
            SignSoapMessage(message, UidCertificate);
        }

        /// <summary>
        /// Inserts a BinarySecurityToken holding the certificate and, right after it, a Signature
        /// over the first Timestamp and the Body. The signature uses RSA-SHA1 and exclusive
        /// canonicalisation, and the certificate must carry a private key.
        /// </summary>
        private void SignSoapMessage(SoapMessage message, X509Certificate2 signatureKeyPair)
        {
            XmlNode securityElement = message.SoapHead
                .GetElementsByTagName("Security", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd").Item(0);

            SignedXml signedXml = new CustomIdSignedXml(message);
            signedXml.SigningKey = signatureKeyPair.PrivateKey;
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;

            // The token's wsu:Id is what the SecurityTokenReference inside KeyInfo points to, via
            // "#" plus this value.
            string bstId = "BST-" + System.Guid.NewGuid().ToString();

            XmlElement binarySecurityElement = message.CreateElement(
                "wsse", "BinarySecurityToken", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            XmlAttribute attributeValueType = message.CreateAttribute("ValueType");
            attributeValueType.Value = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3";
            binarySecurityElement.Attributes.Append(attributeValueType);
            XmlAttribute attributeEncodingType = message.CreateAttribute("EncodingType");
            attributeEncodingType.Value = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";
            binarySecurityElement.Attributes.Append(attributeEncodingType);
            XmlAttribute attributeId = message.CreateAttribute(
                "wsu", "Id", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
            attributeId.Value = bstId;
            binarySecurityElement.Attributes.Append(attributeId);
            XmlText clientCertificateText = message.CreateTextNode(
                Convert.ToBase64String(signatureKeyPair.Export(X509ContentType.Cert)));
            binarySecurityElement.AppendChild(clientCertificateText);

            // Placed first in Security; the signature is then inserted directly after it, so every
            // call adds a token-signature pair at the front.
            securityElement.InsertBefore(binarySecurityElement, securityElement.FirstChild);

            XmlElement securityTokenReferenceElement = message.CreateElement(
                "wsse", "SecurityTokenReference", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            XmlElement securityTokenReferenceReferenceElement = message.CreateElement(
                "wsse", "Reference", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            XmlAttribute securityTokenReferenceUriAttribute = message.CreateAttribute("URI");
            securityTokenReferenceUriAttribute.Value = "#" + bstId;
            securityTokenReferenceReferenceElement.Attributes.Append(securityTokenReferenceUriAttribute);
            XmlAttribute securityTokenReferenceValueTypeAttribute = message.CreateAttribute("ValueType");
            securityTokenReferenceValueTypeAttribute.Value = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3";
            securityTokenReferenceReferenceElement.Attributes.Append(securityTokenReferenceValueTypeAttribute);
            securityTokenReferenceElement.AppendChild(securityTokenReferenceReferenceElement);

            // KeyInfo carries only a reference to the token rather than the certificate itself, so
            // the receiver resolves the token by its Id.
            KeyInfoClause keyInfoClause = new KeyInfoNode(securityTokenReferenceElement);
            signedXml.KeyInfo.AddClause(keyInfoClause);

            Reference timestampReference = new Reference();
            timestampReference.AddTransform(new XmlDsigExcC14NTransform());
            // Takes the first Timestamp in the whole message. Any attribute with local name Id
            // matches, whatever its namespace, and if several match the last one wins.
            XmlAttributeCollection timestampAttributes = message.GetElementsByTagName(
                "Timestamp", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd").Item(0).Attributes;
            for (int i = 0; i < timestampAttributes.Count; i++)
            {
                XmlAttribute timestampAttribute = timestampAttributes[i];
                if (timestampAttribute.LocalName.Equals("Id"))
                {
                    timestampReference.Uri = "#" + timestampAttribute.Value;
                }
            }

            Reference bodyReference = new Reference();
            bodyReference.AddTransform(new XmlDsigExcC14NTransform());
            XmlAttributeCollection bodyAttributes = message.SoapBody.Attributes;
            // The body's Id is unqualified, unlike the Timestamp's wsu:Id, which is why only the
            // local name is compared.
            for (int i = 0; i < bodyAttributes.Count; i++)
            {
                XmlAttribute bodyAttribute = bodyAttributes[i];
                if (bodyAttribute.LocalName.Equals("Id"))
                {
                    bodyReference.Uri = "#" + bodyAttribute.Value;
                }
            }

            signedXml.AddReference(timestampReference);
            signedXml.AddReference(bodyReference);

            // Digests are taken over the current document, so anything changed in the timestamp or
            // body after this point breaks verification.
            signedXml.ComputeSignature();

            XmlElement signatureElement = signedXml.GetXml();

            // GetXml returns an element owned by another document, so it is imported before being
            // inserted into this message.
            securityElement.InsertAfter(message.ImportNode(signatureElement, true), binarySecurityElement);
        }

        /// <summary>
        /// Encrypts only the children of Body, so the Body element and its Id remain in clear. The
        /// session key is wrapped for ServerCertificate and placed first in the Security header,
        /// ahead of any signature elements.
        /// </summary>
        private void DoOutEncryption(SoapMessage message)
        {
            XmlNode securityElement = message.SoapHead
                .GetElementsByTagName("Security", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd").Item(0);

            string encryptedDataId = "ED-" + System.Guid.NewGuid().ToString();
            XmlElement bodyElement = (XmlElement)message.DocumentElement.GetElementsByTagName(
                "Body", "http://schemas.xmlsoap.org/soap/envelope/")[0];

            // AesManaged creates a fresh random key and IV, so each message gets its own 256-bit
            // session key.
            AesManaged aes = new AesManaged();
            aes.KeySize = 256;
            aes.Mode = CipherMode.CBC;

            EncryptedXml encryptedXml = new EncryptedXml(message);
            // Passing true encrypts the element's content rather than the element itself;
            // EncryptedXml puts the IV in front of the ciphertext.
            byte[] encryptedData = encryptedXml.EncryptData(bodyElement, aes, true);

            EncryptedData encryptedDataShell = new EncryptedData();
            encryptedDataShell.Id = encryptedDataId;
            // The Content type tells the receiver that the decrypted bytes replace Body's
            // children, which matches the ReplaceElement call at the end.
            encryptedDataShell.Type = EncryptedXml.XmlEncElementContentUrl;
            encryptedDataShell.EncryptionMethod = new EncryptionMethod("http://www.w3.org/2001/04/xmlenc#aes256-cbc");
            encryptedDataShell.CipherData.CipherValue = encryptedData;

            EncryptedKey encryptedKeyShell = new EncryptedKey();
            // Passing true selects RSA-OAEP padding, which matches the rsa-oaep-mgf1p method URI
            // declared below.
            byte[] encryptedKey = EncryptedXml.EncryptKey(aes.Key, (RSA)ServerCertificate.PublicKey.Key, true);

            encryptedKeyShell.CipherData = new CipherData(encryptedKey);
            encryptedKeyShell.EncryptionMethod = new EncryptionMethod("http://www.w3.org/2001/04/xmlenc#rsa-oaep-mgf1p");
            encryptedKeyShell.KeyInfo = new KeyInfo();

            XmlElement securityTokenReferenceElement = message.CreateElement(
                "wsse", "SecurityTokenReference", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            XmlElement keyIdentifierElement = message.CreateElement(
                "wsse", "KeyIdentifier", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            securityTokenReferenceElement.AppendChild(keyIdentifierElement);

            XmlAttribute valueTypeAttribute = message.CreateAttribute("ValueType");
            valueTypeAttribute.Value = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509SubjectKeyIdentifier";
            keyIdentifierElement.Attributes.Append(valueTypeAttribute);
            XmlAttribute encodingTypeAttribute = message.CreateAttribute("EncodingType");
            encodingTypeAttribute.Value = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";
            keyIdentifierElement.Attributes.Append(encodingTypeAttribute);

            // If the certificate has no subject key identifier extension, one is computed from its
            // public key. The first two bytes of the raw DER value are the octet string tag and
            // length, so a 20-byte identifier is stored as 22 bytes and reduced back to 20.
            byte[] publicKeyIdentifier = (((X509SubjectKeyIdentifierExtension)ServerCertificate.Extensions["2.5.29.14"])
                ?? new X509SubjectKeyIdentifierExtension(ServerCertificate.PublicKey, false)).RawData.Skip(2).ToArray();

            XmlText publicKeyIdentifierText = message.CreateTextNode(Convert.ToBase64String(publicKeyIdentifier));
            keyIdentifierElement.AppendChild(publicKeyIdentifierText);

            KeyInfoNode keyInfoNode = new KeyInfoNode(securityTokenReferenceElement);
            encryptedKeyShell.KeyInfo.AddClause(keyInfoNode);
            
            // The reference list links this key to the EncryptedData through the "ED-" id assigned
            // above.
            DataReference dataReference = new DataReference(encryptedDataId);
            encryptedKeyShell.ReferenceList.Add(dataReference);

            XmlNode encryptedKeyInSoapMessage = message.ImportNode(encryptedKeyShell.GetXml(), true);
            securityElement.PrependChild(encryptedKeyInSoapMessage);

            // Passing true replaces only Body's children with the EncryptedData element, keeping
            // the Body element itself.
            EncryptedXml.ReplaceElement(bodyElement, encryptedDataShell, true);
        }

        private byte[] GetRandomData(int length)
        {
            // Fills an array of the requested length with cryptographically random bytes; a length
            // of zero gives an empty array.
            using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
            {
                byte[] data = new byte[length];
                random.GetBytes(data);
                return data;
            }
        }

        /// <summary>
        /// Finds the EncryptedKey whose Id matches the reference in the body's KeyInfo. If there is
        /// no match, a MessageSecurityException is thrown.
        /// </summary>
        private void DoInDecrypt(SoapMessage message, X509Certificate2 signatureKeyPair)
        {
            XmlNamespaceManager namespaceManager = GetUtils().GetXmlNamespaceManager(message);

            XmlNode encryptedData = message.SelectSingleNode("/soap:Envelope/soap:Body/e:EncryptedData", namespaceManager);

            if (encryptedData != null)
            {
                // The body's EncryptedData names its key through a SecurityTokenReference URI such
                // as "#EK-1". The first character is always cut off, so the lookup below searches
                // for "EK-1".
                string encryptedKeyId = message.SelectSingleNode(
                    "/soap:Envelope/soap:Body/e:EncryptedData/ds:KeyInfo/wsse:SecurityTokenReference/wsse:Reference", namespaceManager)
                    .Attributes.GetNamedItem("URI").InnerText;

                encryptedKeyId = encryptedKeyId.Substring(1);
                XmlNode encryptedKey = null;
                XmlNodeList encryptedKeyCandidates = message.SelectNodes(
                    "/soap:Envelope/soap:Header/wsse:Security/e:EncryptedKey", namespaceManager);
                foreach (XmlNode candidate in encryptedKeyCandidates)
                {
                    // Only the unqualified Id attribute is compared, and the first matching
                    // EncryptedKey is used.
                    XmlAttribute candidateId = candidate.Attributes?["Id"];
                    if (candidateId != null && candidateId.Value == encryptedKeyId)
                    {
                        encryptedKey = candidate;
                        break;
                    }
                }
                if (encryptedKey == null)
                {
                    throw new MessageSecurityException("Encrypted key for decryption not found!");
                }
                // When the key's KeyInfo holds X509Data, its grandparent (for a
                // KeyInfo/SecurityTokenReference/X509Data layout, the KeyInfo) is emptied of
                // children and attributes and given X509Data back as its only child. This makes
                // the key info load as a plain X509Data clause.
                XmlNode x509Data = encryptedKey.SelectSingleNode(".//ds:X509Data", namespaceManager);
                if (x509Data != null)
                {
                    XmlNode securityTokenReference = x509Data.ParentNode.ParentNode;
                    securityTokenReference.RemoveAll();
                    securityTokenReference.AppendChild(x509Data);
                }

                EncryptedKey encryptionKey = new EncryptedKey();
                encryptionKey.LoadXml((XmlElement)encryptedKey);

                EncryptedXmlExt encryptedXml = new EncryptedXmlExt(message);
                byte[] keyBytes = encryptedXml.DecryptEncryptedKey(encryptionKey);

                // The supplied certificate is offered as an extra candidate only if the first
                // attempt yields no key; if the second attempt also yields null, decryption is
                // abandoned.
                X509Certificate2Collection extraStore = new X509Certificate2Collection(signatureKeyPair);
                if (keyBytes == null)
                {
                    keyBytes = encryptedXml.DecryptEncryptedKeyFromKnownCertificates(encryptionKey, extraStore);
                    if (keyBytes == null)
                    {
                        throw new MessageSecurityException("Certificate key for decryption not found!");
                    }
                }

                EncryptedData encryptedContent = new EncryptedData();
                encryptedContent.LoadXml((XmlElement)encryptedData);
                string keyAlgorithm = encryptedContent.EncryptionMethod.KeyAlgorithm;

                SymmetricAlgorithm symmetricKey;
                // The cipher is chosen by substring of the algorithm URI: "...xmlenc#aes256-cbc"
                // contains "aes" and selects AES, and "...xmlenc#tripledes-cbc" selects TripleDES.
                // Key length follows keyBytes.
                if (keyAlgorithm.Contains("aes"))
                {
                    symmetricKey = SymmetricAlgorithm.Create("AES");
                }
                else if (keyAlgorithm.Contains("tripledes"))
                {
                    symmetricKey = SymmetricAlgorithm.Create("TripleDES");
                }
                else
                {
                    throw new Exception("Illegal encryption algorithm");
                }
                symmetricKey.Key = keyBytes;

                // DecryptData takes the IV from the front of the cipher value, matching how
                // DoOutEncryption writes it.
                byte[] decryptedData = encryptedXml.DecryptData(encryptedContent, symmetricKey);
                // The EncryptedData element is replaced by the decrypted nodes, which may
                // themselves contain another EncryptedData for the next loop pass.
                encryptedXml.ReplaceData((XmlElement)encryptedData, decryptedData);

                XmlNode securityHeaderNode = message.SelectSingleNode("/soap:Envelope/soap:Header/wsse:Security", namespaceManager);
                // Removing the used key leaves only unused keys for a later pass. A ReferenceList
                // inside the EncryptedKey goes with it; only a top-level one under Security is
                // removed separately.
                securityHeaderNode.RemoveChild(encryptedKey);
                XmlNode referenceList = message.SelectSingleNode(
                    "/soap:Envelope/soap:Header/wsse:Security/e:ReferenceList", namespaceManager);
                if (referenceList != null)
                {
                    securityHeaderNode.RemoveChild(referenceList);
                }
            }
            else
            {
                throw new MessageSecurityException("Encryption was missing!");
            }
        }

        /// <summary>
        /// Checks only the first Signature in document order. Its key is resolved from the
        /// referenced BinarySecurityToken, and the reply is accepted only if that token is exactly
        /// ServerCertificate.
        /// </summary>
        private void DoInSignature(SoapMessage message)
        {
            XmlNodeList signatureElements = message.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#");
            XmlNodeList binarySecurityTokenElements = message.GetElementsByTagName(
                "BinarySecurityToken", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");

            SignedXml signedXml = new CustomIdSignedXml(message);

            if (signatureElements == null || signatureElements.Count == 0)
            {
                throw new MessageSecurityException("Signing signature was missing!");
            }

            signedXml.LoadXml((XmlElement)signatureElements[0]);

            X509Certificate2 signingCertificate = null;
            // KeyInfo clauses that are not raw XML nodes, or not a wsse SecurityTokenReference,
            // are skipped. If no clause yields a certificate, the check after the loop throws.
            var keyInfoNodesEnumerator = signedXml.KeyInfo.GetEnumerator();
            while (keyInfoNodesEnumerator.MoveNext())
            {
                KeyInfoNode keyInfoNode = keyInfoNodesEnumerator.Current as KeyInfoNode;
                if (keyInfoNode != null)
                {
                    XmlElement currentElement = keyInfoNode.Value;

                    if (currentElement.LocalName.Equals("SecurityTokenReference")
                        && currentElement.NamespaceURI.Equals(
                        "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd"))
                    {
                        XmlNodeList references = currentElement.GetElementsByTagName(
                            "Reference", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
                        if (references.Count == 0)
                        {
                            throw new MessageSecurityException("No signature found!");
                        }
                        // A leading "#" is removed only when present, so both "#BST-1" and "BST-1"
                        // find the token whose wsu:Id is "BST-1".
                        string id = ((XmlElement)references[0]).GetAttribute("URI");
                        if (id.StartsWith("#"))
                        {
                            id = id.Substring(1);
                        }

                        IEnumerator tokenEnumerator = binarySecurityTokenElements.GetEnumerator();
                        while (tokenEnumerator.MoveNext())
                        {
                            XmlElement tokenElement = tokenEnumerator.Current as XmlElement;
                            if (tokenElement != null)
                            {
                                string attributeId = tokenElement.GetAttribute(
                                   "Id", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
                                if (id.Equals(attributeId))
                                {
                                    signingCertificate = new X509Certificate2(Convert.FromBase64String(tokenElement.InnerText));

                                    KeyInfoX509Data x509Data = new KeyInfoX509Data(signingCertificate);
                                    KeyInfo x509KeyInfo = new KeyInfo();
                                    x509KeyInfo.AddClause(x509Data);
                                    // KeyInfo is replaced with the token's certificate so that
                                    // CheckSignature without arguments verifies against that
                                    // certificate's public key.
                                    signedXml.KeyInfo = x509KeyInfo;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (signingCertificate == null)
            {
                throw new MessageSecurityException("No signature found!");
            }

            if (!signedXml.CheckSignature())
            {
                throw new MessageSecurityException("Signing signature was not okay!");
            }

            X509Chain chain = new X509Chain();
            // ServerCertificate is supplied as an extra store so a chain can be built from it even
            // if it is not installed locally.
            chain.ChainPolicy.ExtraStore.Add(ServerCertificate);
            chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllFlags;
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;

            if (!chain.Build(signingCertificate))
            {
                throw new MessageSecurityException("Invalid certificate used for signature!");
            }

            // The deciding check: the signing certificate's thumbprint must equal
            // ServerCertificate's, so any other certificate is rejected even if its chain builds.
            if (signingCertificate.Thumbprint == null || !signingCertificate.Thumbprint.Equals(ServerCertificate.Thumbprint))
            {
                throw new MessageSecurityException("Invalid certificate used for signature!");
            }
        }

        /// <summary>
        /// A reply with no Timestamp passes silently. Each Timestamp present must not have expired,
        /// and its Created value must lie between five minutes in the past and one minute in the
        /// future.
        /// </summary>
        private static void DoInTimestamp(SoapMessage message)
        {
            int lifeSpanSeconds = 300; // 5 minutes max
            int maxTimeDriftSeconds = 60; // 1 minute max

            XmlNodeList timestampElements = message.GetElementsByTagName(
                "Timestamp", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");

            if (timestampElements == null || timestampElements.Count == 0)
            {
                return;
            }

            for (int i = 0; i < timestampElements.Count; i++)
            {
                XmlNode timestampElement = timestampElements[i];
                // DateTime.Parse converts a value carrying an offset to local time, so the
                // comparisons with DateTime.Now are made in local time.
                DateTime expires = DateTime.Parse(timestampElement.SelectSingleNode("*[local-name()='Expires']").InnerText);
                if (expires.CompareTo(DateTime.Now) == -1)
                {
                    throw new MessageSecurityException("The message timestamp has expired");
                }
                DateTime created = DateTime.Parse(timestampElement.SelectSingleNode("*[local-name()='Created']").InnerText);
                long createdInTicks = created.Ticks;
                long boundaryMinimumInTicks = new DateTime(DateTime.Now.Ticks).AddSeconds(-1 * lifeSpanSeconds).Ticks;
                long boundaryMaximumInTicks = new DateTime(DateTime.Now.Ticks).AddSeconds(maxTimeDriftSeconds).Ticks;

                // Example with now at 12:00:00: Created 11:56:00 or 12:00:30 passes, while
                // 11:54:00 (more than 300 seconds old) or 12:01:30 (more than 60 seconds ahead)
                // throws.
                if (createdInTicks < boundaryMinimumInTicks || createdInTicks > boundaryMaximumInTicks)
                {
                    throw new MessageSecurityException("The message timestamp is out of range");
                }
            }
        }

        /// <summary>
        /// Throws a FaultException only when the fault mentions faultcode or faultstring and names
        /// none of the three listed fault types. Faults naming those types are returned to the
        /// caller unchanged. Overriding classes may replace this check.
        /// </summary>
        protected virtual void TestSoapFault(XmlNode xmlNode, XmlNamespaceManager xmlNamespaceManager)
        {
            XmlNode faultNode = xmlNode.SelectSingleNode("/soap:Envelope/soap:Body/soap:Fault", xmlNamespaceManager);
            if (faultNode != null)
            {
                string faultContent = faultNode.InnerXml;

                bool faultCodeFound = faultContent.Contains("faultcode") || faultContent.Contains("faultstring");
                bool errorCodeFoundInFaultCode = faultContent.Contains("SalaryDeclarationFault")
                    || faultContent.Contains("IncidentDeclarationFault") || faultContent.Contains("OrganizationAuthenticationFault");

                if (faultCodeFound && !errorCodeFoundInFaultCode)
                {
                    // The XPath names have no prefix, so they match only faultcode and faultstring
                    // children in no namespace.
                    string faultCodeString = faultNode.SelectSingleNode("faultcode").InnerXml;
                    FaultReason faultReason = new FaultReason(faultNode.SelectSingleNode("faultstring").InnerXml);
                    FaultCode faultCode = new FaultCode(faultCodeString);
                    throw new FaultException(faultReason, faultCode, "");
                }
            }
        }
    }
}
