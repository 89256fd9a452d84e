/*
 * Carries the four body parts of a DeclareSalary call as one wrapped SOAP message. Its public
 * fields are written in their Order values inside a DeclareSalary wrapper element.
 * SalaryDeclarationPortClient.DeclareSalary creates it with the parameterless constructor, sets
 * the fields one by one and passes it to the channel. The reply comes back as
 * DeclareSalaryResponse.
 */
namespace Brirelio.Transmitter._20130514.Reference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeclareSalary", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("DeclareSalary", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    public class DeclareSalaryRequest {
        /// <summary>
        /// The wrapper element is in the ServiceTypes namespace, but each member element is in the
        /// SalaryDeclarationContainer namespace. Every field states that namespace twice, once for
        /// the message contract and once for XmlSerializer, so the two attributes change together.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public RequestContextType RequestContext;

        /// <summary>
        /// Order 0 to 3 fixes the element sequence in the body, so changing an Order value changes
        /// the XML that is sent.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public JobType Job;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public SubstitutionType Substitution;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public SalaryDeclarationType SalaryDeclaration;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor on the types it handles. The
        /// client's DeclareSalary overload also starts from this constructor.
        /// </summary>
        public DeclareSalaryRequest() {
        }

        /// <summary>
        /// Copies each argument into the field of the same name without any checks, so null
        /// arguments are stored as null.
        /// </summary>
        public DeclareSalaryRequest(RequestContextType RequestContext, JobType Job, SubstitutionType Substitution, SalaryDeclarationType SalaryDeclaration) {
            this.RequestContext = RequestContext;
            this.Job = Job;
            this.Substitution = Substitution;
            this.SalaryDeclaration = SalaryDeclaration;
        }
    }
}
