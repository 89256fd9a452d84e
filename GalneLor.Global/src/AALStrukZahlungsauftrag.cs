/*
 * Represents one payment order in a bound list together with its payout rows. Label, payment
 * count, total, status, the collection of AALStrukAuszahlung rows, a message text and three
 * visibility flags raise PropertyChanged only on a real change, while the linked
 * AMAMOLOZahlungsAuftrag record is plain. Count and total are stored values: nothing here derives
 * them from the rows, so whoever edits ListAuszahlung must update them as well. Showing the
 * message is a separate step from setting its text.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;

namespace GalneLor.Global
{
    public class AALStrukZahlungsauftrag : ObservableRecipient
    {
        #region Class Properties
        public const string AuftragBezeichnungPropertyName = "AuftragBezeichnung";
        private string _auftragBezeichnung = string.Empty;

        public const string AnzahlZahlungenPropertyName = "AnzahlZahlungen";
        /// <summary>
        /// A non-nullable int that starts at 0, unlike TotalBetragFW, which uses null for "no
        /// total".
        /// </summary>
        private int _anzahlZahlungen;

        public const string TotalBetragFWPropertyName = "TotalBetragFW";
        private decimal? _totalBetragFW;

        public const string StatusPropertyName = "Status";
        private string _status = string.Empty;

        public const string ListAuszahlungPropertyName = "ListAuszahlung";
        /// <summary>
        /// Null on a new order. Adding or removing items raises the collection's own
        /// CollectionChanged, while replacing the whole collection raises PropertyChanged for
        /// ListAuszahlung. Bound WPF lists react to both.
        /// </summary>
        private ObservableCollection<AALStrukAuszahlung> _listAuszahlung;

        public const string TextNachrichtPropertyName = "TextNachricht";
        private string _textNachricht = string.Empty;

        public const string VisibilityKnopfStatusZurueckPropertyName = "VisibilityKnopfStatusZurueck";
        /// <summary>
        /// Has no initializer, so it starts at Visibility's default value, Visible (0). The
        /// constructor assigns Visible again, so no event fires.
        /// </summary>
        private System.Windows.Visibility _visibilityKnopfStatusZurueck;

        public const string VisibilityTextPropertyName = "VisibilityText";
        /// <summary>
        /// Starts Collapsed and is not touched by the constructor.
        /// </summary>
        private System.Windows.Visibility _visibilityText = System.Windows.Visibility.Collapsed;

        public const string VisibilityTextNachrichtPropertyName = "VisibilityTextNachricht";
        private System.Windows.Visibility _visibilityTextNachricht = System.Windows.Visibility.Collapsed;
        #endregion Class Properties

        #region Constructors
        /// <summary>
        /// Every assignment equals its field's starting value, so construction raises no
        /// PropertyChanged: the count is 0, the strings are empty, the total and list are null, and
        /// the visibility flags are Visible and Collapsed as initialized.
        /// </summary>
        public AALStrukZahlungsauftrag()
        {
            AuftragBezeichnung = string.Empty;
            AnzahlZahlungen = 0;
            TotalBetragFW = null;
            Status = string.Empty;
            ListAuszahlung = null;
            TextNachricht = string.Empty;
            VisibilityKnopfStatusZurueck = System.Windows.Visibility.Visible;
            VisibilityTextNachricht = (System.Windows.Visibility.Collapsed);
            ZahlungsAuftrag = null;
        }       
        #endregion

        #region Properties        
        /// <summary>
        /// Plain property: swapping the record raises no event, so a binding with a path through it
        /// keeps showing the old values until something else refreshes it.
        /// </summary>
        public GalneLor.Model.AMAMOLOZahlungsAuftrag ZahlungsAuftrag { get; set; }

        public string AuftragBezeichnung
        {
            get { return _auftragBezeichnung; }
            set
            {
                if (_auftragBezeichnung == value)
                {
                    return;
                }
                _auftragBezeichnung = value;
                OnPropertyChanged(AuftragBezeichnungPropertyName);
            }
        }
        public int AnzahlZahlungen
        {
            get { return _anzahlZahlungen; }
            set
            {
                if (_anzahlZahlungen == value)
                {
                    return;
                }
                _anzahlZahlungen = value;
                OnPropertyChanged(AnzahlZahlungenPropertyName);
            }
        }
        /// <summary>
        /// Lifted decimal equality: null to 0 raises an event, while 10.0 to 10.00 does not.
        /// </summary>
        public decimal? TotalBetragFW
        {
            get { return _totalBetragFW; }
            set
            {
                if (_totalBetragFW == value)
                {
                    return;
                }
                _totalBetragFW = value;
                OnPropertyChanged(TotalBetragFWPropertyName);
            }
        }                
        public string Status
        {
            get { return _status; }
            set
            {
                if (_status == value)
                {
                    return;
                }
                _status = value;
                OnPropertyChanged(StatusPropertyName);
            }
        }
        public ObservableCollection<AALStrukAuszahlung> ListAuszahlung
        {
            get { return _listAuszahlung; }
            set
            {
                // Compares collection references, so assigning the same instance again raises
                // nothing.
                if (_listAuszahlung == value)
                {
                    return;
                }
                _listAuszahlung = value;
                OnPropertyChanged(ListAuszahlungPropertyName);
            }
        }
        /// <summary>
        /// Setting the message does not show it. VisibilityTextNachricht must be set to Visible
        /// separately, because nothing links the two.
        /// </summary>
        public string TextNachricht
        {
            get { return _textNachricht; }
            set
            {
                if (_textNachricht == value)
                {
                    return;
                }
                _textNachricht = value;
                OnPropertyChanged(TextNachrichtPropertyName);
            }
        }
        public System.Windows.Visibility VisibilityKnopfStatusZurueck
        {
            get { return _visibilityKnopfStatusZurueck; }
            set
            {
                if (_visibilityKnopfStatusZurueck == value)
                {
                    return;
                }
                _visibilityKnopfStatusZurueck = value;
                OnPropertyChanged(VisibilityKnopfStatusZurueckPropertyName);
            }
        }
        public System.Windows.Visibility VisibilityText
        {
            get { return _visibilityText; }
            set
            {
                if (_visibilityText == value)
                {
                    return;
                }
                _visibilityText = value;
                OnPropertyChanged(VisibilityTextPropertyName);
            }
        }
        /// <summary>
        /// Starts Collapsed from its initializer. The constructor assigns Collapsed again, so no
        /// event fires.
        /// </summary>
        public System.Windows.Visibility VisibilityTextNachricht
        {
            get { return _visibilityTextNachricht; }
            set
            {
                if (_visibilityTextNachricht == value)
                {
                    return;
                }
                _visibilityTextNachricht = value;
                OnPropertyChanged(VisibilityTextNachrichtPropertyName);
            }
        }        
        #endregion Properties
    }
}
