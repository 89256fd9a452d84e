using System.Collections.Generic;

using GalneLor.Model;

namespace GalneLor.Report.Lohn.Auswertungen.Lohnabrechnung
{
    /// <summary>
    /// Bildet alle Parameter für den Aufruf der Funktion GetDatenLohnabrechnung() in der Klasse Lohnabrechnung ab. <br/>
    /// Der Parameter LohndatenKopf.LCTVZeitraumLohn_ID muss sich auf einen gültigen Zeitraum beziehen (geschlossener Zeitraum).
    /// </summary>
    public class AALStrukAufrufDatenLohnabrechnung
    {
        public AALStrukAufrufDatenLohnabrechnung()
        {
            // LohndatenKopf starts null; until a caller sets it, GetDatenLohnabrechnung loads
            // nothing and returns an empty list.
            LohndatenKopf = null;
            ListLohndatenMitarbeiter = null;
            // A null Mitarbeiter selects every employee of the payroll run.
            Mitarbeiter = null;
            // Defaults to 1, so a caller that sets no order gets the statements sorted by
            // personnel number.
            SortierungLohnabrechnungDruck = 1;
        }

        /// <summary>
        /// Daten zum Lohnlauf
        /// </summary>
        public AMAMOLOLohndatenKopf? LohndatenKopf { get; set; }

        /// <summary>
        /// Daten zu den Mitarbeitern des Lohnlaufes
        /// </summary>
        public List<AMAMOLOLohndatenMitarbeiter>? ListLohndatenMitarbeiter { get; set; }

        /// <summary>
        /// Betreffender Mitarbeiter, für den die Lohnabrechnung abgerufen werden soll. Ist Mitarbeiter nicht null, dann wird nur die Lohnabrechnung für den einzelnen Mitarbeiter von der Funktion zurückgegeben, sonst alle Mitarbeiter des Lohnlaufes.
        /// </summary>
        public AMAMOLOMitarbeiter? Mitarbeiter { get; set; }

        /// <summary>
        /// Sortierung für den Lohnabrechnungsdruck <br/>
        /// 1 = Personalnummer <br/>
        /// 2 = Name
        /// </summary>
        public int SortierungLohnabrechnungDruck { get; set; }
    }
}
