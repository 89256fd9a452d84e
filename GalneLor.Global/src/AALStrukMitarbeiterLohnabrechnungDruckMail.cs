using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    /// <summary>
    /// Lohnabrechnungen für den Monat Drucken/Maillen
    /// </summary>
    public class AALStrukMitarbeiterLohnabrechnungDruckMail : ObservableRecipient
    {
        public const string DruckAktivPropertyName = nameof(DruckAktiv);

        /// <summary>
        /// The backing fields start false, but the constructor then sets both properties to null,
        /// so a new instance reports null (undecided) and raises a change notification for it.
        /// </summary>
        private bool? _druckAktiv = false;
        public const string MailAktivPropertyName = nameof(MailAktiv);

        private bool? _mailAktiv = false;

        /// <summary>
        /// Constructing an instance raises PropertyChanged for DruckAktiv and MailAktiv, because
        /// false changes to null; listeners attached later never see these notifications.
        /// </summary>
        public AALStrukMitarbeiterLohnabrechnungDruckMail()
        {
            DisplayText = string.Empty;
            EMailAdresseEmpfaenger = string.Empty;
            Mitarbeiter = null;
            LohndatenMitarbeiter = null;
            DruckAktiv = null;
            MailAktiv = null;
            // Mail selection is enabled by default; the caller turns it off, for example when no
            // recipient address is present.
            IsEnabledMailAktiv = true;
        }

        /// <summary>
        /// Anzeigetext im ListView
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// EMail-Adresse aus MitarbeiterIO.EMailAdresseLohnabrechnungen; In der Liste nicht sichtbar
        /// </summary>
        public string EMailAdresseEmpfaenger { get; set; }

        /// <summary>
        /// Mitarbeiter der nund im aktuellen Monat ausgezahlt werden soll
        /// </summary>
        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }
        /// <summary>
        /// Lohndaten, die bereits im Lohnladen vorhanden sind
        /// </summary>
        public AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }

        /// <summary>
        /// Steuert, welche Email-Adresse aktiviert und welche Ausgeblendet wird.
        /// </summary>
        public bool IsEnabledMailAktiv { get; set; }
        /// <summary>
        /// Tri-state flag for a list checkbox; null is a valid third state. The equality guard
        /// suppresses redundant change notifications.
        /// </summary>
        public bool? DruckAktiv
        {
            get => _druckAktiv;
            set
            {
                if (_druckAktiv == value)
                {
                    return;
                }

                _druckAktiv = value;
                OnPropertyChanged(DruckAktivPropertyName);
            }
        }
        /// <summary>
        /// Tri-state like DruckAktiv; setting the current value again raises no event.
        /// </summary>
        public bool? MailAktiv
        {
            get => _mailAktiv;
            set
            {
                if (_mailAktiv == value)
                {
                    return;
                }

                _mailAktiv = value;
                OnPropertyChanged(MailAktivPropertyName);
            }
        }
    }
}
