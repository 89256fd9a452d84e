using GalneLor.Resources.Resources;

namespace GalneLor.Global
{
    public class AALValidierungsMeldung
    {
        /// <summary>
        /// MeldungsNr and Domaene are nullable and default to null.
        /// </summary>
        public int? MeldungsNr { get; set; }
        /// <summary>
        /// FehlerLevel sind die unterschiedlichen Schweregrade eines Fehlers
        /// </summary>
        public AALFehlerLevel? FehlerLevel { get; set; }
        public string ValidierungsMeldung { get; set; }
        public object? ValidierungsObjekt { get; set; }
        public bool ValidierungCancel { get; set; }
        /// <summary>
        /// Meldung Validierung Displaytext soll Langtext ersetzen (falls gesetzt)
        /// </summary>
        public string ValidierungsMeldungDisplayText { get; set; }
        /// <summary>
        /// Kontext der Validierungsmeldung.Gibt Aufschluss wann die Validierung ausgelöst wurde
        /// z. B. MessageErstellenMitarbeiter, MessageErstellenLohndaten etc.
        /// </summary>
        public string ValidierungsKontext { get; set; }

        /// <summary>
        /// Gibt an ob diese Validierungsmeldung relevant ist für die Qst-Erfassung oder nicht
        /// </summary>
        public bool ValidierungQSTRelevant { get; set; }

        /// <summary>
        /// Gibt die Validierungsmeldung-Domaene (siehe AALEValidierungMeldungDomaene)
        /// </summary>
        public int? Domaene { get; set; }

        /// <summary>
        /// Default-Constructor, wird im öffentlichen Konstruktor ("überladen) verwendet.
        /// </summary>
        public AALValidierungsMeldung()
        {
            // Strings start empty rather than null, so the non-nullable properties hold a value
            // before anything is assigned.
            MeldungsNr = null;
            FehlerLevel = null;
            ValidierungsMeldung = string.Empty;
            ValidierungsObjekt = null;
            ValidierungCancel= false;
            ValidierungsMeldungDisplayText = string.Empty;
            ValidierungsKontext = string.Empty;
            ValidierungQSTRelevant = false;
            Domaene = null;
        }

        /// <summary>
        /// ValidierungsMeldung
        /// </summary>
        /// <param name="pValidierungsNr"></param>
        /// <param name="pFehlerTyp"></param>
        /// <param name="pValidierungsMeldung"></param>
        /// <param name="pValidierungCancel"></param>
        /// <param name="pValidierungsMeldungDisplayText"></param>
        /// <param name="pValiderungsKontext"></param>
        /// <param name="pValidierungQSTRelevant"></param>
        /// <param name="pValiderungsObjekt"></param>
        public AALValidierungsMeldung(int? pValidierungsNr, int pFehlerTyp, string pValidierungsMeldung, bool pValidierungCancel = false, string pValidierungsMeldungDisplayText = "", string pValiderungsKontext = "", bool pValidierungQSTRelevant = false, object? pValiderungsObjekt = null) : this()
        {
            // Domaene is not a parameter. It stays null from this() and has to be set afterwards.
            MeldungsNr = pValidierungsNr;
            // A new level is built for each message. An unknown code gives an empty level, not
            // null, so FehlerLevel is non-null after this constructor but null after the
            // parameterless one.
            FehlerLevel = new AALFehlerLevel(pFehlerTyp);
            ValidierungsMeldung = pValidierungsMeldung;
            ValidierungsObjekt = pValiderungsObjekt;
            // The optional string parameters default to empty, matching the parameterless
            // defaults.
            ValidierungsMeldungDisplayText = pValidierungsMeldungDisplayText;
            ValidierungCancel = pValidierungCancel;
            ValidierungsKontext = pValiderungsKontext;
            ValidierungQSTRelevant = pValidierungQSTRelevant;
        }
    }
}
