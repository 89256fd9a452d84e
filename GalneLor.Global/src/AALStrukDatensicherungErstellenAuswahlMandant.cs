using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Datensicherung erstellen: Auswahl Mandant.
    /// </summary>
    public class AALStrukDatensicherungErstellenAuswahlMandant
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukDatensicherungErstellenAuswahlMandant" />-Klasse.
        /// </summary>
        public AALStrukDatensicherungErstellenAuswahlMandant()
        {
            // A blank AAPMOMandant is created up front so that Mandant is never null on a new
            // instance.
            Mandant = new AAPMOMandant();
            // Selektion starts as false. Being nullable, it can also hold null, for example when
            // only some of the modules are selected.
            Selektion = false;
            Bezeichnung = string.Empty;
            MandantDBVersion = string.Empty;
            // The module list starts empty, so a client without modules can be iterated without a
            // null check.
            ListModule = new List<AALStrukDatensicherungErstellenAuswahlModul>();
        }

        /// <summary>
        /// Mandant.
        /// </summary>
        public AAPMOMandant Mandant { get; set; }

        /// <summary>
        /// Mandant wird sichern.
        /// </summary>
        public bool? Selektion { get; set; }

        /// <summary>
        /// Mandantbezeichnung.
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Mandant Datenbankversion.
        /// </summary>
        public string MandantDBVersion { get; set; }

        /// <summary>
        /// Liste Module.
        /// </summary>
        public List<AALStrukDatensicherungErstellenAuswahlModul> ListModule { get; set; }
    }
}
