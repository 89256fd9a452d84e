/*
 * Maps the licence server's JSON for one user, wrapped under "data", to KGUser with
 * Newtonsoft.Json and NSLizenz.Converter.Settings; the attributes carry the names and the e-mail
 * address.
 */
namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSUser
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// A user of the licence server (registration and "users/{id}").
    /// </summary>
    public class KGUser
    {
        [JsonProperty("data")]
        public KGUserData Data { get; set; }

        /// <summary>
        /// A null text is not caught here; it goes straight to JsonConvert.
        /// </summary>
        public static KGUser FromJson(string json) => JsonConvert.DeserializeObject<KGUser>(json, NSLizenz.Converter.Settings);
    }

    public class KGUserData
    {
        /// <summary>
        /// A missing "id" leaves Guid.Empty, as Guid is a value type.
        /// </summary>
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("attributes")]
        public UserAttributes Attributes { get; set; }
    }

    public class UserAttributes
    {
        [JsonProperty("fullName")]
        public string FullName { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }
}
