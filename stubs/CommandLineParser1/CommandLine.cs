// Stand-in for the 1.x-style CommandLine API (CommandLineParser, OptionAttribute with string short names,
// HelpText.AddOptions), written from the callers in the Viewgen plugins and the Viewgen stand-in.
using System.Reflection;
using System.Text;

namespace CommandLine
{
    /// <summary>Marks a field or property of an options object as a command line option.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OptionAttribute : Attribute
    {
        public OptionAttribute(string shortName, string longName)
        {
            ShortName = shortName;
            LongName = longName;
        }

        public string ShortName { get; }
        public string LongName { get; }
        public bool Required { get; set; }
        public string HelpText { get; set; }
    }

    /// <summary>Fills the option fields of an options object from the arguments.</summary>
    public class CommandLineParser
    {
        /// <summary>
        /// "-x value" / "--long value"; a bool option takes no value. False on an unknown option,
        /// a missing or unconvertible value, or a required option not given.
        /// </summary>
        public bool ParseArguments(string[] args, object options)
        {
            var members = OptionMembers(options.GetType());
            var seen = new HashSet<MemberInfo>();
            for (int i = 0; i < (args?.Length ?? 0); i++)
            {
                string a = args[i];
                var m = members.FirstOrDefault(o =>
                    (o.Option.ShortName != null && a == "-" + o.Option.ShortName) ||
                    (o.Option.LongName != null && a == "--" + o.Option.LongName));
                if (m.Member == null) return false;
                Type t = MemberType(m.Member);
                object value;
                if (t == typeof(bool)) value = true;
                else
                {
                    if (++i >= args.Length) return false;
                    try
                    {
                        value = t.IsEnum ? Enum.Parse(t, args[i], true)
                            : Convert.ChangeType(args[i], Nullable.GetUnderlyingType(t) ?? t, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (Exception) { return false; }
                }
                if (m.Member is FieldInfo f) f.SetValue(options, value);
                else ((PropertyInfo)m.Member).SetValue(options, value);
                seen.Add(m.Member);
            }
            return members.All(o => !o.Option.Required || seen.Contains(o.Member));
        }

        internal static List<(MemberInfo Member, OptionAttribute Option)> OptionMembers(Type type) =>
            type.GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m is FieldInfo || m is PropertyInfo)
                .Select(m => (m, m.GetCustomAttribute<OptionAttribute>(true)))
                .Where(p => p.Item2 != null).ToList();

        private static Type MemberType(MemberInfo m) => m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
    }
}

namespace CommandLine.Text
{
    /// <summary>Usage text: a heading and one line per option.</summary>
    public class HelpText
    {
        private readonly StringBuilder text = new StringBuilder();

        public HelpText(string heading)
        {
            text.AppendLine(heading);
        }

        public void AddOptions(object options)
        {
            foreach (var (_, o) in CommandLineParser.OptionMembers(options.GetType()))
            {
                string names = string.Join(", ", new[] { o.ShortName == null ? null : "-" + o.ShortName, o.LongName == null ? null : "--" + o.LongName }.Where(n => n != null));
                text.AppendLine("  " + names + (o.Required ? " (required)" : "") + "\t" + o.HelpText);
            }
        }

        public override string ToString() => text.ToString();

        public static implicit operator string(HelpText help) => help?.ToString();
    }
}
