/*
 * Holds the values of one advance payment for the report: amounts in main and foreign currency,
 * the rate and a single payment address text.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Lohndaten
{
    public class LohndatenAuszahlungVorschussZahladresse
    {
        #region Methods
        /// <summary>
        /// Creates a new list and returns it without adding entries, whatever the argument is.
        /// </summary>
        public static List<LohndatenAuszahlungVorschussZahladresse> GetDatenListLohndatenAuszahlungVorschussZahladresse(AMAMOLOLohndatenMitarbeiterAuszahlung pLohndatenAuszahlung)
        {
            // Rückgabeliste
            List<LohndatenAuszahlungVorschussZahladresse> listLohndatenAuszahlungVorschussZahladresse = new List<LohndatenAuszahlungVorschussZahladresse>();

            return listLohndatenAuszahlungVorschussZahladresse;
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
        /// <summary>
        /// LohndatenAuszahlungVorschuss fills this with the first address text of the payout or
        /// with a Bar text. It stays null when neither source applies.
        /// </summary>
        public string? TextZahladresse { get; set; }
        #endregion Eigenschaften
    }
}
