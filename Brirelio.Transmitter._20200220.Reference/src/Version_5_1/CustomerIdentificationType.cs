namespace GalneLor.Lohn.Version_5_1
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class CustomerIdentificationType : EntityBase<CustomerIdentificationType> {
        
        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS", Order=0)]
        public System.Collections.Generic.List<AHVAVSCustomerIdentificationType> AHVAVS {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF", Order=1)]
        public System.Collections.Generic.List<FAKCAFCustomerIdentificationType> FAKCAF {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA", Order=2)]
        public System.Collections.Generic.List<BaseCustomerIdentificationMultiType> UVGLAA {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC", Order=3)]
        public System.Collections.Generic.List<BaseCustomerIdentificationMultiType> UVGZLAAC {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC", Order=4)]
        public System.Collections.Generic.List<BaseCustomerIdentificationMultiType> KTGAMC {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP", Order=5)]
        public System.Collections.Generic.List<BVGLPPCustomerIdentificationMultiType> BVGLPP {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TaxAtSource", Order=6)]
        public System.Collections.Generic.List<TaxAtSourceCustomerIdentificationType> TaxAtSource {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TaxCrossborder", Order=7)]
        public System.Collections.Generic.List<TaxAtSourceCustomerIdentificationType> TaxCrossborder {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public StatisticCustomerIdentificationType Statistic {
            get;
            set;
        }

        public CustomerIdentificationType()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-CustomerIdentificationType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class AHVAVSCustomerIdentificationType : AHVAVSCustomerIdentificationNormalType {
        
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA-Insurance", Order=0)]
        public InsuranceControlType UVGLAAInsurance {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Insurance", Order=1)]
        public InsuranceControlType BVGLPPInsurance {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class InsuranceControlType : EntityBase<InsuranceControlType> {
        
        [System.Xml.Serialization.XmlElementAttribute("Name", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("NoneWithReason", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("UID-BFS", typeof(UIDBFSUnknownType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ValidAsOf", typeof(System.DateTime), DataType="date", Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType1[] ItemsElementName {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-CustomerIdentificationNormalType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSCustomerIdentificationType))]
    public class AHVAVSCustomerIdentificationNormalType : AHVAVSCustomerIdentificationBaseType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionID {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-CustomerIdentificationBaseType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSCustomerIdentificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSCustomerIdentificationConsumerType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSCustomerIdentificationNormalType))]
    public class AHVAVSCustomerIdentificationBaseType : EntityBase<AHVAVSCustomerIdentificationBaseType> {
        
        [System.Xml.Serialization.XmlElementAttribute("AK-CC-BranchNumber", DataType="NMTOKEN", Order=0)]
        public string AKCCBranchNumber {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AK-CC-CustomerNumber", Order=1)]
        public string AKCCCustomerNumber {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AK-CC-SubNumber", Order=2)]
        public string AKCCSubNumber {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType> Comment {
            get;
            set;
        }

        public AHVAVSCustomerIdentificationBaseType()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-CustomerIdentificationConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class AHVAVSCustomerIdentificationConsumerType : AHVAVSCustomerIdentificationBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-CustomerIdentificationType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class FAKCAFCustomerIdentificationType : FAKCAFCustomerIdentificationBaseType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionID {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-CustomerIdentificationBaseType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFCustomerIdentificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFCustomerIdentificationConsumerType))]
    public class FAKCAFCustomerIdentificationBaseType : EntityBase<FAKCAFCustomerIdentificationBaseType> {
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-BranchNumber", Order=0)]
        public string FAKCAFBranchNumber {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-CustomerNumber", Order=1)]
        public string FAKCAFCustomerNumber {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-SubNumber", Order=2)]
        public string FAKCAFSubNumber {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType> Comment {
            get;
            set;
        }

        public FAKCAFCustomerIdentificationBaseType()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-CustomerIdentificationConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class FAKCAFCustomerIdentificationConsumerType : FAKCAFCustomerIdentificationBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPCustomerIdentificationMultiType))]
    public class BaseCustomerIdentificationMultiType : CustomerIdentificationBaseType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionID {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseCustomerIdentificationMultiType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPCustomerIdentificationMultiType))]
    public class CustomerIdentificationBaseType : EntityBase<CustomerIdentificationBaseType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string InsuranceID {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string InsuranceCompanyName {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string CustomerIdentity {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ContractIdentity {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public EmptyType DeclarationIncomplete {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType> Comment {
            get;
            set;
        }

        public CustomerIdentificationBaseType()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-CustomerIdentificationMultiType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class BVGLPPCustomerIdentificationMultiType : BaseCustomerIdentificationMultiType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string PayrollUnit {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime GeneralValidAsOf {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TaxAtSourceCustomerIdentificationType : TaxAtSourceCustomerIdentificationBaseType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionID {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceCustomerIdentificationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceCustomerIdentificationConsumerType))]
    public class TaxAtSourceCustomerIdentificationBaseType : EntityBase<TaxAtSourceCustomerIdentificationBaseType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CantonAddressType CantonID {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string CustomerIdentity {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string PayrollUnit {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType> Comment {
            get;
            set;
        }

        public TaxAtSourceCustomerIdentificationBaseType()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TaxAtSourceCustomerIdentificationConsumerType : TaxAtSourceCustomerIdentificationBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class StatisticCustomerIdentificationType : EntityBase<StatisticCustomerIdentificationType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PayAgreementType PayAgreement {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string PayrollUnit {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType> Comment {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionID {
            get;
            set;
        }
    }
}
