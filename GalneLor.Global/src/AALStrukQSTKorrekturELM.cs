/*
 * Represents one ELM row of QST corrections in a bound list, with a status image and text and
 * three action buttons. Only the inverse-display flag, the image, the status text and the three
 * button flags raise PropertyChanged, each only on a real change. Canton, commune number, year,
 * month texts, correction count, type and button captions, and the two linked transmitter records
 * are plain, so changes to them after binding are not pushed to the view. The constructor starts
 * every button hidden with an empty caption and both transmitter records null.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    public class AALStrukQSTKorrekturELM : ObservableRecipient
    {
        #region Class Properties
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Starts false and is not set by the constructor. No member here reads it.
        /// </summary>
        private bool _nurAnzeigenInvers;

        public const string BildStatusPropertyName = "BildStatus";
        private System.Windows.Media.ImageSource _bildStatus;

        public const string StatusPropertyName = "Status";
        /// <summary>
        /// Starts empty. The setter compares strings case-sensitively, so "a" to "A" raises an
        /// event.
        /// </summary>
        private string _status = string.Empty;
                
        public const string ShowKorrekturButtonPropertyName = "ShowKorrekturButton";
        /// <summary>
        /// The three button flags start false, and the constructor assigns false again, so
        /// construction raises no event for them. A caller must set a flag to true to show its
        /// button.
        /// </summary>
        private bool _showKorrekturButton;

        public const string ShowErledigtSetzenButtonPropertyName = "ShowErledigtSetzenButton";
        private bool _showErledigtSetzenButton;

        public const string ShowUnerledigtSetzenButtonPropertyName = "ShowUnerledigtSetzenButton";
        private bool _showUnerledigtSetzenButton;


        #endregion Class Properties

        #region Constructors
        /// <summary>
        /// Every assignment that passes through a notifying setter here (BildStatus and the three
        /// button flags) matches its default, so no event fires. Status and NurAnzeigenInvers keep
        /// their field values.
        /// </summary>
        public AALStrukQSTKorrekturELM()
        {
            QSTKorrekturELMID = 0;
            BildStatus = null;
            QSTKanton = string.Empty;
            QSTGemeindeNr = null;
            AktuellesJahr = null;
            AktuellerMonat = string.Empty;
            AktuellerMonatBestaetigt = string.Empty;
            AnzahlKorrekturen = null;
            QSTKorrekturTypText = string.Empty;
            ShowKorrekturButton = false;
            ShowErledigtSetzenButton = false;
            ShowUnerledigtSetzenButton = false;
            KorrekturButtonText = string.Empty;
            ErledigtSetzenButtonText = string.Empty;
            UnerledigtSetzenButtonText = string.Empty;
            TransmitterJobDetail = null;
            TransmitterJobInstQSTResultPers = null;
        }
        #endregion

        #region Properties

        public int QSTKorrekturELMID { get; set; }
        public bool NurAnzeigenInvers
        {
            get { return _nurAnzeigenInvers; }
            set
            {
                if (_nurAnzeigenInvers == value)
                {
                    return;
                }
                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }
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
        public string QSTKanton { get; set; }
        public int? QSTGemeindeNr { get; set; }
        public int? AktuellesJahr { get; set; }
        public string AktuellerMonat { get; set; }
        /// <summary>
        /// Not assigned by the constructor, so unlike AktuellerMonat it starts null rather than
        /// empty. Readers must handle both.
        /// </summary>
        public string AktuellerJahrMonat { get; set; }
        public string AktuellerMonatBestaetigt { get; set; }
        public int? AnzahlKorrekturen { get; set; }
        public string QSTKorrekturTypText { get; set; }
        /// <summary>
        /// The button captions are plain properties: set them before the view binds, because later
        /// changes raise no event.
        /// </summary>
        public string KorrekturButtonText { get; set; }
        public string ErledigtSetzenButtonText { get; set; }
        public string UnerledigtSetzenButtonText { get; set; }
        /// <summary>
        /// Both transmitter records stay null until a caller sets them.
        /// </summary>
        public GalneLor.Model.AMAMOLOTransmitterJobDetail TransmitterJobDetail { get; set; }
        public GalneLor.Model.AMAMOLOTransmitterJobInstQSTResultPers TransmitterJobInstQSTResultPers { get; set; }
        public bool ShowKorrekturButton
        {
            get { return _showKorrekturButton; }
            set
            {
                if (_showKorrekturButton == value)
                {
                    return;
                }
                _showKorrekturButton = value;
                OnPropertyChanged(ShowKorrekturButtonPropertyName);
            }
        }
        public bool ShowErledigtSetzenButton
        {
            get { return _showErledigtSetzenButton; }
            set
            {
                if (_showErledigtSetzenButton == value)
                {
                    return;
                }
                _showErledigtSetzenButton = value;
                OnPropertyChanged(ShowErledigtSetzenButtonPropertyName);
            }
        }
        public bool ShowUnerledigtSetzenButton
        {
            get { return _showUnerledigtSetzenButton; }
            set
            {
                if (_showUnerledigtSetzenButton == value)
                {
                    return;
                }
                _showUnerledigtSetzenButton = value;
                OnPropertyChanged(ShowUnerledigtSetzenButtonPropertyName);
            }
        }
        #endregion Properties
    }
}
