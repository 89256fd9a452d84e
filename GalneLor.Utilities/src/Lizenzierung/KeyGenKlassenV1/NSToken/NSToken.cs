namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSToken
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Answer of the licence server to "tokens" (login): the user token and the user it belongs to.
    /// </summary>
    public class KGToken
    {
        [JsonProperty("data")]
        public KGTokenData Data { get; set; }

        public static KGToken FromJson(string json) => JsonConvert.DeserializeObject<KGToken>(json, NSLizenz.Converter.Settings);
    }

    public class KGTokenData
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("attributes")]
        public TokenAttributes Attributes { get; set; }

        [JsonProperty("relationships")]
        public TokenRelationships Relationships { get; set; }
    }

    public class TokenAttributes
    {
        [JsonProperty("kind")]
        public string Kind { get; set; }

        /// <summary>The bearer token sent with every later call.</summary>
        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("expiry")]
        public DateTimeOffset? Expiry { get; set; }
    }

    public class TokenRelationships
    {
        /// <summary>The user the token was issued to.</summary>
        [JsonProperty("bearer")]
        public TokenBearer Bearer { get; set; }
    }

    public class TokenBearer
    {
        [JsonProperty("data")]
        public TokenBearerData Data { get; set; }
    }

    public class TokenBearerData
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public Guid? Id { get; set; }
    }
}
