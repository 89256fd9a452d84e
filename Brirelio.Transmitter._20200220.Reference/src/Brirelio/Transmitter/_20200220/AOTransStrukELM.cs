// Result structures of the transmitter calls of the 20200220 interface, written from their use in
// GalneLor.Lohn (AOLOELM / AOLOELMV5_1 and the ELM screens): the request sent, the reply read, whether the call succeeded and
// the texts shown to the user.
using System.ServiceModel;
using Brirelio.Transmitter._20200220.Reference;

namespace Brirelio.Transmitter._20200220
{
    /// <summary>
    /// Holds one Ping call: the request, the reply, the clock times of both sides, and the texts
    /// shown to the user.
    /// </summary>
    public class AOTransStrukELMPing
    {
        public PingRequest Request { get; set; }
        /// <summary>
        /// Can be null, because BrirelioTransmitter20200220.Call returns null when Invoke gives no
        /// reply or the reply body holds no element.
        /// </summary>
        public PingResponse Response { get; set; }
        public bool PingOK { get; set; }
        public DateTime SystemzeitClient { get; set; }
        /// <summary>
        /// Nullable, unlike the non-nullable PingResponse.SystemDateTime, so it can stay empty when
        /// Response is null.
        /// </summary>
        public DateTime? SystemzeitServer { get; set; }
        public string Fehlertitel { get; set; }
        public string Fehlermeldung { get; set; }
        public string Warnung { get; set; }
    }

    public class AOTransStrukELMInteroperabilitaet
    {
        public CheckInteroperabilityRequest Request { get; set; }
        public CheckInteroperabilityResponse Response { get; set; }
        public bool InteroperabilitaetOK { get; set; }
        public string Fehlertitel { get; set; }
        public string Fehlermeldung { get; set; }
        public string Warnung { get; set; }
    }

    public class AOTransStrukELMDeclareSalary
    {
        public DeclareSalaryRequest Request { get; set; }
        /// <summary>
        /// Its JobKey is the value GetStatusFromDeclareSalaryRequest carries, so a status query
        /// follows a declaration that returned one.
        /// </summary>
        public DeclareSalaryResponse Response { get; set; }
        public bool DeclareSalaryOK { get; set; }
        public string Meldung { get; set; }
        public string Fehlertitel { get; set; }
        public string Fehlermeldung { get; set; }
        /// <summary>
        /// Holds the typed SOAP fault. Call hands faults on wrapped in an AggregateException, so
        /// this holds the inner FaultException.
        /// </summary>
        public FaultException<GalneLor.Lohn.Version_5_1.SalaryDeclarationFaultType> SalaryDeclarationFault { get; set; }
    }

    public class AOTransStrukELMGetStatusFromDeclareSalary
    {
        public GetStatusFromDeclareSalaryRequest Request { get; set; }
        /// <summary>
        /// Its JobFinished flag tells whether the job named by the JobKey is done, and
        /// PlausibilityState carries its check state.
        /// </summary>
        public GetStatusFromDeclareSalaryResponse Response { get; set; }
        public bool GetStatusFromDeclareSalaryOK { get; set; }
        public string Meldung { get; set; }
        public string Fehlertitel { get; set; }
        public string Fehlermeldung { get; set; }
        public FaultException<GalneLor.Lohn.Version_5_1.SalaryDeclarationFaultType> SalaryDeclarationFault { get; set; }
    }

    public class AOTransStrukELMGetResultFromDeclareSalary
    {
        /// <summary>
        /// Unlike the status request, this request names the job by its Domain, not by its JobKey.
        /// </summary>
        public GetResultFromDeclareSalaryRequest Request { get; set; }
        public GetResultFromDeclareSalaryResponse Response { get; set; }
        public bool GetResultFromDeclareSalaryOK { get; set; }
        public string Meldung { get; set; }
        public string Fehlertitel { get; set; }
        public string Fehlermeldung { get; set; }
        public FaultException<GalneLor.Lohn.Version_5_1.SalaryDeclarationFaultType> SalaryDeclarationFault { get; set; }
    }
}
