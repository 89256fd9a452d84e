namespace GalneLor.Global
{
    /// <summary>
    /// Struktureinabe für die Prozedur GalneLor.Framework.LADEN.clsLabHoechstlohnBerechnung.HoechstlohnBerechnung
    /// </summary>
    public class AALStrukHoechstlohnALVundALVZ
    {
        /// <summary>
        /// Both ceilings start at 0 and VersicherungsTage at 0; the dates stay null until set.
        /// </summary>
        public AALStrukHoechstlohnALVundALVZ()
        {
            HoechstlohnALV = 0M;
            HoechstlohnALVZ = 0M;
            Eintritt = null;
            Austritt = null;
            VersicherungsTage = 0;
        }

        /// <summary>
        /// Berechnung hält hier den ermittelten Höchstlohn der ALV bezogen auf den Rechnungsmonat(Nicht unbedingt mit der Kalendarperiodetage kongruent)
        /// </summary>
        public decimal HoechstlohnALV { get; set; }
        /// <summary>
        /// Berechnung hält hier den ermittelten Höchstlohn der ALVZ bezogen auf den Rechnungsmonat(Nicht unbedingt mit der Kalendarperiodetage kongruent)
        /// </summary>
        public decimal HoechstlohnALVZ { get; set; }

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
