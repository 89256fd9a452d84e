namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSValidateKeyMeta
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// The "meta" part of the answer to "licenses/actions/validate-key": whether the key is valid
    /// for this fingerprint, and the reason as a constant (VALID, NOT_FOUND, EXPIRED ...).
    /// </summary>
    public class KGValidateKeyMeta
    {
        [JsonProperty("meta")]
        public ValidateKeyMeta Meta { get; set; }

        public static KGValidateKeyMeta FromJson(string json) => JsonConvert.DeserializeObject<KGValidateKeyMeta>(json, NSLizenz.Converter.Settings);
    }

    public class ValidateKeyMeta
    {
        [JsonProperty("ts")]
        public DateTimeOffset? Ts { get; set; }

        [JsonProperty("valid")]
        public bool Valid { get; set; }

        [JsonProperty("detail")]
        public string Detail { get; set; }

        [JsonProperty("constant")]
        public string Constant { get; set; }
    }
}
