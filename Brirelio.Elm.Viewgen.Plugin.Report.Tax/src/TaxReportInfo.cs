using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Barcode.basis;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Tax
{
    /// <summary>
    /// ReportInfo for the TaxAccountingReport
    /// </summary>
    public class TaxReportInfo : BarcodeReportInfo
    {
        /// <summary>
        /// Address alignment
        /// </summary>
        public Alignment Alignment;
        /// <summary>
        /// Translation mode.
        /// </summary>
        public CantonLanguageMapping Clm;
        /// <summary>
        /// Path to the language definition file (if specified).
        /// </summary>
        public string LangFile;
        /// <summary>
        /// True adds a summary page; passed to the stylesheet as lowercase "true"/"false" under the
        /// "lastPage" argument.
        /// </summary>
        public bool SummaryPage;
        /// <summary>
        /// True by default; set to false only when the English report option is given, so labels
        /// use German, French and English instead of Italian.
        /// </summary>
        public bool LabelTxt_IT;
         /// <summary>
        ///  Option, only persons with this residence canton are selected
        /// </summary>
        public string CantonOnly;
        /// <summary>
        /// Default Constructor for the Object. Initialises all with default values.
        /// </summary>
        public TaxReportInfo()
        {
            Alignment = Alignment.Right;
            Clm = new CantonLanguageMapping();
            SummaryPage = false;
            // Default label set is German, French and Italian until the English option turns it
            // off.
            LabelTxt_IT = true;
            CantonOnly = "";
        }
    }
}
