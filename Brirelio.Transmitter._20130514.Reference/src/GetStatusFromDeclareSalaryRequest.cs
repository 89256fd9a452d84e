/*
 * Asks for the state of a job started by DeclareSalary by sending the JobKey from
 * DeclareSalaryResponse, with a RequestContext, in a wrapped GetStatusFromDeclareSalary message.
 * The client's polling overload builds this request and reads PlausibilityState and JobFinished
 * from the reply. The same key can therefore be sent again and again until JobFinished comes back
 * true.
 */
namespace Brirelio.Transmitter._20130514.Reference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStatusFromDeclareSalary", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusFromDeclareSalary", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    public class GetStatusFromDeclareSalaryRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public RequestContextType RequestContext;

        /// <summary>
        /// JobKey follows RequestContext (Order=1) and is sent as given. Nothing here checks it
        /// against an earlier DeclareSalaryResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public string JobKey;

        public GetStatusFromDeclareSalaryRequest() {
        }

        /// <summary>
        /// Copies both arguments into their fields unchanged, and null values are allowed.
        /// </summary>
        public GetStatusFromDeclareSalaryRequest(RequestContextType RequestContext, string JobKey) {
            this.RequestContext = RequestContext;
            this.JobKey = JobKey;
        }
    }
}
