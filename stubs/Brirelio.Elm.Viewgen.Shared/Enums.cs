// Stand-in for the Viewgen framework (Brirelio.Elm.Viewgen.Shared): versions, languages and the small enums,
// written from the callers in the report plugins and in GalneLor.Lohn.
using System.Reflection;

namespace Brirelio.Elm.Viewgen.Shared
{
    /// <summary>Versions of the salary declaration standard a plugin supports.</summary>
    public enum Version
    {
        basis,
        ELM22,
        ELM30,
        sd20130514,
        sd20200220
    }

    public static class VersionUtils
    {
        private const string SdNs = "http://www.brirelio.ch/schema/sd/{0}/SalaryDeclaration";

        /// <summary>The SalaryDeclaration namespace of a version; empty for the older, unnamed ones.</summary>
        public static string GetSalaryDeclarationNS(Version version)
        {
            switch (version)
            {
                case Version.sd20130514: return string.Format(SdNs, "20130514");
                case Version.sd20200220: return string.Format(SdNs, "20200220");
                default: return string.Empty;
            }
        }
    }

    public enum Language { de, fr, it, en }

    /// <summary>Where the address stands on the salary certificate.</summary>
    public enum Alignment { Left, Right, ADDRESSFRAME_NEW }

    public enum LogLevel { BASIC, Info, ALL }

    /// <summary>Which canton language file the salary certificate uses (resource CantonLangMap-&lt;value&gt;.xml).</summary>
    public enum CantonLanguageMapping
    {
        [StringValue("de")] GERMAN,
        [StringValue("all-de")] GERMAN_ALL,
        [StringValue("fr")] FRENCH,
        [StringValue("all-fr")] FRENCH_ALL,
        [StringValue("all-it")] ITALIAN_ALL,
        [StringValue("all-en")] ENGLISH_ALL
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }

    public static class StringEnum
    {
        /// <summary>The [StringValue] of an enum member, else its name.</summary>
        public static string GetStringValue(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<StringValueAttribute>()?.Value ?? value.ToString();
        }
    }

    /// <summary>Writes messages to a log file, or to the console when no file is given.</summary>
    public class Logger
    {
        private readonly string path;
        private readonly LogLevel level;

        public Logger(string path, LogLevel level)
        {
            this.path = path;
            this.level = level;
        }

        public void WriteLine(string message)
        {
            WriteLine(message, LogLevel.BASIC);
        }

        public void WriteLine(string message, LogLevel messageLevel)
        {
            if (messageLevel > level)
                return;
            if (string.IsNullOrEmpty(path))
                Console.WriteLine(message);
            else
                File.AppendAllText(path, message + Environment.NewLine);
        }
    }
}
