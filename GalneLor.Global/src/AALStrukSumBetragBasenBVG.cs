namespace GalneLor.Global
{
    /// <summary>
    /// Zusammenfassung der Summenstruktur für die Ausgabe in die Lohnbasendatenbank
    /// Weiterverwendung im GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsBasenBVG
    /// </summary>
    public class AALStrukSumBetragBasenBVG
    {
        /// <summary>
        /// Both amounts start at 0 so they can be summed.
        /// </summary>
        public AALStrukSumBetragBasenBVG()
        {
            BetragBasis = 0M;
            BetragLohn = 0M;
        }

        /// <summary>
        /// Die Übergabe dient dem Speichern in der DB der versicherungsspezifischen Basis
        /// Progressispezielle Verteilungsregelung
        /// </summary>
        public decimal BetragBasis { get; set; }
        /// <summary>
        /// Die Übergabe dient dem Speichern in die DB
        /// Auszahlungsspezifische Lohnlohnabzüge
        /// </summary>
        public decimal BetragLohn { get; set; }
    }
}
