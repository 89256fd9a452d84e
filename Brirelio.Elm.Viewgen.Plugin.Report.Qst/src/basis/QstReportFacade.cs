/*
 * Plugin entry point for the tax-at-source report. It parses the arguments into QstOptions, builds
 * the report info and drives QstReport. Invoke without a stream writes one file per institution,
 * filtered by canton when one is given. Invoke with a stream requires a canton and renders the
 * matching institutions as PDF into that stream. Versioned facades override GetReport to supply
 * their own report class.
 */
using System;
using System.IO;
using CommandLine;
using Brirelio.Elm.Viewgen.Shared;

#pragma warning disable 1591

namespace Brirelio.Elm.Viewgen.Plugin.Report.Qst.basis;

public class QstReportFacade : AbstractReportFacade
{
    #region implemented abstract members of AbstractPlugin

    public override string GetName()
    {
        return "QstReport";
    }

    public override Shared.Version GetSupportedVersion()
    {
        return Shared.Version.basis;
    }

    public override string GetDescription()
    {
        return "QST-Report";
    }

    #endregion


    #region implemented abstract members of AbstractReportFacade

    protected override AbstractReport GetReport()
    {
        return new QstReport();
    }

    protected override string GetTestPattern()
    {
        return "TaxAtSourceSalary";
    }

    #endregion


    public override void Invoke(ViewgenDocument vd, string[] args)
    {
        // A document that may be empty is reported in the log and produces no output.
        if (DocumentMightBeEmpty(vd))
        {
            Utils.GetLoggingObject(writer).WriteLine("The XML file does not contain any data for " + GetName() + "!");
            return;
        }

        var parser = new CommandLineParser();
        var options = new QstOptions();
        if (parser.ParseArguments(args, options))
        {
            var reportInfo = GenerateReportInfo(vd, options);

            // The cast holds only while GetReport returns a QstReport or a subclass of it, as the
            // versioned facades do.
            var report = (QstReport)GetReport();

            if ("".Equals(options.Canton))
            {
                report.GenerateAsFile(vd, reportInfo);
                return;
            }

            // The option is uppercased before it is compared with each CantonID, so -c be selects
            // BE.
            report.GenerateAsFile(vd, reportInfo, options.Canton.ToUpper());
            return;
        }

        // Reached only when argument parsing fails; the usage text follows a blank line.
        Utils.GetLoggingObject(writer).WriteLine("Invalid parameters for specified plugin:", LogLevel.Info);
        Utils.GetLoggingObject(writer).WriteLine("", LogLevel.Info);
        Utils.GetLoggingObject(writer).WriteLine(GetUsageString(), LogLevel.Info);
    }

    public override void Invoke(ViewgenDocument vd, string[] args, Stream outputStream)
    {
        // Unlike the file overload, an empty document or arguments that fail to parse return
        // silently here.
        if (DocumentMightBeEmpty(vd))
            return;
        var parser = new CommandLineParser();
        var options = new QstOptions();
        if (parser.ParseArguments(args, options))
        {
            if ("".Equals(options.Canton))
                throw new Exception("Option 'Canton' must be set!\nCannot create outputStream with multiple canton results!");
            var kanton = options.Canton.ToUpper();
            var reportInfo = GenerateReportInfo(vd, options);
            var report = (QstReport)GetReport();
            // There is no try around this call, so a DataException from GetKantone reaches the
            // caller.
            var institutionFilterInfo = QstUtils.GetKantone(vd);

            foreach (var kantonFilter in institutionFilterInfo)
            {
                // Every institution whose CantonID matches is rendered into the same outputStream
                // in document order; the unfiltered vd is passed because GenerateAsPdf does its
                // own filtering.
                if (kanton.Equals(kantonFilter.InsuranceID))
                {
                    var newReportInfo = QstUtils.GetReportInfoKanton(reportInfo,
                        kantonFilter.InstitutionIDRef.Substring(1) + "_" + kantonFilter.InsuranceID);
                    report.GenerateAsPdf(vd, newReportInfo, outputStream, kantonFilter);
                }
            }
        }
    }
}
