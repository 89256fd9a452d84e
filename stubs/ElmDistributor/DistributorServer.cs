// Stand-in for the ELM distributor (the salary declaration receiving server), written from its callers: the
// transmitter of Brirelio.Transmitter* (BrirelioTransmitter: SOAP 1.1 POST, WS-Security timestamp, X.509 token, RSA-SHA1 signature
// over timestamp and body, body content encrypted with AES-256 under an RSA-OAEP key for the service certificate) and
// the checks GalneLor.Lohn makes on the answers (AOLOELM / AOLOELMV5_1). It listens on the address it is given (a setting of
// the ELM configuration, 127.0.0.1 here), decrypts and verifies each request, and answers Ping, CheckInteroperability,
// DeclareSalary, GetStatusFromDeclareSalary and GetResultFromDeclareSalary of the 20130514 and 20200220 interfaces
// from what it received, signed with the service certificate and encrypted for the client certificate: a declaration
// without company or staff is refused; the job state names the addressees of that declaration, in progress at the
// first status request and finished from the second on, where an addressee the distributor does not process alone
// needs the user's release (a GET on its completion address with the key and password of the status answer); the
// result of a domain follows from that (not declared, in progress, release missing, or success).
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
    /// <summary>
    /// An in-process HTTP server on the given prefix that plays the salary declaration distributor
    /// for tests. Each SOAP POST is decrypted with the service key, checked against the single
    /// client certificate and an unexpired timestamp, and logged in Received. It is then answered
    /// from declarations kept only in memory for the server's lifetime, and the reply is signed
    /// with the service key and encrypted for the client certificate. No real processing takes
    /// place. A job counts as finished once it has had a second status request. A domain that the
    /// distributor does not process alone succeeds only after a GET on its completion address with
    /// the key and password handed out. BreakReplySignature and ReplyTimestampAge spoil replies on
    /// purpose, so the client's checks can be tested.
    /// </summary>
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
        private readonly ConcurrentDictionary<string, Declaration> declarations = new ConcurrentDictionary<string, Declaration>();

        /// <summary>A declaration received: its request element, when it came, the status requests so far and the
        /// domains the user released.</summary>
        private sealed class Declaration
        {
            public XmlElement Element;
            public DateTime Received;
            public int StatusRequests;
            public readonly string Key = Guid.NewGuid().ToString("N"), Password = Guid.NewGuid().ToString("N").Substring(0, 12);
            public readonly ConcurrentDictionary<string, bool> Released = new ConcurrentDictionary<string, bool>();
            public bool Finished => StatusRequests > 1;

            /// <summary>The addressees of the job: element name, institution reference, whether the distributor
            /// processes it alone (else the user releases it).</summary>
            public IEnumerable<(string Name, string IdRef, bool ByDistributor)> Addressees
                => Child(Child(Element, "Job"), "Addressees")?.ChildNodes.OfType<XmlElement>()
                       .Select(a => (a.LocalName, a.GetAttribute("institutionIDRef"), Text(a, "ProcessByDistributor") == "true"))
                   ?? Enumerable.Empty<(string, string, bool)>();

            public IEnumerable<XmlElement> Persons
                => Child(Child(Child(Element, "SalaryDeclaration"), "Company"), "Staff")?.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "Person")
                   ?? Enumerable.Empty<XmlElement>();
        }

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
                    if (context.Request.HttpMethod == "GET")
                    {
                        context.Response.StatusCode = Release(context.Request.Url);
                        byte[] page = Encoding.UTF8.GetBytes(context.Response.StatusCode == 200 ? "Released." : "Not released: unknown job or wrong key.");
                        context.Response.ContentType = "text/plain; charset=utf-8";
                        await context.Response.OutputStream.WriteAsync(page);
                        context.Response.Close();
                        continue;
                    }
                    string body = await new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEndAsync();
                    reply = Answer(body, out int status);
                    context.Response.StatusCode = status;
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

        /// <summary>The user's release of a domain: GET completion/{jobKey}/{domain}?key=..&amp;password=.. with the
        /// credentials of the status answer; 200 when they match, else 403.</summary>
        private int Release(Uri url)
        {
            string[] parts = url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
            int at = Array.IndexOf(parts, "completion");
            System.Collections.Specialized.NameValueCollection query = System.Web.HttpUtility.ParseQueryString(url.Query);
            if (at < 0 || at + 2 >= parts.Length || !declarations.TryGetValue(parts[at + 1], out Declaration declaration)
                || query["key"] != declaration.Key || query["password"] != declaration.Password)
            {
                return 403;
            }
            declaration.Released[parts[at + 2]] = true;
            return 200;
        }

        private string Answer(string requestText, out int status)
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
            // Credentials and access addresses: in the common schema of 2020, in the container of 2013.
            string access = v2020 ? common : sdc;
            status = 200;

            StringBuilder xml = new StringBuilder();
            switch (operation.LocalName)
            {
                case "Ping":
                    xml.Append($"<PingResponse xmlns=\"{st}\"><SystemDateTime xmlns=\"{common}\">{Now()}</SystemDateTime></PingResponse>");
                    break;
                case "CheckInteroperability":
                    string umlauts = Text(operation, "UmlautString");
                    string firstText = Text(operation, "FirstOperand");
                    decimal first = decimal.Parse(firstText, CultureInfo.InvariantCulture);
                    decimal second = decimal.Parse(Text(operation, "SecondOperand"), CultureInfo.InvariantCulture);
                    // The request's umlaut string has to arrive intact (non-ASCII letters kept), and is sent back in
                    // lower case; the first operand is the agreed one, written with its two decimals; the operands
                    // come back added and subtracted.
                    bool umlautsCorrect = umlauts.Length > 0 && umlauts.Any(c => "äöüÄÖÜ".IndexOf(c) >= 0);
                    xml.Append($"<CheckInteroperabilityResponse xmlns=\"{st}\">");
                    foreach ((string name, string value) in new[] {
                        ("UmlautStringIsCorrect", umlautsCorrect ? "true" : "false"), ("FirstOperandIsCorrect", firstText == "999000000000.00" ? "true" : "false"),
                        ("UmlautString", SecurityElement(umlauts.ToLowerInvariant())),
                        ("AdditionResult", (first + second).ToString(CultureInfo.InvariantCulture)),
                        ("SubtractionResult", (first - second).ToString(CultureInfo.InvariantCulture)), ("SystemDateTime", Now()) })
                    {
                        xml.Append($"<{name} xmlns=\"{common}\">{value}</{name}>");
                    }
                    xml.Append("</CheckInteroperabilityResponse>");
                    break;
                case "DeclareSalary":
                    Declaration declaration = new Declaration { Element = operation, Received = DateTime.Now };
                    if (Child(Child(operation, "SalaryDeclaration"), "Company") == null || !declaration.Persons.Any())
                    {
                        status = 500;
                        return Reply("<soap:Fault xmlns:soap=\"" + SOAP + "\"><faultcode>Client</faultcode><faultstring>The declaration has no "
                            + (Child(Child(operation, "SalaryDeclaration"), "Company") == null ? "company" : "staff") + ": not accepted</faultstring></soap:Fault>");
                    }
                    string jobKey = Guid.NewGuid().ToString();
                    declarations[jobKey] = declaration;
                    xml.Append($"<DeclareSalaryResponse xmlns=\"{st}\">{ResponseContext(operation, sdc, jobKey)}<JobKey xmlns=\"{sdc}\">{jobKey}</JobKey></DeclareSalaryResponse>");
                    break;
                case "GetStatusFromDeclareSalary":
                    string statusJob = JobOf(operation);
                    Declaration stated = declarations[statusJob];
                    Interlocked.Increment(ref stated.StatusRequests);
                    xml.Append($"<GetStatusFromDeclareSalaryResponse xmlns=\"{st}\">{ResponseContext(operation, sdc, statusJob)}"
                        + $"<PlausibilityState xmlns=\"{sdc}\"><Plausible>{JobState(stated, statusJob, v2020, access)}</Plausible></PlausibilityState>"
                        + $"<JobFinished xmlns=\"{sdc}\">{(stated.Finished ? "true" : "false")}</JobFinished></GetStatusFromDeclareSalaryResponse>");
                    break;
                case "GetResultFromDeclareSalary":
                    xml.Append($"<GetResultFromDeclareSalaryResponse xmlns=\"{st}\">{ResponseContext(operation, sdc, JobOf(operation))}{SalaryResult(operation, sdc, access, JobOf(operation))}</GetResultFromDeclareSalaryResponse>");
                    break;
                default:
                    throw new InvalidOperationException("Operation not supported: " + operation.LocalName);
            }
            return Reply(xml.ToString());
        }

        private static string Now() => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture);

        private static string Text(XmlElement parent, string localName)
            => Child(parent, localName)?.InnerText ?? "";

        private static XmlElement Child(XmlElement parent, string localName)
            => parent?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == localName);

        /// <summary>Job key of the stored declaration a request names: by JobKey (GetStatus), else (GetResult, which
        /// reuses the declaration's RequestContext) by the key of the status answer its domain carries, else the last
        /// declaration of the same company.</summary>
        private string JobOf(XmlElement operation)
        {
            string jobKey = Text(operation, "JobKey");
            if (jobKey.Length > 0)
            {
                return declarations.ContainsKey(jobKey) ? jobKey : throw new InvalidOperationException("Unknown JobKey " + jobKey);
            }
            string key = Text(Child(operation, "Domain")?.ChildNodes.OfType<XmlElement>().FirstOrDefault(), "Key");
            if (key.Length > 0)
            {
                return declarations.Where(d => d.Value.Key == key).Select(d => d.Key).FirstOrDefault()
                       ?? throw new InvalidOperationException("Unknown key " + key);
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

        /// <summary>Job state of every addressee of the declaration (in the schema's order of its version): in
        /// progress, or finished with success; the tax offices one per residence canton of the persons with a tax
        /// salary, with their count.</summary>
        private string JobState(Declaration declaration, string jobKey, bool v2020, string common)
        {
            string[] order = v2020
                ? new[] { "AHV-AVS", "FAK-CAF", "UVG-LAA", "UVGZ-LAAC", "KTG-AMC", "BVG-LPP", "Tax", "TaxAtSource", "TaxCrossborder", "Statistic" }
                : new[] { "AHV-AVS", "UVG-LAA", "UVGZ-LAAC", "KTG-AMC", "BVG-LPP", "FAK-CAF", "Tax", "Statistic", "TaxAtSource" };
            const string responseState = "<ResponseState><Code>success</Code></ResponseState>";
            StringBuilder xml = new StringBuilder("<JobState>");
            foreach ((string name, string idRef, bool byDistributor) in declaration.Addressees.OrderBy(a => Array.IndexOf(order, a.Name)))
            {
                if (name == "Tax")
                {
                    foreach (IGrouping<string, XmlElement> canton in declaration.Persons.Where(p => Child(p, "TaxSalaries") != null)
                                 .GroupBy(p => Text(Child(p, "Particulars"), "ResidenceCanton")))
                    {
                        int salaries = canton.Sum(p => Child(p, "TaxSalaries").ChildNodes.OfType<XmlElement>().Count(e => e.LocalName == "TaxSalary"));
                        xml.Append($"<Tax canton=\"{canton.Key}\">" + (declaration.Finished
                            ? $"<Success>{responseState}<ProcessFinished><NumberOf-TaxAnnuity-Tags>0</NumberOf-TaxAnnuity-Tags><NumberOf-TaxSalary-Tags>{salaries}</NumberOf-TaxSalary-Tags></ProcessFinished></Success>"
                            : "<Processing />") + "</Tax>");
                    }
                    continue;
                }
                string attribute = idRef.Length > 0 ? $" institutionIDRef=\"{SecurityElement(idRef)}\"" : "";
                xml.Append($"<{name}{attribute}>" + (!declaration.Finished ? "<Processing />"
                    : $"<Success>{responseState}" + (byDistributor ? $"<Result>{Credentials(declaration, common)}</Result>" : Completion(declaration, jobKey, name, common)) + "</Success>")
                    + $"</{name}>");
            }
            return xml.Append("</JobState>").ToString();
        }

        private static string Credentials(Declaration declaration, string common)
            => $"<Credentials><Key xmlns=\"{common}\">{declaration.Key}</Key><Password xmlns=\"{common}\">{declaration.Password}</Password></Credentials>";

        /// <summary>Credentials and completion address of a domain of the job, valid 30 days from when the
        /// declaration came in.</summary>
        private string Completion(Declaration declaration, string jobKey, string domain, string common)
            => $"<CompletionAndResult>{Credentials(declaration, common)}<Completion><Url xmlns=\"{common}\">{Url}completion/{jobKey}/{domain}</Url>"
               + $"<ExpiryDate xmlns=\"{common}\">{declaration.Received.AddDays(30).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)}</ExpiryDate></Completion></CompletionAndResult>";

        /// <summary>Result of the domain asked for, from the declaration: not supported when it has no addressee of
        /// that domain, in progress until the job is finished, release missing until the user released a domain
        /// that needs it, else success (for tax at source up to the declaration's date, else with the completion).</summary>
        private string SalaryResult(XmlElement operation, string sdc, string common, string jobKey)
        {
            XmlElement domain = Child(operation, "Domain")?.ChildNodes.OfType<XmlElement>().FirstOrDefault()
                ?? throw new InvalidOperationException("No domain");
            string name = domain.LocalName.Replace("-Identification", "").Replace("Identification", "");
            Declaration declaration = declarations[jobKey];
            (string Name, string IdRef, bool ByDistributor)[] addressees = declaration.Addressees.Where(a => a.Name == name).ToArray();
            string state;
            if (addressees.Length == 0)
            {
                state = "<NotSupported />";
            }
            else if (!declaration.Finished)
            {
                state = "<Processing />";
            }
            else if (!addressees.All(a => a.ByDistributor) && !declaration.Released.ContainsKey(name))
            {
                state = "<CompletionReleaseIsMissing />";
            }
            else
            {
                state = "<Success>" + (name == "TaxAtSource"
                    ? $"<ChangesConsideredUpTo>{declaration.Received:yyyy-MM-dd}</ChangesConsideredUpTo>"
                    : Completion(declaration, jobKey, name, common)) + "</Success>";
            }
            return $"<SalaryResult xmlns=\"{sdc}\"><{name}>{state}</{name}></SalaryResult>";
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
