namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSTotalsType))]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-TotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class AHVAVSTotalsConsumerType : EntityBase<AHVAVSTotalsConsumerType> {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Total-AHV-AVS-Incomes", Order=0)]
    public decimal TotalAHVAVSIncomes { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Total-AHV-AVS-Open", Order=1)]
    public decimal TotalAHVAVSOpen { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Total-ALV-AC-Incomes", Order=2)]
    public decimal TotalALVACIncomes { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Total-ALVZ-ACS-Incomes", Order=3)]
    public decimal TotalALVZACSIncomes { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Total-ALV-AC-Open", Order=4)]
    public decimal TotalALVACOpen { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Total-FLG-LFA-Incomes", Order=5)]
    public decimal TotalFLGLFAIncomes { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TotalFLGLFAIncomesSpecified { get; set; }
}
