/*
 * Reads one page of a license list. The data array becomes NSLizenz.KGLizenzData items, and links
 * becomes KGLizenzLinks with self, prev, next, first and last entries plus a pages and count meta.
 * KGLizenzenPage.FromJson and this namespace's ToJson both use NSLizenz.Converter.Settings, so
 * dates and metadata keys behave as they do for single licenses.
 */
namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSLizenzPage
{
    using System;
    using System.Collections.Generic;

    using System.Globalization;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSLizenz;


    public class DataLinks
    {
        [JsonProperty("self")]
        public string Self { get; set; }
    }
    public class Relationships
    {
        [JsonProperty("account")]
        public Account Account { get; set; }

        [JsonProperty("product")]
        public Account Product { get; set; }

        [JsonProperty("policy")]
        public Account Policy { get; set; }

        [JsonProperty("user")]
        public Account User { get; set; }

        [JsonProperty("machines")]
        public Machines Machines { get; set; }

        [JsonProperty("tokens")]
        public Tokens Tokens { get; set; }
    }

    public class Account
    {
        [JsonProperty("links")]
        public AccountLinks Links { get; set; }

        [JsonProperty("data")]
        public AccountData Data { get; set; }
    }

    public class AccountData
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public Guid Id { get; set; }
    }

    public class AccountLinks
    {
        [JsonProperty("related")]
        public string Related { get; set; }
    }

    public class Machines
    {
        [JsonProperty("links")]
        public AccountLinks Links { get; set; }

        [JsonProperty("meta")]
        public MachinesMeta Meta { get; set; }
    }

    public class MachinesMeta
    {
        [JsonProperty("count")]
        public long Count { get; set; }
    }

    public class Tokens
    {
        [JsonProperty("links")]
        public AccountLinks Links { get; set; }
    }

    public class KGLizenzLinks
    {
        [JsonProperty("self")]
        public string Self { get; set; }

        /// <summary>
        /// Prev is typed object, unlike the string links beside it, so any JSON value is taken as
        /// it is.
        /// </summary>
        [JsonProperty("prev")]
        public object Prev { get; set; }

        [JsonProperty("next")]
        public string Next { get; set; }

        [JsonProperty("first")]
        public string First { get; set; }

        [JsonProperty("last")]
        public string Last { get; set; }

        [JsonProperty("meta")]
        public LinksMeta Meta { get; set; }
    }

    public class LinksMeta
    {
        /// <summary>
        /// Pages and count are plain longs and read as 0 when the meta block lacks them.
        /// </summary>
        [JsonProperty("pages")]
        public long Pages { get; set; }

        [JsonProperty("count")]
        public long Count { get; set; }
    }
    public static class Serialize
    {
        /// <summary>
        /// This extends KGLizenz, not KGLizenzenPage, and gives the same output as the NSLizenz
        /// extension of the same name.
        /// </summary>
        public static string ToJson(this KGLizenz self) => JsonConvert.SerializeObject(self, NSLizenz.Converter.Settings);
    }

    internal static class Converter
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal }
            },
        };
    }
    public class KGLizenzenPage
    {
        /// <summary>
        /// ListLizenzenPage is a field rather than a property. Its element type is the NSLizenz
        /// item, so single and paged responses share one item model.
        /// </summary>
        [JsonProperty("data")]
        public List<KGLizenzData> ListLizenzenPage;

        [JsonProperty("links")]
        public KGLizenzLinks LizenzLinks { get; set; }
        /// <summary>
        /// Both members start non-null. A page without data leaves an empty list, and a page
        /// without links leaves a KGLizenzLinks whose strings and Meta are null.
        /// </summary>
        public KGLizenzenPage()
        {
            ListLizenzenPage = new List<KGLizenzData>();
            LizenzLinks = new KGLizenzLinks();
        }
        /// <summary>
        /// Parses with the NSLizenz settings, the same ones the single license parser uses.
        /// </summary>
        public static KGLizenzenPage FromJson(string json) => JsonConvert.DeserializeObject<KGLizenzenPage>(json, NSLizenz.Converter.Settings);
    }
}
