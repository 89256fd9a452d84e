namespace GalneLor.Global
{
    /// <summary>
    /// Datensicherung zurückholen: Info: Mandant Alle.
    /// </summary>
    public class AALStrukDatensicherungZurueckHolenInfoMandantAlle
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukDatensicherungZurueckHolenInfoMandantAlle" />-Klasse.
        /// </summary>
        public AALStrukDatensicherungZurueckHolenInfoMandantAlle()
        {
            // Selektion starts as false and, being nullable, can also hold null.
            Selektion = false;
            Bezeichnung = string.Empty;
            // The list holds Info clients, which carry address data, rather than the Erstellen
            // selection type.
            ListMandaten = new List<AALStrukDatensicherungZurueckHolenInfoMandant>();
        }

        /// <summary>
        /// Mandant alle.
        /// </summary>
        public bool? Selektion { get; set; }

        /// <summary>
        /// Mandantbezeichnung.
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Liste der Mandaten.
        /// </summary>
        public List<AALStrukDatensicherungZurueckHolenInfoMandant> ListMandaten { get; set; }
    }
}
