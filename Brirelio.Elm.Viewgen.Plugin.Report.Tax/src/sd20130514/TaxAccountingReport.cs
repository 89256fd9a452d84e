/*
 * Binds the shared tax accounting report to sd20130514 documents and that version's barcode
 * generator; for this version the base class also passes a canton language file to the stylesheet.
 */
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Barcode.basis;
using System;
using System.Drawing.Imaging;
using Version = Brirelio.Elm.Viewgen.Shared.Version;


namespace Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20130514
{
	/// <summary>
	/// Report, producing 
	/// "Lohnausweis (Bescheinigung des massgebenden Lohnes"
	/// </summary>
    public class TaxAccountingReport : basis.TaxAccountingReport
    {
        public override Version GetSupportedVersion()
        {
            return Version.sd20130514;
        }

        protected override BarcodeGenerator GetGenerator()
        {
            return new Barcode.sd20130514.BarcodeGenerator();
        }
    }
}
