/*
 * Holds the wrapped DeclareSalaryResponse reply, whose body carries a ResponseContext followed by
 * a JobKey string. The client's DeclareSalary overload returns ResponseContext and passes JobKey
 * out. That key is then sent back in GetStatusFromDeclareSalaryRequest to ask for the job's state.
 */
namespace Brirelio.Transmitter._20130514.Reference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeclareSalaryResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("DeclareSalaryResponse", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    public class DeclareSalaryResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public ResponseContextType ResponseContext;

        /// <summary>
        /// JobKey is kept as a plain string, and its content is not checked or parsed here.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public string JobKey;

        public DeclareSalaryResponse() {
        }

        /// <summary>
        /// The serializer builds replies through the parameterless constructor. This overload
        /// simply copies both values unchanged.
        /// </summary>
        public DeclareSalaryResponse(ResponseContextType ResponseContext, string JobKey) {
            this.ResponseContext = ResponseContext;
            this.JobKey = JobKey;
        }
    }
}
