namespace GalneLor.Global
{
    /// <summary>
    /// Datensicherung erstellen: Auswahl Mandant Alle.
    /// </summary>
    public class AALStrukDatensicherungErstellenAuswahlMandantAlle
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukDatensicherungErstellenAuswahlMandantAlle" />-Klasse.
        /// </summary>
        public AALStrukDatensicherungErstellenAuswahlMandantAlle()
        {
            // Selektion starts as false. Being nullable, it may hold null when only some clients
            // in ListMandaten are selected.
            Selektion = false;
            Bezeichnung = string.Empty;
            // The list starts empty, so a new instance offers no clients until it is filled.
            ListMandaten = new List<AALStrukDatensicherungErstellenAuswahlMandant>();
        }

        /// <summary>
        /// Mandant alle werden sichern.
        /// </summary>
        public bool? Selektion { get; set; }

        /// <summary>
        /// Mandantbezeichnung.
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Liste der Mandaten.
        /// </summary>
        public List<AALStrukDatensicherungErstellenAuswahlMandant> ListMandaten { get; set; }
    }
}
