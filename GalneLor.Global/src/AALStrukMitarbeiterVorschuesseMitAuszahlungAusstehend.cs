/*
 * Pairs an employee with one advance whose payout is still pending, plus a text for cash or
 * account payment. None of these properties raises PropertyChanged, despite the
 * ObservableRecipient base.
 */
using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    /// <summary>
    /// Vorschuss eines Mitarbeiters, dessen Auszahlung noch aussteht
    /// (Mitarbeiter externe Datenstruktur)
    /// </summary>
    public class AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend : ObservableRecipient
    {
        public AALStrukMitarbeiterVorschuesseMitAuszahlungAusstehend()
        {
            BarOderKonto = string.Empty;
            Mitarbeiter = null;
            MitarbeiterVorschuss = null;
        }

        public string BarOderKonto { get; set; }

        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }

        public AMAMOLOMitarbeiterVorschuss MitarbeiterVorschuss { get; set; }
    }
}
