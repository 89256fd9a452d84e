using System.Text;
using System.Xml;
using Brirelio.Elm.Viewgen.Plugin.Report.Tax;
using Brirelio.Elm.Viewgen.Shared;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Model;
using GalneLor.Utilities;
using Xunit;

namespace GalneLor.Tests
{
    // J28: the ELM evaluations of the Auswertungen ribbon (AOLOViewgen V4), after an October payroll run on
    // the data of LohnBerechnungTests plus FAK, UVGZ and KTG insurances and an AHV-free (16-year-old)
    // employee: each builds the year's XML with its evaluation flag and renders it through its Viewgen
    // plugin, as the AOLOViewgen methods do before they hand the PDF to the viewer; XMLErstellen writes
    // the annual declaration to a file. The QST evaluation passes no period and is left out.
    [Collection("AALGlobal")]
    public class LohnELMAuswertungenTests
    {
        [Theory]
        [InlineData("UVGAbrechnung")]
        [InlineData("Lohnausweis")]
        [InlineData("XMLErstellen")]
        [InlineData("AHVLohnbescheinigung")]
        [InlineData("AHVFreiePersonen")]
        [InlineData("FAKAbrechnung")]
        [InlineData("FAKDetailAbrechnung")]
        [InlineData("KTGAbrechnung")]
        [InlineData("UVGZAbrechnung")]
        [InlineData("BfsReport")]
        public void Auswertung_NachLohnlauf_ErgibtPdfOderXml(string pAuswertung)
        {
            using LohnBerechnungTests lLohnlauf = new LohnBerechnungTests();
            VersicherungenErgaenzen();
            LohnBerechnungTests.LohnlaufStarten(10, "Oktober");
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
                    "AHVLohnbescheinigung" => new Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20130514.AhvReport().GenerateAsPdf(lDocument, lInfo),
                    "AHVFreiePersonen" => new Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20130514.AhvFreeReport().GenerateAsPdf(lDocument, lInfo),
                    "FAKAbrechnung" => new Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20130514.FakReport().GenerateAsPdf(lDocument, lInfo),
                    "FAKDetailAbrechnung" => new Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20130514.FakDetailedReport().GenerateAsPdf(lDocument, lInfo),
                    "KTGAbrechnung" => new Brirelio.Elm.Viewgen.Plugin.Report.Ktg.sd20130514.KtgReport().GenerateAsPdf(lDocument, lInfo),
                    "UVGZAbrechnung" => new Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.sd20130514.UvgzReport().GenerateAsPdf(lDocument, lInfo),
                    "BfsReport" => new Brirelio.Elm.Viewgen.Plugin.Report.Statistic.sd20130514.StatisticReport().GenerateAsPdf(lDocument, lInfo),
                    "UVGAbrechnung" => new Brirelio.Elm.Viewgen.Plugin.Report.Uvg.sd20130514.UvgReport().GenerateAsPdf(lDocument, lInfo),
                    _ => new Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20130514.TaxAccountingReport().GenerateAsPdf(lDocument,
                        new TaxReportInfo { Viewer = false, OutputFilename = null, TempDirectory = lOrdner, Alignment = Alignment.Right }),
                };
                string lText = Encoding.Latin1.GetString(lPdf.ToArray());
                Assert.StartsWith("%PDF", lText);
                Assert.Contains(pAuswertung == "AHVFreiePersonen" ? "Vorsorge" : "Steuer", lText);
            }
            finally
            {
                AALGlobal.GLDatenbankApplikationConnectionString = lAltApp;
            }
        }

        // FAK, UVGZ (0.5 % each side) and KTG (0.75 % each side) for both employees, the monthly wage
        // liable to both; employee 2 16 years old, so AHV-free.
        private static void VersicherungenErgaenzen()
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
            int lJahr = AALGlobal.GLLOKalenderJahr;
            AMAMOLOLohnart lMonatslohn = lRepo.Select<AMAMOLOLohnart>(l => l.AMAKJJahr == lJahr && l.AMALALohnartNr == 1000).Single();
            lMonatslohn.AMALAUVGZPflichtig = true;
            lMonatslohn.AMALAKTGPflichtig = true;
            lMonatslohn.AMALAStatistikOktober = "I";
            lContext.Update(lMonatslohn);
            lRepo.Insert(new AMAMOLOAbrechnungsPeriode { AMAKJJahr = lJahr, AMAAPPeriodeID = 10, AMAAPBezeichnungDE = "Oktober", AMAAPDatumVon = new DateTime(lJahr, 10, 1), AMAAPDatumBis = new DateTime(lJahr, 10, 31) });
            lRepo.Insert(LohnBerechnungTests.Abzug(5060, "UVGZ", 5));
            lRepo.Insert(LohnBerechnungTests.Abzug(5070, "KTG", 6));
            for (int lNr = 9060; lNr <= 9072; lNr++)
                lRepo.Insert(LohnBerechnungTests.Lohnart(lNr, "Basis " + lNr, 40, 10));
            foreach ((int lID, int lArt, int? lLANr) in new (int, int, int?)[] { (4, 2, null), (5, 4, 5060), (6, 5, 5070) })
            {
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = lJahr, AMAVEVersicherungID = lID, AMAVEVersicherungsArt = lArt, AMAVEName = "Versicherung " + lID });
                double lAnsatz = lArt == 5 ? 0.75 : 0.5;
                lRepo.Insert(new AMAMOLOVersicherungDetail { AMAKJJahr = lJahr, AMAVEVersicherungID = lID, AMAVEDVersicherungDetailID = 1, AMAVEDCode = "C" + lID, AMAVEDLANr = lLANr,
                    AMAVEDBeitragANMann = lAnsatz, AMAVEDBeitragANFrau = lAnsatz, AMAVEDBeitragAGMann = lAnsatz, AMAVEDBeitragAGFrau = lAnsatz });
                for (int lMitarbeiter = 1; lMitarbeiter <= 2; lMitarbeiter++)
                    lRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = lJahr, AMAMIMitarbeiterID = lMitarbeiter, AMAVEVersicherungID = lID, AMAVEDVersicherungDetailID = 1, AMAMVVersicherungsArt = lArt });
            }
            AMAMOLOMitarbeiter lJugendlich = lRepo.Select<AMAMOLOMitarbeiter>(m => m.AMAMIMitarbeiterID == 2).Single();
            lJugendlich.AMAMIGeburtsdatum = new DateTime(2008, 3, 1);
            lContext.Update(lJugendlich);
            lContext.SaveChanges();
        }
    }
}
