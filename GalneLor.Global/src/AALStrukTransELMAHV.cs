using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    public class AALStrukTransELMAHV : ObservableRecipient
    {
        /// <summary>
        /// The numeric values must stay as they are because they distinguish entry (1) from exit
        /// (2) reports.
        /// </summary>
        public enum AALEnumTransELMAHVTyp
        {
            NichtDefiniert = 0,
            /// <summary>
            /// Eintrittsmeldung
            /// </summary>
            Eintritt = 1,
            /// <summary>
            /// Austrittsmeldung
            /// </summary>
            Austritt = 2
        }

        public const string SelektiertPropertyName = nameof(Selektiert);

        private bool _selektiert;

        /// <summary>
        /// Setting Selektiert to false here raises no notification because the field is already
        /// false.
        /// </summary>
        public AALStrukTransELMAHV()
        {
            Selektiert = false;
            ELMAHVTyp = AALEnumTransELMAHVTyp.NichtDefiniert;
            ELMAHVTypText = string.Empty;
            GueltigAb = null;
            Versicherung = null;
            Mitarbeiter = null;
            MitarbeiterEinAustritt = null;
            // Kept as text, not a number, so it is shown as it is in the list.
            BereitsGemeldet = string.Empty;
        }

        public bool Selektiert
        {
            get => _selektiert;
            set
            {
                if (_selektiert == value)
                {
                    return;
                }

                _selektiert = value;
                OnPropertyChanged(SelektiertPropertyName);
            }
        }

        /// <summary>
        /// ELM-Eintritt / Austritt
        /// </summary>
        public AALEnumTransELMAHVTyp ELMAHVTyp { get; set; }
        /// <summary>
        /// ELM-Eintritt / Austritt in Text
        /// </summary>
        public string ELMAHVTypText { get; set; }

        /// <summary>
        /// Eintritts- oder Austrittsdatum
        /// </summary>
        public System.DateTime? GueltigAb { get; set; }

        /// <summary>
        /// Meldetabelle für AHV
        /// </summary>
        public AMAMOLOVersicherung Versicherung { get; set; }
        /// <summary>
        /// Alle Mitarbeiterdetails
        /// </summary>
        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }
        /// <summary>
        /// Ein- Austrittsdaten dieses Mitarbeiters(Eintritt oder Austritt)
        /// </summary>
        public AMAMOLOMitarbeiterEinAustritt MitarbeiterEinAustritt { get; set; }
        /// <summary>
        /// Der wievielte Eintritt bzw Austritt?
        /// </summary>
        public string BereitsGemeldet { get; set; }
    }
}
