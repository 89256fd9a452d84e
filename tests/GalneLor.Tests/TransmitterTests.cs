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
/// The transmitter (020-022) against the distributor stand-in, driven the way 006's AOLOELM / AOLOELMV5_1 call it:
/// certificates and settings from the ELM configuration, the declaration read from its XML with Utils20xx.GetType.
/// </summary>
public sealed class TransmitterTests : IDisposable
{
    private readonly X509Certificate2 client = MakeCertificate("CN=GalneLor test client");
    private readonly X509Certificate2 service = MakeCertificate("CN=Distributor test service");
    private readonly DistributorServer server;
    private readonly AOTransStrukELMEinstellungen settings;

    public TransmitterTests()
    {
        server = new DistributorServer($"http://127.0.0.1:{FreePort()}/elm/", service, PublicOnly(client));
        server.Start();
        settings = new AOTransStrukELMEinstellungen
        {
            URLDistributor = server.Url,
            MonitoringID = "TEST-MONITOR",
            ClientCertification = client,
            ServiceCertification = PublicOnly(service),
        };
    }

    public void Dispose() => server.Dispose();

    private static X509Certificate2 MakeCertificate(string subject)
    {
        using RSA rsa = RSA.Create(2048);
        CertificateRequest request = new CertificateRequest(subject, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
        using X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(30));
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null, X509KeyStorageFlags.Exportable);
    }

    private static X509Certificate2 PublicOnly(X509Certificate2 certificate)
        => X509CertificateLoader.LoadCertificate(certificate.Export(X509ContentType.Cert));

    private static int FreePort()
    {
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

    private BrirelioTransmitter20130514 Transmitter13() => new BrirelioTransmitter20130514
    {
        ClientCertificate = settings.ClientCertification,
        ServerCertificate = settings.ServiceCertification,
    };

    private const string Sdst13 = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes";
    private const string Sdc13 = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer";

    [Fact]
    public void Version4_PingInteroperabilityDeclareStatusAndResult()
    {
        DateTime now = DateTime.Now;
        R13.PingResponse ping = Transmitter13().Ping(new R13.PingRequest(now), settings);
        Assert.InRange((ping.SystemDateTime - now).TotalMinutes, -1, 1);

        R13.CheckInteroperabilityResponse interoperability = Transmitter13().CheckInteroperability(
            new R13.CheckInteroperabilityRequest("ÄÖÜ äöü", 1234.56m, settings.IOPOperand2 + 1, now, settings.MonitoringID), settings);
        Assert.True(interoperability.UmlautStringIsCorrect && interoperability.FirstOperandIsCorrect);
        Assert.Equal("äöü äöü", interoperability.UmlautString);
        Assert.Equal(1235.56m, interoperability.AdditionResult);
        Assert.Equal(1233.56m, interoperability.SubtractionResult);

        // The declaration as 006 stores it, read back with Utils20130514 and sent under the configured monitoring ID.
        R13.DeclareSalaryRequest declaration = new Utils20130514().GetType<R13.DeclareSalaryRequest>(Xml(
            $"<DeclareSalary xmlns='{Sdst13}'><RequestContext xmlns='{Sdc13}'><CompanyName><HR-RC-Name xmlns='http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration'>Muster AG</HR-RC-Name></CompanyName>"
            + $"<TransmissionDate>{now:yyyy-MM-ddTHH:mm:ss}</TransmissionDate><RequestID>R1</RequestID><LanguageCode>de</LanguageCode></RequestContext>"
            + $"<Job xmlns='{Sdc13}' /><SalaryDeclaration xmlns='{Sdc13}' /></DeclareSalary>"));
        declaration.RequestContext.MonitoringID = settings.MonitoringID;
        R13.DeclareSalaryResponse declared = Transmitter13().DeclareSalary(declaration, settings);
        Assert.False(string.IsNullOrEmpty(declared.JobKey));
        Assert.Equal("TEST-MONITOR", server.Received[0].SelectSingleNode("//*[local-name()='MonitoringID']").InnerText);

        declaration.RequestContext.RequestID = Guid.NewGuid().ToString();
        R13.GetStatusFromDeclareSalaryResponse status = Transmitter13().GetStatusFromDeclareSalary(
            new R13.GetStatusFromDeclareSalaryRequest(declaration.RequestContext, declared.JobKey), settings);
        Assert.True(status.JobFinished);
        Assert.IsType<GalneLor.Lohn.Version_4.PlausibleNotificationsType>(status.PlausibilityState.Item);
        Assert.Equal(declaration.RequestContext.RequestID, status.ResponseContext.RequestID);

        R13.GetResultFromDeclareSalaryResponse result = Transmitter13().GetResultFromDeclareSalary(new R13.GetResultFromDeclareSalaryRequest(
            declaration.RequestContext, new GalneLor.Lohn.Version_4.DomainIdentificationType { Item = new GalneLor.Lohn.Version_4.AHVAVSIdentificationType() }), settings);
        GalneLor.Lohn.Version_4.AHVAVSSalaryResultType ahv = Assert.IsType<GalneLor.Lohn.Version_4.AHVAVSSalaryResultType>(result.SalaryResult.Item);
        Assert.Equal(R13.ItemChoiceType4.Success, ahv.ItemElementName);
        GalneLor.Lohn.Version_4.CompletionAndResultType completion = ((GalneLor.Lohn.Version_4.AHVAVSSuccessType)ahv.Item).Items.OfType<GalneLor.Lohn.Version_4.CompletionAndResultType>().Single();
        Assert.Contains(declared.JobKey, completion.Completion.Url);
    }

    [Fact]
    public void Version5_PingInteroperabilityDeclareStatusAndResult()
    {
        BrirelioTransmitter20200220 transmitter = new BrirelioTransmitter20200220 { ClientCertificate = client, ServerCertificate = settings.ServiceCertification };
        DateTime now = DateTime.Now;
        R20.UserAgentType agent = new R20.UserAgentType { Producer = "GalneLor AG", Name = "GalneLor Lohn", Version = "1.3.6", StandardVersion = 5.0m, Certificate = "9999.99" };
        R20.PingResponse ping = transmitter.Ping(new R20.PingRequest(agent, now, settings.MonitoringID), settings);
        Assert.InRange((ping.SystemDateTime - now).TotalMinutes, -1, 1);

        R20.CheckInteroperabilityResponse interoperability = transmitter.CheckInteroperability(
            new R20.CheckInteroperabilityRequest(agent, "Ü-Test", 10m, 2m, now, settings.MonitoringID), settings);
        Assert.Equal((true, "ü-test", 12m, 8m), (interoperability.UmlautStringIsCorrect, interoperability.UmlautString, interoperability.AdditionResult, interoperability.SubtractionResult));

        R20.DeclareSalaryRequest declaration = new Utils20200220().GetType<R20.DeclareSalaryRequest>(Xml(
            "<DeclareSalary xmlns='http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes'>"
            + "<RequestContext xmlns='http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer'><RequestID xmlns='http://www.brirelio.ch/schema/common/20200220/Common'>R2</RequestID></RequestContext></DeclareSalary>"));
        declaration.RequestContext.MonitoringID = settings.MonitoringID;
        R20.DeclareSalaryResponse declared = transmitter.DeclareSalary(declaration, settings);
        Assert.False(string.IsNullOrEmpty(declared.JobKey));

        R20.GetStatusFromDeclareSalaryResponse status = transmitter.GetStatusFromDeclareSalary(new R20.GetStatusFromDeclareSalaryRequest(declaration.RequestContext, declared.JobKey), settings);
        Assert.True(status.JobFinished);

        R20.GetResultFromDeclareSalaryResponse result = transmitter.GetResultFromDeclareSalary(new R20.GetResultFromDeclareSalaryRequest(
            declaration.RequestContext, new GalneLor.Lohn.Version_5_1.DomainIdentificationType { Item = new GalneLor.Lohn.Version_5_1.AHVAVSIdentificationType() }), settings);
        GalneLor.Lohn.Version_5_1.AHVAVSSalaryResultType ahv = Assert.IsType<GalneLor.Lohn.Version_5_1.AHVAVSSalaryResultType>(result.SalaryResult.Item);
        Assert.Contains(declared.JobKey, ((GalneLor.Lohn.Version_5_1.AHVAVSSuccessType)ahv.Item).Items.OfType<GalneLor.Lohn.Version_5_1.CompletionAndResultType>().Single().Completion.Url);
    }

    [Fact]
    public void RepliesWithBrokenSignatureOrOldTimestampAreRefused()
    {
        server.BreakReplySignature = true;
        AggregateException broken = Assert.Throws<AggregateException>(() => Transmitter13().Ping(new R13.PingRequest(DateTime.Now), settings));
        Assert.Equal("Signing signature was not okay!", Assert.IsType<MessageSecurityException>(broken.InnerException).Message);

        server.BreakReplySignature = false;
        server.ReplyTimestampAge = TimeSpan.FromMinutes(6);
        AggregateException old = Assert.Throws<AggregateException>(() => Transmitter13().Ping(new R13.PingRequest(DateTime.Now), settings));
        Assert.IsType<MessageSecurityException>(old.InnerException);
    }

    [Fact]
    public void OnlyThePersonalProcedureReachesTheDistributor()
    {
        settings.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.EIV;
        Assert.Null(Transmitter13().Ping(new R13.PingRequest(DateTime.Now), settings));
        Assert.Empty(server.Received);
    }
}
