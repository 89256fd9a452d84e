using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_4;
[XmlInclude(typeof(TaxAtSourceMinimalResultStateType))]
[XmlInclude(typeof(TaxAtSourceResultSuccessType))]
[XmlInclude(typeof(TaxAtSourceProcessingType))]
[XmlInclude(typeof(StatisticSuccessType))]
[XmlInclude(typeof(StatisticProcessingType))]
[XmlInclude(typeof(FAKCAFMinimalResultStateType))]
[XmlInclude(typeof(FAKCAFSuccessType))]
[XmlInclude(typeof(FAKCAFProcessingType))]
[XmlInclude(typeof(BVGLPPMinimalResultStateType))]
[XmlInclude(typeof(BVGLPPSuccessType))]
[XmlInclude(typeof(BVGLPPProcessingType))]
[XmlInclude(typeof(KTGAMCMinimalResultStateType))]
[XmlInclude(typeof(KTGAMCSuccessType))]
[XmlInclude(typeof(KTGAMCProcessingType))]
[XmlInclude(typeof(UVGZLAACMinimalResultStateType))]
[XmlInclude(typeof(UVGZLAACSuccessType))]
[XmlInclude(typeof(UVGZLAACProcessingType))]
[XmlInclude(typeof(UVGLAAMinimalResultStateType))]
[XmlInclude(typeof(UVGLAASuccessType))]
[XmlInclude(typeof(UVGLAAProcessingType))]
[XmlInclude(typeof(AHVAVSMinimalResultStateType))]
[XmlInclude(typeof(AHVAVSSuccessType))]
[XmlInclude(typeof(AHVAVSProcessingType))]
[XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")][GeneratedCode("System.Xml", "4.8.4161.0")]
public class ResultStateBaseType:EntityBase<ResultStateBaseType>{    
    [XmlElement(Order=0)]
    public AddresseeContextType AddresseeContext { get; set; }

    // The service-generated result states (AHVAVSProcessingType, TaxAtSourceResultSuccessType) report their changes through this.
    public event PropertyChangedEventHandler PropertyChanged;
    protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
