/*
 * Holds a posting document with its visible content, a contribution setting and a status text.
 * Only Status raises PropertyChanged; the other properties are plain auto-properties, so bindings
 * to them see no updates.
 */
using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    public class AALStrukBuchungsbeleg : ObservableRecipient
    {
        public AALStrukBuchungsbeleg()
        {
            Beitragssteuerung = string.Empty;
            Status = string.Empty;
            BelegInhalt = string.Empty;
            Buchungsbeleg = null;
        }

        public string Beitragssteuerung { get; set; }

        /// <summary>
        /// Für den Benutzer sichtbarer Beleginhalt
        /// </summary>
        public string BelegInhalt { get; set; }

        public AMAMOLOBuchungsbeleg Buchungsbeleg { get; set; }

        public const string StatusPropertyName = nameof(Status);

        private string _status = string.Empty;
        public string Status
        {
            get => _status;
            set
            {
                // Strings compare by value here, so setting the same status again raises no event.
                // The constructor's string.Empty assignment also stays silent, because _status
                // already starts empty.
                if (_status == value)
                    return;

                _status = value;
                OnPropertyChanged(StatusPropertyName);
            }
        }
    }
}
