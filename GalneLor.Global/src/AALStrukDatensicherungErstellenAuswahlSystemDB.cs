namespace GalneLor.Global
{
    /// <summary>
    /// Datensicherung erstellen: Auswahl System Datenbank.
    /// </summary>
    public class AALStrukDatensicherungErstellenAuswahlSystemDB
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukDatensicherungErstellenAuswahlSystemDB" />-Klasse.
        /// </summary>
        public AALStrukDatensicherungErstellenAuswahlSystemDB()
        {
            // Selektion is a nullable bool but starts as false. A null value can still come in
            // later, for example from a three-state checkbox.
            Selektion = false;
            Bezeichnung = string.Empty;
            // The version starts empty, so an empty string means no system database version has
            // been read yet.
            SystemDBVersion = string.Empty;
        }

        /// <summary>
        /// System Datenbank wird sichern.
        /// </summary>
        public bool? Selektion { get; set; }

        /// <summary>
        /// Systembezeichnung.
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// SystemDB Version.
        /// </summary>
        public string SystemDBVersion { get; set; }
    }
}
