/*
 * Two result types that say whether a period or a calendar year exists, each with a display text.
 */
namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukFIPeriode
    {

        public AALStrukFIPeriode()
        {
            // Inhalt
            PeriodeVorhanden = false;

            PeriodeText = string.Empty;
        }

        /// <summary>
        /// The flags are bool? but start false, so null appears only if a caller assigns it.
        /// </summary>
        public bool? PeriodeVorhanden { get; set; }

        public string PeriodeText { get; set; }
    }

    // --------------------------------------------------------------
    public class AALStrukKalenderjahr
    {
        public AALStrukKalenderjahr()
        {
            // Inhalt
            KalenderjahrVorhanden = false;

            KalenderjahrText = string.Empty;
        }

        public bool? KalenderjahrVorhanden { get; set; }

        public string KalenderjahrText { get; set; }
    }
}
