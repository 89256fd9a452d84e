using System.Collections.Generic;

namespace GalneLor.Global
{
    /// <summary>
    /// Eingabestruktur für die Validierung(Ob alles vorhanden ist) und Erzeugung der ELM-Nachricht
    /// </summary>
    public class AALTransStrukValidierungEMAGrund
    {
        /// <summary>
        /// Same values as AALTransStrukValidierung.AALEnumXMLMeldungsArt; change both together.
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
        /// ListELMQST starts null; a caller must provide the selected withholding-tax entries.
        /// </summary>
        public AALTransStrukValidierungEMAGrund()
        {
            MeldungsArt = 0;
            ErsatzMeldung = false;
            ListELMQST = null;
        }

        /// <summary>
        /// 100: Auswertung
        /// 200: Jahresmeldung
        /// 300: Monatsmeldung
        /// </summary>
        public int MeldungsArt { get; set; }

        /// <summary>
        /// Marks a replacement report; false by default.
        /// </summary>
        public bool ErsatzMeldung { get; set; }

        /// <summary>
        /// Mitarbeiterliste
        /// </summary>
        public List<AALStrukTransELMQST> ListELMQST { get; set; }
    }
}
