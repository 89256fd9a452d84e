/*
 * Entry point that parses command-line arguments into TaxAccountingOptions, turns them into a
 * TaxReportInfo and runs the version-specific report that GetReport returns. The file-based Invoke
 * writes one PDF for the whole person range or, with multipleOutputFiles, one PDF per person, each
 * named from the person's index and a cleaned employee number. The stream-based Invoke writes one
 * PDF to the given stream and rejects that option. Before either generates anything,
 * DocumentMightBeEmpty scans the raw XML text to see whether the canton filter can match a
 * residence canton. The file-based path logs parse failures and empty results, while the
 * stream-based path throws when the document might be empty.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using CommandLine;
using CommandLine.Text;

using Brirelio.Elm.Viewgen.Shared;
using Version = Brirelio.Elm.Viewgen.Shared.Version;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Tax.basis
{
	/// <summary>
	/// Facade for Tax Accouting Report
	/// </summary>
	public abstract class TaxAccountingReportFacade : AbstractReportFacade
	{
        /// <summary>
        /// Element name searched for around each occurrence of the canton code in
        /// DocumentMightBeEmpty.
        /// </summary>
        private const string RESIDENCE_CANTON = "ResidenceCanton";

        public override string GetDescription()
        {
            return "Tax Accounting Report";
        }

        /// <summary>
        /// Copies the parsed options into a fresh TaxReportInfo. Backslashes in the output and temp
        /// paths become slashes, and the temp directory is created if it is missing.
        /// </summary>
        protected override ReportInfo GenerateReportInfo(
            ViewgenDocument vd, Options options)
        {
            TaxReportInfo reportinfo = new TaxReportInfo();
            TaxAccountingOptions tacoptions = (TaxAccountingOptions)options;

            reportinfo.Alignment = tacoptions.Align;
            reportinfo.Clm = tacoptions.Clm;
            reportinfo.LangFile = tacoptions.LangFile;
            reportinfo.StartIndex = tacoptions.StartIndex;
            reportinfo.EndIndex = tacoptions.EndIndex;
            reportinfo.SummaryPage = tacoptions.LastPage;
            reportinfo.OutputFilename = Utils.BackslashToSlash(GetOutputFilename(options, vd));

            if (tacoptions.TempDirectory != null) {
            	reportinfo.TempDirectory = Utils.BackslashToSlash(tacoptions.TempDirectory);
            }
            if (!Directory.Exists(reportinfo.TempDirectory))
            {
            	Directory.CreateDirectory(reportinfo.TempDirectory);
            }

            reportinfo.Verbose = tacoptions.Verbose;
            reportinfo.Viewer = options.Viewer;

            // Specimen only switches HasSpecimen on; when it is false the value already on the new
            // report info is kept.
            if (((TaxAccountingOptions)options).Specimen == true)
            {
                reportinfo.HasSpecimen = true;
            }

            // Choosing the English report sets LabelTxt_IT to false, and GetBaseArgumentList
            // passes that on as "false".
            if (tacoptions.DoEnglishReport == true)
            {
                reportinfo.LabelTxt_IT = false;
            }

            reportinfo.CantonOnly = tacoptions.CantonOnly;
            return reportinfo;
        }

        public override void Invoke(ViewgenDocument vd, string[] args)
        {
            CommandLineParser clp = new CommandLineParser();
            TaxAccountingOptions tacoptions = new TaxAccountingOptions();

            // The logger is created only while writer is null, so on a reused facade instance
            // later calls keep writing to the first log path.
            string logpath = TestLogArg(args);
            if (!"".Equals(logpath) && writer == null)
            {
	            writer = new Logger(logpath, LogLevel.ALL);
            }

            // ParseArguments returns false for invalid arguments, which leads to the usage text
            // being logged instead of a report.
            if (clp.ParseArguments(args, tacoptions))
            {
                TaxReportInfo reportinfo = (TaxReportInfo)GenerateReportInfo(vd, tacoptions);
                reportinfo.Logger = writer;
                if (!DocumentMightBeEmpty(vd,reportinfo))
                {
	                string dir = Path.GetDirectoryName(reportinfo.OutputFilename);
	                if (dir!=null && !File.Exists(dir) && !string.Empty.Equals(dir)) {
	                    Directory.CreateDirectory(dir);
	                }
	                TaxAccountingReport report = (TaxAccountingReport)GetReport();

	                if (tacoptions.MultipleOutputFiles)
	                {
	                    // EndIndex -1 is resolved to the person count here because the loop below
	                    // needs a concrete upper bound.
	                    if (reportinfo.EndIndex == -1)
	                    {
	                        reportinfo.EndIndex = vd.GetNumberOfPersons();
	                    }
	                    // Example: OutputFilename "out/tax.pdf" gives prefix "out/tax" and ext
	                    // ".pdf". Person 3 with employee number "A/12" then becomes
	                    // "out/tax_I3_pers_A12.pdf", since '/' is removed as an invalid file name
	                    // character.
	                    string prefix = Path.GetDirectoryName(reportinfo.OutputFilename);
	                    if (prefix != null && !prefix.Equals(""))
	                    {
	                        prefix += "/";
	                    }
	                    prefix += Path.GetFileNameWithoutExtension(reportinfo.OutputFilename);
	                    string ext = Path.GetExtension(reportinfo.OutputFilename);

	                    int start = reportinfo.StartIndex;
	                    int end = reportinfo.EndIndex;

	                    XmlNodeList persons = vd.GetPersons();

	                    // The same reportinfo is reused, with StartIndex, EndIndex and
	                    // OutputFilename overwritten on each pass so that every call renders
	                    // exactly one person.
	                    for (int i = start; i <= end; i++)
	                    {
	                        string empNum;
	                        try
	                        {
	                            //try to get employee number
	                            XmlNode employeeNumberNode = Utils.GetNodeByNodeName(persons[i - 1], "EmployeeNumber");
	                            if (employeeNumberNode != null)
	                            {
	                                // The cleaning removes line breaks and tabs, the listed
	                                // punctuation, the characters the platform rejects in file
	                                // names, and slashes and backslashes.
	                                empNum = employeeNumberNode.InnerText;
	                                //remove chars that are not allowed in filenames
               						empNum = Regex.Replace(empNum, @"[\n\r\f\t]", "");
               						empNum = Regex.Replace(empNum, @"[?+!*@&%'#,]", "");
               						empNum = string.Concat(empNum.Split(Path.GetInvalidFileNameChars()));
               						empNum = Regex.Replace(empNum, @"[\\/]", "");
	                            }
	                            else
	                            {
	                                // Without an employee number, the index stands in, giving for
	                                // example "_I3_pers_3".
	                                empNum = i.ToString();
	                            }
	                        }
	                        catch (Exception)
	                        {
	                            // Any failure while reading or cleaning the number falls back to
	                            // the person index as well.
	                            empNum = i.ToString();
	                        }

	                        reportinfo.StartIndex = i;
	                        reportinfo.EndIndex = i;
	                        reportinfo.OutputFilename = prefix + "_I" + i + "_pers_" + empNum + ext;
	                        // A failed person is logged and the loop continues with the next one.
	                        if (!report.GenerateAsFile(vd, reportinfo))
	                        {
	                            Utils.GetLoggingObject(writer).WriteLine("No output generated for person "
	                                    + i + " (no persons or tax salaries available).", LogLevel.BASIC);
	                        }
	                    }
	                    // Returns here so the single-file generation below does not run as well.
	                    return;
	                }

	                // Single-file mode renders the whole StartIndex to EndIndex range into
	                // OutputFilename.
	                if (!report.GenerateAsFile(vd, reportinfo))
	                {
	                    Utils.GetLoggingObject(writer).WriteLine("No output generated" +
	                        " (no persons or tax salaries available).", LogLevel.BASIC);
	                    return;
	                }
                } else {
            		Utils.GetLoggingObject(writer).WriteLine("The document might be empty!", LogLevel.BASIC);
            	}
            } else
            {
                Utils.GetLoggingObject(writer).WriteLine("Invalid parameters for specified plugin:", LogLevel.BASIC);
                Utils.GetLoggingObject(writer).WriteLine("", LogLevel.BASIC);
                Utils.GetLoggingObject(writer).WriteLine(GetUsageString(), LogLevel.BASIC);
            }
		}

		/// <summary>
		/// Unlike the file-based overload, this one sets up no logger and does nothing when
		/// argument parsing fails.
		/// </summary>
		public override void Invoke(ViewgenDocument vd, string[] args, Stream outputStream)
		{
			CommandLineParser clp = new CommandLineParser();
			TaxAccountingOptions tacoptions = new TaxAccountingOptions();
			if (clp.ParseArguments(args, tacoptions))
			{
				TaxReportInfo reportinfo = (TaxReportInfo)GenerateReportInfo(vd, tacoptions);

				if (!DocumentMightBeEmpty(vd,reportinfo))
				{
		            string dir = Path.GetDirectoryName(reportinfo.OutputFilename);
		            if (dir!=null && !File.Exists(dir) && !dir.Equals("")) {
		                Directory.CreateDirectory(dir);
		            }
		            TaxAccountingReport report = (TaxAccountingReport)GetReport();

		            if (tacoptions.MultipleOutputFiles)
		            {
		                // One stream can hold only one PDF, so per-person output is refused.
		                throw new Exception("Option multipleOutputFiles is not possible with outputStream");
		            }
		            report.GenerateAsPdf(vd, reportinfo, outputStream);

		            return;
		        } else {
		        	throw new Exception("The document might be empty!");
		        }
			}
		}

		public override string GetName()
        {
            return "TaxAccountingReport";
        }

		/// <summary>
		/// The HelpText built here is returned through its implicit conversion to string.
		/// </summary>
		public override string GetUsageString()
        {
			HelpText text = new HelpText("Plug-In Tax Accounting report (" + GetName() + "), version "
					+ GetVersion() + ", namespace " + VersionUtils.GetSalaryDeclarationNS(GetSupportedVersion()));

			text.AddOptions(new TaxAccountingOptions());

			return text;
        }

		public override Version GetSupportedVersion()
		{
            // Returns the default Version value; the version-specific facades override this.
            return default(Version);
		}

        /// <summary>
        /// Returns false at once when no canton filter is set. Otherwise it scans the raw XML text
        /// for each occurrence of the canton code. An occurrence counts when "ResidenceCanton" (15
        /// characters) appears in the 20 characters before it and in the 25 characters starting two
        /// after it, as in "&lt;ResidenceCanton&gt;BE&lt;/ResidenceCanton&gt;". The first match
        /// returns false, and running out of occurrences returns true.
        /// </summary>
        protected bool DocumentMightBeEmpty(ViewgenDocument vd,TaxReportInfo reportInfo)
        {
            // load raw document
            if (!"".Equals(reportInfo.CantonOnly))
            {
                string rawdoc = vd.InnerXml;
                int pos=0;
                bool canResident=false;
                bool canDest=false;
		        while(pos>-1 && pos<rawdoc.Length)
		        {
		        	pos = rawdoc.IndexOf(reportInfo.CantonOnly,pos);
		        	if(pos==-1) {
                        return true;
                    } else {
			        	canResident = rawdoc.Substring(pos-(RESIDENCE_CANTON.Length+5),RESIDENCE_CANTON.Length+5).Contains(RESIDENCE_CANTON);
			        	canDest = rawdoc.Substring(pos+2,RESIDENCE_CANTON.Length+10).Contains(RESIDENCE_CANTON);
                    	if(canDest && canResident) {
                        	//matched
                        	return false; // so it's not empty
                    	} else {
                        	// A hit outside a ResidenceCanton element moves the search 5
                        	// characters further and looks for the next occurrence.
                        	pos = pos + 5;
                        	continue;
                    	}
                    }
		        }

                // if loop has not been left by returning in while
                return !( canDest && canResident );

            }

            return false;
        }
	}
}
