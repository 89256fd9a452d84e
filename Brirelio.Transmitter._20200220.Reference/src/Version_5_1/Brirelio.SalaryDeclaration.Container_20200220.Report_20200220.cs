namespace GalneLor.Lohn.Version_5_1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxReducedSalaryResultType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxSalaryResultType: EntityBase<TaxSalaryResultType> {
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=0)]
        public System.Collections.Generic.List<NotificationType> Warning {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=1)]
        public System.Collections.Generic.List<NotificationType> Info {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CompletionReleaseIsMissing", typeof(TaxNotSupportedType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(TaxNotSupportedType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(TaxProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(TaxResultSuccessType), Order=2)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType20 ItemElementName {
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxReducedSalaryResultType : TaxSalaryResultType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceReducedSalaryResultType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxAtSourceSalaryResultType: EntityBase<TaxAtSourceSalaryResultType> {

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=0)]
        public System.Collections.Generic.List<NotificationType> Warning
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=1)]
        public System.Collections.Generic.List<NotificationType> Info
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("CompletionReleaseIsMissing", typeof(TaxAtSourceMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(TaxAtSourceMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(TaxAtSourceProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(TaxAtSourceResultSuccessType), Order=2)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType21 ItemElementName
        {
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxAtSourceReducedSalaryResultType : TaxAtSourceSalaryResultType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxCrossborderReducedSalaryResultType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxCrossborderSalaryResultType: EntityBase<TaxCrossborderSalaryResultType> {

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=0)]
        public System.Collections.Generic.List<NotificationType> Warning
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=1)]
        public System.Collections.Generic.List<NotificationType> Info
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("CompletionReleaseIsMissing", typeof(TaxAtSourceMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(TaxAtSourceMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(TaxAtSourceProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(TaxCrossborderResultSuccessType), Order=2)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType22 ItemElementName
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxCrossborderReducedSalaryResultType : TaxCrossborderSalaryResultType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGLAAReducedSalaryResultType))]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVG-LAA-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UVGLAASalaryResultType: EntityBase<UVGLAASalaryResultType> {

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=0)]
        public System.Collections.Generic.List<NotificationType> Warning
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=1)]
        public System.Collections.Generic.List<NotificationType> Info
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("CompletionReleaseIsMissing", typeof(UVGLAAMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(UVGLAAMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(UVGLAAProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(UVGLAASuccessType), Order=2)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType16 ItemElementName
        {
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVG-LAA-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UVGLAAReducedSalaryResultType : UVGLAASalaryResultType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGZLAACReducedSalaryResultType))]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVGZ-LAAC-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UVGZLAACSalaryResultType: EntityBase<UVGZLAACSalaryResultType> {

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=0)]
        public System.Collections.Generic.List<NotificationType> Warning
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=1)]
        public System.Collections.Generic.List<NotificationType> Info
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("CompletionReleaseIsMissing", typeof(UVGZLAACMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(UVGZLAACMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(UVGZLAACProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(UVGZLAACSuccessType), Order=2)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType17 ItemElementName
        {
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVGZ-LAAC-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UVGZLAACReducedSalaryResultType : UVGZLAACSalaryResultType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ReducedSalaryResultType : SalaryResultType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("DeclareMonthTotal", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MonthTotalDeclarationRequestType: EntityBase<MonthTotalDeclarationRequestType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public RequestContextType RequestContext {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public JobDeclareMonthTotalType JobMonthTotal
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public SubstitutionType Substitution {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public MonthTotalDeclarationType MonthTotalDeclaration {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class JobDeclareMonthTotalType: EntityBase<JobDeclareMonthTotalType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AddresseeDeclareMonthTotalType Addressees {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public UserNotificationType EndUserNotification {
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AddresseeDeclareMonthTotalType: EntityBase<AddresseeDeclareMonthTotalType> {
        
        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS", Order=0)]
        public System.Collections.Generic.List<ControlsMultiType> AHVAVS {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF", Order=1)]
        public System.Collections.Generic.List<ControlsMultiType> FAKCAF {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MonthTotalDeclarationType: EntityBase<MonthTotalDeclarationType> {

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CompanyMonthTotalType Company
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal schemaVersion
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CompanyMonthTotalType: EntityBase<CompanyMonthTotalType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CompanyDescriptionBaseType CompanyDescription
        {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public InstitutionsMonthTotalType Institutions
        {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public MonthTotalsType MonthTotals
        {
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InstitutionsMonthTotalType: EntityBase<InstitutionsMonthTotalType> {

        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS", Order=0)]
        public System.Collections.Generic.List<AHVAVSCustomerIdentificationNormalType> AHVAVS
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF", Order=1)]
        public System.Collections.Generic.List<FAKCAFCustomerIdentificationType> FAKCAF
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MonthTotalsType: EntityBase<MonthTotalsType> {

        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS-MonthTotal", Order=0)]
        public System.Collections.Generic.List<AHVAVSMonthTotalType> AHVAVSMonthTotal
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-MonthTotal", Order=1)]
        public System.Collections.Generic.List<FAKCAFMonthTotalType> FAKCAFMonthTotal
        {
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusFromDeclareMonthTotalResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetStatusFromDeclareMonthTotalResponseType: EntityBase<GetStatusFromDeclareMonthTotalResponseType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ResponseContextType ResponseContext {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DeclareMonthTotalPlausibilityStateType PlausibilityStateMonthTotal
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool JobFinished {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeclareMonthTotalPlausibilityStateType: EntityBase<DeclareMonthTotalPlausibilityStateType> {

        [System.Xml.Serialization.XmlElementAttribute("Plausible", typeof(DeclareMonthTotalPlausibleNotificationsType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ValidityPlausibilityChecking", typeof(EmptyType), Order=0)]
        public object Item
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeclareMonthTotalPlausibleNotificationsType: EntityBase<DeclareMonthTotalPlausibleNotificationsType> {

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=0)]
        public System.Collections.Generic.List<NotificationType> Warning
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=1)]
        public System.Collections.Generic.List<NotificationType> Info {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public JobStateMonthTotal JobStateMonthTotal
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class JobStateMonthTotal: EntityBase<JobStateMonthTotal> {
        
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("GetResultFromDeclareMonthTotal", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetResultFromDeclareMonthTotalType: EntityBase<GetResultFromDeclareMonthTotalType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public RequestContextType RequestContext {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DeclareMonthTotalDomainIdentificationType DomainMonthTotal
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeclareMonthTotalDomainIdentificationType: EntityBase<DeclareMonthTotalDomainIdentificationType> {
        
        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS-Identification", typeof(AHVAVSIdentificationType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-Identification", typeof(FAKCAFIdentificationType), Order=0)]
        public RequestIdentificationBaseType Item {
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("GetResultFromDeclareMonthTotalResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetResultFromDeclareMonthTotalResponseType: EntityBase<GetResultFromDeclareMonthTotalResponseType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ResponseContextType ResponseContext {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DeclareMonthTotalSalaryResultType SalaryResultMonthTotal
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReducedDeclareMonthTotalSalaryResultType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeclareMonthTotalSalaryResultType: EntityBase<DeclareMonthTotalSalaryResultType> {

        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS", typeof(AHVAVSDeclareMonthTotalSalaryResultType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF", typeof(FAKCAFDeclareMonthTotalSalaryResultType), Order=0)]
        public object Item
        {
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSReducedDeclareMonthTotalSalaryResultType))]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-DeclareMonthTotalSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AHVAVSDeclareMonthTotalSalaryResultType: EntityBase<AHVAVSDeclareMonthTotalSalaryResultType> {

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=0)]
        public System.Collections.Generic.List<NotificationType> Warning
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        [System.Xml.Serialization.XmlArray(Order=1)]
        public System.Collections.Generic.List<NotificationType> Info
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("CompletionReleaseIsMissing", typeof(AHVAVSMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(AHVAVSMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(AHVAVSProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(AHVAVSDeclareMonthTotalSuccessType), Order=2)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType25 ItemElementName
        {
            get;
            set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-ReducedDeclareMonthTotalSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AHVAVSReducedDeclareMonthTotalSalaryResultType: AHVAVSDeclareMonthTotalSalaryResultType {
    }
}
