namespace GalneLor.Lohn.Version_5_1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class JobStateType: EntityBase<JobStateType> {
        
        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS", Order=0)]
        public System.Collections.Generic.List<WorkingStateMultiType> AHVAVS {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF", Order=1)]
        public System.Collections.Generic.List<WorkingStateMultiType> FAKCAF {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA", Order=2)]
        public System.Collections.Generic.List<WorkingStateMultiType> UVGLAA {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC", Order=3)]
        public System.Collections.Generic.List<WorkingStateMultiType> UVGZLAAC {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC", Order=4)]
        public System.Collections.Generic.List<WorkingStateMultiType> KTGAMC {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP", Order=5)]
        public System.Collections.Generic.List<WorkingStateMultiType> BVGLPP {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("Tax", Order=6)]
        public System.Collections.Generic.List<TaxWorkingStateType> Tax {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("TaxAtSource", Order=7)]
        public System.Collections.Generic.List<WorkingStateMultiType> TaxAtSource {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("TaxCrossborder", Order=8)]
        public System.Collections.Generic.List<WorkingStateMultiType> TaxCrossborder {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public WorkingStateType Statistic {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("UnemploymentCertificates", Order=10)]
        public System.Collections.Generic.List<TaxWorkingStateType> UnemploymentCertificates {
            get;
            set;
        }
        
        public JobStateType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReducedWorkingStateMultiType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WorkingStateMultiType: WorkingStateType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
        
        public WorkingStateMultiType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReducedWorkingStateType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkingStateMultiType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReducedWorkingStateMultiType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WorkingStateType: EntityBase<WorkingStateType> {
        
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Ignored", typeof(EmptyType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(EmptyType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(SuccessResponseType), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType9 ItemElementName { get; set; }
        
        public WorkingStateType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ErrorResponseType: EntityBase<ErrorResponseType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string? EndUserInformation { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string? DetailInformation { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public SalaryDeclarationFaultType? FaultInformation { get; set; } = null;
        
        public ErrorResponseType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("SalaryDeclarationFault", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SalaryDeclarationFaultType: EntityBase<SalaryDeclarationFaultType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FaultContextType FaultContext { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FaultStateType FaultState { get; set; }
        
        public SalaryDeclarationFaultType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FaultContextType: EntityBase<FaultContextType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UserAgentType UserAgent { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string InstitutionName { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime TransmissionDate { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ResponseID { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string? RequestID { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public EmptyType? TestCase { get; set; } = null;
        
        public FaultContextType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FaultStateType: EntityBase<FaultStateType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FaultCodeType Code { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType>? Error { get; set; } = null;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType>? Warning { get; set; } = null;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType>? Info { get; set; } = null;
        
        public FaultStateType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SuccessResponseType: EntityBase<SuccessResponseType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AddresseeContextType AddresseeContext { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ResponseStateType ResponseState { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public CompletionAndResultType? CompletionAndResult { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ResultType? DialogAndResult { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public ResultType? Result { get; set; } = null;
        
        public SuccessResponseType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AddresseeContextType: EntityBase<AddresseeContextType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UserAgentType? UserAgent { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string? InstitutionName { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime TransmissionDate { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ResponseID { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string? RequestID { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public EmptyType? TestCase { get; set; } = null;
        
        public AddresseeContextType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ResponseStateType: EntityBase<ResponseStateType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ResponseCodeType Code { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType>? Warning { get; set; } = null;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType>? Info { get; set; } = null;
        
        public ResponseStateType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CompletionAndResultType: ResultType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AccessInformationType Completion { get; set; }
        
        public CompletionAndResultType() {

        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AccessInformationType: EntityBase<AccessInformationType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Url { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime ExpiryDate { get; set; }
        
        public AccessInformationType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CompletionAndResultType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ResultType: EntityBase<ResultType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CredentialsType? Credentials { get; set; } = null;
        
        public ResultType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CredentialsType: EntityBase<CredentialsType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Key { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string? Password { get; set; } = null;
        
        public CredentialsType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ReducedWorkingStateType: WorkingStateType {
        
        public ReducedWorkingStateType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ReducedWorkingStateMultiType: WorkingStateMultiType {
        
        public ReducedWorkingStateMultiType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReducedTaxWorkingStateType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxWorkingStateType: EntityBase<TaxWorkingStateType> {
        
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Ignored", typeof(EmptyType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(EmptyType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(TaxStateSuccessType), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object? Item { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType10 ItemElementName { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CantonAndEXType canton { get; set; }
        
        public TaxWorkingStateType() {

        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxStateSuccessType: StateSuccessBaseType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CompletionAndResultType? CompletionAndResult { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ResultType? DialogAndResult { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ResultType? Result { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public TaxQuittanceType? ProcessFinished { get; set; } = null;
        
        public TaxStateSuccessType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxQuittanceType: EntityBase<TaxQuittanceType> {
        
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-TaxAnnuity-Tags", Order=0)]
        public uint NumberOfTaxAnnuityTags { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-TaxSalary-Tags", Order=1)]
        public uint NumberOfTaxSalaryTags { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-OwnershipRightDetail-Tags", Order=2)]
        public uint NumberOfOwnershipRightDetailTags { get; set; }
        
        public TaxQuittanceType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxStateSuccessType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class StateSuccessBaseType: EntityBase<StateSuccessBaseType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AddresseeContextType AddresseeContext { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ResponseStateType ResponseState { get; set; }
        
        public StateSuccessBaseType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ReducedTaxWorkingStateType: TaxWorkingStateType {
        
        public ReducedTaxWorkingStateType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("GetResultFromDeclareSalary", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetResultFromDeclareSalaryType: EntityBase<GetResultFromDeclareSalaryType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public RequestContextType RequestContext { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DomainIdentificationType Domain { get; set; }
        
        public GetResultFromDeclareSalaryType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DomainIdentificationType: EntityBase<DomainIdentificationType> {
        
        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS-Identification", typeof(AHVAVSIdentificationType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Identification", typeof(BVGLPPIdentificationType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-Identification", typeof(FAKCAFIdentificationType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC-Identification", typeof(KTGAMCIdentificationType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("StatisticIdentification", typeof(RequestIdentificationBaseType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TaxAtSourceIdentification", typeof(TaxAtSourceIdentificationType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TaxCrossborderIdentification", typeof(TaxAtSourceIdentificationType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TaxIdentification", typeof(TaxIdentificationType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA-Identification", typeof(UVGLAAIdentificationType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC-Identification", typeof(UVGZLAACIdentificationType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("UnemploymentCertificateIdentification", typeof(TaxIdentificationType), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public RequestIdentificationBaseType Item { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType11 ItemElementName { get; set; }
        
        public DomainIdentificationType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-IdentificationType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AHVAVSIdentificationType: RequestIdentificationBaseType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AHVAVSCustomerIdentificationConsumerType Institution { get; set; }
        
        public AHVAVSIdentificationType() {

        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxIdentificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KTGAMCIdentificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGZLAACIdentificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGLAAIdentificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFIdentificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSIdentificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceIdentificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPIdentificationType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RequestIdentificationBaseType: EntityBase<RequestIdentificationBaseType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Key { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string? Password { get; set; } = null;
        
        public RequestIdentificationBaseType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxIdentificationType: RequestIdentificationBaseType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TaxCustomerIdentificationConsumerType Institution { get; set; }
        
        public TaxIdentificationType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxCustomerIdentificationConsumerType: EntityBase<TaxCustomerIdentificationConsumerType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CantonAddressType CantonID { get; set; }
        
        public TaxCustomerIdentificationConsumerType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="KTG-AMC-IdentificationType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class KTGAMCIdentificationType: RequestIdentificationBaseType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BaseCustomerIdentificationMultiConsumerType Institution { get; set; }
        
        public KTGAMCIdentificationType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPCustomerIdentificationMultiConsumerType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BaseCustomerIdentificationMultiConsumerType: EntityBase<BaseCustomerIdentificationMultiConsumerType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string InsuranceID { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string InsuranceCompanyName { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string CustomerIdentity { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ContractIdentity { get; set; }
        
        public BaseCustomerIdentificationMultiConsumerType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-CustomerIdentificationMultiConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BVGLPPCustomerIdentificationMultiConsumerType: BaseCustomerIdentificationMultiConsumerType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string? PayrollUnit { get; set; } = null;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime GeneralValidAsOf { get; set; }
        
        public BVGLPPCustomerIdentificationMultiConsumerType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVGZ-LAAC-IdentificationType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UVGZLAACIdentificationType: RequestIdentificationBaseType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BaseCustomerIdentificationMultiConsumerType Institution { get; set; }
        
        public UVGZLAACIdentificationType() {

        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVG-LAA-IdentificationType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UVGLAAIdentificationType: RequestIdentificationBaseType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BaseCustomerIdentificationMultiConsumerType Institution { get; set; }
        
        public UVGLAAIdentificationType() {

        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-IdentificationType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FAKCAFIdentificationType: RequestIdentificationBaseType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FAKCAFCustomerIdentificationConsumerType Institution { get; set; }
        
        public FAKCAFIdentificationType() {

        }
    }
}
