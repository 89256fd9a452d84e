using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Lohndaten
{
    /// <summary>
    /// Payment line of a wage payout: amounts in main and foreign currency, the rate, and the
    /// addresses found for it.
    /// </summary>
    public class LohndatenAuszahlungZahladresse
    {
        #region Methods
        /// <summary>
        /// Returns an empty list for any input; the argument is not read.
        /// </summary>
        public static List<LohndatenAuszahlungZahladresse> GetDatenListLohndatenAuszahlungZahladresse(AMAMOLOLohndatenMitarbeiterAuszahlung pLohndatenAuszahlung)
        {
            // Rückgabeliste
            List<LohndatenAuszahlungZahladresse> listLohndatenAuszahlungZahladresse = new List<LohndatenAuszahlungZahladresse>();

            // Always empty.
            return listLohndatenAuszahlungZahladresse;
        }

        #endregion Methods

        #region Eigenschaften
        /// <summary>
        /// Auszahlungsbetrag in Hauptwährung
        /// </summary>
        public decimal? Auszahlungsbetrag { get; set; }
        /// <summary>
        /// Auszahlungsbetrag in Fremdwährung
        /// </summary>
        public decimal? AuszahlungsbetragFW { get; set; }

        /// <summary>
        /// Währungskurs
        /// </summary>
        public decimal? Kurs { get; set; }

        ///<summary>Liste aller für diesen Mitarbeiter verwendeten Zahladressen
        /// Beim Empfänger von Auszahlunen handelt es sich hierbei um unbestimmte Zahladressen
        /// </summary>
        public List<Mitarbeiter.MitarbeiterAuszahlungsadresse>? ListAuszahlung { get; set; }
        #endregion Eigenschaften
    }
}
