/*
 * Tests the BVG age-scale editor and the XML export of a BVG solution on a fresh SQLite client
 * database, with calendar year 2024 set globally. BVGLoesungAnlegen stores the year, a BVG
 * insurance and one solution. Each test hands that solution to
 * UCVersicherungDetailDetailBVGViewModel, sets age-band values and checks the validation, the
 * message sent on save and the stored rows. The export test writes the solution and its scale
 * lines with AOUDatensicherung.DataFromDBToXML and reads them back with DataFromXMLToDB.
 */
using System.Xml;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GalneLor.Tests
{
    // Insurances on a SQLite client DB: a BVG solution gets a scale line through
    // its editor, and the solution is exported to XML the way the insurance editor writes it.
    [Collection("AALGlobal")]
    public class LohnVersicherungenTests : IDisposable
    {
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorLohnVers_" + Guid.NewGuid().ToString("N"));
        private readonly string mAltesSystem = AALGlobal.GLDatenbankSystem;
        private readonly string mAlterCS = AALGlobal.GLDatenbankMandantConnectionString;
        private readonly int mAltesJahr = AALGlobal.GLLOKalenderJahr;
        /// <summary>
        /// The recipient is a field so Dispose can remove its registrations even when an assertion
        /// fails mid-test.
        /// </summary>
        private readonly object mEmpfaenger = new object();

        public LohnVersicherungenTests()
        {
            Directory.CreateDirectory(mOrdner);
            TestSetup.LogOff();
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankMandantConnectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(mOrdner, "Mandant.sqlite") }.ToString();
            // Year 2024 is set globally to match the rows BVGLoesungAnlegen writes.
            AALGlobal.GLLOKalenderJahr = 2024;
            using AOMandantRepositoryCore lRepository = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString);
            lRepository.DatabaseCreate();
        }

        public void Dispose()
        {
            // Unregistering first ensures no handler from this test stays on the shared default
            // messenger.
            WeakReferenceMessenger.Default.UnregisterAll(mEmpfaenger);
            AALGlobal.GLDatenbankSystem = mAltesSystem;
            AALGlobal.GLDatenbankMandantConnectionString = mAlterCS;
            AALGlobal.GLLOKalenderJahr = mAltesJahr;
            // Pooled connections could keep the file open, which would block the folder delete.
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        // A BVG insurance of 2024 with one solution whose contributions follow an age scale.
        private static AMAMOLOVersicherungDetail BVGLoesungAnlegen()
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            new AOMandantRepositoryCore(lContext).Insert(new AMAMOLOKalenderjahr { AMAKJJahr = 2024, AMAKJBezeichnung = "2024" });
            lContext.SaveChanges();
            // The insurance is saved before the solution, whose AMAVEVersicherungID is taken from
            // it.
            AMAMOLOVersicherung lVersicherung = new AMAMOLOVersicherung { AMAKJJahr = 2024, AMAVEName = "Pensionskasse", AMAVEVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG };
            AMADBLOVersicherung.Insert(lContext, lVersicherung);
            lContext.SaveChanges();
            // Solution K1 "Kader" uses calculated contributions with AMAVEDBVGAnteilANVomTotal set
            // to 50.
            AMAMOLOVersicherungDetail lDetail = new AMAMOLOVersicherungDetail { AMAKJJahr = 2024, AMAVEVersicherungID = lVersicherung.AMAVEVersicherungID, AMAVEDCode = "K1", AMAVEDBeschreibung = "Kader",
                AMAVEDBVGBeitragsArt = (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag, AMAVEDBVGAnteilANVomTotal = 50 };
            AMADBLOVersicherungDetail.Insert(lContext, lDetail);
            lContext.SaveChanges();
            return lDetail;
        }

        // A men's age band entered for a stored BVG solution is written and handed to the
        // solution editor; the solution with its scale is exported to XML and read back.
        [Fact]
        public void BVGDetail_MitAltersstufe_GespeichertUndExportiert()
        {
            AMAMOLOVersicherungDetail lDetail = BVGLoesungAnlegen();
            SetOrAddInListUCVersicherungDetailBVGViewModelMessage lNachricht = null;
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCVersicherungDetailBVGViewModelMessage>(mEmpfaenger, (r, m) => lNachricht = m);
            // A new band for men of this solution, with no existing scale line given.
            UCVersicherungDetailDetailBVGViewModel lVM = new UCVersicherungDetailDetailBVGViewModel
            {
                StartVersicherungDetail = lDetail,
                StartBVGMannOderFrau = AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau.Mann,
                StartVersicherungDetailBVGNeuModus = true,
                StartVersicherungsDetailBVG = null,
            };
            lVM.AlterVon = 25;
            lVM.AlterBis = 34;
            lVM.Sparen = 7;
            lVM.Risiko = 1.5;
            // Total is 8.5 here, the sum of savings 7 and risk 1.5.
            Assert.Equal(8.5, lVM.Total);

            lVM.SpeichernExecute();

            // This editor sends AddInList, not the Add action the other editors send.
            Assert.Equal(MessageEnumListAction.AddInList, lNachricht?.ListAction);
            string lDatei = Path.Combine(mOrdner, "ExportBVG.xml");
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                XmlDocument lXmlDoc = new XmlDocument();
                // The XML is built as Backup/ExportBVG/Lohn, and the solution and its lines go
                // under Lohn.
                XmlElement lBackup = (XmlElement)lXmlDoc.AppendChild(lXmlDoc.CreateElement("Backup"));
                // Declares the xsi prefix for the XML Schema instance namespace on the root
                // element.
                lBackup.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                XmlNode lExport = lBackup.AppendChild(lXmlDoc.CreateElement("ExportBVG"));
                XmlNode lLohn = lExport.AppendChild(lXmlDoc.CreateElement("Lohn"));
                // The solution is read back from the database and written as a one-element list
                // under its table name.
                AOUDatensicherung.DataFromDBToXML(lXmlDoc, lLohn, new List<AMAMOLOVersicherungDetail> { AMADBLOVersicherungDetail.SelectOne(lContext, lDetail) }, "AMALOVersicherungDetail");
                // All scale lines of the solution, here the one just saved.
                AOUDatensicherung.DataFromDBToXML(lXmlDoc, lLohn, new List<AMAMOLOVersicherungDetailBVG>(AMADBLOVersicherungDetailBVG.SelectAll(lContext, lDetail)), "AMALOVersicherungDetailBVG");
                lXmlDoc.Save(lDatei);
            }
            XmlDocument lGelesen = new XmlDocument();
            lGelesen.Load(lDatei);
            // Reading starts at ExportBVG, one level above Lohn, with the Lohn area passed to
            // DataFromXMLToDB.
            XmlNode lNode = lGelesen.SelectSingleNode("Backup/ExportBVG");
            Assert.Equal("Kader", Assert.Single(AOUDatensicherung.DataFromXMLToDB<AMAMOLOVersicherungDetail>(lNode, "AMALOVersicherungDetail", AALGlobal.AALDatensicherungBereich.Lohn)).AMAVEDBeschreibung);
            AMAMOLOVersicherungDetailBVG lZeile = Assert.Single(AOUDatensicherung.DataFromXMLToDB<AMAMOLOVersicherungDetailBVG>(lNode, "AMALOVersicherungDetailBVG", AALGlobal.AALDatensicherungBereich.Lohn));
            Assert.Equal(25, lZeile.AMAVDBVGAlterVon);
            Assert.Equal(34, lZeile.AMAVDBVGAlterBis);
            Assert.Equal(7, lZeile.AMAVDBVGSparen);
            // The band entered for men is stored with AMAVDBVGMannFrau equal to 1.
            Assert.Equal(1, lZeile.AMAVDBVGMannFrau);
        }

        // A band that ends before it starts, or overlaps another band of the scale, is refused
        // and nothing is written.
        [Fact]
        public void BVGAltersstufe_Ueberschneidend_WirdAbgelehnt()
        {
            AMAMOLOVersicherungDetail lDetail = BVGLoesungAnlegen();
            // The existing band 25–34 is handed in the list only; it is never stored.
            AMAMOLOVersicherungDetailBVG lVorhanden = new AMAMOLOVersicherungDetailBVG { AMAVDBVGAlterVon = 25, AMAVDBVGAlterBis = 34 };
            UCVersicherungDetailDetailBVGViewModel lVM = new UCVersicherungDetailDetailBVGViewModel
            {
                StartVersicherungDetail = lDetail,
                StartListVersicherungDetailBVG = new List<AMAMOLOVersicherungDetailBVG> { lVorhanden },
                StartVersicherungDetailBVGNeuModus = true,
                StartVersicherungsDetailBVG = null,
            };
            lVM.AlterVon = 40;
            // A band from 40 to 35 ends before it starts, so AlterVon gets the order message.
            lVM.AlterBis = 35;
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_Alter_Von_Kleiner_Alter_Bis, lVM[nameof(lVM.AlterVon)]);
            lVM.AlterVon = 30;
            // A band from 30 to 44 overlaps 25–34 at ages 30 to 34.
            lVM.AlterBis = 44;
            Assert.Equal(GalneLor.Resources.Resources.AOResource.VAL_AlterVon_Anderen_Bereich, lVM[nameof(lVM.AlterVon)]);
            Assert.False(lVM.SpeichernCanExecute());
            // Save is called despite the disabled command; the check below shows nothing was
            // written.
            lVM.SpeichernExecute();

            using AOMandantLohnContextCore lPruef = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            Assert.Empty(AMADBLOVersicherungDetailBVG.SelectAll(lPruef, lDetail));
        }
    }
}
