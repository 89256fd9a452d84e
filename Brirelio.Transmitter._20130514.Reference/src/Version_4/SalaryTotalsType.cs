namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class SalaryTotalsType : EntityBase<SalaryTotalsType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AHV-AVS-Totals", Order=0)]
    public AHVAVSTotalsType[] AHVAVSTotals { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("UVG-LAA-Totals", Order=1)]
    public UVGLAATotalsType[] UVGLAATotals { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC-Totals", Order=2)]
    public UVGZLAACTotalsType[] UVGZLAACTotals { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("KTG-AMC-Totals", Order=3)]
    public KTGAMCTotalsType[] KTGAMCTotals { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Totals", Order=4)]
    public BVGLPPPeriodTotalsType[] BVGLPPTotals { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-Totals", Order=5)]
    public FAKCAFTotalsType[] FAKCAFTotals { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TaxAtSourceTotals", Order=6)]
    public TaxAtSourceTotalsType[] TaxAtSourceTotals { get; set; }
}
