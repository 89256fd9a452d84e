/*
 * Turns the tax-accounting entries of each person in a salary declaration into PDF417 barcode
 * image files, and also writes an XML index of what was produced. For each person, every salary
 * and annuity entry is run through the XSLT stylesheet together with parameters for index, type
 * and contact data. The result is compressed and cut into chunks of at most MAX_BCD_LENGTH bytes,
 * and each chunk is rendered to its own image. The range overload resets the shared
 * barcodeImageInfos text, which MakeBcd then extends for each entry, and writes it out as
 * BarcodeImageInfos.xml once all persons are done.
 */
using Aspose.BarCode.Generation;
using Brirelio.Elm.Viewgen.Plugin.Barcode.basis;
using Brirelio.Elm.Viewgen.Shared;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace Brirelio.Elm.Viewgen.Plugin.Barcode.sd20200220
{
	public class BarcodeGenerator : basis.BarcodeGenerator
	{
		/// <summary>
		/// Largest compressed payload, in bytes, that goes into one barcode image; longer data is
		/// split across several images.
		/// </summary>
		protected const int MAX_BCD_LENGTH = 1000;

		/// <summary>
		/// Accumulated XML index text, shared across persons; only the range overload resets it and
		/// writes it to disk.
		/// </summary>
		protected string barcodeImageInfos = "";

		#region CONSTANTS

		public override string Stylesheet => @"Xsl.sd20200220.reports.tax.TaxAccountingBcdTrans.xsl";

		#endregion CONSTANTS

		/// <summary>
		/// Person indexes are 1-based and the range is inclusive: start 2 and end 4 process persons
		/// 2, 3 and 4.
		/// </summary>
		public override void GenerateBarcodeFiles(ViewgenDocument vd, int personIndexStart, int personIndexEnd, string outputDirectory, string filePrefix, ImageFormat imageFormat, bool verbose)
		{
			barcodeImageInfos = "<BarcodeImageInfos>";
			for (int i = personIndexStart; i <= personIndexEnd; i++)
			{
				GenerateBarcodeFiles(vd, i, outputDirectory, filePrefix, imageFormat, verbose);
			}
			barcodeImageInfos += "</BarcodeImageInfos>";
			// A null directory makes this a path relative to the working directory.
			File.WriteAllText(Path.Combine(outputDirectory ?? string.Empty, "BarcodeImageInfos.xml"), barcodeImageInfos);
		}

		public override void GenerateBarcodeFiles
		(
			ViewgenDocument vd,
			int personIndex,
			string outputDirectory,
			string filePrefix,
			ImageFormat imageFormat,
			bool verbose
		)
		{
			// Without a directory, images go to paths relative to the working directory.
			if (!(string.IsNullOrEmpty(outputDirectory)))
				Directory.CreateDirectory(outputDirectory);

			// MakeBcd and CreateFileNameNode read this field, so it must be set before either
			// runs.
			this.sdNamespace = Shared.VersionUtils.GetSalaryDeclarationNS(vd.GetVersion);
			var personList = vd.GetPersons();
			if (personList.Count <= 0) { return; }

			// Converts the 1-based index to the list position: personIndex 1 reads personList[0].
			var person = (XmlElement)personList[personIndex - 1];

			if (person == null) { return; };

			MakeAllBcd(person, personIndex, verbose, vd, outputDirectory, filePrefix, imageFormat);
		}

		protected virtual void MakeAllBcd(XmlElement person, int personIndex, bool verbose, ViewgenDocument vd, string outputDir, string filePrefix, ImageFormat imageFormat)
		{
			// Salary entries are processed before annuity entries, so the index XML lists them in
			// that order.
			MakeBcd(person, personIndex, verbose, vd, TAXSALARY_FULL, outputDir, filePrefix, imageFormat);
			MakeBcd(person, personIndex, verbose, vd, TAXANNUITY, outputDir, filePrefix, imageFormat);
		}

		protected virtual void MakeBcd(XmlElement person, int personIndex, bool verbose, ViewgenDocument vd, string style, string outputDir, string filePrefix, ImageFormat imageFormat)
		{
			var taxAccountingList = person.GetElementsByTagName
			(
				style,
				this.sdNamespace
			);

			String personBase = this.GetPersonBase(person, personIndex);

			int taxCounter = 0;

			foreach(XmlNode taxAccounting in taxAccountingList)
			{
				// 1-based position of this entry among the person's entries of this style; it is
				// used in names and passed to the stylesheet.
				int taxCountOne = taxCounter + 1;

				barcodeImageInfos += $"<BarcodeImageInfo name=\"{personBase}{style}{taxCountOne}\">";

				// For example, prefix "out" and count 1 give "out_" + personBase + style + "1",
				// and the images become that plus "_b01.Png" and so on.
				string fileName = $"{filePrefix}_{personBase}{style}{taxCountOne}";

				try
				{
					XsltArgumentList xsltArgs = GetXsltArgumentList
					(
						vd, 
						taxAccounting, 
						style, 
						taxCountOne,
						verbose
					);

					byte[] compressedData;

					using (MemoryStream ms = new MemoryStream())
					{
						// The whole person element is transformed, not just this entry; the entry
						// is identified only through the parameters.
						Xslt.Transform(new XmlTextReader(new StringReader(person.OuterXml)), xsltArgs, ms);
						ms.Flush();
						compressedData = Utils.Compress(ms.ToArray(), 3);
					}

					// An empty result produces no images; the counter and closing tag are handled
					// here because continue skips the ones at the loop's end.
					if (compressedData == null || compressedData.Length == 0) { taxCounter++; barcodeImageInfos += "</BarcodeImageInfo>"; continue; }

					// One ID per entry, passed to every image of that entry.
					BarcodeID barcodeId = new BarcodeID();

					// Even a payload that fits in one image yields two images: the second carries
					// an empty payload, and the count is reported as 2.
					if (compressedData.Length <= MAX_BCD_LENGTH)
					{
						string outputFileName = $"{fileName}_b01.{imageFormat}";

						CreateBarcodeImage(compressedData, 1, 2, barcodeId).Save(Path.Combine(outputDir ?? string.Empty, outputFileName), imageFormat);

						barcodeImageInfos += "<Anzahl>2</Anzahl>";
						
						barcodeImageInfos += "<BarcodeID>" + barcodeId + "</BarcodeID>";

						barcodeImageInfos += $"<BarcodeFileNames><Filename id=\"1\">{outputFileName}</Filename>";
						
						outputFileName = $"{fileName}_b02.{imageFormat}";

						CreateBarcodeImage(new byte[0], 2, 2, barcodeId).Save(Path.Combine(outputDir ?? string.Empty, outputFileName), imageFormat);

						barcodeImageInfos += $"<Filename id=\"2\">{outputFileName}</Filename></BarcodeFileNames>";
					}
					else
					{
						// For example, 2500 bytes become chunks of 1000, 1000 and 500 bytes,
						// giving images b01 to b03 with a count of 3.
						System.Collections.ArrayList byteArrayList = SplitBarcodeData(compressedData);

						int barCodeNr = 1;

						barcodeImageInfos += "<Anzahl>" + byteArrayList.Count + "</Anzahl>";

						barcodeImageInfos += "<BarcodeID>" + barcodeId + "</BarcodeID>";

						barcodeImageInfos += "<BarcodeFileNames>";

						for (int i = 0; i < byteArrayList.Count; i++)
						{
							byte[] currentByteData = (byte[])byteArrayList[i];
							
							string outputFileName;

							// Numbers 1 to 9 are zero-padded ("b07"); from 10 on there is no
							// padding ("b10").
							if (barCodeNr < 10)
							{
								outputFileName = $"{fileName}_b0{barCodeNr}.{imageFormat}"; 
							}
							else
							{
								outputFileName = $"{fileName}_b{barCodeNr}.{imageFormat}";
							}

							CreateBarcodeImage(currentByteData, barCodeNr, byteArrayList.Count, barcodeId)
								.Save(Path.Combine(outputDir ?? string.Empty, outputFileName), imageFormat);

							barcodeImageInfos += $"<Filename id=\"{barCodeNr}\">{outputFileName}</Filename>";
							barCodeNr++;
						}

						barcodeImageInfos += "</BarcodeFileNames>";
					}

				}
				catch (Exception e)
				{
					// A failure in one entry is only printed; the counter and closing tag below
					// still run, and the next entry is processed.
					Console.WriteLine(e.Message);
				}

				taxCounter++;

				barcodeImageInfos += "</BarcodeImageInfo>";
			}
		}

		/// <summary>
		/// Builds the stylesheet parameters for one entry: fixed values, the entry index and style,
		/// contact data, and the company UID.
		/// </summary>
		protected virtual XsltArgumentList GetXsltArgumentList(ViewgenDocument vd, XmlNode taxNode, string style, int taxIndex, bool verbose)
		{
			//--Setting up the xsl transormation arguments---------------------
			XsltArgumentList xsltArgs = new XsltArgumentList();
			//pass in the tax index
			xsltArgs.AddParam(TAXINDEX, string.Empty, taxIndex);
			//pass in the scope
			xsltArgs.AddParam(BARCODETYPE, string.Empty, style);
			//Sys v
			xsltArgs.AddParam(SYSV, string.Empty, SYSV_VALUE);
			//SID
			xsltArgs.AddParam(SID, string.Empty, SID_VALUE);

			//hook up verbose
			xsltArgs.AddParam(VERBOSE, string.Empty, verbose.ToString());

			XmlElement? companyDescription = vd.GetCompany();
			XmlNode contactNode = Utils.GetNodeByNodeName(taxNode, "Contact");

			string sdNamespace = Shared.VersionUtils.GetSalaryDeclarationNS(vd.GetVersion);
			// Takes the first CompanyDescription in the declaration namespace under the company
			// element; the XmlNodeList indexer yields null when there is none.
			XmlElement? companyDescriptionNode = (XmlElement?)companyDescription.GetElementsByTagName
				(
					"CompanyDescription",
					sdNamespace
				)[0];

			// A full-salary entry with its own Contact takes all contact fields from that Contact;
			// every other case falls back to company data.
			if (TAXSALARY_FULL.Equals(style) && contactNode != null)
			{
				xsltArgs.AddParam(HRRC, string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(contactNode, "HR-RC-Name")));
				xsltArgs.AddParam(ZIP, string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(contactNode, "ZIP-Code")));
				xsltArgs.AddParam("CLCompany", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(contactNode, "ComplementaryLine")));
				xsltArgs.AddParam("ContactPerson", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(contactNode, "Person")));
				xsltArgs.AddParam("ContactStreet", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(contactNode, "Street")));
				xsltArgs.AddParam("ContactPostbox", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(contactNode, "Postbox")));
				xsltArgs.AddParam("ContactLocalitiy", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(contactNode, "Locality")));
				xsltArgs.AddParam("ContactCity", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(contactNode, "City")));
				xsltArgs.AddParam("ContactCountry", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(contactNode, "Country")));
				xsltArgs.AddParam("ContactPhone", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(contactNode, "PhoneNumber")));
			}
			else
			{
				xsltArgs.AddParam(HRRC, string.Empty, Utils.GetTextContentOfNode(
				Utils.GetNodeByNodeName(companyDescriptionNode, "HR-RC-Name")));
				xsltArgs.AddParam(ZIP, string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(companyDescriptionNode, "ZIP-Code")));
				xsltArgs.AddParam("CLCompany", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(companyDescriptionNode, "ComplementaryLine")));
				// Uses the ContactPerson under the first GeneralSalaryDeclarationDescription in
				// the whole document.
				XmlNode generalSalaryDeclarationDescription = Utils.GetNodeByNodeName
					(((XmlDocument)vd).GetElementsByTagName
						(
							"GeneralSalaryDeclarationDescription",
							sdNamespace
						)[0], 
						"ContactPerson");
				// If that node is absent, ContactPerson and ContactPhone are not passed, and the
				// stylesheet's own parameter defaults apply.
				if (generalSalaryDeclarationDescription != null)
				{
					xsltArgs.AddParam("ContactPerson", string.Empty, Utils.GetTextContentOfNode(
						Utils.GetNodeByNodeName(generalSalaryDeclarationDescription, "Name")));
					xsltArgs.AddParam("ContactPhone", string.Empty, Utils.GetTextContentOfNode(
						Utils.GetNodeByNodeName(generalSalaryDeclarationDescription, "PhoneNumber")));
				}
				xsltArgs.AddParam("ContactStreet", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(companyDescriptionNode, "Street")));
				xsltArgs.AddParam("ContactPostbox", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(companyDescriptionNode, "Postbox")));
				xsltArgs.AddParam("ContactLocalitiy", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(companyDescriptionNode, "Locality")));
				xsltArgs.AddParam("ContactCity", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(companyDescriptionNode, "City")));
				xsltArgs.AddParam("ContactCountry", string.Empty, Utils.GetTextContentOfNode(
					Utils.GetNodeByNodeName(companyDescriptionNode, "Country")));
			}

			// The UID is passed on every path; it is an empty string when it cannot be read.
			xsltArgs.AddParam(UID, string.Empty, GetUidBfs(companyDescriptionNode));

			return xsltArgs;
		}

		/// <summary>
		/// Returns the UID text from the company description, or an empty string if the lookup or
		/// the read throws.
		/// </summary>
		protected string GetUidBfs(XmlNode companyDescriptionNode)
		{
			try
			{
				return Utils.GetNodeByNodeName(companyDescriptionNode, "UID").InnerText;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Concatenates, with no separators, the social insurance number (or nothing), the cleaned
		/// last and first names, the index, sex and date of birth; for example, number "N",
		/// "Smith", "Anna", 3, "F", "1990-01-01" give "NSmithAnna3F1990-01-01".
		/// </summary>
		protected string GetPersonBase(XmlElement person, int index)
		{
			var particularsNode = Utils.GetChildNodeByName(person, "Particulars");
			var asNumberNode = Utils.GetChildNodeByName(particularsNode, "Social-InsuranceIdentification");

			string asNumber = "";
			
			var svAsNode = Utils.GetChildNodeByName(asNumberNode, "SV-AS-Number");

			// A missing SV-AS-Number leaves the prefix empty instead of failing.
			if (svAsNode != null)
			{
				asNumber = svAsNode.InnerText;
			}

			return asNumber
				   + this.MakeNoSpecialChar(Utils.GetChildNodeByName(particularsNode, "Lastname").InnerText)
				   + this.MakeNoSpecialChar(Utils.GetChildNodeByName(particularsNode, "Firstname").InnerText)
				   + index
				   + Utils.GetChildNodeByName(particularsNode, "Sex").InnerText
				   + Utils.GetChildNodeByName(particularsNode, "DateOfBirth").InnerText;
		}

		/// <summary>
		/// Strips punctuation so the name can be used in file names, e.g. "O'Neil, Jr." becomes
		/// "O'Neil Jr"; apostrophes, spaces and letters stay.
		/// </summary>
		protected string MakeNoSpecialChar(string str)
		{
			string[] strs = new[] { ",", ".", "/", "!", "@", "#", "$", "%", "^", "&", "*", @"""", ";", "_", "(", ")", ":", "|", "[", "]" };
			for (int i = 0; i < strs.Length; i++)
			{
				if (str.Contains(strs[i]))
				{
					str = str.Replace(strs[i], "");
				}
			}

			StringBuilder stringBuilder = new StringBuilder();
			foreach (char c in str.ToCharArray())
			{
				// Casting to byte keeps only the low 8 bits, so every character whose low byte is
				// 92 is dropped, which includes the backslash.
				if ((byte)c != 92)
					stringBuilder.Append(c);
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Builds a BarcodeFileNames element in the declaration namespace, with one Filename child
		/// per name, numbered from 1 in list order.
		/// </summary>
		protected XmlNode CreateFileNameNode(System.Collections.ArrayList filenames)
		{
			XmlDocument filenameDocument = new XmlDocument();

			XmlNode barcodeFileNameNode = filenameDocument.CreateNode
			(
				XmlNodeType.Element,
				"BarcodeFileNames",
				this.sdNamespace
			);

			int counter = 1;
			foreach (string filename in filenames)
			{
				XmlElement filenameNode = filenameDocument.CreateElement("Filename");
				XmlAttribute filenameIdAtt = filenameDocument.CreateAttribute("id");
				filenameIdAtt.Value = counter.ToString();
				filenameNode.Attributes.Append(filenameIdAtt);
				filenameNode.AppendChild(filenameDocument.CreateTextNode(filename));
				barcodeFileNameNode.AppendChild(filenameNode);
				counter++;
			}

			return barcodeFileNameNode;
		}

		/// <summary>
		/// Cuts the data into consecutive MAX_BCD_LENGTH chunks; the last chunk is sized to the
		/// remainder so no padding bytes are included.
		/// </summary>
		protected System.Collections.ArrayList SplitBarcodeData(byte[] compressedData)
		{
			System.Collections.ArrayList byteArrayList = new System.Collections.ArrayList();
			int melderCounter = 0;
			byte[] bytes = new byte[MAX_BCD_LENGTH];

			for (int i = 0; i < compressedData.Length; i++)
			{
				// A full chunk is stored only when the next byte arrives, so the last chunk is
				// never added inside the loop.
				if (melderCounter == MAX_BCD_LENGTH)
				{
					byteArrayList.Add(bytes);
					melderCounter = 0;
					// Trace for 2500 bytes: at i=1000, 2500-2000>0 gives a new 1000-byte chunk; at
					// i=2000, 2500-3000 is not >0 gives byte[500].
					bytes = compressedData.Length - (i + MAX_BCD_LENGTH) > 0 ? new byte[MAX_BCD_LENGTH] : new byte[compressedData.Length - i];
				}

				bytes[melderCounter] = compressedData[i];
				melderCounter++;
			}

			// Adds the final chunk, full or partial; the caller passes only data longer than
			// MAX_BCD_LENGTH, so at least two chunks result.
			byteArrayList.Add(bytes);

			return byteArrayList;
		}

		/// <summary>
		/// Wraps the payload with its position, total count and shared ID in a BarcodeSymbolV3,
		/// then renders the symbol's bytes as a PDF417 image.
		/// </summary>
		protected static Image CreateBarcodeImage(byte[] binaryData, int barcodeNr, int anzahl, BarcodeID barcodeId)
		{
			//Binary data for BCD dataset
			BarcodeSymbolV3 barcodeSymbol = new BarcodeSymbolV3(binaryData, barcodeNr, anzahl, barcodeId);

			//Transform Binary data to Latin1 String
			string barcodeString = Encoding.Latin1.GetString(barcodeSymbol.Data);

			//Generate the Barcode
			Aspose.BarCode.Generation.BarcodeGenerator generator = new Aspose.BarCode.Generation.BarcodeGenerator(EncodeTypes.Pdf417, barcodeString);

			//define some Pdf417 parameters
			Pdf417Parameters pdf417Param = generator.Parameters.Barcode.Pdf417;
			pdf417Param.Pdf417ErrorLevel = Pdf417ErrorLevel.Level2;
			// Latin1 maps each byte 0–255 to exactly one character and back, so the binary symbol
			// data passes through the text API unchanged.
			pdf417Param.CodeTextEncoding = System.Text.Encoding.Latin1;
			// Fixed column count, so the symbol's height grows with payload size.
			pdf417Param.Columns = 15;

			//define text location
			generator.Parameters.Barcode.CodeTextParameters.Location = CodeLocation.None;

			// The caller saves the returned image to disk.
			return generator.GenerateBarCodeImage();
		}
	}
}
