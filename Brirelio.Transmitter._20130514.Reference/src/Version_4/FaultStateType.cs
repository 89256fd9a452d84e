using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_4;
[XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")][GeneratedCode("System.Xml", "4.8.4161.0")]
public class FaultStateType:EntityBase<FaultStateType>{
    [XmlElement(Order=0)]
    public FaultCodeType Code { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=1)]
    public NotificationType1[] Error { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=2)]
    public NotificationType1[] Warning { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=3)]
    public NotificationType1[] Info { get; set; }
}
