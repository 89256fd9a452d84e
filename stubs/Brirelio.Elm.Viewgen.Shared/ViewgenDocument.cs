// Stand-in for the Viewgen framework: the salary declaration document, written from the callers in the
// report plugins and in GalneLor.Lohn.
using System.Xml;

namespace Brirelio.Elm.Viewgen.Shared
{
    /// <summary>A loaded salary declaration (any envelope) with helpers to reach company and persons.</summary>
    public class ViewgenDocument : XmlDocument
    {
        private readonly string filename;

        public ViewgenDocument(TextReader reader) : this(reader, null)
        {
        }

        public ViewgenDocument(TextReader reader, string filename)
        {
            this.filename = filename;
            PreserveWhitespace = true;
            Load(reader);
        }

        public ViewgenDocument(Stream stream, string filename)
        {
            this.filename = filename;
            PreserveWhitespace = true;
            Load(stream);
        }

        /// <summary>The standard version, from the namespace the Company element stands in.</summary>
        public Version GetVersion
        {
            get
            {
                foreach (Version v in new[] { Version.sd20200220, Version.sd20130514 })
                    if (GetElementsByTagName("Company", VersionUtils.GetSalaryDeclarationNS(v)).Count > 0)
                        return v;
                return Version.basis;
            }
        }

        public XmlElement GetCompany()
        {
            string ns = VersionUtils.GetSalaryDeclarationNS(GetVersion);
            return (XmlElement)(ns.Length > 0 ? GetElementsByTagName("Company", ns)[0] : SelectSingleNode("//*[local-name()='Company']"));
        }

        /// <summary>The Person elements of the company's Staff, in document order.</summary>
        public XmlNodeList GetPersons()
        {
            XmlElement company = GetCompany();
            return company == null
                ? SelectNodes("/*[false()]")
                : company.SelectNodes("*[local-name()='Staff']/*[local-name()='Person']");
        }

        public int GetNumberOfPersons()
        {
            return GetPersons().Count;
        }

        public XmlReader GetXmlReader()
        {
            return new XmlNodeReader(this);
        }

        public string GetFilename()
        {
            return filename;
        }

        /// <summary>Prefixes sd40/sdc40 (20130514) and sd50/sdc50 (20200220) for XPath queries.</summary>
        public XmlNamespaceManager GetXmlNamespaceManager()
        {
            var manager = new XmlNamespaceManager(NameTable);
            manager.AddNamespace("sd40", VersionUtils.GetSalaryDeclarationNS(Version.sd20130514));
            manager.AddNamespace("sdc40", "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer");
            manager.AddNamespace("sd50", VersionUtils.GetSalaryDeclarationNS(Version.sd20200220));
            manager.AddNamespace("sdc50", "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer");
            return manager;
        }

        /// <summary>XPath over the document with the prefixes of GetXmlNamespaceManager.</summary>
        public new XmlNodeList SelectNodes(string xpath)
        {
            return SelectNodes(xpath, GetXmlNamespaceManager());
        }
    }
}
