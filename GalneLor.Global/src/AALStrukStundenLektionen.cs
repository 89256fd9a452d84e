/*
 * Holds total hours and lessons for one month, keyed by PeriodeID. It mirrors
 * AALStrukMitarbeiterStundenLektionen with Total-prefixed fields, and both totals start null.
 */
namespace GalneLor.Global
{
    /// <summary>
    /// Struktur wie AALStrukMitarbeiterStundenLektionen aber ohne Namen (Total)
    /// </summary>
    public class AALStrukStundenLektionen
    {
        public AALStrukStundenLektionen()
        {
            PeriodeID = 0;
            Monat = string.Empty;
            TotalStunden = null;
            TotalLektionen = null;
        }

        public int PeriodeID { get; set; }

        public string Monat { get; set; }

        public decimal? TotalStunden { get; set; }

        public int? TotalLektionen { get; set; }
    }
}
