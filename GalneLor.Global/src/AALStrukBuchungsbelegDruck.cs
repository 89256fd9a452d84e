using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Angaben für den Druck des Buchungsbelegs und des Zahlungsnachweises
    /// </summary>
    public class AALStrukBuchungsbelegDruck
    {
        /// <summary>
        /// Zero and false are the defaults until the print settings are filled in; the integer
        /// settings carry no range checks, so invalid values are not rejected here.
        /// </summary>
        public AALStrukBuchungsbelegDruck()
        {
            Kalenderjahr = 0;
            Buchungsbeleg = null;

            LohndatenSollHabenSpalten = 0;
            LohndatenDetaillierungsgrad = 0;
            LohndatenInklLohnartNrVorBuchungstext = false;

            // The three payout flags are independent booleans; nothing here prevents combining
            // them, so the print logic decides how they interact.
            AuszahlungZusammengefasstNachKonto = false;
            AuszahlungZahlungsnachweisJeMitarbeiter = false;
            AuszahlungNeueSeite = false;
        }

        public int Kalenderjahr { get; set; }

        public AMAMOLOBuchungsbeleg Buchungsbeleg { get; set; }

        public int LohndatenSollHabenSpalten { get; set; }

        public int LohndatenDetaillierungsgrad { get; set; }

        public bool LohndatenInklLohnartNrVorBuchungstext { get; set; }

        /// <summary>
        /// Falls true => Zahlungsnachweis zusammengefasst nach Konto
        /// </summary>
        public bool AuszahlungZusammengefasstNachKonto { get; set; }

        /// <summary>
        /// falls true => ein Zahlungsnachweis pro Mitarbeiter
        /// </summary>
        public bool AuszahlungZahlungsnachweisJeMitarbeiter { get; set; }

        /// <summary>
        /// falls true => neue Seite
        /// </summary>
        public bool AuszahlungNeueSeite { get; set; }
    }
}
