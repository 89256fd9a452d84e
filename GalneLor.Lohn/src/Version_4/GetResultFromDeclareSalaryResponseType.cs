using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_4;
[XmlRoot("GetResultFromDeclareSalaryResponse", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsNullable=false)]
[XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")][GeneratedCode("System.Xml", "4.8.4161.0")]
public class GetResultFromDeclareSalaryResponseType:EntityBase<GetResultFromDeclareSalaryResponseType>{
    [XmlElement(Order=0)]
    public ResponseContextType ResponseContext { get; set; }
    [XmlElement(Order=1)]
    public SalaryResultType SalaryResult { get; set; }
}
