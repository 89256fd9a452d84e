using System.Collections.Generic;
using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Liste an vorhandenen Reports aus der Berichts-TAbelle AMAMOLOReport
    /// </summary>
    public class AALStrukAuswahlReport
    {
        /// <summary>
        /// The list is created empty so that callers can add reports directly; AuswahlReport stays
        /// null until the user picks one.
        /// </summary>
        public AALStrukAuswahlReport()
        {
            ListReport = new List<AMAMOLOReport>();
            AuswahlReport = null;
        }
        /// <summary>
        /// Eingabestruktur für die Reportauswahl
        /// </summary>
        public List<AMAMOLOReport> ListReport { get; set; }
        /// <summary>
        /// Übergabestruktur für die Reportauswahl
        /// </summary>
        public AMAMOLOReport AuswahlReport { get; set; }
    }
}
