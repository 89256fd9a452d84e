/*
 * Binds the shared tax accounting report to sd20200220 documents and their barcode generator; for
 * this version the base class adds no canton language file argument.
 */
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Barcode.basis;
using System;
using System.Drawing.Imaging;
using Version = Brirelio.Elm.Viewgen.Shared.Version;


namespace Brirelio.Elm.Viewgen.Plugin.Report.Tax.sd20200220
{
	/// <summary>
	/// Report, producing 
	/// "Lohnausweis (Bescheinigung des massgebenden Lohnes"
	/// </summary>
    public class TaxAccountingReport : basis.TaxAccountingReport
    {
        public override Version GetSupportedVersion()
        {
            return Version.sd20200220;
        }

        protected override BarcodeGenerator GetGenerator()
        {
            return new Barcode.sd20200220.BarcodeGenerator();
        }
    }
}
