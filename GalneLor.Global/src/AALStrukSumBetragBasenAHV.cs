namespace GalneLor.Global
{
    /// <summary>
    /// Zusammenfassung der Summenstruktur für die Ausgabe in die Lohnbasendatenbank
    /// Weiterverwendung im GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsBasenAHV
    /// </summary>
    public class AALStrukSumBetragBasenAHV
    {
        /// <summary>
        /// Amounts start at 0 so that sums can be added directly; the period and days stay null
        /// until the first value arrives.
        /// </summary>
        public AALStrukSumBetragBasenAHV()
        {
            BetragBasisAHV = 0M;
            BetragLohnAHV = 0M;
            FreibetragAHV = 0M;
            VersicherungsPeriodeVon = null;
            VersicherungsPeriodeBis = null;
            VersicherungsTage = null;
        }

        /// <summary>
        /// Die Übergabe dient dem Speichern in der DB der versicherungsspezifischen Basis
        /// Progressispezielle Verteilungsregelung
        /// </summary>
        public decimal BetragBasisAHV { get; set; }
        /// <summary>
        /// Die Übergabe dient dem Speichern in die DB
        /// Auszahlungsspezifische Lohnlohnabzüge
        /// </summary>
        public decimal BetragLohnAHV { get; set; }
        /// <summary>
        /// Freibetrag, wird in Weiterverwendung gespeichert
        /// </summary>
        public decimal FreibetragAHV { get; set; }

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
