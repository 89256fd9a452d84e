using DevExpress.XtraReports.UI;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Lohnart;
using GalneLor.Utilities;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System.Xml;
using Xunit;

namespace GalneLor.Tests
{
    /// <summary>
    /// GalneLor.Report on SQLite in a temp folder: layouts kept in the client DB by the report
    /// administration and a chosen layout filled by its data provider up to the preview.
    /// </summary>
    public class ReportTests : IDisposable
    {
        private readonly string mOrdner;
        private readonly string mAltesDatenbankSystem;
        private readonly string mAltApplikation;
        private readonly string mAltMandant;
        private readonly int mAltMandantID;
        private readonly int mAltKalenderJahr;

        public ReportTests()
        {
            mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorReportTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mOrdner);
            mAltesDatenbankSystem = AALGlobal.GLDatenbankSystem;
            mAltApplikation = AALGlobal.GLDatenbankApplikationConnectionString;
            mAltMandant = AALGlobal.GLDatenbankMandantConnectionString;
            mAltMandantID = AALGlobal.GLAktuelleMandantenID;
            mAltKalenderJahr = AALGlobal.GLLOKalenderJahr;
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankApplikationConnectionString = ConnectionString("Applikation");
            AALGlobal.GLDatenbankMandantConnectionString = ConnectionString("Mandant");
            using (AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                lRepository.DatabaseCreate();
            }
            using (AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                lRepository.DatabaseCreate();
            }
        }

        public void Dispose()
        {
            AALGlobal.GLDatenbankSystem = mAltesDatenbankSystem;
            AALGlobal.GLDatenbankApplikationConnectionString = mAltApplikation;
            AALGlobal.GLDatenbankMandantConnectionString = mAltMandant;
            AALGlobal.GLAktuelleMandantenID = mAltMandantID;
            AALGlobal.GLLOKalenderJahr = mAltKalenderJahr;
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        private string ConnectionString(string pName)
        {
            return new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, pName + ".sqlite"), Mode = SqliteOpenMode.ReadWriteCreate, ForeignKeys = true }.ToString();
        }

        private static AOMandantLohnContextCore Mandant()
        {
            AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
            return lContext;
        }

        /// <summary>
        /// A new layout of type 6180 is stored with the standard layout (as the detail dialog
        /// saves it), read back, copied as a new record that never takes the default flag, exported to
        /// a file and imported back as a new layout.
        /// </summary>
        [Fact]
        public void Layout_SpeichernLesenKopieren()
        {
            AMAMOLOReport lNeu = new AMAMOLOReport { AMAREReportTyp = 6180, AMAREBezeichnung = "Lohnarten", AMAREDefaultReport = true, Report = AORETool.GetStandardReport(6180) };
            using (AOMandantLohnContextCore lContext = Mandant())
            {
                // The version the client DB initialisation stores; the export writes it, the import checks it.
                AMADBParameter.Insert(lContext, new AMAMOParameter { AMAPACode = AMAMOParameter.MADATENBANKVERSION, AMAPAWert = AALVersion.GLProgrammDBVersionMandant.ToString() });
                AMADBLOReport.InsertOderUpdate(lContext, lNeu, true);
                AMADBLOReport.UpdateVorlageAndDefault(lContext, lNeu);
                lContext.SaveChanges();
            }

            XtraReport lGelesen = AORETool.GetReport(lNeu.AMAREReportID).Report;
            Assert.IsType<XtraReport>(lGelesen);
            Assert.Equal("ReportLohnartenstamm", lGelesen.Name);
            Assert.Equal("ListeLohnarten", lGelesen.DataMember);

            // Copy: read, then saved in new mode under a new ID with the default flag off.
            AMAMOLOReport lKopie;
            using (AOMandantLohnContextCore lContext = Mandant())
            {
                lKopie = AMADBLOReport.SelectOne_NEU(lContext, lNeu).Report;
                lKopie.AMAREBezeichnung = "Lohnarten Kopie";
                lKopie.AMAREDefaultReport = false;
                AMADBLOReport.InsertOderUpdate(lContext, lKopie, true);
                AMADBLOReport.UpdateVorlageAndDefault(lContext, lKopie);
                lContext.SaveChanges();
            }

            using (AOMandantLohnContextCore lContext = Mandant())
            {
                List<AMAMOLOReport> lListe = AMADBLOReport.SelectAll(lContext, 6180).ToList();
                Assert.Equal(new[] { lNeu.AMAREReportID, lNeu.AMAREReportID + 1 }, lListe.Select(s => s.AMAREReportID));
                Assert.Equal(new bool?[] { true, false }, lListe.Select(s => s.AMAREDefaultReport));
                Assert.Equal(lListe[0].AMAREReportDefintion, lListe[1].AMAREReportDefintion);
            }

            // Export as the administration writes it (Backup/ExportReport/Lohn/AMALOReport/Row), then
            // import: the one record read back is inserted as a new layout under the next ID.
            string lDatei = Path.Combine(mOrdner, "ExportReport.xml");
            XmlDocument lXml = new XmlDocument();
            XmlElement lRoot = lXml.CreateElement("Backup");
            lXml.AppendChild(lRoot);
            XmlElement lExport = lXml.CreateElement("ExportReport");
            lExport.SetAttribute("Export", "ExportReport");
            lExport.SetAttribute("DBVersion", AMADBParameter.GetMandantDBParameter("MADBVE"));
            XmlElement lLohn = lXml.CreateElement("Lohn");
            using (AOMandantLohnContextCore lContext = Mandant())
            {
                AOUDatensicherung.DataFromDBToXML(lXml, lLohn, new List<AMAMOLOReport> { AMADBLOReport.SelectOne_NEU(lContext, lKopie).Report }, "AMALOReport");
            }
            lExport.AppendChild(lLohn);
            lRoot.AppendChild(lExport);
            lXml.Save(lDatei);

            XmlDocument lDatei2 = new XmlDocument();
            lDatei2.Load(lDatei);
            XmlNode lNode = lDatei2.SelectSingleNode("/Backup/ExportReport[@Export='ExportReport']");
            Assert.True(Convert.ToInt32(lNode.Attributes["DBVersion"].Value) >= 1054);
            AMAMOLOReport lImport = Assert.Single(AOUDatensicherung.DataFromXMLToDB<AMAMOLOReport>(lNode, "AMALOReport", AALGlobal.AALDatensicherungBereich.Lohn));
            Assert.Equal("Lohnarten Kopie", lImport.AMAREBezeichnung);
            AMAMOLOReport lNeuImport = new AMAMOLOReport { AMAREReportTyp = lImport.AMAREReportTyp, AMAREBezeichnung = lImport.AMAREBezeichnung, AMAREReportDefintion = lImport.AMAREReportDefintion };
            using (AOMandantLohnContextCore lContext = Mandant())
            {
                AMADBLOReport.Insert(lContext, lNeuImport);
                lContext.SaveChanges();
            }
            Assert.Equal(lKopie.AMAREReportID + 1, lNeuImport.AMAREReportID);
            Assert.Equal("ListeLohnarten", AORETool.GetReport(lNeuImport.AMAREReportID).Report.DataMember);
        }

        /// <summary>
        /// With a stored default layout the selection preselects it and offers the standard
        /// layout (-1) first; "ignore the standard" hides it. The chosen standard layout of 6180 is
        /// filled by its data provider from the client DB, up to the preview call.
        /// </summary>
        [Fact]
        public void Auswahl_UndStandardLayoutMitDaten()
        {
            AALGlobal.GLAktuelleMandantenID = 7;
            AALGlobal.GLLOKalenderJahr = 2024;
            using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AAPDBMandant.Insert(lContext, new AAPMOMandant { AAPMAMandantID = 7, AAPMAName = "Muster", AAPMAFirmenname = "Muster AG", AAPMAOrt = "Bern" });
                lContext.SaveChanges();
            }
            using (AOMandantLohnContextCore lContext = Mandant())
            {
                new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOKalenderjahr { AMAKJJahr = 2024, AMAKJBezeichnung = "2024" });
                AMADBLOLohnart.Insert(lContext, new AMAMOLOLohnart
                {
                    AMAKJJahr = 2024,
                    AMALALohnartNr = 1000,
                    AMALABezeichnung = "Monatslohn",
                    AMALALohnartTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn,
                    AMALABerechnungsTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FixerBetrag,
                });
                AMADBLOReport.Insert(lContext, new AMAMOLOReport { AMAREReportTyp = 6180, AMAREBezeichnung = "Eigen", AMAREDefaultReport = true, AMAREVorgabeIgnorieren = false, Report = AORETool.GetStandardReport(6180) });
                lContext.SaveChanges();
            }

            AALStrukAuswahlReport lAuswahl = AORETools.GetListReport(60, 6180);
            Assert.Equal(new[] { -1, 1 }, lAuswahl.ListReport.Select(s => s.AMAREReportID));
            Assert.Equal(1, lAuswahl.AuswahlReport.AMAREReportID);

            using (AOMandantLohnContextCore lContext = Mandant())
            {
                AMAMOLOReport lEigen = AMADBLOReport.SelectAll(lContext, 6180).Single();
                lEigen.AMAREVorgabeIgnorieren = true;
                AMADBLOReport.InsertOderUpdate(lContext, lEigen, false);
                lContext.SaveChanges();
            }
            Assert.Equal(new[] { 1 }, AORETools.GetListReport(60, 6180).ListReport.Select(s => s.AMAREReportID));

            // The caller (wage type master list) fills the chosen layout and hands it to the preview.
            XtraReport lReport = AORETool.GetStandardReport(6180);
            lReport.DataSource = Lohnartenstamm.GetDatenLohnartenstamm(AALGlobal.GLLOKalenderJahr);

            Lohnartenstamm lDaten = Assert.Single(Assert.IsAssignableFrom<List<Lohnartenstamm>>(lReport.DataSource));
            Assert.Equal("Muster AG", lDaten.Unternehmensadresse.Firmanname);
            Assert.Equal("2024", lDaten.AktuellesKalenderjahr.Jahr);
            Assert.Equal("Monatslohn", Assert.Single(lDaten.ListeLohnarten).Bezeichnung);
            Assert.NotNull(typeof(Lohnartenstamm).GetProperty(lReport.DataMember));
        }

        /// <summary>
        /// The transmitter-result layout (6500) the ELM screen chooses gets the ResultQST rows; its data member is a
        /// path of those rows, list by list, so the layout shows the persons of the result.
        /// </summary>
        [Fact]
        public void TransmitterResultLayout_DataMember_IstPfadDerQSTResultate()
        {
            Type lTyp = typeof(GalneLor.Report.Lohn.Auswertungen.Transmitter.ResultQST);
            foreach (string lTeil in AORETool.GetStandardReport(6500).DataMember.Split('.'))
            {
                lTyp = lTyp.GetProperty(lTeil)?.PropertyType;
                Assert.True(lTyp != null, lTeil);
                lTyp = lTyp.IsGenericType ? lTyp.GetGenericArguments().Single() : lTyp;
            }
            Assert.Equal(typeof(GalneLor.Report.Lohn.Transmitter.Person), lTyp);
        }

        /// <summary>
        /// The rows of a payment order are read from its payouts and advances; when the advances
        /// can no longer be read (their table is gone), the error reaches the caller instead of a
        /// list that looks complete. (Orders without rows: building a row needs WPF converters.)
        /// </summary>
        [Fact]
        public void Auszahlungen_FehlerBeimLesenDerVorschuesse_ErreichtDenAufrufer()
        {
            using AOMandantLohnContextCore lContext = Mandant();
            AMAMOLOZahlungsAuftrag lAuftrag = AMADBLOZahlungsAuftrag.Insert(lContext, new AMAMOLOZahlungsAuftrag { AMAZABezeichnung = "Januar", AMAZAStatus = (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Bereit });
            lContext.SaveChanges();
            Assert.Empty(GalneLor.Report.Lohn.Auszahlung.Auszahlung.GetDatenAuszahlungen(lContext, lAuftrag));

            lContext.Database.ExecuteSqlRaw("DROP TABLE AMALOMitarbeiterVorschuss");
            Assert.ThrowsAny<Exception>(() => GalneLor.Report.Lohn.Auszahlung.Auszahlung.GetDatenAuszahlungen(lContext, lAuftrag));
        }
    }
}
