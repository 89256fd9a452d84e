// The transmitter of the 20130514 interface, written from its callers in GalneLor.Lohn (AOLOELM /
// AOLOELMV5_1: certificates set, then one call per operation with the ELM settings): each call writes the request
// message as the SOAP body, sends it signed and encrypted (no SUA: no UID certificate is ever set) through
// BrirelioTransmitter.Invoke, and reads the reply message from the decrypted and verified body. Under a procedure
// that does not report to the distributor Invoke posts nothing and the call returns null.
using Brirelio.Transmitter.Common;
using Brirelio.Transmitter._20130514.Reference;
using GalneLor.Global;
using System.Xml;

namespace Brirelio.Transmitter._20130514
{
    public class BrirelioTransmitter20130514 : BrirelioTransmitter
    {
        private readonly Utils20130514 utils = new Utils20130514();

        /// <summary>
        /// Distributor address of the Invoke overload without settings.
        /// </summary>
        public string Url { get; set; }

        protected override string GetUrl() => Url;

        protected override Utils GetUtils() => utils;

        public PingResponse Ping(PingRequest request, AOTransStrukELMEinstellungen pELMEinstellungen)
            => Call<PingResponse>(request, pELMEinstellungen);

        public CheckInteroperabilityResponse CheckInteroperability(CheckInteroperabilityRequest request, AOTransStrukELMEinstellungen pELMEinstellungen)
            => Call<CheckInteroperabilityResponse>(request, pELMEinstellungen);

        public DeclareSalaryResponse DeclareSalary(DeclareSalaryRequest request, AOTransStrukELMEinstellungen pELMEinstellungen)
            => Call<DeclareSalaryResponse>(request, pELMEinstellungen);

        public GetStatusFromDeclareSalaryResponse GetStatusFromDeclareSalary(GetStatusFromDeclareSalaryRequest request, AOTransStrukELMEinstellungen pELMEinstellungen)
            => Call<GetStatusFromDeclareSalaryResponse>(request, pELMEinstellungen);

        public GetResultFromDeclareSalaryResponse GetResultFromDeclareSalary(GetResultFromDeclareSalaryRequest request, AOTransStrukELMEinstellungen pELMEinstellungen)
            => Call<GetResultFromDeclareSalaryResponse>(request, pELMEinstellungen);

        /// <summary>
        /// Faults and security errors reach the caller wrapped in an AggregateException (the callers unwrap it).
        /// </summary>
        private T Call<T>(object request, AOTransStrukELMEinstellungen pELMEinstellungen) where T : class
        {
            SoapMessage reply = Invoke(utils.ToXmlDocument(request), true, true, false, pELMEinstellungen).Result;
            if (reply == null)
            {
                return null;
            }
            XmlElement message = reply.SoapBody.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            return message == null ? null : utils.GetType<T>(message);
        }
    }
}
