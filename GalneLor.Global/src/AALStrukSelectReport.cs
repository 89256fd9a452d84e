using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Übergabestruktur zum Selektieren eines Berichts in der Berichtstabelle
    /// </summary>
    public class AALStrukSelectReport
    {
        /// <summary>
        /// The error structure is pre-created so the selection can report failures; Report stays
        /// null when nothing is found.
        /// </summary>
        public AALStrukSelectReport()
        {
            StrukError = new AALStrukError();
            Report = null;
        }
        /// <summary>
        /// Eingabestruktur und Übergabestruktur
        /// </summary>
        public AALStrukError StrukError { get; set; }
        /// <summary>
        /// Daten des Berichts aus der Tabelle AMAMOLOReport
        /// </summary>
        public AMAMOLOReport Report { get; set; }

    }
}
