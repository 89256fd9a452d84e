// The 20200220 message contracts that SalaryDeclarationPort names, written in the form of the
// CheckInteroperability pair in Reference.cs and of the 20130514 contracts (Brirelio.Transmitter._20130514.Reference), with the parts the port client sets
// and reads. The XmlRoot lets the transmitter (de)serialise a whole message as the SOAP body's content.
namespace Brirelio.Transmitter._20200220.Reference {

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeclareSalary", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("DeclareSalary", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class DeclareSalaryRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.RequestContextType RequestContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.JobType Job;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.SubstitutionType Substitution;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.SalaryDeclarationType SalaryDeclaration;

        public DeclareSalaryRequest() {
        }

        public DeclareSalaryRequest(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.JobType Job, GalneLor.Lohn.Version_5_1.SubstitutionType Substitution, GalneLor.Lohn.Version_5_1.SalaryDeclarationType SalaryDeclaration) {
            this.RequestContext = RequestContext;
            this.Job = Job;
            this.Substitution = Substitution;
            this.SalaryDeclaration = SalaryDeclaration;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeclareSalaryResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("DeclareSalaryResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class DeclareSalaryResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public string JobKey;

        public DeclareSalaryResponse() {
        }

        public DeclareSalaryResponse(GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext, string JobKey) {
            this.ResponseContext = ResponseContext;
            this.JobKey = JobKey;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStatusFromDeclareSalary", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusFromDeclareSalary", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class GetStatusFromDeclareSalaryRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.RequestContextType RequestContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public string JobKey;

        public GetStatusFromDeclareSalaryRequest() {
        }

        public GetStatusFromDeclareSalaryRequest(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, string JobKey) {
            this.RequestContext = RequestContext;
            this.JobKey = JobKey;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStatusFromDeclareSalaryResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusFromDeclareSalaryResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class GetStatusFromDeclareSalaryResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.PlausibilityStateType PlausibilityState;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public bool JobFinished;

        public GetStatusFromDeclareSalaryResponse() {
        }

        public GetStatusFromDeclareSalaryResponse(GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext, GalneLor.Lohn.Version_5_1.PlausibilityStateType PlausibilityState, bool JobFinished) {
            this.ResponseContext = ResponseContext;
            this.PlausibilityState = PlausibilityState;
            this.JobFinished = JobFinished;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResultFromDeclareSalary", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetResultFromDeclareSalary", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class GetResultFromDeclareSalaryRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.RequestContextType RequestContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.DomainIdentificationType Domain;

        public GetResultFromDeclareSalaryRequest() {
        }

        public GetResultFromDeclareSalaryRequest(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.DomainIdentificationType Domain) {
            this.RequestContext = RequestContext;
            this.Domain = Domain;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResultFromDeclareSalaryResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetResultFromDeclareSalaryResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class GetResultFromDeclareSalaryResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.SalaryResultType SalaryResult;

        public GetResultFromDeclareSalaryResponse() {
        }

        public GetResultFromDeclareSalaryResponse(GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext, GalneLor.Lohn.Version_5_1.SalaryResultType SalaryResult) {
            this.ResponseContext = ResponseContext;
            this.SalaryResult = SalaryResult;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeclareMonthTotal", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("DeclareMonthTotal", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class DeclareMonthTotalRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.RequestContextType RequestContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.JobDeclareMonthTotalType JobMonthTotal;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.SubstitutionType Substitution;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.MonthTotalDeclarationType MonthTotalDeclaration;

        public DeclareMonthTotalRequest() {
        }

        public DeclareMonthTotalRequest(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.JobDeclareMonthTotalType JobMonthTotal, GalneLor.Lohn.Version_5_1.SubstitutionType Substitution, GalneLor.Lohn.Version_5_1.MonthTotalDeclarationType MonthTotalDeclaration) {
            this.RequestContext = RequestContext;
            this.JobMonthTotal = JobMonthTotal;
            this.Substitution = Substitution;
            this.MonthTotalDeclaration = MonthTotalDeclaration;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeclareMonthTotalResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("DeclareMonthTotalResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class DeclareMonthTotalResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public string JobKey;

        public DeclareMonthTotalResponse() {
        }

        public DeclareMonthTotalResponse(GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext, string JobKey) {
            this.ResponseContext = ResponseContext;
            this.JobKey = JobKey;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStatusFromDeclareMonthTotal", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusFromDeclareMonthTotal", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class GetStatusFromDeclareMonthTotalRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.RequestContextType RequestContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public string JobKey;

        public GetStatusFromDeclareMonthTotalRequest() {
        }

        public GetStatusFromDeclareMonthTotalRequest(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, string JobKey) {
            this.RequestContext = RequestContext;
            this.JobKey = JobKey;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStatusFromDeclareMonthTotalResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusFromDeclareMonthTotalResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class GetStatusFromDeclareMonthTotalResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.DeclareMonthTotalPlausibilityStateType PlausibilityStateMonthTotal;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public bool JobFinished;

        public GetStatusFromDeclareMonthTotalResponse() {
        }

        public GetStatusFromDeclareMonthTotalResponse(GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext, GalneLor.Lohn.Version_5_1.DeclareMonthTotalPlausibilityStateType PlausibilityStateMonthTotal, bool JobFinished) {
            this.ResponseContext = ResponseContext;
            this.PlausibilityStateMonthTotal = PlausibilityStateMonthTotal;
            this.JobFinished = JobFinished;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResultFromDeclareMonthTotal", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetResultFromDeclareMonthTotal", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class GetResultFromDeclareMonthTotalRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.RequestContextType RequestContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.DeclareMonthTotalDomainIdentificationType DomainMonthTotal;

        public GetResultFromDeclareMonthTotalRequest() {
        }

        public GetResultFromDeclareMonthTotalRequest(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.DeclareMonthTotalDomainIdentificationType DomainMonthTotal) {
            this.RequestContext = RequestContext;
            this.DomainMonthTotal = DomainMonthTotal;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResultFromDeclareMonthTotalResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetResultFromDeclareMonthTotalResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class GetResultFromDeclareMonthTotalResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.DeclareMonthTotalSalaryResultType SalaryResultMonthTotal;

        public GetResultFromDeclareMonthTotalResponse() {
        }

        public GetResultFromDeclareMonthTotalResponse(GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext, GalneLor.Lohn.Version_5_1.DeclareMonthTotalSalaryResultType SalaryResultMonthTotal) {
            this.ResponseContext = ResponseContext;
            this.SalaryResultMonthTotal = SalaryResultMonthTotal;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDialog", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetDialog", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class GetDialogRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.RequestContextType RequestContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.DomainIdentificationType Domain;

        public GetDialogRequest() {
        }

        public GetDialogRequest(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.DomainIdentificationType Domain) {
            this.RequestContext = RequestContext;
            this.Domain = Domain;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDialogResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetDialogResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class GetDialogResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.DialogType Dialog;

        public GetDialogResponse() {
        }

        public GetDialogResponse(GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext, GalneLor.Lohn.Version_5_1.DialogType Dialog) {
            this.ResponseContext = ResponseContext;
            this.Dialog = Dialog;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReplyDialog", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("ReplyDialog", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class ReplyDialogRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.RequestContextType RequestContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.DomainIdentificationType Domain;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=2)]
        [System.Xml.Serialization.XmlArrayAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        [System.Xml.Serialization.XmlArrayItemAttribute("DialogMessage", IsNullable=false)]
        public GalneLor.Lohn.Version_5_1.DialogMessageType[] DialogMessages;

        public ReplyDialogRequest() {
        }

        public ReplyDialogRequest(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.DomainIdentificationType Domain, GalneLor.Lohn.Version_5_1.DialogMessageType[] DialogMessages) {
            this.RequestContext = RequestContext;
            this.Domain = Domain;
            this.DialogMessages = DialogMessages;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReplyDialogResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("ReplyDialogResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class ReplyDialogResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
        public GalneLor.Lohn.Version_5_1.DialogType Dialog;

        public ReplyDialogResponse() {
        }

        public ReplyDialogResponse(GalneLor.Lohn.Version_5_1.ResponseContextType ResponseContext, GalneLor.Lohn.Version_5_1.DialogType Dialog) {
            this.ResponseContext = ResponseContext;
            this.Dialog = Dialog;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Ping", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("Ping", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class PingRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public UserAgentType UserAgent;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public System.DateTime SystemDateTime;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public string MonitoringID;

        public PingRequest() {
        }

        public PingRequest(UserAgentType UserAgent, System.DateTime SystemDateTime, string MonitoringID) {
            this.UserAgent = UserAgent;
            this.SystemDateTime = SystemDateTime;
            this.MonitoringID = MonitoringID;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PingResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("PingResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class PingResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public UserAgentType UserAgent;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public System.DateTime SystemDateTime;

        public PingResponse() {
        }

        public PingResponse(UserAgentType UserAgent, System.DateTime SystemDateTime) {
            this.UserAgent = UserAgent;
            this.SystemDateTime = SystemDateTime;
        }
    }
}
