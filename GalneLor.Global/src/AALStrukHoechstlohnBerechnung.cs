namespace GalneLor.Global
{
    /// <summary>
    /// Struktureinabe für die Prozedur GalneLor.Framework.LADEN.clsLabHoechstlohnBerechnung.HoechstlohnBerechnung
    /// </summary>
    public class AALStrukHoechstlohnBerechnung
    {
        /// <summary>
        /// VersicherungsTage starts at 0 while its type allows null; callers should distinguish "no
        /// days" from "not given".
        /// </summary>
        public AALStrukHoechstlohnBerechnung()
        {
            Hoechstlohn = 0M;
            Eintritt = null;
            Austritt = null;
            VersicherungsTage = 0;
        }
        /// <summary>
        /// Berechnung hält hier den ermittelten Höchstlohn bezogen auf den Rechnungsmonat(Nicht unbedingt mit der Kalendarperiodetage kongruent)
        /// </summary>
        public decimal Hoechstlohn { get; set; }
        /// <summary>
        /// Eintrittsdatum des Mitarbeiters
        /// </summary>
        public System.DateTime? Eintritt { get; set; }
        /// <summary>
        /// Austrittsdatum des Mitarbeiters
        /// </summary>
        public System.DateTime? Austritt { get; set; }
        /// <summary>
        /// Versicherungstage zum Hochrechnung zu machen
        /// </summary>
        public int? VersicherungsTage { get; set; }
    }
}
