/*
 * Holds the XML namespace URIs of the three salary declaration schemas and a short prefix string
 * for each, kept as compile-time constants for other code to share.
 */
namespace Brirelio.Transmitter._20130514;

public static class Constants20130514
{
    public const string NS_SDC = @"http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer";
    public const string NS_SDST = @"http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes";
    public const string NS_SD = @"http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration";

    public const string PREFIX_SD = "sd";
    public const string PREFIX_SDC = "sdc";
    public const string PREFIX_SDST = "sdst";
}
