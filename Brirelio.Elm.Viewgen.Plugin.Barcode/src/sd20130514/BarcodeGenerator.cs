/*
 * Points the inherited barcode generator at the sd20130514 tax accounting stylesheet.
 */
namespace Brirelio.Elm.Viewgen.Plugin.Barcode.sd20130514
{
	public class BarcodeGenerator : basis.BarcodeGenerator
	{
		public override string Stylesheet => @"Xsl.sd20130514.reports.tax.TaxAccountingBcdTrans.xsl";
	}
}
