/*
 * Groups one employee's open advances with the previous and the new balance carried forward. Only
 * SaldovortragNeu raises PropertyChanged, and only when set to a different value. The detail list
 * is created as an empty ObservableCollection when the object is built.
 */
using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;

namespace GalneLor.Global
{
    /// <summary>
    /// Struktur für die Funktion "Offene Vorschüsse"
    /// (Mitarbeiter externe Datenstruktur)
    /// </summary>
    public class AALStrukMitarbeiterOffeneVorschuesse : ObservableRecipient
    {
        /// <summary>
        /// Bisheriger Saldovortrag
        /// </summary>
        public decimal? SaldovortragAlt { get; set; }
        
        public const string SaldovortragNeuPropertyName = nameof(SaldovortragNeu);

        private decimal? _saldovortragNeu;
        public decimal? SaldovortragNeu
        {
            get => _saldovortragNeu;
            set
            {
                // Decimal equality ignores scale, so changing 5.0 to 5.00 raises no notification.
                // Null to null is also treated as unchanged.
                if (_saldovortragNeu == value)
                    return;

                _saldovortragNeu = value;
                OnPropertyChanged(SaldovortragNeuPropertyName);
            }
        }

        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }

        /// <summary>
        /// The collection is never replaced through a notifying setter; bound views follow item
        /// additions and removals through the collection's own events.
        /// </summary>
        public ObservableCollection<AALStrukMitarbeiterOffeneVorschuesseDetail> ListAALStrukMitarbeiterOffeneVorschuesseDetail { get; set; } = new ObservableCollection<AALStrukMitarbeiterOffeneVorschuesseDetail>();
    }
}
