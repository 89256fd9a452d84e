/*
 * Maps the licence server's JSON about machines to classes through Newtonsoft.Json. KGMaschine
 * wraps one machine under "data", KGMaschinen holds a list of machines, and KGMaschinenPage holds
 * a list plus paging links. All three contain the same KGMaschineData record, whose attributes
 * carry the fingerprint, names, metadata and dates, and each FromJson reads with
 * NSLizenz.Converter.Settings. The list types create their lists in the constructor, so an answer
 * without a "data" key gives an empty list rather than null.
 */
namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSMaschinePage
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// A machine activated on a licence: one record ("machines/{id}", activation answer).
    /// </summary>
    public class KGMaschine
    {
        [JsonProperty("data")]
        public KGMaschineData Data { get; set; }

        /// <summary>
        /// The text goes straight to JsonConvert, without the empty-text check that the module
        /// grants' FromJson has.
        /// </summary>
        public static KGMaschine FromJson(string json) => JsonConvert.DeserializeObject<KGMaschine>(json, NSLizenz.Converter.Settings);
    }

    public class KGMaschineData
    {
        /// <summary>
        /// A missing "id" leaves Guid.Empty, since Guid is a value type.
        /// </summary>
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("attributes")]
        public MaschineAttributes Attributes { get; set; }
    }

    /// <summary>The attributes of a machine as the server returns them (those sent by NSMaschine.Attributes, plus its dates).</summary>
    public class MaschineAttributes
    {
        [JsonProperty("fingerprint")]
        public string Fingerprint { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonProperty("hostname")]
        public string Hostname { get; set; }

        [JsonProperty("metadata")]
        public NSMaschine.Metadata Metadata { get; set; }

        /// <summary>
        /// Nullable, so a missing or null date stays null.
        /// </summary>
        [JsonProperty("created")]
        public DateTimeOffset? Created { get; set; }

        [JsonProperty("updated")]
        public DateTimeOffset? Updated { get; set; }
    }

    /// <summary>A list of machines ("machines").</summary>
    public class KGMaschinen
    {
        [JsonProperty("data")]
        public List<KGMaschineData> ListMaschine;

        public KGMaschinen()
        {
            ListMaschine = new List<KGMaschineData>();
        }

        public static KGMaschinen FromJson(string json) => JsonConvert.DeserializeObject<KGMaschinen>(json, NSLizenz.Converter.Settings);
    }

    /// <summary>One page of machines plus the links to the other pages.</summary>
    public class KGMaschinenPage
    {
        [JsonProperty("data")]
        public List<KGMaschineData> ListMaschinenPage;

        [JsonProperty("links")]
        public NSLizenzPage.KGLizenzLinks MaschineLinks { get; set; }

        public KGMaschinenPage()
        {
            ListMaschinenPage = new List<KGMaschineData>();
            // Created up front, so code that reads the links needs no null check when the answer
            // has no "links" key.
            MaschineLinks = new NSLizenzPage.KGLizenzLinks();
        }

        public static KGMaschinenPage FromJson(string json) => JsonConvert.DeserializeObject<KGMaschinenPage>(json, NSLizenz.Converter.Settings);
    }
}
