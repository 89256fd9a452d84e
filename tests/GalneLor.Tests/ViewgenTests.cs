/*
 * Builds an in-memory salary declaration, runs the Viewgen report and barcode plugins on it, and
 * checks their output. Most tests read the produced PDF bytes as Latin-1 text and search them for
 * strings that must or must not appear. The barcode test instead decodes the written PDF417
 * images, joins their payloads and inflates them back to the declaration content. Each instance
 * creates its own temporary directory, which every report uses for temp or output files and
 * Dispose deletes.
 */
using System.IO.Compression;
using System.Text;
using System.Xml;
using Brirelio.Elm.Viewgen.Plugin.Report.Qst;
using Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20200220;
using Brirelio.Elm.Viewgen.Plugin.Report.Tax;
using Brirelio.Elm.Viewgen.Shared;
using SkiaSharp;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.PDF417;
using Ahv = Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20200220;
using Fak = Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20200220;
using Stat = Brirelio.Elm.Viewgen.Plugin.Report.Statistic;

namespace GalneLor.Tests;

/// <summary>The salary declaration reports (Viewgen plugins Brirelio.Elm.Viewgen.Plugin.*) as GalneLor.Lohn calls them.</summary>
public class ViewgenTests : IDisposable
{
    /// <summary>
    /// The field initializer runs once per instance, and xUnit creates one instance per test, so no
    /// two tests share output files.
    /// </summary>
    private readonly string dir = Directory.CreateTempSubdirectory("viewgen").FullName;

    /// <summary>
    /// Deletes recursively, including PDFs, barcode images and the image index written by the
    /// tests.
    /// </summary>
    public void Dispose() => Directory.Delete(dir, true);

    // Two employees with salaries for every institution, one without any; cantons BE and ZH for tax at source.
    private static ViewgenDocument Declaration(string without = null)
    {
        string P(string sv, string nr, string last, string first, string sex, string dob, string salaries) =>
            $"<Person><Particulars><Social-InsuranceIdentification><SV-AS-Number>{sv}</SV-AS-Number></Social-InsuranceIdentification>"
            + $"<EmployeeNumber>{nr}</EmployeeNumber><Lastname>{last}</Lastname><Firstname>{first}</Firstname><Sex>{sex}</Sex>"
            + $"<DateOfBirth>{dob}</DateOfBirth></Particulars>{salaries}</Person>";
        // Returns an empty string when domain equals the without argument, so Declaration(without:
        // "KTG-AMC") drops the KTG block of every person at once.
        string S(string domain, string inst, string field, int amount) =>
            domain == without ? "" : $"<{domain}-Salaries><{domain}-Salary institutionIDRef=\"#{inst}\"><{field}>{amount}</{field}></{domain}-Salary></{domain}-Salaries>";
        // Tax at source income uses integer division: 85000 gives 8500 and 62000 gives 6200. The
        // qst argument picks the canton institution that the salary refers to.
        string All(int amount, string qst) =>
            S("AHV-AVS", "AHV1", "AHV-AVS-Income", amount) + S("UVG-LAA", "UVG1", "UVG-LAA-Income", amount) + S("UVGZ-LAAC", "UVGZ1", "UVGZ-LAAC-Income", amount)
            + S("KTG-AMC", "KTG1", "KTG-AMC-Income", amount) + S("FAK-CAF", "FAK1", "FAK-CAF-Income", amount)
            + $"<TaxSalaries><TaxSalary><Period><from>2024-01-01</from><until>2024-12-31</until></Period><GrossIncome>{amount}</GrossIncome></TaxSalary></TaxSalaries>"
            + $"<TaxAtSourceSalaries><TaxAtSourceSalary institutionIDRef=\"#{qst}\"><TaxAtSourceIncome>{amount / 10}</TaxAtSourceIncome></TaxAtSourceSalary></TaxAtSourceSalaries>"
            + $"<StatisticSalaries><StatisticSalary><StatisticIncome>{amount}</StatisticIncome></StatisticSalary></StatisticSalaries>";
        string I(string domain, string id, string name) => $"<{domain} institutionID=\"{id}\"><Name>{name}</Name></{domain}>";
        // Company redeclares the default namespace, so Staff, Person and Institutions all sit in
        // the SalaryDeclaration namespace, not the outer service namespace; XPath on these nodes
        // therefore has to match by local-name().
        string xml = "<DeclareSalary xmlns=\"http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes\"><SalaryDeclaration>"
            + "<Company xmlns=\"http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration\">"
            + "<CompanyDescription><Name><HR-RC-Name>Muster AG</HR-RC-Name></Name><Address><Street>Bahnhofstrasse 1</Street>"
            + "<Locality>Altstadt</Locality><ZIP-Code>8001</ZIP-Code><City>Zürich</City></Address></CompanyDescription><Staff>"
            + P("756.1234.5678.97", "1042", "Meier", "Anna", "F", "1980-05-01", All(85000, "QST_BE"))
            + P("756.9876.5432.10", "2077", "Rossi", "Marco", "M", "1975-02-03", All(62000, "QST_ZH"))
            + P("756.5555.4444.33", "3001", "Keller", "Lea", "F", "1990-09-09", "")
            + "</Staff><Institutions>" + I("AHV-AVS", "AHV1", "Ausgleichskasse Zürich") + I("UVG-LAA", "UVG1", "Suva Unfall")
            + I("UVGZ-LAAC", "UVGZ1", "Helvetia Zusatz") + I("KTG-AMC", "KTG1", "Visana Taggeld") + I("FAK-CAF", "FAK1", "Familienkasse Zürich")
            + "<TaxAtSource institutionID=\"QST_BE\"><CantonID>BE</CantonID></TaxAtSource><TaxAtSource institutionID=\"QST_ZH\"><CantonID>ZH</CantonID></TaxAtSource>"
            + "</Institutions></Company></SalaryDeclaration></DeclareSalary>";
        // The XML goes in as UTF-8 bytes, which keeps the "ü" in "Zürich" intact.
        return new ViewgenDocument(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(xml))), string.Empty);
    }

    /// <summary>
    /// ToArray copies the whole buffer whatever the stream position is. Latin-1 maps each byte to
    /// exactly one char, so binary PDF bytes decode without error and plain ASCII text stays
    /// searchable. The cast throws if a report returns any other stream type.
    /// </summary>
    private static string Text(Stream pdf) => Encoding.Latin1.GetString(((MemoryStream)pdf).ToArray());

    /// <summary>
    /// Each row holds the report, strings it must show and strings it must not show. "147000.00" is
    /// 85000 + 62000, the total of Meier and Rossi; Keller has no salaries. The expected texts stop
    /// at "Z" so the check does not depend on how the PDF encodes "ü".
    /// </summary>
    public static TheoryData<AbstractReport, string[], string[]> Reports() => new()
    {
        { new Brirelio.Elm.Viewgen.Plugin.Report.Uvg.sd20200220.UvgReport(), ["UVG-Lohnmeldung", "Suva Unfall", "Meier Anna", "Rossi Marco", "147000.00"], ["Visana"] },
        { new Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.sd20200220.UvgzReport(), ["Helvetia Zusatz", "Meier Anna", "147000.00"], ["Suva"] },
        { new Ahv.AhvReport(), ["AHV-Lohnbescheinigung", "Ausgleichskasse Z", "Rossi Marco", "147000.00"], ["Suva"] },
        { new Ahv.AhvFreeReport(), ["Keller Lea"], ["Meier"] },
        { new Ahv.AhvProofOfInsuranceReport(), ["Versicherungsnachweis", "Ausgleichskasse Z", "Meier Anna", "Rossi Marco"], ["Keller"] },
        { new Brirelio.Elm.Viewgen.Plugin.Report.Ktg.sd20200220.KtgReport(), ["Visana Taggeld", "Meier Anna", "147000.00"], ["Suva"] },
        { new Fak.FakReport(), ["Familienkasse Z", "Meier Anna", "147000.00"], ["85000"] },
        { new Fak.FakDetailedReport(), ["Familienkasse Z", "Meier Anna", "85000", "147000.00"], ["Suva"] },
        { new Stat.sd20130514.StatisticReport(), ["Lohnstrukturerhebung", "Rossi Marco", "147000.00"], ["Suva"] },
    };

    [Theory]
    [MemberData(nameof(Reports))]
    public void Report_ListsPersonsSalariesAndTotalsOfItsInstitution(AbstractReport report, string[] shown, string[] notShown)
    {
        var info = new ReportInfo { Language = Language.de, Viewer = false, OutputFilename = null, TempDirectory = dir };

        string pdf = Text(report.GenerateAsPdf(Declaration(), info));

        Assert.StartsWith("%PDF", pdf);
        // Contains can only find strings that the PDF stores as plain bytes in its content.
        Assert.All(shown, s => Assert.Contains(s, pdf));
        Assert.All(notShown, s => Assert.DoesNotContain(s, pdf));
    }

    [Fact]
    public void Report_WithoutDataOfItsInstitution_FailsWithTheNoDataMessage_AndStatistic50IsNotActive()
    {
        var info = new ReportInfo { TempDirectory = dir };

        // Assert.Throws matches the exact type Exception, so a more specific exception type would
        // fail this check.
        var e = Assert.Throws<Exception>(() => new Brirelio.Elm.Viewgen.Plugin.Report.Ktg.sd20200220.KtgReport().GenerateAsPdf(Declaration(without: "KTG-AMC"), info));
        Assert.Equal("Produced PDF is probably empty!", e.Message);
        // The sd20200220 statistic report is expected to throw, while the sd20130514 version in
        // the theory renders.
        Assert.Throws<NotImplementedException>(() => new Stat.sd20200220.StatisticReport().GenerateAsPdf(Declaration(), info));
    }

    [Fact]
    public void QstReport_RendersOnlyTheCantonOfTheFilter()
    {
        var vd = Declaration();
        // Single throws unless exactly one canton entry has InsuranceID "BE".
        var be = QstUtils.GetKantone(vd).Single(k => k.InsuranceID == "BE");
        var pdf = new MemoryStream();

        // This overload writes into the given stream and takes the canton entry as a filter.
        new QstReport().GenerateAsPdf(vd, new ReportInfo { TempDirectory = dir }, pdf, be);

        string text = Text(pdf);
        Assert.Contains("Meier Anna", text);
        // 8500.00 is Meier's tax at source income, 85000 / 10.
        Assert.Contains("8500.00", text);
        // Rossi's tax at source salary refers to QST_ZH, so the BE filter leaves him out.
        Assert.DoesNotContain("Rossi", text);
    }

    [Fact]
    public void QstReportFacade_OnItsOwn_PrintsTheUsageForAnUnknownOption_AndTheNoDataMessageForADeclarationWithoutTaxAtSource()
    {
        var withoutQst = Declaration();
        // ToList copies the matches before any node is removed, so removing nodes does not disturb
        // the loop.
        foreach (XmlNode salaries in withoutQst.SelectNodes("//*[local-name()='TaxAtSourceSalaries']").Cast<XmlNode>().ToList())
            salaries.ParentNode.RemoveChild(salaries);
        var console = new StringWriter();
        var stdout = Console.Out;
        // Console.Out is process-wide; the finally block restores it even if Invoke throws.
        Console.SetOut(console);
        try
        {
            var facade = new Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20200220.QstReportFacade();
            // The unknown option should make the facade print its usage and not a report.
            facade.Invoke(Declaration(), ["--farbe", "rot"]);
            facade.Invoke(withoutQst, []);
        }
        finally { Console.SetOut(stdout); }

        Assert.Contains("Invalid parameters for specified plugin:", console.ToString());
        Assert.Contains("Plug-In QST-Report (QstReport)", console.ToString());
        Assert.Contains("The XML file does not contain any data for QstReport!", console.ToString());
    }

    [Fact]
    public void SalaryCertificate_OnePdfPerPersonWithTaxSalary_AndAllInOneWithBarcodes()
    {
        var vd = Declaration();

        new Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20200220.TaxAccountingReportFacade()
            .Invoke(vd, ["-m", "-o", Path.Combine(dir, "out", "tax.pdf"), "-t", Path.Combine(dir, "tmp")]);

        // Sorting makes files[0] the certificate for employee number 1042 (Meier). Keller has no
        // TaxSalary and so gets no file.
        var files = Directory.GetFiles(Path.Combine(dir, "out")).Select(Path.GetFileName).Order().ToArray();
        Assert.Equal(["tax_I1_pers_1042.pdf", "tax_I2_pers_2077.pdf"], files);
        string first = File.ReadAllText(Path.Combine(dir, "out", files[0]), Encoding.Latin1);
        Assert.Contains("Meier Anna", first);
        Assert.DoesNotContain("Rossi", first);

        // As GalneLor.Lohn shows it: all persons in one PDF, each certificate with its barcode images.
        var info = new TaxReportInfo { Language = Language.de, Viewer = false, OutputFilename = null, TempDirectory = dir };
        // Called through AbstractReport, as the theory calls the other reports, so all
        // certificates go into one returned stream.
        string all = Text(((AbstractReport)new Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20200220.TaxAccountingReport()).GenerateAsPdf(vd, info));
        Assert.Contains("Lohnausweis", all);
        Assert.Contains("Rossi Marco", all);
        // /Subtype/Image marks an embedded image object, which the test expects from the barcodes.
        Assert.Contains("/Subtype/Image", all);
    }

    [Fact]
    public void BarcodeGenerator_WritesPdf417ImagesThatDecodeToTheRecord_AndIndexNamesEachImage()
    {
        // With these options the test expects two records, for Meier and Rossi in that order, and
        // an index written next to the output PDF.
        new Brirelio.Elm.Viewgen.Plugin.Barcode.sd20200220.BarcodeGeneratorFacade()
            .Invoke(Declaration(), new[] { "-o", Path.Combine(dir, "bcd.pdf"), "-b", "1", "-e", "2" });

        var index = new XmlDocument();
        index.Load(Path.Combine(dir, "BarcodeImageInfos.xml"));
        var records = index.SelectNodes("/BarcodeImageInfos/BarcodeImageInfo").Cast<XmlElement>().ToList();
        Assert.Equal(2, records.Count);
        // Zip pairs the records in index order with the surname each payload must contain.
        foreach (var (record, person) in records.Zip(new[] { "Meier", "Rossi" }))
        {
            // Record names start with the "756" prefix of the persons' SV-AS-Numbers.
            Assert.StartsWith("756", record.GetAttribute("name"));
            var payload = new MemoryStream();
            XmlNodeList files = record.SelectNodes("BarcodeFileNames/Filename");
            // Each index entry counts, and each symbol declares, all images of its record.
            Assert.Equal(files.Count.ToString(), record["Anzahl"].InnerText);
            foreach (XmlElement file in files)
            {
                Assert.EndsWith(".Jpeg", file.InnerText);
                byte[] symbol = Decode(Path.Combine(dir, file.InnerText));
                // The first five bytes must be 'B', 'C', 3, the image id from the index and the
                // image count. byte.Parse limits the id to 0–255.
                Assert.Equal(new byte[] { (byte)'B', (byte)'C', 3, byte.Parse(file.GetAttribute("id")), (byte)files.Count }, symbol.Take(5));
                // Bytes 5 to 8 are skipped, and the rest of each symbol is appended in index order
                // to rebuild one compressed stream.
                payload.Write(symbol, 9, symbol.Length - 9);
            }
            payload.Position = 0;
            // The joined payload must form a complete zlib stream. Its text holds both the person
            // and the company address.
            string content = new StreamReader(new ZLibStream(payload, CompressionMode.Decompress)).ReadToEnd();
            Assert.Contains(person, content);
            Assert.Contains("<Locality>Altstadt</Locality>", content);
        }
    }

    private static byte[] Decode(string imageFile)
    {
        // The copy forces the BGRA8888 layout that the BGRA32 format passed to RGBLuminanceSource
        // expects.
        using var bitmap = SKBitmap.Decode(imageFile).Copy(SKColorType.Bgra8888);
        var source = new RGBLuminanceSource(bitmap.Bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
        var result = new PDF417Reader().decode(new BinaryBitmap(new HybridBinarizer(source)),
            new Dictionary<DecodeHintType, object> { { DecodeHintType.PURE_BARCODE, true }, { DecodeHintType.CHARACTER_SET, "ISO-8859-1" } });
        Assert.NotNull(result);
        return Encoding.Latin1.GetBytes(result.Text);
    }
}
