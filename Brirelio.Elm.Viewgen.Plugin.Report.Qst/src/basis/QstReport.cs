/*
 * Renders the tax-at-source report once for each TaxAtSource institution found in the document.
 * For each institution, Filter runs the embedded FilterQstInstID.xsl with the institution's
 * reference, canton and domain as parameters, which yields a reduced document. That document goes
 * to the base report with an output name suffixed by the institution. The public GenerateAsFile
 * overloads differ only in whether a canton limits which institutions are written. GenerateAsPdf
 * filters a single institution into a caller's stream, and AddSpecialCommonXsl wires this report's
 * common stylesheet into the shared one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using Brirelio.Elm.Viewgen.Shared;

#pragma warning disable 1591

namespace Brirelio.Elm.Viewgen.Plugin.Report.Qst.basis;

public class QstReport : AbstractReport
{
    #region implemented abstract members of AbstractReport

    public override string GetStylesheet()
    {
        return BasePath() + ".reports.QstReportCPP.xsl";
    }

    protected override string GetMessagesFileName()
    {
        return "QstReport-messages.xml";
    }

    #endregion

    #region implemented abstract members of AbstractPlugin

    public override Shared.Version GetSupportedVersion()
    {
        return Shared.Version.basis;
    }

    #endregion

    public void GenerateAsPdf(ViewgenDocument vd, ReportInfo reportInfo, Stream outputStream,
        KantonFilterInfo kantonFilterInfo)
    {
        // These are the same four parameters the filter stylesheet gets in QstGenAsFile, and
        // denominationFilterEnabled is always passed as "0".
        var xsltArguments = new XsltArgumentList();
        xsltArguments.AddParam("institutionIDRef", string.Empty, kantonFilterInfo.InstitutionIDRef);
        xsltArguments.AddParam("insuranceID", string.Empty, kantonFilterInfo.InsuranceID);
        xsltArguments.AddParam("domain", string.Empty, kantonFilterInfo.Domain);
        xsltArguments.AddParam("denominationFilterEnabled", string.Empty, "0");
        try
        {
            // The filtered stream becomes the new document content but keeps the original file
            // name; only ConfigurationException is caught, so other failures reach the caller.
            var newVd = new ViewgenDocument(
                Filter(xsltArguments, vd.GetXmlReader(), BasePath() + ".reports.qst.FilterQstInstID.xsl"),
                vd.GetFilename());
            base.GenerateAsPdf(newVd, reportInfo, outputStream);
        }
        catch (ConfigurationException ex)
        {
            PrintException(ex);
        }
    }

    public override void GenerateAsFile(ViewgenDocument vd, ReportInfo reportInfo)
    {
        // A null canton means every institution is written to its own file.
        QstGenAsFile(vd, reportInfo, null);
    }

    private void QstGenAsFile(ViewgenDocument vd, ReportInfo reportInfo, string? kanton)
    {
        // Stays null when GetKantone fails, which leads to the "No canton found!" exception below;
        // an empty list instead produces no files and no error.
        List<KantonFilterInfo> institutionFilterInfo = null;
        try
        {
            institutionFilterInfo = QstUtils.GetKantone(vd);
        }
        catch (DataException ex)
        {
            PrintException(ex);
        }

        if (institutionFilterInfo != null)
        {
            foreach (var kantonFilter in institutionFilterInfo)
            {
                var xsltArguments = new XsltArgumentList();
                xsltArguments.AddParam("institutionIDRef", string.Empty, kantonFilter.InstitutionIDRef);
                xsltArguments.AddParam("insuranceID", string.Empty, kantonFilter.InsuranceID);
                xsltArguments.AddParam("domain", string.Empty, kantonFilter.Domain);
                xsltArguments.AddParam("denominationFilterEnabled", string.Empty, "0");
                try
                {
                    var newVd = new ViewgenDocument(Filter(xsltArguments, vd.GetXmlReader(),
                        BasePath() + ".reports.qst.FilterQstInstID.xsl"), vd.GetFilename());
                    // The suffix is the institution reference without its first character, then an
                    // underscore and the canton, so reference X7 with canton BE gives 7_BE.
                    var newReportInfo =
                        QstUtils.GetReportInfoKanton(reportInfo, kantonFilter.InstitutionIDRef.Substring(1) +
                                                                 "_" + kantonFilter.InsuranceID);
                    // string.Equals is case-sensitive, so kanton must match the CantonID text
                    // exactly; the facade uppercases the option before passing it in.
                    if (kanton == null)
                        base.GenerateAsFile(newVd, newReportInfo);
                    else if (kanton.Equals(kantonFilter.InsuranceID))
                        base.GenerateAsFile(newVd, newReportInfo);
                }
                catch (ConfigurationException ex)
                {
                    // Errors for one institution are printed and the loop goes on to the next one.
                    PrintException(ex);
                }
                catch (DataException ex)
                {
                    PrintException(ex);
                }
            }
        }
        else
        {
            throw new Exception("No canton found!");
        }
    }

    /// <summary>
    /// Parses the source, compiles the stylesheet from the embedded resource stream obtained
    /// through resolver, and writes the transform output into a new MemoryStream.
    /// </summary>
    private Stream Filter(XsltArgumentList parameters, XmlReader source, string stylesheet)
    {
        try
        {
            var myXpathDoc = new XPathDocument(source);
            var myXslTransform = new XslCompiledTransform();
            myXslTransform.Load(new XmlTextReader(resolver.GetManifestResourceStream(stylesheet)),
                XsltSettings.TrustedXslt, new XmlUrlResolver());
            var myMemStream = new MemoryStream();
            myXslTransform.Transform(myXpathDoc, parameters, myMemStream);
            // Rewinds the stream so the ViewgenDocument built from it reads from the start rather
            // than from the end of the written output.
            myMemStream.Position = 0;
            return myMemStream;
        }
        catch (DataException ex)
        {
            PrintException(ex);
        }

        return null;
    }

    private String SuppressCRLF(string xmlStr)
    {
        var newStr = "";
        var inBytes = new byte[xmlStr.Length * 2];
        Buffer.BlockCopy(xmlStr.ToCharArray(), 0, inBytes, 0, inBytes.Length);
        foreach (var cByte in inBytes)
        {
            switch (cByte)
            {
                case 13:
                    continue;
                case 10:
                    continue;
            }

            if (cByte > 0)
                newStr += ((char)cByte).ToString();
        }

        return newStr;
    }

    private Stream SuppressCRLF(Stream inStream)
    {
        inStream.Position = 0;
        var newStream = new MemoryStream();
        var i = 0;
        var b = 0;
        var tagRead = false;
        while (i <= inStream.Length)
        {
            try
            {
                b = inStream.ReadByte();
                if (b == (int)'<')
                    tagRead = false;
                if (!tagRead)
                {
                    switch (b)
                    {
                        case 13:
                            break;
                        case 10:
                            break;
                        default:
                            if (b > 0)
                            {
                                newStream.WriteByte(Convert.ToByte(b));
                            }

                            break;
                    }
                }

                if (b == (int)'>')
                    tagRead = true;
                i++;
            }
            catch (Exception ex)
            {
                logger.WriteLine(ex.Message + " i=" + i + " b=" + b);
            }
        }

        newStream.Position = 0;
        return newStream;
    }

    /// <summary>
    /// Works like the two-argument overload but writes only the institutions whose CantonID equals
    /// kanton.
    /// </summary>
    public void GenerateAsFile(ViewgenDocument vd, ReportInfo reportInfo, string kanton)
    {
        QstGenAsFile(vd, reportInfo, kanton);
    }

    protected override string AddSpecialCommonXsl(string commenXslStr, string tempDir)
    {
        commenXslStr = base.AddSpecialCommonXsl(commenXslStr, tempDir);
        // Copies QstReport-common.xsl into a temporary file and replaces the placeholder comment
        // with an xsl:include of that file; if the placeholder is absent, the string comes back
        // unchanged.
        var tmpFileName = CreateTemporaryFileFromResource(BasePath() + ".reports.QstReport-common.xsl", tempDir);
        commenXslStr = commenXslStr.Replace("<!--[include additional common]-->",
            "<xsl:include href=\"" + tmpFileName + "\"/>");
        return commenXslStr;
    }
}
