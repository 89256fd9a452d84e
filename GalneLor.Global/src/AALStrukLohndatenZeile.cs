/*
 * Defines two row objects for list views. One wraps a payroll data line (AMAMOLOLohndatenLA); the
 * other wraps a pre-entry line (AMAMOLOVorerfassungLA) together with its Lohnart and Mitarbeiter.
 * Both derive from ObservableRecipient and repeat one pattern for their display state: a backing
 * field, a public constant holding the property name, and a setter. The setter returns early on an
 * unchanged value and otherwise raises PropertyChanged with that constant. The wrapped model
 * objects and DetailTyp are plain auto-properties, so replacing them does not by itself update
 * bound views.
 */
using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace GalneLor.Global
{
    /// <summary>
    /// ASOLStinDettailzeileLA
    /// </summary>
    public class AALStrukLohndatenZeile : ObservableRecipient
    {
        /// <summary>
        /// Starts the row with no model, no icon, and the icon and manual-entry markers collapsed.
        /// These values equal the field initializers or defaults, so each setter returns early and
        /// no notification fires during construction.
        /// </summary>
        public AALStrukLohndatenZeile()
        {
            BildText = null;

            LohndatenLA = null;
            DetailTyp = (int)ETypDetailLinie.LohndatenLA;

            BildTextVisibility = Visibility.Collapsed;
            BildTextTooltip = string.Empty;

            ShowManuelleEinagbe = Visibility.Collapsed;
        }
        public AMAMOLOLohndatenLA? LohndatenLA { get; set; }

        public int DetailTyp { get; set; }

        /// <summary>
        /// If the property is renamed, this string must change with it, otherwise PropertyChanged
        /// reports a name that matches no binding.
        /// </summary>
        public const string BildTextPropertyName = "BildText";
        private ImageSource? _bildText;
        public ImageSource? BildText
        {
            get { return _bildText; }
            set
            {
                // ImageSource is compared by reference, so a different object showing the same
                // picture still counts as a change and raises the notification.
                if (_bildText != value)
                {
                    _bildText = value;
                    OnPropertyChanged(BildTextPropertyName);
                }
            }
        }

        public const string BildTextVisibilityPropertyName = "BildTextVisibility";
        private Visibility _bildTextVisibility = Visibility.Collapsed;
        /// <summary>
        /// Using Visibility instead of bool lets the view bind an element's Visibility directly.
        /// The initial Collapsed removes the icon from layout rather than only hiding it.
        /// </summary>
        public Visibility BildTextVisibility
        {
            get => _bildTextVisibility;
            set
            {
                if (_bildTextVisibility == value)
                {
                    return;
                }

                _bildTextVisibility = value;

                OnPropertyChanged(BildTextVisibilityPropertyName);
            }
        }

        public const string BildTextTooltipPropertyName = "BildTextTooltip";
        private string _bildTextTooltip = string.Empty;
        public string BildTextTooltip
        {
            get => _bildTextTooltip;
            set
            {
                if (_bildTextTooltip == value)
                {
                    return;
                }

                _bildTextTooltip = value;

                OnPropertyChanged(BildTextTooltipPropertyName);
            }
        }

        /// <summary>
        /// Follows the same early-return pattern for a separate manual-entry marker that starts
        /// collapsed.
        /// </summary>
        public const string ShowManuelleEinagbePropertyName = "ShowManuelleEinagbe";
        private Visibility _showManuelleEinagbe = Visibility.Collapsed;
        public Visibility ShowManuelleEinagbe
        {
            get => _showManuelleEinagbe;
            set
            {
                if (_showManuelleEinagbe == value)
                {
                    return;
                }

                _showManuelleEinagbe = value;

                OnPropertyChanged(ShowManuelleEinagbePropertyName);
            }
        }
    }

    /// <summary>
    /// ASOLStinVorerfassungsDetailzeileLA
    /// </summary>
    public class AALStrukVorerfassungZeile: ObservableRecipient
    {
        public const string ZeilentypPropertyName = "Zeilentyp";
        private int _zeilentyp;

        public AALStrukVorerfassungZeile()
        {
            // Unlike the other initial values, this goes through a setter whose field starts at
            // zero, so a notification fires during construction only if this enum member is not
            // zero.
            Zeilentyp = (int)ETypVorerfassungsDetailLinie.LaufendeVorerfassungLA;

            BildText = null;

            VorerfassungLA = null;

            BildTextVisibility = Visibility.Collapsed;
            BildTextTooltip = string.Empty;

            ShowManuelleEinagbe = Visibility.Collapsed;
        
        }

        public AMAMOLOVorerfassungLA? VorerfassungLA { get; set; }
        public AMAMOLOLohnart? Lohnart { get; set; }
        public AMAMOLOMitarbeiter? Mitarbeiter { get; set; }
        /// <summary>
        /// Zeilentyp is the only notifying int in this file; DetailTyp on the payroll row is a
        /// plain property.
        /// </summary>
        public int Zeilentyp
        {
            get => _zeilentyp;
            set
            {
                if (_zeilentyp == value)
                {
                    return;
                }
                _zeilentyp = value;

                OnPropertyChanged(ZeilentypPropertyName);
            }
        }

        public const string BildTextPropertyName = "BildText";
        private ImageSource? _bildText;
        public ImageSource? BildText
        {
            get { return _bildText; }
            set
            {
                if (_bildText != value)
                {
                    _bildText = value;
                    OnPropertyChanged(BildTextPropertyName);
                }
            }
        }

        public const string BildTextVisibilityPropertyName = "BildTextVisibility";
        private Visibility _bildTextVisibility = Visibility.Collapsed;
        public Visibility BildTextVisibility
        {
            get => _bildTextVisibility;
            set
            {
                if (_bildTextVisibility == value)
                {
                    return;
                }

                _bildTextVisibility = value;

                OnPropertyChanged(BildTextVisibilityPropertyName);
            }
        }

        public const string BildTextTooltipPropertyName = "BildTextTooltip";
        private string _bildTextTooltip = string.Empty;
        public string BildTextTooltip
        {
            get => _bildTextTooltip;
            set
            {
                if (_bildTextTooltip == value)
                {
                    return;
                }

                _bildTextTooltip = value;

                OnPropertyChanged(BildTextTooltipPropertyName);
            }
        }

        public const string ShowManuelleEinagbePropertyName = "ShowManuelleEinagbe";
        private Visibility _showManuelleEinagbe = Visibility.Collapsed;
        public Visibility ShowManuelleEinagbe
        {
            get => _showManuelleEinagbe;
            set
            {
                if (_showManuelleEinagbe == value)
                {
                    return;
                }
                _showManuelleEinagbe = value;

                OnPropertyChanged(ShowManuelleEinagbePropertyName);
            }
        }
    }
}
