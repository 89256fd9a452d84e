// Stand-in for the Viewgen framework: the report base class, written from the overrides and calls in the
// report plugins and the calls in GalneLor.Lohn (GenerateAsPdf(vd, reportInfo) returning a MemoryStream).
using System.Collections;
using System.Reflection;

namespace Brirelio.Elm.Viewgen.Shared
{
    public abstract class AbstractPlugin
    {
        public abstract Version GetSupportedVersion();

        public virtual string GetVersion()
        {
            return GetType().Assembly.GetName().Version?.ToString();
        }
    }

    /// <summary>Finds embedded resources in the assembly of a report and of its base classes.</summary>
    public class ResourceResolver
    {
        private readonly List<Assembly> assemblies = new List<Assembly>();

        public ResourceResolver(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (!assemblies.Contains(t.Assembly))
                    assemblies.Add(t.Assembly);
        }

        /// <summary>The resource stream, or null when no assembly holds it.</summary>
        public Stream GetManifestResourceStream(string name)
        {
            return assemblies.Select(a => a.GetManifestResourceStream(name)).FirstOrDefault(s => s != null);
        }
    }

    /// <summary>
    /// A report: the declaration is transformed by the plugin's stylesheet (BasePath() + ...) with the argument
    /// list, and the text it yields is written as PDF.
    /// </summary>
    public abstract class AbstractReport : AbstractPlugin
    {
        protected readonly ResourceResolver resolver;
        protected Logger logger;
        /// <summary>Files to delete at the start of the next generation.</summary>
        protected List<string> tempFiles = Utils.TempFiles;
        private ReportInfo currentReportInfo;

        protected AbstractReport()
        {
            resolver = new ResourceResolver(GetType());
        }

        public abstract string GetStylesheet();

        protected abstract string GetMessagesFileName();

        /// <summary>Resource prefix of this version's stylesheets, e.g. "Xsl.sd20200220".</summary>
        protected virtual string BasePath()
        {
            return "Xsl." + GetSupportedVersion();
        }

        /// <summary>The same place as BasePath() in path form.</summary>
        protected virtual string BasePathPdfNet5()
        {
            return "Xsl/" + GetSupportedVersion();
        }

        protected virtual SortedList AddToArgumentList(SortedList xsltArgumentList)
        {
            return xsltArgumentList;
        }

        /// <summary>Lets a report add to the common stylesheet (e.g. at the marker &lt;!--[include additional common]--&gt;).</summary>
        protected virtual string AddSpecialCommonXsl(string commonXslStr, string tempDir)
        {
            return commonXslStr;
        }

        /// <summary>Documents the stylesheet loads by name: file name -> resource name (or file path).</summary>
        protected virtual SortedList GetIncludedDocsList()
        {
            return new SortedList();
        }

        /// <summary>language, specimen and messagesFile (when the plugin ships its messages file), then the report's own.</summary>
        protected virtual SortedList GetBaseArgumentList(ViewgenDocument vd, ReportInfo reportInfo)
        {
            var args = new SortedList();
            args.Add("language", reportInfo.Language.ToString());
            args.Add("specimen", reportInfo.HasSpecimen.ToString().ToLower());
            string messages = BasePath() + ".reports." + GetMessagesFileName();
            using (Stream s = resolver.GetManifestResourceStream(messages))
                if (s != null)
                    args.Add("messagesFile", Utils.BackslashToSlash(CreateTemporaryFileFromResource(messages, reportInfo.TempDirectory)));
            return AddToArgumentList(args);
        }

        public virtual void GenerateAsPdf(ViewgenDocument vd, ReportInfo reportInfo, Stream outputStream)
        {
            Utils.TryToDeleteTempFiles();
            currentReportInfo = reportInfo;
            logger = reportInfo.Logger;
            Directory.CreateDirectory(reportInfo.TempDirectory);
            XmlDocumentToPDF(vd, GetBaseArgumentList(vd, reportInfo), outputStream);
        }

        /// <summary>The PDF in memory (OutputFilename is not used).</summary>
        public MemoryStream GenerateAsPdf(ViewgenDocument vd, ReportInfo reportInfo)
        {
            var stream = new MemoryStream();
            GenerateAsPdf(vd, reportInfo, stream);
            stream.Position = 0;
            return stream;
        }

        /// <summary>Writes the PDF to reportInfo.OutputFilename (nothing is written when generation fails).</summary>
        public virtual void GenerateAsFile(ViewgenDocument vd, ReportInfo reportInfo)
        {
            MemoryStream pdf = GenerateAsPdf(vd, reportInfo);
            string dir = Path.GetDirectoryName(reportInfo.OutputFilename);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllBytes(reportInfo.OutputFilename, pdf.ToArray());
        }

        protected virtual void XmlDocumentToPDF(ViewgenDocument vd, SortedList argumentList, Stream outputStream)
        {
            string tempDir = (currentReportInfo ?? new ReportInfo()).TempDirectory;
            Directory.CreateDirectory(tempDir);
            string common = AddSpecialCommonXsl(Utils.ReadResource(typeof(AbstractReport).Assembly, "common.xsl"), tempDir);
            string commonPath = Path.Combine(tempDir, "common.xsl");
            File.WriteAllText(commonPath, common);
            tempFiles.Add(commonPath);

            var pdfInfo = new XmlToPdfInfo
            {
                Resolver = resolver,
                Xml = vd.OuterXml,
                XslPath = CreateTemporaryFileFromResource(GetStylesheet(), tempDir),
                Arguments = argumentList,
                IncludedDocsList = GetIncludedDocsList(),
                TempDir = Utils.FilePathForFop21(Path.GetFullPath(tempDir))
            };
            Utils.XmlToPdf(pdfInfo, outputStream, logger);
        }

        /// <summary>Copies an embedded resource into dir (file named as the resource); returns its full path.</summary>
        protected string CreateTemporaryFileFromResource(string resourceName, string dir)
        {
            using (Stream resource = resolver.GetManifestResourceStream(resourceName))
            {
                if (resource == null)
                    throw new FileNotFoundException("Resource not found: " + resourceName);
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
                string path = Path.GetFullPath(Path.Combine(dir ?? string.Empty, resourceName));
                using (FileStream file = File.Create(path))
                    resource.CopyTo(file);
                tempFiles.Add(path);
                return path;
            }
        }

        protected void PrintException(Exception e)
        {
            Utils.GetLoggingObject(logger).WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }
}
