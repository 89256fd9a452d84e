// Stand-in for DevExpress XtraReports (DevExpress.XtraReports.UI / .Parameters) and DevExpress.Xpf.Printing.PrintHelper,
// written from the callers: a report keeps its data source, data member and parameters, and its "layout" is an XML
// file of those (name, data member, parameters). No layout rendering: the preview call only records the report; the PDF
// export writes the report's rows (their values, a row's lists as lines: an item's values with its member objects', the
// items of its lists below) as plain A4 text pages with PDFsharp, a line's cells in columns of 110 pt that wrap onto
// further lines at the right margin; a text's line breaks start further lines.
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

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

        /// <summary>The report's rows as a plain PDF file.</summary>
        public void ExportToPdf(string path)
        {
            using FileStream stream = File.Create(path);
            ExportToPdf(stream);
        }

        /// <summary>The report's rows as a plain PDF: a page per row of the data source (through DataMember) with its
        /// values, each list of a row as a line per item.</summary>
        public void ExportToPdf(Stream stream) => ReportPdf.Write(this, stream);

        public void Dispose() { }
    }

    internal static class ReportPdf
    {
        private const double Left = 40, Right = 555, Top = 50, Bottom = 800, LineHeight = 12, Column = 110, Gap = 6;

        static ReportPdf()
        {
            // Where the platform has no fonts (Linux), the fonts shipped with PDFsharp are used.
            if (GlobalFontSettings.FallbackFontResolver == null)
                GlobalFontSettings.FallbackFontResolver = new ShippedFontResolver();
        }

        public static void Write(XtraReport report, Stream output)
        {
            var document = new PdfDocument();
            document.Options.CompressContentStreams = false;
            var options = new XPdfFontOptions(PdfFontEncoding.WinAnsi);
            var font = new XFont("Arial", 9, XFontStyleEx.Regular, options);
            var heading = new XFont("Arial", 11, XFontStyleEx.Bold, options);
            foreach (object row in Rows(report))
            {
                XGraphics g = NewPage(document);
                double y = Top;
                foreach ((bool isHeading, string[] cells) in Lines(report.Name, row))
                {
                    XFont lineFont = isHeading ? heading : font;
                    double x = Left;
                    foreach (string text in cells)
                    {
                        double? start = null;
                        foreach (string textLine in text.Split('\n'))
                        {
                            // A line break of the text: its next line goes below, where the text began.
                            if (start != null)
                            {
                                x = start.Value;
                                y += LineHeight;
                            }
                            foreach (string cell in Fitted(g, textLine.TrimEnd('\r'), lineFont))
                            {
                                // A cell that would cross the right margin goes onto a further line; each takes whole columns.
                                double width = g.MeasureString(cell, lineFont).Width;
                                if (x > Left && x + width > Right)
                                {
                                    x = Left;
                                    y += LineHeight;
                                }
                                if (y > Bottom)
                                {
                                    g.Dispose();
                                    g = NewPage(document);
                                    y = Top;
                                }
                                start ??= x;
                                g.DrawString(cell, lineFont, XBrushes.Black, x, y);
                                x += Math.Ceiling((width + Gap) / Column) * Column;
                            }
                        }
                    }
                    y += isHeading ? LineHeight * 1.5 : LineHeight;
                }
                g.Dispose();
            }
            if (document.PageCount == 0)
                NewPage(document).Dispose();
            document.Save(output, false);
        }

        private static IEnumerable<object> Rows(XtraReport report)
        {
            foreach (object source in Items(report.DataSource))
            {
                object rows = source;
                foreach (string part in (report.DataMember ?? string.Empty).Split('.', StringSplitOptions.RemoveEmptyEntries))
                {
                    PropertyInfo property = rows?.GetType().GetProperty(part);
                    rows = property == null ? rows : property.GetValue(rows);
                }
                foreach (object row in Items(rows))
                    yield return row;
            }
        }

        private static IEnumerable<(bool, string[])> Lines(string title, object row)
        {
            yield return (true, new[] { title ?? string.Empty });
            List<PropertyInfo> lists = new List<PropertyInfo>();
            foreach (PropertyInfo property in Properties(row))
            {
                object value = property.GetValue(row);
                if (IsScalar(property.PropertyType))
                    yield return (false, new[] { property.Name, Text(value) });
                else if (value is IEnumerable)
                    lists.Add(property);
                else if (value != null)
                    foreach (PropertyInfo inner in Properties(value).Where(p => IsScalar(p.PropertyType)))
                        yield return (false, new[] { property.Name + "." + inner.Name, Text(inner.GetValue(value)) });
            }
            foreach (PropertyInfo list in lists)
            {
                yield return (true, new[] { list.Name });
                foreach (object item in Items(list.GetValue(row)))
                    foreach ((bool, string[]) line in ItemLines(item))
                        yield return line;
            }
        }

        /// <summary>A list item as one line of its values, its member objects' values as the row's; the items of its
        /// own lists follow as further lines.</summary>
        private static IEnumerable<(bool, string[])> ItemLines(object item)
        {
            if (IsScalar(item.GetType()))
            {
                yield return (false, new[] { Text(item) });
                yield break;
            }
            List<string> cells = new List<string>();
            List<object> lists = new List<object>();
            foreach (PropertyInfo property in Properties(item))
            {
                object value = property.GetValue(item);
                if (IsScalar(property.PropertyType))
                    cells.Add(Text(value));
                else if (value is IEnumerable)
                    lists.Add(value);
                else if (value != null)
                    cells.AddRange(Properties(value).Where(p => IsScalar(p.PropertyType)).Select(p => Text(p.GetValue(value))));
            }
            yield return (false, cells.ToArray());
            foreach (object inner in lists.SelectMany(Items))
                foreach ((bool, string[]) line in ItemLines(inner))
                    yield return line;
        }

        /// <summary>The text in pieces that each fit between the margins: broken after a space, else within a word.</summary>
        private static IEnumerable<string> Fitted(XGraphics g, string text, XFont font)
        {
            while (text.Length > 1 && g.MeasureString(text, font).Width > Right - Left)
            {
                int end = text.Length - 1;
                while (end > 1 && g.MeasureString(text[..end], font).Width > Right - Left) end--;
                int space = text.LastIndexOf(' ', end - 1);
                if (space > 0) end = space + 1;
                yield return text[..end].TrimEnd();
                text = text[end..];
            }
            yield return text;
        }

        private static IEnumerable<object> Items(object value) =>
            value == null ? Enumerable.Empty<object>() : value is IEnumerable items && value is not string ? items.Cast<object>().Where(i => i != null) : new[] { value };

        private static IEnumerable<PropertyInfo> Properties(object value) =>
            value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.PropertyType != typeof(byte[]));

        private static bool IsScalar(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
        }

        private static string Text(object value) => value switch
        {
            null => string.Empty,
            DateTime date => date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture),
            decimal or double or float => Convert.ToDecimal(value).ToString("0.00", CultureInfo.InvariantCulture),
            IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString(),
        };

        private static XGraphics NewPage(PdfDocument document)
        {
            PdfPage page = document.AddPage();
            page.Size = PdfSharp.PageSize.A4;
            return XGraphics.FromPdfPage(page);
        }

        private class ShippedFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo(bold ? "SegoeWPBold" : "SegoeWP");

            public byte[] GetFont(string faceName) => faceName == "SegoeWPBold" ? PdfSharp.WPFonts.FontDataHelper.SegoeWPBold : PdfSharp.WPFonts.FontDataHelper.SegoeWP;
        }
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
