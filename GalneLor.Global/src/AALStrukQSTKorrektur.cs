/*
 * Represents one QST correction row in a bound list. Every property except QSTKorrekturID and
 * AusblendungInExcel has a backing field and a setter that raises PropertyChanged only on a real
 * change, so the view refreshes member by member. The constructor puts the row in a selected,
 * enabled state with empty texts and with no amounts, employee, period, linked model record or
 * detail list. Amount and amount text, period ID and period text are independent members, and
 * nothing here keeps them in step.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    public class AALStrukQSTKorrektur : ObservableRecipient
    {
        #region Class Properties
        /// <summary>
        /// Each constant must match its property name exactly, because the setter passes it to
        /// OnPropertyChanged and bindings look the property up by that string.
        /// </summary>
        public const string BildStatusPropertyName = "BildStatus";
        private System.Windows.Media.ImageSource _bildStatus;

        public const string SelektiertPropertyName = "Selektiert";
        /// <summary>
        /// Starts false by default, but the constructor sets it true. A new row is therefore
        /// selected, and construction raises one PropertyChanged for Selektiert.
        /// </summary>
        private bool _selektiert;

        public const string IsEnabledPropertyName = "IsEnabled";
        /// <summary>
        /// Starts true and the constructor assigns true again, so no event arises for IsEnabled
        /// during construction.
        /// </summary>
        private bool _isEnabled = true;

        public const string MitarbeiterPropertyName = "Mitarbeiter";
        private GalneLor.Model.AMAMOLOMitarbeiter _mitarbeiter;

        public const string QSTKorrekturJahrPropertyName = "QSTKorrekturJahr";
        /// <summary>
        /// Starts at 0, yet the constructor assigns null. Because null differs from 0, every new
        /// row ends with null here and raises one change event, so callers never see the 0.
        /// </summary>
        private int? _qstKorrekturJahr = 0;

        public const string QSTKorrekturPeriodeIDPropertyName = "QSTKorrekturPeriodeID";
        /// <summary>
        /// Same as the year: the initializer's 0 is replaced by null in the constructor.
        /// </summary>
        private int? _qstKorrekturPeriodeID = 0;

        public const string QSTKorrekturPeriodePropertyName = "QSTKorrekturPeriode";
        private string _qstKorrekturPeriode = string.Empty;

        public const string QSTKorrekturMeldungsTypPropertyName = "QSTKorrekturMeldungsTyp";
        private string _qstKorrekturMeldungsTyp = string.Empty;

        public const string QSTKorrekturBetragPropertyName = "QSTKorrekturBetrag";
        /// <summary>
        /// Numeric amount, kept apart from _qstKorrekturBetragText. Whoever sets one must also set
        /// the other if both are shown.
        /// </summary>
        private decimal? _qstKorrekturBetrag;

        public const string QSTKorrekturBetragTextPropertyName = "QSTKorrekturBetragText";
        private string _qstKorrekturBetragText = string.Empty;

        public const string QSTKorrekturQuellePropertyName = "QSTKorrekturQuelle";
        private string _qstKorrekturQuelle = string.Empty;

        public const string QSTKorrekturGrundPropertyName = "QSTKorrekturGrund";
        private string _qstKorrekturGrund = string.Empty;

        public const string QSTKorrekturStatusPropertyName = "QSTKorrekturStatus";
        private string _qstKorrekturStatus = string.Empty;

        public const string QSTKorrekturPropertyName = "QSTKorrektur";
        private GalneLor.Model.AMAMOLOQSTKorrektur _qstKorrektur;

        public const string ListQSTKorrekturDetailPropertyName = "ListQSTKorrekturDetail";
        /// <summary>
        /// Null until assigned, so readers must check before iterating.
        /// </summary>
        private List<GalneLor.Model.AMAMOLOQSTKorrekturDetail> _listQSTKorrekturDetail;
        #endregion Class Properties

        #region Constructors
        /// <summary>
        /// No setter reads another member, so the order of these assignments does not matter.
        /// Selektiert, QSTKorrekturJahr and QSTKorrekturPeriodeID differ from their initializers
        /// and each raise one event. Every other value equals its starting value and raises none.
        /// </summary>
        public AALStrukQSTKorrektur()
        {
            BildStatus = null;
            Selektiert = true;
            IsEnabled = true;
            QSTKorrekturID = 0;
            Mitarbeiter = null;

            QSTKorrekturJahr = null;
            QSTKorrekturPeriodeID = null;
            QSTKorrekturPeriode = string.Empty;
            QSTKorrekturMeldungsTyp = string.Empty;
            QSTKorrekturBetrag = null;
            QSTKorrekturBetragText = string.Empty;
            QSTKorrekturQuelle = string.Empty;
            QSTKorrekturGrund = string.Empty;
            QSTKorrekturStatus = string.Empty;
            QSTKorrektur = null;
            ListQSTKorrekturDetail = null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Plain property: 0 on a new row, and changes raise no event.
        /// </summary>
        public int QSTKorrekturID { get; set; }        
        /// <summary>Set for a correction that is only shown in the Excel view; the payroll run leaves it out.</summary>
        public bool AusblendungInExcel { get; set; }
        public System.Windows.Media.ImageSource BildStatus
        {
            get { return _bildStatus; }
            set
            {
                if (_bildStatus == value)
                {
                    return;
                }
                _bildStatus = value;
                OnPropertyChanged(BildStatusPropertyName);
            }
        }
        public bool Selektiert
        {
            get { return _selektiert; }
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
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled == value)
                {
                    return;
                }
                _isEnabled = value;
                OnPropertyChanged(IsEnabledPropertyName);
            }
        }       
        public GalneLor.Model.AMAMOLOMitarbeiter Mitarbeiter
        {
            get { return _mitarbeiter; }
            set
            {
                if (_mitarbeiter == value)
                {
                    return;
                }
                _mitarbeiter = value;
                OnPropertyChanged(MitarbeiterPropertyName);
            }
        }
        /// <summary>
        /// Lifted int comparison: null to 0 counts as a change and raises an event, while null to
        /// null does not.
        /// </summary>
        public int? QSTKorrekturJahr
        {
            get { return _qstKorrekturJahr; }
            set
            {
                if (_qstKorrekturJahr == value)
                {
                    return;
                }
                _qstKorrekturJahr = value;
                OnPropertyChanged(QSTKorrekturJahrPropertyName);
            }
        }
        public int? QSTKorrekturPeriodeID
        {
            get { return _qstKorrekturPeriodeID; }
            set
            {
                if (_qstKorrekturPeriodeID == value)
                {
                    return;
                }
                _qstKorrekturPeriodeID = value;
                OnPropertyChanged(QSTKorrekturPeriodeIDPropertyName);
            }
        }
        public string QSTKorrekturPeriode
        {
            get { return _qstKorrekturPeriode; }
            set
            {
                if (_qstKorrekturPeriode == value)
                {
                    return;
                }
                _qstKorrekturPeriode = value;
                OnPropertyChanged(QSTKorrekturPeriodePropertyName);
            }
        }
        public string QSTKorrekturMeldungsTyp
        {
            get { return _qstKorrekturMeldungsTyp; }
            set
            {
                if (_qstKorrekturMeldungsTyp == value)
                {
                    return;
                }
                _qstKorrekturMeldungsTyp = value;
                OnPropertyChanged(QSTKorrekturMeldungsTypPropertyName);
            }
        }
        /// <summary>
        /// Decimal equality ignores scale, so 5.0 to 5.00 raises no event, while null to 0 does.
        /// </summary>
        public decimal? QSTKorrekturBetrag
        {
            get { return _qstKorrekturBetrag; }
            set
            {
                if (_qstKorrekturBetrag == value)
                {
                    return;
                }
                _qstKorrekturBetrag = value;
                OnPropertyChanged(QSTKorrekturBetragPropertyName);
            }
        }
        /// <summary>
        /// Text form of the amount. The setter does not parse or check it against
        /// QSTKorrekturBetrag.
        /// </summary>
        public string QSTKorrekturBetragText
        {
            get { return _qstKorrekturBetragText; }
            set
            {
                if (_qstKorrekturBetragText == value)
                {
                    return;
                }
                _qstKorrekturBetragText = value;
                OnPropertyChanged(QSTKorrekturBetragTextPropertyName);
            }
        }
        public string QSTKorrekturQuelle
        {
            get { return _qstKorrekturQuelle; }
            set
            {
                if (_qstKorrekturQuelle == value)
                {
                    return;
                }
                _qstKorrekturQuelle = value;
                OnPropertyChanged(QSTKorrekturQuellePropertyName);
            }
        }
        public string QSTKorrekturGrund
        {
            get { return _qstKorrekturGrund; }
            set
            {
                if (_qstKorrekturGrund == value)
                {
                    return;
                }
                _qstKorrekturGrund = value;
                OnPropertyChanged(QSTKorrekturGrundPropertyName);
            }
        }
        public string QSTKorrekturStatus
        {
            get { return _qstKorrekturStatus; }
            set
            {
                if (_qstKorrekturStatus == value)
                {
                    return;
                }
                _qstKorrekturStatus = value;
                OnPropertyChanged(QSTKorrekturStatusPropertyName);
            }
        }
        /// <summary>
        /// The model record behind the row, null on a new instance.
        /// </summary>
        public GalneLor.Model.AMAMOLOQSTKorrektur QSTKorrektur
        {
            get { return _qstKorrektur; }
            set
            {
                if (_qstKorrektur == value)
                {
                    return;
                }
                _qstKorrektur = value;
                OnPropertyChanged(QSTKorrekturPropertyName);
            }
        }   
        /// <summary>
        /// The setter compares list references, and List&lt;T&gt; raises no events of its own.
        /// Adding to or removing from the same instance therefore refreshes nothing, while
        /// assigning a new list does.
        /// </summary>
        public List<GalneLor.Model.AMAMOLOQSTKorrekturDetail> ListQSTKorrekturDetail
        {
            get { return _listQSTKorrekturDetail; }
            set
            {
                if (_listQSTKorrekturDetail == value)
                {
                    return;
                }
                _listQSTKorrekturDetail = value;
                OnPropertyChanged(ListQSTKorrekturDetailPropertyName);
            }
        }   

        #endregion Properties

    }
}
