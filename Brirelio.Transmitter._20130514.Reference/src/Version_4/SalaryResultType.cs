using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_4;
[XmlInclude(typeof(ReducedSalaryResultType))]
[XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")][GeneratedCode("System.Xml", "4.8.4161.0")]
public class SalaryResultType:EntityBase<SalaryResultType>{
    [XmlElement("AHV-AVS", typeof(AHVAVSSalaryResultType), Order=0)]
    [XmlElement("BVG-LPP", typeof(BVGLPPSalaryResultType), Order=0)]
    [XmlElement("FAK-CAF", typeof(FAKCAFSalaryResultType), Order=0)]
    [XmlElement("KTG-AMC", typeof(KTGAMCSalaryResultType), Order=0)]
    [XmlElement("Statistic", typeof(StatisticSalaryResultType), Order=0)]
    [XmlElement("TaxAtSource", typeof(TaxAtSourceSalaryResultType), Order=0)]
    [XmlElement("UVG-LAA", typeof(UVGLAASalaryResultType), Order=0)]
    [XmlElement("UVGZ-LAAC", typeof(UVGZLAACSalaryResultType), Order=0)]
    public object Item { get; set; }
}
