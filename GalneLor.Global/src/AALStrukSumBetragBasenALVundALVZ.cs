namespace GalneLor.Global
{
    /// <summary>
    /// Zusammenfassung der Summenstruktur für die Ausgabe in die Lohnbasendatenbank
    /// Weiterverwendung im GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsBasenALV
    /// </summary>
    public class AALStrukSumBetragBasenALVundALVZ
    {
        /// <summary>
        /// Amounts start at 0 so they can be accumulated; the dates and days stay null until set.
        /// The ALV and ALVZ ceilings are tracked separately.
        /// </summary>
        public AALStrukSumBetragBasenALVundALVZ()
        {
            BetragBasisALV = 0M;
            BetragLohnALV = 0M;
            BetragLohnALVZ = 0M;
            HoechstlohnKumuliertALV = 0M;
            HoechstlohnKumuliertALVZ = 0M;
            VersicherungsPeriodeVon = null;
            VersicherungsPeriodeBis = null;
            VersicherungsTage = null;
        }
        /// <summary>
        /// Die Übergabe dient dem Speichern in der DB der versicherungsspezifischen Basis
        /// Progressispezielle Verteilungsregelung
        /// Basis für die ALV
        /// </summary>
        public decimal BetragBasisALV { get; set; }
        /// <summary>
        /// Die Übergabe dient dem Speichern in die DB
        /// Auszahlungsspezifische Lohnlohnabzüge
        /// Die Lohn-Summe der ALV wird wie bei der QST und versicherungsspezifisch ermittelt mit der Zusatzbedingung ALV
        /// </summary>
        public decimal BetragLohnALV { get; set; }
        /// <summary>
        /// Lohn-Summe der ALVZ wird wie bei der QST und versicherungsspezifisch ermittelt mit der Zusatzbedingung ALVZ
        /// </summary>
        public decimal BetragLohnALVZ { get; set; }
        /// <summary>
        /// Kumulierter Höchstlohn der ALV
        /// </summary>
        public decimal HoechstlohnKumuliertALV { get; set; }
        /// <summary>
        /// Kumulierter Höchstlohn der ALVZ
        /// </summary>
        public decimal HoechstlohnKumuliertALVZ { get; set; }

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
