namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-CustomerIdentificationType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class AHVAVSCustomerIdentificationType : AHVAVSCustomerIdentificationBaseType {
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string institutionID { get; set; }
}
