/*
 * Maps a single license response onto KGLizenz and a license list onto KGLizenzen, both through
 * Newtonsoft.Json with this namespace's Converter settings. Each item holds an id and type, a self
 * link, and attributes with the license flags, limits, dates and a metadata block of strings. It
 * also holds relationships that point to related records by link and id. FromJson parses, and the
 * Serialize extension writes a KGLizenz back out with the same settings.
 */
namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSLizenz
{
    using System;
    using System.Collections.Generic;

    using System.Globalization;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class KGLizenz
    {
        [JsonProperty("data")]
        public KGLizenzData Data { get; set; }
        public static KGLizenz FromJson(string json) => JsonConvert.DeserializeObject<KGLizenz>(json, Converter.Settings);
    }
    /// <summary>
    /// Id is typed Guid, so an id in the JSON that is not a GUID makes deserialization throw.
    /// </summary>
    public class KGLizenzData
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("links")]
        public DataLinks Links { get; set; }

        [JsonProperty("attributes")]
        public Attributes Attributes { get; set; }

        [JsonProperty("relationships")]
        public Relationships Relationships { get; set; }
    }

    public class Attributes
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("key")]
        public string Key { get; set; }

        /// <summary>
        /// Expiry is nullable, so a null or missing expiry reads as null. Created and Updated are
        /// not nullable and stay at their default value when missing.
        /// </summary>
        [JsonProperty("expiry")]
        public DateTimeOffset? Expiry { get; set; }

        [JsonProperty("uses")]
        public long Uses { get; set; }

        [JsonProperty("protected")]
        public bool Protected { get; set; }

        [JsonProperty("suspended")]
        public bool Suspended { get; set; }

        /// <summary>
        /// This is typed object, so the value has no fixed type: primitives arrive as .NET values,
        /// and objects or arrays arrive as JSON tokens. The same holds for MaxUses, LastCheckIn and
        /// NextCheckIn.
        /// </summary>
        [JsonProperty("scheme")]
        public object Scheme { get; set; }

        [JsonProperty("encrypted")]
        public bool Encrypted { get; set; }

        [JsonProperty("floating")]
        public bool Floating { get; set; }

        [JsonProperty("concurrent")]
        public bool Concurrent { get; set; }

        [JsonProperty("strict")]
        public bool Strict { get; set; }

        /// <summary>
        /// This is a plain long, so a missing maxMachines reads as 0 and cannot be told apart from
        /// an explicit 0.
        /// </summary>
        [JsonProperty("maxMachines")]
        public long MaxMachines { get; set; }

        [JsonProperty("maxUses")]
        public object MaxUses { get; set; }

        [JsonProperty("requireCheckIn")]
        public bool RequireCheckIn { get; set; }

        [JsonProperty("lastCheckIn")]
        public object LastCheckIn { get; set; }

        [JsonProperty("nextCheckIn")]
        public object NextCheckIn { get; set; }

        [JsonProperty("metadata")]
        public Metadata Metadata { get; set; }

        [JsonProperty("created")]
        public DateTimeOffset Created { get; set; }

        [JsonProperty("updated")]
        public DateTimeOffset Updated { get; set; }
    }

    /// <summary>
    /// Every metadata value is a string, so a number sent here is converted to its text.
    /// </summary>
    public class Metadata
    {
        [JsonProperty("lohn")]
        public string Lohn { get; set; }

        [JsonProperty("scan")]
        public string Scan { get; set; }

        [JsonProperty("debitoren")]
        public string Debitoren { get; set; }

        [JsonProperty("kreditoren")]
        public string Kreditoren { get; set; }

        [JsonProperty("buchhaltung")]
        public string Buchhaltung { get; set; }

        [JsonProperty("fakturierung")]
        public string Fakturierung { get; set; }

        [JsonProperty("kontenabgleich")]
        public string Kontenabgleich { get; set; }


        [JsonProperty("lizenzTyp")]
        public string LizenzTyp { get; set; }

        [JsonProperty("programmTyp")]
        public string ProgrammTyp { get; set; }

        [JsonProperty("prodCodeOld")]
        public string ProdCodeOld { get; set; }

        [JsonProperty("adresseLizenznehmer")]
        public string AdresseLizenznehmer { get; set; }

        [JsonProperty("adresseAnsprechpartner")]
        public string AdresseAnsprechpartner { get; set; }
    }
    public class DataLinks
    {
        [JsonProperty("self")]
        public string Self { get; set; }
    }

    /// <summary>
    /// product, policy and user reuse the Account shape of a link plus a type and id, while
    /// machines carries a count instead of data.
    /// </summary>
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
        public Meta Meta { get; set; }
    }

    public class Meta
    {
        [JsonProperty("count")]
        public long Count { get; set; }
    }
    public class Tokens
    {
        [JsonProperty("links")]
        public AccountLinks Links { get; set; }
    }
    /// <summary>
    /// Dates are written through the ISO converter. Null members are written too, since the
    /// settings do not skip them.
    /// </summary>
    public static class Serialize
    {
        public static string ToJson(this KGLizenz self) => JsonConvert.SerializeObject(self, Converter.Settings);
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

    /// <summary>
    /// Wraps a list response whose data key is an array of the same items that KGLizenz holds one
    /// of.
    /// </summary>
    public class KGLizenzen
    {
        [JsonProperty("data")]
        public List<KGLizenzData> ListLizenzen;
        public KGLizenzen()
        {
            // The list starts empty, so ListLizenzen is not null when the JSON has no data key.
            // Newtonsoft fills this existing list rather than replacing it.
            ListLizenzen = new List<KGLizenzData>();
        }

        public static KGLizenzen FromJson(string json) => JsonConvert.DeserializeObject<KGLizenzen>(json, Converter.Settings);
    }
}
