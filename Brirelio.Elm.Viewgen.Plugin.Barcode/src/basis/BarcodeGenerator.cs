/*
 * Turns each person's TaxSalary and TaxAnnuity records into PDF417 barcode images and lists them
 * in an XML index. The range overload creates the index, calls the per-person overload for each
 * index, then saves BarcodeImageInfos.xml and clears the index. The per-person overload transforms
 * the whole person with the lazily loaded stylesheet, compresses the result and cuts it into
 * chunks of at most MAX_SYMBOL_DATA bytes. It then writes one image per chunk. Index entries are
 * added only while the index is open, so a direct per-person call writes images but no index.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using Aspose.BarCode.Generation;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Barcode.basis
{
	/// <summary>
	/// Writes the PDF417 barcodes of the salary certificates: per person and per TaxSalary/TaxAnnuity record,
	/// the person transformed by the version's stylesheet, compressed, cut into symbols of at most
	/// MAX_SYMBOL_DATA bytes, and an index BarcodeImageInfos.xml naming the image files of each record.
	/// </summary>
	public abstract class BarcodeGenerator
	{
		#region CONSTANTS

		public const string TAXSALARY_FULL = "TaxSalary";
		public const string TAXANNUITY = "TaxAnnuity";
		// Names of the stylesheet parameters.
		public const string TAXINDEX = "taxIndex";
		public const string BARCODETYPE = "barcodeType";
		public const string SYSV = "sysV";
		public const string SYSV_VALUE = "3";
		public const string SID = "sid";
		public const string SID_VALUE = "Viewgen";
		public const string VERBOSE = "verbose";
		public const string HRRC = "HRRC";
		public const string ZIP = "ZIP";
		public const string UID = "UID";

		/// <summary>
		/// Upper bound on compressed bytes per symbol, before BarcodeSymbolV3 adds its header.
		/// </summary>
		private const int MAX_SYMBOL_DATA = 1000;

		#endregion CONSTANTS

		/// <summary>SalaryDeclaration namespace of the document being processed.</summary>
		protected string sdNamespace = "";

		private XslCompiledTransform xslt;
		private XmlDocument index;

		/// <summary>Resource name of the stylesheet that turns a person into the barcode content.</summary>
		public abstract string Stylesheet { get; }

		/// <summary>The loaded Stylesheet (from the generator's assembly).</summary>
		protected XslCompiledTransform Xslt
		{
			get
			{
				// Loaded once per generator instance; the subclass's own assembly is searched
				// before the base assembly for the resource named by Stylesheet.
				if (xslt == null)
				{
					var transform = new XslCompiledTransform();
					using (Stream s = GetType().Assembly.GetManifestResourceStream(Stylesheet) ?? typeof(BarcodeGenerator).Assembly.GetManifestResourceStream(Stylesheet))
						transform.Load(XmlReader.Create(s));
					xslt = transform;
				}
				return xslt;
			}
		}

		/// <summary>Persons personIndexStart..personIndexEnd (1-based, inclusive); rewrites the index.</summary>
		public virtual void GenerateBarcodeFiles(ViewgenDocument vd, int personIndexStart, int personIndexEnd, string outputDirectory, string filePrefix, ImageFormat imageFormat, bool verbose)
		{
			index = new XmlDocument();
			index.AppendChild(index.CreateElement("BarcodeImageInfos"));
			for (int i = personIndexStart; i <= personIndexEnd; i++)
				GenerateBarcodeFiles(vd, i, outputDirectory, filePrefix, imageFormat, verbose);
			// A null output directory becomes an empty path, so the index is written to the
			// current working directory.
			index.Save(Path.Combine(outputDirectory ?? "", "BarcodeImageInfos.xml"));
			// Cleared so that later per-person calls do not append to an index that has already
			// been saved.
			index = null;
		}

		/// <summary>The barcodes of one person (1-based index).</summary>
		public virtual void GenerateBarcodeFiles(ViewgenDocument vd, int personIndex, string outputDirectory, string filePrefix, ImageFormat imageFormat, bool verbose)
		{
			if (!string.IsNullOrEmpty(outputDirectory))
				Directory.CreateDirectory(outputDirectory);
			sdNamespace = VersionUtils.GetSalaryDeclarationNS(vd.GetVersion);
			// personIndex is 1-based, so person 1 is list entry 0.
			var person = (XmlElement)vd.GetPersons()[personIndex - 1];
			if (person == null)
				return;
			// SV-AS-Number text, index, Sex and DateOfBirth are joined with no separator; the key
			// prefixes both index names and file names.
			string personKey = Utils.GetTextContentOfNode(Utils.GetNodeByNodeName(person, "SV-AS-Number")) + personIndex
				+ Utils.GetTextContentOfNode(Utils.GetNodeByNodeName(person, "Sex"))
				+ Utils.GetTextContentOfNode(Utils.GetNodeByNodeName(person, "DateOfBirth"));

			foreach (string style in new[] { TAXSALARY_FULL, TAXANNUITY })
			{
				int record = 0;
				// Each matching element only advances the 1-based record counter; because the
				// whole person is transformed, the stylesheet picks the record itself through
				// taxIndex and barcodeType.
				foreach (XmlNode unused in person.GetElementsByTagName(style, sdNamespace))
				{
					record++;
					var args = new XsltArgumentList();
					args.AddParam(TAXINDEX, string.Empty, record);
					args.AddParam(BARCODETYPE, string.Empty, style);
					args.AddParam(SYSV, string.Empty, SYSV_VALUE);
					args.AddParam(SID, string.Empty, SID_VALUE);
					args.AddParam(VERBOSE, string.Empty, verbose.ToString());
					var content = new MemoryStream();
					Xslt.Transform(new XmlNodeReader(person), args, content);
					byte[] data = Utils.Compress(content.ToArray(), 3);

					var barcodeId = new BarcodeID();
					// Ceiling division: 2500 bytes give (2500+999)/1000 = 3 symbols of 1000, 1000
					// and 500 bytes; empty data still gives one symbol holding only the header.
					int count = Math.Max(1, (data.Length + MAX_SYMBOL_DATA - 1) / MAX_SYMBOL_DATA);
					XmlElement info = AddIndexEntry(personKey + style + record, count, barcodeId);
					for (int nr = 1; nr <= count; nr++)
					{
						byte[] chunk = new byte[Math.Min(MAX_SYMBOL_DATA, data.Length - (nr - 1) * MAX_SYMBOL_DATA)];
						Array.Copy(data, (nr - 1) * MAX_SYMBOL_DATA, chunk, 0, chunk.Length);
						// nr:00 pads to two digits, so symbol 3 becomes _b03.
						string fileName = $"{filePrefix}_{personKey}{style}{record}_b{nr:00}.{imageFormat}";
						// Latin-1 maps each byte to the char of the same value, and the matching
						// CodeTextEncoding setting turns the text back into the same bytes.
						var generator = new Aspose.BarCode.Generation.BarcodeGenerator(EncodeTypes.Pdf417, Encoding.Latin1.GetString(new BarcodeSymbolV3(chunk, nr, count, barcodeId).Data));
						generator.Parameters.Barcode.Pdf417.Pdf417ErrorLevel = Pdf417ErrorLevel.Level2;
						generator.Parameters.Barcode.Pdf417.CodeTextEncoding = Encoding.Latin1;
						generator.Parameters.Barcode.Pdf417.Columns = 15;
						generator.Parameters.Barcode.CodeTextParameters.Location = CodeLocation.None;
						generator.GenerateBarCodeImage().Save(Path.Combine(outputDirectory ?? "", fileName), imageFormat);
						if (info != null)
						{
							XmlElement file = (XmlElement)info["BarcodeFileNames"].AppendChild(index.CreateElement("Filename"));
							file.SetAttribute("id", nr.ToString());
							file.InnerText = fileName;
						}
					}
				}
			}
		}

		private XmlElement AddIndexEntry(string name, int count, BarcodeID barcodeId)
		{
			if (index == null)
				return null;
			XmlElement info = (XmlElement)index.DocumentElement.AppendChild(index.CreateElement("BarcodeImageInfo"));
			info.SetAttribute("name", name);
			info.AppendChild(index.CreateElement("Anzahl")).InnerText = count.ToString();
			info.AppendChild(index.CreateElement("BarcodeID")).InnerText = barcodeId.ToString();
			info.AppendChild(index.CreateElement("BarcodeFileNames"));
			return info;
		}
	}
}
