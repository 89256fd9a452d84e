/*
 * Maps an error response onto KGError: an errors array whose entries carry a title, detail, code
 * and source pointer. FromJson reads it and the ToJson extension writes it.
 */
namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSError
{
    using System;

    using System.Globalization;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;



    public class KGError
    {
        [JsonProperty("errors")]
        public Error[] Errors { get; set; }

        public static KGError FromJson(string json) => JsonConvert.DeserializeObject<KGError>(json, Converter.Settings);
    }
    public class Error
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("detail")]
        public string Detail { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("source")]
        public Source Source { get; set; }
    }

    public class Source
    {
        [JsonProperty("pointer")]
        public string Pointer { get; set; }
    }
    public static class Serialize
    {
        public static string ToJson(this KGError self) => JsonConvert.SerializeObject(self, Converter.Settings);
    }

    internal static class Converter
    {
        /// <summary>
        /// Both directions use these settings. Properties starting with $ are not read as metadata,
        /// strings are not turned into dates on their own, and the ISO converter treats date
        /// strings without an offset as UTC.
        /// </summary>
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
}
