using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_4;
[XmlInclude(typeof(TaxWorkingStateConsumerType))]
[XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")][GeneratedCode("System.Xml", "4.8.4161.0")]
public class TaxWorkingStateType:EntityBase<TaxWorkingStateType>{
    [XmlElement("Error", typeof(ErrorResponseType), Order=0)]
    [XmlElement("Ignored", typeof(EmptyType), Order=0)]
    [XmlElement("Processing", typeof(EmptyType), Order=0)]
    [XmlElement("Success", typeof(TaxStateSuccessType), Order=0)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    [XmlElement(Order=1)]
    [XmlIgnore]
    public ItemChoiceType3 ItemElementName { get; set; }
    [XmlAttribute]
    public CantonAndEXType canton { get; set; }
}
