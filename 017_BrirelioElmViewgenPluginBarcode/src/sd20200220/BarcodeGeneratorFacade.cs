using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Barcode.sd20200220
{
	/// <summary>
	/// Entry point for the sd20200220 standard, tied to version SD_V5_1_STABLE.
	/// </summary>
	public class BarcodeGeneratorFacade : basis.BarcodeGeneratorFacade
	{
		protected override basis.BarcodeGenerator GetGenerator()
		{
			return new BarcodeGenerator();
		}

		public override Version GetSupportedVersion()
		{
			return Version.SD_V5_1_STABLE;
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
