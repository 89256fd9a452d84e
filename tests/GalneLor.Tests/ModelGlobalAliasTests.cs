using System.Linq;
using GalneLor.Model;
using GalneLor.Utilities;
using Xunit;
using Ziffer = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer;
using Jahr = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumStatistikJahr;
using Oktober = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumStatistikOktober;

namespace GalneLor.Tests
{
    /// <summary>
    /// The ELM exports look wage types up by the code text of a certificate box or statistics
    /// field (AOUTools.EnumToDescription), under other names than the wage-type screen stores.
    /// Both names must give the same code, or the export sums nothing.
    /// </summary>
    public class ModelGlobalAliasTests
    {
        [Fact]
        public void CertificateBoxNamesOfTheExportGiveTheCodesTheWageTypeScreenStores()
        {
            var stored = AOLOLohnausweisZiffer.GetListLohnausweisZiffer().Select(z => z.Code).ToList();
            var export = new[] { Ziffer.Ziffer01, Ziffer.Ziffer21, Ziffer.Ziffer22, Ziffer.Ziffer23, Ziffer.Ziffer03,
                Ziffer.Ziffer04, Ziffer.Ziffer05, Ziffer.Ziffer06, Ziffer.Ziffer07, Ziffer.Ziffer09, Ziffer.Ziffer101,
                Ziffer.Ziffer102, Ziffer.Ziffer12, Ziffer.Ziffer1311, Ziffer.Ziffer1312, Ziffer.Ziffer1321,
                Ziffer.Ziffer1322, Ziffer.Ziffer1323, Ziffer.Ziffer133 };

            foreach (var z in export)
                Assert.Contains(AOUTools.EnumToDescription(z), stored);
            Assert.Equal("13.1.2", AOUTools.EnumToDescription(Ziffer.Ziffer1312));
            // "No box": the empty code a new wage type keeps (the data upgrade selects on it).
            Assert.Equal(new AMAMOLOLohnart().AMALALohnAusweis, AOUTools.EnumToDescription(Ziffer.OhneAuswahl));
        }

        /// <summary>
        /// Schliessen returns by the start module: a module opened from a Center tile sets Center, one opened
        /// from the client administration sets Wirtschaftsjahr; the close reads ACENetworkCenter and ACEMandant.
        /// </summary>
        [Fact]
        public void StartModulesSetWhereAModuleOpensAreTheOnesItsCloseReturnsBy()
        {
            Assert.Equal(GalneLor.Global.AALGlobal.AALStartModule.ACENetworkCenter, GalneLor.Global.AALGlobal.AALStartModule.Center);
            Assert.Equal(GalneLor.Global.AALGlobal.AALStartModule.ACEMandant, GalneLor.Global.AALGlobal.AALStartModule.Wirtschaftsjahr);
        }

        [Fact]
        public void StatisticsNamesOfTheOlderExportGiveTheStoredFieldLetters()
        {
            var stored = AOLOStatistikJahr.GetListStatistikJahr().Select(s => s.Code).ToList();
            foreach (var s in new[] { Jahr.BruttolohnDpFrTotal, Jahr.Sozialversicherung, Jahr.AusbezahlteSpesen, Jahr.Ueberstunden,
                Jahr.EChartaMonatslohn, Jahr.SporadischeLeistungen, Jahr.Auslagenersatz, Jahr.FamilienEinkommenzulage,
                Jahr.Arbeitgeberleistungen, Jahr.BVGLPPKapitalleistung, Jahr.SonstigeBezueger,
                Jahr.BVGLPPGesetzlicheBeitraege, Jahr.BVGLPPZusatzbeitraege })
                Assert.Contains(AOUTools.EnumToDescription(s), stored);

            Assert.Equal("I", AOUTools.EnumToDescription(Oktober.BruttolohnDaumen));
            Assert.Equal("F2", AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumStatistikArbeitszeit.Lektionenstunden));
        }
    }
}
