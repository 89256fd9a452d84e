namespace GalneLor.Lohn.Version_5_1;

using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-IdentificationType", Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class BVGLPPIdentificationType : RequestIdentificationBaseType {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public BaseCustomerIdentificationMultiConsumerType Institution { get; set; }
}
