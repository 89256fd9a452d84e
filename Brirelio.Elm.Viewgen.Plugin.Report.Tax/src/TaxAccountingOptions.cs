using CommandLine;
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Barcode.basis;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Tax
{
    /// <summary>
    /// Parameters for the Tax Accounting Report
    /// </summary>
    public class TaxAccountingOptions : BarcodeOptions
    {	   		
		/// <summary>
		/// Language file.
		/// </summary>
		[Option("l", "language", Required = false
		, HelpText = "DEPRECATED. " +
			"\nELM v4.0: The language of StandardRemarks " +
			"depends on the language of the person." +
			"Only if there is no language defined for the person, " +
			"the language defined here will affect. " +
			"\nELM v5.0: As the language per person is mandatory "+
			"it will be used always. Setting the '-l' parameter has " +
		          "no effect.")]
	    public CantonLanguageMapping Clm;
		/// <summary>
		/// Adds a Summary page to the report.
		/// </summary>
		[Option("g", "lastPage", Required = false
		, HelpText = "If specified a summary page is added to the resulting document")]
	    public bool LastPage;
	    /// <summary>
	    /// True = Each person will get his own output file.
	    /// </summary>
	    [Option("m", "multipleOutputFiles", Required = false
		    , HelpText = "Produces a separate PDF for each person")]
	    public bool MultipleOutputFiles;
		/// <summary>
		/// Enables English translation of the report.
		/// </summary>
		[Option("n", "english", Required = false
		, HelpText = "If set, the report languages are german, french and english. (Standard: german, french, italian)")]
	    public bool DoEnglishReport;
		///  <summary>
        ///  Address alignment
        ///  </summary>
        [Option("i", "alignment", Required = false, HelpText = "Alignment of address LEFT|RIGHT (Default=RIGHT).")]
        public Alignment Align = Alignment.Right;
		/// <summary>
		/// Define path to language definition file.
		/// </summary>
		[Option("M", "LangFile", Required = false, HelpText = "To define an own language definition file for cantons."
		)]
	    public string LangFile = "";
		///  <summary>
        ///  Option, only persons with this residence canton are selected
        ///  </summary>
        [Option("C", "CantonOnly", Required = false, HelpText = "Only persons with this residence canton are selected. Usage example: '-C BE'  prints only persons with residence canton Berne")]
        public string CantonOnly = "";
	    /// <summary>
	    /// Just for XMLDoc.
	    /// </summary>
	    public TaxAccountingOptions()
	    {
	    }
    }
}
