using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_4;
[XmlInclude(typeof(TaxIdentificationType))]
[XmlInclude(typeof(FAKCAFIdentificationType))]
[XmlInclude(typeof(KTGAMCIdentificationType))]
[XmlInclude(typeof(UVGZLAACIdentificationType))]
[XmlInclude(typeof(UVGLAAIdentificationType))]
[XmlInclude(typeof(AHVAVSIdentificationType))]
[XmlInclude(typeof(TaxAtSourceIdentificationType))]
[XmlInclude(typeof(BVGLPPIdentificationType))]
[XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")][GeneratedCode("System.Xml", "4.8.4161.0")]
public class RequestIdentificationBaseType:EntityBase<RequestIdentificationBaseType>{    
    [XmlElement(Order=0)]
    public string Key { get; set; }
    [XmlElement(Order=1)]
    public string Password { get; set; }
}
