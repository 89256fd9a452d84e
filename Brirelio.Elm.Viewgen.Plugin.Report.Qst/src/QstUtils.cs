/*
 * Helpers for the tax-at-source report. GetKantone turns each TaxAtSource institution under the
 * company's Institutions node into a KantonFilterInfo. GetReportInfoKanton derives a
 * per-institution PDF file name. QstReport and its facade call both so that each institution gets
 * its own report.
 */
using System;
using System.Collections.Generic;
using Brirelio.Elm.Viewgen.Shared;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Data;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Qst
{
    public class QstUtils
    {
        public static ReportInfo GetReportInfoKanton(ReportInfo reportInfo, string insuranceID)
        {
            ReportInfo ri = reportInfo.Clone();
            // Keeps the directory and the base name, then appends the id and forces a .pdf
            // extension, so /out/report.pdf with id 7_BE becomes /out/report_7_BE.pdf; the new
            // name is set on the clone, not on reportInfo.
            ri.OutputFilename = new FileInfo(reportInfo.OutputFilename).Directory.FullName + "/" +
                                Path.GetFileNameWithoutExtension(reportInfo.OutputFilename) + "_" + insuranceID + ".pdf";
            return ri;
        }

        public static List<KantonFilterInfo> GetKantone(ViewgenDocument vd)
        {
            try
            {
                List<KantonFilterInfo> filterInstitutions = new List<KantonFilterInfo>();
                XmlNodeList taxAtSourceInstitutions = Utils.GetChildNodesByName(Utils.GetNodeByNodeName((XmlNode)vd.GetCompany(), "Institutions"), "TaxAtSource");
                foreach (XmlNode inst in taxAtSourceInstitutions)
                {
                    KantonFilterInfo kfi = new KantonFilterInfo();
                    // Every entry is tagged with the TaxAtSource domain, which the filter
                    // stylesheet later receives as its domain parameter.
                    kfi.Domain = "TaxAtSource";

                    XmlNode cantonIDNode = Utils.GetNodeByNodeName(inst, "CantonID");
                    kfi.InsuranceID = cantonIDNode.InnerText;

                    kfi.InstitutionIDRef = inst.Attributes.GetNamedItem("institutionID").Value;

                    filterInstitutions.Add(kfi);
                }
                return filterInstitutions;
            }
            catch (Exception e)
            {
                // A failure on any entry, such as an institution without an institutionID
                // attribute, is rethrown as a DataException that carries only the message;
                // QstGenAsFile catches that type.
                throw new DataException(e.Message);
            }
        }

    }
}
