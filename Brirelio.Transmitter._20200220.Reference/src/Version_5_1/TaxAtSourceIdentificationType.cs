namespace GalneLor.Lohn.Version_5_1;

using System.Xml.Serialization;

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class TaxAtSourceIdentificationType : RequestIdentificationBaseType {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public TaxAtSourceCustomerIdentificationConsumerType Institution { get; set; }
}
