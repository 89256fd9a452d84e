using Newtonsoft.Json;

namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1
{
    public partial class NSMaschine
    {
        /// <summary>
        /// The scope a machine call is bound to (sent under "meta" by Deactivate): the machine's
        /// fingerprint.
        /// </summary>
        public partial class Scope
        {
            [JsonProperty("fingerprint", NullValueHandling = NullValueHandling.Ignore)]
            public string Fingerprint { get; set; }
        }
    }
}
