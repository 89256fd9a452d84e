using System;

using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// In der Standard-Auszahlungsbuchung werden die Elemente dieses Typs als Liste von AALStrukBuchenAuszahlungDetail verwendet um
    /// die Detailzeilen anzuzeigen.
    /// Neben den Lohndaten und Vorschüssen können auch zusätzliche beliebige Zeilen erfasst werden.
    /// </summary>
    public class AALStrukBuchenAuszahlungDetail
    {
        public AALStrukBuchenAuszahlungDetail()
        {
            // Null rather than false, so a row starts with neither state chosen and the nullable
            // checkbox can show its third state until the user or the booking logic decides.
            Selektion = null;
            CheckBoxEingabeErlaubt = true;
            // Zero matches neither documented origin, so a new row links to no wage data and no
            // advance until Herkunft is set together with the matching reference.
            Herkunft = 0;
            Quelle = string.Empty;
            Bezeichnung = string.Empty;
            Personalnummer = null;
            Name = string.Empty;
            WrgISOCode = string.Empty;
            // Amounts stay null instead of zero so an unset amount can be told apart from a
            // genuine payout of zero.
            Betrag = null;
            BetragFW = null;
            Kurs = null;
            // DisplayBetrag is held separately from Betrag and BetragFW, so it does not follow
            // them when either changes and must be set on its own.
            DisplayBetrag = null;
            AuszahlungsDatum = null;
            // Only one of the two references is expected to be filled, chosen by Herkunft; both
            // start null, so code reading them must check Herkunft first.
            LohndatenMitarbeiterAuszahlung = null;
            MitarbeiterVorschuss = null;
        }

        /// <summary>
        /// Checkbox, kennzeichnet die Zeile zur Auszahlung
        /// </summary>
        public bool? Selektion { get; set; }

        /// <summary>
        /// Falls true, ist die Checkbox für die Benutzereingabe freigegeben
        /// </summary>
        public bool CheckBoxEingabeErlaubt { get; set; }

        /// <summary>
        /// Art der Zeile (1 = Lohndaten, 2 = Vorschuss)
        /// </summary>
        public int Herkunft { get; set; }

        /// <summary>
        /// Quelle der Zeile
        /// </summary>
        public string Quelle { get; set; }

        /// <summary>
        /// Bezeichnung der Auszahlungsposition
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Personalnummer des Mitarbeiters
        /// </summary>
        public int? Personalnummer { get; set; }

        /// <summary>
        /// Name des Mitarbeiters
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Währung der Auszahlung
        /// </summary>
        public string WrgISOCode { get; set; }

        /// <summary>
        /// Auszahlungsbetrag in Lokalwährung
        /// </summary>
        public decimal? Betrag { get; set; }

        /// <summary>
        /// In Fremdwährung
        /// </summary>
        public decimal? BetragFW { get; set; }

        /// <summary>
        /// Wechselkurs, falls Fremdwährung ausbezahlt wird
        /// </summary>
        public decimal? Kurs { get; set; }

        /// <summary>
        /// Angezeigter Betrag
        /// </summary>
        public decimal? DisplayBetrag { get; set; }

        /// <summary>
        /// Auszahlungsdatum
        /// </summary>
        public DateTime? AuszahlungsDatum { get; set; }

        /// <summary>
        /// Falls Herkunft == 1 => Lohndaten
        /// </summary>
        public AMAMOLOLohndatenMitarbeiterAuszahlung LohndatenMitarbeiterAuszahlung { get; set; }

        /// <summary>
        /// Falls Herkunft == 2 => Vorschuss
        /// </summary>
        public AMAMOLOMitarbeiterVorschuss MitarbeiterVorschuss { get; set; }
    }

}
