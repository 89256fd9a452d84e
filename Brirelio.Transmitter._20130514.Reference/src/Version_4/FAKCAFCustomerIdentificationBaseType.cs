namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFCustomerIdentificationConsumerType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFCustomerIdentificationType))]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-CustomerIdentificationBaseType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class FAKCAFCustomerIdentificationBaseType : EntityBase<FAKCAFCustomerIdentificationBaseType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-BranchNumber", Order=0)]
    public string FAKCAFBranchNumber { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-CustomerNumber", Order=1)]
    public string FAKCAFCustomerNumber { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-SubNumber", Order=2)]
    public string FAKCAFSubNumber { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable=false)]
    public NotificationType[] Comment { get; set; }
}
