namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceCustomerIdentificationType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceCustomerIdentificationConsumerType))]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class TaxAtSourceCustomerIdentificationBaseType : EntityBase<TaxAtSourceCustomerIdentificationBaseType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public CantonAddressType CantonID { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string CustomerIdentity { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string PayrollUnit { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable=false)]
    public NotificationType[] Comment { get; set; }
}
