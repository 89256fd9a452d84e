namespace GalneLor.Global
{
    /// <summary>
    /// Result of the KTG and UVGZ ceiling calculation of a payroll run: the ceiling of the month
    /// and cumulated over the insured period, the cumulated lower limit, and the insured period.
    /// </summary>
    public class AALStrukHoechstlohnKTGundUVGZ
    {
        /// <summary>
        /// True when a ceiling applies to the employee in this run.
        /// </summary>
        public bool HoechstLohnAktiv { get; set; }
        /// <summary>
        /// Lower limit of the current month.
        /// </summary>
        public decimal UntereGrenzeKumuliertAktuell { get; set; }
        /// <summary>
        /// Lower limit cumulated up to and with the current month.
        /// </summary>
        public decimal UntereGrenzeKumuliert { get; set; }
        /// <summary>
        /// Ceiling of the current month.
        /// </summary>
        public decimal HoechstlohnAktuell { get; set; }
        /// <summary>
        /// Ceiling cumulated up to and with the current month.
        /// </summary>
        public decimal HoechstlohnKumuliert { get; set; }
        /// <summary>
        /// Start of the insured period (entry date).
        /// </summary>
        public System.DateTime? Eintritt { get; set; }
        /// <summary>
        /// End of the insured period (exit date).
        /// </summary>
        public System.DateTime? Austritt { get; set; }
        /// <summary>
        /// Insured days the ceiling was worked out for.
        /// </summary>
        public int? VersicherungsTage { get; set; }
    }

    /// <summary>
    /// Result of the UVG ceiling calculation of a payroll run: the ceiling of the month, the
    /// ceiling cumulated over the insured period, and the insured period.
    /// </summary>
    public class AALStrukHoechstlohnUVG
    {
        /// <summary>
        /// True when the cumulated ceiling applies to the employee in this run.
        /// </summary>
        public bool HoechstLohnAktiv { get; set; }
        /// <summary>
        /// Ceiling cumulated up to and with the current month.
        /// </summary>
        public decimal HoechstlohnUVG { get; set; }
        /// <summary>
        /// Ceiling of the current month.
        /// </summary>
        public decimal HoechstlohnAktuellUVG { get; set; }
        /// <summary>
        /// Start of the insured period (entry date).
        /// </summary>
        public System.DateTime? Eintritt { get; set; }
        /// <summary>
        /// End of the insured period (exit date).
        /// </summary>
        public System.DateTime? Austritt { get; set; }
        /// <summary>
        /// Insured days the ceiling was worked out for.
        /// </summary>
        public int? VersicherungsTage { get; set; }
    }
}
