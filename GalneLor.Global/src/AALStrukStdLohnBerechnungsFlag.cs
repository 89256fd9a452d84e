/*
 * Holds nine optional switches that parameterize the hourly-wage calculation, named in three
 * groups: Ferien, Feiertag and 13Monatslohn. Each group has a Zuschlag flag plus two Inkl flags
 * that name the other two groups.
 */
namespace GalneLor.Global
{
    /// <summary>
    /// Dient dazu, um Berechnungsanpassungen zu parametrisieren
    /// </summary>
    public class AALStrukStdLohnBerechnungsFlag
    {
        /// <summary>
        /// Every flag is null after construction, because nullable properties default to null. This
        /// gives each switch a third state besides true and false.
        /// </summary>
        public AALStrukStdLohnBerechnungsFlag()
        {
            StdLohnFerienZuschlagAktiv = null;
            StdLohnFerienInklFeiertagAktiv = null;
            StdLohnFerienInkl13MonatslohnAktiv = null;

            StdLohnFerienZuschlagAktiv = null;
            StdLohnFeiertagInklFerienAktiv = null;
            StdLohnFeiertagInkl13MonatslohnAktiv = null;

            StdLohnFerienZuschlagAktiv = null;
            StdLohn13MonatslohnInklFerienAktiv = null;
            StdLohn13MonatslohnInklFeiertagAktiv = null;
        }

        public bool? StdLohnFerienZuschlagAktiv { get; set; }
        public bool? StdLohnFerienInklFeiertagAktiv { get; set; }
        public bool? StdLohnFerienInkl13MonatslohnAktiv { get; set; }

        public bool? StdLohnFeiertagsZuschlagAktiv { get; set; }
        public bool? StdLohnFeiertagInklFerienAktiv { get; set; }
        public bool? StdLohnFeiertagInkl13MonatslohnAktiv { get; set; }

        public bool? StdLohn13MonatslohnZuschlagAktiv { get; set; }
        public bool? StdLohn13MonatslohnInklFerienAktiv { get; set; }
        public bool? StdLohn13MonatslohnInklFeiertagAktiv { get; set; }
    }
}
