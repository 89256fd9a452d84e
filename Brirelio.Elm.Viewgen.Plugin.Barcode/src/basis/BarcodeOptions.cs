using CommandLine;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Barcode.basis
{
	/// <summary>Options of the barcode plugins: the range of persons (1-based; -1 = up to the last).</summary>
	public class BarcodeOptions : ReportOptions
	{
		[Option("b", "startIndex", HelpText = "First person (1-based, default 1)")]
		public int StartIndex = 1;

		[Option("e", "endIndex", HelpText = "Last person (default: the last one)")]
		public int EndIndex = -1;

		[Option("p", "prefix", HelpText = "Prefix of the image files (default bcd)")]
		public string Prefix = "bcd";
	}

	/// <summary>ReportInfo of reports that carry barcodes: the range of persons (1-based; -1 = up to the last).</summary>
	public class BarcodeReportInfo : ReportInfo
	{
		public int StartIndex = 1;
		public int EndIndex = -1;
	}
}
