/*
 * Tests the payroll evaluations (wage type recap and employee wage accounts) and the pain.001
 * payment order file against SQLite client, application and, for the payment test, system
 * databases in a temp folder. Field initializers save every AALGlobal value the class touches; the
 * constructor switches to SQLite, year 2024 and client 7, creates client and application schemas
 * and inserts client 7 whose company name the reports show, and Dispose restores all saved values,
 * clears the pools and deletes the folder. LohndatenJanuar builds the shared January payroll rows,
 * LohndatenJanuarZweiMitarbeiter adds the employee master, and each test then fills a selection
 * and checks the data the report layout would receive.
 */
using DevExpress.XtraReports.UI;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Lohnart;
using GalneLor.Report.Lohn.Auswertungen.MitarbeiterLohnkonto;
using GalneLor.Report.Lohn.Lohnart;
using Microsoft.Data.Sqlite;
using System.Xml.Linq;
using Xunit;

namespace GalneLor.Tests
{
    // Evaluations and the payment order file of GalneLor.Lohn on SQLite client and
    // application DBs. The WIAusw* dialogs and their view models hold WPF types, so the tests fill
    // the reports as the dialogs' OK does: selection, standard layout, data provider.
    [Collection("AALGlobal")]
    public class LohnAuswertungenTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the values from before
        /// this class changes them.
        /// </summary>
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorAuswertungen_" + Guid.NewGuid().ToString("N"));
        private readonly string mAltesSystem = AALGlobal.GLDatenbankSystem;
        private readonly string mAlterCS = AALGlobal.GLDatenbankMandantConnectionString;
        private readonly string mAlteApplikation = AALGlobal.GLDatenbankApplikationConnectionString;
        private readonly string mAltesSystemCS = AALGlobal.GLDatenbankSystemConnectionString;
        private readonly int mAltesJahr = AALGlobal.GLLOKalenderJahr;
        private readonly int mAlterMandant = AALGlobal.GLAktuelleMandantenID;
        /// <summary>
        /// Saved and restored in Dispose like the others, although this class never sets it itself.
        /// </summary>
        private readonly AMAMOLOMandantLohn mAlterMandantLohn = AALGlobal.GLMandantLohn;

        public LohnAuswertungenTests()
        {
            Directory.CreateDirectory(mOrdner);
            TestSetup.LogOff();
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLLOKalenderJahr = 2024;
            // Client 7 matches the application row inserted below and the MandantID the selections
            // pass.
            AALGlobal.GLAktuelleMandantenID = 7;
            // The payroll rows stand without the run header and employee master they point to.
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Mandant.sqlite"), ForeignKeys = false }.ToString();
            AALGlobal.GLDatenbankApplikationConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Applikation.sqlite") }.ToString();
            using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                lRepository.DatabaseCreate();
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
                lRepository.DatabaseCreate();
            using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                // "Muster AG" is the company name the evaluation tests expect in
                // Unternehmensadresse.Firmanname.
                AAPDBMandant.Insert(lContext, new AAPMOMandant { AAPMAMandantID = 7, AAPMAName = "Muster", AAPMAFirmenname = "Muster AG", AAPMAOrt = "Bern" });
                lContext.SaveChanges();
            }
        }

        public void Dispose()
        {
            AALGlobal.GLDatenbankSystem = mAltesSystem;
            AALGlobal.GLDatenbankMandantConnectionString = mAlterCS;
            AALGlobal.GLDatenbankApplikationConnectionString = mAlteApplikation;
            // Restored even when SystemDatenbank was not called, in which case it is set back to
            // the value it already has.
            AALGlobal.GLDatenbankSystemConnectionString = mAltesSystemCS;
            AALGlobal.GLLOKalenderJahr = mAltesJahr;
            AALGlobal.GLAktuelleMandantenID = mAlterMandant;
            AALGlobal.GLMandantLohn = mAlterMandantLohn;
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        /// <summary>
        /// Returns a context whose connection is already opened; the caller owns and disposes it.
        /// </summary>
        private static AOMandantLohnContextCore Mandant()
        {
            AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
            return lContext;
        }

        /// <summary>The system DB (bank master data).</summary>
        private void SystemDatenbank()
        {
            // Only the payment test needs bank master data, so the system database is created on
            // demand and the global connection string points at it from then on.
            AALGlobal.GLDatenbankSystemConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "System.sqlite") }.ToString();
            using AOSystemRepositoryCore lRepository = new AOSystemRepositoryCore(AALGlobal.GLDatenbankSystemConnectionString);
            lRepository.DatabaseCreate();
        }

        /// <summary>January with two runs: the monthly run of the 25th (two employees) and a
        /// supplementary run of the 31st (employee 1 only).</summary>
        private static void LohndatenJanuar()
        {
            using AOMandantLohnContextCore lContext = Mandant();
            // The calendar year 2024 row the payroll rows refer to by AMAKJJahr.
            new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOKalenderjahr { AMAKJJahr = 2024, AMAKJBezeichnung = "2024" });
            // Wage type 1000 is a gross wage with a fixed amount, the only wage type the tests
            // evaluate.
            AMADBLOLohnart.Insert(lContext, new AMAMOLOLohnart
            {
                AMAKJJahr = 2024, AMALALohnartNr = 1000, AMALABezeichnung = "Monatslohn",
                AMALALohnartTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn,
                AMALABerechnungsTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FixerBetrag,
            });
            // Tuples are (run, employee, date, amount): run 1 on 25.01 pays employee 1 5000 and
            // employee 2 4000, run 2 on 31.01 pays employee 1 300; all runs give 9300, employee 1
            // gives 5300, run 2 alone gives 300.
            foreach ((int lLauf, int lMitarbeiter, DateTime lDatum, decimal lBetrag) in new[] { (1, 1, new DateTime(2024, 1, 25), 5000m), (1, 2, new DateTime(2024, 1, 25), 4000m), (2, 1, new DateTime(2024, 1, 31), 300m) })
            {
                // The per-run employee row carries the settlement date; limiting to 31.01 later
                // keeps only run 2, whose row has that date.
                lContext.Add(new AMAMOLOLohndatenMitarbeiter { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLaufNr = lLauf, AMAMIMitarbeiterID = lMitarbeiter, AMALMAbrechnungsdatum = lDatum });
                lContext.Add(new AMAMOLOLohndatenLA { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLaufNr = lLauf, AMAMIMitarbeiterID = lMitarbeiter, AMALALohnartNr = 1000, AMALLBetrag = lBetrag });
            }
            lContext.SaveChanges();
        }

        // The wage type recap dialog's OK fills the standard layout 6200 with the year's
        // January wages of all runs; limited to the runs of one settlement date it counts only
        // that run and names the limit in the subtitle.
        [Fact]
        public void LohnartenRekap_FuelltReport_UndNurBestimmteLohnlaeufe()
        {
            LohndatenJanuar();

            // Periods 1 to 12 cover the whole year; all January rows are in period 1.
            AALStrukRepSelektionLohnartenRekap lSelektion = new AALStrukRepSelektionLohnartenRekap { Kalenderjahr = 2024, PeriodeIDVon = 1, PeriodeIDBis = 12 };
            // Loads standard layout 6200 and hands it the data list, as the dialog's OK does.
            XtraReport lReport = AORETool.GetStandardReport(6200);
            lReport.DataSource = LohnartenRekapitulation.GetDatenLohnartenRekapitulation(lSelektion);

            // The data source is a list holding exactly one recap object.
            LohnartenRekapitulation lDaten = Assert.Single(Assert.IsAssignableFrom<List<LohnartenRekapitulation>>(lReport.DataSource));
            Assert.Equal("Muster AG", lDaten.Unternehmensadresse.Firmanname);
            Assert.Equal("2024", lDaten.AktuellesKalenderjahr.Jahr);
            // Without a limit on runs the subtitle stays empty.
            Assert.Equal(string.Empty, lDaten.Untertitel_bei_Einschraenkung_Lohnlaeufe);
            LohnartRekapZeile lZeile = Assert.Single(lDaten.ListeLohnartenRekapZeile);
            // One row for wage type 1000 summing both runs and both employees: 5000 + 4000 + 300 =
            // 9300.
            Assert.Equal((1000, "Monatslohn", 9300m), (lZeile.LohnartNr, lZeile.Bezeichnung, lZeile.Betrag));

            // From and to on 31.01 select only the supplementary run, so the total drops to 300.
            lSelektion.NurBestimmteLohnabrechnungen = true;
            lSelektion.AbrechungsdatumVon = new DateTime(2024, 1, 31);
            lSelektion.AbrechungsdatumBis = new DateTime(2024, 1, 31);
            lDaten = Assert.Single(LohnartenRekapitulation.GetDatenLohnartenRekapitulation(lSelektion));
            Assert.Equal(300m, Assert.Single(lDaten.ListeLohnartenRekapZeile).Betrag);
            // The subtitle names the limit with the date written as dd.MM.yyyy.
            Assert.Contains("31.01.2024", lDaten.Untertitel_bei_Einschraenkung_Lohnlaeufe);
        }
            // The wage account dialog's OK for one employee (Lohnkonti 1) fills layout 6210 with
        // that employee's January wage of both runs and, with the company total, the wages of all.
        [Fact]
        public void Lohnkonto_EinMitarbeiterMitFirmentotal()
        {
            // Wage accounts need the employee master rows as well, which the recap test does
            // without.
            LohndatenJanuarZweiMitarbeiter();

            AALStrukRepSelektionLohnkonto lSelektion = new AALStrukRepSelektionLohnkonto
            {
                MandantID = AALGlobal.GLAktuelleMandantenID, Kalenderjahr = 2024, PeriodeIDVon = 1, PeriodeIDBis = 12, Lohnkonti = 1, MitarbeiterID = 1, InklFirmentotal = true,
            };
            XtraReport lReport = AORETool.GetStandardReport(6210);
            lReport.DataSource = MitarbeiterLohnkonto.GetDatenMitarbeiterLohnkonto(lSelektion);

            MitarbeiterLohnkonto lDaten = Assert.Single(Assert.IsAssignableFrom<List<MitarbeiterLohnkonto>>(lReport.DataSource));
            Assert.Equal("Muster AG", lDaten.Unternehmensadresse.Firmanname);
            var lKonto = Assert.Single(lDaten.ListeMitarbeiterMitLohnkonti);
            var lZeile = Assert.Single(lKonto.ListeLohnkontoZeile, z => z.LohnartNr == 1000);
            // Employee 1 gets 5000 + 300 = 5300 in January, which is also the year total; February
            // has no rows and shows null, not zero.
            Assert.Equal((5300m, 5300m, (decimal?)null), (lZeile.Januar, lZeile.Total, lZeile.Februar));
            var lFirma = Assert.Single(Assert.Single(lDaten.ListeFirmenTotalMitLohnkonti).ListeLohnkontoZeile, z => z.LohnartNr == 1000);
            // The company total adds employee 2's 4000: 5300 + 4000 = 9300.
            Assert.Equal(9300m, lFirma.Januar);
        }

        // The January wages with the two employees they are paid to.
        private void LohndatenJanuarZweiMitarbeiter()
        {
            LohndatenJanuar();
            using (AOMandantLohnContextCore lContext = Mandant())
            {
                // The payroll rows refer to employee IDs 1 and 2, so Anna is inserted and saved
                // first and Marco second.
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 1, AMAMIName = "Muster", AMAMIVorname = "Anna" });
                lContext.SaveChanges();
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 2, AMAMIName = "Rossi", AMAMIVorname = "Marco" });
                lContext.SaveChanges();
            }
        }

        // The wage accounts of all employees (Lohnkonti 0) for a year other than the one set
        // globally list the employees paid in the selected year.
        [Fact]
        public void Lohnkonto_AlleMitarbeiter_AnderesJahrAlsGlobal()
        {
            LohndatenJanuarZweiMitarbeiter();
            // The global year moves to 2025 while the selection asks for 2024, so the result must
            // follow the selection's year.
            AALGlobal.GLLOKalenderJahr = 2025;

            AALStrukRepSelektionLohnkonto lSelektion = new AALStrukRepSelektionLohnkonto
            {
                MandantID = AALGlobal.GLAktuelleMandantenID, Kalenderjahr = 2024, PeriodeIDVon = 1, PeriodeIDBis = 12, Lohnkonti = 0,
            };
            MitarbeiterLohnkonto lDaten = Assert.Single(MitarbeiterLohnkonto.GetDatenMitarbeiterLohnkonto(lSelektion));
            // Employees come in ID order: 5300 for employee 1, 4000 for employee 2 in January.
            Assert.Equal(new decimal?[] { 5300m, 4000m }, lDaten.ListeMitarbeiterMitLohnkonti.Select(k => Assert.Single(k.ListeLohnkontoZeile, z => z.LohnartNr == 1000).Januar));
        }

        // Wage rows of one wage type whose QST code comes padded with blanks, as a padded
        // character column gives it, make one wage account row over the months.
        [Fact]
        public void Lohnkonto_QSTCodeMitLeerzeichen_EineZeile()
        {
            // Only employee 1 is inserted here; the rows of employee 2 have no master row.
            LohndatenJanuar();
            using (AOMandantLohnContextCore lContext = Mandant())
            {
                AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 1, AMAMIName = "Muster", AMAMIVorname = "Anna" });
                lContext.SaveChanges();
                // Run 3 of employee 1 in periods 1 and 2, both with the code "A1" plus a trailing
                // blank.
                foreach ((int lPeriode, decimal lBetrag) in new[] { (1, 100m), (2, 200m) })
                    lContext.Add(new AMAMOLOLohndatenLA { AMAKJJahr = 2024, AMAAPPeriodeID = lPeriode, AMALKLaufNr = 3, AMAMIMitarbeiterID = 1, AMALALohnartNr = 1000, AMALLBetrag = lBetrag, AMALAQSTCode = "A1 " });
                lContext.SaveChanges();
            }

            AALStrukRepSelektionLohnkonto lSelektion = new AALStrukRepSelektionLohnkonto
            {
                MandantID = AALGlobal.GLAktuelleMandantenID, Kalenderjahr = 2024, PeriodeIDVon = 1, PeriodeIDBis = 12, Lohnkonti = 1, MitarbeiterID = 1,
            };
            var lKonto = Assert.Single(Assert.Single(MitarbeiterLohnkonto.GetDatenMitarbeiterLohnkonto(lSelektion)).ListeMitarbeiterMitLohnkonti);
            // Employee 1's wage type 1000 rows from runs 1 and 2 carry no QST code and form
            // another row, hence the filter on the trimmed code "A1".
            var lZeile = Assert.Single(lKonto.ListeLohnkontoZeile, z => z.LohnartNr == 1000 && z.QSTCode == "A1");
            // Both padded rows end in the same account row: 100 in January and 200 in February.
            Assert.Equal((100m, 200m), (lZeile.Januar, lZeile.Februar));
        }

        // A payment order of two salary payouts (as the transfer dialog hands it over) is
        // written to a pain.001.001.03.ch.02 file: debit IBAN of the client's bank account, one
        // transaction per employee with amount, currency, IBAN and the clearing number of the
        // creditor bank, header count and control sum of the order.
        [Fact]
        public void Zahlungsauftrag_Pain001MitBetraegenUndIBAN()
        {
            SystemDatenbank();
            using (AOSystemContextCore lContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
            {
                // Bank master row for clearing number 762; the first employee's IBAN has 00762 as
                // its fifth to ninth characters, and the test expects MmbId 762 for that
                // transaction.
                lContext.Add(new ASYMOBCBankenstamm { ASYBCBBCNr = 762, ASYBCBHauptsitz = 762, ASYBCBSWIFT = "POFICHBEXXX" });
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = Mandant())
            {
                new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOFinanzInstitut { AMAFIBCNrHauptsitz = 762 });
                lContext.SaveChanges();
                // The client's active account; its IBAN is expected as the debit account of the
                // payment block.
                AMADBLOFinanzInstitutKonto.Insert(lContext, new AMAMOLOFinanzInstitutKonto
                {
                    AMAFIBCNrHauptsitz = 762, AMAFIKArtFinanzInstitutKonto = (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Konto, AMAFIKAktiv = true,
                    AMAFIKIBAN = "CH5604835012345678009", AMAFIKInhaberName = "Muster AG", AMAFIKWrgISOCode = "CHF",
                });
                lContext.SaveChanges();
                lContext.Add(new AMAMOLOZahlungsAuftrag
                {
                    AMAZAZahlungsAuftragID = 1, AMAFIKID = 100001, AMAZABezeichnung = "Lohn Januar", AMAZAAnzahlZahlungen = 2, AMAZATotalBetragFW = 7300.50m,
                    AMAZAAvisierungsSteuerung = (int)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.EinzelKeineAnzeige, AMAZAISO20022GuidZahlID = "ZA-2024-01",
                });
                // Per employee: master, payout account, payroll row and payout row, the last
                // linked to payment order 1.
                foreach ((int lID, string lName, string lIBAN, decimal lBetrag) in new[] { (1, "Muster", "CH9300762011623852957", 4200.50m), (2, "Rossi", "CH4431999123000889012", 3100m) })
                {
                    AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = lID, AMAMIName = lName, AMAMIVorname = "Anna", AMAMIStrasse = "Weg " + lID, AMAMIPlz = "3000", AMAMIOrt = "Bern", AMAMILandCD = "CH" });
                    // The employee is saved before the rows that refer to it are added.
                    lContext.SaveChanges();
                    lContext.Add(new AMAMOLOMitarbeiterAuszahlung { AMAMIMitarbeiterID = lID, AMAMAAuszahlungsID = 1, AMAMAIBAN = lIBAN, AMAMAWrgISOCode = "CHF" });
                    lContext.Add(new AMAMOLOLohndatenMitarbeiter { AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = lID, AMALMPersonalnummer = lID, AMALMName = lName });
                    lContext.Add(new AMAMOLOLohndatenMitarbeiterAuszahlung
                    {
                        AMAKJJahr = 2024, AMAAPPeriodeID = 1, AMALKLaufNr = 1, AMAMIMitarbeiterID = lID, AMALMAID = 1, AMAMAAuszahlungsID = 1,
                        AMALMATyp = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Lohn, AMALMAAuszahlungsDatum = new DateTime(2024, 1, 25),
                        AMALMAAuszahlungsBetrag = lBetrag, AMALMAAuszahlungsBetragFW = lBetrag, AMALMAWrgISOCode = "CHF", AMAZAZahlungsAuftragID = 1, AMALMAISO20022GuidEndToEndID = "E2E-" + lID,
                    });
                }
                lContext.SaveChanges();
            }

            AALTestGetPaymentDocument lDokument = AOLOZahlungsauftrag.CreateXML_PaymentDocument(new AALStrukCreatePaymentXML
            {
                MandantID = AALGlobal.GLAktuelleMandantenID, ZahlungsAuftragID = 1, SoftwareName = "Lohn", Version = "1.3.6", Erstellungdatum = new DateTime(2024, 1, 20),
            });
            // Abbruch false means building the document was not aborted.
            Assert.False(lDokument.Verarbeitung.Abbruch);
            string lDatei = Path.Combine(mOrdner, "Zahlungsauftrag.xml");
            // The document is written to disk and read back, so the assertions check the file
            // itself.
            lDokument.PaymentDocument.SaveToFile(lDatei);

            XDocument lXml = XDocument.Load(lDatei);
            // Namespace of the Swiss pain.001.001.03.ch.02 schema; every element lookup below
            // needs it.
            XNamespace n = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd";
            XElement lKopf = lXml.Root.Element(n + "CstmrCdtTrfInitn").Element(n + "GrpHdr");
            Assert.Equal(("ZA-2024-01", "2", 7300.50m, "Muster AG"), ((string)lKopf.Element(n + "MsgId"), (string)lKopf.Element(n + "NbOfTxs"), (decimal)lKopf.Element(n + "CtrlSum"), (string)lKopf.Element(n + "InitgPty").Element(n + "Nm")));
            // Both payouts share one PmtInf block holding their two transactions.
            XElement lZahlung = Assert.Single(lXml.Root.Element(n + "CstmrCdtTrfInitn").Elements(n + "PmtInf"));
            Assert.Equal("2024-01-25", (string)lZahlung.Element(n + "ReqdExctnDt"));
            Assert.Equal("CH5604835012345678009", (string)lZahlung.Element(n + "DbtrAcct").Element(n + "Id").Element(n + "IBAN"));
            List<XElement> lTransaktionen = lZahlung.Elements(n + "CdtTrfTxInf").ToList();
            Assert.Equal(2, lTransaktionen.Count);
            // Transactions are found by creditor IBAN, so their order in the file does not matter.
            XElement lMuster = lTransaktionen.Single(t => (string)t.Element(n + "CdtrAcct").Element(n + "Id").Element(n + "IBAN") == "CH9300762011623852957");
            XElement lInstdAmt = lMuster.Element(n + "Amt").Element(n + "InstdAmt");
            Assert.Equal(("CHF", 4200.50m), ((string)lInstdAmt.Attribute("Ccy"), (decimal)lInstdAmt));
            Assert.Equal("E2E-1", (string)lMuster.Element(n + "PmtId").Element(n + "EndToEndId"));
            // The creditor name starts with surname then first name; only the start is checked.
            Assert.StartsWith("Muster Anna", (string)lMuster.Element(n + "Cdtr").Element(n + "Nm"));
            Assert.Equal("762", (string)lMuster.Descendants(n + "MmbId").Single());
            XElement lRossi = lTransaktionen.Single(t => (string)t.Element(n + "CdtrAcct").Element(n + "Id").Element(n + "IBAN") == "CH4431999123000889012");
            // Rossi's transaction carries his 3100.
            Assert.Equal(3100m, (decimal)lRossi.Element(n + "Amt").Element(n + "InstdAmt"));
        }
    }
}
