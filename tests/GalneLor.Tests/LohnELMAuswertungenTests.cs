/*
 * Each test creates a LohnBerechnungTests instance in a using block, so that class's database
 * setup and Dispose frame the test. Each test also keeps GLDatenbankApplikationConnectionString
 * aside and restores it in its finally block. Oktoberlauf completes the data through
 * VersicherungenErgaenzen, runs the October payroll, registers the client and stores
 * GLMandantLohn, then returns the database folder, which is used for every output file. The V4
 * theory switches one flag of AALStrukViewgenAuswertung by its name. It then either saves the
 * annual declaration and counts its persons, or renders the XML through the matching Viewgen
 * report and checks the raw PDF bytes. The V5_1 tests call the newer builder, its salary totals
 * and its refusal to build without MandantLohn.
 */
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
using V5 = GalneLor.Lohn.Version_5_1;

namespace GalneLor.Tests
{
    // The ELM evaluations of the Auswertungen ribbon (AOLOViewgen V4), after an October payroll run on
    // the data of LohnBerechnungTests plus FAK, UVGZ and KTG insurances and an AHV-free (16-year-old)
    // employee: each builds the year's XML with its evaluation flag and renders it through its Viewgen
    // plugin, as the AOLOViewgen methods do before they hand the PDF to the viewer; XMLErstellen writes
    // the annual declaration to a file. The QST evaluation passes no period: it lists the year's tax-at-source
    // salaries, also in the per-canton report of a tax office.
    [Collection("AALGlobal")]
    public class LohnELMAuswertungenTests
    {
        /// <summary>
        /// Each case is the exact name of an AALStrukViewgenAuswertung property and also selects
        /// the report in the switch below; a name that matches no property sets no flag, because
        /// GetProperty then returns null.
        /// </summary>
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
        [InlineData("Quellensteuerabrechnung")]
        public void Auswertung_NachLohnlauf_ErgibtPdfOderXml(string pAuswertung)
        {
            using LohnBerechnungTests lLohnlauf = new LohnBerechnungTests();
            // Kept aside here and put back in finally, whether or not the test fails.
            string lAltApp = AALGlobal.GLDatenbankApplikationConnectionString;
            try
            {
                string lOrdner = Oktoberlauf();
                AALStrukCreateBrirelioXML lParameter = new AALStrukCreateBrirelioXML
                {
                    MeldungsArt = pAuswertung == "XMLErstellen" ? AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Jahresmeldung : AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                    Kalenderjahr = AALGlobal.GLLOKalenderJahr,
                    MandantID = 1,
                    UebertragungsDatum = DateTime.Now,
                    ErsatzUrsprungDeclareID = string.Empty,
                    ListMitarbeiter = AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr),
                };
                // Turns on only the flag named by the case; all other evaluation flags keep the
                // values of a new AALStrukViewgenAuswertung.
                typeof(AALStrukViewgenAuswertung).GetProperty(pAuswertung)?.SetValue(lParameter.ViewgenAuswertungen, true);

                AALTestGetSalaryDeclarationRequest lXML = AOLOViewgen.CreateXML_Version_4(lParameter);
                // Abbruch is compared with true, so null counts as success; the processing
                // messages are joined into the failure text.
                Assert.False(lXML.Verarbeitung.Abbruch == true, string.Join(Environment.NewLine, lXML.Verarbeitung.ListMessages));

                if (pAuswertung == "XMLErstellen")
                {
                    string lDatei = Path.Combine(lOrdner, "Jahresmeldung.xml");
                    lXML.SalaryDeclarationRequest.SaveToFile(lDatei);
                    XmlDocument lDokument = new XmlDocument();
                    lDokument.Load(lDatei);
                    // Expects two Person elements, one for each employee, matched in any
                    // namespace.
                    Assert.Equal(2, lDokument.GetElementsByTagName("Person", "*").Count);
                    return;
                }

                // The request is serialised and read back as a Viewgen document, the input every
                // report plugin takes.
                ViewgenDocument lDocument = new ViewgenDocument(new StringReader(lXML.SalaryDeclarationRequest.Serialize()));
                ReportInfo lInfo = new ReportInfo { Viewer = false, OutputFilename = null, TempDirectory = lOrdner };
                // XMLErstellen has already returned, so the default arm serves only Lohnausweis;
                // it is the one case that uses a TaxReportInfo, with right alignment.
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
                    "Quellensteuerabrechnung" => new Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20130514.QstReport().GenerateAsPdf(lDocument, lInfo),
                    _ => new Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20130514.TaxAccountingReport().GenerateAsPdf(lDocument,
                        new TaxReportInfo { Viewer = false, OutputFilename = null, TempDirectory = lOrdner, Alignment = Alignment.Right }),
                };
                // Latin1 maps each byte to exactly one character, so ASCII markers can be searched
                // for in the binary PDF.
                string lText = Encoding.Latin1.GetString(lPdf.ToArray());
                Assert.StartsWith("%PDF", lText);
                // The free-persons report is checked for the word Vorsorge; every other report is
                // checked for Steuer.
                Assert.Contains(pAuswertung == "AHVFreiePersonen" ? "Vorsorge" : "Steuer", lText);
                if (pAuswertung == "Quellensteuerabrechnung")
                {
                    // As AOLOViewgen.QuellensteuerNEU: one report per tax office, reduced to its institution.
                    MemoryStream lKanton = new MemoryStream();
                    // Single requires the document to hold exactly one canton; this overload
                    // writes that canton's report into lKanton.
                    new Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20130514.QstReport().GenerateAsPdf(lDocument, lInfo, lKanton, Brirelio.Elm.Viewgen.Plugin.Report.Qst.QstUtils.GetKantone(lDocument).Single());
                    Assert.Contains("Steuer", Encoding.Latin1.GetString(lKanton.ToArray()));
                }
            }
            finally
            {
                AALGlobal.GLDatenbankApplikationConnectionString = lAltApp;
            }
        }

        // The ELM evaluations on an ELM 5.0 client (AOLOViewgen V5_1): the declaration of all evaluations stands in the 20200220
        // namespaces only; its salary certificates render, and the Tax facade's canton filter (-C) keeps the persons
        // resident in that canton (both live in AG).
        [Fact]
        public void V5_Auswertungen_Ohne2013Namespace_LohnausweisNachWohnkanton()
        {
            using LohnBerechnungTests lLohnlauf = new LohnBerechnungTests();
            string lAltApp = AALGlobal.GLDatenbankApplikationConnectionString;
            try
            {
                string lOrdner = Oktoberlauf();
                GalneLor.Lohn.ELM.V5_1.AALStrukCreateBrirelioXML lParameter = new GalneLor.Lohn.ELM.V5_1.AALStrukCreateBrirelioXML
                {
                    MeldungsArt = GalneLor.Lohn.ELM.V5_1.AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                    Kalenderjahr = AALGlobal.GLLOKalenderJahr, MandantID = 1, UebertragungsDatum = DateTime.Now, ErsatzUrsprungDeclareID = string.Empty,
                    ListMitarbeiter = AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr),
                };
                // Every evaluation flag of the V5_1 structure is switched on by reflection.
                foreach (System.Reflection.PropertyInfo lAuswertung in typeof(GalneLor.Lohn.ELM.V5_1.AALStrukViewgenAuswertung).GetProperties())
                    lAuswertung.SetValue(lParameter.ViewgenAuswertungen, true);
                string lXML = GalneLor.Lohn.ELM.V5_1.AOLOViewgen.CreateXML_Version_5(lParameter).SalaryDeclarationRequest.Serialize();

                ViewgenDocument lDocument = new ViewgenDocument(new StringReader(lXML));
                // Collects every element of the document, so that the namespace check below covers
                // all of them.
                List<XmlElement> lElemente = lDocument.SelectNodes("//*").Cast<XmlElement>().ToList();
                Assert.Contains(lElemente, e => e.LocalName == "UVG-LAA-ContributorySalary");
                Assert.Contains(lElemente, e => e.LocalName == "SV-AS-Number");
                // Fails if any element's namespace does not contain the 20200220 segment.
                Assert.DoesNotContain(lElemente, e => !e.NamespaceURI.Contains("/20200220/"));

                // The reports of the ribbon's 5.0 branch, each listing the employee.
                foreach (AbstractReport lReport in new AbstractReport[] { new Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20200220.TaxAccountingReport(),
                    new Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20200220.AhvReport(), new Brirelio.Elm.Viewgen.Plugin.Report.Uvg.sd20200220.UvgReport(),
                    new Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.sd20200220.UvgzReport(), new Brirelio.Elm.Viewgen.Plugin.Report.Ktg.sd20200220.KtgReport(),
                    new Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20200220.FakDetailedReport() })
                    Assert.Contains("Steuer", Encoding.Latin1.GetString(lReport.GenerateAsPdf(lDocument, new TaxReportInfo { Viewer = false, TempDirectory = lOrdner }).ToArray()));
                // The facade gets the canton after -C, the output file after -o and the temporary
                // folder after -t; ZH leaves no file because no person lives there.
                foreach (string lKanton in new[] { "AG", "ZH" })
                    new Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20200220.TaxAccountingReportFacade().Invoke(lDocument, ["-C", lKanton, "-o", Path.Combine(lOrdner, lKanton, "tax.pdf"), "-t", lOrdner]);
                Assert.True(File.Exists(Path.Combine(lOrdner, "AG", "tax.pdf")));
                Assert.False(File.Exists(Path.Combine(lOrdner, "ZH", "tax.pdf")));
            }
            finally
            {
                AALGlobal.GLDatenbankApplikationConnectionString = lAltApp;
            }
        }

        // V5_1 salary totals: the first tax-at-source salary of an institution carries a correction (taxable 1000 old,
        // 1200 new); the institution's totals list that correction month with 2200.
        [Fact]
        public void V5_SalaryTotals_ErsteQSTKorrektur_ErgibtKorrekturmonat()
        {
            using LohnBerechnungTests lLohnlauf = new LohnBerechnungTests();
            // One salary for January 2024 with a single correction for December 2023, the old
            // taxable earning 1000 and the new 1200.
            V5.TaxAtSourceSalaryType lLohn = new V5.TaxAtSourceSalaryType
            {
                institutionIDRef = "#QST_ZH", CurrentMonth = "2024-01", Current = new V5.TaxAtSourceCurrentType { TaxableEarning = 6000m, TaxAtSource = 600m },
                Correction = [new V5.TaxAtSourceCorrectionType { Month = "2023-12", Old = new V5.TaxAtSourceBaseType { TaxableEarning = 1000m }, New = new V5.TaxAtSourceCorrectionNewType { TaxableEarning = 1200m } }],
            };
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // The person list is passed in directly, so the totals come only from this constructed
            // salary.
            GalneLor.Lohn.ELM.V5_1.AALTestGetCompanySalaryTotals lTotals = GalneLor.Lohn.ELM.V5_1.AOLOViewgen.GetCompanySalaryTotals(lContext, AALGlobal.GLLOKalenderJahr, 1, [new V5.PersonType { TaxAtSourceSalaries = [lLohn] }]);
            V5.TaxAtSourceTotalsCorrectionMonthType lKorrektur = Assert.Single(Assert.Single(lTotals.SalaryTotals.TaxAtSourceTotals).CorrectionMonth);
            // The correction month carries 1000 + 1200 = 2200 as its total taxable earning.
            Assert.Equal(("2023-12", 2200m), (lKorrektur.Month, lKorrektur.TotalTaxableEarning));
        }

        // V5_1 declaration of a client without its payroll row (MandantLohn): the company description aborts, and the
        // declaration is refused with that message instead of being built without it.
        [Fact]
        public void V5_OhneMandantLohn_ErgibtAbbruch()
        {
            using LohnBerechnungTests lLohnlauf = new LohnBerechnungTests();
            // Runs the payroll with the default arguments of LohnlaufStarten and does not use
            // Oktoberlauf's insurances.
            LohnBerechnungTests.LohnlaufStarten();
            string lAltApp = AALGlobal.GLDatenbankApplikationConnectionString;
            try
            {
                // The client is registered but, unlike in Oktoberlauf, no GLMandantLohn row is
                // inserted, which is the missing row this test expects to abort the build.
                LohnELMScreensTests.MandantAnlegen(Path.GetDirectoryName(new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder(AALGlobal.GLDatenbankMandantConnectionString).DataSource));
                GalneLor.Lohn.ELM.V5_1.AALTestGetSalaryDeclarationRequest lXML = GalneLor.Lohn.ELM.V5_1.AOLOViewgen.CreateXML_Version_5(new GalneLor.Lohn.ELM.V5_1.AALStrukCreateBrirelioXML
                {
                    MeldungsArt = GalneLor.Lohn.ELM.V5_1.AALStrukCreateBrirelioXML.AALEnumXMLMeldungsArt.Auswertung,
                    Kalenderjahr = AALGlobal.GLLOKalenderJahr, MandantID = 1, UebertragungsDatum = DateTime.Now, ErsatzUrsprungDeclareID = string.Empty,
                    ViewgenAuswertungen = { AHVLohnbescheinigung = true },
                    ListMitarbeiter = AOLOTools.GetMitarbeiterMitLohndaten(null, AALGlobal.GLLOKalenderJahr),
                });
                Assert.True(lXML.Verarbeitung.Abbruch);
                Assert.Null(lXML.SalaryDeclarationRequest);
                // The abort message names the MandantLohn table in parentheses.
                Assert.Contains(lXML.Verarbeitung.ListMessages, m => m.Contains("(MandantLohn)"));
            }
            finally
            {
                AALGlobal.GLDatenbankApplikationConnectionString = lAltApp;
            }
        }

        // The October run of both employees, the client in the application DB; gives the test's folder.
        private static string Oktoberlauf()
        {
            // Insurances, periods and wage types are added before the run, so the October payroll
            // includes them.
            VersicherungenErgaenzen();
            LohnBerechnungTests.LohnlaufStarten(10, "Oktober");
            // The folder of the client database file, taken from its connection string.
            string lOrdner = Path.GetDirectoryName(new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder(AALGlobal.GLDatenbankMandantConnectionString).DataSource);
            LohnELMScreensTests.MandantAnlegen(lOrdner);
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            // Inserts the global payroll settings as the client's MandantLohn row, the row whose
            // absence V5_OhneMandantLohn_ErgibtAbbruch tests.
            new AOMandantRepositoryCore(lContext).Insert(AALGlobal.GLMandantLohn);
            lContext.SaveChanges();
            return lOrdner;
        }

        // The year's periods; FAK, UVGZ (0.5 % each side) and KTG (0.75 % each side) for both employees, the monthly wage
        // liable to both; employee 2 16 years old, so AHV-free.
        private static void VersicherungenErgaenzen()
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
            int lJahr = AALGlobal.GLLOKalenderJahr;
            // Wage type 1000 is the monthly wage, made liable to UVGZ and KTG and given an October
            // statistics code.
            AMAMOLOLohnart lMonatslohn = lRepo.Select<AMAMOLOLohnart>(l => l.AMAKJJahr == lJahr && l.AMALALohnartNr == 1000).Single();
            lMonatslohn.AMALAUVGZPflichtig = true;
            lMonatslohn.AMALAKTGPflichtig = true;
            lMonatslohn.AMALAStatistikOktober = "I";
            lContext.Update(lMonatslohn);
            // Adds periods 2 to 12; each ends on the last day of its month. For February 2024, 1
            // March − 1 day = 29 February.
            for (int lMonat = 2; lMonat <= 12; lMonat++)
                lRepo.Insert(new AMAMOLOAbrechnungsPeriode { AMAKJJahr = lJahr, AMAAPPeriodeID = lMonat, AMAAPBezeichnungDE = "Monat " + lMonat, AMAAPDatumVon = new DateTime(lJahr, lMonat, 1), AMAAPDatumBis = new DateTime(lJahr, lMonat, 1).AddMonths(1).AddDays(-1) });
            // Deduction wage types 5060 and 5070 are linked to the UVGZ and KTG insurances through
            // lLANr below.
            lRepo.Insert(LohnBerechnungTests.Abzug(5060, "UVGZ", 5));
            lRepo.Insert(LohnBerechnungTests.Abzug(5070, "KTG", 6));
            // Adds the thirteen wage types 9060 to 9072.
            for (int lNr = 9060; lNr <= 9072; lNr++)
                lRepo.Insert(LohnBerechnungTests.Lohnart(lNr, "Basis " + lNr, 40, 10));
            // Each tuple holds an insurance ID, an insurance type and an optional deduction wage
            // type: 4 is FAK without a deduction, 5 is UVGZ with 5060 and 6 is KTG with 5070.
            foreach ((int lID, int lArt, int? lLANr) in new (int, int, int?)[] { (4, 2, null), (5, 4, 5060), (6, 5, 5070) })
            {
                lRepo.Insert(new AMAMOLOVersicherung { AMAKJJahr = lJahr, AMAVEVersicherungID = lID, AMAVEVersicherungsArt = lArt, AMAVEName = "Versicherung " + lID });
                // Type 5, KTG, gets 0.75 on each side, and the other two get 0.5, for men and
                // women alike.
                double lAnsatz = lArt == 5 ? 0.75 : 0.5;
                lRepo.Insert(new AMAMOLOVersicherungDetail { AMAKJJahr = lJahr, AMAVEVersicherungID = lID, AMAVEDVersicherungDetailID = 1, AMAVEDCode = "C" + lID, AMAVEDLANr = lLANr,
                    AMAVEDBeitragANMann = lAnsatz, AMAVEDBeitragANFrau = lAnsatz, AMAVEDBeitragAGMann = lAnsatz, AMAVEDBeitragAGFrau = lAnsatz });
                // Both employees are insured under detail 1 of each insurance.
                for (int lMitarbeiter = 1; lMitarbeiter <= 2; lMitarbeiter++)
                    lRepo.Insert(new AMAMOLOMitarbeiterVersicherung { AMAKJJahr = lJahr, AMAMIMitarbeiterID = lMitarbeiter, AMAVEVersicherungID = lID, AMAVEDVersicherungDetailID = 1, AMAMVVersicherungsArt = lArt });
            }
            AMAMOLOMitarbeiter lJugendlich = lRepo.Select<AMAMOLOMitarbeiter>(m => m.AMAMIMitarbeiterID == 2).Single();
            // Employee 2 gets a 2008 date of birth, which makes them AHV-free in the evaluation.
            lJugendlich.AMAMIGeburtsdatum = new DateTime(2008, 3, 1);
            lContext.Update(lJugendlich);
            lContext.SaveChanges();
        }
    }
}
