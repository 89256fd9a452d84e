using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Prozedur: OELodharnAbrechnung.ViewgenQSTHistorieNEU(pobjLohDatenMitarbeiter As clsLohdatenMitarbeiter, ByVal pobjErgWerteStbj As clsQSTKategorie.clsViewgenQSTParam)
    /// </summary>
    public class AALStrukViewgenQST
    {
        /// <summary>
        /// Minimal input: a canton, which starts empty, and the payroll data, which starts null;
        /// both must be set before use.
        /// </summary>
        public AALStrukViewgenQST()
        {
            QSTKantonCD = string.Empty;
            LohndatenMitarbeiter = null;
        }

        /// <summary>
        /// Kanton der Quellensteuer
        /// </summary>
        public string QSTKantonCD { get; set; }
        /// <summary>
        /// Lohdatenmitarbeiter
        /// </summary>
        public AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }
    }
}
