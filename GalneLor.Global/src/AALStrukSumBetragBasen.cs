namespace GalneLor.Global
{
    /// <summary>
    /// Zusammenfassung der Summenstruktur für die Ausgabe in die Lohnbasendatenbank
    /// Weiterverwendung im GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsBasenVS
    /// </summary>
    public class AALStrukSumBetragBasen
    {
        /// <summary>
        /// All amounts start at 0 for accumulation and the ceiling starts inactive; the period
        /// values stay null until the first entry.
        /// </summary>
        public AALStrukSumBetragBasen()
        {
            BetragBasis = 0M;
            BetragLohn = 0M;
            // When this is false, the ceiling fields do not limit the base even if they are set.
            HoechstLohnAktiv = false;
            UntereGrenzeKumuliertAktuell = 0M;
            UntereGrenzeKumuliert = 0M;
            HoechstlohnAktuell = 0M;
            HoechstlohnKumuliert = 0M;
            VersicherungsPeriodeVon = null;
            VersicherungsPeriodeBis = null;
            VersicherungsTage = null;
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

        /// <summary>
        /// Dient als Einstellungen zum Bestimmung, ob ein Höchstlohn berücksichtigt wird und wirklich der Wert angenommen wird, da es auch zusätzliche Bedingungen gibt
        /// </summary>
        public bool HoechstLohnAktiv { get; set; }

        ///<summary>
        /// Aktuelle kumulierte untere Grenze
        /// </summary>
        public decimal UntereGrenzeKumuliertAktuell { get; set; }

        ///<summary>
        /// Kumulierte untere Grenze
        /// </summary>
        public decimal UntereGrenzeKumuliert { get; set; }
        ///<summary>
        /// Aktueller Höchstlohn
        /// </summary>
        public decimal HoechstlohnAktuell { get; set; }

        ///<summary>
        /// Kumulierter Höchstlohn
        /// </summary>
        public decimal HoechstlohnKumuliert { get; set; }

        /// <summary>
        /// Die Übergabe dient dem Speichern in der DB der versicherungsspezifischen Basis im Mitarbeiterlohnstamm(In der DB verlangsamt es die Verwendung)
        /// Nur der erste Wert ist soll hier angegeben werden
        /// </summary>
        public System.DateTime? VersicherungsPeriodeVon { get; set; }
        /// <summary>
        /// Die Übergabe dient dem Speichern in der DB der versicherungsspezifischen Basis im Mitarbeiterlohnstamm(In der DB verlangsamt es die Verwendung)
        /// Soll immer überschrieben weden, da der letzte Wert vorhanden sein soll
        /// </summary>
        public System.DateTime? VersicherungsPeriodeBis { get; set; }
        /// <summary>
        /// Anzahl Versicherungstage, um diese im MItarbeiterlohn zu speichern
        /// </summary>
        public int? VersicherungsTage { get; set; }
    }
}
