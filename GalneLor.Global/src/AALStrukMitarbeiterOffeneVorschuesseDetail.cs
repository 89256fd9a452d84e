using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    /// <summary>
    /// Detail-Struktur für die Funktion "Offene Vorschüsse"
    /// (Mitarbeiter externe Datenstruktur)
    /// </summary>
    public class AALStrukMitarbeiterOffeneVorschuesseDetail : ObservableRecipient
    {
        /// <summary>
        /// Rows start unselected and disabled, so a row can only be ticked in the GUI after
        /// IsEnabled is set explicitly.
        /// </summary>
        public AALStrukMitarbeiterOffeneVorschuesseDetail()
        {
            Selektiert = false;
            IsEnabled = false;
            MitarbeiterVorschuss = null;
        }

        /// <summary>
        /// Only Selektiert raises change notification; IsEnabled and MitarbeiterVorschuss are plain
        /// properties and need a reset of the binding to show changes.
        /// </summary>
        public const string SelektiertPropertyName = nameof(Selektiert);

        private bool _selektiert;

        /// <summary>
        /// Selektionsflag des Vorschusses
        /// </summary>
        public bool Selektiert
        {
            get => _selektiert;
            set
            {
                if (_selektiert == value)
                    return;

                _selektiert = value;
                OnPropertyChanged(SelektiertPropertyName);
            }
        }

        /// <summary>
        /// Gibt an, ob die Zeile in der GUI selektierbar ist
        /// </summary>
        public bool IsEnabled { get; set; }

        public AMAMOLOMitarbeiterVorschuss MitarbeiterVorschuss { get; set; }
    }
}
