/*
 * Currency values. One type holds an amount in local and foreign currency, with a rate and a
 * calculation kind. Another holds one currency's rate for editing. The rate type raises
 * PropertyChanged when Kurs changes. It reports a critical validation error through the DevExpress
 * error interface when Validierung is on and the rate is null or zero.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukBetragFW
    {
        public AALStrukBetragFW()
        {
            BerechnungsArt = default(int?);

            Betrag = default(decimal?);

            BetragFW = default(decimal?);

            Kurs = default(decimal?);
        }

        /// <summary>
        /// Copies the four nullable values from pStrukBetragFW. They are value types, so the copy
        /// is independent of the source. Passing null throws a NullReferenceException.
        /// </summary>
        public AALStrukBetragFW(AALStrukBetragFW pStrukBetragFW)
        {
            BerechnungsArt = pStrukBetragFW.BerechnungsArt;

            Betrag = pStrukBetragFW.Betrag;

            BetragFW = pStrukBetragFW.BetragFW;

            Kurs = pStrukBetragFW.Kurs;
        }

        /// <summary>
        /// Berechnungsart 
        /// Wie muss gerechnet werden?
        /// </summary>
        public int? BerechnungsArt { get; set; }

        /// <summary>
        /// Betrag in Landeswährung
        /// </summary>
        public decimal? Betrag { get; set; }

        /// <summary>
        /// Betrag in Fremdwährung
        /// </summary>
        public decimal? BetragFW { get; set; }

        /// <summary>
        /// Kurs
        /// </summary>
        public decimal? Kurs { get; set; }
    }

    // --------------------------------------------------------------
    public class AALStrukKursFW : ObservableRecipient, DevExpress.XtraEditors.DXErrorProvider.IDXDataErrorInfo
    {

        public AALStrukKursFW()
        {

            WrgISOCode = string.Empty;

            Bezeichnung = string.Empty;

            Kurs = default(decimal?);

            Validierung = false;

        }

        public string WrgISOCode { get; set; }

        public string Bezeichnung { get; set; }

        private decimal? _kurs;

        public const string KursPropertyName = "Kurs";
        /// <summary>
        /// Assigning the current value again raises nothing; Kurs is the only property of this type
        /// that sends a notification.
        /// </summary>
        public decimal? Kurs
        {
            get => _kurs;
            set
            {
                if (_kurs != value)
                {
                    _kurs = value;
                    OnPropertyChanged(KursPropertyName);
                }
            }
        }

        public bool Validierung { get; set; }

        #region Überwachung Inhalt

        // https://docs.devexpress.com/WPF/113396/common-features/data-validation

        void DevExpress.XtraEditors.DXErrorProvider.IDXDataErrorInfo.GetError(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {

        }

        void DevExpress.XtraEditors.DXErrorProvider.IDXDataErrorInfo.GetPropertyError(string propertyName, DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            // Only Kurs is checked; for any other property name, info is left unchanged.
            if (propertyName == KursPropertyName)
            {
                if (Validierung == true)
                {
                    // Both null and 0 count as missing, so 0.00m equals 0 and fails. A negative
                    // rate such as -1.5 passes this check.
                    if (Kurs == null || Kurs == 0)
                        SetErrorInfo(info, GalneLor.Resources.Resources.AOResource.VAL_Kurs_Muss, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

                }
            }
        }

        /// <summary>
        /// Writes the error text and error type into the info object that the caller passed in.
        /// </summary>
        void SetErrorInfo(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info, string errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType errorType)
        {
            info.ErrorText = errorText;
            info.ErrorType = errorType;
        }

        #endregion
    }
}
