using GalneLor.Model;
using System;
using System.Windows.Media;

namespace GalneLor.Global
{
    /// <summary>
    /// One transmitter message as the message list of a job shows it: icon of its kind, the call
    /// it came from ("GetStatus"/"GetResult", empty when unknown), quality level, code, text and
    /// the stored row it was read from (a header message or an institution message).
    /// </summary>
    public class AOTransStrukELMJobMeldung
    {
        public ImageSource Bild { get; set; }
        public string Quelle { get; set; } = string.Empty;
        public string Stufe { get; set; } = string.Empty;
        public string Code { get; set; } = string.Empty;
        public string Beschreibung { get; set; } = string.Empty;
        public DateTime? ErstellDatum { get; set; }
        public AMAMOLOTransmitterJobKopfMeldung MeldungKopf { get; set; }
        public AMAMOLOTransmitterJobInstitutionMeldung MeldungInstitution { get; set; }
    }
}
