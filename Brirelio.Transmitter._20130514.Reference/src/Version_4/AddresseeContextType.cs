using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_4;
[XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")][GeneratedCode("System.Xml", "4.8.4161.0")]
public class AddresseeContextType:EntityBase<AddresseeContextType>{
    [XmlElement(Order=0)]
    public UserAgentType UserAgent { get; set; }
    [XmlElement(Order=1)]
    public string InstitutionName { get; set; }
    [XmlElement(Order=2, DataType="dateTime")]
    public DateTime TransmissionDate { get; set; }
    [XmlElement(Order=3)]
    public string ResponseID { get; set; }
    [XmlElement(Order=4)]
    public string RequestID { get; set; }
    [XmlElement(Order=5)]
    public EmptyType TestCase { get; set; }
}
