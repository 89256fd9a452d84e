/*
 * Tests the salary-declaration transmitter for two schema versions against a local distributor
 * server, which each test instance starts on a free loopback port. The server gets the service
 * certificate with its key and only the public part of the client certificate. The ELM settings
 * passed to every call hold the mirror pair. Declarations are written as XML and turned into
 * request objects through the version's Utils class. They then go through ping, interoperability
 * check, declaration, status and result calls in the order a job needs. Other tests make the
 * server send faulty replies, or answer from a bare listener, and check the exception the
 * transmitter raises.
 */
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Security;
using System.Xml;
using Brirelio.Transmitter._20130514;
using ElmDistributor;
using GalneLor.Global;
using Xunit;
using R13 = Brirelio.Transmitter._20130514.Reference;
using R20 = Brirelio.Transmitter._20200220.Reference;
using Brirelio.Transmitter._20200220;

namespace GalneLor.Tests;

/// <summary>
/// The transmitter (Brirelio.Transmitter*) against the distributor stand-in, driven the way GalneLor.Lohn's AOLOELM / AOLOELMV5_1 call it:
/// certificates and settings from the ELM configuration, the declaration read from its XML with Utils20xx.GetType.
/// </summary>
public sealed class TransmitterTests : IDisposable
{
    /// <summary>
    /// Each certificate is self-signed and holds its private key. xUnit builds a new instance for
    /// every test, so each test gets fresh keys and a fresh server.
    /// </summary>
    private readonly X509Certificate2 client = MakeCertificate("CN=GalneLor test client");
    private readonly X509Certificate2 service = MakeCertificate("CN=Distributor test service");
    private readonly DistributorServer server;
    /// <summary>
    /// Per-instance ELM settings: a test may change the URL or the procedure without touching other
    /// tests.
    /// </summary>
    private readonly AOTransStrukELMEinstellungen settings;

    public TransmitterTests()
    {
        // The server holds the service key but knows only the public part of the client
        // certificate.
        server = new DistributorServer($"http://127.0.0.1:{FreePort()}/elm/", service, PublicOnly(client));
        server.Start();
        // The transmitter side gets the mirror pair: the client certificate with its key and the
        // service certificate without it.
        settings = new AOTransStrukELMEinstellungen
        {
            URLDistributor = server.Url,
            MonitoringID = "TEST-MONITOR",
            ClientCertification = client,
            ServiceCertification = PublicOnly(service),
        };
    }

    /// <summary>
    /// Stops the server so its listener and port are released after each test.
    /// </summary>
    public void Dispose() => server.Dispose();

    private static X509Certificate2 MakeCertificate(string subject)
    {
        using RSA rsa = RSA.Create(2048);
        // A 2048-bit RSA key signed with SHA-256 and PKCS#1 padding. The subject key identifier
        // extension is computed from the request's public key.
        CertificateRequest request = new CertificateRequest(subject, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
        using X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(30));
        // Exporting to PKCS#12 and loading it again gives a certificate that owns its private key
        // apart from the disposed RSA object and the disposed CreateSelfSigned result. The key is
        // marked exportable.
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null, X509KeyStorageFlags.Exportable);
    }

    /// <summary>
    /// Exports only the DER certificate, so the copy carries no private key.
    /// </summary>
    private static X509Certificate2 PublicOnly(X509Certificate2 certificate)
        => X509CertificateLoader.LoadCertificate(certificate.Export(X509ContentType.Cert));

    private static int FreePort()
    {
        // Port 0 lets the system pick an unused loopback port. The listener is stopped at once and
        // only the number is kept.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static XmlDocument Xml(string text)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(text);
        return document;
    }

    /// <summary>
    /// A new transmitter for each call, given both certificates from the settings.
    /// </summary>
    private BrirelioTransmitter20130514 Transmitter13() => new BrirelioTransmitter20130514
    {
        ClientCertificate = settings.ClientCertification,
        ServerCertificate = settings.ServiceCertification,
    };

    /// <summary>
    /// Declaration13 places each element in one of these 2013 schema namespaces.
    /// </summary>
    private const string Sdst13 = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes";
    private const string Sdc13 = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer";

    private const string Sd13 = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration";

    /// <summary>A declaration of Muster AG with one person living in Zurich, to the AHV office AGO_K1 (released by
    /// the user), the accident insurer AGO_K2 and the tax offices (processed by the distributor alone).</summary>
    private static XmlDocument Declaration13(bool withStaff = true) => Xml(
        $"<DeclareSalary xmlns='{Sdst13}'><RequestContext xmlns='{Sdc13}'><CompanyName><HR-RC-Name xmlns='{Sd13}'>Muster AG</HR-RC-Name></CompanyName>"
        + $"<TransmissionDate>{DateTime.Now:yyyy-MM-ddTHH:mm:ss}</TransmissionDate><RequestID>R1</RequestID><LanguageCode>de</LanguageCode></RequestContext>"
        + $"<Job xmlns='{Sdc13}'><Addressees><AHV-AVS institutionIDRef='AGO_K1'><ProcessByDistributor>false</ProcessByDistributor></AHV-AVS>"
        + "<UVG-LAA institutionIDRef='AGO_K2'><ProcessByDistributor>true</ProcessByDistributor></UVG-LAA><Tax><ProcessByDistributor>true</ProcessByDistributor></Tax></Addressees></Job>"
        + $"<SalaryDeclaration xmlns='{Sdc13}'><Company xmlns='{Sd13}'>"
        + (withStaff ? "<Staff><Person><Particulars><Lastname>Muster</Lastname><Firstname>Anna</Firstname><ResidenceCanton>ZH</ResidenceCanton></Particulars>"
            + "<TaxSalaries><TaxSalary /></TaxSalaries></Person></Staff>" : "")
        + "</Company></SalaryDeclaration></DeclareSalary>");

    /// <summary>
    /// Copies key and password onto the identification of the wanted domain and wraps it. With null
    /// credentials both stay null.
    /// </summary>
    private static GalneLor.Lohn.Version_4.DomainIdentificationType Domain13(GalneLor.Lohn.Version_4.RequestIdentificationBaseType identification, GalneLor.Lohn.Version_4.CredentialsType credentials)
    {
        identification.Key = credentials?.Key;
        identification.Password = credentials?.Password;
        return new GalneLor.Lohn.Version_4.DomainIdentificationType { Item = identification };
    }

    [Fact]
    public void Version4_PingInteroperabilityDeclareStatusReleaseAndResult()
    {
        // The same timestamp goes into ping and check. The server clock must lie within one minute
        // either way of it.
        DateTime now = DateTime.Now;
        R13.PingResponse ping = Transmitter13().Ping(new R13.PingRequest(now), settings);
        Assert.InRange((ping.SystemDateTime - now).TotalMinutes, -1, 1);

        // The second operand is settings.IOPOperand2 + 1. The expected sum 999000000001.00 and
        // difference 998999999999.00 show that it comes to 1 with these settings.
        R13.CheckInteroperabilityResponse interoperability = Transmitter13().CheckInteroperability(
            new R13.CheckInteroperabilityRequest("ÄÖÜ äöü", 999000000000.00m, settings.IOPOperand2 + 1, now, settings.MonitoringID), settings);
        Assert.True(interoperability.UmlautStringIsCorrect && interoperability.FirstOperandIsCorrect);
        // The server lowercases the string: "ÄÖÜ äöü" comes back as "äöü äöü" and is still counted
        // correct.
        Assert.Equal("äöü äöü", interoperability.UmlautString);
        Assert.Equal(999000000001.00m, interoperability.AdditionResult);
        Assert.Equal(998999999999.00m, interoperability.SubtractionResult);

        // The declaration as GalneLor.Lohn stores it, read back with Utils20130514 and sent under the configured monitoring ID.
        R13.DeclareSalaryRequest declaration = new Utils20130514().GetType<R13.DeclareSalaryRequest>(Declaration13());
        // The XML holds no monitoring ID, so it is set after GetType. The assertion below finds it
        // in the first message the server recorded.
        declaration.RequestContext.MonitoringID = settings.MonitoringID;
        R13.DeclareSalaryResponse declared = Transmitter13().DeclareSalary(declaration, settings);
        Assert.False(string.IsNullOrEmpty(declared.JobKey));
        Assert.Equal("TEST-MONITOR", server.Received[0].SelectSingleNode("//*[local-name()='MonitoringID']").InnerText);

        // The job moves on: its addressees in progress, then finished, the AHV office with the completion the user
        // has to release, the accident insurer with its result only, the tax office of the person's canton with
        // its count of salary certificates.
        declaration.RequestContext.RequestID = Guid.NewGuid().ToString();
        // Status requests reuse the request context with a fresh request ID, which the reply must
        // echo.
        R13.GetStatusFromDeclareSalaryRequest statusRequest = new R13.GetStatusFromDeclareSalaryRequest(declaration.RequestContext, declared.JobKey);
        // The server answers the first status call with the job in progress and the next with it
        // finished, so these two calls must come in this order.
        R13.GetStatusFromDeclareSalaryResponse inProgress = Transmitter13().GetStatusFromDeclareSalary(statusRequest, settings);
        Assert.False(inProgress.JobFinished);
        GalneLor.Lohn.Version_4.JobStateType state = Assert.IsType<GalneLor.Lohn.Version_4.PlausibleNotificationsType>(inProgress.PlausibilityState.Item).JobState;
        Assert.Equal(R13.ItemChoiceType2.Processing, Assert.Single(state.AHVAVS).ItemElementName);
        Assert.Equal(declaration.RequestContext.RequestID, inProgress.ResponseContext.RequestID);

        state = ((GalneLor.Lohn.Version_4.PlausibleNotificationsType)Transmitter13().GetStatusFromDeclareSalary(statusRequest, settings).PlausibilityState.Item).JobState;
        GalneLor.Lohn.Version_4.WorkingStateMultiType ahvState = Assert.Single(state.AHVAVS);
        Assert.Equal(("AGO_K1", R13.ItemChoiceType2.Success), (ahvState.institutionIDRef, ahvState.ItemElementName));
        // The completion holds the release URL, which contains the job key, and the credentials
        // used both for the release and for the result queries.
        GalneLor.Lohn.Version_4.CompletionAndResultType completion = ((GalneLor.Lohn.Version_4.SuccessResponseType)ahvState.Item).CompletionAndResult;
        Assert.Contains(declared.JobKey, completion.Completion.Url);
        GalneLor.Lohn.Version_4.SuccessResponseType uvgState = (GalneLor.Lohn.Version_4.SuccessResponseType)Assert.Single(state.UVGLAA).Item;
        Assert.Null(uvgState.CompletionAndResult);
        // The AHV completion and the UVG result carry the same key, so one set of credentials
        // serves every domain query below.
        Assert.Equal(completion.Credentials.Key, uvgState.Result.Credentials.Key);
        GalneLor.Lohn.Version_4.TaxWorkingStateType taxState = Assert.Single(state.Tax);
        Assert.Equal(R13.CantonAndEXType.ZH, taxState.canton);
        // One person in canton ZH with one TaxSalary element gives a count of one salary tag.
        Assert.Equal(1u, ((GalneLor.Lohn.Version_4.TaxStateSuccessType)taxState.Item).ProcessFinished.NumberOfTaxSalaryTags);

        // The result of each domain: AHV needs the release first, UVG is there, KTG was not declared.
        GalneLor.Lohn.Version_4.AHVAVSSalaryResultType Ahv() => (GalneLor.Lohn.Version_4.AHVAVSSalaryResultType)Transmitter13().GetResultFromDeclareSalary(new R13.GetResultFromDeclareSalaryRequest(
            declaration.RequestContext, Domain13(new GalneLor.Lohn.Version_4.AHVAVSIdentificationType(), completion.Credentials)), settings).SalaryResult.Item;
        // Ahv() queries the AHV result with the completion credentials. Before the release, it
        // reports the missing release.
        Assert.Equal(R13.ItemChoiceType4.CompletionReleaseIsMissing, Ahv().ItemElementName);
        using (HttpClient browser = new HttpClient())
        {
            // Wrong credentials on the release URL get 403 and leave the job unreleased. The right
            // key and password release it.
            Assert.Equal(System.Net.HttpStatusCode.Forbidden, browser.GetAsync(completion.Completion.Url + "?key=x&password=y").Result.StatusCode);
            Assert.True(browser.GetAsync($"{completion.Completion.Url}?key={completion.Credentials.Key}&password={completion.Credentials.Password}").Result.IsSuccessStatusCode);
        }
        // After the release the same query succeeds, and its success item still carries the
        // completion with the job's URL.
        GalneLor.Lohn.Version_4.AHVAVSSalaryResultType ahv = Ahv();
        Assert.Equal(R13.ItemChoiceType4.Success, ahv.ItemElementName);
        Assert.Contains(declared.JobKey, ((GalneLor.Lohn.Version_4.AHVAVSSuccessType)ahv.Item).Items.OfType<GalneLor.Lohn.Version_4.CompletionAndResultType>().Single().Completion.Url);
        // Result() sends the same query for any domain identification and returns the untyped
        // item, so each domain's result type can be asserted.
        object Result(GalneLor.Lohn.Version_4.RequestIdentificationBaseType identification) => Transmitter13().GetResultFromDeclareSalary(
            new R13.GetResultFromDeclareSalaryRequest(declaration.RequestContext, Domain13(identification, completion.Credentials)), settings).SalaryResult.Item;
        Assert.Equal(R13.ItemChoiceType5.Success, Assert.IsType<GalneLor.Lohn.Version_4.UVGLAASalaryResultType>(Result(new GalneLor.Lohn.Version_4.UVGLAAIdentificationType())).ItemElementName);
        // KTG was not among the addressees, so its result is NotSupported. The enum value is
        // compared by name.
        Assert.Equal("NotSupported", Assert.IsType<GalneLor.Lohn.Version_4.KTGAMCSalaryResultType>(Result(new GalneLor.Lohn.Version_4.KTGAMCIdentificationType())).ItemElementName.ToString());
    }

    // The distributor refuses a declaration without staff or company (the transmitter raises its fault), and
    // reports a first operand other than the agreed one.
    [Fact]
    public void EmptyDeclarationRefused_WrongFirstOperandReported()
    {
        // withStaff false leaves an empty Company element.
        R13.DeclareSalaryRequest declaration = new Utils20130514().GetType<R13.DeclareSalaryRequest>(Declaration13(withStaff: false));
        // The transmitter's faults arrive wrapped in an AggregateException, with the SOAP fault as
        // its InnerException.
        AggregateException refused = Assert.Throws<AggregateException>(() => Transmitter13().DeclareSalary(declaration, settings));
        Assert.Contains("no staff", Assert.IsType<System.ServiceModel.FaultException>(refused.InnerException).Message);
        // With Company removed, the server reports the missing company instead of the missing
        // staff.
        declaration.SalaryDeclaration.Company = null;
        refused = Assert.Throws<AggregateException>(() => Transmitter13().DeclareSalary(declaration, settings));
        Assert.Contains("no company", refused.InnerException.Message);

        // 1234.56 is not the agreed first operand, so the check reports it wrong while the call
        // itself succeeds.
        R13.CheckInteroperabilityResponse interoperability = Transmitter13().CheckInteroperability(
            new R13.CheckInteroperabilityRequest("ÄÖÜ", 1234.56m, 1m, DateTime.Now, settings.MonitoringID), settings);
        Assert.False(interoperability.FirstOperandIsCorrect);
    }

    [Fact]
    public void Version5_PingInteroperabilityDeclareStatusAndResult()
    {
        // The 2020 transmitter takes the test's client certificate directly; the settings hold the
        // same one.
        BrirelioTransmitter20200220 transmitter = new BrirelioTransmitter20200220 { ClientCertificate = client, ServerCertificate = settings.ServiceCertification };
        DateTime now = DateTime.Now;
        // The 2020 schema sends a user agent with every ping and check request.
        R20.UserAgentType agent = new R20.UserAgentType { Producer = "GalneLor AG", Name = "GalneLor Lohn", Version = "1.3.6", StandardVersion = 5.0m, Certificate = "9999.99" };
        R20.PingResponse ping = transmitter.Ping(new R20.PingRequest(agent, now, settings.MonitoringID), settings);
        Assert.InRange((ping.SystemDateTime - now).TotalMinutes, -1, 1);

        R20.CheckInteroperabilityResponse interoperability = transmitter.CheckInteroperability(
            new R20.CheckInteroperabilityRequest(agent, "Ü-Test", 10m, 2m, now, settings.MonitoringID), settings);
        // 10 + 2 = 12 and 10 − 2 = 8, and the umlaut string comes back lowercased.
        Assert.Equal((true, "ü-test", 12m, 8m), (interoperability.UmlautStringIsCorrect, interoperability.UmlautString, interoperability.AdditionResult, interoperability.SubtractionResult));

        const string Sdc20 = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer";
        // In this schema RequestID lives in the common namespace, not the container namespace.
        R20.DeclareSalaryRequest declaration = new Utils20200220().GetType<R20.DeclareSalaryRequest>(Xml(
            "<DeclareSalary xmlns='http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes'>"
            + $"<RequestContext xmlns='{Sdc20}'><RequestID xmlns='http://www.brirelio.ch/schema/common/20200220/Common'>R2</RequestID></RequestContext>"
            + $"<Job xmlns='{Sdc20}'><Addressees><AHV-AVS institutionIDRef='AGO_K1'><ProcessByDistributor>true</ProcessByDistributor></AHV-AVS></Addressees></Job>"
            + $"<SalaryDeclaration xmlns='{Sdc20}'><Company xmlns='http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration'><Staff><Person><EmployeeNumber>1</EmployeeNumber></Person></Staff></Company></SalaryDeclaration></DeclareSalary>"));
        declaration.RequestContext.MonitoringID = settings.MonitoringID;
        R20.DeclareSalaryResponse declared = transmitter.DeclareSalary(declaration, settings);
        Assert.False(string.IsNullOrEmpty(declared.JobKey));

        R20.GetStatusFromDeclareSalaryRequest statusRequest = new R20.GetStatusFromDeclareSalaryRequest(declaration.RequestContext, declared.JobKey);
        // First status call: in progress. Second: finished, as in the 2013 flow.
        Assert.False(transmitter.GetStatusFromDeclareSalary(statusRequest, settings).JobFinished);
        R20.GetStatusFromDeclareSalaryResponse status = transmitter.GetStatusFromDeclareSalary(statusRequest, settings);
        Assert.True(status.JobFinished);
        GalneLor.Lohn.Version_5_1.WorkingStateMultiType ahvState = Assert.Single(((GalneLor.Lohn.Version_5_1.PlausibleNotificationsType)status.PlausibilityState.Item).JobState.AHVAVS);
        // Here AHV is processed by the distributor, so the success item holds a result whose
        // credentials open the result query.
        GalneLor.Lohn.Version_5_1.CredentialsType credentials = ((GalneLor.Lohn.Version_5_1.SuccessResponseType)ahvState.Item).Result.Credentials;

        R20.GetResultFromDeclareSalaryResponse result = transmitter.GetResultFromDeclareSalary(new R20.GetResultFromDeclareSalaryRequest(
            declaration.RequestContext, new GalneLor.Lohn.Version_5_1.DomainIdentificationType { Item = new GalneLor.Lohn.Version_5_1.AHVAVSIdentificationType { Key = credentials.Key, Password = credentials.Password } }), settings);
        GalneLor.Lohn.Version_5_1.AHVAVSSalaryResultType ahv = Assert.IsType<GalneLor.Lohn.Version_5_1.AHVAVSSalaryResultType>(result.SalaryResult.Item);
        Assert.Contains(declared.JobKey, ((GalneLor.Lohn.Version_5_1.AHVAVSSuccessType)ahv.Item).Items.OfType<GalneLor.Lohn.Version_5_1.CompletionAndResultType>().Single().Completion.Url);
    }

    [Fact]
    public void RepliesWithBrokenSignatureOrOldTimestampAreRefused()
    {
        // The server corrupts its reply signature. The transmitter refuses the reply with a
        // MessageSecurityException carrying exactly this message.
        server.BreakReplySignature = true;
        AggregateException broken = Assert.Throws<AggregateException>(() => Transmitter13().Ping(new R13.PingRequest(DateTime.Now), settings));
        Assert.Equal("Signing signature was not okay!", Assert.IsType<MessageSecurityException>(broken.InnerException).Message);

        server.BreakReplySignature = false;
        // With a valid signature but a timestamp six minutes old, the reply is refused too.
        server.ReplyTimestampAge = TimeSpan.FromMinutes(6);
        AggregateException old = Assert.Throws<AggregateException>(() => Transmitter13().Ping(new R13.PingRequest(DateTime.Now), settings));
        Assert.IsType<MessageSecurityException>(old.InnerException);
    }

    // A reply whose encrypted body names a key that its header does not hold ends with the transmission error,
    // instead of trying the same body again and again.
    [Fact]
    public void ReplyWithUnknownEncryptedKeyEndsWithTransmissionError()
    {
        using HttpListener distributor = new HttpListener();
        // The settings now point at a bare listener on a new free port instead of the server. The
        // change stays within this test instance.
        settings.URLDistributor = $"http://127.0.0.1:{FreePort()}/elm/";
        distributor.Prefixes.Add(settings.URLDistributor);
        distributor.Start();
        // The listener answers exactly one request with a fixed envelope: its header holds key
        // EK-1, while the body's key reference points at EK-2.
        _ = Task.Run(async () =>
        {
            HttpListenerContext context = await distributor.GetContextAsync();
            byte[] reply = System.Text.Encoding.UTF8.GetBytes("<soap:Envelope xmlns:soap='http://schemas.xmlsoap.org/soap/envelope/' xmlns:e='http://www.w3.org/2001/04/xmlenc#'"
                + " xmlns:wsse='http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd'><soap:Header><wsse:Security><e:EncryptedKey Id='EK-1' /></wsse:Security></soap:Header>"
                + "<soap:Body><e:EncryptedData><ds:KeyInfo xmlns:ds='http://www.w3.org/2000/09/xmldsig#'><wsse:SecurityTokenReference><wsse:Reference URI='#EK-2' /></wsse:SecurityTokenReference></ds:KeyInfo>"
                + "</e:EncryptedData></soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml";
            await context.Response.OutputStream.WriteAsync(reply);
            context.Response.Close();
        });

        // The ping runs on its own task, so a transmitter that keeps retrying the reply cannot
        // block the test.
        Task<R13.PingResponse> ping = Task.Run(() => Transmitter13().Ping(new R13.PingRequest(DateTime.Now), settings));
        // If the ping has not ended within ten seconds, WhenAny returns the delay task and the
        // assertion fails.
        Assert.Same(ping, Task.WhenAny(ping, Task.Delay(TimeSpan.FromSeconds(10))).Result);
        // Task.Run wraps the transmitter's own AggregateException in another one, hence the two
        // levels of unwrapping.
        AggregateException refused = Assert.IsType<AggregateException>(ping.Exception.InnerException);
        Assert.Equal("Encrypted key for decryption not found!", Assert.IsType<MessageSecurityException>(refused.InnerException).Message);
    }

    [Fact]
    public void OnlyThePersonalProcedureReachesTheDistributor()
    {
        // Under the EIV procedure the transmitter returns null, and the server records no request.
        settings.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.EIV;
        Assert.Null(Transmitter13().Ping(new R13.PingRequest(DateTime.Now), settings));
        Assert.Empty(server.Received);
    }
}
