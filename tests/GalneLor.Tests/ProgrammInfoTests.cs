using GalneLor.AALKlassen;
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Global;
using GalneLor.Utilities;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GalneLor.Tests
{
    /// <summary>
    /// Program info (J10): WIProgrammInfoView is a WPF window, so MainCenterViewModel.ProgrammInfoDialog is replayed
    /// in the same order on its view model. (J9, the update check, has no test here: AOUAutoUpdater's update handler
    /// uses WPF types in its body, so it cannot run on Linux.)
    /// </summary>
    [Collection("AALGlobal")]
    public class ProgrammInfoTests : IDisposable
    {
        private readonly string mOrdner = Path.Combine(Path.GetTempPath(), "GalneLorProgrammInfoTests_" + Guid.NewGuid().ToString("N"));
        private readonly (string, string, string, string, string, bool) mAlt = (AALGlobal.GLDatenbankSystem, AALGlobal.GLDatenbankVerzeichnis,
            AALGlobal.GLDatenbankSystemConnectionString, AALGlobal.GLDatenbankApplikationConnectionString, AALGlobal.GLStartParameterConfig,
            AALGlobal.GLStartParameterNoAutoUpdate);

        public ProgrammInfoTests() => Directory.CreateDirectory(mOrdner);

        public void Dispose()
        {
            (AALGlobal.GLDatenbankSystem, AALGlobal.GLDatenbankVerzeichnis, AALGlobal.GLDatenbankSystemConnectionString, AALGlobal.GLDatenbankApplikationConnectionString,
                AALGlobal.GLStartParameterConfig, AALGlobal.GLStartParameterNoAutoUpdate) = mAlt;
            SqliteConnection.ClearAllPools();
            try { Directory.Delete(mOrdner, true); } catch (IOException) { }
        }

        /// <summary>
        /// J10: after a start on SQLite (configuration, DBs created), MainCenterViewModel.ProgrammInfoDialog fills the
        /// dialog's view model with the DB system, folder and the versions the DBs are at; the view binds each field.
        /// </summary>
        [Fact]
        public void J10_ProgrammInfo_ZeigtDatenbankUndVersionen()
        {
            Assert.True(AALProgrammStart.StartParameterSetzen(new[] { "--config", "test", "--noAutoUpdate" }));
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankVerzeichnis = mOrdner;
            Assert.Equal(string.Empty, AALProgrammStart.DatenbankenErstellenOderUpgraden());

            // ProgrammInfoDialog, less the window.
            WIProgrammInfoViewModel vm = new WIProgrammInfoViewModel();
            vm.StartProgrammInfoDaten = new AALStrukProgrammInfo();
            vm.StartProgrammInfoDaten.Produkteversion = AALGlobal.GLCenterProdukteVersion;
            vm.StartProgrammInfoDaten.DatenbankSystem = AALGlobal.GLDatenbankSystem;
            vm.StartProgrammInfoDaten.DatenbankVerzeichnis = AALGlobal.GLDatenbankVerzeichnis;
            vm.StartProgrammInfoDaten.DatenbankServer = AALGlobal.GLDatenbankServer;
            vm.StartProgrammInfoDaten.DatenbankServerPort = AALGlobal.GLDatenbankServerPort;
            vm.StartProgrammInfoDaten.DatenbankVersionSystem = AALVersion.AktuelleDatenbankVersionSystem.ToString();
            vm.StartProgrammInfoDaten.DatenbankVersionApplikation = AALVersion.AktuelleDatenbankVersionApplikation.ToString();
            vm.StartProgrammInfoDaten.DatenbankVersionMandant = AALVersion.AktuelleDatenbankVersionMandant.ToString();

            AALStrukProgrammInfo lInfo = vm.StartProgrammInfoDaten;
            Assert.Equal(((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString(), lInfo.DatenbankSystem);
            Assert.Equal(mOrdner, lInfo.DatenbankVerzeichnis);
            Assert.NotEmpty(lInfo.Produkteversion);
            Assert.Equal(AALVersion.GLProgrammDBVersionSystem.ToString(), lInfo.DatenbankVersionSystem);
            Assert.Equal(AALVersion.GLProgrammDBVersionApplikation.ToString(), lInfo.DatenbankVersionApplikation);
        }
    }
}
