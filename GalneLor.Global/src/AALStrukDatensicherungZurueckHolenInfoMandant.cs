using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Datensicherung zurückholen: Info: Mandant.
    /// </summary>
    public class AALStrukDatensicherungZurueckHolenInfoMandant
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukDatensicherungZurueckHolenInfoMandant" />-Klasse.
        /// </summary>
        public AALStrukDatensicherungZurueckHolenInfoMandant()
        {
            // A blank AAPMOMandant keeps Mandant non-null even before the client data is read from
            // the backup.
            Mandant = new AAPMOMandant();
            Selektion = false;
            Bezeichnung = string.Empty;
            MandantDBVersion = string.Empty;
            // Zero marks a client number that has not yet been read.
            MandantNr = 0;
            MandantFirmenname = string.Empty;
            MandantName = string.Empty;
            MandantVorname = string.Empty;
            MandantStrasse = string.Empty;
            MandantPostfach = string.Empty;
            MandantPlz = string.Empty;
            MandantOrt = string.Empty;
            // Zero marks a client type that has not yet been read.
            MandantTyp = 0;
            // The modules reuse the Erstellen module type, so the same module and period selection
            // structure serves both backup and restore.
            ListModule = new List<AALStrukDatensicherungErstellenAuswahlModul>();
        }

        /// <summary>
        /// Mandant.
        /// </summary>
        public AAPMOMandant Mandant { get; set; }

        /// <summary>
        /// Mandant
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
        /// Mandantnummer.
        /// </summary>
        public int MandantNr { get; set; }

        /// <summary>
        /// Mandantfirmenname.
        /// </summary>
        public string MandantFirmenname { get; set; }

        /// <summary>
        /// Mandantname.
        /// </summary>
        public string MandantName { get; set; }

        /// <summary>
        /// Mandantvorname.
        /// </summary>
        public string MandantVorname { get; set; }

        /// <summary>
        /// Mandantstrasse.
        /// </summary>
        public string MandantStrasse { get; set; }

        /// <summary>
        /// Mandantpostfach.
        /// </summary>
        public string MandantPostfach { get; set; }

        /// <summary>
        /// Mandantpostleitzahl.
        /// </summary>
        public string MandantPlz { get; set; }

        /// <summary>
        /// Mandantort.
        /// </summary>
        public string MandantOrt { get; set; }

        /// <summary>
        /// Mandanttyp.
        /// </summary>
        public int MandantTyp { get; set; }

        /// <summary>
        /// Liste Module.
        /// </summary>
        public List<AALStrukDatensicherungErstellenAuswahlModul> ListModule { get; set; }
    }
}
