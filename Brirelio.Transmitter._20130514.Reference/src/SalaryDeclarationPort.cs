// The 20130514 service contract that SalaryDeclarationPortClient implements, written from
// the client's calls in the form of the 20200220 contract (Brirelio.Transmitter._20200220.Reference).
namespace Brirelio.Transmitter._20130514.Reference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationService", ConfigurationName="SalaryDeclarationPort")]
    public interface SalaryDeclarationPort {
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        DeclareSalaryResponse DeclareSalary(DeclareSalaryRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetStatusFromDeclareSalaryResponse GetStatusFromDeclareSalary(GetStatusFromDeclareSalaryRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetResultFromDeclareSalaryResponse GetResultFromDeclareSalary(GetResultFromDeclareSalaryRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        SynchronizeContractResponse SynchronizeContract(SynchronizeContractRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetStatusFromSynchronizeContractResponse GetStatusFromSynchronizeContract(GetStatusFromSynchronizeContractRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetResultFromSynchronizeContractResponse GetResultFromSynchronizeContract(GetResultFromSynchronizeContractRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        PingResponse Ping(PingRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        CheckInteroperabilityResponse CheckInteroperability(CheckInteroperabilityRequest request);
    }
}
