using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Barcode.sd20200220
{
	/// <summary>
	/// Entry point for the sd20200220 standard, tied to version sd20200220.
	/// </summary>
	public class BarcodeGeneratorFacade : basis.BarcodeGeneratorFacade
	{
		protected override basis.BarcodeGenerator GetGenerator()
		{
			return new BarcodeGenerator();
		}

		public override Version GetSupportedVersion()
		{
			return Version.sd20200220;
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
