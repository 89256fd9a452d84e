/*
 * Configuration objects for a Fibu interface. The top type holds two transfer switches, a
 * directory and two optional detail blocks, one for Lohndaten and one for Auszahlungen. Each
 * detail block keeps booking-type numbers and texts for its kind of entry. A separate small type
 * holds the last accounting period. Nothing links a switch to its block, so code that reads
 * Lohndaten or Auszahlungen must check for null even when the matching switch is true.
 */
namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle
    {
        /// <summary>
        /// Both switches start null, not false, so a reader must handle null as a separate state.
        /// The detail blocks start null and must be created before their fields can be set.
        /// </summary>
        public AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle()
        {
            // Inhalt
            LohndatenUebernehmen = default(bool?);

            AuszahlungenUebernehmen = default(bool?);

            Verzeichnis = string.Empty;

            Lohndaten = null;

            Auszahlungen = null;
        }

        public bool? LohndatenUebernehmen { get; set; }

        public bool? AuszahlungenUebernehmen { get; set; }

        public string Verzeichnis { get; set; }

        public AALStrukLOHNFibuSchnittstelleLohndaten? Lohndaten { get; set; }

        public AALStrukLOHNFibuSchnittstelleAuszahlungen? Auszahlungen { get; set; }
    }

    // --------------------------------------------------------------
    public class AALStrukLOHNFibuSchnittstelleLohndaten
    {
        /// <summary>
        /// The three type numbers are declared int? but start at 0, so a fresh block never reports
        /// null for them.
        /// </summary>
        public AALStrukLOHNFibuSchnittstelleLohndaten()
        {
            // Inhalt
            VerdichtungsTyp = 0;

            FibuKontoBuchungstext = string.Empty;

            LohnartBuchungsTyp = 0;

            LohnartFreierText = string.Empty;

            MitarbeiterBuchungsTyp = 0;
        }

        public int? VerdichtungsTyp { get; set; }

        public string FibuKontoBuchungstext { get; set; }

        public int? LohnartBuchungsTyp { get; set; }

        public string LohnartFreierText { get; set; }

        public int? MitarbeiterBuchungsTyp { get; set; }
    }

    // --------------------------------------------------------------
    public class AALStrukLOHNFibuSchnittstelleAuszahlungen
    {
        public AALStrukLOHNFibuSchnittstelleAuszahlungen()
        {
            // Inhalt
            VerdichtungsTyp = 0;

            // Lohnzahlung, Vorschuss and Rueckzahlung each have their own account text and their
            // own free text, and all of them start empty.
            FibuKontoBuchungstextLohnZahlung = string.Empty;
            FibuKontoBuchungstextVorschuss = string.Empty;
            FibuKontoBuchungstextRueckzahlung = string.Empty;

            MitarbeiterBuchungsTyp = 0;

            MitarbeiterFreierTextLohnZahlung = string.Empty;
            MitarbeiterFreierTextVorschuss = string.Empty;
            MitarbeiterFreierTextRueckzahlung = string.Empty;
        }

        public int? VerdichtungsTyp { get; set; }

        public string FibuKontoBuchungstextLohnZahlung { get; set; }

        public string FibuKontoBuchungstextVorschuss { get; set; }

        public string FibuKontoBuchungstextRueckzahlung { get; set; }

        public int? MitarbeiterBuchungsTyp { get; set; }

        public string MitarbeiterFreierTextLohnZahlung { get; set; }

        public string MitarbeiterFreierTextVorschuss { get; set; }

        public string MitarbeiterFreierTextRueckzahlung { get; set; }
    }

    // --------------------------------------------------------------
    public class AALStrukFIBUBenutzerMandantKonfigurationen
    {
        /// <summary>
        /// LetzteBuchfuehrungsPeriode is a plain int, so 0 is the value a reader sees until one is
        /// assigned.
        /// </summary>
        public AALStrukFIBUBenutzerMandantKonfigurationen()
        {
            // letzte Perioden/Buchungsperiode
            LetzteBuchfuehrungsPeriode = 0;
        }

        public int LetzteBuchfuehrungsPeriode { get; set; }
    }
}
