namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseCustomerIdentificationMultiType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseCustomerIdentificationMultiConsumerType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPCustomerIdentificationMultiType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPCustomerIdentificationMultiConsumerType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(GenericCustomerIdentificationMultiType))]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class CustomerIdentificationBaseType : EntityBase<CustomerIdentificationBaseType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string InsuranceID { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string InsuranceCompanyName { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string CustomerIdentity { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string ContractIdentity { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable=false)]
    public NotificationType[] Comment { get; set; }
}
