// Stand-in for DevExpress XtraReports (DevExpress.XtraReports.UI / .Parameters) and DevExpress.Xpf.Printing.PrintHelper,
// written from the callers: a report keeps its data source, data member and parameters, and its "layout" is an XML
// file of those (name, data member, parameters). No rendering: the preview call only records the report.
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml.Linq;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
        public Type Type { get; set; } = typeof(string);
    }

    public class ParameterCollection : Collection<Parameter>
    {
        /// <summary>The parameter with that name, or null.</summary>
        public Parameter this[string name] => this.FirstOrDefault(p => p.Name == name);
    }
}

namespace DevExpress.XtraReports
{
    /// <summary>What the print helpers accept.</summary>
    public interface IReport
    {
        object DataSource { get; set; }
    }
}

namespace DevExpress.XtraReports.UI
{
    using DevExpress.XtraReports.Parameters;

    public class XtraReport : DevExpress.XtraReports.IReport, IDisposable
    {
        public string Name { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        public bool RequestParameters { get; set; } = true;

        public void SaveLayout(string fileName)
        {
            using FileStream stream = File.Create(fileName);
            SaveLayout(stream);
        }

        public void SaveLayout(Stream stream)
        {
            XElement root = new XElement("XtraReport",
                new XAttribute("Name", Name ?? string.Empty),
                new XAttribute("DataMember", DataMember ?? string.Empty),
                new XAttribute("RequestParameters", RequestParameters),
                new XElement("Parameters", Parameters.Select(p => new XElement("Parameter",
                    new XAttribute("Name", p.Name ?? string.Empty),
                    new XAttribute("Description", p.Description ?? string.Empty),
                    new XAttribute("Type", (p.Type ?? typeof(string)).FullName),
                    new XAttribute("Visible", p.Visible),
                    p.Value == null ? null : new XAttribute("Value", Convert.ToString(p.Value, CultureInfo.InvariantCulture))))));
            root.Save(stream);
        }

        public void LoadLayout(string fileName)
        {
            using FileStream stream = File.OpenRead(fileName);
            LoadLayout(stream);
        }

        public void LoadLayout(Stream stream)
        {
            XElement root = XElement.Load(stream);
            Name = (string)root.Attribute("Name");
            DataMember = (string)root.Attribute("DataMember");
            RequestParameters = (bool?)root.Attribute("RequestParameters") ?? true;
            Parameters.Clear();
            foreach (XElement e in root.Element("Parameters")?.Elements("Parameter") ?? Enumerable.Empty<XElement>())
            {
                Type type = Type.GetType((string)e.Attribute("Type") ?? "System.String") ?? typeof(string);
                string value = (string)e.Attribute("Value");
                Parameters.Add(new Parameter
                {
                    Name = (string)e.Attribute("Name"),
                    Description = (string)e.Attribute("Description"),
                    Type = type,
                    Visible = (bool?)e.Attribute("Visible") ?? true,
                    Value = value == null ? null : Convert.ChangeType(value, type, CultureInfo.InvariantCulture),
                });
            }
        }

        /// <summary>A report with the layout of the file.</summary>
        public static XtraReport FromFile(string path, bool loadState)
        {
            XtraReport report = new XtraReport();
            report.LoadLayout(path);
            return report;
        }

        public void Dispose() { }
    }
}

namespace DevExpress.Xpf.Printing
{
    using DevExpress.XtraReports;

    public static class PrintHelper
    {
        /// <summary>The report the last preview was asked for.</summary>
        public static IReport LastPreviewReport { get; private set; }

        /// <summary>Raised for each preview request (owner window, report).</summary>
        public static event Action<System.Windows.Window, IReport> PreviewRequested;

        public static void ShowRibbonPrintPreviewDialog(System.Windows.Window owner, IReport report)
        {
            LastPreviewReport = report;
            PreviewRequested?.Invoke(owner, report);
        }

    }
}

namespace DevExpress.Xpf.Reports.UserDesigner
{
    using DevExpress.XtraReports.UI;

    /// <summary>The designer window's view of itself, handed to a report storage.</summary>
    public interface IReportDesignerUI { }

    /// <summary>Turns a report into a stored layout and back.</summary>
    public interface IReportSerializer { }

    /// <summary>Gives the report being designed.</summary>
    public interface IReportProvider
    {
        XtraReport GetReport();
    }

    /// <summary>Where a report designer creates, opens, loads and saves its reports.</summary>
    public interface IReportStorage
    {
        bool CanCreateNew();
        XtraReport CreateNew();
        XtraReport CreateNewSubreport();
        bool CanOpen();
        string Open(IReportDesignerUI designer);
        XtraReport Load(string reportID, IReportSerializer designerReportSerializer);
        string Save(string reportID, IReportProvider reportProvider, bool saveAs, string reportTitle, IReportDesignerUI designer);
        string GetErrorMessage(Exception exception);
    }

    /// <summary>The report designer control (the stand-in has no design surface): it holds the opened report and the
    /// storage that its open/save goes through.</summary>
    public class ReportDesigner : System.Windows.Controls.Control, IReportDesignerUI, IReportProvider
    {
        public static readonly System.Windows.DependencyProperty ReportStorageProperty =
            System.Windows.DependencyProperty.Register(nameof(ReportStorage), typeof(IReportStorage), typeof(ReportDesigner));

        public IReportStorage ReportStorage { get => (IReportStorage)GetValue(ReportStorageProperty); set => SetValue(ReportStorageProperty, value); }
        public XtraReport Report { get; set; }
        public XtraReport GetReport() => Report;

        /// <summary>Opens <paramref name="report"/> as the designed document.</summary>
        public void OpenDocument(XtraReport report) => Report = report;
    }

    /// <summary>The designer's document commands; a subclass decides what New/Save/Open do.</summary>
    public class ReportDesignerCommands : DevExpress.Mvvm.BindableBase
    {
        protected virtual bool CanNewDocument() => true;
        protected virtual bool CanSaveDocument() => true;
        protected virtual void SaveDocument() { }
        protected virtual void OpenDocument() { }
    }
}

namespace DevExpress.Xpf.PdfViewer
{
    /// <summary>The PDF viewer control: holds the document (a stream, file path or byte array) in DocumentSource; the
    /// stand-in renders no pages.</summary>
    public class PdfViewerControl : System.Windows.Controls.Control
    {
        public static readonly System.Windows.DependencyProperty DocumentSourceProperty =
            System.Windows.DependencyProperty.Register(nameof(DocumentSource), typeof(object), typeof(PdfViewerControl));

        public object DocumentSource { get => GetValue(DocumentSourceProperty); set => SetValue(DocumentSourceProperty, value); }
    }
}
