/*
 * Tests payroll payment processing against three fresh SQLite databases (client, system,
 * application) in a temp folder of their own. The constructor points the AALGlobal connection
 * strings at those files, creates their schemas and registers client 1 in the application
 * database. FreigegebenerVorschuss then stores a company account, an employee with an IBAN payout
 * way and a released advance. Each test passes advances to
 * WIZahlungsauftragDetailViewModel.ZahlungsauftragSpeichern, builds the payment document with
 * AOLOZahlungsauftrag.CreateXML_PaymentDocument, saves it to a file and reads it back with LINQ to
 * XML. The "AALGlobal" collection keeps these tests from running alongside others that change the
 * same globals.
 */
using System.Xml.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Model;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GalneLor.Tests
{
    // Payroll processing screens: payouts and payment orders, on SQLite client,
    // system and application DBs in a temp folder.
    [Collection("AALGlobal")]
    public class LohnVerarbeitungTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own folder and database
        /// files.
        /// </summary>
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorLohnVerarbeitung_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// These initializers run before the constructor changes the globals, so they hold the
        /// previous values for Dispose to restore.
        /// </summary>
        private readonly string mAltesSystem = AALGlobal.GLDatenbankSystem;
        private readonly string mAlterMandantCS = AALGlobal.GLDatenbankMandantConnectionString;
        private readonly string mAlterSystemCS = AALGlobal.GLDatenbankSystemConnectionString;
        private readonly string mAlterApplikationCS = AALGlobal.GLDatenbankApplikationConnectionString;
        /// <summary>
        /// The current client ID is global too; the constructor sets it to 1 for the duration of
        /// the test.
        /// </summary>
        private readonly int mAlterMandant = AALGlobal.GLAktuelleMandantenID;

        /// <summary>
        /// The employee IBAN is expected as the creditor account and the company IBAN as the debtor
        /// account in the generated XML.
        /// </summary>
        private const string IBAN_MITARBEITER = "CH9300762011623852957";
        private const string IBAN_UNTERNEHMEN = "CH5604835012345678009";

        public LohnVerarbeitungTests()
        {
            Directory.CreateDirectory(mOrdner);
            TestSetup.LogOff();
            // The database system global holds the enum's integer value as text.
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankMandantConnectionString = CS("Mandant");
            AALGlobal.GLDatenbankSystemConnectionString = CS("System");
            AALGlobal.GLDatenbankApplikationConnectionString = CS("Applikation");
            // Client 1 matches the row inserted below and the MandantID passed to
            // CreateXML_PaymentDocument.
            AALGlobal.GLAktuelleMandantenID = 1;
            // Each database gets its schema from its own repository type before any context opens
            // it.
            using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
                lRepository.DatabaseCreate();
            using (AOSystemRepositoryCore lRepository = new AOSystemRepositoryCore(AALGlobal.GLDatenbankSystemConnectionString))
                lRepository.DatabaseCreate();
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
                lRepository.DatabaseCreate();
            using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                // Registers client 1 with a company name in the application database.
                AAPDBMandant.Insert(lContext, new AAPMOMandant { AAPMAMandantID = 1, AAPMAFirmenname = "Muster AG", AAPMAName = "Muster AG" });
                lContext.SaveChanges();
            }
        }

        /// <summary>
        /// For example, CS("System") gives a connection string whose data source is System.sqlite
        /// in the test folder.
        /// </summary>
        private string CS(string pName) => new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, pName + ".sqlite") }.ToString();

        public void Dispose()
        {
            AALGlobal.GLDatenbankSystem = mAltesSystem;
            AALGlobal.GLDatenbankMandantConnectionString = mAlterMandantCS;
            AALGlobal.GLDatenbankSystemConnectionString = mAlterSystemCS;
            AALGlobal.GLDatenbankApplikationConnectionString = mAlterApplikationCS;
            AALGlobal.GLAktuelleMandantenID = mAlterMandant;
            // Pooled connections could keep the files open, which would block the folder delete.
            SqliteConnection.ClearAllPools();
            // A failed cleanup must not fail the test, so an IOException is swallowed.
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        /// <summary>
        /// The company's bank account, an employee with an IBAN payment way and a released advance
        /// of 500 CHF paid to it.
        /// </summary>
        private static AMAMOLOMitarbeiterVorschuss FreigegebenerVorschuss()
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContext);
            // The financial institution is saved first under BC number 9000, the same number the
            // company account carries.
            lRepo.Insert(new AMAMOLOFinanzInstitut { AMAFIBCNrHauptsitz = 9000 });
            lContext.SaveChanges();
            // The company account is active and default, in CHF, with the company IBAN; the tests
            // find it again by that IBAN among the active accounts.
            AMADBLOFinanzInstitutKonto.Insert(lContext, new AMAMOLOFinanzInstitutKonto
            {
                AMAFIBCNrHauptsitz = 9000, AMAFIKArtFinanzInstitutKonto = (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Konto,
                AMAFIKAktiv = true, AMAFIKDefault = true, AMAFIKKontoBezeichnung = "Lohnkonto", AMAFIKWrgISOCode = "CHF", AMAFIKIBAN = IBAN_UNTERNEHMEN,
                AMAFIKAdresseVonUnternehmen = false, AMAFIKInhaberName = "Muster AG", AMAFIKInhaberOrt = "Bern", AMAFIKInhaberPlz = "3000", AMAFIKInhaberLandCD = "CH"
            });
            lContext.SaveChanges();
            // The first employee in the fresh database; the payout way and the advance refer to it
            // as ID 1.
            AMADBLOMitarbeiter.Insert(lContext, new AMAMOLOMitarbeiter { AMAMIPersonalnummer = 1, AMAMIName = "Muster", AMAMIVorname = "Anna" });
            lContext.SaveChanges();
            // Payout way 1 sends 100 percent to the employee's IBAN in Switzerland; it is only
            // inserted here and saved together with the advance.
            lRepo.Insert(new AMAMOLOMitarbeiterAuszahlung
            {
                AMAMIMitarbeiterID = 1, AMAMAAuszahlungsID = 1, AMAMAStatusAktiv = true, AMAMAAuszahlungsTyp = (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBANInland,
                AMAMAIBAN = IBAN_MITARBEITER, AMAMAWrgISOCode = "CHF", AMAMALandCD = "CH", AMAMAAdresseVonMitarbeiter = false,
                AMAMABeguenstigteName = "Anna Muster", AMAMABeguenstigtePlz = "3000", AMAMABeguenstigteOrt = "Bern", AMAMABeguenstigteLandCD = "CH",
                AMAMAVerteilmodus = (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumVerteilmodus.Prozent, AMAMAProzentWert = 100
            });
            // 500 CHF at rate 1, so amount and foreign-currency amount are equal; paid through
            // payout way 1 and set to KontrolliertZahlungsfreigabe, the released state an order
            // takes in.
            AMAMOLOMitarbeiterVorschuss lVorschuss = new AMAMOLOMitarbeiterVorschuss
            {
                AMAMIMitarbeiterID = 1, AMAMVVorschussTyp = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss,
                AMAMVBetrag = 500m, AMAMVBetragFW = 500m, AMAMVKurs = 1m, AMAMVKWrgISOCode = "CHF", AMAMVAusRueckZahlungdatum = new DateTime(2024, 1, 25),
                AMAMAAuszahlungsID = 1, AMAMVAuszahlungsStatus = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.KontrolliertZahlungsfreigabe
            };
            AMADBLOMitarbeiterVorschuss.Insert(lContext, lVorschuss);
            lContext.SaveChanges();
            // The returned object is the one inserted, so callers can pass it on or change it.
            return lVorschuss;
        }

        // A released advance is put into a new payment order (status Bereit, count and total, the advance
        // attached), the order is written as pain.001 with the employee's IBAN and amount, and after the
        // transfer the order is transmitted and the advance paid.
        [Fact]
        public void Zahlungsauftrag_AusFreigegebenerAuszahlung_WirdAlsPain001GeschriebenUndUebermittelt()
        {
            AMAMOLOMitarbeiterVorschuss lVorschuss = FreigegebenerVorschuss();

            int lBelastungsKonto;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                lBelastungsKonto = AMADBLOFinanzInstitutKonto.SelectAllAktiven(lContext).Single(s => s.AMAFIKIBAN == IBAN_UNTERNEHMEN).AMAFIKID;

            // The order is given no payroll payouts and one advance.
            AMAMOLOZahlungsAuftrag lAuftrag = WIZahlungsauftragDetailViewModel.ZahlungsauftragSpeichern(
                new AMAMOLOZahlungsAuftrag
                {
                    AMAZABezeichnung = "Zahlungsauftrag Januar", AMAZAErstellungsDatum = new DateTime(2024, 1, 20), AMAFIKID = lBelastungsKonto,
                    AMAZAStatus = (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Bereit,
                    AMAZAAvisierungsSteuerung = (int)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.EinzelKeineAnzeige
                },
                true, new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(), new List<AMAMOLOMitarbeiterVorschuss> { lVorschuss });
            // A positive ID shows the order was written and received its generated key.
            Assert.True(lAuftrag.AMAZAZahlungsAuftragID > 0);

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Read in a fresh context together with the payout details, so the assertions see
                // what was stored and not the object in memory.
                AMAMOLOZahlungsAuftrag lGespeichert = AMADBLOZahlungsAuftrag.SelectOneInklusivAuszahlungsDetails(lContext, lAuftrag);
                Assert.Equal((int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Bereit, lGespeichert.AMAZAStatus);
                // One advance of 500 CHF gives one payment and a total of 500.
                Assert.Equal(1, lGespeichert.AMAZAAnzahlZahlungen);
                Assert.Equal(500m, lGespeichert.AMAZATotalBetragFW);
                AMAMOLOMitarbeiterVorschuss lImAuftrag = Assert.Single(lGespeichert.ListMitarbeiterVorschuss);
                // Taking the advance into the order moves it from released to InZahlauftrag.
                Assert.Equal((int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.InZahlauftrag, lImAuftrag.AMAMVAuszahlungsStatus);
            }

            // The document is built from the stored order, identified by client 1 and the order
            // ID.
            AALTestGetPaymentDocument lDokument = AOLOZahlungsauftrag.CreateXML_PaymentDocument(new AALStrukCreatePaymentXML
            {
                MandantID = 1, ZahlungsAuftragID = lAuftrag.AMAZAZahlungsAuftragID, SoftwareName = "GalneLor", Version = "1", Erstellungdatum = new DateTime(2024, 1, 20)
            });
            // If processing aborted, the joined processing messages become the failure text.
            Assert.True(lDokument.Verarbeitung.Abbruch != true, string.Join("; ", lDokument.Verarbeitung.ListMessages));
            string lDatei = Path.Combine(mOrdner, "Zahlungsauftrag.xml");
            lDokument.PaymentDocument.SaveToFile(lDatei);
            XDocument lXml = XDocument.Load(lDatei);
            // Element lookups must use the document's namespace; the root element is checked to be
            // in it.
            XNamespace lNs = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd";
            Assert.Equal(lNs, lXml.Root.Name.Namespace);
            // NbOfTxs counts the transactions: one for the single advance.
            Assert.Equal("1", lXml.Descendants(lNs + "NbOfTxs").Single().Value);
            // In pain.001 the debtor account (DbtrAcct) pays and the creditor account (CdtrAcct)
            // receives, here company and employee.
            Assert.Equal(IBAN_UNTERNEHMEN, lXml.Descendants(lNs + "DbtrAcct").Descendants(lNs + "IBAN").Single().Value);
            Assert.Equal(IBAN_MITARBEITER, lXml.Descendants(lNs + "CdtrAcct").Descendants(lNs + "IBAN").Single().Value);
            XElement lBetrag = lXml.Descendants(lNs + "InstdAmt").Single();
            Assert.Equal("CHF", (string)lBetrag.Attribute("Ccy"));
            // The amount is parsed with the invariant culture, whose decimal separator is the
            // point the XML uses.
            Assert.Equal(500m, decimal.Parse(lBetrag.Value, System.Globalization.CultureInfo.InvariantCulture));

            // Marks the stored order as transmitted.
            WIZahlungsauftragUeberweisenViewModel.Uebermittelt(lAuftrag);
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMAMOLOZahlungsAuftrag lUebermittelt = AMADBLOZahlungsAuftrag.SelectOneInklusivAuszahlungsDetails(lContext, lAuftrag);
                Assert.Equal((int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Uebermittelt, lUebermittelt.AMAZAStatus);
                // Transmission moves the order to Uebermittelt and its advance to Ausbezahlt.
                Assert.Equal((int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt, Assert.Single(lUebermittelt.ListMitarbeiterVorschuss).AMAMVAuszahlungsStatus);
            }
        }

        // Payouts on January 12 and November 2 of one year in the same currency form two blocks; their
        // PmtInfId and InstrId must differ (unpadded dates gave "2024112" for both).
        [Fact]
        public void Zahlungsauftrag_ZweiAuszahlungsdaten_EindeutigePmtInfIdUndInstrId()
        {
            AMAMOLOMitarbeiterVorschuss lVorschuss1 = FreigegebenerVorschuss();
            // The date is changed only on the returned object and not saved here; this object goes
            // to ZahlungsauftragSpeichern in that state.
            lVorschuss1.AMAMVAusRueckZahlungdatum = new DateTime(2024, 1, 12);
            // A second advance of 300 CHF for the same employee and payout way 1, dated 2 November
            // 2024, also released.
            AMAMOLOMitarbeiterVorschuss lVorschuss2 = new AMAMOLOMitarbeiterVorschuss
            {
                AMAMIMitarbeiterID = 1, AMAMVVorschussTyp = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss,
                AMAMVBetrag = 300m, AMAMVBetragFW = 300m, AMAMVKurs = 1m, AMAMVKWrgISOCode = "CHF", AMAMVAusRueckZahlungdatum = new DateTime(2024, 11, 2),
                AMAMAAuszahlungsID = 1, AMAMVAuszahlungsStatus = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.KontrolliertZahlungsfreigabe
            };
            int lBelastungsKonto;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AMADBLOMitarbeiterVorschuss.Insert(lContext, lVorschuss2);
                lContext.SaveChanges();
                // The debit account is looked up by the company IBAN as in the first test.
                lBelastungsKonto = AMADBLOFinanzInstitutKonto.SelectAllAktiven(lContext).Single(s => s.AMAFIKIBAN == IBAN_UNTERNEHMEN).AMAFIKID;
            }

            // Both advances go into one order, so the document holds two payments.
            AMAMOLOZahlungsAuftrag lAuftrag = WIZahlungsauftragDetailViewModel.ZahlungsauftragSpeichern(
                new AMAMOLOZahlungsAuftrag
                {
                    AMAZABezeichnung = "Zahlungsauftrag 2024", AMAZAErstellungsDatum = new DateTime(2024, 1, 10), AMAFIKID = lBelastungsKonto,
                    AMAZAStatus = (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Bereit,
                    AMAZAAvisierungsSteuerung = (int)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.EinzelKeineAnzeige
                },
                true, new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(), new List<AMAMOLOMitarbeiterVorschuss> { lVorschuss1, lVorschuss2 });

            AALTestGetPaymentDocument lDokument = AOLOZahlungsauftrag.CreateXML_PaymentDocument(new AALStrukCreatePaymentXML
            {
                MandantID = 1, ZahlungsAuftragID = lAuftrag.AMAZAZahlungsAuftragID, SoftwareName = "GalneLor", Version = "1", Erstellungdatum = new DateTime(2024, 1, 10)
            });
            Assert.True(lDokument.Verarbeitung.Abbruch != true, string.Join("; ", lDokument.Verarbeitung.ListMessages));
            string lDatei = Path.Combine(mOrdner, "Zahlungsauftrag2.xml");
            lDokument.PaymentDocument.SaveToFile(lDatei);
            XDocument lXml = XDocument.Load(lDatei);
            XNamespace lNs = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd";
            // One PmtInfId per payment block and one InstrId per transaction are collected.
            List<string> lPmtInfIds = lXml.Descendants(lNs + "PmtInfId").Select(s => s.Value).ToList();
            List<string> lInstrIds = lXml.Descendants(lNs + "InstrId").Select(s => s.Value).ToList();
            // Two blocks and two transactions are expected; a Distinct count of two shows that no
            // ID repeats.
            Assert.Equal(2, lPmtInfIds.Count);
            Assert.Equal(2, lPmtInfIds.Distinct().Count());
            Assert.Equal(2, lInstrIds.Count);
            Assert.Equal(2, lInstrIds.Distinct().Count());
        }
    }
}
