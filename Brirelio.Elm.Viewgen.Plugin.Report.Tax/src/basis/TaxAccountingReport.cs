/*
 * Turns a salary-declaration document into a tax accounting PDF by passing the XML, an XSL
 * stylesheet and a list of named arguments to Utils.XmlToPdf. GenerateAsPdf checks the requested
 * person range and requires at least one TaxSalary or TaxAnnuity in it. It then copies embedded
 * images and the stylesheet to the temp directory, renders barcode images through the generator a
 * subclass supplies, and runs the transformation. GetBaseArgumentList fills the stylesheet
 * parameters: signature status, alignment, summary page, canton language file, language code and
 * resource file copies. GetIncludedDocsList maps document names to embedded resources. Files
 * created in GenerateAsPdf are registered in tempFiles, and the finally block also registers the
 * barcode images, foStr.xml and data.xml when generation fails.
 */
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Barcode.basis;
using System.IO;
using System.Collections;
using System;
using System.Xml;
using System.Collections.Generic;
using System.Drawing.Imaging;
using Version = Brirelio.Elm.Viewgen.Shared.Version;


namespace Brirelio.Elm.Viewgen.Plugin.Report.Tax.basis
{
	/// <summary>
	/// Report, producing 
	/// "Lohnausweis (Bescheinigung des massgebenden Lohnes"
	/// </summary>
    public abstract class TaxAccountingReport : BarcodeReport
    {
        /// <summary>
        /// Keys under which values go into the argument list handed to the stylesheet; a key
        /// renamed here no longer matches the name the stylesheet receives.
        /// </summary>
        private const string ALIGNMENT = "alignment";

        private const string ARROW = "Arrow";

        /// <summary>
        /// Used both as an argument key in GetBaseArgumentList and as an included-document key in
        /// GenerateAsPdf, and protected so subclasses can use the same name.
        /// </summary>
        protected const string CANTONLANGFILE = "cantonLangFile";

        private const string COMPANYSIG = "companySig";

        private const string ISSUERSIG = "issuerSig";

        private const string LASTPAGE = "lastPage";

        private const string SIGBROKEN = "SigBroken";

        private const string SIGMISSING = "SignatureMissing";

        private const string SIGNOTCHECKED = "SigNotChecked";

        private const string SIGOK = "SigOK";

        private const string SIGVALUE = "sigValue";

        private const string STANDARDREMARKS = "standardRemarksFile";

        private const string TAXLABELTEXTE= "labelTexteFile";

        // Herkunft der Bezeichnungen in Anmeldung (labelTxt_it)
        private const string LABELTXT_IT = "labelTxt_it";

        /// <summary>
        /// Carries the residence canton filter; an empty string means no filter.
        /// </summary>
        private const string CANTON_ONLY = "CantonOnly";

        /// <summary>
        /// GetBaseArgumentList always sends the value "true" under this key.
        /// </summary>
        private const string SHOWBARCODE = "showBarcode";

        /// <summary>
        /// Returns the path to the version-specific Stylesheet for the given version.
        /// </summary>
        /// <returns></returns>
        public override string GetStylesheet()
        {
            // This is an embedded resource name, not a file path; GenerateAsPdf copies it to a
            // temporary file with CreateTemporaryFileFromResource before the transformation uses
            // it.
            return BasePath() + ".TaxAccountingForm.xsl";
        }

        protected override string GetMessagesFileName()
        {
            return "dummy.xml";
        }

        protected override string BasePath()
        {
            // Dot-separated, the form embedded resource names take; every image, stylesheet and
            // XML resource in this class is addressed under this prefix.
            return base.BasePath() + ".reports.tax";
        }

        protected override string BasePathPdfNet5()
        {
            // Same location in slash-separated form, for the path-based variant of the base
            // lookup.
            return base.BasePathPdfNet5() + "/reports/tax";
        }

        /// <summary>
        /// Generates the Report from given valid xml and parameters and stores it on given output stream.
        /// </summary>
        /// <param name="vd"></param>
        /// <param name="reportInfo"></param>
        /// <param name="outputStream"></param>
        public override void GenerateAsPdf(ViewgenDocument vd, ReportInfo reportInfo, Stream outputStream)
        {
            Utils.TryToDeleteTempFiles();
            try
            {
                // A validation failure is only printed, and generation goes on with the document
                // as it is.
                XmlValidator.ValidateDocument(vd);
            }
            catch (Exception e)
            {
                PrintException(e);
            }

            XmlNodeList persons = vd.GetPersons();
            int personCount = persons.Count;

            // The cast requires a TaxReportInfo; any other ReportInfo subtype throws
            // InvalidCastException here.
            TaxReportInfo taxInfo = (TaxReportInfo)reportInfo;

            // EndIndex -1 means "through the last person". Indices are 1-based and inclusive: with
            // 5 persons, StartIndex 2 and EndIndex -1 give EndIndex 5 and use persons[1] to
            // persons[4].
            if (taxInfo.EndIndex == -1)
            {
                taxInfo.EndIndex = personCount;
            }

            // Both indices must be at most personCount, and the checks below also reject zero and
            // a start after the end. For example, 3 persons with EndIndex 4 throw here.
            if ((taxInfo.EndIndex > personCount || taxInfo.StartIndex > personCount))
            {
                throw new ArgumentException(
                    "startIndex and endIndex must be in the range of 1-" +
                    personCount);
            }

            if (taxInfo.StartIndex == 0)
            {
                throw new ArgumentException("startIndex must not be null");
            }

            if (taxInfo.EndIndex == 0)
            {
                throw new ArgumentException("endIndex must not be null");
            }

            if (taxInfo.StartIndex > taxInfo.EndIndex)
            {
                throw new ArgumentException(
                    "endIndex must be greater than startIndex");
            }

            //check wether the document contains persons with tax salary
            bool taxSalaryAvailable = false;
            // Stops at the first person in the range that has at least one TaxSalary or TaxAnnuity
            // element in the namespace of the document's version. Only if none of them has one
            // does the exception below fire.
            for (int i = taxInfo.StartIndex; i <= taxInfo.EndIndex; i++)
            {
                int taxSalariesCount =
                    ((XmlElement) persons[i - 1]).GetElementsByTagName("TaxSalary", VersionUtils.GetSalaryDeclarationNS(vd.GetVersion)).Count;

                int taxAnnuitiesCount =
                    ((XmlElement)persons[i - 1]).GetElementsByTagName("TaxAnnuity", VersionUtils.GetSalaryDeclarationNS(vd.GetVersion)).Count;

                if (taxSalariesCount + taxAnnuitiesCount > 0)
                {
                    taxSalaryAvailable = true;
                    break;
                }
            }
            if (!taxSalaryAvailable)
            {
                throw new Exception(
                    "No output generated (no persons or tax salaries available).");
            }

            // The temp directory and the output file's directory are created up front, because the
            // resource copies, barcode images and data.xml are written into the former.
            if (!string.IsNullOrEmpty(taxInfo.TempDirectory))
            {
                Directory.CreateDirectory(taxInfo.TempDirectory);
            }
            string dir = Path.GetDirectoryName(taxInfo.OutputFilename);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            try
            {
                // The images are copied out of the embedded resources into the temp directory so
                // they exist as files. Each path is registered in tempFiles for later removal.
                string emptyImageFile = CreateTemporaryFileFromResource(BasePath() + ".images.empty.jpg",taxInfo.TempDirectory);
                tempFiles.Add(emptyImageFile);
                string arrowImageFile = CreateTemporaryFileFromResource(BasePath() + ".images.pfeil_8.jpg",taxInfo.TempDirectory);
                tempFiles.Add(arrowImageFile);
                string sigErrorImageFile = CreateTemporaryFileFromResource(BasePath() + ".images.SigError.jpg", taxInfo.TempDirectory);
                tempFiles.Add(sigErrorImageFile);
                string sigNoCheckImageFile = CreateTemporaryFileFromResource(BasePath() + ".images.SigNoCheck.jpg", taxInfo.TempDirectory);
                tempFiles.Add(sigNoCheckImageFile);
                string sigOkImageFile = CreateTemporaryFileFromResource(BasePath() + ".images.SigOK.jpg", taxInfo.TempDirectory);
                tempFiles.Add(sigOkImageFile);
                string noSigImageFile = CreateTemporaryFileFromResource(BasePath() + ".images.NoSig.jpg", taxInfo.TempDirectory);
                tempFiles.Add(noSigImageFile);

                // SortedList.Add throws ArgumentException on a duplicate key, so none of these
                // image keys may already be present in the list GetBaseArgumentList returns.
                SortedList args = GetBaseArgumentList(vd, taxInfo);
                args.Add(ARROW, arrowImageFile);
                args.Add(SIGOK, sigOkImageFile);
                args.Add(SIGBROKEN, sigErrorImageFile);
                args.Add(SIGNOTCHECKED, sigNoCheckImageFile);
                args.Add(SIGMISSING, noSigImageFile);

                // Writes JPEG barcode images with the file prefix "bcdImage" into the temp
                // directory for persons StartIndex through EndIndex. The finally block finds them
                // by that prefix.
                GetGenerator().GenerateBarcodeFiles(vd, taxInfo.StartIndex, taxInfo.EndIndex, taxInfo.TempDirectory, "bcdImage", ImageFormat.Jpeg, false);

                // The XSL is a temporary copy of the resource. TempDir is the absolute temp path
                // after Utils.FilePathForFop21 converts it, and data.xml is saved below it.
                XmlToPdfInfo pdfInfo = new XmlToPdfInfo()
                                           {
                                               Resolver = resolver,
                                               Xml = vd.OuterXml,
                                                XslPath = CreateTemporaryFileFromResource(GetStylesheet(), taxInfo.TempDirectory),
                                               Arguments = args,
                                               IncludedDocsList = GetIncludedDocsList(),
                                               TempDir = Utils.FilePathForFop21(Path.GetFullPath(taxInfo.TempDirectory))
                                           };
                tempFiles.Add(pdfInfo.XslPath);

                // A language file given by the user is added to the included documents only when
                // it exists on disk; File.Exists returns false for an empty or null path.
                if (File.Exists(taxInfo.LangFile)) {
                    pdfInfo.IncludedDocsList.Add(CANTONLANGFILE, taxInfo.LangFile);
                }
                // Written next to the other temporary files; the finally block registers it for
                // cleanup.
                vd.Save(pdfInfo.TempDir+"/data.xml");

                Utils.XmlToPdf(pdfInfo, outputStream, logger);
            }
            finally
            {
                // Runs on success and on failure. It only registers the barcode images, foStr.xml
                // and data.xml in tempFiles and does not delete them here.
                foreach (string tempFile in Directory.GetFiles(taxInfo.TempDirectory, "bcdImage*"))
                {
                    tempFiles.Add(tempFile);
                }
                tempFiles.Add(reportInfo.TempDirectory + "/foStr.xml");
                tempFiles.Add(reportInfo.TempDirectory + "/data.xml");
            }
		}

        /// <summary>
        /// Extends the base list of name-to-resource entries the transformation can load by name.
        /// SortedList rejects duplicate names, so these must not clash with base entries.
        /// </summary>
        protected override SortedList GetIncludedDocsList()
        {
            SortedList list = base.GetIncludedDocsList();
            list.Add("TaxLabelTexte.xml",BasePath() + ".TaxLabelTexte.xml");
            list.Add("StandardRemarks.xml",BasePath() + ".StandardRemarks.xml");
            list.Add("CantonLangMap-all-de.xml",BasePath() + ".CantonLangMap-all-de.xml");
            list.Add("CantonLangMap-all-fr.xml",BasePath() + ".CantonLangMap-all-fr.xml");
            list.Add("CantonLangMap-all-it.xml",BasePath() + ".CantonLangMap-all-it.xml");
            list.Add("CantonLangMap-all-en.xml", BasePath() + ".CantonLangMap-all-en.xml");
            list.Add("CantonLangMap-de.xml",BasePath() + ".CantonLangMap-de.xml");
            list.Add("CantonLangMap-fr.xml",BasePath() + ".CantonLangMap-fr.xml");
            list.Add("TaxAccountingBcdTrans.xsl", GetBcdStylesheet());
            list.Add("NoSig.jpg", BasePath() + ".images.NoSig.jpg");
            list.Add("SigNoCheck.jpg", BasePath() + ".images.SigNoCheck.jpg");
            return list;
        }

        /// <summary>
        /// Wraps the base file generation. Any exception, including the range and no-tax-salary
        /// errors from GenerateAsPdf, is printed and turned into false, which the facade logs as
        /// "No output generated".
        /// </summary>
        public bool GenerateAsFile(ViewgenDocument vd, ReportInfo reportInfo)
        {
            try
            {
                base.GenerateAsFile(vd, reportInfo);
                return true;
            }
            catch (Exception e)
            {
                PrintException(e);
                return false;
            }
        }

        /// <summary>
        /// The barcode transformation stylesheet; GetIncludedDocsList also registers it under the
        /// name TaxAccountingBcdTrans.xsl.
        /// </summary>
        protected override string GetBcdStylesheet()
        {
            return BasePath() + ".TaxAccountingBcdTrans.xsl";
        }

        protected override SortedList GetBaseArgumentList(ViewgenDocument vd, ReportInfo reportInfo)
        {
            TaxReportInfo taxInfo = (TaxReportInfo)reportInfo;
            SortedList args = base.GetBaseArgumentList(vd, reportInfo);
            SignatureCheckerResult.Status sigStatus;
            // The signature of the whole document is checked on every call. CORRECT maps to
            // "correct", BROKEN and NOT_COVERING_DATA to "broken", and NO_SIGNATURE to "noSig".
            // Any other status adds no sigValue entry.
            SignatureCheckerResult checkSigResult = SignatureChecker.CheckSignature(vd);

            sigStatus = checkSigResult.SignatureStatus;

            switch (sigStatus)
            {
                case SignatureCheckerResult.Status.CORRECT:
                    args.Add(SIGVALUE, "correct");
                    break;
                case SignatureCheckerResult.Status.BROKEN:
                case SignatureCheckerResult.Status.NOT_COVERING_DATA:
                    args.Add(SIGVALUE, "broken");
                    break;
                case SignatureCheckerResult.Status.NO_SIGNATURE:
                    args.Add(SIGVALUE, "noSig");
                    break;
            }
            // Subject and issuer from the check result are always added, whatever the status.
            args.Add(COMPANYSIG, checkSigResult.Subject);
            args.Add(ISSUERSIG, checkSigResult.Issuer);

            // Enum and bool values are sent in lower case; Alignment.Right becomes "right" and
            // true becomes "true".
            args.Add(ALIGNMENT, taxInfo.Alignment.ToString().ToLower());
            args.Add(LASTPAGE, taxInfo.SummaryPage.ToString().ToLower());

            // Only sd20130514 documents get a canton language file argument. A user file is used
            // when it exists; otherwise, or when none is given, the embedded CantonLangMap
            // resource named after Clm's string value is copied to the temp directory. A user path
            // that does not exist is also logged.
            if (vd.GetVersion.Equals(Version.sd20130514))
            {
                if (!"".Equals(taxInfo.LangFile))
                {
                    if (File.Exists(taxInfo.LangFile))
                    {
                        args.Add(CANTONLANGFILE, taxInfo.LangFile);
                    } else {
                        Utils.GetLoggingObject(logger).WriteLine("'"+taxInfo.LangFile+"' not found. Using standard file.");
                        args.Add(CANTONLANGFILE, CreateTemporaryFileFromResource(BasePath() + ".CantonLangMap-" + StringEnum.GetStringValue(taxInfo.Clm) + ".xml", taxInfo.TempDirectory));
                    }

                } else {
                    args.Add(CANTONLANGFILE, CreateTemporaryFileFromResource(BasePath() + ".CantonLangMap-" + StringEnum.GetStringValue(taxInfo.Clm) + ".xml", taxInfo.TempDirectory));
                }
            }

            // Any language entry from the base list is removed first because SortedList.Add would
            // throw on an existing key. Clm values not listed in the switch leave no language
            // entry at all.
            args.Remove("language");
            switch (taxInfo.Clm)
            {
                case CantonLanguageMapping.GERMAN:
                case CantonLanguageMapping.GERMAN_ALL:
                    args.Add("language", "de");
                    break;
                case CantonLanguageMapping.FRENCH:
                case CantonLanguageMapping.FRENCH_ALL:
                    args.Add("language", "fr");
                    break;
                case CantonLanguageMapping.ITALIAN_ALL:
                    args.Add("language", "it");
                    break;
                case CantonLanguageMapping.ENGLISH_ALL:
                    args.Add("language", "en");
                    break;

            }

            // Both resource files are copied to the temp directory on each call, and their paths
            // are passed as arguments.
            args.Add(STANDARDREMARKS, CreateTemporaryFileFromResource(BasePath() + ".StandardRemarks.xml",taxInfo.TempDirectory));

            args.Add(TAXLABELTEXTE, CreateTemporaryFileFromResource(BasePath() + ".TaxLabelTexte.xml",taxInfo.TempDirectory));

            // True unless the facade chose the English report, where it becomes false.
            args.Add(LABELTXT_IT, taxInfo.LabelTxt_IT.ToString().ToLower());
            // Passed through unchanged, so the stylesheet receives an empty string when no canton
            // filter is set.
            args.Add(CANTON_ONLY, taxInfo.CantonOnly);
            args.Add(SHOWBARCODE, "true");
            return args;
        }
    }
}
