using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_4;
[XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")][GeneratedCode("System.Xml", "4.8.4161.0")]
public class DomainIdentificationType:EntityBase<DomainIdentificationType>{
    [XmlElement("AHV-AVS-Identification", typeof(AHVAVSIdentificationType), Order=0)]
    [XmlElement("BVG-LPP-Identification", typeof(BVGLPPIdentificationType), Order=0)]
    [XmlElement("FAK-CAF-Identification", typeof(FAKCAFIdentificationType), Order=0)]
    [XmlElement("KTG-AMC-Identification", typeof(KTGAMCIdentificationType), Order=0)]
    [XmlElement("StatisticIdentification", typeof(RequestIdentificationBaseType), Order=0)]
    [XmlElement("TaxAtSourceIdentification", typeof(TaxAtSourceIdentificationType), Order=0)]
    [XmlElement("TaxIdentification", typeof(TaxIdentificationType), Order=0)]
    [XmlElement("UVG-LAA-Identification", typeof(UVGLAAIdentificationType), Order=0)]
    [XmlElement("UVGZ-LAAC-Identification", typeof(UVGZLAACIdentificationType), Order=0)]
    public RequestIdentificationBaseType Item { get; set; }
}
