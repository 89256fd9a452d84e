namespace GalneLor.Global
{
    /// <summary>
    /// Zusammenfassung der Summenstruktur für die Ausgabe in die Lohnbasendatenbank
    /// Weiterverwendung im GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsBasenQST
    /// </summary>
    public class AALStrukSumBetragBasenQST
    {
        /// <summary>
        /// All four sums start at 0 so they can be accumulated.
        /// </summary>
        public AALStrukSumBetragBasenQST()
        {
            BetragBasis = 0M;
            BetragLohn = 0M;
            BetragLohnKorrekturen = 0M;
            BetragSatzbestimmendesEinkommen = 0M;
        }

        /// <summary>
        ///  DIe Übergabe dient dem Speichern in der DB der versicherungsspezifischen Basis
        /// Progressispezielle Verteilungsregelung
        /// </summary>
        public decimal BetragBasis { get; set; }
        /// <summary>
        /// Die Übergabe dient dem Speichern in die DB
        /// Auszahlungsspezifische Lohnlohnabzüge
        /// </summary>
        public decimal BetragLohn { get; set; }

        /// <summary>
        /// PRogressivspezifische Basis(d.h. was als Basis aufsummiert werden soll
        /// </summary>
        public decimal BetragLohnKorrekturen { get; set; }
        /// <summary>
        /// PRogressivspezifische Basis(d.h. was als Basis aufsummiert werden soll
        /// </summary>
        public decimal BetragSatzbestimmendesEinkommen { get; set; }
    }

    /// <summary>
    /// Variable, die von GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsBasenQSTKategorieNEU.NachAddition
    /// </summary>
    public class AALStrukSumBetragBasenQSTNeu
    {
        /// <summary>
        /// The periodic and aperiodic parts are kept separately next to the total rate-determining
        /// income.
        /// </summary>
        public AALStrukSumBetragBasenQSTNeu()
        {
            BetragLohn = 0M;
            BetragLohnKorrekturen = 0M;
            BetragSatzbestimmendesEinkommen = 0M;
            BetragSatzbestimmendesEinkommenPeriodisch = 0M;
            BetragSatzbestimmendesEinkommenAperiodisch = 0M;
        }
        public decimal BetragLohn { get; set; }
        /// <summary>
        /// PRogressivspezifische Basis(d.h. was als Basis aufsummiert werden soll
        /// </summary>
        public decimal BetragLohnKorrekturen { get; set; }
        /// <summary>
        /// PRogressivspezifische Basis(d.h. was als Basis aufsummiert werden soll
        /// </summary>
        public decimal BetragSatzbestimmendesEinkommen { get; set; }

        /// <summary>
        /// Das satzbestimmende EInkommen im Periodischen Monat
        /// </summary>
        public decimal BetragSatzbestimmendesEinkommenPeriodisch { get; set; }
        /// <summary>
        /// Das satzbestimmende EInkommen im Aperiodischen Monat
        /// </summary>
        public decimal BetragSatzbestimmendesEinkommenAperiodisch { get; set; }
    }
}
