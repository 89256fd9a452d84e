using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Barcode.sd20130514
{
	/// <summary>
	/// Entry point for the sd20130514 standard, tied to version sd20130514.
	/// </summary>
	public class BarcodeGeneratorFacade : basis.BarcodeGeneratorFacade
	{
		protected override basis.BarcodeGenerator GetGenerator()
		{
			return new BarcodeGenerator();
		}

		public override Shared.Version GetSupportedVersion()
		{
			return Shared.Version.sd20130514;
		}

		/// <summary>
		/// This version provides no report; callers receive null.
		/// </summary>
		protected override AbstractReport GetReport()
		{
			return null;
		}
	}
}
