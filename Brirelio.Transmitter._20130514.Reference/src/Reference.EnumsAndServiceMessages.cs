#pragma warning disable 1591

namespace Brirelio.Transmitter._20130514.Reference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum ItemChoiceType {
        
        Annuity,
        
        WorkOrCompensatory,
        
        WorkOrCompensatoryAndAnnuity,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum CantonAddressType {
        
        AG,
        
        AI,
        
        AR,
        
        BE,
        
        BL,
        
        BS,
        
        FR,
        
        GE,
        
        GL,
        
        GR,
        
        JU,
        
        LU,
        
        NE,
        
        NW,
        
        OW,
        
        SG,
        
        SH,
        
        SO,
        
        SZ,
        
        TG,
        
        TI,
        
        UR,
        
        VD,
        
        VS,
        
        ZG,
        
        ZH,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum CantonAndEXType {
        
        AG,
        
        AI,
        
        AR,
        
        BE,
        
        BL,
        
        BS,
        
        FR,
        
        GE,
        
        GL,
        
        GR,
        
        JU,
        
        LU,
        
        NE,
        
        NW,
        
        OW,
        
        SG,
        
        SH,
        
        SO,
        
        SZ,
        
        TG,
        
        TI,
        
        UR,
        
        VD,
        
        VS,
        
        ZG,
        
        ZH,
        
        EX,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum CategoryPredefinedTaxType {
        
        staffShares,
        
        publiclyTradedOptions,
        
        otherOptions,
        
        deferredBenefitsStaffShares,
        
        fictitiousStaffShare,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum CategoryPredefinedType {
        
        specialAgreement,
        
        honoraryBoardOfDirectorsResidingAbroad,
        
        monetaryValuesServicesResidingAbroad,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum CivilStatusType {
        
        unknown,
        
        single,
        
        married,
        
        widowed,
        
        divorced,
        
        separated,
        
        registeredPartnership,
        
        partnershipDissolvedByLaw,
        
        partnershipDissolvedByDeath,
        
        partnershipDissolvedByDeclarationOfLost,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum ConcubinageType {
        
        yes,
        
        no,
        
        unknown,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum DeclarationCategoryReasonEntryType {
        
        entryCompany,
        
        cantonChange,
        
        others,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum DeclarationCategoryReasonMutationType {
        
        civilstate,
        
        partnerWork,
        
        sideline,
        
        partnerWorkIT,
        
        residence,
        
        childrenDeduction,
        
        churchTax,
        
        activityRate,
        
        others,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum DeclarationCategoryReasonWithdrawalType {
        
        withdrawalCompany,
        
        naturalization,
        
        [System.Xml.Serialization.XmlEnumAttribute("settled-C")]
        settledC,
        
        temporary,
        
        cantonChange,
        
        others,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum DegreeOfRelationshipType {
        
        unknown,
        
        unrelated,
        
        OwnerWife,
        
        OwnerHusband,
        
        OwnerBloodRelation,
        
        OwnerSiblings,
        
        OwnerAdoptedChild,
        
        OwnerFosterChild,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum DenominationType {
        
        romanCatholic,
        
        christianCatholic,
        
        reformedEvangelical,
        
        jewishCommunity,
        
        otherOrNone,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum EducationType {
        
        universityMaster,
        
        universityBachelor,
        
        higherEducationMaster,
        
        higherEducationBachelor,
        
        higherVocEducation,
        
        teacherCertificate,
        
        universityEntranceCertificate,
        
        vocEducationCompl,
        
        enterpriseEducation,
        
        mandatorySchoolOnly,
        
        doctorate,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum EmploymentContractType {
        
        indefiniteSalaryMth,
        
        indefiniteSalaryMthAWT,
        
        indefiniteSalaryHrs,
        
        indefiniteSalaryNoTimeConstraint,
        
        fixedSalaryMth,
        
        fixedSalaryHrs,
        
        fixedSalaryNoTimeConstraint,
        
        apprentice,
        
        internshipContract,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum EmploymentType {
        
        mainJob,
        
        sideJob,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum FamilyStatusType {
        
        mother,
        
        stepmother,
        
        fosterMother,
        
        sister,
        
        grandmother,
        
        father,
        
        stepfather,
        
        fosterFather,
        
        brother,
        
        grandfather,
    }

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public enum ItemChoiceType1 {
        
        CategoryOpen,
        
        CategoryPredefined,
        
        TaxAtSourceCode,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public enum FaultCodeType {
        
        NOT_accepted,
        
        NOT_plausible,
        
        NOT_valid,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public enum ItemChoiceType2 {
        
        Error,
        
        Ignored,
        
        Processing,
        
        Success,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public enum ItemChoiceType3 {
        
        Error,
        
        Ignored,
        
        Processing,
        
        Success,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public enum ItemChoiceType4 {
        
        CompletionReleaseIsMissing,
        
        Error,
        
        NotSupported,
        
        Processing,
        
        Success,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public enum ItemChoiceType5 {
        
        CompletionReleaseIsMissing,
        
        Error,
        
        NotSupported,
        
        Processing,
        
        Success,
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStatusFromDeclareSalaryResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusFromDeclareSalaryResponse", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    public class GetStatusFromDeclareSalaryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public ResponseContextType ResponseContext;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public PlausibilityStateType PlausibilityState;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public bool JobFinished;
        
        public GetStatusFromDeclareSalaryResponse() {
        }
        
        public GetStatusFromDeclareSalaryResponse(ResponseContextType ResponseContext, PlausibilityStateType PlausibilityState, bool JobFinished) {
            this.ResponseContext = ResponseContext;
            this.PlausibilityState = PlausibilityState;
            this.JobFinished = JobFinished;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResultFromDeclareSalary", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetResultFromDeclareSalary", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    public class GetResultFromDeclareSalaryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public RequestContextType RequestContext;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public DomainIdentificationType Domain;
        
        public GetResultFromDeclareSalaryRequest() {
        }
        
        public GetResultFromDeclareSalaryRequest(RequestContextType RequestContext, DomainIdentificationType Domain) {
            this.RequestContext = RequestContext;
            this.Domain = Domain;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResultFromDeclareSalaryResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("GetResultFromDeclareSalaryResponse", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    public class GetResultFromDeclareSalaryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public ResponseContextType ResponseContext;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
        public SalaryResultType SalaryResult;
        
        public GetResultFromDeclareSalaryResponse() {
        }
        
        public GetResultFromDeclareSalaryResponse(ResponseContextType ResponseContext, SalaryResultType SalaryResult) {
            this.ResponseContext = ResponseContext;
            this.SalaryResult = SalaryResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SynchronizeContract", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    public class SynchronizeContractRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        public RequestContextType RequestContext;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        public JobType Job;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=2)]
        public SubstitutionType Substitution;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=3)]
        public SalaryDeclarationType SalaryDeclaration;
        
        public SynchronizeContractRequest() {
        }
        
        public SynchronizeContractRequest(RequestContextType RequestContext, JobType Job, SubstitutionType Substitution, SalaryDeclarationType SalaryDeclaration) {
            this.RequestContext = RequestContext;
            this.Job = Job;
            this.Substitution = Substitution;
            this.SalaryDeclaration = SalaryDeclaration;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SynchronizeContractResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    public class SynchronizeContractResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        public ResponseContextType ResponseContext;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        public string JobKey;
        
        public SynchronizeContractResponse() {
        }
        
        public SynchronizeContractResponse(ResponseContextType ResponseContext, string JobKey) {
            this.ResponseContext = ResponseContext;
            this.JobKey = JobKey;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStatusFromSynchronizeContract", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    public class GetStatusFromSynchronizeContractRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        public RequestContextType RequestContext;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        public string JobKey;
        
        public GetStatusFromSynchronizeContractRequest() {
        }
        
        public GetStatusFromSynchronizeContractRequest(RequestContextType RequestContext, string JobKey) {
            this.RequestContext = RequestContext;
            this.JobKey = JobKey;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStatusFromSynchronizeContractResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    public class GetStatusFromSynchronizeContractResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        public ResponseContextType ResponseContext;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        public PlausibilityStateType PlausibilityState;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=2)]
        public bool JobFinished;
        
        public GetStatusFromSynchronizeContractResponse() {
        }
        
        public GetStatusFromSynchronizeContractResponse(ResponseContextType ResponseContext, PlausibilityStateType PlausibilityState, bool JobFinished) {
            this.ResponseContext = ResponseContext;
            this.PlausibilityState = PlausibilityState;
            this.JobFinished = JobFinished;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResultFromSynchronizeContract", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    public class GetResultFromSynchronizeContractRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        public RequestContextType RequestContext;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        public DomainIdentificationType Domain;
        
        public GetResultFromSynchronizeContractRequest() {
        }
        
        public GetResultFromSynchronizeContractRequest(RequestContextType RequestContext, DomainIdentificationType Domain) {
            this.RequestContext = RequestContext;
            this.Domain = Domain;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetResultFromSynchronizeContractResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    public class GetResultFromSynchronizeContractResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=0)]
        public ResponseContextType ResponseContext;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer", Order=1)]
        public SalaryResultType SalaryResult;
        
        public GetResultFromSynchronizeContractResponse() {
        }
        
        public GetResultFromSynchronizeContractResponse(ResponseContextType ResponseContext, SalaryResultType SalaryResult) {
            this.ResponseContext = ResponseContext;
            this.SalaryResult = SalaryResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Ping", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("Ping", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    public class PingRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=0)]
        public System.DateTime SystemDateTime;
        
        public PingRequest() {
        }
        
        public PingRequest(System.DateTime SystemDateTime) {
            this.SystemDateTime = SystemDateTime;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PingResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("PingResponse", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsNullable=false)]
    public class PingResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=0)]
        public System.DateTime SystemDateTime;
        
        public PingResponse() {
        }
        
        public PingResponse(System.DateTime SystemDateTime) {
            this.SystemDateTime = SystemDateTime;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckInteroperability", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("CheckInteroperability", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    public class CheckInteroperabilityRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=0)]
        public string UmlautString;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=1)]
        public decimal FirstOperand;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=2)]
        public decimal SecondOperand;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=3)]
        public System.DateTime SystemDateTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=4)]
        public string MonitoringID;
        
        public CheckInteroperabilityRequest() {
        }
        
        public CheckInteroperabilityRequest(string UmlautString, decimal FirstOperand, decimal SecondOperand, System.DateTime SystemDateTime, string MonitoringID) {
            this.UmlautString = UmlautString;
            this.FirstOperand = FirstOperand;
            this.SecondOperand = SecondOperand;
            this.SystemDateTime = SystemDateTime;
            this.MonitoringID = MonitoringID;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckInteroperabilityResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("CheckInteroperabilityResponse", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    public class CheckInteroperabilityResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=0)]
        public bool UmlautStringIsCorrect;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=1)]
        public bool FirstOperandIsCorrect;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=2)]
        public string UmlautString;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=3)]
        public decimal AdditionResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=4)]
        public decimal SubtractionResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", Order=5)]
        public System.DateTime SystemDateTime;
        
        public CheckInteroperabilityResponse() {
        }
        
        public CheckInteroperabilityResponse(bool UmlautStringIsCorrect, bool FirstOperandIsCorrect, string UmlautString, decimal AdditionResult, decimal SubtractionResult, System.DateTime SystemDateTime) {
            this.UmlautStringIsCorrect = UmlautStringIsCorrect;
            this.FirstOperandIsCorrect = FirstOperandIsCorrect;
            this.UmlautString = UmlautString;
            this.AdditionResult = AdditionResult;
            this.SubtractionResult = SubtractionResult;
            this.SystemDateTime = SystemDateTime;
        }
    }
}

#pragma warning restore 1591
