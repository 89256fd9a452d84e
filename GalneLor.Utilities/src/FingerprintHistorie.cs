/*
 * Holds one fingerprint-history entry, which Newtonsoft.Json writes under the short keys fp and
 * ed.
 */
using Newtonsoft.Json;

namespace GalneLor.Utilities
{
    public class FingerprintHistorie
    {
        #region Propertys

        [JsonProperty("fp")]
        public string Fingerprint { get; set; }

        [JsonProperty("ed")]
        public string Erstelldatum { get; set; }

        #endregion

    }
}
