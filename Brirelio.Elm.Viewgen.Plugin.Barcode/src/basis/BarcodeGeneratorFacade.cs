/*
 * Command-line entry for barcode generation. It parses the arguments into BarcodeOptions, resolves
 * the target directory and person range, and passes them to the version-specific generator from
 * GetGenerator, always asking for JPEG images.
 */
using System.Drawing.Imaging;
using System.IO;
using CommandLine;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Barcode.basis
{
	/// <summary>
	/// Command line entry: writes the barcode images (JPEG) of the persons in range and their index into the
	/// directory of -o.
	/// </summary>
	public abstract class BarcodeGeneratorFacade : AbstractReportFacade
	{
		protected abstract BarcodeGenerator GetGenerator();

		public override string GetName()
		{
			return "BarcodeGenerator";
		}

		public override string GetDescription()
		{
			return "Barcode generator (salary certificates)";
		}

		protected override string GetTestPattern()
		{
			return "TaxSalary";
		}

		public override string GetUsageString()
		{
			var help = new CommandLine.Text.HelpText("Plug-In " + GetDescription() + " (" + GetName() + "), version " + GetVersion());
			help.AddOptions(new BarcodeOptions());
			return help;
		}

		public override void Invoke(ViewgenDocument vd, string[] args)
		{
			var options = new BarcodeOptions();
			// On a parse failure the usage text is logged and nothing is generated.
			if (!new CommandLineParser().ParseArguments(args, options))
			{
				Utils.GetLoggingObject(writer).WriteLine(GetUsageString(), LogLevel.Info);
				return;
			}
			// Images and index go into the directory of the full output file path, not into the
			// file itself.
			string dir = Path.GetDirectoryName(Path.GetFullPath(GetOutputFilename(options, vd)));
			// -1 means up to the last person; for example, 12 persons give an end of 12.
			int end = options.EndIndex == -1 ? vd.GetNumberOfPersons() : options.EndIndex;
			GetGenerator().GenerateBarcodeFiles(vd, options.StartIndex, end, dir, options.Prefix, ImageFormat.Jpeg, options.Verbose);
		}
	}
}
