/*
 * Adds an optional Canton command-line option, short form c, to the shared report options; its
 * empty default means all cantons.
 */
using CommandLine;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Qst;

public class QstOptions : ReportOptions
{
    [CommandLine.Option("c", "Canton", Required = false,
        HelpText = "Canton for which the report is generated. Usage example: '-c BE' generates the report for canton Berne")]
    public string Canton = "";
}
