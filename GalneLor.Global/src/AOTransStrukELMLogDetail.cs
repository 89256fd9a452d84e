using GalneLor.Model;
using System;

namespace GalneLor.Global
{
    /// <summary>
    /// One stored transmitter call (job detail) as the ELM log dialog and the result viewer show
    /// it: keys of the detail, its request and response texts and the job's key and declare ID.
    /// </summary>
    public class AOTransStrukELMLogDetail
    {
        public int Jahr { get; set; }
        public int JobID { get; set; }
        public int JobDetailID { get; set; }
        public DateTime? JobStartDatum { get; set; }
        public DateTime? JobEndeDatum { get; set; }
        public string AufgerufeneFunktion { get; set; } = string.Empty;
        public string Institution { get; set; } = string.Empty;
        public string VersicherungsName { get; set; } = string.Empty;
        public string RequestID { get; set; } = string.Empty;
        public string ResponseID { get; set; } = string.Empty;
        public string JobKey { get; set; } = string.Empty;
        public string DeclareID { get; set; } = string.Empty;
        public string Request { get; set; } = string.Empty;
        public string Response { get; set; } = string.Empty;
        public string Fehlermeldung { get; set; } = string.Empty;
        public string Uebermittlungsstatus { get; set; } = string.Empty;

        /// <summary>The stored detail row; the result viewer reloads it by its keys.</summary>
        public AMAMOLOTransmitterJobDetail TransmitterJobDetail { get; set; }
    }
}
