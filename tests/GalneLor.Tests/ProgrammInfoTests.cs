using GalneLor.AALKlassen;
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Global;
using GalneLor.Utilities;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GalneLor.Tests
{
    /// <summary>
    /// Program info: WIProgrammInfoView is a WPF window, so MainCenterViewModel.ProgrammInfoDialog is replayed
    /// in the same order on its view model. (The update check has no test here: AOUAutoUpdater's update handler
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
        /// After a start on SQLite (configuration, DBs created), MainCenterViewModel.ProgrammInfoDialog fills the
        /// dialog's view model with the DB system, folder and the versions the DBs are at; the view binds each field.
        /// </summary>
        [Fact]
        public void ProgrammInfo_ZeigtDatenbankUndVersionen()
        {
            Assert.True(AALProgrammStart.StartParameterSetzen(new[] { "--config", "test", "--noAutoUpdate" }));
            AALGlobal.GLDatenbankSystem = ((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString();
            AALGlobal.GLDatenbankVerzeichnis = mOrdner;
            Assert.Equal(string.Empty, AALProgrammStart.DatenbankenErstellenOderUpgraden());

            // ProgrammInfoDialog, less the window: its info, handed over. The view binds the info at the change the view
            // model raises (AALStrukProgrammInfo raises none), so the values must be there by then.
            WIProgrammInfoViewModel vm = new WIProgrammInfoViewModel();
            AALStrukProgrammInfo lGebunden = null;
            string lSystemGebunden = null;
            vm.PropertyChanged += (s, e) => { lGebunden = vm.StartProgrammInfoDaten; lSystemGebunden = lGebunden.DatenbankSystem; };
            AALStrukProgrammInfo lInfo = MainCenterViewModel.ProgrammInfoDaten();
            vm.StartProgrammInfoDaten = lInfo;

            Assert.Same(lInfo, lGebunden);
            Assert.Equal(((int)AALGlobal.GLEnumDatenbankSystem.SLTE).ToString(), lSystemGebunden);
            Assert.Equal(mOrdner, lInfo.DatenbankVerzeichnis);
            Assert.NotEmpty(lInfo.Produkteversion);
            Assert.Equal(AALVersion.GLProgrammDBVersionSystem.ToString(), lInfo.DatenbankVersionSystem);
            Assert.Equal(AALVersion.GLProgrammDBVersionApplikation.ToString(), lInfo.DatenbankVersionApplikation);
        }
    }
}
