// Stand-in for the Viewgen framework: helpers, the XML -> XSLT -> PDF step and the document checks, written
// from the callers in the report plugins (PDF through PDFsharp, the plainest page of the transformed text).
using System.Collections;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Xsl;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Brirelio.Elm.Viewgen.Shared
{
    /// <summary>What Utils.XmlToPdf needs.</summary>
    public class XmlToPdfInfo
    {
        public ResourceResolver Resolver { get; set; }
        public string Xml { get; set; }
        /// <summary>File of the stylesheet; its folder is where relative includes and documents are found.</summary>
        public string XslPath { get; set; }
        /// <summary>Stylesheet parameters (null values are left out).</summary>
        public SortedList Arguments { get; set; }
        /// <summary>file name in TempDir -> resource name (or the path of a file to copy).</summary>
        public SortedList IncludedDocsList { get; set; }
        public string TempDir { get; set; }
    }

    public static class Utils
    {
        internal static readonly List<string> TempFiles = new List<string>();
        private static readonly Logger ConsoleLogger = new Logger(null, LogLevel.ALL);

        public static Logger GetLoggingObject(Logger logger)
        {
            return logger ?? ConsoleLogger;
        }

        public static string BackslashToSlash(string path)
        {
            return path?.Replace('\\', '/');
        }

        /// <summary>A folder path as the renderer takes it (forward slashes).</summary>
        public static string FilePathForFop21(string path)
        {
            return BackslashToSlash(path);
        }

        public static void TryToDeleteTempFiles()
        {
            lock (TempFiles)
            {
                foreach (string file in TempFiles)
                {
                    try { File.Delete(file); }
                    catch (Exception) { }
                }
                TempFiles.Clear();
            }
        }

        /// <summary>zlib-compresses data; level 0 stores, 1-5 compress fast, 6-9 smallest.</summary>
        public static byte[] Compress(byte[] data, int level)
        {
            var output = new MemoryStream();
            using (var zlib = new ZLibStream(output, level <= 0 ? CompressionLevel.NoCompression : level < 6 ? CompressionLevel.Fastest : CompressionLevel.SmallestSize))
                zlib.Write(data, 0, data.Length);
            return output.ToArray();
        }

        /// <summary>First descendant of node with this local name, or null.</summary>
        public static XmlNode GetNodeByNodeName(XmlNode node, string name)
        {
            return node?.SelectSingleNode(".//*[local-name()='" + name + "']");
        }

        public static XmlNode GetChildNodeByName(XmlNode node, string name)
        {
            return node?.SelectSingleNode("*[local-name()='" + name + "']");
        }

        public static XmlNodeList GetChildNodesByName(XmlNode node, string name)
        {
            return node.SelectNodes("*[local-name()='" + name + "']");
        }

        public static string GetTextContentOfNode(XmlNode node)
        {
            return node == null ? string.Empty : node.InnerText;
        }

        internal static string ReadResource(Assembly assembly, string name)
        {
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Puts the included documents into TempDir, transforms the XML with the stylesheet and writes the text it
        /// yields as PDF. Text with nothing in it gives "Produced PDF is probably empty!".
        /// </summary>
        public static void XmlToPdf(XmlToPdfInfo info, Stream outputStream, Logger logger)
        {
            Directory.CreateDirectory(info.TempDir);
            foreach (DictionaryEntry doc in info.IncludedDocsList ?? new SortedList())
            {
                string target = Path.Combine(info.TempDir, (string)doc.Key);
                using (Stream resource = info.Resolver?.GetManifestResourceStream((string)doc.Value))
                {
                    if (resource != null)
                        using (FileStream file = File.Create(target))
                            resource.CopyTo(file);
                    else if (File.Exists((string)doc.Value))
                        File.Copy((string)doc.Value, target, true);
                    else
                        continue;
                }
                TempFiles.Add(target);
            }

            var xslt = new XslCompiledTransform();
            xslt.Load(info.XslPath, new XsltSettings(true, false), new XmlUrlResolver());
            var arguments = new XsltArgumentList();
            foreach (DictionaryEntry arg in info.Arguments ?? new SortedList())
                if (arg.Value != null)
                    arguments.AddParam((string)arg.Key, string.Empty, arg.Value);

            var text = new StringWriter();
            using (XmlReader reader = XmlReader.Create(new StringReader(info.Xml)))
            using (XmlWriter writer = XmlWriter.Create(text, xslt.OutputSettings))
                xslt.Transform(reader, arguments, writer, new XmlUrlResolver());
            if (string.IsNullOrWhiteSpace(text.ToString()))
                throw new Exception("Produced PDF is probably empty!");
            GetLoggingObject(logger).WriteLine("PDF from " + Path.GetFileName(info.XslPath), LogLevel.ALL);
            TextPdf.Write(text.ToString(), outputStream);
        }
    }

    /// <summary>
    /// Plain A4 pages from text: a line "@page" starts a page, a line "# x" is a heading, a line "@image path" draws that
    /// image (JPEG/PNG, 200 pt wide), '\t' moves to the next column.
    /// Text is WinAnsi and the content streams are uncompressed, so the words can be found in the file.
    /// </summary>
    internal static class TextPdf
    {
        private const double Left = 40, Top = 50, Bottom = 800, LineHeight = 12, Column = 110;

        static TextPdf()
        {
            // Where the platform has no fonts (Linux), the fonts shipped with PDFsharp are used.
            if (GlobalFontSettings.FallbackFontResolver == null)
                GlobalFontSettings.FallbackFontResolver = new ShippedFontResolver();
        }

        public static void Write(string text, Stream output)
        {
            var document = new PdfDocument();
            document.Options.CompressContentStreams = false;
            var options = new XPdfFontOptions(PdfFontEncoding.WinAnsi);
            var font = new XFont("Arial", 9, XFontStyleEx.Regular, options);
            var heading = new XFont("Arial", 11, XFontStyleEx.Bold, options);

            foreach (string pageText in ("\n" + text.Replace("\r", "")).Split("\n@page\n"))
            {
                if (string.IsNullOrWhiteSpace(pageText))
                    continue;
                XGraphics g = NewPage(document);
                double y = Top;
                foreach (string line in pageText.Trim('\n').Split('\n'))
                {
                    if (y > Bottom)
                    {
                        g.Dispose();
                        g = NewPage(document);
                        y = Top;
                    }
                    if (line.StartsWith("@image ") && File.Exists(line.Substring(7)))
                    {
                        using (XImage image = XImage.FromFile(line.Substring(7)))
                        {
                            double height = 200 * image.PixelHeight / image.PixelWidth;
                            g.DrawImage(image, Left, y, 200, height);
                            y += height;
                        }
                    }
                    else if (line.StartsWith("# "))
                    {
                        y += LineHeight / 2;
                        g.DrawString(line.Substring(2), heading, XBrushes.Black, Left, y);
                        y += LineHeight / 2;
                    }
                    else
                    {
                        string[] cells = line.Split('\t');
                        for (int i = 0; i < cells.Length; i++)
                            g.DrawString(cells[i], font, XBrushes.Black, Left + i * Column, y);
                    }
                    y += LineHeight;
                }
                g.Dispose();
            }
            document.Save(output, false);
        }

        private static XGraphics NewPage(PdfDocument document)
        {
            PdfPage page = document.AddPage();
            page.Size = PdfSharp.PageSize.A4;
            return XGraphics.FromPdfPage(page);
        }

        private class ShippedFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo(bold ? "SegoeWPBold" : "SegoeWP");
            }

            public byte[] GetFont(string faceName)
            {
                return faceName == "SegoeWPBold" ? PdfSharp.WPFonts.FontDataHelper.SegoeWPBold : PdfSharp.WPFonts.FontDataHelper.SegoeWP;
            }
        }
    }

    public static class XmlValidator
    {
        /// <summary>Throws when the document holds no salary declaration (no Company element).</summary>
        public static void ValidateDocument(ViewgenDocument vd)
        {
            if (vd.DocumentElement == null || vd.GetCompany() == null)
                throw new XmlException("The document holds no salary declaration (Company element missing).");
        }
    }

    public class SignatureCheckerResult
    {
        public enum Status { CORRECT, BROKEN, NOT_COVERING_DATA, NO_SIGNATURE }

        public Status SignatureStatus { get; set; }
        /// <summary>Subject and issuer of the signing certificate (null when there is none).</summary>
        public string Subject { get; set; }
        public string Issuer { get; set; }
    }

    /// <summary>Checks the XML signature (ds:Signature) of a declaration and whether it covers the company data.</summary>
    public static class SignatureChecker
    {
        public static SignatureCheckerResult CheckSignature(ViewgenDocument vd)
        {
            var result = new SignatureCheckerResult { SignatureStatus = SignatureCheckerResult.Status.NO_SIGNATURE };
            var signatures = vd.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count == 0)
                return result;
            try
            {
                var signed = new SignedXml(vd);
                signed.LoadXml((XmlElement)signatures[0]);
                X509Certificate2 certificate = signed.KeyInfo.OfType<KeyInfoX509Data>()
                    .SelectMany(d => d.Certificates.Cast<X509Certificate2>()).FirstOrDefault();
                result.Subject = certificate?.Subject;
                result.Issuer = certificate?.Issuer;
                bool valid = certificate != null ? signed.CheckSignature(certificate, true) : signed.CheckSignature();
                if (!valid)
                    result.SignatureStatus = SignatureCheckerResult.Status.BROKEN;
                else
                    result.SignatureStatus = signed.SignedInfo.References.Cast<Reference>().Any(r => Covers(vd, r.Uri))
                        ? SignatureCheckerResult.Status.CORRECT
                        : SignatureCheckerResult.Status.NOT_COVERING_DATA;
            }
            catch (Exception)
            {
                result.SignatureStatus = SignatureCheckerResult.Status.BROKEN;
            }
            return result;
        }

        private static bool Covers(ViewgenDocument vd, string uri)
        {
            if (string.IsNullOrEmpty(uri))
                return true;
            string id = uri.TrimStart('#');
            XmlNode signedNode = vd.SelectSingleNode("//*[@Id='" + id + "' or @id='" + id + "' or @ID='" + id + "']");
            XmlElement company = vd.GetCompany();
            for (XmlNode n = company; n != null; n = n.ParentNode)
                if (n == signedNode)
                    return true;
            return false;
        }
    }
}
