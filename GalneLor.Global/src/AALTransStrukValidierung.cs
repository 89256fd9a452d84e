using System.Collections.Generic;
using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Eingabestruktur für die Validierung(Ob alles vorhanden ist) und Erzeugung der ELM-Nachricht
    /// </summary>
    public class AALTransStrukValidierung
    {
        /// <summary>
        /// The values 100, 200 and 300 match the MeldungsArt int below; MeldungsArt is stored as
        /// int, so these enum values must stay in step with it.
        /// </summary>
        public enum AALEnumXMLMeldungsArt
        {
            ///<summary>Dient nur als vorgabe; Ohne ist die Meldungsart = 0</summary>
            NichtDefiniert = 0,
            ///<summary>Auswertung(100)</summary>
            Auswertung = 100,
            ///<summary>Jahresmeldung(200)</summary>
            Jahresmeldung = 200,
            ///<summary>Monatsmeldung(300)</summary>
            Monatsmeldung = 300
        }
        /// <summary>
        /// The lists start null rather than empty; the validation needs them supplied. MeldungsArt
        /// 0 corresponds to NichtDefiniert.
        /// </summary>
        public AALTransStrukValidierung()
        {
            MeldungsArt = 0;
            ErsatzMeldung = false;
            ListMitarbeiter = null;
            ListInstitution = null;
            MitarbeiterVonDBNeuLesen = false;
        }

        /// <summary>
        /// 100: Auswertung
        /// 200: Jahresmeldung
        /// 300: Monatsmeldung
        /// </summary>
        public int MeldungsArt { get; set; }

        /// <summary>
        /// Marks a replacement report; it defaults to an ordinary report.
        /// </summary>
        public bool ErsatzMeldung { get; set; }

        /// <summary>
        /// Mitarbeiterliste
        /// </summary>
        public List<AMAMOLOMitarbeiter> ListMitarbeiter { get; set; }
        /// <summary>
        /// Zu kontaktierende Institutionen
        /// </summary>
        public List<AALStrukEmpfaengerInstitution> ListInstitution { get; set; }
        /// <summary>
        /// Wenn "True" werden die Mitarbeiter neu von der Datenbank gelesen
        /// </summary>
        public bool MitarbeiterVonDBNeuLesen { get; set; }
    }
}
