using System.Text;
using System.Xml;
using Brirelio.Elm.Viewgen.Plugin.Report.Tax;
using Brirelio.Elm.Viewgen.Shared;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Utilities;
using Xunit;

namespace GalneLor.Tests
{
    // J28: the other ELM evaluations of the Auswertungen ribbon (AOLOViewgen V4), after the payroll run of
    // LohnBerechnungTests: each builds the year's XML with its evaluation flag and renders it through its
    // Viewgen plugin, as the AOLOViewgen methods do before they hand the PDF to the viewer; XMLErstellen
    // writes the annual declaration to a file. AHV free persons, FAK, FAK detail, KTG, UVGZ, QST and BFS
    // give no data on that run (no AHV-free person, no FAK/KTG/UVGZ insurance, no October run; the QST
    // evaluation passes no period) and are left out.
    [Collection("AALGlobal")]
    public class LohnELMAuswertungenTests
    {
        [Theory]
        [InlineData("UVGAbrechnung")]
        [InlineData("Lohnausweis")]
        [InlineData("XMLErstellen")]
        public void Auswertung_NachLohnlauf_ErgibtPdfOderXml(string pAuswertung)
        {
            using LohnBerechnungTests lLohnlauf = new LohnBerechnungTests();
            LohnBerechnungTests.LohnlaufStarten();
            string lOrdner = Path.GetDirectoryName(new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder(AALGlobal.GLDatenbankMandantConnectionString).DataSource);
            string lAltApp = AALGlobal.GLDatenbankApplikationConnectionString;
            try
            {
                LohnELMScreensTests.MandantAnlegen(lOrdner);
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    new AOMandantRepositoryCore(lContext).Insert(AALGlobal.GLMandantLohn);
                    lContext.SaveChanges();
                }
                AALStrukCreateBrirelioXML lParameter = new AALStrukCreateBrirelioXML
                {
                    MeldungsArt = pAuswertung == "XMLErstellen" ? AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Jahresmeldung : AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                    Kalenderjahr = AALGlobal.GLLOKalenderJahr,
                    MandantID = 1,
                    UebertragungsDatum = DateTime.Now,
                    ErsatzUrsprungDeclareID = string.Empty,
                    ListMitarbeiter = AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr),
                };
                typeof(AALStrukViewgenAuswertung).GetProperty(pAuswertung)?.SetValue(lParameter.ViewgenAuswertungen, true);

                AALTestGetSalaryDeclarationRequest lXML = AOLOViewgen.CreateXML_Version_4(lParameter);
                Assert.False(lXML.Verarbeitung.Abbruch == true, string.Join(Environment.NewLine, lXML.Verarbeitung.ListMessages));

                if (pAuswertung == "XMLErstellen")
                {
                    string lDatei = Path.Combine(lOrdner, "Jahresmeldung.xml");
                    lXML.SalaryDeclarationRequest.SaveToFile(lDatei);
                    XmlDocument lDokument = new XmlDocument();
                    lDokument.Load(lDatei);
                    Assert.Equal(2, lDokument.GetElementsByTagName("Person", "*").Count);
                    return;
                }

                ViewgenDocument lDocument = new ViewgenDocument(new StringReader(lXML.SalaryDeclarationRequest.Serialize()));
                ReportInfo lInfo = new ReportInfo { Viewer = false, OutputFilename = null, TempDirectory = lOrdner };
                MemoryStream lPdf = pAuswertung switch
                {
                    "UVGAbrechnung" => new Brirelio.Elm.Viewgen.Plugin.Report.Uvg.sd20130514.UvgReport().GenerateAsPdf(lDocument, lInfo),
                    _ => new Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20130514.TaxAccountingReport().GenerateAsPdf(lDocument,
                        new TaxReportInfo { Viewer = false, OutputFilename = null, TempDirectory = lOrdner, Alignment = Alignment.Right }),
                };
                string lText = Encoding.Latin1.GetString(lPdf.ToArray());
                Assert.StartsWith("%PDF", lText);
                Assert.Contains("Steuer", lText);
            }
            finally
            {
                AALGlobal.GLDatenbankApplikationConnectionString = lAltApp;
            }
        }
    }
}
