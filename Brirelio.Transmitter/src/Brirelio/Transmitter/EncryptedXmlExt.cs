/*
 * Extends EncryptedXml so an EncryptedKey can be unwrapped with the private keys of a certificate
 * collection the caller supplies. DecryptEncryptedKeyFromKnownCertificates walks the key's KeyInfo
 * clauses in order, and the first usable clause decides the result. That clause can be a named key
 * in keyNameMapping, each certificate's RSA key, a RetrievalMethod reference resolved in the
 * document given to the constructor, or a nested EncryptedKey. RetrievalMethod resolution is
 * counted in an instance field and refused beyond a fixed depth.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Brirelio.Transmitter
{
    public class EncryptedXmlExt : EncryptedXml
    {
        /// <summary>
        /// Depth limit for RetrievalMethod resolution: a counter value of 21 or more makes the
        /// lookup throw an XmlException.
        /// </summary>
        private const int XML_DSIG_SEARCH_DEPTH = 20;
        /// <summary>
        /// Table from key name to key object, read for KeyInfoName clauses. A value is expected to
        /// be a SymmetricAlgorithm or an RSA key; any other type fails the RSA cast.
        /// </summary>
        private readonly Hashtable keyNameMapping = new Hashtable(4);
        /// <summary>
        /// Number of RetrievalMethod resolutions in progress on this instance.
        /// </summary>
        private int xmlDsigSearchDepthCounter;
        private readonly XmlDocument document;
        private static volatile ResourceManager _resMgr;

        public EncryptedXmlExt(XmlDocument doc)
            : base(doc)
        {
            document = doc;
        }


        /// <summary>
        /// Returns the unwrapped key bytes, or null when the key has no KeyInfo, when no clause
        /// applies, or when every known certificate fails. Throws ArgumentNullException for a null
        /// key.
        /// </summary>
        public byte[] DecryptEncryptedKeyFromKnownCertificates(EncryptedKey encryptedKey, X509Certificate2Collection knownCertificate2Collection)
        {
            if (encryptedKey == null)
                throw new ArgumentNullException(nameof(encryptedKey));
            if (encryptedKey.KeyInfo == null)
                return null;

            IEnumerator keyInfoEnum = encryptedKey.KeyInfo.GetEnumerator();
            while (keyInfoEnum.MoveNext())
            {
                KeyInfoName kiName = keyInfoEnum.Current as KeyInfoName;
                if (kiName != null)
                {
                    object keyObject = keyNameMapping[kiName.Value];
                    // A name with no mapping here is looked up through the inherited key-name
                    // mapping, and the search ends there.
                    if (keyObject == null)
                        return base.DecryptEncryptedKey(encryptedKey);

                    if (keyObject is SymmetricAlgorithm symmetricKey)
                    {
                        return DecryptKey(encryptedKey.CipherData.CipherValue, symmetricKey);
                    }

                    // OAEP padding is used only when EncryptionMethod names the RSA-OAEP URI.
                    // Otherwise DecryptKey takes its PKCS#1 v1.5 path.
                    bool fOAEP = encryptedKey.EncryptionMethod != null && encryptedKey.EncryptionMethod.KeyAlgorithm == EncryptedXml.XmlEncRSAOAEPUrl;
                    return DecryptKey(encryptedKey.CipherData.CipherValue, (RSA)keyObject, fOAEP);
                }

                if (keyInfoEnum.Current is KeyInfoX509Data)
                {
                    // Each certificate with an RSA private key is tried in turn, without comparing
                    // it to the X509Data contents.
                    var certificate2Enumerator = knownCertificate2Collection.GetEnumerator();
                    while (certificate2Enumerator.MoveNext())
                    {
                        if (certificate2Enumerator.Current != null)
                        {
                            if (certificate2Enumerator.Current.PrivateKey is RSA key)
                            {
                                bool fOAEP = encryptedKey.EncryptionMethod != null && encryptedKey.EncryptionMethod.KeyAlgorithm == EncryptedXml.XmlEncRSAOAEPUrl;
                                // A CryptographicException means this certificate's key did not
                                // fit, so the next certificate is tried.
                                try
                                {
                                    return DecryptKey(encryptedKey.CipherData.CipherValue, key, fOAEP);
                                }
                                catch (CryptographicException)
                                {
                                }
                            }
                        }
                    }

                    // Once every certificate has failed, the loop ends and null is returned; later
                    // KeyInfo clauses are not examined.
                    break;
                }

                // A generic KeyInfoNode gets the same trial of each certificate's RSA key as
                // X509Data.
                if (keyInfoEnum.Current is KeyInfoNode)
                {
                    var certificate2Enumerator = knownCertificate2Collection.GetEnumerator();
                    while (certificate2Enumerator.MoveNext())
                    {
                        var key = certificate2Enumerator.Current?.PrivateKey as RSA;
                        if (key != null)
                        {
                            bool fOAEP = encryptedKey.EncryptionMethod != null && encryptedKey.EncryptionMethod.KeyAlgorithm == EncryptedXml.XmlEncRSAOAEPUrl;
                            try
                            {
                                return DecryptKey(encryptedKey.CipherData.CipherValue, key, fOAEP);
                            }
                            catch (CryptographicException)
                            {
                            }
                        }
                    }

                    break;
                }

                // A RetrievalMethod URI such as #k1 or #xpointer(id('k1')) names an EncryptedKey
                // elsewhere in the document. That element is loaded and then decrypted through the
                // inherited DecryptEncryptedKey.
                if (keyInfoEnum.Current is KeyInfoRetrievalMethod)
                {
                    // Resolve the element
                    string idref = ExtractIdFromLocalUri(((KeyInfoRetrievalMethod)keyInfoEnum.Current).Uri);
                    var ek = new EncryptedKey();

                    ek.LoadXml(GetIdElement(document, idref));
                    // Now decrypt the key
                    try
                    {
                        // The counter goes up before the limit check and down in finally, so it
                        // returns to its earlier value whether decryption succeeds or throws.
                        xmlDsigSearchDepthCounter++;
                        if (IsOverXmlDsigRecursionLimit())
                        {
                            throw new XmlException();
                        }
                        else
                        {
                            return DecryptEncryptedKey(ek);
                        }
                    }
                    finally
                    {
                        xmlDsigSearchDepthCounter--;
                    }
                }

                // A nested EncryptedKey is unwrapped first. Its bytes become the key of a
                // symmetric algorithm, which then decrypts this key's cipher value. A null result
                // moves on to the next clause.
                if (!(keyInfoEnum.Current is KeyInfoEncryptedKey kiEncryptedKey))
                    continue;

                var deref = DecryptEncryptedKey(kiEncryptedKey.EncryptedKey);
                if (deref == null)
                {
                    continue;
                }

                // CryptoConfig maps the outer EncryptionMethod's algorithm URI to an instance, so
                // EncryptionMethod must be present here.
                var symAlg = (SymmetricAlgorithm)CryptoConfig.CreateFromName(encryptedKey.EncryptionMethod.KeyAlgorithm);
                symAlg.Key = deref;
                return DecryptKey(encryptedKey.CipherData.CipherValue, symAlg);
            }

            return null;
        }

        private bool IsOverXmlDsigRecursionLimit()
        {
            return xmlDsigSearchDepthCounter > XML_DSIG_SEARCH_DEPTH;
        }

        /// <summary>
        /// Strips the leading # and, for the xpointer form, takes the text between id( and the
        /// first ), then drops any quotes. Example: #xpointer(id('abc')) gives foundPos 9 and
        /// closingPos 17, so the substring 'abc' yields abc. Plain #abc yields abc.
        /// </summary>
        private string ExtractIdFromLocalUri(string uri)
        {
            string idref = uri.Substring(1);
            if (!idref.StartsWith("xpointer(id(", StringComparison.Ordinal))
                return idref;

            int foundPos = idref.IndexOf("id(", StringComparison.Ordinal);
            int closingPos = idref.IndexOf(")", StringComparison.Ordinal);
            // Throws when there is no closing parenthesis, or when it comes before the id( prefix
            // ends.
            if (closingPos < 0 || closingPos < foundPos + 3)
                throw new CryptographicException(GetResourceString("Cryptography_Xml_InvalidReference"));

            return (idref.Substring(foundPos + 3, closingPos - foundPos - 3)
                .Replace("'", "")
                .Replace("\"", ""));
        }

        /// <summary>
        /// Creates the resource manager on the first call and reuses it on later calls.
        /// </summary>
        private static string GetResourceString(string key)
        {
            if (_resMgr == null)
                _resMgr = new ResourceManager("system.security", typeof(EncryptedXmlExt).Assembly);
            return _resMgr.GetString(key, null);
        }
    }
}
