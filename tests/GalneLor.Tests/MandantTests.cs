using System.Reflection;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GalneLor.Tests
{
    /// <summary>
    /// Clients on SQLite in a temp folder: a client saved, opened (its DB created and seeded) and deleted. The client
    /// views (UCMandantDetailViewModel, UCMandantViewModel) and the wait dialog of AALVersion.CreateOrUpgradDBMandantNEU
    /// hold WPF types, so the calls of their save, open and delete paths are made here in the same order.
    /// </summary>
    [Collection("AALGlobal")]
    public class MandantTests : IDisposable
    {
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorMandantTests_" + Guid.NewGuid().ToString("N"));
        private readonly (string, string, string, string, AMAMOLOMandantLohn) mAlt = (AALGlobal.GLDatenbankSystem, AALGlobal.GLDatenbankVerzeichnis,
            AALGlobal.GLDatenbankApplikationConnectionString, AALGlobal.GLDatenbankMandantConnectionString, AALGlobal.GLMandantLohn);

        public MandantTests()
        {
            Directory.CreateDirectory(Path.Combine(mOrdner, "KmuDaten"));
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankVerzeichnis = mOrdner;
            AALGlobal.GLDatenbankApplikationConnectionString = AOUTools.GetConnectionString(AOUTools.DatenbankNameApplikation, 0);
            using AOApplikationRepositoryCore lRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString);
            lRepository.DatabaseCreate();
        }

        public void Dispose()
        {
            (AALGlobal.GLDatenbankSystem, AALGlobal.GLDatenbankVerzeichnis, AALGlobal.GLDatenbankApplikationConnectionString,
                AALGlobal.GLDatenbankMandantConnectionString, AALGlobal.GLMandantLohn) = mAlt;
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        /// <summary>UCMandantDetailViewModel.SpeichernExecute: the row built from the form, inserted or updated.</summary>
        private static void Speichern(AAPMOMandant pMandant, bool pNeuModus)
        {
            using AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
            AOApplikationContextCore.CheckDbConnectionOpen(lContext);
            AAPDBMandant.InsertOderUpdate(lContext, pMandant, pNeuModus);
            lContext.SaveChanges();
        }

        private static AAPMOMandant Formular(string pFirmenname) => new AAPMOMandant
        {
            AAPMAMandantID = 12, AAPMAMandantTyp = 1, AAPMAFirmenname = pFirmenname, AAPMAName = string.Empty, AAPMAVorname = string.Empty,
            AAPMAStrasse = "Bahnhofstrasse 1", AAPMAPlz = "8001", AAPMAOrt = "Zürich", AAPMALandCD = "CH",
            AAPMAUIDBFSPraefix = "CHE", AAPMAUIDBFS = AALGlobal.UIDBFSSplitNummer("CHE-116.281.710"), AAPMAUIDBFSUnbekannt = false,
            AAPMAModulLohnAktiv = true, AAPMAModulFibuAktiv = false, AAPMAStatus = true,
        };

        /// <summary>
        /// UCMainMandantViewModel.LoadLockContent → AALVersion.CreateOrUpgradDBMandantNEU: the client's connection string,
        /// then for a missing DB or another version the wait dialog's work (CreateOrUpgraPfaddDBMandantNEU), the
        /// seeding of a new DB and the client's payroll settings. Gives whether the dialog's work ran.
        /// </summary>
        private static bool Oeffnen(AAPMOMandant pMandant)
        {
            AALGlobal.GLDatenbankMandantConnectionString = AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(pMandant.AAPMAMandantID), pMandant.AAPMAMandantID);
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            bool lExist = lContext.Database.CanConnect();
            if (lExist && AMADBParameter.GetMandantDBParameter("MADBVE") == AALVersion.GLProgrammDBVersionMandant.ToString())
            {
                return false;
            }

            using (AOMandantLohnContextCore lWorker = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                Assert.NotEqual(true, AALVersion.CreateOrUpgraPfaddDBMandantNEU(lWorker, pMandant, false).Error);
            }
            if (!lExist)
            {
                typeof(AALVersion).GetMethod("InitialisierenMandantDB", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { pMandant });
            }
            AALGlobal.GLMandantLohn = AMADBLOMandantLohn.SelectOne(lContext, new AMAMOLOMandantLohn { AMAMLMandantLohnID = 1 });
            return true;
        }

        [Fact]
        public void Mandant_AnlegenOeffnenUndLoeschen()
        {
            Speichern(Formular("Muster AG"), true);
            AAPMOMandant lMandant = Formular("Muster Holding AG");
            Speichern(lMandant, false);
            using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AAPMOMandant lGespeichert = Assert.Single(AAPDBMandant.SelectAll(lContext));
                Assert.Equal("Muster Holding AG", lGespeichert.AAPMAFirmenname);
                Assert.Equal(116281710, lGespeichert.AAPMAUIDBFS);
            }

            // First opening: the DB is created at the program's version and seeded (payroll settings, CHF, first year).
            Assert.True(Oeffnen(lMandant));
            string lDatei = new SqliteConnectionStringBuilder(AALGlobal.GLDatenbankMandantConnectionString).DataSource;
            Assert.Equal(Path.Combine(mOrdner, "KmuDaten", "M0012", "GalneLorMandant0012.sqlite"), lDatei);
            Assert.True(File.Exists(lDatei));
            Assert.Equal(1, AALGlobal.GLMandantLohn.AMAMLMandantLohnID);
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                Assert.Equal(AALVersion.GLProgrammDBVersionMandant.ToString(), AMADBParameter.GetMandantDBParameter("MADBVE"));
                Assert.Equal("CHF", Assert.Single(lContext.Set<AMAMOLOUmrechnungsKurs>().ToList()).AMAUKISOCode);
                Assert.Equal(Math.Min(DateTime.Now.Year, 2024), Assert.Single(lContext.Set<AMAMOLOKalenderjahr>().ToList()).AMAKJJahr);
            }

            // Second opening: the DB is at the program's version, no dialog.
            Assert.False(Oeffnen(lMandant));

            // UCMandantViewModel.LoeschenExecute: the client DB dropped, then the row.
            AALVersion.DeleteDBMandant(lMandant);
            using (AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(lContext);
                AAPDBMandant.Loeschen(lContext, lMandant);
                lContext.SaveChanges();
                Assert.Empty(AAPDBMandant.SelectAll(lContext));
            }
            Assert.False(File.Exists(lDatei));
        }

        /// <summary>A new client under a number already taken is refused by the DB (SpeichernExecute shows the highest number); the stored row stays.</summary>
        [Fact]
        public void NeuerMandant_VergebeneNummer_WirdAbgewiesen()
        {
            Speichern(Formular("Muster AG"), true);

            Assert.Throws<Microsoft.EntityFrameworkCore.DbUpdateException>(() => Speichern(Formular("Andere AG"), true));

            using AOApplikationContextCore lContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
            Assert.Equal("Muster AG", Assert.Single(AAPDBMandant.SelectAll(lContext)).AAPMAFirmenname);
            Assert.Equal(12, AAPDBMandant.SelectHoechsteMandantID(lContext));
        }
    }
}
