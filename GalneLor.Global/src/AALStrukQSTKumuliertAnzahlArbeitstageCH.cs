namespace GalneLor.Global
{
    /// <summary>
    /// Struktur QST: Kumulierte Anzahl Arbeitstage CH.
    /// </summary>
    public class AALStrukQSTKumuliertAnzahlArbeitstageCH
    {

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukQSTKumuliertAnzahlArbeitstageCH" />-Klasse.
        /// </summary>
        public AALStrukQSTKumuliertAnzahlArbeitstageCH()
        {
            // Both counts start at 0, so a new instance stands for no working days yet.
            AnzahlEffArbeitstage = 0;
            AnzahlMaxArbeitstage = 0;
        }

        /// <summary>
        /// Anzahl effektiver Arbeitstage Kumuliert
        /// </summary>
        public int AnzahlEffArbeitstage {  get; set; }

        /// <summary>
        /// Anzahl maximale Arbeitstage 
        /// </summary>
        public int AnzahlMaxArbeitstage { get; set; }

    }
}
