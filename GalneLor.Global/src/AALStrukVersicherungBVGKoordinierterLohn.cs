/*
 * Holds one row of BVG coordinated-salary insurance figures as a bindable object: an age range, a
 * contribution type, an optional fixed amount, several percentages and the employee share as both
 * a number and a text. Each setter stores its value and raises a change notification under its
 * matching name constant only when the value differs, so bound views refresh only on real changes.
 * The constructor assigns starting values through these setters, and the two clone methods copy an
 * instance shallowly or deeply.
 */
using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    // ------------------------------------------------------------------
    public class AALStrukVersicherungBVGKoordinierterLohn : ObservableRecipient, IAOCloneable
    {
        /// <summary>
        /// Each property below notifies bound views only when its value actually changes. The
        /// percentages start at 0 rather than null.
        /// </summary>
        public AALStrukVersicherungBVGKoordinierterLohn()
        {
            // Inhalt
            AlterVonBis = string.Empty;

            // Each backing field already holds the value assigned here (an empty string, 0, null
            // or 0.0), so none of these setter calls raises a notification and a new instance
            // starts without change events.
            Beitragsart = 0;

            FixerBetrag = default(decimal?);

            // The int 0 converts to a double? of 0.0, so the percentages start non-null and become
            // null only when null is assigned explicitly.
            SparenInProzent = 0;

            RisikoInProzent = 0;

            VerwaltungskostenInProzent = 0;

            SicherheitsfondsInProzent = 0;

            TotalInProzent = 0;

            AnteilArbeitnehmende = 0;

            AnteilArbeitnehmendeText = string.Empty;
        }

        /// <summary>
        /// This reference raises no change notification, so replacing it does not refresh views.
        /// </summary>
        public AMAMOLOVersicherungDetailBVG? VersicherungDetailBVG { get; set; }

        /// <summary>
        /// The string passed to OnPropertyChanged must equal the property name exactly, or a view
        /// bound to AlterVonBis will not refresh; every property below follows the same pattern of
        /// a constant, a field and a guarded setter.
        /// </summary>
        public const string AlterVonBisPropertyName = "AlterVonBis";

        private string _alterVonBis = string.Empty;

        public string AlterVonBis
        {
            get => _alterVonBis;
            set
            {
                // String != compares by value, so assigning an equal string from another instance
                // raises no event.
                if (_alterVonBis != value)
                {
                    _alterVonBis = value;
                    OnPropertyChanged(AlterVonBisPropertyName);
                }
            }
        }

        public const string BeitragsartPropertyName = "Beitragsart";

        private int _beitragsart;

        public int Beitragsart
        {
            get => _beitragsart;
            set
            {
                if (_beitragsart != value)
                {
                    _beitragsart = value;
                    OnPropertyChanged(BeitragsartPropertyName);
                }
            }
        }

        public const string FixerBetragPropertyName = "FixerBetrag";

        private decimal? _fixerBetrag;

        public decimal? FixerBetrag
        {
            get => _fixerBetrag;
            set
            {
                // The lifted comparison on decimal? treats null against null as equal and raises
                // nothing, but treats null against 0 as different, so clearing a fixed amount of 0
                // still notifies.
                if (_fixerBetrag != value)
                {
                    _fixerBetrag = value;
                    OnPropertyChanged(FixerBetragPropertyName);
                }
            }
        }

        public const string SparenInProzentPropertyName = "SparenInProzent";

        private double? _sparenInProzent = default(double);

        public double? SparenInProzent
        {
            get => _sparenInProzent;
            set
            {
                // With double?, NaN != NaN is true, so assigning NaN again notifies every time,
                // and changing 0 to null also notifies.
                if (_sparenInProzent != value)
                {
                    _sparenInProzent = value;
                    OnPropertyChanged(SparenInProzentPropertyName);
                }
            }
        }

        public const string RisikoInProzentPropertyName = "RisikoInProzent";

        private double? _risikoInProzent = default(double);

        public double? RisikoInProzent
        {
            get => _risikoInProzent;
            set
            {
                if (_risikoInProzent != value)
                {
                    _risikoInProzent = value;
                    OnPropertyChanged(RisikoInProzentPropertyName);
                }
            }
        }

        public const string VerwaltungskostenInProzentPropertyName = "VerwaltungskostenInProzent";

        private double? _verwaltungskostenInProzent = default(double);

        public double? VerwaltungskostenInProzent
        {
            get => _verwaltungskostenInProzent;
            set
            {
                if (_verwaltungskostenInProzent != value)
                {
                    _verwaltungskostenInProzent = value;
                    OnPropertyChanged(VerwaltungskostenInProzentPropertyName);
                }
            }
        }

        public const string SicherheitsfondsInProzentPropertyName = "SicherheitsfondsInProzent";

        private double? _sicherheitsfondsInProzent = default(double);

        public double? SicherheitsfondsInProzent
        {
            get => _sicherheitsfondsInProzent;
            set
            {
                if (_sicherheitsfondsInProzent != value)
                {
                    _sicherheitsfondsInProzent = value;
                    OnPropertyChanged(SicherheitsfondsInProzentPropertyName);
                }
            }
        }

        /// <summary>
        /// Nothing here sums the component percentages into this total, so setting SparenInProzent,
        /// RisikoInProzent or the others neither changes TotalInProzent nor raises its
        /// notification.
        /// </summary>
        public const string TotalInProzentPropertyName = "TotalInProzent";

        private double? _totalInProzent = default(double);

        public double? TotalInProzent
        {
            get => _totalInProzent;
            set
            {
                if (_totalInProzent != value)
                {
                    _totalInProzent = value;
                    OnPropertyChanged(TotalInProzentPropertyName);
                }
            }
        }

        public const string AnteilArbeitnehmendePropertyName = "AnteilArbeitnehmende";

        private double? _anteilArbeitnehmende = default(double);

        public double? AnteilArbeitnehmende
        {
            get => _anteilArbeitnehmende;
            set
            {
                if (_anteilArbeitnehmende != value)
                {
                    _anteilArbeitnehmende = value;
                    OnPropertyChanged(AnteilArbeitnehmendePropertyName);
                }
            }
        }

        /// <summary>
        /// This text and the numeric AnteilArbeitnehmende are stored independently, so setting one
        /// leaves the other unchanged.
        /// </summary>
        public const string AnteilArbeitnehmendeTextPropertyName = "AnteilArbeitnehmendeText";

        private string _anteilArbeitnehmendeText = string.Empty;

        public string AnteilArbeitnehmendeText
        {
            get => _anteilArbeitnehmendeText;
            set
            {
                if (_anteilArbeitnehmendeText != value)
                {
                    _anteilArbeitnehmendeText = value;
                    OnPropertyChanged(AnteilArbeitnehmendeTextPropertyName);
                }
            }
        }

        // ++++++++++++++++++
        // Shallow/Deep Clone
        // ++++++++++++++++++
        public TItem Clone<TItem>()
        {
            // This is a shallow copy, so VersicherungDetailBVG is shared between the original and
            // the copy.
            return (TItem)MemberwiseClone();
        }

        /// <summary>
        /// Clone above casts with (TItem), so it throws InvalidCastException unless TItem is this
        /// class, one of its base classes or an interface it implements. This method is the
        /// alternative to use when the copy must not share VersicherungDetailBVG with the original.
        /// </summary>
        public TItem DeepClone<TItem>()
        {
            // The deep copy is delegated to AOUtilities.CloneObject. TItem must be compatible with
            // this type.
            return AOUtilities.CloneObject<TItem>(this);
        }
    }
}
