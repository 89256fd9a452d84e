using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// ABA-Struktur zum Eröffnen des neuen Kalenderjahres.
    /// </summary>
    public class ALOStrukturKalenderjahrEroeffnen
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ALOStrukturKalenderjahrEroeffnen" />-Klasse.
        /// </summary>
        public ALOStrukturKalenderjahrEroeffnen()
        {
            // A blank calendar year object is created so that Jahr is never null on a new
            // instance.
            Jahr = new AMAMOLOKalenderjahr();
            // Every transfer option starts as false, so nothing is carried over into the new year
            // unless a caller enables it.
            UebernahmeLohnartenXML = false;
            UebernahmeLohnarten = false;
            UebernahmeMitarbeiterLohnarten = false;
            UebernahmeVersicherungen = false;
            UebernahmeMitarbeiterVersicherungen = false;
            UebernahmeLohnKontoplan = false;
            UebernahmeQSTKantone=false;
            // Unlike the flags, the status transfer is an int that starts at 1, not at 0 or false.
            UebernahmeMitarbeiterStatus = 1;
        }

        /// <summary>
        /// Neues Kalenderjahr.
        /// </summary>
        public AMAMOLOKalenderjahr Jahr { get; set; }

        /// <summary>
        /// Flag Lohnarten aus Xml Datei.
        /// </summary>
        public bool? UebernahmeLohnartenXML { get; set; }

        /// <summary>
        /// Flag Lohnarten vom alten Kalenderjahr.
        /// </summary>
        public bool? UebernahmeLohnarten { get; set; }

        /// <summary>
        /// Flag Lohnarten des Mitarbeiterstamms.
        /// </summary>
        public bool? UebernahmeMitarbeiterLohnarten { get; set; }

        /// <summary>
        /// Flag Versicherungen vom alten Kalenderjahr.
        /// </summary>
        public bool? UebernahmeVersicherungen { get; set; }

        /// <summary>
        /// Flag Versicherungseinstellungen im Mitarbeiterstamm.
        /// </summary>
        public bool? UebernahmeMitarbeiterVersicherungen { get; set; }

        /// <summary>
        /// Flag Lohn Kontoplan Übernahme.
        /// </summary>
        public bool? UebernahmeLohnKontoplan { get; set; }

        /// <summary>
        /// Flag QSTKantone Alle.
        /// </summary>
        public bool? UebernahmeQSTKantone { get; set; }

        /// <summary>
        /// Flag Übernahme Status für alle Mitarbeiter.
        /// </summary>
        public int? UebernahmeMitarbeiterStatus { get; set; }
    }
}
