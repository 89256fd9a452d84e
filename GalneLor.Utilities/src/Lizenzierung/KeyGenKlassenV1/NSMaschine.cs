/*
 * Groups the Newtonsoft.Json shapes for machine data: nested data/attributes and meta/scope
 * bodies, a machine Attributes record and its Metadata. The activation view model fills an
 * Attributes object, including its Metadata, and passes it to KGTools.Activate_Machine.
 * NullValueHandling.Ignore leaves a null member out of the serialized output. Members without it
 * write null explicitly, and non-nullable bools are always written.
 */
using Newtonsoft.Json;
using System;

namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1
{
    public partial class NSMaschine
    {
        /// <summary>
        /// Wraps a type string and an attributes object under "data"; each is left out when null.
        /// </summary>
        public class CheckIn
        {
            [JsonProperty("data")]
            public CheckInData Data { get; set; }

            public partial class CheckInData
            {
                [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
                public string Type { get; set; }

                [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
                public CheckInAttributes Attributes { get; set; }
            }

            public partial class CheckInAttributes
            {
                /// <summary>
                /// No Ignore setting here, so a null fingerprint is written as "fingerprint": null
                /// instead of being left out.
                /// </summary>
                [JsonProperty("fingerprint")]
                public string Fingerprint { get; set; }

                /// <summary>
                /// Nullable, so the key is left out when no expiry is set.
                /// </summary>
                [JsonProperty("expires", NullValueHandling = NullValueHandling.Ignore)]
                public DateTimeOffset? Expires { get; set; }
            }
        }

        public class Checkout
        {
            [JsonProperty("meta", NullValueHandling = NullValueHandling.Ignore)]
            public CheckoutMeta Meta { get; set; }

            public partial class CheckoutMeta
            {
                [JsonProperty("scope", NullValueHandling = NullValueHandling.Ignore)]
                public CheckoutScope Scope { get; set; }
            }

            public partial class CheckoutScope
            {
                /// <summary>
                /// Plain bools, so both keys are always written, including when false.
                /// </summary>
                [JsonProperty("entitlements")]
                public bool Entitlements { get; set; }

                [JsonProperty("license")]
                public bool License { get; set; }
            }
        }

        /// <summary>
        /// The value under "meta" here is of type Scope, not the CheckoutScope that Checkout uses.
        /// </summary>
        public class Deactivate
        {
            [JsonProperty("meta", NullValueHandling = NullValueHandling.Ignore)]
            public Scope DeactivateScope { get; set; }
        }

        /// <summary>
        /// Unlike CheckIn, "data" maps straight to Attributes, with no type/attributes layer in
        /// between.
        /// </summary>
        public class Single
        {
            [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
            public Attributes AttributesMachine { get; set; }
        }

        public partial class Attributes
        {
            [JsonProperty("fingerprint", NullValueHandling = NullValueHandling.Ignore)]
            public string Fingerprint { get; set; }

            [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
            public string Name { get; set; }

            [JsonProperty("platform", NullValueHandling = NullValueHandling.Ignore)]
            public string Platform { get; set; }

            /// <summary>
            /// Nullable, so an unknown core count is left out rather than sent as 0.
            /// </summary>
            [JsonProperty("cores", NullValueHandling = NullValueHandling.Ignore)]
            public long? Cores { get; set; }

            [JsonProperty("ip", NullValueHandling = NullValueHandling.Ignore)]
            public string Ip { get; set; }

            [JsonProperty("hostname", NullValueHandling = NullValueHandling.Ignore)]
            public string Hostname { get; set; }

            [JsonProperty("metadata", NullValueHandling = NullValueHandling.Ignore)]
            public Metadata Metadata { get; set; }
        }

        public partial class Metadata
        {
            /// <summary>
            /// Metadata keys are written exactly as spelled here, capitalized, unlike the lowercase
            /// attribute keys.
            /// </summary>
            [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
            public long? ID { get; set; }

            [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
            public string Name { get; set; }

            [JsonProperty("GeraeteTyp", NullValueHandling = NullValueHandling.Ignore)]
            public string GeraeteTyp { get; set; }

            [JsonProperty("Hersteller", NullValueHandling = NullValueHandling.Ignore)]
            public string Hersteller { get; set; }

            [JsonProperty("Modell", NullValueHandling = NullValueHandling.Ignore)]
            public string Modell { get; set; }

            [JsonProperty("Seriennummer", NullValueHandling = NullValueHandling.Ignore)]
            public string Seriennummer { get; set; }

            [JsonProperty("BetriebssystemVersion", NullValueHandling = NullValueHandling.Ignore)]
            public string BetriebssystemVersion { get; set; }

            /// <summary>
            /// In other-computer mode the view model fills Server and ServerRegistriertDurchUser
            /// from the current machine's fingerprint data.
            /// </summary>
            [JsonProperty("Server", NullValueHandling = NullValueHandling.Ignore)]
            public string Server { get; set; }

            [JsonProperty("ServerRegistriertDurchUser", NullValueHandling = NullValueHandling.Ignore)]
            public string ServerRegistriertDurchUser { get; set; }

            /// <summary>
            /// Holds a JSON string, not an object. The view model serializes a list of
            /// FingerprintHistorie into it, e.g.
            /// [{"fp":"&lt;fingerprint&gt;","ed":"&lt;dd.MM.yyyy&gt;"}], or sets it to an empty
            /// string when the license allows more than one machine.
            /// </summary>
            [JsonProperty("FingerprintHistorie", NullValueHandling = NullValueHandling.Ignore)]
            public string FingerprintHistorie { get; set; }

            /// <summary>
            /// The view model sends Module as an empty string on both activation paths.
            /// </summary>
            [JsonProperty("Module", NullValueHandling = NullValueHandling.Ignore)]
            public string Module { get; set; }
        }
    }
}
