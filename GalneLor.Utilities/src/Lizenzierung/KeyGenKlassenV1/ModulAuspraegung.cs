using Newtonsoft.Json;

namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1
{
    /// <summary>
    /// What a licence grants for one module, kept as a JSON string in the licence's metadata (one
    /// field per module) and in the local licence file.
    /// </summary>
    public class ModulAuspraegung
    {
        [JsonProperty("Aktiv")]
        public bool Aktiv { get; set; }
    }

    /// <summary>Payroll: number of licences, employees and clients the licence allows.</summary>
    public class ModulAuspraegungLohn : ModulAuspraegung
    {
        [JsonProperty("AnzahlLizenzen")]
        public int AnzahlLizenzen { get; set; }

        [JsonProperty("AnzahlMitarbeiter")]
        public int AnzahlMitarbeiter { get; set; }

        [JsonProperty("AnzahlMandanten")]
        public int AnzahlMandanten { get; set; }

        /// <summary>A missing or empty text gives null (no module granted).</summary>
        public static ModulAuspraegungLohn FromJson(string json) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<ModulAuspraegungLohn>(json);
    }

    public class ModulAuspraegungBuchhaltung : ModulAuspraegung
    {
        public static ModulAuspraegungBuchhaltung FromJson(string json) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<ModulAuspraegungBuchhaltung>(json);
    }

    public class ModulAuspraegungDebitoren : ModulAuspraegung
    {
        public static ModulAuspraegungDebitoren FromJson(string json) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<ModulAuspraegungDebitoren>(json);
    }

    public class ModulAuspraegungKreditoren : ModulAuspraegung
    {
        public static ModulAuspraegungKreditoren FromJson(string json) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<ModulAuspraegungKreditoren>(json);
    }

    public class ModulAuspraegungFakturierung : ModulAuspraegung
    {
        public static ModulAuspraegungFakturierung FromJson(string json) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<ModulAuspraegungFakturierung>(json);
    }

    public class ModulAuspraegungKontenabgleich : ModulAuspraegung
    {
        public static ModulAuspraegungKontenabgleich FromJson(string json) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<ModulAuspraegungKontenabgleich>(json);
    }

    public class ModulAuspraegungScan : ModulAuspraegung
    {
        public static ModulAuspraegungScan FromJson(string json) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<ModulAuspraegungScan>(json);
    }

    /// <summary>Writes a payroll module grant as the JSON text stored in the licence metadata.</summary>
    public static class SerializeAuspraegungLohn
    {
        public static string ToJson(ModulAuspraegungLohn self) => JsonConvert.SerializeObject(self);
    }
}
