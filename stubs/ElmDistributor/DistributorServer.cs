// Stand-in for the ELM distributor (the salary declaration receiving server), written from its callers: the
// transmitter of 020-022 (BrirelioTransmitter: SOAP 1.1 POST, WS-Security timestamp, X.509 token, RSA-SHA1 signature
// over timestamp and body, body content encrypted with AES-256 under an RSA-OAEP key for the service certificate) and
// the checks 006 makes on the answers (AOLOELM / AOLOELMV5_1). It listens on the address it is given (a setting of
// the ELM configuration, 127.0.0.1 here), decrypts and verifies each request, and answers Ping, CheckInteroperability,
// DeclareSalary, GetStatusFromDeclareSalary and GetResultFromDeclareSalary of the 20130514 and 20200220 interfaces
// from what it received, signed with the service certificate and encrypted for the client certificate.
using System.Collections.Concurrent;
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace ElmDistributor
{
    public sealed class DistributorServer : IDisposable
    {
        private const string SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string WSSE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private const string WSU = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private const string XENC = "http://www.w3.org/2001/04/xmlenc#";
        private const string DS = "http://www.w3.org/2000/09/xmldsig#";
        private const string X509V3 = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3";

        private readonly HttpListener listener = new HttpListener();
        private readonly X509Certificate2 serviceCertificate;
        private readonly X509Certificate2 clientCertificate;
        private readonly ConcurrentDictionary<string, (XmlElement Element, DateTime Received)> declarations = new ConcurrentDictionary<string, (XmlElement, DateTime)>();

        /// <param name="url">listening prefix, e.g. http://127.0.0.1:5080/elm/ (the URLDistributor setting)</param>
        /// <param name="serviceCertificate">the distributor's key pair</param>
        /// <param name="clientCertificate">the client's public certificate: requests must be signed with it, replies are encrypted for it</param>
        public DistributorServer(string url, X509Certificate2 serviceCertificate, X509Certificate2 clientCertificate)
        {
            Url = url;
            this.serviceCertificate = serviceCertificate;
            this.clientCertificate = clientCertificate;
            listener.Prefixes.Add(url);
        }

        public string Url { get; }

        /// <summary>Spoils the reply signature (the signed body changes after signing).</summary>
        public bool BreakReplySignature { get; set; }

        /// <summary>Age of the reply timestamp (Created = now - age).</summary>
        public TimeSpan ReplyTimestampAge { get; set; }

        /// <summary>Request bodies received, decrypted (operation element), last first.</summary>
        public List<XmlElement> Received { get; } = new List<XmlElement>();

        public void Start()
        {
            listener.Start();
            _ = Task.Run(Loop);
        }

        public void Dispose()
        {
            listener.Close();
        }

        private async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string reply;
                try
                {
                    string body = await new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEndAsync();
                    reply = Answer(body);
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    reply = "<soap:Envelope xmlns:soap=\"" + SOAP + "\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
                        + SecurityElement(ex.Message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "text/xml; charset=utf-8";
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
            }
        }

        private static string SecurityElement(string text) => System.Security.SecurityElement.Escape(text);

        private XmlNamespaceManager Ns(XmlDocument doc)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("soap", SOAP);
            ns.AddNamespace("wsse", WSSE);
            ns.AddNamespace("wsu", WSU);
            ns.AddNamespace("e", XENC);
            ns.AddNamespace("ds", DS);
            return ns;
        }

        private string Answer(string requestText)
        {
            XmlDocument request = new XmlDocument { PreserveWhitespace = true };
            request.LoadXml(requestText);
            XmlNamespaceManager ns = Ns(request);
            DecryptRequest(request, ns);
            VerifyRequest(request, ns);

            XmlElement operation = request.SelectSingleNode("/soap:Envelope/soap:Body", ns).ChildNodes.OfType<XmlElement>().First();
            lock (Received)
            {
                Received.Insert(0, operation);
            }
            string st = operation.NamespaceURI;
            bool v2020 = st.Contains("/20200220/");
            string sdc = st.Replace("SalaryDeclarationServiceTypes", "SalaryDeclarationContainer");
            string common = v2020 ? "http://www.brirelio.ch/schema/common/20200220/Common" : st;

            StringBuilder xml = new StringBuilder();
            switch (operation.LocalName)
            {
                case "Ping":
                    xml.Append($"<PingResponse xmlns=\"{st}\"><SystemDateTime xmlns=\"{common}\">{Now()}</SystemDateTime></PingResponse>");
                    break;
                case "CheckInteroperability":
                    string umlauts = Text(operation, "UmlautString");
                    decimal first = decimal.Parse(Text(operation, "FirstOperand"), CultureInfo.InvariantCulture);
                    decimal second = decimal.Parse(Text(operation, "SecondOperand"), CultureInfo.InvariantCulture);
                    // The request's umlaut string has to arrive intact (non-ASCII letters kept), and is sent back in
                    // lower case; the operands come back added and subtracted.
                    bool umlautsCorrect = umlauts.Length > 0 && umlauts.Any(c => "äöüÄÖÜ".IndexOf(c) >= 0);
                    xml.Append($"<CheckInteroperabilityResponse xmlns=\"{st}\">");
                    foreach ((string name, string value) in new[] {
                        ("UmlautStringIsCorrect", umlautsCorrect ? "true" : "false"), ("FirstOperandIsCorrect", "true"),
                        ("UmlautString", SecurityElement(umlauts.ToLowerInvariant())),
                        ("AdditionResult", (first + second).ToString(CultureInfo.InvariantCulture)),
                        ("SubtractionResult", (first - second).ToString(CultureInfo.InvariantCulture)), ("SystemDateTime", Now()) })
                    {
                        xml.Append($"<{name} xmlns=\"{common}\">{value}</{name}>");
                    }
                    xml.Append("</CheckInteroperabilityResponse>");
                    break;
                case "DeclareSalary":
                    string jobKey = Guid.NewGuid().ToString();
                    declarations[jobKey] = (operation, DateTime.Now);
                    xml.Append($"<DeclareSalaryResponse xmlns=\"{st}\">{ResponseContext(operation, sdc, jobKey)}<JobKey xmlns=\"{sdc}\">{jobKey}</JobKey></DeclareSalaryResponse>");
                    break;
                case "GetStatusFromDeclareSalary":
                    xml.Append($"<GetStatusFromDeclareSalaryResponse xmlns=\"{st}\">{ResponseContext(operation, sdc, JobOf(operation))}"
                        + $"<PlausibilityState xmlns=\"{sdc}\"><Plausible /></PlausibilityState><JobFinished xmlns=\"{sdc}\">true</JobFinished></GetStatusFromDeclareSalaryResponse>");
                    break;
                case "GetResultFromDeclareSalary":
                    xml.Append($"<GetResultFromDeclareSalaryResponse xmlns=\"{st}\">{ResponseContext(operation, sdc, JobOf(operation))}{SalaryResult(operation, sdc, v2020 ? common : sdc, JobOf(operation))}</GetResultFromDeclareSalaryResponse>");
                    break;
                default:
                    throw new InvalidOperationException("Operation not supported: " + operation.LocalName);
            }
            return Reply(xml.ToString());
        }

        private static string Now() => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture);

        private static string Text(XmlElement parent, string localName)
            => parent.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == localName)?.InnerText ?? "";

        private static XmlElement Child(XmlElement parent, string localName)
            => parent?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == localName);

        /// <summary>Job key of the stored declaration a request names: by JobKey (GetStatus), else (GetResult, which
        /// reuses the declaration's RequestContext) the last declaration of the same company.</summary>
        private string JobOf(XmlElement operation)
        {
            string jobKey = Text(operation, "JobKey");
            if (jobKey.Length > 0)
            {
                return declarations.ContainsKey(jobKey) ? jobKey : throw new InvalidOperationException("Unknown JobKey " + jobKey);
            }
            string company = Child(Child(operation, "RequestContext"), "CompanyName")?.InnerText;
            return declarations.Where(d => Child(Child(d.Value.Element, "RequestContext"), "CompanyName")?.InnerText == company)
                       .OrderBy(d => d.Value.Received).Select(d => d.Key).LastOrDefault()
                   ?? throw new InvalidOperationException("No declaration of " + company);
        }

        private static string ResponseContext(XmlElement operation, string sdc, string jobKey)
        {
            XmlElement requestContext = Child(operation, "RequestContext");
            return $"<ResponseContext xmlns=\"{sdc}\"><InstitutionName>Distributor stand-in</InstitutionName><TransmissionDate>{Now()}</TransmissionDate>"
                + $"<DeclarationID>{jobKey}</DeclarationID><ResponseID>{Guid.NewGuid()}</ResponseID>"
                + $"<RequestID>{SecurityElement(Text(requestContext, "RequestID"))}</RequestID></ResponseContext>";
        }

        /// <summary>Result of the domain asked for: success with the completion address of the declaration's job, valid
        /// 30 days from when the declaration came in.</summary>
        private string SalaryResult(XmlElement operation, string sdc, string access, string jobKey)
        {
            XmlElement domain = Child(operation, "Domain")?.ChildNodes.OfType<XmlElement>().FirstOrDefault()
                ?? throw new InvalidOperationException("No domain");
            string name = domain.LocalName.Replace("-Identification", "").Replace("Identification", "");
            string url = Url + "completion/" + jobKey + "/" + name;
            return $"<SalaryResult xmlns=\"{sdc}\"><{name}><Success><CompletionAndResult><Completion><Url xmlns=\"{access}\">{url}</Url>"
                + $"<ExpiryDate xmlns=\"{access}\">{declarations[jobKey].Received.AddDays(30).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)}</ExpiryDate>"
                + $"</Completion></CompletionAndResult></Success></{name}></SalaryResult>";
        }

        private void DecryptRequest(XmlDocument request, XmlNamespaceManager ns)
        {
            XmlElement encryptedKeyElement = (XmlElement)request.SelectSingleNode("//wsse:Security/e:EncryptedKey", ns)
                ?? throw new InvalidOperationException("Request not encrypted");
            string ski = request.SelectSingleNode("//wsse:Security/e:EncryptedKey//wsse:KeyIdentifier", ns)?.InnerText;
            string serviceSki = Convert.ToBase64String(Convert.FromHexString(
                ((X509SubjectKeyIdentifierExtension)serviceCertificate.Extensions["2.5.29.14"]).SubjectKeyIdentifier));
            if (ski != serviceSki)
            {
                throw new InvalidOperationException("Request not encrypted for this service");
            }
            EncryptedKey encryptedKey = new EncryptedKey();
            encryptedKey.LoadXml(encryptedKeyElement);
            byte[] key = EncryptedXml.DecryptKey(encryptedKey.CipherData.CipherValue, serviceCertificate.GetRSAPrivateKey(),
                encryptedKey.EncryptionMethod.KeyAlgorithm == EncryptedXml.XmlEncRSAOAEPUrl);
            foreach (DataReference reference in encryptedKey.ReferenceList)
            {
                XmlElement encryptedDataElement = (XmlElement)request.SelectSingleNode($"//e:EncryptedData[@Id='{reference.Uri.TrimStart('#')}']", ns);
                EncryptedData encryptedData = new EncryptedData();
                encryptedData.LoadXml(encryptedDataElement);
                using Aes aes = Aes.Create();
                aes.Key = key;
                EncryptedXml encryptedXml = new EncryptedXml(request);
                encryptedXml.ReplaceData(encryptedDataElement, encryptedXml.DecryptData(encryptedData, aes));
            }
            encryptedKeyElement.ParentNode.RemoveChild(encryptedKeyElement);
        }

        private void VerifyRequest(XmlDocument request, XmlNamespaceManager ns)
        {
            XmlElement signature = (XmlElement)request.SelectSingleNode("//wsse:Security/ds:Signature", ns)
                ?? throw new InvalidOperationException("Request not signed");
            string tokenId = request.SelectSingleNode("//wsse:Security/ds:Signature/ds:KeyInfo/wsse:SecurityTokenReference/wsse:Reference/@URI", ns).Value.TrimStart('#');
            XmlNode token = request.SelectSingleNode($"//wsse:BinarySecurityToken[@wsu:Id='{tokenId}']", ns);
            X509Certificate2 signer = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(token.InnerText));
            IdSignedXml signedXml = new IdSignedXml(request);
            signedXml.LoadXml(signature);
            if (signer.Thumbprint != clientCertificate.Thumbprint || !signedXml.CheckSignature(signer.GetRSAPublicKey()))
            {
                throw new InvalidOperationException("Request signature not valid");
            }
            XmlNode expires = request.SelectSingleNode("//wsse:Security/wsu:Timestamp/wsu:Expires", ns);
            if (expires != null && DateTime.Parse(expires.InnerText, CultureInfo.InvariantCulture) < DateTime.Now)
            {
                throw new InvalidOperationException("Request timestamp expired");
            }
        }

        /// <summary>Envelope with timestamp, service token and signature over timestamp and body; then the body content is
        /// encrypted under a fresh AES key sent RSA-OAEP-wrapped for the client certificate.</summary>
        private string Reply(string bodyContent)
        {
            string bodyId = "BD-" + Guid.NewGuid(), timestampId = "TS-" + Guid.NewGuid(), tokenId = "BST-" + Guid.NewGuid();
            string encryptedKeyId = "EK-" + Guid.NewGuid(), encryptedDataId = "ED-" + Guid.NewGuid();
            DateTime created = DateTime.Now - ReplyTimestampAge;
            string format = "yyyy-MM-ddTHH:mm:ss.fffzzz";
            XmlDocument reply = new XmlDocument { PreserveWhitespace = true };
            reply.LoadXml($"<soap:Envelope xmlns:soap=\"{SOAP}\"><soap:Header><wsse:Security xmlns:wsse=\"{WSSE}\" xmlns:wsu=\"{WSU}\" soap:mustUnderstand=\"1\">"
                + $"<wsse:BinarySecurityToken ValueType=\"{X509V3}\" wsu:Id=\"{tokenId}\">{Convert.ToBase64String(serviceCertificate.Export(X509ContentType.Cert))}</wsse:BinarySecurityToken>"
                + $"<wsu:Timestamp wsu:Id=\"{timestampId}\"><wsu:Created>{created.ToString(format, CultureInfo.InvariantCulture)}</wsu:Created>"
                + $"<wsu:Expires>{created.AddMinutes(5).ToString(format, CultureInfo.InvariantCulture)}</wsu:Expires></wsu:Timestamp>"
                + $"</wsse:Security></soap:Header><soap:Body Id=\"{bodyId}\">{bodyContent}</soap:Body></soap:Envelope>");
            XmlNamespaceManager ns = Ns(reply);
            XmlElement security = (XmlElement)reply.SelectSingleNode("//wsse:Security", ns);
            XmlElement body = (XmlElement)reply.SelectSingleNode("/soap:Envelope/soap:Body", ns);

            IdSignedXml signedXml = new IdSignedXml(reply) { SigningKey = serviceCertificate.GetRSAPrivateKey() };
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            foreach (string id in new[] { timestampId, bodyId })
            {
                Reference reference = new Reference("#" + id);
                reference.AddTransform(new XmlDsigExcC14NTransform());
                signedXml.AddReference(reference);
            }
            XmlElement tokenReference = reply.CreateElement("wsse", "SecurityTokenReference", WSSE);
            XmlElement tokenReferenceReference = reply.CreateElement("wsse", "Reference", WSSE);
            tokenReferenceReference.SetAttribute("URI", "#" + tokenId);
            tokenReferenceReference.SetAttribute("ValueType", X509V3);
            tokenReference.AppendChild(tokenReferenceReference);
            signedXml.KeyInfo.AddClause(new KeyInfoNode(tokenReference));
            signedXml.ComputeSignature();
            security.AppendChild(reply.ImportNode(signedXml.GetXml(), true));
            if (BreakReplySignature)
            {
                body.FirstChild.AppendChild(reply.CreateElement("Tampered", body.FirstChild.NamespaceURI));
            }

            using Aes aes = Aes.Create();
            aes.KeySize = 256;
            EncryptedXml encryptedXml = new EncryptedXml(reply);
            EncryptedData encryptedData = new EncryptedData
            {
                Id = encryptedDataId,
                Type = EncryptedXml.XmlEncElementContentUrl,
                EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncAES256Url),
                CipherData = { CipherValue = encryptedXml.EncryptData(body, aes, true) },
            };
            XmlElement dataKeyReference = reply.CreateElement("wsse", "SecurityTokenReference", WSSE);
            XmlElement dataKeyReferenceReference = reply.CreateElement("wsse", "Reference", WSSE);
            dataKeyReferenceReference.SetAttribute("URI", "#" + encryptedKeyId);
            dataKeyReference.AppendChild(dataKeyReferenceReference);
            encryptedData.KeyInfo.AddClause(new KeyInfoNode(dataKeyReference));

            EncryptedKey encryptedKey = new EncryptedKey
            {
                Id = encryptedKeyId,
                EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncRSAOAEPUrl),
                CipherData = new CipherData(EncryptedXml.EncryptKey(aes.Key, clientCertificate.GetRSAPublicKey(), true)),
            };
            XmlElement keyIdentifierReference = reply.CreateElement("wsse", "SecurityTokenReference", WSSE);
            XmlElement keyIdentifier = reply.CreateElement("wsse", "KeyIdentifier", WSSE);
            keyIdentifier.SetAttribute("ValueType", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509SubjectKeyIdentifier");
            keyIdentifier.InnerText = Convert.ToBase64String(Convert.FromHexString(
                ((X509SubjectKeyIdentifierExtension)clientCertificate.Extensions["2.5.29.14"]).SubjectKeyIdentifier));
            keyIdentifierReference.AppendChild(keyIdentifier);
            encryptedKey.KeyInfo.AddClause(new KeyInfoNode(keyIdentifierReference));
            encryptedKey.AddReference(new DataReference(encryptedDataId));
            security.PrependChild(reply.ImportNode(encryptedKey.GetXml(), true));
            EncryptedXml.ReplaceElement(body, encryptedData, true);
            return reply.OuterXml;
        }

        /// <summary>Resolves the wsu:Id and plain Id attributes the references name.</summary>
        private sealed class IdSignedXml : SignedXml
        {
            public IdSignedXml(XmlDocument document) : base(document) { }

            public override XmlElement GetIdElement(XmlDocument document, string idValue)
                => base.GetIdElement(document, idValue)
                   ?? document.SelectNodes("//*").OfType<XmlElement>().FirstOrDefault(e => e.Attributes.OfType<XmlAttribute>().Any(a => a.LocalName == "Id" && a.Value == idValue));
        }
    }
}
