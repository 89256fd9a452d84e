using System.Collections;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Barcode.basis
{
	/// <summary>
	/// A report with barcodes of its version's generator. Its stylesheet gets the person range (startIndex,
	/// endIndex) and where the barcode images are (barcodeDir, with BarcodeImageInfos.xml).
	/// </summary>
	public abstract class BarcodeReport : AbstractReport
	{
		protected abstract BarcodeGenerator GetGenerator();

		/// <summary>Resource name of the stylesheet that gives the barcode content.</summary>
		protected virtual string GetBcdStylesheet()
		{
			return GetGenerator().Stylesheet;
		}

		protected override SortedList GetBaseArgumentList(ViewgenDocument vd, ReportInfo reportInfo)
		{
			SortedList args = base.GetBaseArgumentList(vd, reportInfo);
			if (reportInfo is BarcodeReportInfo range)
			{
				args.Add("startIndex", range.StartIndex);
				args.Add("endIndex", range.EndIndex == -1 ? vd.GetNumberOfPersons() : range.EndIndex);
			}
			args.Add("barcodeDir", Utils.BackslashToSlash(System.IO.Path.GetFullPath(reportInfo.TempDirectory)));
			return args;
		}
	}
}
