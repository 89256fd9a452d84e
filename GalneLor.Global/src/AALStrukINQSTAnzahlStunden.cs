using System.Collections.Generic;
using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Eingabestruktur für die Ermittlung der Datenbank
    /// </summary>
    public class AALStrukINQSTAnzahlStunden
    {
        /// <summary>
        /// VonPeriodeID starts at 0 and QSTKantonCD starts empty, so callers must set both before
        /// the lookup; a period of 0 or an empty canton does not name a real selection.
        /// </summary>
        public AALStrukINQSTAnzahlStunden()
        {
            LohndatenKopf = null;
            LohndatenMitarbeiter = null;
            ListLohdatenLA = null;

            VonPeriodeID = 0;
            // AnnualIncome is the default calculation model; a caller using the day table or
            // another model has to override it explicitly.
            QSTBerechnungsModellTyp = AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.AnnualIncome;
            QSTKantonCD = string.Empty;
        }

        /// <summary>
        /// Lohnmonatangaben(Periode von)
        /// </summary>
        public AMAMOLOLohndatenKopf LohndatenKopf { get; set; }
        /// <summary>
        /// Mitarbeiter über den LA
        /// </summary>
        public AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }
        /// <summary>
        /// Wenn man hier eine Liste an LA mitgibt, werden die LA im aktuellen Monat für Berechnung
        /// herausgenommen wurden
        /// </summary>
        public List<AMAMOLOLohndatenLA> ListLohdatenLA { get; set; }
        /// <summary>
        /// LohnPeriodeID "von" zum Bestimmen der Anzahl der Stundenminuten und Stundenansatz vom LA
        /// ermitteln; Es wird nach dem Kanton im LA selektiert
        /// </summary>
        public int VonPeriodeID { get; set; }
        /// <summary>
        /// Berechnungsart der Qst
        /// </summary>
        public AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp QSTBerechnungsModellTyp { get; set; }
        /// <summary>
        /// Welcher Kanton soll in der QST berechnet werden
        /// Bei einer Umgemeindung: und der Abrechnung der VSK-Detailliste wird mit dem alten Kanton gerechnet
        /// </summary>
        public string QSTKantonCD { get; set; }

    }
}
