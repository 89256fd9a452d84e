using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_4;
[XmlInclude(typeof(AHVAVSReducedSalaryResultType))]
[XmlType("AHV-AVS-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")][GeneratedCode("System.Xml", "4.8.4161.0")]
public class AHVAVSSalaryResultType:EntityBase<AHVAVSSalaryResultType>{
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=0)]
    public NotificationType1[] Warning { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=1)]
    public NotificationType1[] Info { get; set; }
    [XmlElement("CompletionReleaseIsMissing", typeof(AHVAVSMinimalResultStateType), Order=2)]
    [XmlElement("Error", typeof(ErrorResponseType), Order=2)]
    [XmlElement("NotSupported", typeof(AHVAVSMinimalResultStateType), Order=2)]
    [XmlElement("Processing", typeof(AHVAVSProcessingType), Order=2)]
    [XmlElement("Success", typeof(AHVAVSSuccessType), Order=2)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    [XmlElement(Order=3)]
    [XmlIgnore]
    public ItemChoiceType4 ItemElementName { get; set; }
}
