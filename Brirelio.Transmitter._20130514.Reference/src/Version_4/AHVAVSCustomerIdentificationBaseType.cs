namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSCustomerIdentificationConsumerType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSCustomerIdentificationType))]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-CustomerIdentificationBaseType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class AHVAVSCustomerIdentificationBaseType : EntityBase<AHVAVSCustomerIdentificationBaseType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AK-CC-BranchNumber", DataType="NMTOKEN", Order=0)]
    public string AKCCBranchNumber { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AK-CC-CustomerNumber", Order=1)]
    public string AKCCCustomerNumber { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AK-CC-SubNumber", Order=2)]
    public string AKCCSubNumber { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable=false)]
    public NotificationType[] Comment { get; set; }
}
