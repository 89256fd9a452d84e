/*
 * Represents one payout row that a bound view shows and edits. Origin, currency code and its sort
 * key, the amounts, rate, date, status and the visibility of the cancel and back buttons use
 * backing fields. Their setters raise PropertyChanged only when the value really changes, so the
 * view refreshes for those members alone. The other properties are plain, so changes to them after
 * binding are not pushed to the view. The row keeps links to the model records it stands for and
 * an AuszahlungsDetail object holding its detail text.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    public class AALStrukAuszahlung : ObservableRecipient
    {
        /// <summary>
        /// Origin of a payout. Herkunft stores it as an int, so cast when assigning:
        /// (int)AALEnumAuszahlungHerkunft.Vorschuss gives 2. The setter accepts any int, including
        /// values outside this list.
        /// </summary>
        public enum AALEnumAuszahlungHerkunft
        {
            NichtDefiniert = 0,
            Lohnabrechnung = 1,
            Vorschuss = 2,
            Storno = 3
        }

        /// <summary>
        /// Several names share one value and so compare equal. Keine, isDatenbank and
        /// NichtDefiniert are all 0, and isORDMANN, Bar and Barauszahlung are all 30. Turning such
        /// a value back into text with ToString or Enum.GetName may yield any one of its names, so
        /// code that matches on names rather than values can meet an alias it did not expect.
        /// </summary>
        public enum AALEnumAuszahlungsArt
        {
            NichtDefiniert = 0,             // noch nicht definiert
            ISO20022Format = 10,            // Überweisung ISO20022Format
            Anderweitig = 20,               // Auszahlung erfolgt anderswie
            Barauszahlung = 30,             // Barauszahlung
            Unbekannt = 40,                 // artfremd, muss in eigener Category Anderweitig sein

            // Names under which the payouts screen asks for its rows: list columns only (Keine,
            // isDatenbank), or with the details of a transfer, another way, an unknown way or cash.
            Keine = NichtDefiniert, isDatenbank = NichtDefiniert,
            ISO20022 = ISO20022Format, isISO20022 = ISO20022Format,
            isExport = Anderweitig,
            McMond = Unbekannt, isPDF = Unbekannt,
            Bar = Barauszahlung, isORDMANN = Barauszahlung,
            // Rows with details but no payment-way text: pending wages, in a payment order, paid
            // elsewhere (cash), done without a payment order, done without a payment way.
            Gehalt = 50, Zahlungsauftrag = 60, Extern = 70, ErledigtOhneZahlungsauftrag = 80, ErledigtOhneZahlweg = 90
        }
        #region Class Properties

        /// <summary>
        /// Each constant is the name passed to OnPropertyChanged by the matching setter. It must
        /// spell the property name exactly, or bindings to that property stop refreshing.
        /// </summary>
        public const string HerkunftPropertyName = "Herkunft";
        /// <summary>
        /// Starts at NichtDefiniert (0), the same value the constructor assigns, so construction
        /// raises no event for it.
        /// </summary>
        private int _herkunft = (int)AALEnumAuszahlungHerkunft.NichtDefiniert;

        public const string WrgISOCodePropertyName = "WrgISOCode";
        private string _wrgISOCode = string.Empty;

        public const string WrgISOCodeSortPropertyName = "WrgISOCodeSort";
        /// <summary>
        /// Kept apart from WrgISOCode, and nothing here derives one from the other, so callers set
        /// both.
        /// </summary>
        private string _wrgISOCodeSort = string.Empty;

        public const string BetragPropertyName = "Betrag";
        /// <summary>
        /// _betrag, _betragFW and _kurs start null for "no value". The class computes none of them
        /// from the others.
        /// </summary>
        private decimal? _betrag;

        public const string BetragFWPropertyName = "BetragFW";
        private decimal? _betragFW;

        public const string KursPropertyName = "Kurs";
        private decimal? _kurs;

        public const string AuszahlungsDatumPropertyName = "AuszahlungsDatum";
        private DateTime? _auszahlungsDatum;

        public const string StatusPropertyName = "Status";
        private string _status = string.Empty;

        public const string VisibilityKnopfStornoPropertyName = "VisibilityKnopfStorno";
        /// <summary>
        /// Collapsed hides a button and frees its layout space. Both button flags start this way
        /// and stay hidden until a caller sets them.
        /// </summary>
        private System.Windows.Visibility _visibilityKnopfStorno = (System.Windows.Visibility.Collapsed);

        public const string VisibilityKnopfZurueckPropertyName = "VisibilityKnopfZurueck";
        private System.Windows.Visibility _visibilityKnopfZurueck = (System.Windows.Visibility.Collapsed);

        #endregion Class Properties

        #region Constructors
        /// <summary>
        /// Assigns through the properties, so each notifying setter first compares with its field
        /// initializer. Every such value here equals its initializer, so construction raises no
        /// PropertyChanged.
        /// </summary>
        public AALStrukAuszahlung()
        {
            Selektion = null;
            Herkunft = (int)AALEnumAuszahlungHerkunft.NichtDefiniert;
            Quelle = string.Empty;
            Personalnummer = 0;
            MitarbeiterName = string.Empty;
            WrgISOCode = string.Empty;
            WrgISOCodeSort = string.Empty;
            Betrag = null;
            BetragFW = null;
            Kurs = null;
            AuszahlungsDatum = null;
            ZahlungsAuftrag = string.Empty;
            Status = string.Empty;
            LohndatenMitarbeiter = null;
            MitarbeiterVorschuss = null;
            LohndatenMitarbeiterAuszahlung = null;
            VisibilityKnopfStorno = (System.Windows.Visibility.Collapsed);
            VisibilityKnopfZurueck = (System.Windows.Visibility.Collapsed);
            // A new row therefore never has a null AuszahlungsDetail, while the three model links
            // stay null until a caller sets them.
            AuszahlungsDetail = new AALStrukAuszahlungDetail();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Three-state: null until a caller sets true or false.
        /// </summary>
        public bool? Selektion { get; set; }
        public string Quelle { get; set; }
        public int Personalnummer { get; set; }
        public string MitarbeiterName { get; set; }
        public string ZahlungsAuftrag { get; set; }
        /// <summary>
        /// Which of these three model records is set is left to the caller. Nothing here requires
        /// or checks that one is present.
        /// </summary>
        public GalneLor.Model.AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }
        public GalneLor.Model.AMAMOLOMitarbeiterVorschuss MitarbeiterVorschuss { get; set; }
        public GalneLor.Model.AMAMOLOLohndatenMitarbeiterAuszahlung LohndatenMitarbeiterAuszahlung { get; set; }

        public AALStrukAuszahlungDetail AuszahlungsDetail { get; set; }

        public int Herkunft
        {
            get { return _herkunft; }
            set
            {
                // Returning on an equal value keeps listeners to one event per real change and
                // avoids needless refreshes.
                if (_herkunft == value)
                {
                    return;
                }
                _herkunft = value;
                OnPropertyChanged(HerkunftPropertyName);
            }
        }
        public string WrgISOCode
        {
            get { return _wrgISOCode; }
            set
            {
                // String == compares contents ordinally and case-sensitively, so changing "abc" to
                // "ABC" raises an event, while assigning an equal string does not.
                if (_wrgISOCode == value)
                {
                    return;
                }
                _wrgISOCode = value;
                OnPropertyChanged(WrgISOCodePropertyName);
            }
        }
        public string WrgISOCodeSort
        {
            get { return _wrgISOCodeSort; }
            set
            {
                if (_wrgISOCodeSort == value)
                {
                    return;
                }
                _wrgISOCodeSort = value;
                OnPropertyChanged(WrgISOCodeSortPropertyName);
            }
        }
        public decimal? Betrag
        {
            get { return _betrag; }
            set
            {
                // Lifted decimal equality treats null as equal to null and ignores scale: changing
                // 1.0 to 1.00 raises no event, but null to 0 does.
                if (_betrag == value)
                {
                    return;
                }
                _betrag = value;
                OnPropertyChanged(BetragPropertyName);
            }
        }
        public decimal? BetragFW
        {
            get { return _betragFW; }
            set
            {
                if (_betragFW == value)
                {
                    return;
                }
                _betragFW = value;
                OnPropertyChanged(BetragFWPropertyName);
            }
        }
        public decimal? Kurs
        {
            get { return _kurs; }
            set
            {
                if (_kurs == value)
                {
                    return;
                }
                _kurs = value;
                OnPropertyChanged(KursPropertyName);
            }
        }
        public DateTime? AuszahlungsDatum
        {
            get { return _auszahlungsDatum; }
            set
            {
                // DateTime equality compares ticks only, so a new value that differs only in Kind
                // raises no event.
                if (_auszahlungsDatum == value)
                {
                    return;
                }
                _auszahlungsDatum = value;
                OnPropertyChanged(AuszahlungsDatumPropertyName);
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
        public System.Windows.Visibility VisibilityKnopfStorno
        {
            get { return _visibilityKnopfStorno; }
            set
            {
                if (_visibilityKnopfStorno == value)
                {
                    return;
                }
                _visibilityKnopfStorno = value;
                OnPropertyChanged(VisibilityKnopfStornoPropertyName);
            }
        }
        public System.Windows.Visibility VisibilityKnopfZurueck
        {
            get { return _visibilityKnopfZurueck; }
            set
            {
                if (_visibilityKnopfZurueck == value)
                {
                    return;
                }
                _visibilityKnopfZurueck = value;
                OnPropertyChanged(VisibilityKnopfZurueckPropertyName);
            }
        }
        #endregion Properties
    }
}
