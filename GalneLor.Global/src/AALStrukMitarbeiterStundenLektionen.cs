/*
 * Holds an employee's hours and lessons for one month, keyed by PeriodeID with a month label.
 * Hours are decimal and may be fractional, lessons are whole numbers, and both start null.
 */
namespace GalneLor.Global
{
    /// <summary>
    /// Stunden und Lektionen eines Mitarbeiters pro Monat
    /// </summary>
    public class AALStrukMitarbeiterStundenLektionen
    {
        public AALStrukMitarbeiterStundenLektionen()
        {
            PeriodeID = 0;
            Monat = string.Empty;
            Stunden = null;
            Lektionen = null;
        }

        public int PeriodeID { get; set; }

        public string Monat { get; set; }

        public decimal? Stunden { get; set; }

        public int? Lektionen { get; set; }
    }
}
